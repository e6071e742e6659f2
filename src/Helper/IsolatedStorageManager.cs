/*
 * Static helper that gets the application's user isolated storage store for the string it is
 * given; it keeps no state between calls.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using GalaSoft.MvvmLight;
using System.Diagnostics.Contracts;

using System.IO.IsolatedStorage;


namespace LocalDBApp.Helper
{
    public class IsolatedStorageManager
    {
        public static void WriteToStorageFile(string content)
        {
            var store = IsolatedStorageFile.GetUserStoreForApplication();
        }
    }
}
