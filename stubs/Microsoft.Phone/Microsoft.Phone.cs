// Stand-in for the phone's framework (Microsoft.Phone.dll): only the types and members that the app
// and its XAML use, and public Raise members through which the host plays the phone's part.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Navigation;
using System.Xml.Linq;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationFrame : FrameworkElement
    {
        public object Content { get; set; }

        public event EventHandler<NavigatingCancelEventArgs> Navigating;

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        /// <summary>
        /// Opens the page whose XAML lies at the URI's path in the application's assembly.
        /// </summary>
        public bool Navigate(Uri source)
        {
            // Unlike the phone, where navigation completes later, the whole navigation here, from
            // Navigating to the new page's OnNavigatedTo, runs before this returns, and no back
            // stack is kept.
            NavigatingCancelEventArgs navigating = new NavigatingCancelEventArgs(source);
            if (this.Navigating != null)
            {
                this.Navigating(this, navigating);
            }
            if (navigating.Cancel)
            {
                return false;
            }

            Assembly assembly = Application.Current.GetType().Assembly;
            XElement xaml = XamlLoader.Read(assembly, source.OriginalString.TrimStart('/'));
            if (xaml == null)
            {
                if (this.NavigationFailed != null)
                {
                    this.NavigationFailed(this, new NavigationFailedEventArgs(source));
                }
                return false;
            }

            PhoneApplicationPage page = (PhoneApplicationPage)Activator.CreateInstance(assembly.GetType(xaml.Attribute(XamlLoader.X + "Class").Value));
            page.NavigationService = new NavigationService(this);
            NavigationEventArgs navigated = new NavigationEventArgs(page, source);
            PhoneApplicationPage left = this.Content as PhoneApplicationPage;
            if (left != null)
            {
                left.OnNavigatedFrom(navigated);
            }
            this.Content = page;
            if (this.Navigated != null)
            {
                this.Navigated(this, navigated);
            }
            page.OnNavigatedTo(navigated);
            return true;
        }
    }

    public class PhoneApplicationPage : FrameworkElement
    {
        public NavigationService NavigationService { get; internal set; }

        public ApplicationBar ApplicationBar { get; set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected internal virtual void OnNavigatedFrom(NavigationEventArgs e)
        {
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
            this.State = new Dictionary<string, object>();
        }

        public static PhoneApplicationService Current { get; private set; }

        public IDictionary<string, object> State { get; private set; }

        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;

        public event EventHandler<ClosingEventArgs> Closing;

        public void RaiseLaunching()
        {
            if (this.Launching != null)
            {
                this.Launching(this, new LaunchingEventArgs());
            }
        }

        public void RaiseActivated()
        {
            if (this.Activated != null)
            {
                this.Activated(this, new ActivatedEventArgs());
            }
        }

        public void RaiseDeactivated()
        {
            if (this.Deactivated != null)
            {
                this.Deactivated(this, new DeactivatedEventArgs());
            }
        }

        public void RaiseClosing()
        {
            if (this.Closing != null)
            {
                this.Closing(this, new ClosingEventArgs());
            }
        }
    }

    [ContentProperty("Buttons")]
    public class ApplicationBar
    {
        public ApplicationBar()
        {
            this.Buttons = new List<ApplicationBarMenuItem>();
            this.MenuItems = new List<ApplicationBarMenuItem>();
        }

        /// <summary>
        /// The phone's application bar allows at most four icon buttons; this list accepts any
        /// number.
        /// </summary>
        public List<ApplicationBarMenuItem> Buttons { get; private set; }

        public List<ApplicationBarMenuItem> MenuItems { get; private set; }
    }

    public class ApplicationBarMenuItem
    {
        public string Text { get; set; }

        public event EventHandler Click;

        /// <summary>
        /// The host's part: the user taps the item.
        /// </summary>
        public void RaiseClick()
        {
            if (this.Click != null)
            {
                this.Click(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// On the phone an icon button is not a kind of menu item, the two sharing only an interface;
    /// here it derives from the menu item, so both lists hold one type.
    /// </summary>
    public class ApplicationBarIconButton : ApplicationBarMenuItem
    {
    }
}
