/*
 * Provides the helpers the test classes share. Start builds App, raises Launching, navigates the
 * root frame to the main page and drains the dispatcher. Page, Model, Send and Tap then act on the
 * frame's current content, and StoredRows reads the table through a fresh data context. The static
 * connection string and the application settings are shared by every test, which is why parallel
 * test runs are disabled.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using LocalDBApp.Model;
using LocalDBApp.ViewModel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LocalDBApp.Tests
{
    /// <summary>
    /// Starts the app as the phone does, each test on a database file and settings of its own.
    /// </summary>
    public abstract class PhoneTest : IDisposable
    {
        /// <summary>
        /// The new GUID folder gives each test instance its own path, and xUnit builds one instance
        /// per test.
        /// </summary>
        protected readonly string DatabaseFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "Galdaria_DataBase.sdf");

        protected PhoneTest()
        {
            // This is static, so it takes effect for every data context created afterwards,
            // including the ones App creates.
            GaldariaDataContext.DBConnectionString = "Data Source=" + this.DatabaseFile;
            IsolatedStorageSettings.ApplicationSettings.Clear();
        }

        public void Dispose()
        {
            if (File.Exists(this.DatabaseFile))
            {
                // The whole GUID folder is removed, but only when the file was created.
                Directory.Delete(Path.GetDirectoryName(this.DatabaseFile), true);
            }
        }

        protected static App Start()
        {
            App app = new App();
            PhoneApplicationService.Current.RaiseLaunching();
            app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            // Draining the queue runs the work queued by navigation, so Content is set before
            // Start returns.
            app.RootFrame.Dispatcher.RunQueue();
            return app;
        }

        protected static object Page(App app)
        {
            return app.RootFrame.Content;
        }

        protected static MessageViewModel Model(App app)
        {
            // This cast throws if the current page has no "LayoutRoot" element or that element's
            // DataContext is not a MessageViewModel.
            return (MessageViewModel)((FrameworkElement)((FrameworkElement)Page(app)).FindName("LayoutRoot")).DataContext;
        }

        protected static void Send(App app, string message)
        {
            Model(app).SendMessage = message;
            Model(app).SendMessageCommand.Execute(null);
        }

        /// <summary>
        /// Taps the application-bar button of the current page that shows the text.
        /// </summary>
        protected static void Tap(App app, string text)
        {
            ((PhoneApplicationPage)Page(app)).ApplicationBar.Buttons.First(button => button.Text == text).RaiseClick();
            // Draining the queue here lets any navigation started by the click finish before the
            // caller inspects Page.
            app.RootFrame.Dispatcher.RunQueue();
        }

        protected static UserInfoTable[] StoredRows()
        {
            using (GaldariaDataContext galdariaDB = new GaldariaDataContext(GaldariaDataContext.DBConnectionString))
            {
                return galdariaDB.GaldariaTable.ToArray();
            }
        }
    }
}
