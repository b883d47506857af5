/*
 * Displays a title and an icon in a window that is sized and centred over the main window. It uses
 * the same rule as the registration dialog: the main size minus 150 pixels on each side, capped by
 * MaxWidth and MaxHeight.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace PriteNix.Layouts
{
    /// <summary>
    /// Interaction logic for ProgressBar.xaml
    /// </summary>
    public partial class ProgressBar : Window
    {

        public ProgressBar(string title, System.Drawing.Icon icon)
        {
            InitializeComponent();

            SetMessage(title);
            SetWindowSizeAndLocation();
            // Converts the GDI icon handle to a WPF image source. Int32Rect.Empty takes the whole
            // icon at its own size, and a null icon fails here when its Handle is read.
            this.img_Icon.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
        }

        private void SetWindowSizeAndLocation()
        {
            var mainH = MainWindow._this.ActualHeight;
            var mainW = MainWindow._this.ActualWidth;
            var left = MainWindow._this._mainWindowLeft;
            var top = MainWindow._this._mainWindowTop;

            double offset = 150;

            if ((mainW - (offset * 2)) > this.MaxWidth)
            {
                this.Width = this.MaxWidth;
            }
            else
            {
                this.Width = (mainW - (offset * 2));
            }

            this.Left = left + (mainW - this.Width) / 2;

            // For example, a main height of 500 leaves 200 unless MaxHeight is smaller, and then
            // Top = top + (500 - 200) / 2 = top + 150.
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

        private void SetMessage( string title)
        {
            tbx_MessageTitle.Text = title;
        }
    }
}
