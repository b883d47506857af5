/*
 * Edits an AppLync password in a masked box and returns it to the host on OK, or reports a cancel.
 * Holding the mouse on the eye image swaps the masked box for a plain text box showing the same
 * characters. Releasing or moving off the image swaps back and clears the plain copy. The image is
 * shown only while the password is not empty, and as in the other dialogs, press and release must
 * land on the same named element for OK or Cancel to fire.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows;

namespace PriteNix.Layouts
{
    public partial class AppLyncPassword : UserControl
    {
        #region Variables

        private string _mouseDownName;
        private string _appLyncPass;

        #endregion

        #region Functions

        public event AppLyncPasswordSettingsChanged OnAppLyncPasswordSettingsChanged;
        public event AppLyncPasswordSettingCanceled OnAppLyncPasswordSettingCanceled;

        #region Mandatory Functions

        public AppLyncPassword()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Call before display so the masked box starts with the stored password.
        /// </summary>
        public void SetValues(string appLyncPass)
        {
            _appLyncPass = appLyncPass;
            pwd_AppLyncPassword.Password = _appLyncPass;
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
                    // The password is handed to subscribers as plain text taken from the
                    // PasswordBox.
                    if (OnAppLyncPasswordSettingsChanged != null)
                        OnAppLyncPasswordSettingsChanged(pwd_AppLyncPassword.Password);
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
                if (OnAppLyncPasswordSettingCanceled != null)
                    OnAppLyncPasswordSettingCanceled();
            }
        }

        #endregion

        #region Show/Hide AppLync Password

        /// <summary>
        /// Preview events tunnel, so these run before the image's own mouse handlers; the reveal
        /// lasts only while the button is held.
        /// </summary>
        private void ImgShowHideAppLyncPassword_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ShowAppLyncPassword();
        }

        private void ImgShowHideAppLyncPassword_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            HideAppLyncPassword();
        }

        /// <summary>
        /// Leaving the image while still pressed also re-masks, so the text is not left visible if
        /// the release happens elsewhere.
        /// </summary>
        private void ImgShowHideAppLyncPassword_MouseLeave(object sender, MouseEventArgs e)
        {
            HideAppLyncPassword();
        }
        /// <summary>
        /// Show masked AppLync password
        /// </summary>
        private void ShowAppLyncPassword()
        {
            // The icon switches to the hide picture while the plain text is on screen.
            ImgShowHideAppLyncPassword.Source = new BitmapImage(new Uri("pack://application:,,,/Resources\\Hide.png"));
            tbx_VisibleAppLyncPassword.Visibility = Visibility.Visible;
            pwd_AppLyncPassword.Visibility = Visibility.Hidden;
            tbx_VisibleAppLyncPassword.Text = pwd_AppLyncPassword.Password;
        }

        /// <summary>
        /// Hide masked AppLync password
        /// </summary>
        private void HideAppLyncPassword()
        {
            ImgShowHideAppLyncPassword.Source = new BitmapImage(new Uri("pack://application:,,,/Resources\\Show.png"));
            // Clearing the plain box leaves no readable copy of the password on it once masked
            // again; focus returns to the masked box so typing continues there.
            tbx_VisibleAppLyncPassword.Text = "";
            tbx_VisibleAppLyncPassword.Visibility = Visibility.Hidden;
            pwd_AppLyncPassword.Visibility = Visibility.Visible;
            pwd_AppLyncPassword.Focus();
        }

        private void txtAppLyncPasswordbox_AppLyncChanged(object sender, RoutedEventArgs e)
        {
            // Hides the reveal image when there is nothing to reveal.
            if (pwd_AppLyncPassword.Password.Length > 0)
            {
                ImgShowHideAppLyncPassword.Visibility = Visibility.Visible;
            }
            else
            {
                ImgShowHideAppLyncPassword.Visibility = Visibility.Hidden;
            }
        }

        #endregion

        #endregion
    }
}
