// Stand-in for Silverlight's System.Windows.dll on the phone: only the types and members that the
// app and its XAML use. It renders nothing and has no binding engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Interop;
using System.Windows.Threading;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
            this.Resources = new Dictionary<object, object>();
            this.ApplicationLifetimeObjects = new List<object>();
            this.Host = new SilverlightHost();
        }

        public static Application Current { get; private set; }

        public Dictionary<object, object> Resources { get; private set; }

        public IList ApplicationLifetimeObjects { get; private set; }

        public UIElement RootVisual { get; set; }

        public SilverlightHost Host { get; private set; }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>
        /// Reads the XAML that the URI "/Assembly;component/path" names into the component.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(new[] { ";component/" }, StringSplitOptions.None);
            new XamlLoader(component).Load(XamlLoader.Read(Assembly.Load(parts[0]), parts[1]));
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
    }

    public class DependencyObject
    {
        private static readonly Dispatcher UserInterfaceThread = new Dispatcher();

        public Dispatcher Dispatcher
        {
            get { return UserInterfaceThread; }
        }
    }

    public class UIElement : DependencyObject
    {
    }

    public class FrameworkElement : UIElement
    {
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();

        public object DataContext { get; set; }

        /// <summary>
        /// Finds an element that the XAML loaded into this element names with x:Name.
        /// </summary>
        public object FindName(string name)
        {
            object found;
            this.Names.TryGetValue(name, out found);
            return found;
        }
    }
}

namespace System.Windows.Controls
{
    public class Grid : FrameworkElement
    {
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public SilverlightHost()
        {
            this.Settings = new Settings();
        }

        public Settings Settings { get; private set; }
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }
}

namespace System.Windows.Markup
{
    /// <summary>
    /// Names the property that takes the child elements written directly inside an element.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }
    }
}

namespace System.Windows.Threading
{
    public sealed class Dispatcher
    {
        private readonly Queue<Action> queue = new Queue<Action>();

        internal Dispatcher()
        {
        }

        public void BeginInvoke(Action action)
        {
            this.queue.Enqueue(action);
        }

        /// <summary>
        /// The host's part: runs the queued actions, and those that they queue, until none is left.
        /// </summary>
        public void RunQueue()
        {
            while (this.queue.Count > 0)
            {
                this.queue.Dequeue()();
            }
        }
    }
}

namespace System.IO.IsolatedStorage
{
    /// <summary>
    /// The application's settings, kept in memory for the run.
    /// </summary>
    public sealed class IsolatedStorageSettings : Dictionary<string, object>
    {
        private static readonly IsolatedStorageSettings Settings = new IsolatedStorageSettings();

        public static IsolatedStorageSettings ApplicationSettings
        {
            get { return Settings; }
        }

        public bool Contains(string key)
        {
            return this.ContainsKey(key);
        }
    }
}
