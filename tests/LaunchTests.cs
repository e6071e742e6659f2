/*
 * Checks app startup through the Start helper: the first launch creates the database file, and a
 * later launch keeps the rows already in it. The first page must be a MessageView bound to a
 * MessageViewModel. Activation must change the frame's page only when a page has been put in the
 * service state under "CurrentPage".
 */
using System.IO;
using System.Linq;
using Microsoft.Phone.Shell;
using LocalDBApp.Model;
using LocalDBApp.View;
using LocalDBApp.ViewModel;
using Xunit;

namespace LocalDBApp.Tests
{
    public class LaunchTests : PhoneTest
    {
        [Fact]
        public void LaunchCreatesTheDatabaseAndALaterLaunchKeepsIt()
        {
            Assert.False(File.Exists(this.DatabaseFile));
            Start();
            Assert.True(File.Exists(this.DatabaseFile));
            using (GaldariaDataContext galdariaDB = new GaldariaDataContext(GaldariaDataContext.DBConnectionString))
            {
                // The row is written through a separate data context on the connection string set
                // by PhoneTest, so the second Start finds it only if launching leaves an existing
                // file untouched.
                galdariaDB.GaldariaTable.InsertOnSubmit(new UserInfoTable { UserNameAndTime = "Galdaria", UserMessage = "kept" });
                galdariaDB.SubmitChanges();
            }

            Start();
            Assert.Equal("kept", Assert.Single(StoredRows()).UserMessage);
        }

        [Fact]
        public void StartPageIsSentToMessageView()
        {
            App app = Start();
            Assert.IsType<MessageView>(Page(app));
            Assert.IsType<MessageViewModel>(Model(app));
        }

        [Fact]
        public void ActivationRestoresOnlyAStoredPage()
        {
            App app = Start();
            object page = Page(app);
            // This deactivate and activate round trip places no page in state, and the frame must
            // still show the same page object afterwards.
            PhoneApplicationService.Current.RaiseDeactivated();
            PhoneApplicationService.Current.RaiseActivated();
            Assert.Same(page, Page(app));

            MessageHistoryView stored = new MessageHistoryView();
            // Activating with a page stored directly in State must make that exact instance the
            // frame's content, and the Closing event raised before the check must not replace it.
            PhoneApplicationService.Current.State["CurrentPage"] = stored;
            PhoneApplicationService.Current.RaiseActivated();
            PhoneApplicationService.Current.RaiseClosing();
            Assert.Same(stored, Page(app));
        }
    }
}
