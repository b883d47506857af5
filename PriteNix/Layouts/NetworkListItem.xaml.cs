/*
 * Shows one Wi-Fi network as a list row whose checkbox is labelled with the SSID and starts
 * checked according to the network's IncludeInOutput flag. Checking or unchecking recolors the box
 * and raises an event carrying that checkbox. An edit text box is visible only while the pointer
 * is over the row, and a press followed by a release on it raises an event carrying the SSID.
 */
using static SellaVio.DataObjects;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace PriteNix.Layouts
{
    /// <summary>
    /// Interaction logic for NetworkListItem.xaml
    /// </summary>
    public partial class NetworkListItem : UserControl
    {

        /// <summary>
        /// Name of the text box that got the last press, or null when no press is pending.
        /// </summary>
        string _mouseDownName = null;

        public event NetworkChecked OnNetworkChecked;
        public event NetworkUnchecked OnNetworkUnchecked;
        public event SelectEditNetwork OnSelectEditNetwork;

        public NetworkListItem(WIFI network)
        {
            InitializeComponent();

            SetSSID(network.SSID);
            // Any Checked handler this fires runs before outside subscribers can attach, so only
            // the colors change.
            check_Network_SSID.IsChecked = network.IncludeInOutput;
        }

        private void SetSSID(string ssid)
        {
            check_Network_SSID.Content = ssid;
        }

        public string GetSSID()
        {
            return check_Network_SSID.Content as string;
        }

        /// <summary>
        /// When the value changes, the Checked or Unchecked handler runs, so the matching event is
        /// raised too.
        /// </summary>
        public void SetCheck(bool check)
        {
            check_Network_SSID.IsChecked = check;
        }

        private void check_Network_SSID_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox c = e.Source as CheckBox;
            c.Background = new SolidColorBrush(Color.FromArgb(255, 86, 170, 255));
            c.BorderBrush = new SolidColorBrush(Color.FromArgb(255, 0, 84, 169));
            OnNetworkChecked?.Invoke(c);
        }

        private void check_Network_SSID_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox c = e.Source as CheckBox;
            c.Background = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
            c.BorderBrush = new SolidColorBrush(Color.FromArgb(255, 69, 69, 69));
            OnNetworkUnchecked?.Invoke(c);
        }

        private void tbx_NetworkEdit_MouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBox c = sender as TextBox;
            _mouseDownName = c.Name;
        }

        private void tbx_NetworkEdit_MouseUp(object sender, MouseButtonEventArgs e)
        {
            TextBox c = sender as TextBox;
            // Only a release on a box with the same Name as the pressed one counts as a click.
            if (_mouseDownName == c.Name)
            {
                OnSelectEditNetwork?.Invoke(check_Network_SSID.Content as string);
            }

            // reset the mouse down
            _mouseDownName = null;
        }

        private void dock_Main_MouseEnter(object sender, MouseEventArgs e)
        {
            tbx_NetworkEdit.Visibility = Visibility.Visible;
        }

        private void dock_Main_MouseLeave(object sender, MouseEventArgs e)
        {
            // Hidden rather than Collapsed keeps its layout space, so the row does not reflow on
            // hover.
            tbx_NetworkEdit.Visibility = Visibility.Hidden;
        }
    }
}
