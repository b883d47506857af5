/*
 * Shows one AL3 entry as a checkbox whose content is its URL, with an edit box visible only while
 * the pointer is over the item. Checking or unchecking recolours the checkbox and raises
 * OnAL3Checked or OnAL3Unchecked with it. A press followed by a release on the edit box raises
 * OnSelectEditAL3 with the URL.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using static SellaVio.DataObjects;

namespace PriteNix.Layouts
{
    /// <summary>
    /// Interaction logic for AL3ListItem.xaml
    /// </summary>
    public partial class AL3ListItem : UserControl
    {
        public event AL3Checked OnAL3Checked;
        public event AL3Unchecked OnAL3Unchecked;
        public event SelectEditAL3 OnSelectEditAL3;

        public AL3ListItem(AL3 url)
        {
            InitializeComponent();

            SetAL3(url.URL);
            // Runs after InitializeComponent so check_AL3 exists; the URL placed in the content is
            // what GetAL3 and the edit event read back.
            check_AL3.IsChecked = url.IncludeInOutput;
        }

        private void SetAL3(string url)
        {
            check_AL3.Content = url;
        }

        public string GetAL3()
        {
            return (check_AL3.Content as string);
        }

        public void SetCheck(bool check)
        {
            check_AL3.IsChecked = check;
        }

        private void Check_AL3_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox al3 = e.Source as CheckBox;
            // Uses the same blue-on-check, white-on-uncheck colours as the ADF rule item;
            // subscribers receive the checkbox, not the URL.
            al3.Background = new SolidColorBrush(Color.FromArgb(255, 86, 170, 255));
            al3.BorderBrush = new SolidColorBrush(Color.FromArgb(255, 0, 84, 169));

            if(this.OnAL3Checked != null)
            {
                this.OnAL3Checked(al3);
            }
        }

        private void Check_AL3_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox al3 = e.Source as CheckBox;
            al3.Background = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
            al3.BorderBrush = new SolidColorBrush(Color.FromArgb(255, 69, 69, 69));

            if (this.OnAL3Unchecked != null)
            {
                this.OnAL3Unchecked(al3);
            }
        }

        string _mouseDownName = null;

        private void Tbx_AL3Edit_MouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBox url = sender as TextBox;
            _mouseDownName = url.Name;
        }

        private void Tbx_AL3Edit_MouseUp(object sender, MouseButtonEventArgs e)
        {
            TextBox url = sender as TextBox;
            // _mouseDownName is set only by this box's press handler and cleared after every
            // release, so a press that began elsewhere raises nothing.
            if(_mouseDownName == url.Name)
            {
                if (this.OnSelectEditAL3 != null)
                {
                    this.OnSelectEditAL3((check_AL3.Content as string));
                }
            }
            _mouseDownName = null;
        }

        private void Dock_AL3_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            tbx_AL3Edit.Visibility = System.Windows.Visibility.Visible;
        }

        private void Dock_AL3_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Hidden keeps the edit box's space in layout, so the row does not shift.
            tbx_AL3Edit.Visibility = System.Windows.Visibility.Hidden;
        }
    }
}
