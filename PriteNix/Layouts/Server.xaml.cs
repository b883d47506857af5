/*
 * Backs a WPF panel for editing the server's host IP, port and certificate path, and for starting
 * or stopping the listener service. The three input fields are tied to the shared
 * Config.serverConfig object, and entries are checked for a valid, free port before
 * Config.UpdateServerConfig saves them. _previousPort holds the last accepted port, so re-entering
 * it passes the in-use check. The save button and the certificate picker act on mouse-up only when
 * the press began on the same element, which is tracked in _mouseDownName. SetServerButtonUI
 * repaints the save button for each press state.
 */
using SellaVio;
using PriteNix.App_Code;
using Microsoft.Win32;
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using Config = SellaVio.Config;

namespace PriteNix.Layouts
{
    /// <summary>
    /// Interaction logic for Server.xaml
    /// </summary>
    /// 
    public partial class Server : UserControl
    {
        /// <summary>
        /// Name of the element that received the last mouse-down. The certificate picker and the
        /// save button share it, and each mouse-up handler clears it, so an action fires only when
        /// press and release land on the same element.
        /// </summary>
        string _mouseDownName;
        /// <summary>
        /// Starts and stops the service named by _serviceName, and reports whether it is running.
        /// </summary>
        ServiceHelper _svcHelper;
        string _serviceName = Config.tcpListenerSvcName;
        /// <summary>
        /// Cached running state, set in the constructor and updated only when a start or stop call
        /// succeeds. IsServerRunning returns it without querying the service again.
        /// </summary>
        bool _serverRunning;
        /// <summary>
        /// Last port accepted as the server's port. Seeded from the saved config and moved forward
        /// only by a successful port check. The availability checks let this port pass even when it
        /// is bound.
        /// </summary>
        int _previousPort;
        string _initialFileDir = null;

        public Server()
        {
            InitializeComponent();

            // The service state is read once here. Later changes made outside EnableServer are not
            // reflected in _serverRunning.
            _svcHelper = new ServiceHelper();
            _serverRunning = _svcHelper.IsServiceRunning(_serviceName);
            _previousPort = Config.serverConfig.ServerPort;

            // Populate CBox_IPHost.ItemsSource with available (host) IP addresses
            cbox_IPHost.ItemsSource = WebTools.GetAvailable(true);
            // Paints the save button in its enabled, released look, with the gradient and the
            // shadow on.
            SetServerButtonUI(true, true);
        }

        /// <summary>
        /// Starts or stops the service. A helper return of -1 or less leaves _serverRunning
        /// unchanged, so a failed stop still reports the server as running.
        /// </summary>
        public void EnableServer(bool enable)
        {
            if (enable)
            {
                if (_svcHelper.StartService(_serviceName) > -1) { _serverRunning = true; }
            }
            else
            {
                if (_svcHelper.StopService(_serviceName) > -1) { _serverRunning = false; }
            }
        }

        public bool IsServerRunning() { return _serverRunning; }

        /// <summary>
        /// Toggles whether the IP combo box accepts typing.
        /// </summary>
        public void setIpReadOnly(bool readOnly)
        {
            if (readOnly) { cbox_IPHost.IsReadOnly = true; }
            else { cbox_IPHost.IsReadOnly = false; }
        }

        public void setPortReadOnly(bool readOnly)
        {
            tbx_SetPort.IsReadOnly = readOnly;
        }

        public void setPathReadOnly(bool readOnly)
        {
            tbx_CertPath.IsReadOnly = readOnly;
        }

        /// <summary>
        /// True hides the save button by collapsing its border grid. False shows it again.
        /// </summary>
        internal void setSaveButton(bool collapse)
        {
            if (collapse) { grid_SaveServerSettingsBorder.Visibility = System.Windows.Visibility.Collapsed; }
            else { grid_SaveServerSettingsBorder.Visibility = System.Windows.Visibility.Visible; }
        }

        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // All three fields share the single Config.serverConfig instance as their data
            // context, so any bindings declared on them read and write that object.
            cbox_IPHost.DataContext = Config.serverConfig;
            tbx_SetPort.DataContext = Config.serverConfig;
            tbx_CertPath.DataContext = Config.serverConfig;
        }

