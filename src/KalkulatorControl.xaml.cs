/*
 * Runs a four-function calculator on the screen text block. The number being typed is kept in
 * currentNumber and the left operand in firstNumber. UserControl_Loaded labels each DigitControl
 * key and hooks its text block to a click handler, and every handler takes focus and passes
 * control to an On...Pressed method. Those methods work through four flags: an operator press only
 * records the operation, and the first digit after it moves the displayed value into firstNumber.
 * Then equals, or the next operator, combines the two values, and OnValueChanged copies the result
 * to the screen.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace SilverlightCalculator
{
    public partial class KalkulatorControl : UserControl
    {
        /// <summary>
        /// None marks that no operation is pending; as the first member it is also the starting
        /// value of currentOperation.
        /// </summary>
        private enum CalculatorOperation
        {
            None,
            Add,
            Subtract,
            Multiply,
            Divide
        }
        /// <summary>
        /// currentNumber is what the screen shows and serves as the right operand. firstNumber
        /// receives the left operand when the first digit after an operator is typed.
        /// </summary>
        NumberProject.Number firstNumber = new NumberProject.Number(0), currentNumber = new NumberProject.Number(0);
        CalculatorOperation currentOperation;
        /// <summary>
        /// isOperationButtonPressed means an operator was pressed and no digit has been typed
        /// since. isFloatButtonPressed means the next digit goes after the decimal point.
        /// isEnteringSecondNumber is set by the first digit after an operator and cleared only by
        /// Clear. isCalculationDone means a result is showing, so the next digit starts a new
        /// number.
        /// </summary>
        bool isOperationButtonPressed, isFloatButtonPressed, isEnteringSecondNumber, isCalculationDone;
        public KalkulatorControl()
        {
            InitializeComponent();
        }
        private void DigitButton_Click(object sender, MouseButtonEventArgs e)
        {
            this.Focus(); //Give the page focus
            TextBlock senderTextBlock = sender as TextBlock;
            if (senderTextBlock != null)
            {
                // Digit tags are the strings set in UserControl_Loaded, so "7" converts to 7 here.
                OnDigitButtonPressed(Convert.ToInt16(senderTextBlock.Tag));
            }
        }
        private void OperationButton_Click(object sender, MouseButtonEventArgs e)
        {
            this.Focus(); //Give the page focus
            TextBlock senderTextBlock = sender as TextBlock;
            // Operator tags hold boxed CalculatorOperation values, so this type
            // test passes only for the four operator buttons.
            if (senderTextBlock != null && senderTextBlock.Tag is CalculatorOperation)
            {
                OnOperationButtonPressed((CalculatorOperation)senderTextBlock.Tag);
            }
        }
        private void EqualsButton_Click(object sender, MouseButtonEventArgs e)
        {
            this.Focus(); //Give the page focus
            OnEqualsButtonPressed();
        }
        private void ClearButton_Click(object sender, MouseButtonEventArgs e)
        {
            this.Focus(); //Give the page focus
            OnClearButtonPressed();
        }
        private void FloatButton_Click(object sender, MouseButtonEventArgs e)
        {
            this.Focus(); //Give the page focus
            OnFloatButtonPressed();
        }
        private void NegateButton_Click(object sender, MouseButtonEventArgs e)
        {
            this.Focus(); //Give the page focus
            OnNegateButtonPressed();
        }

        /// <summary>
        /// Every change to currentNumber ends here to refresh the display.
        /// </summary>
        private void OnValueChanged()
        {
            ScreenTextBlock.Text = currentNumber.ToString();
        }
        private void OnDigitButtonPressed(int digit)
        {
            // With 12 on screen, pressing + then 3 reaches this branch. The 12 becomes
            // firstNumber, and 3 starts a fresh currentNumber, carrying a pending decimal point if
            // one was pressed.
            if (isOperationButtonPressed)
            {
                //First digit entered after pressing an operation
                isOperationButtonPressed = false;
                isCalculationDone = false;
                isEnteringSecondNumber = true;
                firstNumber = new NumberProject.Number(currentNumber);
                currentNumber = NumberProject.Number.AppendLastDigit(new NumberProject.Number(0), digit, isFloatButtonPressed);
                isFloatButtonPressed = false;
            }
            else if ((currentNumber == 0 && currentNumber.DigitsCount == 1 && !isFloatButtonPressed) || isCalculationDone)
            {
                isCalculationDone = false;
                //First digit entered after clearing (not floating point)
                currentNumber = NumberProject.Number.AppendLastDigit(new NumberProject.Number(0), digit, isFloatButtonPressed);
                isFloatButtonPressed = false;
            }
            else if (isFloatButtonPressed)
            {
                // The flag is consumed by this one digit; following digits take the two-argument
                // append below.
                isFloatButtonPressed = false;
                currentNumber = NumberProject.Number.AppendLastDigit(currentNumber, digit, true);
            }
            else
            {
                currentNumber = NumberProject.Number.AppendLastDigit(currentNumber, digit);
            }
            OnValueChanged();
        }
        private void OnOperationButtonPressed(CalculatorOperation operation)
        {
            // Chaining such as 2 + 3 + totals 5 here first. A second operator pressed before any
            // digit skips that total, because isOperationButtonPressed is still set, and only
            // replaces the pending operation.
            if (isEnteringSecondNumber) OnEqualsButtonPressed();
            currentOperation = operation;
            isOperationButtonPressed = true;
            isFloatButtonPressed = false;
        }
        private void OnEqualsButtonPressed()
        {
            // Nothing happens when no operation is pending, which makes a repeated = do nothing.
            // It also does nothing right after an operator, before the second operand is typed.
            if (currentOperation != CalculatorOperation.None && !isOperationButtonPressed)
            {
                switch (currentOperation)
                {
                    case CalculatorOperation.Add:
                        currentNumber += firstNumber;
                        break;
                    case CalculatorOperation.Subtract:
                        // Order matters here: with 9, then -, then 4, firstNumber is 9 and
                        // currentNumber is 4, giving 9 - 4 = 5.
                        currentNumber = firstNumber - currentNumber;
                        break;
                    case CalculatorOperation.Multiply:
                        currentNumber *= firstNumber;
                        break;
                    case CalculatorOperation.Divide:
                        // On a zero divisor currentNumber keeps its value. The operation is still
                        // cleared and isCalculationDone set below, so the next digit starts a new
                        // number.
                        if (currentNumber != 0)
                        { 
                            currentNumber = firstNumber / currentNumber;
                            OnValueChanged();
                        }
                        else
                        {
                            ScreenTextBlock.Text = "Can't divide by zero.";
                        }
                        break;
                    default:
                        // None never gets here because of the guard above, so only an enum member
                        // this switch does not list can reach this line.
                        throw new NotSupportedException(string.Format("Unsupported operation: {0}", Enum.GetName(typeof(CalculatorOperation), currentOperation)));
                }
                // A division refreshes the screen itself, and only for a divisor that is not zero,
                // so a zero divisor keeps the error message on screen while a 0 result still shows.
                if (currentOperation != CalculatorOperation.Divide) OnValueChanged();
                currentOperation = CalculatorOperation.None;
                isCalculationDone = true;
            }
        }
        /// <summary>
        /// Works in any state: after an operator it flips the value that the next digit copies into
        /// firstNumber.
        /// </summary>
        private void OnNegateButtonPressed()
        {
            currentNumber = -currentNumber;
            OnValueChanged();
        }
        /// <summary>
        /// Restores the starting values of every field and refreshes the screen.
        /// </summary>
        private void OnClearButtonPressed()
        {
            firstNumber = new NumberProject.Number(0);
            currentNumber = new NumberProject.Number(0);
            isOperationButtonPressed = false;
            isFloatButtonPressed = false;
            isEnteringSecondNumber = false;
            isCalculationDone = false;
            currentOperation = CalculatorOperation.None;
            OnValueChanged();
        }
        private void OnFloatButtonPressed()
        {
            // Only the flag changes and the screen is not refreshed. The point takes effect when
            // the next digit is passed to AppendLastDigit, and pressing it twice has no extra
            // effect.
            isFloatButtonPressed = true;
        }
        /// <summary>
        /// Each key is a DigitControl whose inner txtDigit text block gets a label and a click
        /// handler, so the handlers receive that text block as sender.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            btn1.txtDigit.Text = "1";
            btn1.txtDigit.Tag = "1";
            btn1.txtDigit.MouseLeftButtonDown += new MouseButtonEventHandler(DigitButton_Click);
            btn2.txtDigit.Text = "2";
            btn2.txtDigit.Tag = "2";
            btn2.txtDigit.MouseLeftButtonDown += new MouseButtonEventHandler(DigitButton_Click);
            btn3.txtDigit.Text = "3";
            btn3.txtDigit.Tag = "3";
            btn3.txtDigit.MouseLeftButtonDown += new MouseButtonEventHandler(DigitButton_Click);
            btn4.txtDigit.Text = "4";
            btn4.txtDigit.Tag = "4";
            btn4.txtDigit.MouseLeftButtonDown += new MouseButtonEventHandler(DigitButton_Click);
            btn5.txtDigit.Text = "5";
            btn5.txtDigit.Tag = "5";
            btn5.txtDigit.MouseLeftButtonDown += new MouseButtonEventHandler(DigitButton_Click);
            btn6.txtDigit.Text = "6";
            btn6.txtDigit.Tag = "6";
            btn6.txtDigit.MouseLeftButtonDown += new MouseButtonEventHandler(DigitButton_Click);
            btn7.txtDigit.Text = "7";
            btn7.txtDigit.Tag = "7";
            btn7.txtDigit.MouseLeftButtonDown += new MouseButtonEventHandler(DigitButton_Click);
            btn8.txtDigit.Text = "8";
            btn8.txtDigit.Tag = "8";
            btn8.txtDigit.MouseLeftButtonDown += new MouseButtonEventHandler(DigitButton_Click);
            btn9.txtDigit.Text = "9";
            btn9.txtDigit.Tag = "9";
            btn9.txtDigit.MouseLeftButtonDown += new MouseButtonEventHandler(DigitButton_Click);
            btn0.txtDigit.Text = "0";
            btn0.txtDigit.Tag = "0";
            btn0.txtDigit.MouseLeftButtonDown += new MouseButtonEventHandler(DigitButton_Click);

            btnDot.txtDigit.Text = ".";
            // The dot, clear, equals and negate keys get no tag because their handlers do not read
            // one.
            btnDot.txtDigit.MouseLeftButtonDown += new MouseButtonEventHandler(FloatButton_Click);

            btnClear.txtDigit.Text = "C";
            btnClear.txtDigit.MouseLeftButtonDown += new MouseButtonEventHandler(ClearButton_Click);

            btnEqual.txtDigit.Text = "=";
            btnEqual.txtDigit.MouseLeftButtonDown += new MouseButtonEventHandler(EqualsButton_Click);

            btnMinus.txtDigit.Text = "–";
            btnMinus.txtDigit.Tag = CalculatorOperation.Subtract;
            btnMinus.txtDigit.MouseLeftButtonDown += new MouseButtonEventHandler(OperationButton_Click);
            btnPlus.txtDigit.Text = "+";
            btnPlus.txtDigit.Tag = CalculatorOperation.Add;
            btnPlus.txtDigit.MouseLeftButtonDown += new MouseButtonEventHandler(OperationButton_Click);
            btnMultiply.txtDigit.Text = "x";
            btnMultiply.txtDigit.Tag = CalculatorOperation.Multiply;
            btnMultiply.txtDigit.MouseLeftButtonDown += new MouseButtonEventHandler(OperationButton_Click);
            btnDivide.txtDigit.Text = "÷";
            btnDivide.txtDigit.Tag = CalculatorOperation.Divide;
            btnDivide.txtDigit.MouseLeftButtonDown += new MouseButtonEventHandler(OperationButton_Click);

            btnNegate.txtDigit.Text = "±";
            btnNegate.txtDigit.MouseLeftButtonDown += new MouseButtonEventHandler(NegateButton_Click);
        }
    }
}
