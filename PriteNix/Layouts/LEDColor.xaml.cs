/*
 * Dialog content with one text box, tbx_Sound, that SetValues fills. Releasing the mouse on the OK
 * grid raises OnLEDColorChanged with the box's current text, and releasing on the cancel text box
 * raises OnLEDColorCanceled. Each release counts only if it lands on the element that took the
 * press, as tracked in _mouseDownName.
 */
using SellaVio;
using System.Windows.Controls;
using System.Windows.Input;

namespace PriteNix.Layouts
{
    /// <summary>
    /// Interaction logic for LEDColor.xaml
    /// </summary>
    public partial class LEDColor : UserControl
    {
        #region Events

        public event LEDColorChanged OnLEDColorChanged;
        public event LEDColorCanceled OnLEDColorCanceled;

        #endregion Events

        #region Data Members

        /// <summary>
        /// Cleared after every release, so a release raises an event only after a fresh press on
        /// that same element.
        /// </summary>
        string _mouseDownName;

        /// <summary>
        /// OK reports the text box's text, not this field, so edits made in the box are included.
        /// </summary>
        string _sound;

        #endregion Data Members

        #region Constructors

        public LEDColor()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Public Methods

        public void SetValues(string sound)
        {
            _sound = sound;

            tbx_Sound.Text = _sound;
        }

        #endregion Public Methods

        #region Private Methods

        private void grid_Ok_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Grid grid = sender as Grid;
            _mouseDownName = grid.Name;
        }

        private void grid_Ok_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Grid grid = sender as Grid;

            if (grid.Name == _mouseDownName)
            {
                string value = tbx_Sound.Text;
                OnLEDColorChanged?.Invoke(value);
            }
            _mouseDownName = null;
        }

        private void tbx_Cancel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            _mouseDownName = textBox.Name;
        }

        private void tbx_Cancel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            TextBox textBox = sender as TextBox;

            if (textBox.Name == _mouseDownName)
            {
                OnLEDColorCanceled?.Invoke();
            }
            _mouseDownName = null;
        }
        #endregion Private Methods
    }
}
