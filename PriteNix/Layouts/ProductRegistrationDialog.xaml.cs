/*
 * Shows a message window with a title, text and a chosen button set, sized and centred over the
 * main window. The constructor fills in the text, shows the Yes and No buttons only for YesNo, and
 * then places the window. The button handlers report through DialogResult: true for OK or Yes,
 * false for No, and null for Close or Cancel. When No is clicked with the don't-ask-again box
 * ticked, the choice is also recorded through Config.
 */
using SellaVio;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;

namespace PriteNix.Layouts
{
    /// <summary>
    /// Interaction logic for ProductRegistrationDialog.xaml
    /// </summary>
    public partial class ProductRegistrationDialog : Window
    {
        public enum ButtonOptions
        {
            Ok,
            OkCancel,
            YesNo
        }

        public ProductRegistrationDialog(string title, string message, ButtonOptions buttonOptions)
        {
            InitializeComponent();

            SetMessage(title, message);
            SetButtonOptions(buttonOptions);
            SetWindowSizeAndLocation();
        }

        private void SetWindowSizeAndLocation()
        {
            // The main window's size and its stored left and top are read through
            // MainWindow._this, so that instance must already exist.
            var mainH = MainWindow._this.ActualHeight;
            var mainW = MainWindow._this.ActualWidth;
            var left = MainWindow._this._mainWindowLeft;
            var top = MainWindow._this._mainWindowTop;

            double offset = 150;

            // The width is the main width minus 150 on each side, capped at MaxWidth. For example,
            // a 1200-wide main window gives 900, or 700 if MaxWidth is 700. The window is then
            // centred: left + (1200 - 700) / 2 = left + 250.
            if ((mainW - (offset * 2)) > this.MaxWidth)
            {
                this.Width = this.MaxWidth;
            }
            else
            {
                this.Width = (mainW - (offset * 2));
            }

            this.Left = left + (mainW - this.Width) / 2;

            // The height follows the same rule and is centred vertically the same way.
            if ((mainH - (offset * 2)) > this.MaxHeight)
            {
                this.Height = this.MaxHeight;
            }
            else
            {
                this.Height = (mainH - (offset * 2));
            }

            this.Top = top + (mainH - this.Height) / 2;
        }

        private void SetMessage(string title, string message)
        {
            tbx_Message.Text = message;
            tbx_MessageTitle.Text = title;
        }

        private bool DontAskAgainChecked()
        {
            return cbx_DontAskAgain.IsChecked.Value;
        }

        private void SetButtonOptions(ButtonOptions buttonOptions)
        {
            switch (buttonOptions)
            {
                // Ok and OkCancel change nothing here, so their buttons keep their initial
                // visibility.
                case ButtonOptions.Ok:
                case ButtonOptions.OkCancel:
                    break;
                case ButtonOptions.YesNo:
                    btn_Yes.Visibility = Visibility.Visible;
                    btn_No.Visibility = Visibility.Visible;

                    break;

            }

        }

        private void Btn_Close_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = null;
            this.Close();
        }


        private void Btn_Ok_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = null;
        }


        private void Btn_Yes_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void Btn_No_Click(object sender, RoutedEventArgs e)
        {
            // Only No records the don't-ask-again choice; Yes and Ok ignore the check box.
            if (cbx_DontAskAgain.IsChecked.Value)
            {
                Config.UpdateDoNotAskAgain();
            }
            DialogResult = false;
        }
    }
}
