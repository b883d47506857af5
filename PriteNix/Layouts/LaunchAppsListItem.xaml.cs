/*
 * Shows one list entry as a check box whose caption is the rule's Value, cast to string, and whose
 * starting state is the rule's IncludeInOutput flag. Checking or unchecking recolors the box and
 * passes it on through OnLaunchAppsChecked or OnLaunchAppsUnchecked. An edit text box is visible
 * only while the pointer is over dock_LaunchApps. A press and release on that text box raises
 * OnSelectEditLaunchApps with the caption.
 */
using static SellaVio.DataObjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PriteNix.Layouts
{
    /// <summary>
    /// Interaction logic for LaunchAppsListItem.xaml
    /// </summary>
    public partial class LaunchAppsListItem : UserControl
    {
        #region Private Data Members

        private string _mouseDownName;

        #endregion Private Data Members
        #region Public Events

        public event LaunchAppsChecked OnLaunchAppsChecked;
        public event LaunchAppsUnchecked OnLaunchAppsUnchecked;
        public event SelectEditLaunchApps OnSelectEditLaunchApps;

        #endregion Public Events
        #region Constructors

        /// <summary>
        /// The direct cast needs rule.Value to be a string or null; any other type throws.
        /// </summary>
        public LaunchAppsListItem(Generic rule)
        {
            InitializeComponent();

            SetLaunchApps((string)rule.Value);
            check_LaunchApps.IsChecked = rule.IncludeInOutput;
        }

        #endregion Constructors

        #region Public Methods

        private void SetLaunchApps(string content)
        {
            check_LaunchApps.Content = content;
        }

        public string GetLaunchApps()
        {
            return check_LaunchApps.Content as string;
        }

        public void SetCheck(bool check)
        {
            check_LaunchApps.IsChecked = check;
        }

        #endregion Public Methods
        #region Private Methods

        private void check_LaunchApps_Checked(object sender, RoutedEventArgs e)
        {
            // The box to recolor is taken from e.Source, not from sender, and the same box is
            // handed to the event.
            CheckBox box = e.Source as CheckBox;
            box.Background = new SolidColorBrush(Color.FromArgb(0xff, 0x56, 0xaa, 0xff));
            box.BorderBrush = new SolidColorBrush(Color.FromArgb(0xff, 0x00, 0x54, 0xa9));

            OnLaunchAppsChecked?.Invoke(box);
        }

        private void check_LaunchApps_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox box = e.Source as CheckBox;
            box.Background = new SolidColorBrush(Color.FromArgb(0xff, 0xff, 0xff, 0xff));
            box.BorderBrush = new SolidColorBrush(Color.FromArgb(0xff, 0x45, 0x45, 0x45));

            OnLaunchAppsUnchecked?.Invoke(box);
        }

        private void tbx_LaunchAppsEdit_MouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            _mouseDownName = textBox.Name;
        }

        private void tbx_LaunchAppsEdit_MouseUp(object sender, MouseButtonEventArgs e)
        {
            TextBox textBox = sender as TextBox;

            // The event fires only when the release lands on the text box that took the press. The
            // field is then cleared either way.
            if (_mouseDownName == textBox.Name)
            {
                OnSelectEditLaunchApps?.Invoke(check_LaunchApps.Content as string);
            }

            _mouseDownName = null;
        }

        private void dock_LaunchApps_MouseEnter(object sender, MouseEventArgs e)
        {
            tbx_LaunchAppsEdit.Visibility = Visibility.Visible;
        }

        private void dock_LaunchApps_MouseLeave(object sender, MouseEventArgs e)
        {
            // Hidden rather than Collapsed keeps the edit box's space in the layout, so the row
            // does not shift as the pointer moves in and out.
            tbx_LaunchAppsEdit.Visibility = Visibility.Hidden;
        }

        #endregion Private Methods
    }
}
