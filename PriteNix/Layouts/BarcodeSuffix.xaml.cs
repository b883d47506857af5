/*
 * Edits a suffix setting held as text in tbx_Suffix, with the same press-and-release click check
 * as the sound control: OK passes the box text to OnSuffixSettingsChanged, and cancel raises
 * OnSuffixSettingCanceled. Three radio handlers write the codes 0, 1 and 2 into the box. The text
 * box, not the radios, therefore carries the choice that OK reports.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PriteNix.Layouts
{
    /// <summary>
    /// Interaction logic for BarcodeSuffix.xaml
    /// </summary>
    public partial class BarcodeSuffix : UserControl
    {
        public event SuffixSettingsChanged OnSuffixSettingsChanged;
        public event SuffixSettingCanceled OnSuffixSettingCanceled;

        string _mouseDownName;
        string _suffix;

        public BarcodeSuffix()
        {
            InitializeComponent();
        }

        public void SetValues(string suffix)
        {
            _suffix = suffix;

            tbx_Suffix.Text = _suffix;
        }

        private void grid_Ok_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Grid gridOk = sender as Grid;
            _mouseDownName = gridOk.Name;
        }

        private void grid_Ok_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Grid gridOk = sender as Grid;

            // Matches only if the press also began on this grid, so a press made elsewhere and
            // released here raises nothing.
            if (gridOk.Name == _mouseDownName)
            {
                string suffix = tbx_Suffix.Text;
                OnSuffixSettingsChanged?.Invoke(tbx_Suffix.Text);
            }
        }

        private void tbx_Cancel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBox tbx = sender as TextBox;
            _mouseDownName = tbx.Name;
        }

        private void tbx_Cancel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            TextBox tbx = sender as TextBox;

            if (_mouseDownName == tbx.Name)
            {
                OnSuffixSettingCanceled?.Invoke();
            }
        }

        /// <summary>
        /// Writes code 0 and then unchecks radio_BS_None, leaving the text as the only record of
        /// the choice; the Enter and Tab handlers below do the same with codes 1 and 2.
        /// </summary>
        private void Suffix_None_Checked(object sender, RoutedEventArgs e)
        {
            tbx_Suffix.Text = "0";
            radio_BS_None.IsChecked = false;
        }

        private void Suffix_Enter_Checked(object sender, RoutedEventArgs e)
        {
            tbx_Suffix.Text = "1";
            radio_BS_Enter.IsChecked = false;
        }

        private void Suffix_Tab_Checked(object sender, RoutedEventArgs e)
        {
            tbx_Suffix.Text = "2";
            radio_BS_Tab.IsChecked = false;
        }
    }
}
