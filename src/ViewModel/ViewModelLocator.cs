/*
 * Exposes view models for XAML binding; each property read constructs a new instance, so no view
 * model is shared between bindings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.Contracts;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace LocalDBApp.ViewModel
{
    public class ViewModelLocator
    {
        static ViewModelLocator()
        {
        }

        public MainViewModel Main
        {
            get
            {
                return new MainViewModel();
            }
        }

        /// <summary>
        /// Each MessageViewModel made here opens its own GaldariaDataContext in its constructor, so
        /// every read gets a separate database context.
        /// </summary>
        public MessageViewModel MsgViewModel
        {
            get
            {
                return new MessageViewModel();
            }
        }

        public static void Cleanup()
        {
        }
    }
}
