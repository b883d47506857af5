/*
 * Backs a control with four check boxes that a caller fills through SetValues and reads back when
 * the user confirms with Ok, or drops with Cancel. Ok and Cancel are a Grid and a TextBox rather
 * than buttons. A click on either is recognised only when a mouse-down and a mouse-up land on the
 * same named element, tracked in the shared _mouseDownName, and only then is the matching event
 * raised.
 */
using PriteNix.Class;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;

namespace PriteNix.Layouts
{
    /// <summary>
    /// Interaction logic for ClearBrowserData.xaml
    /// </summary>
    public partial class ClearBrowserData : UserControl
    {
        /// <summary>
        /// Holds the name of the element that last got a mouse-down. It is never cleared, so it
        /// keeps that name until the next mouse-down on Ok or Cancel.
        /// </summary>
        string _mouseDownName;

        public event ClearBrowserDataChanged OnClearBrowserDataChanged;
        public event ClearBrowserDataCanceled OnClearBrowserDataCanceled;

        public ClearBrowserData()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Setting IsChecked raises the boxes' Checked/Unchecked events when the value changes. The
        /// user can still change the boxes afterwards, so Ok reports their current states, not
        /// these arguments.
        /// </summary>
        public void SetValues(bool history, bool cookies, bool cached, bool form)
        {
            check_History.IsChecked = history;
            check_Cookies.IsChecked = cookies;
            check_Cached.IsChecked = cached;
            check_Form.IsChecked = form;
        }

        private void grid_Ok_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var grid = sender as Grid;
            _mouseDownName = grid.Name;
        }

        private void grid_Ok_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var grid = sender as Grid;
            // Pressing on Cancel and releasing on Ok leaves Cancel's name stored, so nothing
            // fires. This relies on the two elements having different names.
            if (grid.Name == _mouseDownName)
            {
                // Passes the states in the same order as SetValues: history, cookies, cached,
                // form. .Value throws on a null IsChecked, so each box must stay two-state.
                OnClearBrowserDataChanged?.Invoke(check_History.IsChecked.Value, check_Cookies.IsChecked.Value, check_Cached.IsChecked.Value, check_Form.IsChecked.Value);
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
            if (_mouseDownName == tbx.Name)
            {
                // Cancel carries no data, and the check boxes keep whatever states they hold.
                OnClearBrowserDataCanceled?.Invoke();
            }
        }

        private void History_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void History_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        private void Cookies_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void Cookies_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        private void Cached_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void Cached_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        private void Form_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void Form_Unchecked(object sender, RoutedEventArgs e)
        {
        }
    }
}
