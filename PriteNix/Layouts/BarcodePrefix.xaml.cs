/*
 * Edits a barcode prefix string in a text box and reports either the new text or a cancel to its
 * host. SetValues fills the box, and OK raises the changed event with the box's current text. A
 * None radio button writes "0" into the box. Press and release must hit the same named element for
 * OK or Cancel to fire.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace PriteNix.Layouts
{
    public partial class BarcodePrefix : UserControl
    {
        #region Variables

        private string _mouseDownName;
        private string _prefix;

        #endregion

        #region Functions

        public event PrefixSettingsChanged OnPrefixSettingsChanged;
        public event PrefixSettingCanceled OnPrefixSettingCanceled;

        #region Mandatory Functions

        public BarcodePrefix()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fills the text box with the current prefix before the control is shown.
        /// </summary>
        public void SetValues(string prefix)
        {
            _prefix = prefix;
            tbx_Prefix.Text = _prefix;
        }

        #endregion

        #region Mouse Events

        private void grid_Ok_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Grid linkedStackPanel = sender as Grid;
            _mouseDownName = linkedStackPanel.Name;
        }

        private void grid_Ok_MouseUp(object sender, MouseButtonEventArgs e)
        {
            string upName = (sender as Grid).Name;
            if (upName == _mouseDownName)
            {
                {
                    // Passes the text as typed, with no checking, so an empty box sends an empty
                    // string.
                    if (OnPrefixSettingsChanged != null)
                        OnPrefixSettingsChanged(tbx_Prefix.Text);
                }
            }
        }

        private void tbx_Cancel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBox usercontrolTextBox = sender as TextBox;
            _mouseDownName = usercontrolTextBox.Name;
        }

        private void tbx_Cancel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            TextBox usercontrolTextBox = sender as TextBox;
            string upName = usercontrolTextBox.Name;
            if (_mouseDownName == upName)
            {
                if (OnPrefixSettingCanceled != null)
                    OnPrefixSettingCanceled();
            }
        }

        #endregion

        #region RadioButton

        private void Prefix_None_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Writes "0" and then unchecks the radio so the same button can be clicked again
            // later.
            tbx_Prefix.Text = "0";
            radio_BP_None.IsChecked = false;
        }

        #endregion

        #endregion
    }
}
