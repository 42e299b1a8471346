/*
 * Checks Number's digit entry, result scaling, division cut-off and overflow directly, without the
 * calculator.
 */
using System;
using NumberProject;
using Xunit;

namespace SilverlightCalculator.Tests
{
    public class NumberTests
    {
        [Fact]
        public void DigitsAfterThePointKeepTypedZeros()
        {
            // With setFloat, 0 gains 0 x 0.1, keeping scale 1: "0.0", two digits; the next 5 lands
            // at scale 2.
            Number typedZero = Number.AppendLastDigit(new Number(0), 0, true);
            Assert.Equal("0.0", typedZero.ToString());
            Assert.Equal(2, typedZero.DigitsCount);
            Assert.Equal("0.05", Number.AppendLastDigit(typedZero, 5).ToString());
        }

        [Fact]
        public void AppendingToANegativeNumberKeepsItsSign()
        {
            Number minusFive = -new Number(5);
            // The digit takes the sign: -50 - 3 is -53, and -5 - 0.3 is -5.3.
            Assert.Equal("-53", Number.AppendLastDigit(minusFive, 3).ToString());
            Assert.Equal("-5.3", Number.AppendLastDigit(minusFive, 3, true).ToString());
        }

        [Fact]
        public void ResultsDropTrailingZeros()
        {
            Number oneAndAHalf = Number.AppendLastDigit(new Number(1), 5, true);
            // 1.5 x 2 is 3.0, shown as "3" once Result drops the scale.
            Assert.Equal("3", (oneAndAHalf * new Number(2)).ToString());
        }

        [Fact]
        public void DivisionThatDoesNotEndIsCut()
        {
            Assert.Equal("0.6666666666", (new Number(2) / new Number(3)).ToString());
        }

        [Fact]
        public void GoingPastTheRangeThrows()
        {
            Number nines = new Number(9);
            for (int i = 1; i < 28; i++)
            {
                // 9 and 27 appends make 28 nines; one more times 10 passes decimal's maximum of
                // about 7.9 x 10^28.
                nines = Number.AppendLastDigit(nines, 9);
            }
            Assert.Throws<OverflowException>(() => Number.AppendLastDigit(nines, 9));
        }
    }
}
