using System;
using System.Globalization;
using System.Linq;

namespace NumberProject
{
    /// <summary>
    /// A decimal number kept as the digits the calculator shows. System.Decimal keeps the scale of
    /// what was typed, so typed trailing zeros ("0.0", "2.50") show until a result replaces them.
    /// </summary>
    public class Number
    {
        /// <summary>
        /// A division that does not end is cut here, so 1 ÷ 3 fits the display.
        /// </summary>
        private const int DivisionFractionalDigits = 10;

        /// <summary>
        /// Dividing by a one with 28 fractional zeros gives the same value at the smallest scale.
        /// </summary>
        private const decimal ScaleRemover = 1.0000000000000000000000000000m;

        private readonly decimal value;

        public Number(int value)
            : this((decimal)value)
        {
        }

        public Number(Number number)
            : this(number.value)
        {
        }

        private Number(decimal value)
        {
            this.value = value;
        }

        /// <summary>
        /// Counts integer and fractional digits alike, so "0" has 1 and "0.0" has 2: that is how
        /// KalkulatorControl tells a fresh 0 from a typed 0.0.
        /// </summary>
        public int DigitsCount
        {
            get { return this.ToString().Count(char.IsDigit); }
        }

        public static Number AppendLastDigit(Number number, int digit)
        {
            return AppendLastDigit(number, digit, false);
        }

        public static Number AppendLastDigit(Number number, int digit, bool setFloat)
        {
            // The digit takes the number's sign, so -5 then 3 gives -53 and not -47.
            decimal signedDigit = decimal.IsNegative(number.value) ? -digit : digit;
            int scale = number.value.Scale;
            if (setFloat || scale > 0)
            {
                return new Number(number.value + signedDigit * new decimal(1, 0, 0, false, (byte)(scale + 1)));
            }
            return new Number(number.value * 10 + signedDigit);
        }

        public static Number operator +(Number left, Number right)
        {
            return Result(left.value + right.value);
        }

        public static Number operator -(Number left, Number right)
        {
            return Result(left.value - right.value);
        }

        public static Number operator *(Number left, Number right)
        {
            return Result(left.value * right.value);
        }

        public static Number operator /(Number left, Number right)
        {
            return Result(decimal.Round(left.value / right.value, DivisionFractionalDigits, MidpointRounding.ToZero));
        }

        public static Number operator -(Number number)
        {
            return new Number(-number.value);
        }

        public static bool operator ==(Number left, int right)
        {
            return left.value == right;
        }

        public static bool operator !=(Number left, int right)
        {
            return left.value != right;
        }

        public override bool Equals(object obj)
        {
            return obj is Number other && other.value == this.value;
        }

        public override int GetHashCode()
        {
            return this.value.GetHashCode();
        }

        /// <summary>
        /// The invariant culture keeps "." as the point whatever the machine's settings.
        /// </summary>
        public override string ToString()
        {
            return this.value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A computed result shows no trailing fractional zeros: 1.5 x 2 gives "3", not "3.0".
        /// </summary>
        private static Number Result(decimal value)
        {
            return new Number(value / ScaleRemover);
        }
    }
}
