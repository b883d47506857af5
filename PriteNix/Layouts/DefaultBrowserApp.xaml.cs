/*
 * Shows a single editable app name, reports it back on Ok, and signals a cancel on Cancel. A click
 * on either counts only when the mouse-down and mouse-up fall on the same named element, as
 * recorded in the shared _mouseDownName.
 */
using PriteNix.Class;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PriteNix.Layouts
{
    /// <summary>
    /// Interaction logic for DefaultBrowserApp.xaml
    /// </summary>
    public partial class DefaultBrowserApp : UserControl
    {
        string _mouseDownName;
        string _appName;

        public event BrowserAppSettingsChanged OnBrowserAppSettingsChanged;
        public event BrowserAppSettingCanceled OnBrowserAppSettingCanceled;

        public DefaultBrowserApp()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the text box with the given name. The user may then edit it freely, and Ok reports
        /// the box's text rather than _appName.
        /// </summary>
        public void SetValues(string appName)
        {
            _appName = appName;
            tbx_BrowserAppName.Text = _appName;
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
                // The name goes out exactly as typed and may be empty. Nothing here checks it.
                OnBrowserAppSettingsChanged?.Invoke(tbx_BrowserAppName.Text);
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
            // A press that started on Ok leaves Ok's name stored, so a release here raises no
            // cancel.
            if (_mouseDownName == tbx.Name)
            {
                OnBrowserAppSettingCanceled?.Invoke();
            }
        }
    }
}
