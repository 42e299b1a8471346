// Stand-in for the Silverlight plug-in runtime: the controls, shapes, brushes, storyboards and
// mouse input that src/ and its XAML use, and no more. It draws nothing.
using System.Collections.Generic;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        /// <summary>
        /// There is no keyboard to direct, so focus is always granted.
        /// </summary>
        public bool Focus()
        {
            return true;
        }
    }

    public class UserControl : Control
    {
        public UIElement Content { get; set; }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Border : FrameworkElement
    {
        public SolidColorBrush Background { get; set; }

        public UIElement Child { get; set; }
    }

    public class Grid : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
    }
}

namespace System.Windows.Shapes
{
    public class Rectangle : FrameworkElement
    {
    }
}

namespace System.Windows.Media
{
    public class SolidColorBrush
    {
        /// <summary>
        /// Kept as the XAML's "#AARRGGBB" text: nothing is drawn with it.
        /// </summary>
        public string Color { get; set; }
    }
}

namespace System.Windows.Media.Animation
{
    public class ColorAnimation
    {
        public string To { get; set; }

        internal string TargetName { get; set; }

        internal string TargetProperty { get; set; }
    }

    public class Storyboard
    {
        public List<ColorAnimation> Children { get; } = new List<ColorAnimation>();

        /// <summary>
        /// The x:Name entries that TargetName is looked up in.
        /// </summary>
        internal Dictionary<string, object> NameScope { get; set; }

        public static void SetTargetName(ColorAnimation animation, string name)
        {
            animation.TargetName = name;
        }

        public static void SetTargetProperty(ColorAnimation animation, string path)
        {
            animation.TargetProperty = path;
        }

        /// <summary>
        /// Without a renderer there is no time to animate over, so each animation's target takes
        /// its To value at once. A path such as "(Border.Background).(SolidColorBrush.Color)" is
        /// followed property by property.
        /// </summary>
        public void Begin()
        {
            foreach (ColorAnimation animation in this.Children)
            {
                string[] steps = animation.TargetProperty.Replace("(", "").Replace(")", "").Split('.');
                object target = this.NameScope[animation.TargetName];
                for (int i = 1; i < steps.Length - 2; i += 2)
                {
                    target = target.GetType().GetProperty(steps[i]).GetValue(target);
                }
                target.GetType().GetProperty(steps[steps.Length - 1]).SetValue(target, animation.To);
            }
        }

        /// <summary>
        /// The value that Begin set stays.
        /// </summary>
        public void Stop()
        {
        }
    }
}

namespace System.Windows.Input
{
    public class MouseEventArgs : RoutedEventArgs
    {
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
    }

    public delegate void MouseEventHandler(object sender, MouseEventArgs e);

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
}
