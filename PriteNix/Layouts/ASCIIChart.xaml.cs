/*
 * Shows a fixed reference table of the 32 ASCII control codes, 0 through 31, in a list, and tells
 * its host when the user clicks the OK grid. The constructor binds the list control to the items
 * field. The two mouse handlers together turn a press and release on the same element into one
 * close notification, and the host decides what closing means.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;

namespace PriteNix.Layouts
{
    public partial class ASCIIChart : UserControl
    {
        #region Functions

        /// <summary>
        /// Raised with no arguments once a full click lands on the OK grid; with no subscriber the
        /// click does nothing.
        /// </summary>
        public event AsciiChartClosed OnAsciiChartClosed;

        #region Mandatory Functions

        public ASCIIChart()
        {
            InitializeComponent();

            // The items field initializer has already run before this constructor body, so the
            // list is fully filled when bound here. Because it is a plain List, rows added or
            // removed later are not picked up by the view.
            ascii_list.DataContext = items;
            ascii_list.ItemsSource = items;
        }

        #endregion

        #region Mouse Events

        /// <summary>
        /// Remembers which element took the press so the matching MouseUp can tell a real click
        /// from a release that started elsewhere. Assumes the handler is attached only to a Grid.
        /// </summary>
        private void grid_Ok_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Grid linkedStackPanel = sender as Grid;
            _mouseDownName = linkedStackPanel.Name;
        }

        private void grid_Ok_MouseUp(object sender, MouseButtonEventArgs e)
        {
            string upName = (sender as Grid).Name;
            // Raises the close event only when press and release hit the same named element;
            // pressing on the OK grid and releasing elsewhere raises nothing.
            if (upName == _mouseDownName)
            {
                if (OnAsciiChartClosed != null)
                    OnAsciiChartClosed();
            }
        }

        #endregion

        #endregion

        #region Variables

        private string _mouseDownName;

        /// <summary>
        /// Each row holds decimal, hexadecimal and name text as display strings, not numbers; for
        /// example code 27 is Dec "27", Hex "1B". Rows are listed in code order.
        /// </summary>
        public List<ASCIIValue> items = new List<ASCIIValue>()
        {
            new ASCIIValue(){Dec = "0",Hex = "00",Char = "NUL {null}"},
            new ASCIIValue(){Dec = "1",Hex = "01",Char = "SOH {start of heading}"},
            new ASCIIValue(){Dec = "2",Hex = "02",Char = "STX {start of text}"},
            new ASCIIValue(){Dec = "3",Hex = "03",Char = "ETX {end of text}"},
            new ASCIIValue(){Dec = "4",Hex = "04",Char = "EOT {end of transmission}"},
            new ASCIIValue(){Dec = "5",Hex = "05",Char = "ENQ {enquiry}"},
            new ASCIIValue(){Dec = "6",Hex = "06",Char = "ACK {acknowledge}"},
            new ASCIIValue(){Dec = "7",Hex = "07",Char = "BEL {bell}"},
            new ASCIIValue(){Dec = "8",Hex = "08",Char = "BS {backspace}"},
            new ASCIIValue(){Dec = "9",Hex = "09",Char = "TAB {horizontal tab}"},
            new ASCIIValue(){Dec = "10",Hex = "0A",Char = "LF {NL line feed, new line}"},
            new ASCIIValue(){Dec = "11",Hex = "0B",Char = "VT {vertical tab}"},
            new ASCIIValue(){Dec = "12",Hex = "0C",Char = "FF {NP form feed, new page}"},
            new ASCIIValue(){Dec = "13",Hex = "0D",Char = "CR {carriage return}"},
            new ASCIIValue(){Dec = "14",Hex = "0E",Char = "SO {shift out}"},
            new ASCIIValue(){Dec = "15",Hex = "0F",Char = "SI {shift in}"},
            new ASCIIValue(){Dec = "16",Hex = "10",Char = "DLE {data link escape}"},
            new ASCIIValue(){Dec = "17",Hex = "11",Char = "DC1 {device control 1}"},
            new ASCIIValue(){Dec = "18",Hex = "12",Char = "DC2 {device control 2}"},
            new ASCIIValue(){Dec = "19",Hex = "13",Char = "DC3 {device control 3}"},
            new ASCIIValue(){Dec = "20",Hex = "14",Char = "DC4 {device control 4}"},
            new ASCIIValue(){Dec = "21",Hex = "15",Char = "NAK {negative acknowledge}"},
            new ASCIIValue(){Dec = "22",Hex = "16",Char = "SYN {synchronous idle}"},
            new ASCIIValue(){Dec = "23",Hex = "17",Char = "ETB {end of trans. block}"},
            new ASCIIValue(){Dec = "24",Hex = "18",Char = "CAN {cancel}"},
            new ASCIIValue(){Dec = "25",Hex = "19",Char = "EM {end of medium}"},
            new ASCIIValue(){Dec = "26",Hex = "1A",Char = "SUB {substitute}"},
            new ASCIIValue(){Dec = "27",Hex = "1B",Char = "ESC {escape}"},
            new ASCIIValue(){Dec = "28",Hex = "1C",Char = "FS {file separator}"},
            new ASCIIValue(){Dec = "29",Hex = "1D",Char = "GS {group separator}"},
            new ASCIIValue(){Dec = "30",Hex = "1E",Char = "RS {record separator}"},
            new ASCIIValue(){Dec = "31",Hex = "1F",Char = "US {unit separator}"}
        };
        #endregion
    }

    /// <summary>
    /// Row model for the chart; all three columns are strings, so the list shows them exactly as
    /// written, with Hex kept at two uppercase digits.
    /// </summary>
    public class ASCIIValue
    {
        public string Dec { get; set; }
        public string Hex { get; set; }
        public string Char { get; set; }
    }
}
