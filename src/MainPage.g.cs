// Stands for what the phone's XAML build generates from MainPage.xaml: InitializeComponent
// and the named fields that the code-behind uses.
using System;
using System.Windows;

namespace LocalDBApp
{
    public partial class MainPage
    {
        /// <summary>
        /// Loads the component's XAML.
        /// </summary>
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/LocalDBApp;component/MainPage.xaml", UriKind.Relative));
        }
    }
}
