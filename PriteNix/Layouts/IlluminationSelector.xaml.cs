/*
 * A popup list of radio buttons, one per value. It keeps two choices: the committed value
 * (_currentValue) and the pending value (_selectedValue), which follows each button the user
 * checks. OK commits the pending value and raises OnValueSelected with it. Cancel puts the
 * committed value back on the buttons and raises the same event with it. For example, with values
 * Low and High and High selected, checking Low and pressing OK reports "Low", while pressing
 * Cancel reports "High". The OK grid gets a pressed look on mouse-down that mouse-up undoes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace PriteNix.Layouts
{
    /// <summary>
    /// Interaction logic for IlluminationSelector.xaml
    /// </summary>
    public partial class IlluminationSelector : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Name of the element pressed last. Each mouse-up clears it.
        /// </summary>
        private string _mouseDownName;
        public event IlluminationValueSelected OnValueSelected;
        private string _title;
        /// <summary>
        /// The committed value. It starts as the value passed to the constructor, even if no button
        /// matches it.
        /// </summary>
        private string _currentValue;
        /// <summary>
        /// The pending value. It stays null if the constructor value matches no button and the user
        /// checks none.
        /// </summary>
        private string _selectedValue;
        private List<string> _values;

        public IlluminationSelector(string title, List<string> values, string selectedValue)
        {
            InitializeComponent();

            if (values == null || values.Count == 0)
            {
                // An empty or missing list is refused, because the popup would have nothing to
                // show.
                throw new Exception("There was no list provided to display the popup menu.");
            }

            _values = values;

            tbx_Title.Text = title;
            _title = title;

            _currentValue = selectedValue;

            for (int i = 0; i < values.Count; i++)
            {
                System.Windows.Controls.RadioButton radio = new System.Windows.Controls.RadioButton();
                // Buttons are named by index, radioIllum0, radioIllum1 and so on. SetSelected
                // rebuilds these names to find the buttons again.
                radio.Name = "radioIllum" + i;
                radio.GroupName = "radioGroupIllum";

                radio.Content = values[i];
                radio.FontFamily = new System.Windows.Media.FontFamily("/PriteNix;component/resources/#Encode Sans");
                radio.FontSize = 18;
                radio.Margin = new Thickness(0, 0, 0, 8);
                radio.Foreground = new SolidColorBrush(Colors.Black);
                radio.Cursor = System.Windows.Input.Cursors.Hand;

                if (selectedValue == values[i])
                {
                    radio.IsChecked = true;
                    // Radio_Checked is subscribed only after this, so the initial check does not
                    // reach it, and the pending value is set here instead.
                    _selectedValue = radio.Content as string;
                }

                radio.Checked += Radio_Checked;

                // Registering the name in this control's name scope is what lets FindName in
                // SetSelected return the button. A button added only to the panel would not be
                // found.
                this.RegisterName(radio.Name, radio);
                this.stack_Options.Children.Add(radio);
            }
        }

        /// <summary>
        /// Checks the first button whose text matches value and records it as the committed value;
        /// an unmatched value leaves no button checked.
        /// </summary>
        public void SetSelected(string value)
        {
            // Buttons before the match are unchecked. The loop stops at the first match and does
            // not touch the buttons after it.
            for(int i = 0; i < _values.Count; i++)
            {
                object obj = base.FindName("radioIllum" + i);

                if(obj != null)
                {
                    if(obj.GetType() == typeof(System.Windows.Controls.RadioButton))
                    {
                        System.Windows.Controls.RadioButton radio = obj as System.Windows.Controls.RadioButton;
                        radio.IsChecked = false;

                        if(radio.Content.ToString() == value)
                        {
                            _currentValue = value;
                            // Because the button was unchecked just above, checking it always
                            // raises Checked. Radio_Checked then sets the pending value to this
                            // value too.
                            radio.IsChecked = true;
                            return;
                        }
                    }
                }
            }

            
        }

        private void Radio_Checked(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.RadioButton radio;

            radio = sender as System.Windows.Controls.RadioButton;

            // Runs for each button the user checks. It only records the choice, and nothing is
            // committed until OK.
            _selectedValue = radio.Content as string;
        }

        private void grid_Ok_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            System.Windows.Controls.Grid grid = sender as System.Windows.Controls.Grid;
            _mouseDownName = grid.Name;

            LinearGradientBrush linearGradient = null;
            DropShadowEffect shadow = null;


            // Both stops sit at offset 0.0, so the grid shows flat in the second colour. Together
            // with the hidden shadow, this is the pressed look.
            linearGradient = new LinearGradientBrush();
            linearGradient.StartPoint = new System.Windows.Point(0, 0);
            linearGradient.EndPoint = new System.Windows.Point(0, 1);
            linearGradient.GradientStops.Add(new GradientStop(Color.FromArgb(255, 23, 247, 0), 0.0));
            linearGradient.GradientStops.Add(new GradientStop(Color.FromArgb(255, 0, 114, 0), 0.0));
            grid_Ok.Background = linearGradient;
            grid_OkBorder.Background = new SolidColorBrush(Color.FromArgb(255, 18, 255, 0));

            // grid_OkBorder.Effect must be a DropShadowEffect. The cast throws if it is another
            // effect type, and a null effect fails on the next line.
            shadow = (DropShadowEffect)grid_OkBorder.Effect;
            shadow.Opacity = 0;
            grid_OkBorder.Effect = shadow;

            
        }

        private void grid_Ok_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if(typeof(System.Windows.Controls.Grid) == sender.GetType())
            {
                System.Windows.Controls.Grid grid = sender as System.Windows.Controls.Grid;

                if (_mouseDownName == grid.Name)
                {
                    // Committing copies the pending value, which can be null if no button was ever
                    // checked.
                    _currentValue = _selectedValue;
                    OnValueSelected?.Invoke(_selectedValue);
                }
            }


            LinearGradientBrush linearGradient = null;
            DropShadowEffect shadow = null;

            // The normal look is restored on every mouse-up, even when the press began elsewhere.
            // Here the second stop is at 0.65 and the shadow opacity is 0.4.
            linearGradient = new LinearGradientBrush();
            linearGradient.StartPoint = new System.Windows.Point(0, 0);
            linearGradient.EndPoint = new System.Windows.Point(0, 1);
            linearGradient.GradientStops.Add(new GradientStop(Color.FromArgb(255, 23, 247, 0), 0.0));
            linearGradient.GradientStops.Add(new GradientStop(Color.FromArgb(255, 0, 114, 0), 0.65));
            grid_Ok.Background = linearGradient;
            grid_OkBorder.Background = new SolidColorBrush(Color.FromArgb(255, 18, 255, 0));

            shadow = (DropShadowEffect)grid_OkBorder.Effect;
            shadow.Opacity = 0.4;
            grid_OkBorder.Effect = shadow;

            _mouseDownName = null;
        }

        private void tbx_Cancel_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            System.Windows.Controls.TextBox tbx = sender as System.Windows.Controls.TextBox;
            _mouseDownName = tbx.Name;
        }

        private void tbx_Cancel_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (typeof(System.Windows.Controls.TextBox) == sender.GetType())
            {
                System.Windows.Controls.TextBox tbx = sender as System.Windows.Controls.TextBox;

                if (_mouseDownName == tbx.Name)
                {
                    // Cancel reports the committed value through the same event as OK, so
                    // subscribers cannot tell the two apart by the event alone.
                    _selectedValue = _currentValue;
                    SetSelected(_selectedValue);
                    OnValueSelected?.Invoke(_currentValue);
                }
            }
            _mouseDownName = null;
        }

        public string GetSelectedValue()
        {
            // This is the pending choice, not the committed one, so it can differ from what
            // OnValueSelected last reported until OK or Cancel is pressed.
            return _selectedValue;
        }
    }
}
