/*
 * Drives the calculator as a user would: each test gets its own started App, clicks keys by their
 * labels and reads the display. Clicks within a test build on each other, so each assertion sees
 * the state left by the presses before it.
 */
using System;
using System.IO;
using System.Windows.Controls;
using Silverlight;
using SilverlightHost;
using Xunit;

namespace SilverlightCalculator.Tests
{
    /// <summary>
    /// Each job as the start runs it: App started, Loaded raised, keys clicked by their labels.
    /// </summary>
    public class JobTests
    {
        private readonly App app = Program.Start();

        /// <summary>
        /// Clicks the keys whose labels are given, separated by spaces, and returns the display.
        /// </summary>
        private string Press(string labels)
        {
            foreach (string label in labels.Split(' '))
            {
                PlugIn.Click(Program.Key(this.app, label));
            }
            return Program.Display(this.app);
        }

        [Fact]
        public void EnterANumber()
        {
            Assert.Equal("0.05", this.Press("0 . 0 5"));
            // After C, more zeros leave the fresh 0 alone, since 0 x 10 + 0 is still 0.
            Assert.Equal("0", this.Press("C 0 0"));
            Assert.Equal("12", this.Press("1 2"));
        }

        [Fact]
        public void ArithmeticSettlesThePendingOperatorFirst()
        {
            // Each operator settles the pending one: the second + shows 2 + 3 = 5, then x shows 5
            // + 4 = 9, and = gives 9 x 2 = 18.
            Assert.Equal("5", this.Press("2 + 3 +"));
            Assert.Equal("9", this.Press("4 x"));
            Assert.Equal("18", this.Press("2 ="));
            Assert.Equal("7", this.Press("C 7 + ="));
            // The minus key's label is an en dash, not a hyphen.
            Assert.Equal("5", this.Press("C 7 – 2 ="));
            Assert.Equal("5.5", this.Press("C 5 + . 5 ="));
            // A point typed after a result starts a new number, 0.5, so this sums 0.5 + 1.
            Assert.Equal("1.5", this.Press(". 5 + 1 ="));
        }

        [Fact]
        public void DivideShowsItsResultOrTheZeroDivisorMessage()
        {
            Assert.Equal("0.25", this.Press("1 ÷ 4 ="));
            Assert.Equal("0", this.Press("C 0 ÷ 5 ="));
            Assert.Equal("Can't divide by zero.", this.Press("C 5 ÷ 0 ="));
            Assert.Equal("6", this.Press("6"));
        }

        [Fact]
        public void NegateFlipsTheSign()
        {
            Assert.Equal("-5", this.Press("5 ±"));
            Assert.Equal("5", this.Press("±"));
        }

        [Fact]
        public void ClearStartsTheNextCalculationClean()
        {
            Assert.Equal("0", this.Press("1 + 2 C"));
            // C also drops the pending +, so = shows 3, not 1 + 3.
            Assert.Equal("3", this.Press("3 ="));
        }

        [Fact]
        public void HoverColoursTheKey()
        {
            Border face = Program.Face(this.app, Program.Key(this.app, "7"));
            PlugIn.MouseEnter(face);
            Assert.Equal("#FF5A7FC0", face.Background.Color);
            PlugIn.MouseLeave(face);
            Assert.Equal("#FF3A3A3A", face.Background.Color);
        }

        [Fact]
        public void AnUnhandledErrorIsReportedToThePageAndTheCalculatorGoesOn()
        {
            TextWriter error = Console.Error;
            StringWriter page = new StringWriter();
            Console.SetError(page);
            try
            {
                // Thirty 9 keys: the 29th digit passes the decimal range, and the script sent to
                // the page lands on standard error, captured here until finally restores it.
                this.Press(string.Join(" ", new string('9', 30).ToCharArray()));
            }
            finally
            {
                Console.SetError(error);
            }
            Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight 2 Application ", page.ToString());
            // Press returned without throwing, so the error was marked handled, and this sum shows
            // the calculator still works.
            Assert.Equal("2", this.Press("C 1 + 1 ="));
        }
    }
}
