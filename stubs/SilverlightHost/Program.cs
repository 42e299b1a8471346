// The start: a short example that plays the Silverlight plug-in's part. It loads App, starts it,
// raises Loaded, then clicks the key whose label is each argument and prints the display.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Silverlight;
using SilverlightCalculator;

namespace SilverlightHost
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            App app = Start();
            foreach (string label in args)
            {
                TextBlock key = Key(app, label);
                if (key == null)
                {
                    Console.WriteLine(label + ": no key has this label");
                    continue;
                }
                PlugIn.Click(key);
                Console.WriteLine(label + "    " + Display(app));
            }
        }

        /// <summary>
        /// Creates App and starts it as the plug-in does: Startup, then Loaded.
        /// </summary>
        public static App Start()
        {
            App app = new App();
            PlugIn.Start(app);
            return app;
        }

        /// <summary>
        /// Each key's label: the TextBlock that KalkulatorControl hooks the key's click to.
        /// </summary>
        public static IEnumerable<TextBlock> Keys(App app)
        {
            return PlugIn.Descendants(app.RootVisual).OfType<DigitControl>().Select(key => (TextBlock)key.FindName("txtDigit"));
        }

        public static TextBlock Key(App app, string label)
        {
            return Keys(app).FirstOrDefault(key => key.Text == label);
        }

        public static string Display(App app)
        {
            return ((TextBlock)((FrameworkElement)app.RootVisual).FindName("ScreenTextBlock")).Text;
        }
    }
}
