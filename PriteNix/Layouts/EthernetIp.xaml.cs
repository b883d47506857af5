/*
 * A panel for editing one Ethernet connection: SetValues fills the type combo and the address,
 * subnet, gateway and two DNS boxes. Switching the combo to DHCP hides and empties those boxes,
 * and any other choice shows them again. A completed click on the OK grid raises
 * OnEthernetSettingsChanged with the values read straight from the controls. A completed click on
 * the Cancel box raises OnEthernetSettingCanceled. The control does not check the contents of any
 * field.
 */
using System.Windows;
using System.Windows.Controls;

namespace PriteNix.Layouts
{
    /// <summary>
    /// Interaction logic for EthernetIp.xaml
    /// </summary>
    public partial class EthernetIp : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Name of the element that last got a mouse-down. A mouse-up raises an event only when it
        /// lands on an element with the same name, so a press that starts elsewhere and is released
        /// here does nothing.
        /// </summary>
        private string _mouseDownName;
        public event EthernetSettingsChanged OnEthernetSettingsChanged;
        public event EthernetSettingCanceled OnEthernetSettingCanceled;

        /// <summary>
        /// Copies of the last values set or chosen. The OK handler reads the controls instead of
        /// these fields.
        /// </summary>
        private string _type;
        private string _ipaddress;
        private string _subnet;
        private string _gateway;
        private string _dns1;
        private string _dns2;

        /// <summary>
        /// Stays false while InitializeComponent runs, so any SelectionChanged raised while the
        /// XAML loads is ignored and no boxes are collapsed or cleared before SetValues runs.
        /// </summary>
        private bool _loaded = false;

        

        public EthernetIp()
        {
            InitializeComponent();

            _loaded = true;
        }

        public void SetValues(string type, string ipaddress, string subnet, string gateway, string dns1, string dns2)
        {
            this._type = type;
            this._ipaddress = ipaddress;
            this._subnet = subnet;
            this._gateway = gateway;
            this._dns1 = dns1;
            this._dns2 = dns2;

            // The combo is set before the text boxes. If the selection handler runs and clears
            // them, the assignments below still fill them, though they stay collapsed under DHCP.
            combo_IpType.SelectedValue = type;
            tbx_IpAddress.Text = ipaddress;
            tbx_SubNet.Text = subnet;
            tbx_Gateway.Text = gateway;
            tbx_DNS1.Text = dns1;
            tbx_DNS2.Text = dns2;
        }

        private void grid_Ok_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            System.Windows.Controls.Grid grid = sender as System.Windows.Controls.Grid;
            _mouseDownName = grid.Name;
        }

        private void grid_Ok_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            System.Windows.Controls.Grid grid = sender as System.Windows.Controls.Grid;
            // The name is not cleared afterwards, so a later mouse-up on this grid with no new
            // press still matches.
            if (grid.Name == _mouseDownName)
            {
                // If no item is selected, or the selected value is not a string, type is null.
                string type = combo_IpType.SelectedValue as string;
                string ipaddress = tbx_IpAddress.Text;
                string subnet = tbx_SubNet.Text;
                string gateway = tbx_Gateway.Text;
                string dns1 = tbx_DNS1.Text;
                string dns2 = tbx_DNS2.Text;

                OnEthernetSettingsChanged?.Invoke(type, ipaddress, subnet, gateway, dns1, dns2);
            }
        }

        private void tbx_Cancel_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            System.Windows.Controls.TextBox tbx = sender as System.Windows.Controls.TextBox;
            _mouseDownName = tbx.Name;
        }

        private void tbx_Cancel_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            TextBox tbx = sender as System.Windows.Controls.TextBox;

            if(_mouseDownName == tbx.Name)
            {
                OnEthernetSettingCanceled?.Invoke();
            }          
        }

        private void Combo_IpType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if(_loaded)
            {
                ComboBox combo = sender as System.Windows.Controls.ComboBox;

                // Only the exact string "DHCP" takes this branch. Anything else, including no
                // selection, is treated as Static.
                if(combo.SelectedValue as string == "DHCP")
                {
                    _type = "DHCP";
                    _gateway = "";
                    _subnet = "";
                    _ipaddress = "";
                    _dns1 = "";
                    _dns2 = "";

                    // Set elements to  collapse
                    lbl_IpAddress.Visibility = Visibility.Collapsed;
                    tbx_IpAddress.Visibility = Visibility.Collapsed;
                    lbl_SubNet.Visibility = Visibility.Collapsed;
                    tbx_SubNet.Visibility = Visibility.Collapsed;
                    lbl_Gateway.Visibility = Visibility.Collapsed;
                    tbx_Gateway.Visibility = Visibility.Collapsed;
                    lbl_DNS1.Visibility = Visibility.Collapsed;
                    tbx_DNS1.Visibility = Visibility.Collapsed;
                    lbl_DNS2.Visibility = Visibility.Collapsed;
                    tbx_DNS2.Visibility = Visibility.Collapsed;

                    // The boxes are emptied as well as hidden, so an OK after switching to DHCP
                    // reports empty strings instead of the old static values.
                    tbx_IpAddress.Text = "";
                    tbx_Gateway.Text = "";
                    tbx_SubNet.Text = "";
                    tbx_DNS1.Text = "";
                    tbx_DNS2.Text = "";
                }
                else
                {
                    // The boxes are shown again but not refilled. They stay empty if DHCP was
                    // chosen earlier.
                    _type = "Static";

                    // Set elements to show
                    lbl_IpAddress.Visibility = Visibility.Visible;
                    tbx_IpAddress.Visibility = Visibility.Visible;
                    lbl_SubNet.Visibility = Visibility.Visible;
                    tbx_SubNet.Visibility = Visibility.Visible;
                    lbl_Gateway.Visibility = Visibility.Visible;
                    tbx_Gateway.Visibility = Visibility.Visible;
                    lbl_DNS1.Visibility = Visibility.Visible;
                    tbx_DNS1.Visibility = Visibility.Visible;
                    lbl_DNS2.Visibility = Visibility.Visible;
                    tbx_DNS2.Visibility = Visibility.Visible;
                }
            }
        }
    }
}