        /// <summary>
        /// Fills the three fields from the JSON file at Config.serverConfigFile rather than from
        /// the in-memory Config.serverConfig. It overwrites whatever the user has typed. A missing
        /// file or malformed JSON throws out of this method.
        /// </summary>
        public void Set_Server_Details()
        {
            string jsonServerInfo = File.ReadAllText(Config.serverConfigFile);
            dynamic jsonProps = Newtonsoft.Json.JsonConvert.DeserializeObject(jsonServerInfo);
            string serverIp = jsonProps.ServerIpAddress;
            string serverPort = jsonProps.ServerPort;
            string serverCertPath = jsonProps.SslCertPath;

            cbox_IPHost.Text = serverIp;
            tbx_SetPort.Text = serverPort;
            tbx_CertPath.Text = serverCertPath;
        }

        #region TextBox Override Methods

        /// <summary>
        /// Filters keys before they reach the text box. Setting Handled to true swallows the key.
        /// Only the digit-row keys, numpad digits, Backspace, Delete and the two period keys pass
        /// through, so arrows, Tab and letters are all blocked here.
        /// </summary>
        void NumericAndDecimalOnly_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Key key = e.Key;

            // Numeric only 0 - 9 Alpha
            // Numeric only 0 - 9 Numpad
            // Backspace, Delete & Decimal(s) allowed
            // Numpad Decimal & Keyboard Decimal allowed

            if ((key >= Key.D0 && key <= Key.D9) ||
                (key >= Key.NumPad0 && key <= Key.NumPad9) ||
                key == Key.Back || key == Key.Delete ||
                key == Key.Decimal || key == Key.OemPeriod)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same filter as above but without the period keys, for whole-number fields such as the
        /// port.
        /// </summary>
        void NumericOnly_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Key key = e.Key;

            // Numeric only 0 - 9 Alpha
            // Numeric only 0 - 9 Numpad
            // Backspace & Delete allowed

