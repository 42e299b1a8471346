/*
 * Adds hover behaviour to one calculator key: pointer entry and exit each start one storyboard and
 * stop the other.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace SilverlightCalculator
{
    public partial class DigitControl : UserControl
    {
        public DigitControl()
        {
            InitializeComponent();
        }

        private void bdrDigit_MouseEnter(object sender, MouseEventArgs e)
        {
            // Stopping the opposite storyboard keeps the two hover animations from running at
            // once.
            this.hoverActivated.Begin();
            this.hoverDeactivated.Stop();
        }

        private void bdrDigit_MouseLeave(object sender, MouseEventArgs e)
        {
            this.hoverDeactivated.Begin();
            this.hoverActivated.Stop();
        }
    }
}
