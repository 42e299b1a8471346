// Stand-in for the Silverlight plug-in's own part, used by stubs/SilverlightHost and the tests:
// it starts an application and delivers mouse input to its elements, as the page's plug-in would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Silverlight
{
    public static class PlugIn
    {
        /// <summary>
        /// Raises Startup, then Loaded through the tree of the root that Startup set.
        /// </summary>
        public static void Start(Application application)
        {
            Deliver(delegate
            {
                application.OnStartup();
                foreach (FrameworkElement element in Descendants(application.RootVisual).OfType<FrameworkElement>())
                {
                    element.OnLoaded();
                }
            });
        }

        public static void MouseEnter(UIElement element)
        {
            Deliver(element.OnMouseEnter);
        }

        public static void MouseLeave(UIElement element)
        {
            Deliver(element.OnMouseLeave);
        }

        public static void Click(UIElement element)
        {
            Deliver(element.OnMouseLeftButtonDown);
        }

        /// <summary>
        /// The element and everything under it, through Children, Content and Child.
        /// </summary>
        public static IEnumerable<UIElement> Descendants(UIElement element)
        {
            IEnumerable<UIElement> children = element is Grid grid
                ? grid.Children
                : new[] { (element as UserControl)?.Content ?? (element as Border)?.Child };
            return new[] { element }.Concat(children.Where(c => c != null).SelectMany(Descendants));
        }

        /// <summary>
        /// An exception from a handler goes to Application.UnhandledException and is rethrown when
        /// no handler marked it handled; work queued on the dispatcher runs once the input is done.
        /// </summary>
        private static void Deliver(Action input)
        {
            try
            {
                input();
            }
            catch (Exception exception)
            {
                if (!Application.Current.OnUnhandledException(exception))
                {
                    throw;
                }
            }
            Deployment.Current.Dispatcher.Run();
        }
    }
}
