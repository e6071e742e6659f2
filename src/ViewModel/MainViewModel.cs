/*
 * Supplies fixed display strings for a page; both are constant, so this view model never raises a
 * property change.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.Contracts;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace LocalDBApp.ViewModel
{
    public class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// Returns the same literal on every read, so a binding needs no change notification to
        /// stay correct.
        /// </summary>
        public string ApplicationTitle
        {
            get
            {
                return "Galdaria IM App";
            }
        }
        public string PageName
        {
            get
            {
                return "Main page:";
            }
        }
        /// <summary>
        /// Initializes a new instance of the MainViewModel class.
        /// </summary>
        public MainViewModel()
        {
        }

    }
}
