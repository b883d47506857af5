using System.Windows.Controls;

namespace PriteNix.Layouts
{
    /// <summary>
    /// Interaction logic for Loading.xaml. The overlay MainWindow shows while Config.Load runs.
    /// </summary>
    public partial class Loading : UserControl
    {
        public Loading()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stops the progress animation once the overlay has faded out.
        /// </summary>
        public void StopAnimation()
        {
            pbStatus.IsIndeterminate = false;
        }
    }
}
