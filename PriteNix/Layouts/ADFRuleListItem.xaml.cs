/*
 * Shows one ADF rule as a checkbox whose content is the rule text, with an edit box that appears
 * while the pointer is over the item. Checking or unchecking recolours the checkbox and raises
 * OnADFRuleChecked or OnADFRuleUnchecked with that checkbox. A press and release on the edit box
 * raises OnSelectEditADFRule with the rule text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using static SellaVio.DataObjects;

namespace PriteNix.Layouts
{
    /// <summary>
    /// Interaction logic for ADFRuleListItem.xaml
    /// </summary>
    public partial class ADFRuleListItem : UserControl
    {
        public event ADFRuleChecked OnADFRuleChecked;
        public event ADFRuleUnchecked OnADFRuleUnchecked;
        public event SelectEditADFRule OnSelectEditADFRule;

        public ADFRuleListItem(Generic rule)
        {
            InitializeComponent();

            // rule.Value must hold a string; the cast throws for any other type.
            SetADFRule((string)rule.Value);
            check_ADFRules.IsChecked = rule.IncludeInOutput;
        }

        private void SetADFRule(string content)
        {
            check_ADFRules.Content = content;
        }

        public string GetADFRule()
        {
            return (check_ADFRules.Content as string);
        }

        public void SetCheck(bool check)
        {
            check_ADFRules.IsChecked = check;
        }

        private void check_ADF_Rule_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox url = e.Source as CheckBox;
            // A blue fill and darker blue border mark an included rule; the unchecked handler
            // restores a white fill and grey border.
            url.Background = new SolidColorBrush(Color.FromArgb(255, 86, 170, 255));
            url.BorderBrush = new SolidColorBrush(Color.FromArgb(255, 0, 84, 169));

            if (this.OnADFRuleChecked != null)
            {
                this.OnADFRuleChecked(url);
            }
        }

        private void check_ADF_Rule_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox url = e.Source as CheckBox;
            url.Background = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
            url.BorderBrush = new SolidColorBrush(Color.FromArgb(255, 69, 69, 69));

            if (this.OnADFRuleUnchecked != null)
            {
                this.OnADFRuleUnchecked(url);
            }
        }

        /// <summary>
        /// Holds the Name of the edit box between press and release, and is cleared after every
        /// release.
        /// </summary>
        string _mouseDownName = null;

        private void tbx_ADFRuleEdit_MouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBox url = sender as TextBox;
            _mouseDownName = url.Name;
        }

        private void tbx_ADFRuleEdit_MouseUp(object sender, MouseButtonEventArgs e)
        {
            TextBox url = sender as TextBox;
            // A release counts as a click only if this box's own press handler ran first;
            // otherwise the field is null and nothing is raised.
            if (_mouseDownName == url.Name)
            {
                if (this.OnSelectEditADFRule != null)
                {
                    this.OnSelectEditADFRule((check_ADFRules.Content as string));
                }
            }
            _mouseDownName = null;
        }

        private void dock_ADFRules_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            tbx_ADFRuleEdit.Visibility = System.Windows.Visibility.Visible;
        }

        private void dock_ADFRules_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Hidden, unlike Collapsed, keeps the box's layout space so the row does not shift as
            // the pointer moves.
            tbx_ADFRuleEdit.Visibility = System.Windows.Visibility.Hidden;
        }
    }
}
