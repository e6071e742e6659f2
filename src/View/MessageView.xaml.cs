/*
 * Message entry page whose view model keeps the draft text and message list in application
 * settings: it restores them each time the page is navigated to and saves them each time the page
 * is left.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using GalaSoft.MvvmLight;
using System;
using System.Diagnostics.Contracts;

using System.IO.IsolatedStorage;

using LocalDBApp.Helper; 
using LocalDBApp.ViewModel;
using LocalDBApp.Model;

namespace LocalDBApp.View
{
    public partial class MessageView : PhoneApplicationPage
    {
        // Constructor
        public MessageView()
        {
            InitializeComponent();

        }


        private void appbar_HistoryButton_Click(object sender, EventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/View/MessageHistoryView.xaml", UriKind.Relative));
        }

        /// <summary>
        /// Runs on every arrival at this page, including the return from the history page, so the
        /// saved draft and list replace what the view model held.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            ((MessageViewModel)this.LayoutRoot.DataContext).PageLoadCommand.Execute("");
        }

        /// <summary>
        /// Saving on the way out puts the current draft and list in settings before the history
        /// page or another app takes over.
        /// </summary>
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            ((MessageViewModel)this.LayoutRoot.DataContext).PageUnloadCommand.Execute("");
        }

    }
}
