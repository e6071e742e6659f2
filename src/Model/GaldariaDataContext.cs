/*
 * Maps a local database file in isolated storage through LINQ to SQL, with one data context
 * exposing a single table of user messages. Each row raises PropertyChanging before and
 * PropertyChanged after every accepted set, so the context can track changes and bound controls
 * can refresh. The string setters ignore null, so assigning null leaves the previous value in
 * place.
 */
using System;
using System.Data.Linq;
using System.IO.IsolatedStorage; 
using System.ComponentModel;
using System.Data.Linq.Mapping;

namespace LocalDBApp.Model
{
    public class GaldariaDataContext : DataContext
    {
        /// <summary>
        /// The isostore: prefix puts the .sdf file in the application's isolated storage; App's
        /// launching handler creates the database from this string when it does not exist yet.
        /// </summary>
        public static string DBConnectionString = "Data Source=isostore:/Galdaria_DataBase.sdf";

        /// <summary>
        /// LINQ to SQL fills public Table&lt;T&gt; fields of a DataContext subclass when the
        /// context is constructed, so this field needs no assignment here.
        /// </summary>
        public Table<UserInfoTable> GaldariaTable;

		public GaldariaDataContext(string connectionString) : base(connectionString)
		{
		}
    }
    
    [Table]
    public class UserInfoTable : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private int _userId;
        /// <summary>
        /// The database generates this identity value and AutoSync.OnInsert copies it back after
        /// SubmitChanges, so a UserId assigned before the insert is replaced by the generated one.
        /// </summary>
        [Column(IsPrimaryKey = true, DbType = "INT Not null identity", IsDbGenerated = true, CanBeNull = false, AutoSync = AutoSync.OnInsert)]
        public int UserId
        {
            get
            {
                return _userId;
            }
            set
            {
                    // Unlike the string properties, this setter accepts every value, even an
                    // unchanged one, and raises both notifications each time.
                    NotifyPropertyChanging("UserId");
                    _userId = value;
                    NotifyPropertyChanged("UserId");
            }
        }

        private string _username;
        [Column(Storage = "_username")]
        public string UserNameAndTime
        {
            get
            {
                return _username;
            }
            set
            {
                {
                    // Null is ignored. Any other value gets two spaces and the current short time
                    // appended; LINQ to SQL loads and stores the column through the field, so a
                    // loaded row keeps the stored value.
                    if (value == null) return;
                    NotifyPropertyChanging("UserNameAndTime");
                   _username = value + "  " + DateTime.Now.ToShortTimeString();
                    NotifyPropertyChanged("UserNameAndTime");
                }
            }
        }

        private string _userpasswd;
        [Column]
        public string UserPwd
        {
            get
            {
                return _userpasswd;
            }
            set
            {
                {
                    if (value == null) return;
                    NotifyPropertyChanging("UserPwd");
                    _userpasswd = value;
                    NotifyPropertyChanged("UserPwd");
                }
            }
        }

        private string _usermessage;
        [Column]
        public string UserMessage
        {
            get
            {
                return _usermessage;
            }
            set
            {
                {
                    if (value == null) return;
                    NotifyPropertyChanging("UserMessage");
                    _usermessage = value;
                    NotifyPropertyChanged("UserMessage");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string propertyname)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyname));
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;
        /// <summary>
        /// Raised before the field changes, which lets the data context keep the original values of
        /// a row it tracks.
        /// </summary>
        private void NotifyPropertyChanging(String propertyname)
        {
            if (PropertyChanging != null)
            {
                PropertyChanging(this, new PropertyChangingEventArgs(propertyname));
            }
        }


    }
}
