/*
 * Presents one app-data-clearing rule as a checkbox labelled with the rule's string value,
 * starting checked or not from IncludeInOutput. Check changes restyle the box and hand it to
 * OnClearAppsDataChecked or OnClearAppsDataUnchecked. A press and release on the edit box, shown
 * only while the pointer is over the dock, raises OnSelectEditClearAppsData with the label.
 */
using static SellaVio.DataObjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PriteNix.Layouts
{
    /// <summary>
    /// Interaction logic for ClearAppsDataListItem.xaml
    /// </summary>
    public partial class ClearAppsDataListItem : UserControl
    {
        public event ClearAppsDataChecked OnClearAppsDataChecked;
        public event ClearAppsDataUnchecked OnClearAppsDataUnchecked;
        public event SelectEditClearAppsData OnSelectEditClearAppsData;
        string _mouseDownName;

        public ClearAppsDataListItem(Generic rule)
        {
            InitializeComponent();
            // rule.Value must be a string or null here, or the cast throws InvalidCastException.
            SetClearAppsData((string)rule.Value);
            // Any Checked event raised here fires before a caller can subscribe, so it only
            // applies the checked colours.
            check_ClearAppsData.IsChecked = rule.IncludeInOutput;
        }

        void SetClearAppsData(string content)
        {
            check_ClearAppsData.Content = content;
        }

        public string GetClearAppsData()
        {
            // Yields null if the content was set to something other than a string.
            return check_ClearAppsData.Content as string;
        }

        public void SetCheck(bool check)
        {
            check_ClearAppsData.IsChecked = check;
        }

        private void check_ClearAppsData_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox chk = e.Source as CheckBox;
            // Light blue fill and darker blue border mark the checked state; unchecking switches
            // back to white with a dark grey border.
            chk.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x56, 0xAA, 0xFF));
            chk.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0x00, 0x54, 0xA9));
            OnClearAppsDataChecked?.Invoke(chk);
        }

        private void check_ClearAppsData_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox chk = e.Source as CheckBox;
            chk.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF));
            chk.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0x45, 0x45, 0x45));
            OnClearAppsDataUnchecked?.Invoke(chk);
        }

        private void tbx_ClearAppsDataEdit_MouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBox tbx = sender as TextBox;
            _mouseDownName = tbx.Name;
        }

        private void tbx_ClearAppsDataEdit_MouseUp(object sender, MouseButtonEventArgs e)
        {
            TextBox tbx = sender as TextBox;

            if (_mouseDownName == tbx.Name)
            {
                OnSelectEditClearAppsData?.Invoke(check_ClearAppsData.Content as string);
            }
            // Reset after every release, so a release with no matching new press on the edit box
            // cannot fire the edit event.
            _mouseDownName = null;
        }

        private void dock_ClearAppsData_MouseEnter(object sender, MouseEventArgs e)
        {
            tbx_ClearAppsDataEdit.Visibility = Visibility.Visible;
        }

        private void dock_ClearAppsData_MouseLeave(object sender, MouseEventArgs e)
        {
            // Hidden rather than Collapsed keeps the space reserved, so the row layout stays fixed
            // while hovering.
            tbx_ClearAppsDataEdit.Visibility = Visibility.Hidden;
        }
    }
}
