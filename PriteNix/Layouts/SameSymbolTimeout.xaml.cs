/*
 * Edits a timeout as digits only and reports OK or Cancel through events. Typed text and pasted
 * text are both tested against a pattern that matches any run of non-digits, so signs, spaces and
 * decimal points never enter the field by those routes. A click counts only when press and release
 * land on the same named element. OK raises OnSameSymbolTimeoutChanged with the field's text, and
 * Cancel raises OnSameSymbolTimeoutCanceled.
 */
using SellaVio;
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Effects;

namespace PriteNix.Layouts
{
    /// <summary>
    /// Interaction logic for SameSymbolTimeout.xaml
    /// </summary>
    public partial class SameSymbolTimeout : UserControl
    {
        private string _mouseDownName = null;
        private string _timeout = null;

        public event SameSymbolTimeoutChanged OnSameSymbolTimeoutChanged;
        public event SameSymbolTimeoutCanceled OnSameSymbolTimeoutCanceled;

        public SameSymbolTimeout()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting Handled to true drops the typed text. For example, "5" passes, but "-" or "a" is
        /// blocked. This covers typing only, so pasting is checked separately.
        /// </summary>
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+"); //regex that matches disallowed text
            e.Handled = regex.IsMatch(e.Text); //block anything that isn't in the above regex
        }
        private void PastingHandler(object sender, DataObjectPastingEventArgs e)
        {
            //when pasting, check if the stuff thats pasted is a valid number 
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                // A string is rejected whole if any character is not a digit: "120" pastes, but
                // "12 0" does not, and an empty string passes. Data that is not a string falls to
                // the else branch and is always rejected.
                String text = (String)e.DataObject.GetData(typeof(String));
                Regex regex = new Regex("[^0-9]+"); //regex that matches disallowed text
                if (regex.IsMatch(text))
                    e.CancelCommand();
            }

            else e.CancelCommand();
        }

        public void SetValues(string timeout)
        {
            _timeout = timeout;
            // The given text is shown unchanged, because the digit checks apply only to typing and
            // pasting.
            tbx_timeout.Text = _timeout;
        }

        private void grid_Ok_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Grid mouseDownGrid = sender as Grid;
            _mouseDownName = mouseDownGrid.Name;
        }

        private void grid_Ok_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Grid mouseUpGrid = sender as Grid;
            if (mouseUpGrid.Name == _mouseDownName)
            {
                var timeout = tbx_timeout.Text;


                // The text can be empty, since the filters still allow every digit to be deleted.
                if (OnSameSymbolTimeoutChanged != null)
                    OnSameSymbolTimeoutChanged(tbx_timeout.Text);
            }

        }


        private void tbx_Cancel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBox mouseDownGrid = sender as TextBox;
            _mouseDownName = mouseDownGrid.Name;
        }

        private void tbx_Cancel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            TextBox mouseUpGrid = sender as TextBox;
            // As with OK, this fires only when the press and the release were both on this same
            // named text box.
            if (_mouseDownName == mouseUpGrid.Name)
            {
                if (OnSameSymbolTimeoutCanceled != null)
                    OnSameSymbolTimeoutCanceled();
            }
        }
    }
}
