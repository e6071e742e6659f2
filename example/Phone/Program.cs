// The start: a console host that does the phone's part and no more. It starts the App, opens the
// start page, shows the screen, and turns each line read into the user's tap or text.
using System;
using System.Linq;
using System.Windows;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using LocalDBApp;
using LocalDBApp.Model;
using LocalDBApp.View;
using LocalDBApp.ViewModel;

namespace Phone
{
    public static class Program
    {
        /// <summary>
        /// "Send" taps the Send button, the text of an application-bar button or menu item taps it, and
        /// any other line is typed into the message box. The end of the input closes the app.
        /// </summary>
        public static int Main()
        {
            App app = new App();
            PhoneApplicationService.Current.RaiseLaunching();
            app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            app.RootFrame.Dispatcher.RunQueue();
            Show(app);

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                PhoneApplicationPage page = (PhoneApplicationPage)app.RootFrame.Content;
                ApplicationBarMenuItem item = page.ApplicationBar.Buttons.Concat(page.ApplicationBar.MenuItems).FirstOrDefault(found => found.Text == line);
                if (item != null)
                {
                    item.RaiseClick();
                }
                else if (!(page is MessageView))
                {
                    Console.WriteLine("(nothing on this page answers \"" + line + "\")");
                }
                else if (line == "Send")
                {
                    Model(page).SendMessageCommand.Execute(null);
                }
                else
                {
                    Model(page).SendMessage = line;
                }
                app.RootFrame.Dispatcher.RunQueue();
                Show(app);
            }

            PhoneApplicationService.Current.RaiseClosing();
            return 0;
        }

        private static MessageViewModel Model(FrameworkElement page)
        {
            return (MessageViewModel)((FrameworkElement)page.FindName("LayoutRoot")).DataContext;
        }

        /// <summary>
        /// Shows the page's name, its list as the list template does, and on MessageView the message box.
        /// </summary>
        private static void Show(App app)
        {
            FrameworkElement page = (FrameworkElement)app.RootFrame.Content;
            Console.WriteLine("== " + page.GetType().Name);
            foreach (UserInfoTable row in Model(page).UserTable)
            {
                Console.WriteLine("  " + row.UserNameAndTime);
                Console.WriteLine("      " + row.UserMessage);
            }
            if (page is MessageView)
            {
                Console.WriteLine("Message: " + Model(page).SendMessage);
            }
        }
    }
}
