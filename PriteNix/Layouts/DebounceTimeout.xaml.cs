/*
 * Lets the user edit one numeric timeout as text, then returns that text through an event on Ok or
 * signals a cancel. Typed and pasted input is limited to the digits 0-9. Ok and Cancel count as
 * clicked only when the mouse-down and mouse-up hit the same named element, as recorded in
 * _mouseDownName, which both share.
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
    /// Interaction logic for DebounceTimeout.xaml
    /// </summary>
    public partial class DebounceTimeout : UserControl
    {
        string _mouseDownName;
        string _timeout;

        public event DebounceTimeoutChanged OnDebounceTimeoutChanged;
        public event DebounceTimeoutCanceled OnDebounceTimeoutCanceled;

        public DebounceTimeout()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Drops any typed chunk that contains a non-digit by setting Handled. For example, "5"
        /// goes through, while "a", "-" or "." is rejected; digits from other scripts do not match
        /// [0-9] either.
        /// </summary>
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        // Use the DataObject.Pasting Handler 
        private void PastingHandler(object sender, DataObjectPastingEventArgs e)
        {
            // Non-string paste data is refused outright. A string is refused whole if it holds any
            // non-digit, so "120" pastes but "12 0" does not. An empty string has no match and is
            // let through.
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
        /// Ok reports the box's live text, not _timeout, so any edits made after this call are what
        /// the subscriber receives.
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
                // Sends the raw text, which may be empty or a digit string of any length. No parse
                // or range check is done here.
                OnDebounceTimeoutChanged?.Invoke(tbx_timeout.Text);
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
            // A press that began on Ok leaves Ok's name stored, so releasing here raises no
            // cancel.
            if (_mouseDownName == tbx.Name)
            {
                OnDebounceTimeoutCanceled?.Invoke();
            }
        }
    }
}
