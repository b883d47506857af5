/*
 * Edits one numeric timeout as text and hands it back through an event on Ok, or signals a cancel.
 * Input is restricted to the digits 0-9: typing is checked per composition chunk and pasting per
 * whole string. Ok and Cancel count as clicked only when press and release hit the same named
 * element, as kept in the shared _mouseDownName.
 */
using PriteNix.Class;
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PriteNix.Layouts
{
    /// <summary>
    /// Interaction logic for differentsymboltimeout.xaml
    /// </summary>
    public partial class DifferentSymbolTimeout : UserControl
    {
        string _mouseDownName;
        string _timeout;

        public event DifferentSymbolTimeoutChanged OnDifferentSymbolTimeoutChanged;
        public event DifferentSymbolTimeoutCanceled OnDifferentSymbolTimeoutCanceled;

        public DifferentSymbolTimeout()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting Handled drops the chunk, so for example "9" is kept but "x" or "+" is discarded.
        /// The pattern matches any character outside 0-9.
        /// </summary>
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        // Use the DataObject.Pasting Handler 
        private void PastingHandler(object sender, DataObjectPastingEventArgs e)
        {
            // Anything that is not a string is refused. A string is refused whole if it contains
            // any non-digit, so "45" pastes but "4.5" does not. An empty string is not matched and
            // is allowed.
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                String text = (String)e.DataObject.GetData(typeof(String));
                Regex regex = new Regex("[^0-9]+");
                if (regex.IsMatch(text))
                {
                    e.CancelCommand();
                }
            }
            else
            {
                e.CancelCommand();
            }
        }

        /// <summary>
        /// _timeout keeps the starting value, but Ok reads the text box, so later edits win.
        /// </summary>
        public void SetValues(string timeout)
        {
            _timeout = timeout;
            tbx_timeout.Text = _timeout;
        }

        private void grid_Ok_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var grid = sender as Grid;
            _mouseDownName = grid.Name;
        }

        private void grid_Ok_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var grid = sender as Grid;
            if (grid.Name == _mouseDownName)
            {
                // The raw digit text is sent as it stands, and may be empty. No parsing or bounds
                // check happens here.
                OnDifferentSymbolTimeoutChanged?.Invoke(tbx_timeout.Text);
            }
        }

        private void tbx_Cancel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var tbx = sender as TextBox;
            _mouseDownName = tbx.Name;
        }

        private void tbx_Cancel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var tbx = sender as TextBox;
            // Cancel fires only if the press also started on this box; a press begun on Ok leaves
            // Ok's name stored.
            if (_mouseDownName == tbx.Name)
            {
                OnDifferentSymbolTimeoutCanceled?.Invoke();
            }
        }
    }
}