            if ((key >= Key.D0 && key <= Key.D9) ||
                (key >= Key.NumPad0 && key <= Key.NumPad9) ||
                key == Key.Back || key == Key.Delete)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Key filtering does not catch pasted text, so pastes are checked here. A paste is
        /// cancelled unless it carries string data made only of digits. For example, "8080" is
        /// allowed, while "80a" or "80.5" is rejected.
        /// </summary>
        void Tbx_SetPort_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                string pasteString = (String)e.DataObject.GetData(typeof(String));
                if (!IsTextAllowed(pasteString))
                {
                    e.CancelCommand();
                }
            }
            else
            {
                e.CancelCommand();
            }
        }
        #endregion

        #region Button Event Handlers
        /// <summary>
        /// Hover feedback: a thicker black border while the pointer is over the button. MouseLeave
        /// restores a 1-pixel grey border.
        /// </summary>
        void Btn_CheckPort_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as Button).BorderBrush = new SolidColorBrush(Colors.Black);
            (sender as Button).BorderThickness = new Thickness(2);
        }

        void Btn_CheckPort_MouseLeave(object sender, MouseEventArgs e)
        {
            (sender as Button).BorderThickness = new Thickness(1);
            (sender as Button).BorderBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 112, 112, 112));
        }

        /// <summary>
        /// Checks the typed port without saving it. WebTools.FormatPort may rewrite portText
        /// through ref, and on failure the message shows that text. int.Parse is reached only after
        /// FormatPort accepts the text.
        /// </summary>
        void Btn_CheckPort_Click(object sender, RoutedEventArgs e)
        {
            string portText = tbx_SetPort.Text;
            if (!WebTools.FormatPort(ref portText))
            {
                new MyMessageBox("Check Port Usage", "'" + portText + "' is not a valid port.", ButtonOptions.Ok, System.Drawing.SystemIcons.Error).ShowDialog();
                return;
            }

            int port = int.Parse(portText);
            _svcHelper.GetServiceProcessID("ValtaDex");
            // The current port passes even if something is bound to it. With _previousPort at
            // 8443, a check of 8443 reports available. A check of 9000 while 9000 is bound shows
            // the warning and resets Config.serverConfig.ServerPort to 8443.
            if (!WebTools.IsAvailable(port) && (_previousPort != port))
            {
                new MyMessageBox("Check Port Usage", "Port '" + port.ToString() + "' is in use.", ButtonOptions.Ok, System.Drawing.SystemIcons.Warning).ShowDialog();
                Config.serverConfig.ServerPort = _previousPort;
                return;
            }

            new MyMessageBox("Check Port Usage", "Port '" + port.ToString() + "' is available!", ButtonOptions.Ok, System.Drawing.SystemIcons.Information).ShowDialog();
            // A free port becomes the new baseline, so later checks and saves treat it as the
            // server's own.
            _previousPort = port;
        }
        #endregion

        #region Base IPadress, Port and Certificate field retrieval methodology

        /// <summary>
        /// Getters return the raw field text without validation, so the port may be empty or
        /// non-numeric.
        /// </summary>
        public string getPort()
        {
            return (tbx_SetPort.Text);
        }

        public string getIpAddress()
        {
            return (cbox_IPHost.Text);
        }

        public string getPath()
        {
            return (tbx_CertPath.Text);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Matches any run of non-digits, so the result is true only when the text is all digits.
        /// An empty string also returns true.
        /// </summary>
        bool IsTextAllowed(string text)
        {
            Regex regex = new Regex("[^0-9]+");
            return !regex.IsMatch(text);
        }

        /// <summary>
        /// Repaints the save button. enabled picks green (true) or grey (false) colours. actionUp
        /// picks the released look (true), with a visible gradient and shadow, or the pressed look
        /// (false), which is flat with no shadow. The border's Effect must already hold a
        /// DropShadowEffect for the cast below to work.
        /// </summary>
        private void SetServerButtonUI(Boolean enabled, Boolean actionUp)
        {
            // 'Jump to main (dispatcher) thread if we have to.
            if (!CheckAccess())
            {
                Dispatcher.Invoke(() =>
                { SetServerButtonUI(enabled, actionUp); });
            };

            LinearGradientBrush lgb = null;
            DropShadowEffect dse;

            if (enabled)
            {
                if (actionUp)
                {
                    // MouseUp (shade on)
                    lgb = new LinearGradientBrush();
                    lgb.StartPoint = new System.Windows.Point(0, 0);
                    lgb.EndPoint = new System.Windows.Point(0, 1);
                    lgb.GradientStops.Add(new GradientStop(System.Windows.Media.Color.FromArgb(255, 23, 247, 0), 0));
                    // With the second stop at 0.65, the fill blends from the light colour at the
                    // top to the dark colour by 65% of the height.
                    lgb.GradientStops.Add(new GradientStop(System.Windows.Media.Color.FromArgb(255, 0, 114, 0), 0.65));
                    grid_SaveServerSettings.Background = lgb;

                    grid_SaveServerSettingsBorder.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 18, 255, 0));
                    dse = (DropShadowEffect)grid_SaveServerSettingsBorder.Effect;
                    // Shadow opacity 0.4 gives the released button a raised look. The pressed
                    // branch sets it to 0.
                    dse.Opacity = 0.4;
                    // Assigns the effect back after changing its opacity, so the border picks up
                    // the new value.
                    grid_SaveServerSettingsBorder.Effect = dse;
                }
                else
                {
                    // MouseDown (remove shade)
                    lgb = new LinearGradientBrush();
                    lgb.StartPoint = new System.Windows.Point(0, 0);
                    lgb.EndPoint = new System.Windows.Point(0, 1);
                    lgb.GradientStops.Add(new GradientStop(System.Windows.Media.Color.FromArgb(255, 23, 247, 0), 0));
                    // Both stops sit at offset 0, so everything below the top edge takes the
                    // darker colour, giving a flat fill for the pressed state.
                    lgb.GradientStops.Add(new GradientStop(System.Windows.Media.Color.FromArgb(255, 0, 114, 0), 0));
                    grid_SaveServerSettings.Background = lgb;

                    grid_SaveServerSettingsBorder.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 18, 255, 0));
                    dse = (DropShadowEffect)grid_SaveServerSettingsBorder.Effect;
                    dse.Opacity = 0;
                    grid_SaveServerSettingsBorder.Effect = dse;
                }
            }

            else
            {
                if (actionUp)
                {
                    // MouseUp (shade on)
                    lgb = new LinearGradientBrush();
                    lgb.StartPoint = new System.Windows.Point(0, 0);
                    lgb.EndPoint = new System.Windows.Point(0, 1);
                    lgb.GradientStops.Add(new GradientStop(System.Windows.Media.Color.FromArgb(255, 170, 170, 170), 0));
                    lgb.GradientStops.Add(new GradientStop(System.Windows.Media.Color.FromArgb(255, 69, 69, 69), 0.65));
                    grid_SaveServerSettings.Background = lgb;

                    grid_SaveServerSettingsBorder.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 0));
                    dse = (DropShadowEffect)grid_SaveServerSettingsBorder.Effect;
                    dse.Opacity = 0.4;
                    grid_SaveServerSettingsBorder.Effect = dse;
                }
                else
                {
                    // MouseDown (remove shade)
                    lgb = new LinearGradientBrush();
                    lgb.StartPoint = new System.Windows.Point(0, 0);
                    lgb.EndPoint = new System.Windows.Point(0, 1);
                    lgb.GradientStops.Add(new GradientStop(System.Windows.Media.Color.FromArgb(255, 170, 170, 170), 0));
                    lgb.GradientStops.Add(new GradientStop(System.Windows.Media.Color.FromArgb(255, 69, 69, 69), 0));
                    grid_SaveServerSettings.Background = lgb;

                    grid_SaveServerSettingsBorder.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 0));
                    dse = (DropShadowEffect)grid_SaveServerSettingsBorder.Effect;
                    dse.Opacity = 0;
                    grid_SaveServerSettingsBorder.Effect = dse;
                }
            }
        }
        #endregion

        #region Certificate file browser (mouse down & mouse up event handlers)

        /// <summary>
        /// Records which certificate control, the text box or the browse image, was pressed.
        /// CertPath_MouseUp compares against it.
        /// </summary>
        void CertPath_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (sender.GetType() == typeof(TextBox))
            {
                TextBox send = sender as TextBox;
                _mouseDownName = send.Name;
            }
            else if (sender.GetType() == typeof(Image))
            {
                Image send = sender as Image;
                _mouseDownName = send.Name;
            }
        }

        /// <summary>
        /// Opens a file picker when the release lands on the same control that was pressed. The
        /// chosen certificate is copied into Config.serverCertsDir, and the path field is pointed
        /// at that copy.
        /// </summary>
        void CertPath_MouseUp(object sender, MouseButtonEventArgs e)
        {
            string senderName = null;

            if (sender.GetType() == typeof(TextBox))
            {
                senderName = (sender as TextBox).Name;
            }
            else if (sender.GetType() == typeof(Image))
            {
                senderName = (sender as Image).Name;
            }

            if (_mouseDownName == senderName)
            {
                // Handle "MouseUp" event
                OpenFileDialog openDialog = new OpenFileDialog
                {
                    CheckFileExists = true,
                    CheckPathExists = true
                };
                // The dialog always starts in this fixed folder. The directory captured after the
                // previous selection is overwritten here before it is used.
                _initialFileDir = @"C:\Users\Public\Documents\VALBERIO\VALBERIO Setup Console\Server Certificates";
                openDialog.InitialDirectory = _initialFileDir;

                if (openDialog.ShowDialog() == true)
                {
                    // Takes the text after the last backslash as the bare file name. For example,
                    // "D:\certs\site.pfx" gives "site.pfx".
                    int sortOut = openDialog.FileName.LastIndexOf(@"\");
                    string fileName = openDialog.FileName.Substring(sortOut + 1);
                    FileInfo lastFile = new FileInfo(openDialog.FileName);
                    _initialFileDir = lastFile.Directory.FullName;

                    // Config.serverCertsDir is joined to the file name with no separator added, so
                    // it must end with one. The copy is skipped when the file was picked from that
                    // directory or a same-named file already exists there. In the second case the
                    // path field points at the existing file, not the newly chosen one.
                    if (_initialFileDir != Config.serverCertsDir && !File.Exists((Config.serverCertsDir + fileName)))
                    {
                        lastFile.CopyTo((Config.serverCertsDir + fileName));
                    }

                    tbx_CertPath.Text = (Config.serverCertsDir + fileName);
                }
            }

            // Cleared whether or not the release matched, so a later release cannot pair with this
            // press.
            _mouseDownName = null;
        }
        #endregion

        #region Save Server Settings (mouse down & mouse up event handlers)
        /// <summary>
        /// Shows the pressed look at once and records the grid's name for the matching mouse-up.
        /// </summary>
        void grid_SaveServerSettings_MouseDown(object sender, MouseButtonEventArgs e)
        {
            SetServerButtonUI(true, false);
            Grid send = sender as Grid;
            _mouseDownName = send.Name;
        }

        /// <summary>
        /// Runs the same checks and save as the save button's mouse-up, in the same order: port not
        /// empty, FormatPort accepts it, port free or equal to _previousPort, then
        /// Config.UpdateServerConfig. Each failure shows its own message and stops there. A
        /// successful save does not change _previousPort.
        /// </summary>
        public void saveServerDetails()
        {
            if (tbx_SetPort.Text.ToString() == "" || tbx_SetPort.Text.ToString() == null)
            {
                new MyMessageBox("Save Failed", "Port cannot be empty!", ButtonOptions.Ok, System.Drawing.SystemIcons.Error).ShowDialog();
            }
            else
            {
                string portText = tbx_SetPort.Text;
                // A port that does not parse stays 0, and FormatPort below reports it.
                int.TryParse(portText, out int port);
                string ipAddress = cbox_IPHost.Text;
                string certPath = tbx_CertPath.Text;

                if (!WebTools.FormatPort(ref portText))
                {
                    new MyMessageBox("Save Failed", "'" + portText + "' is not a valid port.", ButtonOptions.Ok, System.Drawing.SystemIcons.Error).ShowDialog();
                }
                else
                {
                    if (!WebTools.IsAvailable(port) && (_previousPort != port))
                    {
                        new MyMessageBox("Save Failed", "Port '" + port.ToString() + "' is in use.", ButtonOptions.Ok, System.Drawing.SystemIcons.Warning).ShowDialog();
                    }
                    else
                    {
                        // Persists port, IP, the application version from App_Code.Config and the
                        // certificate path. The boolean result picks the success or failure
                        // message.
                        if (Config.UpdateServerConfig(port, ipAddress, App_Code.Config.version, certPath))
                        {
                            new MyMessageBox("Saved", new StringBuilder().Append("The server settings were successfully saved.").ToString(), ButtonOptions.Ok, System.Drawing.SystemIcons.Information).ShowDialog();
                        }
                        else
                        {
                            new MyMessageBox("Save Failed", new StringBuilder().Append("The server settings failed to save.").ToString(), ButtonOptions.Ok, System.Drawing.SystemIcons.Error).ShowDialog();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restores the released look first, then saves only if the press began on this same grid.
        /// Its checks match saveServerDetails, written here as an else-if chain.
        /// </summary>
        void grid_SaveServerSettings_MouseUp(object sender, MouseButtonEventArgs e)
        {
            SetServerButtonUI(true, true);

            if ((sender as Grid).Name == _mouseDownName)
            {
                // Save button must've been released within its perimeter
                if (tbx_SetPort.Text.ToString() == "" || tbx_SetPort.Text.ToString() == null)
                {
                    new MyMessageBox("Save Failed", "Port cannot be empty!", ButtonOptions.Ok, System.Drawing.SystemIcons.Error).ShowDialog();
                }
                else
                {
                    string portText = tbx_SetPort.Text;
                    // A port that does not parse stays 0, and FormatPort below reports it.
                    int.TryParse(portText, out int port);
                    string ipAddress = cbox_IPHost.Text;
                    string certPath = tbx_CertPath.Text;

                    // portText may be rewritten by FormatPort, but port was parsed before that
                    // call, so the availability check and the save use the value parsed from the
                    // original text.
                    if (!WebTools.FormatPort(ref portText))
                    {
                        new MyMessageBox("Save Failed", "'" + portText + "' is not a valid port.", ButtonOptions.Ok, System.Drawing.SystemIcons.Error).ShowDialog();
                    }
                    else if (!WebTools.IsAvailable(port) && (_previousPort != port))
                    {
                        new MyMessageBox("Save Failed", "Port '" + port.ToString() + "' is in use.", ButtonOptions.Ok, System.Drawing.SystemIcons.Warning).ShowDialog();
                    }
                    else if (Config.UpdateServerConfig(port, ipAddress, App_Code.Config.version, certPath))
                    {
                        new MyMessageBox("Saved", new StringBuilder().Append("The server settings were successfully saved.").ToString(), ButtonOptions.Ok, System.Drawing.SystemIcons.Information).ShowDialog();
                    }
                    else
                    {
                        new MyMessageBox("Save Failed", new StringBuilder().Append("The server settings failed to save.").ToString(), ButtonOptions.Ok, System.Drawing.SystemIcons.Error).ShowDialog();
                    }
                }

            }
            _mouseDownName = null; // Reset mouse down
        }
        #endregion

    }
}
