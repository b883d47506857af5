using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace PriteNix.Layouts
{
    public partial class AppLyncHomePage : UserControl
    {
        #region Variables

        private string _mouseDownName;
        private string _url;

        #endregion

        #region Functions

        public event AppLyncHomePageChanged OnAppLyncHomePageChanged;
        public event AppLyncHomePageCanceled OnAppLyncHomePageCanceled;

        #region Mandatory Functions

        public AppLyncHomePage()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Call before showing the control so the box starts with the current URL.
        /// </summary>
        public void SetValues(string url)
        {
            _url = url;
            tbx_UrlName.Text = _url;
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
            // Sends the box's live text, so edits and scheme changes made since SetValues are
            // included.
            if (upName == _mouseDownName)
            {
                {
                    if (OnAppLyncHomePageChanged != null)
                        OnAppLyncHomePageChanged(tbx_UrlName.Text);
                }
            }
        }

        private void tbx_Cancel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBox usercontrolTextBox = sender as TextBox;
            _mouseDownName = usercontrolTextBox.Name;
        }

        /// <summary>
        /// A press on OK released over Cancel, or the other way round, matches neither name and
        /// raises nothing.
        /// </summary>
        private void tbx_Cancel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            TextBox usercontrolTextBox = sender as TextBox;
            string upName = usercontrolTextBox.Name;
            if (_mouseDownName == upName)
            {
                if (OnAppLyncHomePageCanceled != null)
                    OnAppLyncHomePageCanceled();
            }
        }

        #endregion

        #region Check HTTP(S)

        private void AL0HP_https_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            string url = tbx_UrlName.Text;
            if (string.IsNullOrEmpty(url))
            {
                tbx_UrlName.Text = "https://";
            }
            else
            {
                if (url.StartsWith("http://"))
                {
                    string newUrl = url.Replace("http://", "https://");
                    tbx_UrlName.Text = newUrl;
                }
                else
                {
                    if (url.Contains("https://"))
                    {
                        tbx_UrlName.Text = url.Replace("https://", "https://");
                    }
                    else
                    {
                        tbx_UrlName.Text = "https://" + url;
                    }
                }
            }
            // Unchecking right away lets the Checked event fire again on the next click, since WPF
            // raises it only on a change to checked.
            radio_https.IsChecked = false;
        }

        private void AL0HP_http_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            string url = tbx_UrlName.Text;
            if (string.IsNullOrEmpty(url))
            {
                tbx_UrlName.Text = "http://";
            }
            else
            {
                if (url.StartsWith("https://"))
                {
                    string newUrl = url.Replace("https://", "http://");
                    tbx_UrlName.Text = newUrl;
                }
                else
                {
                    if (url.Contains("http://"))
                    {
                        tbx_UrlName.Text = url.Replace("http://", "http://");
                    }
                    else
                    {
                        tbx_UrlName.Text = "http://" + url;
                    }
                }
            }
            // Cleared for the same reason as the https button, so it can be clicked repeatedly.
            radio_http.IsChecked = false;
        }

        #endregion

        #endregion
    }
}
