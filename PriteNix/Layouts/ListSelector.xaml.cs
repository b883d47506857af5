using SellaVio;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;

#pragma warning disable IDE1006
namespace PriteNix.Layouts
{
    /// <summary>
    /// Constructs a pop-up menu that allows configurations/options
    /// in a list format and returns the one that was chosen.
    /// </summary>
    public partial class ListSelector : UserControl
    {
        #region Fields
        /// <summary>
        /// Records which button was pushed down.
        /// </summary>
        private string? _mouseDownName = null;
        /// <summary>
        /// This title of ListSelector.
        /// </summary>
        private string _title;
        /// <summary>
        /// The list of configurations.
        /// </summary>
        private List<string> _values;
        /// <summary>
        /// The current setting before choosing a new value. This is used for escaping.
        /// </summary>
        private string _currentValue;
        /// <summary>
        /// The option that has been chosen and selected.
        /// </summary>
        private string _selectedValue;
        #endregion
        #region Events
        /// <summary>
        /// Raised with the config value when a selection is confirmed or canceled.
        /// </summary>
        public event ValueSelected OnValueSelected;
        #endregion
        #region Construct/Initialize
        /// <summary>
        /// The constructor initializes necessary class fields and the UI menu items.
        /// </summary>
        /// <param name="title">The title for ListSelector.</param>
        /// <param name="values">The list of values for selection.</param>
        /// <param name="selectedValue">The current value.</param>
        public ListSelector(string title, List<string> values, string selectedValue)
        {
            InitializeComponent();

            // A selector with no options could never produce a value, so construction fails
            // instead of showing an empty list.
            if (values == null || values.Count == 0)
            {
                throw new Exception("There was no list provided to display the popup menu.");
            }

            this._values = values;
            this.tbx_Title.Text = title;
            this._title = title;
            // Kept apart from the selection so that Cancel can report the value that was in place
            // before the pop-up opened.
            this._currentValue = selectedValue;

            // Create a RadioButton with the corresponding name and list value.
            for (int i = 0; i < values.Count; i++)
            {
                // The index in the name lets SetSelected find each button again through FindName;
                // the shared group keeps only one checked.
                RadioButton radio = new()
                {
                    Name = "radio" + i,
                    GroupName = "radioGroup",
                    Content = values[i],
                    FontFamily = new FontFamily("/PriteNix;component/resources/#Encode Sans"),
                    FontSize = 18,
                    Margin = new Thickness(0, 0, 0, 8),
                    Foreground = new SolidColorBrush(Colors.Black),
                    Cursor = Cursors.Hand
                };

                // Mark the radio button that has been chosen.
                if (selectedValue == values[i])
                {
                    radio.IsChecked = true;
                    _selectedValue = radio.Content as string;
                }

                // Attached after IsChecked is set, so the initial check does not fire the handler;
                // _selectedValue is set directly above instead.
                radio.Checked += Radio_Checked;
                // Registration is needed for FindName to see buttons created in code; a duplicate
                // name here would throw.
                RegisterName(radio.Name, radio);
                stack_Options.Children.Add(radio);
            }
        }
        #endregion
        #region Functions
        /// <summary>
        /// Match the new value.
        /// </summary>
        /// <param name="value">The sleep config value to select.</param>
        public void SetSelected(int value)
        {
            // Works only for lists whose entries are sleep labels, because the number is turned
            // into display text before comparing.
            string selectedValue = Config.ConvertSleepValueToContent(value);

            for (int i = 0; i < _values.Count; i++)
            {
                object? obj = FindName("radio" + i);
                if (obj != null && obj.GetType() == typeof(RadioButton))
                {
                    RadioButton? radio = obj as RadioButton;
                    // The first button whose text matches wins; with no match nothing changes and
                    // the previous choice stays checked.
                    if (radio?.Content.ToString() == selectedValue)
                    {
                        radio.IsChecked = true;
                        break;
                    }
                }
            }
        }

