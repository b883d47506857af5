/*
 * A WPF dialog window that shows a title, a message and an icon, reveals buttons picked by a
 * ButtonOptions value, and sizes and centres itself over the main window. The constructor fills in
 * the text, reveals the buttons, then takes size and position from MainWindow._this, so that
 * instance must already exist and be laid out. Button handlers report the choice through
 * DialogResult: Ok and Yes give true, No gives false, and Close and Cancel leave it null and close
 * the window themselves.
 */
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.Drawing;

namespace PriteNix.Layouts
{
    public partial class MyMessageBox : Window
    {
        public MyMessageBox(string title, string message, ButtonOptions buttonOptions, Icon icon)
        {
            InitializeComponent();
            SetMessage(title, message);
            SetButtonOptions(buttonOptions);
            SetWindowSizeAndLocation();

            // The GDI icon handle becomes a WPF BitmapSource; Int32Rect.Empty takes the whole icon
            // rather than a part of it.
            img_Icon.Source =
                System.Windows.Interop.Imaging
                .CreateBitmapSourceFromHIcon(icon.Handle,
                System.Windows.Int32Rect.Empty,
                System.Windows.Media.Imaging
                .BitmapSizeOptions.FromEmptyOptions());
        }

        private void SetWindowSizeAndLocation()
        {
            double mainWindowActualHeight = MainWindow._this.ActualHeight;
            double mainWindowActualWidth = MainWindow._this.ActualWidth;
            double mainWindowLeft = MainWindow._this._mainWindowLeft;
            double mainWindowTop = MainWindow._this._mainWindowTop;

            // For a main window 1000 wide, the ideal width is 1000 - 300 = 700, capped at
            // MaxWidth, and Left becomes mainWindowLeft + (1000 - 700) / 2, which is
            // mainWindowLeft + 150; height and Top follow the same steps.
            double borderPadding = 150d; //150 of padding for top/left/right/bottom

            //Determine width
            double idealWidth = mainWindowActualWidth - (borderPadding * 2);

            if (idealWidth > MaxWidth)
            {
                Width = MaxWidth;
            }
            else
            {
                Width = idealWidth;
            }

            //Set x coordinate of window
            Left = mainWindowLeft + ((mainWindowActualWidth - Width) / 2);

            //Determine height
            double idealHeight = mainWindowActualHeight - (borderPadding * 2);

            if (idealHeight > MaxHeight)
            {
                Height = MaxHeight;
            }
            else
            {
                Height = idealHeight;
            }
            //Set y coordinate of window
            Top = mainWindowTop + ((mainWindowActualHeight - Height) / 2);
        }

        private void SetMessage(string title, string message)
        {
            tbx_Message.Text = message;
            tbx_MessageTitle.Text = title;
        }

        private void SetButtonOptions(ButtonOptions buttonOptions)
        {
            switch (buttonOptions)
            {
                case ButtonOptions.Ok: btn_Ok.Visibility = Visibility.Visible; break;
                case ButtonOptions.OkCancel:
                    btn_Ok.Visibility = Visibility.Visible;
                    btn_Cancel.Visibility = Visibility.Visible;
                    break;
                case ButtonOptions.YesNo:
                    btn_Yes.Visibility = Visibility.Visible;
                    btn_No.Visibility = Visibility.Visible;
                    break;
                // Any other value makes no button visible here.
                default: break;
            }
        }

        private void Btn_Close_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = null;
            this.Close();
        }

        private void Btn_Ok_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult to a non-null value closes a window shown with ShowDialog, so
            // no Close call is needed here or in the Yes and No handlers.
            DialogResult = true;
        }

        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Leaving DialogResult null does not close the window, so Cancel closes it as the
            // close button does.
            DialogResult = null;
            this.Close();
        }

        private void Btn_Yes_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void Btn_No_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
