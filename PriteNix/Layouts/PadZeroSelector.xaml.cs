/*
 * Shows a timeout text field with an OK grid and a Cancel text box, and reports the user's choice
 * through two events. A click counts only when the press and the release land on the same named
 * element. The MouseDown handlers record the element's name in _mouseDownName, and the MouseUp
 * handlers compare the sender's name against it and then clear it. SetValues fills the field
 * before use. OK passes the field's current text, unchecked, to OnPadZeroChanged, and Cancel
 * raises OnPadZeroCanceled with no value.
 */
using SellaVio;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Effects;

namespace PriteNix.Layouts
{
    /// <summary>
    /// Interaction logic for PadZeroSelector.xaml
    /// </summary>
    public partial class PadZeroSelector : UserControl
    {
        private string _mouseDownName = null;
        private string _timeout = null;

        public event PadZeroChanged OnPadZeroChanged;
        public event PadZeroCanceled OnPadZeroCanceled;

        public PadZeroSelector()
        {
            InitializeComponent();
        }

        public void SetValues(string timeout)
        {
            _timeout = timeout;
            tbx_timeout.Text = _timeout;
        }

        private void grid_Ok_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Grid mouseDownGrid = sender as Grid;
            _mouseDownName = mouseDownGrid.Name;
        }

        private void grid_Ok_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Grid mouseUpGrid = sender as Grid;
            // Pressing on Cancel and releasing on OK fails this test because the names differ, so
            // no event fires.
            if (mouseUpGrid.Name == _mouseDownName)
            {
                var timeout = tbx_timeout.Text;


                if (OnPadZeroChanged != null)
                    OnPadZeroChanged(tbx_timeout.Text);
            }
            // This is cleared whether or not the click matched, so each later release needs a
            // fresh press.
            _mouseDownName = null;
        }


        private void tbx_Cancel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBox mouseDownGrid = sender as TextBox;
            _mouseDownName = mouseDownGrid.Name;
        }

        private void tbx_Cancel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            TextBox mouseUpGrid = sender as TextBox;
            if (_mouseDownName == mouseUpGrid.Name)
            {
                if (OnPadZeroCanceled != null)
                    OnPadZeroCanceled();
            }
            _mouseDownName = null;
        }
    }
}
