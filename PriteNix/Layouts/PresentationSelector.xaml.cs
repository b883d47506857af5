/*
 * Builds a radio-button list from a title and a list of strings, and lets the user confirm or
 * revert a choice. It tracks two values: _selectedValue follows whichever button is checked, and
 * _currentValue holds the last confirmed value. OK copies the checked value into _currentValue and
 * raises OnValueSelected with it. Cancel rechecks the button for _currentValue and raises the same
 * event with that older value, so listeners get a value either way. A click counts only when press
 * and release land on the same named element, and the OK grid changes its fill and shadow while
 * pressed.
 */
using SellaVio;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace PriteNix.Layouts
{
    /// <summary>
    /// Interaction logic for PresentationSelector.xaml
    /// </summary>
    public partial class PresentationSelector : UserControl
    {
        private string _mouseDownName = null;
        private string _title = null;
        /// <summary>
        /// Only the count is used after construction: SetSelected loops over this many generated
        /// button names.
        /// </summary>
        private List<string> _values;
        private string _currentValue;
        /// <summary>
        /// This stays null when selectedValue matches no entry, until the user checks a button.
        /// </summary>
        private string _selectedValue;
        public event PresentationValueSelected OnValueSelected;


        public PresentationSelector(string title, List<string> values, string selectedValue)
        {
            InitializeComponent();

            if(values == null || values.Count == 0)
            {
                throw new Exception("There was no list provided to display the popup menu.");
            }
            _values = values;
            tbx_Title.Text = title;
            _title = title;
           // This is stored even when it matches no entry. In that case Cancel later passes it to
           // SetSelected, which unchecks every button.
           _currentValue = selectedValue;
            for(int i = 0;i < values.Count;i++)
            {
                RadioButton rdo = new RadioButton();
                // Index-based names such as radioPresentation0 let SetSelected find each button
                // again with FindName. The RegisterName call below is what makes that lookup
                // succeed.
                rdo.Name = $"radioPresentation{i}";
                rdo.GroupName = "radioGroupPresentation";
                rdo.Content = values[i];
                rdo.FontFamily = new FontFamily("/PriteNix;component/resources/#Encode Sans");
                rdo.FontSize = 18;
                rdo.Margin = new Thickness(0, 0, 0, 8);
                rdo.Foreground = new SolidColorBrush(Colors.Black);
                rdo.Cursor = Cursors.Hand;
                // The initial check is made before Radio_Checked is attached, so _selectedValue is
                // assigned here directly and not by the handler.
                if(selectedValue == values[i])
                {
                    rdo.IsChecked = true;
                    _selectedValue = rdo.Content as string;
                }
                rdo.Checked += Radio_Checked;
                RegisterName(rdo.Name, rdo);

                stack_Options.Children.Add(rdo);
            }
        }

        /// <summary>
        /// Checks the first button whose text equals value and makes it the confirmed value; a
        /// value not in the list leaves no button checked.
        /// </summary>
        public void SetSelected(string value)
        {
            for(int i=0;i<_values.Count;i++)
            {
                var rdoObject = FindName($"radioPresentation{i}");

                if(rdoObject != null && rdoObject.GetType()==typeof(RadioButton))
                {
                    RadioButton rdo = rdoObject as RadioButton;
                    // Buttons before the match are cleared one at a time. The return leaves later
                    // buttons untouched, and checking the match inside the shared group unchecks
                    // them.
                    rdo.IsChecked = false;
                    var val = rdo.Content.ToString();
                    if(val == value)
                    {
                        this._currentValue = value;
                        // Checking the button raises Radio_Checked, which also sets _selectedValue
                        // to this value. The button is unchecked just above, so this holds even if
                        // it was already checked.
                        rdo.IsChecked = true;
                        return;
                    }
                }
            }
        }

        private void Radio_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton btn = sender as RadioButton;
            _selectedValue = btn.Content as string;
        }

        private void grid_Ok_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Grid btn = sender as Grid;
            _mouseDownName = btn.Name;

            LinearGradientBrush gradientButton = null;
            DropShadowEffect dropShadow = null;

            // Both stops sit at offset 0, so the pressed grid shows no fade and is filled with the
            // darker second colour.
            gradientButton = new LinearGradientBrush();
            gradientButton.StartPoint = new Point(0, 0);
            gradientButton.EndPoint = new Point(0, 1);
            gradientButton.GradientStops.Add(new GradientStop(Color.FromArgb(255, 23, 247, 0), 0));
            gradientButton.GradientStops.Add(new GradientStop(Color.FromArgb(255, 0, 114, 0), 0));
            grid_Ok.Background = gradientButton;

            grid_OkBorder.Background = new SolidColorBrush(Color.FromArgb(255, 18, 255, 0));
            // This reuses the border's existing DropShadowEffect and hides it by setting its
            // opacity to 0, so the border must already have a DropShadowEffect.
            dropShadow = grid_OkBorder.Effect as DropShadowEffect;
            dropShadow.Opacity = 0;
            grid_OkBorder.Effect = dropShadow;
        }

        private void grid_Ok_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The exact type comparison means only a Grid itself, not a subclass, can confirm.
            if (typeof(Grid) == sender.GetType())
            {
                Grid btn = sender as Grid;
                if (_mouseDownName == btn.Name)
                {
                    // Confirming makes the checked value the one that a later Cancel reverts to.
                    this._currentValue = this._selectedValue;
                    if (OnValueSelected != null)
                        OnValueSelected(this._selectedValue);
                }
            }


            LinearGradientBrush gradientButton = null;
            DropShadowEffect dropShadow = null;

            // This restores the resting look on every release, matched or not. The dark stop moves
            // to 0.65, which gives a top-to-bottom fade, and the shadow returns to 0.4 opacity.
            gradientButton = new LinearGradientBrush();
            gradientButton.StartPoint = new Point(0, 0);
            gradientButton.EndPoint = new Point(0, 1);
            gradientButton.GradientStops.Add(new GradientStop(Color.FromArgb(255, 23, 247, 0), 0));
            gradientButton.GradientStops.Add(new GradientStop(Color.FromArgb(255, 0, 114, 0), 0.65));
            grid_Ok.Background = gradientButton;

            grid_OkBorder.Background = new SolidColorBrush(Color.FromArgb(255, 18, 255, 0));
            dropShadow = grid_OkBorder.Effect as DropShadowEffect;
            dropShadow.Opacity = 0.4;
            grid_OkBorder.Effect = dropShadow;


            _mouseDownName = null;
        }

        private void tbx_Cancel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBox btn = sender as TextBox;
            _mouseDownName = btn.Name;
        }

        private void tbx_Cancel_MouseUp(object sender, MouseButtonEventArgs e)
        {

            if (typeof(TextBox) == sender.GetType())
            {
                TextBox btn = sender as TextBox;

                if (_mouseDownName == btn.Name)
                {

                    // Reverting snaps the checked value back to the last confirmed one, and
                    // SetSelected rechecks that value's button.
                    _selectedValue = _currentValue;
                    SetSelected(_selectedValue);
                    if (OnValueSelected != null)
                        OnValueSelected(_currentValue);
                }
            }
            _mouseDownName = null;
        }

        /// <summary>
        /// The result can differ from the confirmed value until OK or Cancel is clicked.
        /// </summary>
        public string GetSelectedValue()
        {
            return _selectedValue;
        }
    }
}
