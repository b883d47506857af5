/*
 * A list row for one file entry: a check box labelled with the entry's path and file name, plus an
 * edit box that is visible only while the pointer is over the row. Checking or unchecking changes
 * the box's colours and raises OnFD1Checked or OnFD1Unchecked with the check box itself. A press
 * and release on the edit box raises OnSelectEditFD1 with the label text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace PriteNix.Layouts
{
    /// <summary>
    /// Interaction logic for FD1ListItem.xaml
    /// </summary>
    public partial class FD1ListItem : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Name of the element pressed last. It is reset on every mouse-up, so each edit request
        /// needs a fresh press.
        /// </summary>
        private string _mouseDownName;
        public event FD1Checked OnFD1Checked;
        public event FD1Unchecked OnFD1Unchecked;
        public event SelectEditFD1 OnSelectEditFD1;

        public FD1ListItem(SellaVio.DataObjects.DeleteFile deleteFile)
        {
            InitializeComponent();
            // Path and FileName are joined with no separator. For example, "C:\data\" and "a.txt"
            // give "C:\data\a.txt", so Path must already end with one.
            SetFD1(deleteFile.Path + deleteFile.FileName);
            check_FD1.IsChecked = deleteFile.IncludeInOutput;
        }

        private void SetFD1(string name)
        {
            check_FD1.Content = name;
        }

        public string GetFD1()
        {
            // Returns null if the content was replaced by something that is not a string.
            return check_FD1.Content as string;
        }

        public void SetCheck(bool check)
        {
            check_FD1.IsChecked = check;
        }

        private void Check_FD1_Checked(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.CheckBox check = e.Source as System.Windows.Controls.CheckBox;
            // The checked look, a blue fill with a darker blue border, is set before subscribers
            // are told, so they see the box already recoloured.
            check.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 86, 170, 255));
            check.BorderBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 84, 169));

            OnFD1Checked?.Invoke(check);
        }

        private void Check_FD1_Unchecked(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.CheckBox check = e.Source as System.Windows.Controls.CheckBox;
            // Unchecking restores the white fill and a dark grey border.
            check.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 255, 255, 255));
            check.BorderBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 69, 69, 69));
            OnFD1Unchecked?.Invoke(check);
        }

        private void Tbx_FD1Edit_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            System.Windows.Controls.TextBox tbx = sender as System.Windows.Controls.TextBox;
            _mouseDownName = tbx.Name;
        }

        private void Tbx_FD1Edit_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            System.Windows.Controls.TextBox tbx = sender as System.Windows.Controls.TextBox;

            if(_mouseDownName == tbx.Name)
            {
                OnSelectEditFD1?.Invoke(check_FD1.Content as string);
            }
            _mouseDownName = null;
        }

        private void Dock_FD1_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            tbx_FD1Edit.Visibility = Visibility.Visible;
        }

        private void Dock_FD1_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Hidden rather than Collapsed keeps the edit box's space in the layout, so the row
            // does not reflow as the pointer moves in and out.
            tbx_FD1Edit.Visibility = Visibility.Hidden;
        }
    }
}
