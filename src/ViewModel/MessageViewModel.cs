using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Linq;
using System.Diagnostics.Contracts;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using LocalDBApp.Model;
using LocalDBApp.View;

namespace LocalDBApp.ViewModel
{
    /// <summary>
    /// View model for the message pages. The locator creates a new one on every read, so each page
    /// gets its own collection and its own data context on the same database file.
    /// </summary>
    public class MessageViewModel : ViewModelBase
    {
        private string sendmessage;
        private ObservableCollection<UserInfoTable> userTable = new ObservableCollection<UserInfoTable>();
        private GaldariaDataContext galdariaDataContext;


        public ObservableCollection<UserInfoTable> UserTable
        {
            get
            {
                return this.userTable;
            }
            set
            {
                // A null value is ignored and the current collection stays bound, so a stored null
                // list cannot clear it.
                if (value != null)
                {
                    this.userTable = value;
                    RaisePropertyChanged("UserTable");
                }
            }
        }
        public string SendMessage
        {
            get { return this.sendmessage;  }
            // A null value keeps the previous draft text.
            set { if (value != null)
            {
                this.sendmessage = value;
                this.RaisePropertyChanged("SendMessage");
            }
            }
        }

        public ICommand SendMessageCommand { get; private set; }

        public ICommand ShowMessageHistoryCommand { get; private set; }

        public ICommand PageLoadCommand { get; private set; }

        public ICommand PageUnloadCommand { get; private set; }

        
        // the Message View Model Constructor
        public MessageViewModel()
        {
            this.galdariaDataContext = new GaldariaDataContext(GaldariaDataContext.DBConnectionString);

            // When click the Send button, the message is inserted in the database and in the local collection
            SendMessageCommand = new RelayCommand(() => 
                { 
                    UserInfoTable table = new UserInfoTable();

                    // The key column is database-generated, so on insert the database assigns the
                    // key and AutoSync copies it back after SubmitChanges.
                    table.UserId = 1;
                    // The setter adds the current time, so the stored value becomes, for example,
                    // "Galdaria  9:05 PM".
                    table.UserNameAndTime = "Galdaria";
                    table.UserMessage = sendmessage;

                    // The message is shown before it is saved. If SubmitChanges throws, it stays
                    // in the list but not in the database.
                    this.userTable.Add(table);
                    this.galdariaDataContext.GaldariaTable.InsertOnSubmit(table);
                    this.galdariaDataContext.SubmitChanges(); 
                
                });

            // When click the History button, the UserTable collection is reloaded from the database
            ShowMessageHistoryCommand = new RelayCommand(() =>
                {
                    // This reads every row in table order and assigns it through UserTable, so the list is told.
                    this.UserTable = new ObservableCollection<UserInfoTable>(from p in this.galdariaDataContext.GaldariaTable select p);
                });

            // When the page loading, it will display the Usertable and Message textBox from Saved State usersetting
            PageLoadCommand = new RelayCommand(() =>
                {
                    var usersetting = System.IO.IsolatedStorage.IsolatedStorageSettings.ApplicationSettings;
                    if(usersetting.Contains("SendMessage"))
                    {
                        SendMessage = (string)usersetting["SendMessage"];
                    }
                    if (usersetting.Contains("MessageList"))
                    {
                        // The cast throws InvalidCastException if the "MessageList" entry holds a
                        // value of another type.
                        UserTable = (ObservableCollection<UserInfoTable>)usersetting["MessageList"];
                    }
                });

            // When the page unloading, it will save the UserTable and Message textBox in the Saved State usersetting 
            PageUnloadCommand = new RelayCommand(() =>
                {
                    var usersetting = System.IO.IsolatedStorage.IsolatedStorageSettings.ApplicationSettings;
                    // Contains followed by an indexer or Add is needed because Add throws if the
                    // key already exists.
                    if (usersetting.Contains("SendMessage"))
                    {
                        usersetting["SendMessage"] = this.SendMessage;
                    }
                    else
                    {
                        usersetting.Add("SendMessage", this.SendMessage); 
                    }

                    if (usersetting.Contains("MessageList"))
                    {
                        usersetting["MessageList"] = this.UserTable;
                    }
                    else
                    {
                        usersetting.Add("MessageList", this.UserTable); 
                    }
                });

        }

    }
}
