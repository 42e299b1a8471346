// The start: a short example that plays the Silverlight plug-in's part. It loads App, starts it,
// raises Loaded, then clicks the key whose label is each argument and prints the display and the
// key's hover colours.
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
                // As a mouse does, it enters the key, clicks its label and leaves it again.
                Border face = Face(app, key);
                PlugIn.MouseEnter(face);
                string hovered = face.Background.Color;
                PlugIn.Click(key);
                PlugIn.MouseLeave(face);
                Console.WriteLine(label + "    " + Display(app) + "    key " + hovered + " under the mouse, " + face.Background.Color + " after");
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

        /// <summary>
        /// The key's Border around its label: DigitControl hooks the hover to it, not to the label.
        /// </summary>
        public static Border Face(App app, TextBlock key)
        {
            return PlugIn.Descendants(app.RootVisual).OfType<Border>().First(border => border.Child == key);
        }

        public static string Display(App app)
        {
            return ((TextBlock)((FrameworkElement)app.RootVisual).FindName("ScreenTextBlock")).Text;
        }
    }
}