        private void Radio_Checked(object sender, RoutedEventArgs e)
        {
            // Content holds the list string, so the cast yields that text.
            _selectedValue = (sender as RadioButton)?.Content as string;
        }

        /// <summary>
        /// Apply setting changes: Ok was clicked on.
        /// </summary>
        private void grid_Ok_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var grid = sender as Grid;
            // The name is remembered so that the release counts as a click only when it happens
            // over the same control that was pressed.
            _mouseDownName = grid?.Name;
            LinearGradientBrush gradient = null;
            DropShadowEffect shadowEffect = null;

            gradient = new LinearGradientBrush();
            gradient.StartPoint = new Point(0, 0);
            gradient.EndPoint = new Point(0, 1);
            gradient.GradientStops.Add(new GradientStop(Color.FromArgb(255, 23, 247, 0), 0));
            // Both stops sit at offset 0 while pressed, giving the button a flat look and no
            // gradient.
            gradient.GradientStops.Add(new GradientStop(Color.FromArgb(255, 0, 114, 0), 0));
            grid_Ok.Background = (Brush)gradient;

            grid_OkBorder.Background = new SolidColorBrush(Color.FromArgb(255, 18, 255, 0));

            shadowEffect = (DropShadowEffect)grid_OkBorder.Effect;
            // The drop shadow is hidden while pressed; the same effect object is reused and
            // restored to 0.4 on release.
            shadowEffect.Opacity = 0;
            grid_OkBorder.Effect = shadowEffect;
        }

        /// <summary>
        /// Apply setting changes: Ok was clicked on.
        /// </summary>
        private void grid_Ok_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (typeof(Grid) == sender.GetType())
            {
                Grid grid = (sender as Grid);
                if (_mouseDownName == grid.Name)
                {
                    // Confirming makes the selection the new baseline, so a later Cancel returns
                    // this value and not the one from construction.
                    _currentValue = _selectedValue;
                    this.OnValueSelected?.Invoke(Config.ConvertSleepContentToConfigValue(_selectedValue));
                }
            }

            LinearGradientBrush gradient = null;
            DropShadowEffect shadowEffect = null;

            gradient = new LinearGradientBrush();
            gradient.StartPoint = new Point(0, 0);
            gradient.EndPoint = new Point(0, 1);
            gradient.GradientStops.Add(new GradientStop(Color.FromArgb(255, 23, 247, 0), 0));
            // Putting the second stop back at 0.65 restores the resting gradient declared in the
            // XAML.
            gradient.GradientStops.Add(new GradientStop(Color.FromArgb(255, 0, 114, 0), 0.65));
            grid_Ok.Background = (Brush)gradient;

            grid_OkBorder.Background = new SolidColorBrush(Color.FromArgb(255, 18, 255, 0));

            shadowEffect = (DropShadowEffect)grid_OkBorder.Effect;
            shadowEffect.Opacity = 0.4;
            grid_OkBorder.Effect = shadowEffect;

            // Cleared on every release, so a press elsewhere followed by a release here does not
            // count as a click.
            _mouseDownName = null;
        }

        /// <summary>
        /// Selection changes: Cancel was clicked on.
        /// </summary>
        private void tbx_Cancel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var tbx = sender as TextBox;
            _mouseDownName = tbx?.Name;
        }

        /// <summary>
        /// Selection changes: Cancel was clicked on.
        /// </summary>
        private void tbx_Cancel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (typeof(TextBox) == sender.GetType())
            {
                TextBox tbx = (sender as TextBox);
                if (_mouseDownName == tbx.Name)
                {
                    // Cancel still raises OnValueSelected, with the earlier value, so listeners
                    // apply a value either way and need no separate cancel event.
                    this.OnValueSelected?.Invoke(Config.ConvertSleepContentToConfigValue(_currentValue));
                }
            }

            _mouseDownName = null;
        }

        /// <summary>
        /// Return the current selected value when invoked.
        /// </summary>
        public string GetSelectedValue()
        {
            // Returns null when no entry matched at construction and the user has not chosen one
            // since.
            return _selectedValue;
        }
        #endregion
    }
}
