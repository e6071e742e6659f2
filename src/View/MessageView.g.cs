// Stands for what the phone's XAML build generates from View/MessageView.xaml: InitializeComponent
// and the named fields that the code-behind uses.
using System;
using System.Windows;
using System.Windows.Controls;

namespace LocalDBApp.View
{
    public partial class MessageView
    {
        internal Grid LayoutRoot;

        /// <summary>
        /// Loads the component's XAML.
        /// </summary>
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/LocalDBApp;component/View/MessageView.xaml", UriKind.Relative));
            this.LayoutRoot = (Grid)this.FindName("LayoutRoot");
        }
    }
}
