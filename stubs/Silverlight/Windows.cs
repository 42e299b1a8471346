// Stand-in for the Silverlight plug-in runtime: the application model, elements, dispatcher and
// page bridge that src/ calls, and no more. It draws nothing.
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Threading;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public event EventHandler<StartupEventArgs> Startup;

        /// <summary>
        /// The stand-in's plug-in never unloads, so no handler is kept.
        /// </summary>
        public event EventHandler Exit
        {
            add { }
            remove { }
        }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator);
        }

        internal void OnStartup()
        {
            this.Startup?.Invoke(this, new StartupEventArgs());
        }

        /// <summary>
        /// Returns whether a handler marked the exception handled, so the plug-in keeps running.
        /// </summary>
        internal bool OnUnhandledException(Exception exception)
        {
            ApplicationUnhandledExceptionEventArgs args = new ApplicationUnhandledExceptionEventArgs(exception);
            this.UnhandledException?.Invoke(this, args);
            return args.Handled;
        }
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exception)
        {
            this.ExceptionObject = exception;
        }

        public Exception ExceptionObject { get; private set; }

        public bool Handled { get; set; }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new Deployment();

        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class UIElement
    {
        public event MouseEventHandler MouseEnter;

        public event MouseEventHandler MouseLeave;

        public event MouseButtonEventHandler MouseLeftButtonDown;

        internal void OnMouseEnter()
        {
            this.MouseEnter?.Invoke(this, new MouseEventArgs());
        }

        internal void OnMouseLeave()
        {
            this.MouseLeave?.Invoke(this, new MouseEventArgs());
        }

        internal void OnMouseLeftButtonDown()
        {
            this.MouseLeftButtonDown?.Invoke(this, new MouseButtonEventArgs());
        }
    }

    public class FrameworkElement : UIElement
    {
        public object Tag { get; set; }

        public event RoutedEventHandler Loaded;

        /// <summary>
        /// The x:Name entries of the XAML that created this element.
        /// </summary>
        internal Dictionary<string, object> NameScope { get; set; }

        public object FindName(string name)
        {
            object found = null;
            this.NameScope?.TryGetValue(name, out found);
            return found;
        }

        internal void OnLoaded()
        {
            this.Loaded?.Invoke(this, new RoutedEventArgs());
        }
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        private readonly Queue<Action> queue = new Queue<Action>();

        public void BeginInvoke(Action action)
        {
            this.queue.Enqueue(action);
        }

        /// <summary>
        /// Runs the queued work, as the plug-in does once the event being delivered is done.
        /// </summary>
        internal void Run()
        {
            while (this.queue.Count > 0)
            {
                this.queue.Dequeue()();
            }
        }
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public class HtmlWindow
    {
        /// <summary>
        /// There is no page: the script goes to standard error, where the page would receive it.
        /// </summary>
        public object Eval(string code)
        {
            Console.Error.WriteLine(code);
            return null;
        }
    }
}

namespace System.Windows.Ink
{
    /// <summary>
    /// src/ names this namespace in a using and calls nothing in it; a namespace reaches another
    /// assembly only through a type, so it holds this one.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
