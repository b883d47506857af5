/*
 * Edits one sound setting as text. SetValues fills the box, a completed click on the OK grid
 * passes the box's current text to OnSoundSettingsChanged, and a completed click on the cancel box
 * raises OnSoundSettingCanceled. Both clicks rely on a press-then-release check through the shared
 * _mouseDownName field.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PriteNix.Layouts
{
    /// <summary>
    /// Interaction logic for BarcodeSound.xaml
    /// </summary>
    public partial class BarcodeSound : UserControl
    {
        public event SoundSettingsChanged OnSoundSettingsChanged;
        public event SoundSettingCanceled OnSoundSettingCanceled;

        /// <summary>
        /// Name of the element last pressed; a release counts as a click only when it lands on an
        /// element with this same name.
        /// </summary>
        string _mouseDownName;
        string _sound;

        public BarcodeSound()
        {
            InitializeComponent();
        }

        public void SetValues(string sound)
        {
            _sound = sound;

            tbx_Sound.Text = _sound;
        }

        private void grid_Ok_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Grid gridOk = sender as Grid;
            _mouseDownName = gridOk.Name;
        }

        private void grid_Ok_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Grid gridOk = sender as Grid;

            if (gridOk.Name == _mouseDownName)
            {
                string sound = tbx_Sound.Text;
                // Sends the text as it stands now, which may differ from the value given to
                // SetValues if the user edited it.
                OnSoundSettingsChanged?.Invoke(tbx_Sound.Text);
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
                OnSoundSettingCanceled?.Invoke();
            }
        }
    }
}
