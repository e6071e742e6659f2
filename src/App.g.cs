// Stands for what the phone's XAML build generates from App.xaml: InitializeComponent
// and the named fields that the code-behind uses.
using System;
using System.Windows;

namespace LocalDBApp
{
    public partial class App
    {
        /// <summary>
        /// Loads the component's XAML.
        /// </summary>
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/LocalDBApp;component/App.xaml", UriKind.Relative));
        }
    }
}
