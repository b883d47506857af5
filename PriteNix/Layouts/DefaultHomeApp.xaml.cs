/*
 * Lets the user set a home app name by typing it or by picking one of four radio presets, then
 * reports it on Ok or signals a cancel. Each radio handler writes its preset AppName value into
 * tbx_HomeAppName and clears its radio at once, so the radios act as one-shot fill buttons. The
 * text box is the only thing Ok reads. Clicks on Ok and Cancel are matched by element name through
 * the shared _mouseDownName.
 */
using PriteNix.Class;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PriteNix.Layouts
{
    /// <summary>
    /// Interaction logic for DefaultHomeApp.xaml
    /// </summary>
    public partial class DefaultHomeApp : UserControl
    {
        string _mouseDownName;
        string _appName;

        public event HomeAppSettingsChanged OnHomeAppSettingsChanged;
        public event HomeAppSettingCanceled OnHomeAppSettingCanceled;

        public DefaultHomeApp()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Seeds the text box, which the presets and the user can overwrite later.
        /// </summary>
        public void SetValues(string appName)
        {
            _appName = appName;
            tbx_HomeAppName.Text = _appName;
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
                // Sends whatever the box holds, whether it came from a preset or was typed by
                // hand.
                OnHomeAppSettingsChanged?.Invoke(tbx_HomeAppName.Text);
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
                OnHomeAppSettingCanceled?.Invoke();
            }
        }

        /// <summary>
        /// A RadioButton raises Checked only when it goes from unchecked to checked. Clearing
        /// radio_Lockdown after filling the box lets a later click on it fill the box again, for
        /// example after the user has typed over it.
        /// </summary>
        private void HA0_Lockdown_Checked(object sender, RoutedEventArgs e)
        {
            tbx_HomeAppName.Text = AppName.Lockdown;
            radio_Lockdown.IsChecked = false;
        }

        /// <summary>
        /// Same pattern with the AppLync preset: fill the box, then clear the radio so it can fire
        /// again.
        /// </summary>
        private void HA0_AppLync_Checked(object sender, RoutedEventArgs e)
        {
            tbx_HomeAppName.Text = AppName.AppLync;
            radio_AppLync.IsChecked = false;
        }

        /// <summary>
        /// The Launcher choice writes AppName.Launcher3 into the box.
        /// </summary>
        private void HA0_Launcher_Checked(object sender, RoutedEventArgs e)
        {
            tbx_HomeAppName.Text = AppName.Launcher3;
            radio_Launcher.IsChecked = false;
        }

        /// <summary>
        /// The DCSuite preset follows the same fill-then-clear pattern.
        /// </summary>
        private void HA0_DCSuite_Checked(object sender, RoutedEventArgs e)
        {
            tbx_HomeAppName.Text = AppName.DCSuite;
            radio_DCSuite.IsChecked = false;
        }
    }
}
