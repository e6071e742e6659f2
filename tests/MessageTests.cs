/*
 * Exercises sending and history through the view model that PhoneTest.Model reaches. A sent
 * message must appear both in the bound UserTable list and in the stored database rows. The
 * History and Back application-bar buttons move between pages, and ShowMessageHistoryCommand
 * reloads UserTable from the database. Tests that call Start twice rely on one test instance
 * keeping the same database file across both launches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LocalDBApp.Model;
using LocalDBApp.View;
using LocalDBApp.ViewModel;
using Xunit;

namespace LocalDBApp.Tests
{
    public class MessageTests : PhoneTest
    {
        [Fact]
        public void SendShowsAndStoresTheMessage()
        {
            App app = Start();
            // The time is read both before and after Send, so the row's text is accepted with
            // either reading if the minute turns during the send. For example, 10:59 before and
            // 11:00 after both pass. Note the two spaces after the name.
            string before = DateTime.Now.ToShortTimeString();
            Send(app, "Hello");

            UserInfoTable row = Assert.Single(Model(app).UserTable);
            Assert.Contains(row.UserNameAndTime, new[] { "Galdaria  " + before, "Galdaria  " + DateTime.Now.ToShortTimeString() });
            Assert.Equal("Hello", row.UserMessage);
            Assert.Equal("Hello", Assert.Single(StoredRows()).UserMessage);
        }

        [Fact]
        public void DraftAndListAreKeptWhenTheUserComesBack()
        {
            App app = Start();
            Send(app, "Hello");
            // The draft is set on the model without executing the send command.
            Model(app).SendMessage = "draft";
            Tap(app, "History");
            Tap(app, "Back");

            // Back opens a new MessageView (see BackOpensANewMessageView), so these checks pass
            // only if the list and the draft survive across page instances.
            Assert.Equal("Hello", Assert.Single(Model(app).UserTable).UserMessage);
            Assert.Equal("draft", Model(app).SendMessage);
        }

        [Fact]
        public void HistoryShowsEveryStoredRow()
        {
            // This first launch stores "earlier". The second Start reuses the same file, so the
            // history must list both rows, compared in order.
            Send(Start(), "earlier");
            App app = Start();
            Send(app, "now");
            Tap(app, "History");

            Assert.IsType<MessageHistoryView>(Page(app));
            Assert.Equal(new[] { "earlier", "now" }, Model(app).UserTable.Select(row => row.UserMessage));
        }

        [Fact]
        public void ShowMessageHistoryCommandTellsTheListOfTheStoredRows()
        {
            Send(Start(), "Hello");
            // This view model is created outside any page. It must raise PropertyChanged exactly
            // once, for "UserTable", when the history command runs, and it must load the row
            // stored above.
            MessageViewModel model = new MessageViewModel();
            List<string> changed = new List<string>();
            model.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            model.ShowMessageHistoryCommand.Execute("");

            Assert.Equal(new[] { "UserTable" }, changed);
            Assert.Equal("Hello", Assert.Single(model.UserTable).UserMessage);
        }

        [Fact]
        public void ARowReadBackHasTheStoredNameAndTime()
        {
            App app = Start();
            Send(app, "Hello");
            Assert.Equal(Model(app).UserTable[0].UserNameAndTime, Assert.Single(StoredRows()).UserNameAndTime);
        }

        [Fact]
        public void BackOpensANewMessageView()
        {
            App app = Start();
            object first = Page(app);
            Tap(app, "History");
            Tap(app, "Back");

            Assert.IsType<MessageView>(Page(app));
            // NotSame checks that Back navigates to a fresh MessageView rather than returning to
            // the first instance.
            Assert.NotSame(first, Page(app));
        }
    }
}
