/*
 * Page listing the stored messages: its constructor asks the view model bound in XAML to reload
 * the table from the database, and its back button navigates to the message view.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using GalaSoft.MvvmLight;

using LocalDBApp.ViewModel;
using LocalDBApp.Model;

namespace LocalDBApp.View
{
    public partial class MessageHistoryView : PhoneApplicationPage
    {
        // Constructor
        public MessageHistoryView()
        {
            InitializeComponent();

            // InitializeComponent must run first so the XAML has set this DataContext; the cast
            // throws if it is not a MessageViewModel.
            MessageViewModel messageviewmodel = (MessageViewModel)this.LayoutRoot.DataContext;

            // Create a new collection for the data context. The context is bound to the list.
            messageviewmodel.ShowMessageHistoryCommand.Execute("");
        }

        private void appbar_goBackbutton_Click(object sender, EventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/View/MessageView.xaml", UriKind.Relative)); 
        }
    }
}
