/*
 * Code-behind for the start page, which only loads its XAML; App's navigating handler cancels
 * navigation to MainPage.xaml and goes to the message view instead.
 */
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

using LocalDBApp.ViewModel;

using LocalDBApp.Model;
using LocalDBApp.Helper;

namespace LocalDBApp
{
    public partial class MainPage : PhoneApplicationPage
    {

        // Constructor
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
