/*
 * Builds a zoom picker at run time: one radio button per supplied label in a shared group, then a
 * "Zoom:" label and a text box for a custom number, all registered by name so later handlers can
 * reach them through FindName. Checking a radio button records its label and shows the custom
 * fields only for "Custom". Releasing the mouse on the OK grid reports the choice through
 * OnValueSelected: either the custom number after a 25 to 500 range check, or the preset label
 * passed through Config.ConvertZoomToConfigValue. The cancel text box instead goes back to the
 * last accepted value and reports that. The press and release handlers share _mouseDownName, so a
 * click counts only if both land on the same element.
 */
using System;
using System.Collections.Generic;
using SellaVio;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace PriteNix.Layouts
{
    /// <summary>
    /// Interaction logic for InitialZoomSelector.xaml
    /// </summary>
    public partial class InitialZoomSelector : UserControl
    {
        #region Private Data Members

        /// <summary>
        /// Name of the element that took the last mouse press. The release handlers compare the
        /// released element against it and then clear it, so pressing on one element and releasing
        /// on another does nothing.
        /// </summary>
        private string _mouseDownName;
        private string _title;
        /// <summary>
        /// The position of each label in this list matches the number in its button's name,
        /// radioZoom{i}, which SetSelected uses to find the buttons again.
        /// </summary>
        private List<string> _values;
        /// <summary>
        /// Last accepted value, which Cancel goes back to. It is set from the constructor argument,
        /// by SetSelected, and when OK succeeds.
        /// </summary>
        private string _currentValue;
        /// <summary>
        /// Label of the radio button that is checked now, possibly not yet confirmed with OK. It
        /// stays null if no supplied label equals the constructor's selectedValue.
        /// </summary>
        private string _selectedValue;

        #endregion Private Data Members
        #region Public Events

        /// <summary>
        /// Raised with the custom number, or with the value Config.ConvertZoomToConfigValue gives
        /// for a preset label.
        /// </summary>
        public event ZoomValueSelected OnValueSelected;

        #endregion Public Events
        #region Constructors

        /// <summary>
        /// The values list must hold at least one label, or an Exception is thrown after
        /// InitializeComponent has already run. The selectedValue argument need not match any
        /// label; if it matches none, no button starts checked.
        /// </summary>
        public InitialZoomSelector(string title, List<string> values, string selectedValue)
        {
            InitializeComponent();

            if (values == null || values.Count == 0)
            {
                throw new Exception("There was no list provided to display the popup menu.");
            }

            _values = values;
            tbx_Title.Text = title;
            _title = title;
            _currentValue = selectedValue;

            // Each button's name carries its index, so button i always shows values[i].
            // SetSelected rebuilds these names to look the buttons up.
            for (int i = 0; i < values.Count; i++)
            {
                RadioButton rb = new RadioButton()
                {
                    Name = $"radioZoom{i}",
                    GroupName = "radioGroupZoom",
                    Content = values[i],
                    FontFamily = new FontFamily(@"/PriteNix;component/resources/#Encode Sans"),
                    FontSize = 18,
                    Margin = new Thickness(0, 0, 0, 8),
                    Foreground = new SolidColorBrush(Colors.Black),
                    Cursor = System.Windows.Input.Cursors.Hand
                };

                // Checked is attached only after this initial IsChecked, so the preselected button
                // does not fire Radio_Checked during construction. That is why _selectedValue is
                // set by hand here.
                if (selectedValue == values[i])
                {
                    rb.IsChecked = true;
                    _selectedValue = rb.Content as string;
                }

                rb.Checked += Radio_Checked;
                // Registering the name in this control's name scope is what lets FindName return
                // the button later. Without it, SetSelected would find no buttons.
                RegisterName(rb.Name, rb);

                stack_Options.Children.Add(rb);
            }

            Label lbl_CustomZoom = new Label()
            {
                Name = "lbl_CustomZoom",
                Content = "Zoom:",
                FontFamily = new FontFamily(@"/PriteNix;component/resources/#Encode Sans"),
                FontSize = 18,
                Height = 30,
                Margin = new Thickness(0, 0, 0, 0),
                Foreground = new SolidColorBrush(Colors.Black),
                Cursor = System.Windows.Input.Cursors.Hand,
                Visibility = selectedValue == "Custom" ? Visibility.Visible : Visibility.Collapsed
            };

            // The custom label and text box are shown only while "Custom" is checked, from the
            // start when it is the selected value.
            RegisterName(lbl_CustomZoom.Name, lbl_CustomZoom);

            stack_Options.Children.Add(lbl_CustomZoom);

            // The text box holds a bare number with no "%". The OK and Cancel handlers read it
            // with int.Parse only while "Custom" is the active choice.
            TextBox tbx_CustomZoom = new TextBox()
            {
                Name = "tbx_CustomZoom",
                FontFamily = new FontFamily(@"/PriteNix;component/resources/#Encode Sans"),
                FontSize = 18,
                Height = 30,
                Width = 100,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalContentAlignment = VerticalAlignment.Center,
                Margin = new Thickness(0, 0, 0, 0),
                Foreground = new SolidColorBrush(Colors.Black),
                Cursor = System.Windows.Input.Cursors.Hand,
                Visibility = selectedValue == "Custom" ? Visibility.Visible : Visibility.Collapsed
            };

            RegisterName(tbx_CustomZoom.Name, tbx_CustomZoom);

            stack_Options.Children.Add(tbx_CustomZoom);
        }

        #endregion Constructors
        #region Public Methods

        /// <summary>
        /// Builds a label such as 75 -&gt; "75%". If a label matches, that button is checked;
        /// otherwise the "Custom" button is checked and the bare number is put in the text box, so
        /// 130 with no "130%" label gives Custom with text "130". If neither case finds a button,
        /// nothing changes. Setting IsChecked raises Radio_Checked when the button was not already
        /// checked, which updates _selectedValue and the custom fields.
        /// </summary>
        public void SetSelected(int value)
        {
            string val = value.ToString() + "%";

            if (_values.Exists(e => e.Equals(val)))
            {
                for (int i = 0; i < _values.Count; i++)
                {
                    object obj = FindName($"radioZoom{i}");

                    // The exact type check skips any registered name that is not a RadioButton.
                    if (obj != null && obj.GetType() == typeof(RadioButton))
                    {
                        RadioButton rb = obj as RadioButton;

                        if (rb.Content.ToString() == val)
                        {
                            _currentValue = val;
                            rb.IsChecked = true;

                            break;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < _values.Count; i++)
                {
                    object obj = FindName($"radioZoom{i}");

                    if (obj != null && obj.GetType() == typeof(RadioButton))
                    {
                        RadioButton rb = obj as RadioButton;

                        if (rb.Content.ToString() == "Custom")
                        {
                            _currentValue = "Custom";
                            rb.IsChecked = true;

                            string setValue = value.ToString();
                            TextBox tbx_CustomZoom = FindName("tbx_CustomZoom") as TextBox;
                            tbx_CustomZoom.Text = setValue;

                            break;
                        }
                    }
                }
            }
        }

        #endregion Public Methods
        #region Private Methods

        /// <summary>
        /// Stores the newly checked label and shows the custom label and text box only when that
        /// label is "Custom".
        /// </summary>
        private void Radio_Checked(object sender, RoutedEventArgs e)
        {
            _selectedValue = (sender as RadioButton).Content as string;

            if (_selectedValue == "Custom")
            {
                var tbx_CustomZoom = FindName("tbx_CustomZoom") as TextBox;
                var lbl_CustomZoom = FindName("lbl_CustomZoom") as Label;

                tbx_CustomZoom.Visibility = Visibility.Visible;
                lbl_CustomZoom.Visibility = Visibility.Visible;
            }
            else
            {
                var tbx_CustomZoom = FindName("tbx_CustomZoom") as TextBox;
                var lbl_CustomZoom = FindName("lbl_CustomZoom") as Label;

                tbx_CustomZoom.Visibility = Visibility.Collapsed;
                lbl_CustomZoom.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Records which grid was pressed and gives the OK button its pressed look. It expects the
        /// XAML to give grid_OkBorder a DropShadowEffect, because the existing Effect is cast to
        /// one and its opacity set to 0.
        /// </summary>
        private void grid_Ok_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Grid grid = sender as Grid;
            _mouseDownName = grid.Name;

            LinearGradientBrush buttonDown = null;
            DropShadowEffect shadowDown = null;

            // Button gradient color when mouse down.
            buttonDown = new LinearGradientBrush();
            buttonDown.StartPoint = new Point(0.0, 0.0);
            buttonDown.EndPoint = new Point(0.0, 1);
            buttonDown.GradientStops.Add(new GradientStop(Color.FromArgb(255, 0x17, 0xf7, 0x00), 0.0));
            buttonDown.GradientStops.Add(new GradientStop(Color.FromArgb(255, 0x00, 0x72, 0x00), 0.0));

            grid_Ok.Background = (LinearGradientBrush)buttonDown;

            // ButtonBorder color when mouse down.
            grid_OkBorder.Background = new SolidColorBrush(Color.FromArgb(255, 0x12, 0xff, 0x00));

            // ButtonBorder Shadow Effect off when mouse down.
            shadowDown = (DropShadowEffect)grid_OkBorder.Effect;
            shadowDown.Opacity = 0;
            grid_OkBorder.Effect = shadowDown;
        }

        /// <summary>
        /// The choice is reported only when the sender is exactly a Grid and it took the press. The
        /// normal look is restored on every release either way.
        /// </summary>
        private void grid_Ok_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (typeof(Grid) == sender.GetType())
            {
                Grid grid = sender as Grid;

                if (_mouseDownName == grid.Name)
                {
                    if (_selectedValue == "Custom")
                    {
                        string value = (FindName("tbx_CustomZoom") as TextBox).Text;

                        try
                        {
                            // A bad parse ("", "abc", or a number too large for int) and an
                            // out-of-range value all land in the same catch and show one message.
                            // For example, "30" is accepted and "600" or "20" is rejected.
                            int customValue = int.Parse(value);

                            if (customValue < 25 || customValue > 500)
                            {
                                throw new Exception("invalid zoom");
                            }
                            else
                            {
                                _currentValue = "Custom";
                                OnValueSelected?.Invoke(customValue);
                            }
                        }
                        catch (Exception)
                        {
                            MyMessageBox message = new MyMessageBox("Initial Zoom",
                                "Invalid custom initial zoom value. Enter a value between 25 and 500.",
                                ButtonOptions.Ok, System.Drawing.SystemIcons.Error);
                            message.ShowDialog();
                        }

                    }
                    else
                    {
                        // The preset label becomes the accepted value before the event is raised,
                        // so a later Cancel returns to it.
                        _currentValue = _selectedValue;
                        OnValueSelected?.Invoke(Config.ConvertZoomToConfigValue(_selectedValue));
                    }
                }
            }

            LinearGradientBrush buttonUp = null;
            DropShadowEffect shadowUp = null;

            // Button gradient color when normal.
            buttonUp = new LinearGradientBrush();
            buttonUp.StartPoint = new Point(0.0, 0.0);
            buttonUp.EndPoint = new Point(0.0, 1);
            buttonUp.GradientStops.Add(new GradientStop(Color.FromArgb(255, 0x17, 0xf7, 0x00), 0.0));
            // The second stop at 0.65, instead of 0.0 as in the pressed brush, gives the idle
            // button its vertical gradient back.
            buttonUp.GradientStops.Add(new GradientStop(Color.FromArgb(255, 0x00, 0x72, 0x00), 0.65));

            // Button gradient color when Idle.
            grid_Ok.Background = (LinearGradientBrush)buttonUp;

            // ButtonBorder color when mouse up.
            grid_OkBorder.Background = new SolidColorBrush(Color.FromArgb(255, 0x12, 0xff, 0x00));

            // ButtonBorder Shadow Effect on when mouse up.
            shadowUp = (DropShadowEffect)grid_OkBorder.Effect;
            shadowUp.Opacity = 0.4;
            grid_OkBorder.Effect = shadowUp;

            _mouseDownName = null;
        }

        private void tbx_Cancel_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            _mouseDownName = textBox.Name;
        }

        /// <summary>
        /// Cancel re-reports the last accepted value instead of the checked one. A press must have
        /// landed on this same text box first.
        /// </summary>
        private void tbx_Cancel_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (typeof(TextBox) == sender.GetType())
            {
                TextBox textBox = sender as TextBox;

                if (_mouseDownName == textBox.Name)
                {
                    if (_currentValue == "Custom")
                    {
                        // The text box is read as it stands now and checked against the same range
                        // as OK.
                        string value = (FindName("tbx_CustomZoom") as TextBox).Text;

                        try
                        {
                            int customValue = int.Parse(value);

                            if (customValue < 25 || customValue > 500)
                            {
                                throw new Exception("invalid zoom");
                            }
                            else
                            {
                                // SetSelected turns the number back into a checked button. If a
                                // preset matches, for example 100 with a "100%" label, that preset
                                // is checked and _currentValue becomes "100%" rather than
                                // "Custom".
                                SetSelected(customValue);
                                OnValueSelected?.Invoke(customValue);
                            }
                        }
                        catch (Exception)
                        {
                            MyMessageBox message = new MyMessageBox("Initial Zoom",
                                "Invalid custom initial zoom value. Enter a value between 25 and 500.",
                                ButtonOptions.Ok, System.Drawing.SystemIcons.Error);
                            message.ShowDialog();
                        }
                    }
                    else
                    {
                        // Puts the pending choice back to the last accepted preset before the
                        // radio button is checked again.
                        _selectedValue = _currentValue;
                        // A preset label like "75%" becomes 75 here. SetSelected then adds the "%"
                        // back to check the matching radio button. With no accepted label there is
                        // nothing to put back.
                        if (_selectedValue != null && int.TryParse(_selectedValue.Replace("%", ""), out int zoomValue))
                        {
                            SetSelected(zoomValue);
                        }
                        OnValueSelected?.Invoke(Config.ConvertZoomToConfigValue(_currentValue));
                    }
                }
            }

            _mouseDownName = null;
        } 

        /// <summary>
        /// Returns the label that is checked now, which may differ from the last accepted value and
        /// is null if nothing has been checked.
        /// </summary>
        public string GetSelectedValue()
        {
            return _selectedValue;
        }
        #endregion Private Methods
    }
}
