/*
 * Shows one named configuration from SellaVio's Config store and lets the user edit it: a row per
 * single setting, a row per list entry, and the barcodes built from the working configuration.
 * LoadNamedConfiguration fills the page; each editor or include box then writes through
 * Config.SetConfigValue and calls SettingChanged, which rebuilds the setting rows, re-checks the
 * saved file to set the unsaved star and redraws the barcodes. List rows are named and registered
 * in the page's name scope, tracked in _registeredRows, and removed through the Unregister
 * methods. Clicks on the value boxes and links are matched press to release through the shared
 * _mouseDownName.
 */
using SellaVio;
using PriteNix.App_Code;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using ZXing;
using ZXing.Common;
using static SellaVio.DataObjects;
using Config = SellaVio.Config;

namespace PriteNix.Layouts
{
    /// <summary>
    /// Interaction logic for Configuration.xaml. The page of one named configuration: its
    /// settings, each opened in its editor, its lists, and its barcodes.
    /// </summary>
    public partial class Configuration : UserControl
    {
        #region Member Variables

        /// <summary>
        /// Set by MainWindow before LoadNamedConfiguration, so the rows built while loading do not
        /// mark the configuration as changed. LoadNamedConfiguration clears it when done.
        /// </summary>
        public bool _bypassOnSetMenuCallback;

        /// <summary>
        /// Raised with the deleted configuration's name, only after Config.DeleteNamedConfiguration
        /// succeeds.
        /// </summary>
        public event ConfigurationDeleted OnConfigurationDeleted;
        /// <summary>
        /// Raised by the start-server link, and only while _serverRunning is false.
        /// </summary>
        public event ServerStartProgrammatic OnServerStartProgrammatic;

        /// <summary>
        /// Name of the setting or control the mouse went down on; a click counts only if the
        /// release lands on the same name, and every mouse-up handler clears it, so a press dragged
        /// from one box to another opens nothing.
        /// </summary>
        private string _mouseDownName;
        /// <summary>
        /// Empty until a configuration is loaded, and set back to empty after a delete; the delete
        /// link checks for that.
        /// </summary>
        private string _workingConfigName = "";
        /// <summary>
        /// Part of every list-row key and name; it is empty before the first load, so
        /// UnregisterAllRows then finds no key and removes nothing.
        /// </summary>
        private string _simplifiedName = "";
        /// <summary>
        /// Kept by SetServerStatus so the start link does nothing while the server already runs.
        /// </summary>
        private bool _serverRunning;

        /// <summary>
        /// The list rows registered in this page's name scope, by kind and simplified
        /// configuration name, e.g. "network_Shop".
        /// </summary>
        private Dictionary<string, List<FrameworkElement>> _registeredRows = new Dictionary<string, List<FrameworkElement>>();

        /// <summary>
        /// The sleep choices in menu order; ListSelector shows the entry that
        /// Config.ConvertSleepValueToContent gives for the stored number.
        /// </summary>
        private static readonly List<string> _sleepValues = new List<string> { "15 seconds", "30 seconds", "1 minute", "2 minutes", "5 minutes", "10 minutes", "30 minutes", "1 hour", "4 hours", "Never" };
        /// <summary>
        /// The zoom choices, with a final Custom entry; the selector is handed the text from
        /// Config.ConvertZoomToContent and the stored number through SetSelected.
        /// </summary>
        private static readonly List<string> _zoomValues = new List<string> { "25%", "33%", "50%", "67%", "75%", "80%", "90%", "100%", "110%", "125%", "150%", "175%", "200%", "250%", "300%", "400%", "500%", "Custom" };
        /// <summary>
        /// Illumination levels 0 to 10 as strings, since IL is read through GetGenericValue as text
        /// and compared as text in SelectorClosed.
        /// </summary>
        private static readonly List<string> _illuminationValues = new List<string> { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" };
        /// <summary>
        /// Presentation modes 0 to 2, kept as strings for the same comparison.
        /// </summary>
        private static readonly List<string> _presentationValues = new List<string> { "0", "1", "2" };

        #endregion

        public Configuration()
        {
            InitializeComponent();
        }

        #region Public Methods

        /// <summary>
        /// Shows the configuration's settings, lists and barcodes. The previous configuration's
        /// rows are removed first.
        /// </summary>
        public void LoadNamedConfiguration(string configName, string previousPage, string simplifiedName)
        {
            // Uses the old _simplifiedName, before it is overwritten, so the rows of the
            // configuration being left are the ones unregistered and removed.
            UnregisterAllRows(_simplifiedName);
            _workingConfigName = configName;
            _simplifiedName = simplifiedName;
            tbx_ConfigName.Text = configName;

            // Rows read the working configuration by _workingConfigName, so both names must be set
            // before any builder runs.
            BuildSettingRows();
            BuildListRows();
            ReloadBarcodes();

            // Cleared only after all rows exist; until then SetIncluded and SetEntryIncluded
            // return without writing, so building rows never marks the configuration unsaved.
            _bypassOnSetMenuCallback = false;
        }

        /// <summary>
        /// An empty string while no configuration is shown.
        /// </summary>
        public string getWorkingConfigName()
        {
            // Also used to tell whether a configuration is shown at all.
            return _workingConfigName;
        }

        /// <summary>
        /// Compares the working configuration with its saved file, as SaveNamedConfiguration writes it.
        /// </summary>
        public bool CheckIfConfigIsSaved()
        {
            // With no configuration in memory there is nothing to lose, so it counts as saved.
            NamedConfiguration config = WorkingConfig();
            if (config == null)
            {
                return true;
            }
            // Reads the file unconditionally, so the configuration's JSON file must already exist
            // in Config.namedConfigDir; File.ReadAllText throws if it does not.
            NamedConfiguration saved = JsonConvert.DeserializeObject<NamedConfiguration>(File.ReadAllText(Config.namedConfigDir + _workingConfigName + ".json"));
            // Both sides pass through the same default serialization, so equal content gives equal
            // strings; for example, setting BP to "A" and then back to its saved value gives equal
            // JSON again and the star disappears.
            return JsonConvert.SerializeObject(config) == JsonConvert.SerializeObject(saved);
        }

        public void SaveCurrentConfig()
        {
            // On success the title loses its star and the barcodes are redrawn; on failure the
            // title keeps its star and a dialog reports the name.
            if (Config.SaveNamedConfiguration(_workingConfigName))
            {
                tbx_ConfigName.Text = _workingConfigName;
                ReloadBarcodes();
            }
            else
            {
                new MyMessageBox("Save", "The configuration " + _workingConfigName + " could not be saved.", ButtonOptions.Ok, System.Drawing.SystemIcons.Error).ShowDialog();
            }
        }

        /// <summary>
        /// Draws the server and manual barcodes, one- and two-dimensional, of the working
        /// configuration as it stands, saved or not. The server codes carry the server address.
        /// They are drawn at a lower priority than rendering, so the progress window is shown first.
        /// </summary>
        public void ReloadBarcodes()
        {
            // Captured now, before the deferred drawing; the configuration object is read later,
            // when the action runs.
            NamedConfiguration config = WorkingConfig();
            if (config == null)
            {
                return;
            }

            // The progress window is closed in the finally block, so it goes away whether drawing
            // succeeds or throws.
            ProgressBar progress = new ProgressBar("Drawing barcodes", System.Drawing.SystemIcons.Information);
            progress.Show();
            // The deferred action runs after pending layout and rendering, so the page and the
            // progress window appear before the encoding work starts.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                try
                {
                    // Old barcodes are removed first, so each call leaves exactly the four
                    // sections below.
                    stack_Barcodes.Children.Clear();
                    // Serialized inside the deferred action, so the manual codes reflect the
                    // configuration as it stands when drawing runs, saved or not.
                    string rawJson = JsonConvert.SerializeObject(config);
                    // The server QR code is a single string, wrapped in a list so AddBarcodes
                    // treats every section alike.
                    AddBarcodes("Server", new List<string> { BarcodeHelper.GetServerBarcodeString(config) }, BarcodeFormat.QR_CODE);
                    // The one-dimensional variants come back as lists, one CODE_128 image per
                    // string, because one code of this type cannot hold the whole payload.
                    AddBarcodes("Server (one-dimensional)", BarcodeHelper.GetOneDServerBarcodeString(config), BarcodeFormat.CODE_128);
                    AddBarcodes("Manual", new List<string> { BarcodeHelper.ConfigureJsonData(rawJson) }, BarcodeFormat.QR_CODE);
                    AddBarcodes("Manual (one-dimensional)", BarcodeHelper.ConfigureOneDimBarcodeList(rawJson), BarcodeFormat.CODE_128);
                }
                catch (Exception ex)
                {
                    // An error in building any payload ends the drawing at that point; sections
                    // already added stay on the page.
                    Config.LogException(ex);
                }
                finally
                {
                    progress.Close();
                }
            }));
        }

        /// <summary>
        /// The server barcodes only work while the server runs, so a stopped server offers a link
        /// that asks MainWindow to start it.
        /// </summary>
        public void SetServerStatus(bool running)
        {
            // Stored for tbx_StartServer_MouseUp, which only raises OnServerStartProgrammatic
            // while this is false.
            _serverRunning = running;
            lbl_ServerStatus.Content = running ? "Server Enabled" : "Server Disabled: the server barcodes need a running server.";
            // The start link is shown only while the server is stopped.
            tbx_StartServer.Visibility = running ? Visibility.Collapsed : Visibility.Visible;
        }

        public void UnregisterNetworkList(string configName, string simplifiedName)
        {
            // Removes both the names and the rows of the configuration's network list.
            UnregisterRows("network", simplifiedName, true);
        }

        public void UnregisterNetworkListNames(string configName, string simplifiedName)
        {
            // Unregisters the names but leaves the rows in the panel; the key is dropped all the
            // same, so a later call finds nothing and BuildListRows has to empty the panel itself.
            UnregisterRows("network", simplifiedName, false);
        }

        /// <summary>
        /// The connected devices have no list rows on this page, so nothing is registered for them.
        /// </summary>
        public void UnregisterConnectedDeviceList(string configName, string simplifiedName)
        {
            // The key never exists, so this returns without change.
            UnregisterRows("device", simplifiedName, true);
        }

        public void UnregisterConnectedDeviceListNames(string configName, string simplifiedName)
        {
            UnregisterRows("device", simplifiedName, false);
        }

        public void UnregisterADFRulesList(string configName, string simplifiedName)
        {
            // The ADF rule list has only the form that also removes the rows.
            UnregisterRows("adfrule", simplifiedName, true);
        }

        public void UnregisterURLList(string configName, string simplifiedName)
        {
            // The URL list is the AL3 list of the configuration.
            UnregisterRows("url", simplifiedName, true);
        }

        public void UnregisterURLListNames(string configName, string simplifiedName)
        {
            UnregisterRows("url", simplifiedName, false);
        }

        /// <summary>
        /// The app lists are the launch, clear data and clear cache rules.
        /// </summary>
        public void UnregisterAppList(string configName, string simplifiedName)
        {
            // Each of the three rule lists has its own key, so all three are removed separately.
            UnregisterRows("launchapp", simplifiedName, true);
            UnregisterRows("clearappdata", simplifiedName, true);
            UnregisterRows("clearappcache", simplifiedName, true);
        }

        public void UnregisterAppListNames(string configName, string simplifiedName)
        {
            // Names only, as in UnregisterNetworkListNames; the rows stay until BuildListRows
            // empties the panels.
            UnregisterRows("launchapp", simplifiedName, false);
            UnregisterRows("clearappdata", simplifiedName, false);
            UnregisterRows("clearappcache", simplifiedName, false);
        }

        /// <summary>
        /// Removes the working configuration's file rows (the files it deletes on the device).
        /// </summary>
        public void UnregisterDownloads()
        {
            // Uses the page's own _simplifiedName rather than a parameter, so it affects only the
            // configuration currently shown.
            UnregisterRows("fd1", _simplifiedName, true);
        }

        #endregion

        #region Setting Rows

        private NamedConfiguration WorkingConfig()
        {
            // Returns null when no configurations are loaded or none has this name; with duplicate
            // names, Find returns the first one.
            return Config.namedConfigs?.Find(x => x.ConfigurationName == _workingConfigName);
        }

        /// <summary>
        /// One row per setting that has an editor: an include box (IncludeInOutput), its caption and
        /// its value, which opens the editor.
        /// </summary>
        private void BuildSettingRows()
        {
            // Rebuilt from scratch after every change, so the shown values are always read fresh
            // from Config rather than patched in place.
            stack_SettingRows.Children.Clear();
            // Eighteen settings, each with its own Open method; the order here is the order on
            // screen.
            AddSettingRow("Barcode Prefix", "BP", OpenBarcodePrefix);
            AddSettingRow("Barcode Suffix", "BS", OpenBarcodeSuffix);
            AddSettingRow("Scan Sound", "PS", OpenBarcodeSound);
            AddSettingRow("LED Color", "LED0", OpenLEDColor);
            AddSettingRow("Pad Zero", "PAD0", OpenPadZero);
            AddSettingRow("Same Symbol Timeout", "SST", OpenSameSymbolTimeout);
            AddSettingRow("Different Symbol Timeout", "DST", OpenDifferentSymbolTimeout);
            AddSettingRow("Debounce Timeout", "DBT", OpenDebounceTimeout);
            AddSettingRow("Illumination", "IL", OpenIllumination);
            AddSettingRow("Presentation Mode", "KPM", OpenPresentation);
            AddSettingRow("Sleep", "ST0", OpenSleep);
            AddSettingRow("AppLync Initial Zoom", "AL5", OpenInitialZoom);
            AddSettingRow("Ethernet", "EIP", OpenEthernetIp);
            AddSettingRow("AppLync Home Page", "AL0", OpenAppLyncHomePage);
            AddSettingRow("AppLync Password", "AL11", OpenAppLyncPassword);
            AddSettingRow("Default Home App", "HA0", OpenDefaultHomeApp);
            AddSettingRow("Default Browser App", "BA0", OpenDefaultBrowserApp);
            AddSettingRow("Clear Browser Data", "AL10", OpenClearBrowserData);
        }

        private void AddSettingRow(string caption, string settingName, Action openEditor)
        {
            // Dynamic because settings come back as different types (Generic, EthernetIp,
            // BrowserData), and the row reads IncludeInOutput from whichever it gets; null means
            // the configuration has no such setting.
            dynamic setting = Config.GetConfigValue(_workingConfigName, settingName);

            DockPanel row = new DockPanel() { Margin = new Thickness(0, 0, 0, 4), LastChildFill = true };
            CheckBox include = new CheckBox() { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(5, 0, 10, 0) };
            // Set before the Checked and Unchecked handlers are attached, so the initial state
            // does not write back into the configuration.
            include.IsChecked = setting != null && (bool)setting.IncludeInOutput;
            // Each box writes only its own setting, captured by name.
            include.Checked += (s, e) => SetIncluded(settingName, true);
            include.Unchecked += (s, e) => SetIncluded(settingName, false);
            DockPanel.SetDock(include, Dock.Left);

            Label label = new Label() { Content = caption, FontSize = 16, Width = 240 };
            DockPanel.SetDock(label, Dock.Left);

            // Read-only and not focusable, so the box acts as a link: the click handlers below
            // open the editor instead of allowing typing.
            TextBox value = new TextBox()
            {
                Text = DisplayValue(settingName, setting),
                FontSize = 16,
                IsReadOnly = true,
                Focusable = false,
                Cursor = Cursors.Hand,
                Background = Brushes.Transparent,
                BorderThickness = new Thickness(0, 0, 0, 1)
            };
            // Preview events fire on press and release even though the box cannot take focus.
            value.PreviewMouseDown += (s, e) => { _mouseDownName = settingName; };
            value.PreviewMouseUp += (s, e) =>
            {
                // Opens the editor only when press and release both land on this setting's box,
                // the same rule the page's links follow.
                if (_mouseDownName == settingName)
                {
                    openEditor();
                }
                _mouseDownName = null;
            };

            row.Children.Add(include);
            row.Children.Add(label);
            row.Children.Add(value);
            stack_SettingRows.Children.Add(row);
        }

        /// <summary>
        /// The text shown for a setting's value. Passwords are not shown.
        /// </summary>
        private static string DisplayValue(string settingName, dynamic setting)
        {
            // A missing setting shows as an empty value rather than failing on the dynamic member
            // reads below.
            if (setting == null)
            {
                return "";
            }
            switch (settingName)
            {
                case "AL11":
                    // The mask is shown whether or not a password is stored.
                    return "********";
                case "ST0":
                    // ST0 and AL5 are stored as numbers and shown as their menu text, the same
                    // text the selectors list.
                    return Config.ConvertSleepValueToContent(Convert.ToInt32(setting.Value));
                case "AL5":
                    return Config.ConvertZoomToContent(Convert.ToInt32(setting.Value));
                case "EIP":
                    // An EthernetIp shows its type, with the address added only for static; any
                    // type other than DHCP is shown as Static.
                    return setting.Type == EthernetIpType.DHCP ? "DHCP" : "Static " + setting.IpAddress;
                case "AL10":
                    // BrowserData holds four flags and no Value, so each flag is spelled out.
                    return "History " + (setting.History ? "on" : "off") + ", cookies " + (setting.Cookies ? "on" : "off") + ", cache " + (setting.Cached ? "on" : "off") + ", form data " + (setting.FormData ? "on" : "off");
                default:
                    return Convert.ToString(setting.Value);
            }
        }

        private void SetIncluded(string settingName, bool include)
        {
            // Ignored while the page is being loaded, so only user clicks change the
            // configuration.
            if (_bypassOnSetMenuCallback)
            {
                return;
            }
            // The setting is read again rather than reused from row building, so the write keeps
            // any edit made since the rows were built.
            dynamic setting = Config.GetConfigValue(_workingConfigName, settingName);
            if (setting != null)
            {
                setting.IncludeInOutput = include;
                Config.SetConfigValue(_workingConfigName, settingName, setting);
                // This rebuilds all setting rows, including the box just clicked; the new box gets
                // its state from the updated setting.
                SettingChanged();
            }
        }

        private string GetGenericValue(string settingName)
        {
            // Returns null when the setting is missing or is not a Generic, as for EIP and AL10,
            // which have their own editors.
            Generic setting = Config.GetConfigValue(_workingConfigName, settingName) as Generic;
            return setting == null ? null : Convert.ToString(setting.Value);
        }

        /// <summary>
        /// Writes an editor's value back into the working configuration, keeping its include flag.
        /// </summary>
        private void SetGenericValue(string settingName, object value)
        {
            Generic setting = Config.GetConfigValue(_workingConfigName, settingName) as Generic;
            // The old object is replaced by a new Generic; the include flag is copied from it, or
            // false when there was none.
            Config.SetConfigValue(_workingConfigName, settingName, new Generic { SettingName = settingName, Value = value, IncludeInOutput = setting != null && setting.IncludeInOutput });
            SettingChanged();
        }

        /// <summary>
        /// Closes the editor, shows the new values, marks the configuration unsaved (a star after
        /// its name) and redraws its barcodes.
        /// </summary>
        private void SettingChanged()
        {
            // The editor that raised the change is closed first, then the rows show the new value.
            CloseEditor();
            BuildSettingRows();
            // Compares with the saved file each time, so undoing an edit removes the star again.
            tbx_ConfigName.Text = CheckIfConfigIsSaved() ? _workingConfigName : _workingConfigName + " *";
            // The barcodes always follow the in-memory configuration, not the file.
            ReloadBarcodes();
        }

        #endregion

        #region Editors

        private void ShowEditor(UserControl editor, bool withChart)
        {
            // The new editor replaces whatever was shown in the editor area.
            content_Editor.Content = editor;
            if (withChart)
            {
                // A fresh chart is made each time; its close event hides only the chart and leaves
                // the editor open.
                ASCIIChart chart = new ASCIIChart();
                chart.OnAsciiChartClosed += CloseChart;
                content_Chart.Content = chart;
                border_Chart.Visibility = Visibility.Visible;
            }
            grid_Editor.Visibility = Visibility.Visible;
        }

        private void CloseChart()
        {
            // Safe to call with no chart shown; CloseEditor relies on this.
            content_Chart.Content = null;
            border_Chart.Visibility = Visibility.Collapsed;
        }

        private void CloseEditor()
        {
            // The chart goes first, so it never stays visible without the editor.
            CloseChart();
            content_Editor.Content = null;
            grid_Editor.Visibility = Visibility.Collapsed;
        }

        private void OpenBarcodePrefix()
        {
            BarcodePrefix editor = new BarcodePrefix();
            // Only the prefix and suffix editors open with the character chart beside them.
            editor.SetValues(GetGenericValue("BP"));
            // Any reported prefix goes straight to SetGenericValue, so a save marks the
            // configuration changed even if the value is the same, until the saved-file check
            // clears the star.
            editor.OnPrefixSettingsChanged += prefix => SetGenericValue("BP", prefix);
            editor.OnPrefixSettingCanceled += CloseEditor;
            ShowEditor(editor, true);
        }

        private void OpenBarcodeSuffix()
        {
            BarcodeSuffix editor = new BarcodeSuffix();
            // Same pattern as the prefix editor, with the chart.
            editor.SetValues(GetGenericValue("BS"));
            editor.OnSuffixSettingsChanged += suffix => SetGenericValue("BS", suffix);
            editor.OnSuffixSettingCanceled += CloseEditor;
            ShowEditor(editor, true);
        }

        private void OpenBarcodeSound()
        {
            BarcodeSound editor = new BarcodeSound();
            // The sound editor reports its value as it stands; Cancel closes without writing.
            editor.SetValues(GetGenericValue("PS"));
            editor.OnSoundSettingsChanged += sound => SetGenericValue("PS", sound);
            editor.OnSoundSettingCanceled += CloseEditor;
            ShowEditor(editor, false);
        }

        private void OpenLEDColor()
        {
            LEDColor editor = new LEDColor();
            // Same pattern, without the chart.
            editor.SetValues(GetGenericValue("LED0"));
            editor.OnLEDColorChanged += color => SetGenericValue("LED0", color);
            editor.OnLEDColorCanceled += CloseEditor;
            ShowEditor(editor, false);
        }

        /// <summary>
        /// PAD0 is stored as a number (-1 by default), so a numeric entry is kept as one.
        /// </summary>
        private void OpenPadZero()
        {
            PadZeroSelector editor = new PadZeroSelector();
            // The stored number arrives here as text through GetGenericValue.
            editor.SetValues(GetGenericValue("PAD0"));
            editor.OnPadZeroChanged += padZero =>
            {
                int number;
                // For example, "3" is stored as the integer 3, while text that does not parse
                // stays a string.
                SetGenericValue("PAD0", int.TryParse(padZero, out number) ? (object)number : padZero);
            };
            editor.OnPadZeroCanceled += CloseEditor;
            ShowEditor(editor, false);
        }

        private void OpenSameSymbolTimeout()
        {
            SameSymbolTimeout editor = new SameSymbolTimeout();
            // The timeout editors all follow the generic pattern: text in, reported value stored
            // as given.
            editor.SetValues(GetGenericValue("SST"));
            editor.OnSameSymbolTimeoutChanged += timeout => SetGenericValue("SST", timeout);
            editor.OnSameSymbolTimeoutCanceled += CloseEditor;
            ShowEditor(editor, false);
        }

        private void OpenDifferentSymbolTimeout()
        {
            DifferentSymbolTimeout editor = new DifferentSymbolTimeout();
            // Same as the same-symbol timeout, under DST.
            editor.SetValues(GetGenericValue("DST"));
            editor.OnDifferentSymbolTimeoutChanged += timeout => SetGenericValue("DST", timeout);
            editor.OnDifferentSymbolTimeoutCanceled += CloseEditor;
            ShowEditor(editor, false);
        }

        private void OpenDebounceTimeout()
        {
            DebounceTimeout editor = new DebounceTimeout();
            // Same pattern, under DBT.
            editor.SetValues(GetGenericValue("DBT"));
            editor.OnDebounceTimeoutChanged += timeout => SetGenericValue("DBT", timeout);
            editor.OnDebounceTimeoutCanceled += CloseEditor;
            ShowEditor(editor, false);
        }

        /// <summary>
        /// The selectors report on OK and on Cancel alike, Cancel with the value they were opened
        /// with, so only a different value changes the configuration.
        /// </summary>
        private void OpenIllumination()
        {
            // Kept as text; SelectorClosed compares the reported value with it, so a match needs
            // the same type as well as the same value.
            string current = GetGenericValue("IL");
            // The selector starts on the current value and reports on OK or Cancel through
            // OnValueSelected.
            IlluminationSelector editor = new IlluminationSelector("Illumination", _illuminationValues, current);
            editor.OnValueSelected += value => SelectorClosed("IL", current, value);
            ShowEditor(editor, false);
        }

        private void OpenPresentation()
        {
            // Same as illumination, for KPM.
            string current = GetGenericValue("KPM");
            PresentationSelector editor = new PresentationSelector("Presentation Mode", _presentationValues, current);
            editor.OnValueSelected += value => SelectorClosed("KPM", current, value);
            ShowEditor(editor, false);
        }

        private void OpenSleep()
        {
            // Convert.ToInt32 of a null string is 0, so a missing ST0 opens on the entry for 0.
            int current = Convert.ToInt32(GetGenericValue("ST0"));
            ListSelector editor = new ListSelector("Sleep", _sleepValues, Config.ConvertSleepValueToContent(current));
            // Here current is an int, so the reported value counts as unchanged only if it is an
            // equal int.
            editor.OnValueSelected += value => SelectorClosed("ST0", current, value);
            ShowEditor(editor, false);
        }

        private void OpenInitialZoom()
        {
            // Read as a number, like ST0, then shown as its menu text.
            int current = Convert.ToInt32(GetGenericValue("AL5"));
            InitialZoomSelector editor = new InitialZoomSelector("AppLync Initial Zoom", _zoomValues, Config.ConvertZoomToContent(current));
            // Also passes the number itself, which the text alone would not give for a zoom not in
            // the list.
            editor.SetSelected(current);
            editor.OnValueSelected += value => SelectorClosed("AL5", current, value);
            ShowEditor(editor, false);
        }

        private void SelectorClosed(string settingName, object current, object value)
        {
            // Null or the opening value closes the editor without writing, so the configuration is
            // not marked changed.
            if (value == null || value.Equals(current))
            {
                CloseEditor();
            }
            else
            {
                SetGenericValue(settingName, value);
            }
        }

        private void OpenEthernetIp()
        {
            // A missing or differently typed EIP setting opens the editor on a new default
            // EthernetIp.
            DataObjects.EthernetIp current = Config.GetConfigValue(_workingConfigName, "EIP") as DataObjects.EthernetIp ?? new DataObjects.EthernetIp();
            EthernetIp editor = new EthernetIp();
            // The type goes to the editor as text and comes back as text, to be parsed below.
            editor.SetValues(current.Type.ToString(), current.IpAddress, current.SubNet, current.Gateway, current.DNS1, current.DNS2);
            editor.OnEthernetSettingsChanged += (type, ipAddress, subNet, gateway, dns1, dns2) =>
            {
                EthernetIpType ipType;
                Config.SetConfigValue(_workingConfigName, "EIP", new DataObjects.EthernetIp
                {
                    Type = Enum.TryParse(type, out ipType) ? ipType : EthernetIpType.DHCP,
                    IpAddress = ipAddress,
                    SubNet = subNet,
                    Gateway = gateway,
                    DNS1 = dns1,
                    DNS2 = dns2,
                    IncludeInOutput = current.IncludeInOutput
                });
                // Called directly, since this setting is not a Generic and does not pass through
                // SetGenericValue.
                SettingChanged();
            };
            editor.OnEthernetSettingCanceled += CloseEditor;
            ShowEditor(editor, false);
        }

        private void OpenAppLyncHomePage()
        {
            AppLyncHomePage editor = new AppLyncHomePage();
            // Generic pattern; the home page is stored as entered.
            editor.SetValues(GetGenericValue("AL0"));
            editor.OnAppLyncHomePageChanged += url => SetGenericValue("AL0", url);
            editor.OnAppLyncHomePageCanceled += CloseEditor;
            ShowEditor(editor, false);
        }

        /// <summary>
        /// The password is stored encrypted, as the library stores it.
        /// </summary>
        private void OpenAppLyncPassword()
        {
            // The stored value is the encrypted text; an empty or missing one opens an empty
            // editor without calling Decrypt.
            string stored = GetGenericValue("AL11");
            AppLyncPassword editor = new AppLyncPassword();
            editor.SetValues(string.IsNullOrEmpty(stored) ? "" : AESCrypt.Decrypt(stored));
            // The entry is encrypted before it goes into the configuration, so only encrypted text
            // is ever stored under AL11.
            editor.OnAppLyncPasswordSettingsChanged += password => SetGenericValue("AL11", AESCrypt.Encrypt(password));
            editor.OnAppLyncPasswordSettingCanceled += CloseEditor;
            ShowEditor(editor, false);
        }

        private void OpenDefaultHomeApp()
        {
            DefaultHomeApp editor = new DefaultHomeApp();
            // The stored HA0 name is handed to the editor as text; AppName holds the names it can
            // be.
            editor.SetValues(GetGenericValue("HA0"));
            editor.OnHomeAppSettingsChanged += appName => SetGenericValue("HA0", appName);
            editor.OnHomeAppSettingCanceled += CloseEditor;
            ShowEditor(editor, false);
        }

        private void OpenDefaultBrowserApp()
        {
            DefaultBrowserApp editor = new DefaultBrowserApp();
            // Same pattern, under BA0.
            editor.SetValues(GetGenericValue("BA0"));
            editor.OnBrowserAppSettingsChanged += appName => SetGenericValue("BA0", appName);
            editor.OnBrowserAppSettingCanceled += CloseEditor;
            ShowEditor(editor, false);
        }

        private void OpenClearBrowserData()
        {
            // A missing setting opens on a new BrowserData named AL10, so the editor always gets
            // four flags.
            BrowserData current = Config.GetConfigValue(_workingConfigName, "AL10") as BrowserData ?? new BrowserData { SettingName = "AL10" };
            ClearBrowserData editor = new ClearBrowserData();
            editor.SetValues(current.History, current.Cookies, current.Cached, current.FormData);
            editor.OnClearBrowserDataChanged += (history, cookies, cached, form) =>
            {
                // The whole object is replaced, keeping the include flag read when the editor
                // opened.
                Config.SetConfigValue(_workingConfigName, "AL10", new BrowserData { SettingName = "AL10", History = history, Cookies = cookies, Cached = cached, FormData = form, IncludeInOutput = current.IncludeInOutput });
                SettingChanged();
            };
            editor.OnClearBrowserDataCanceled += CloseEditor;
            ShowEditor(editor, false);
        }

        #endregion

        #region List Rows

        /// <summary>
        /// One row per entry of each list; its box sets the entry's IncludeInOutput. The lists have
        /// no editors, so the rows' edit links do nothing.
        /// </summary>
        private void BuildListRows()
        {
            // This must not be null: the list reads below assume a configuration named
            // _workingConfigName exists.
            NamedConfiguration config = WorkingConfig();
            // Rows whose names were already unregistered by MainWindow are no longer tracked, so
            // the panels are emptied here as well.
            foreach (Panel panel in new Panel[] { stack_Networks, stack_AL3, stack_ADFRules, stack_LaunchApps, stack_ClearAppsData, stack_ClearAppsCache, stack_FD1 })
            {
                panel.Children.Clear();
            }

            // A null list is shown as no rows.
            foreach (WIFI network in config.Networks ?? new List<WIFI>())
            {
                NetworkListItem row = new NetworkListItem(network);
                // The foreach variable is fresh for each pass, so every row's handler changes its
                // own entry; the argument the row passes is not used.
                row.OnNetworkChecked += check => SetEntryIncluded("Networks", config.Networks, () => network.IncludeInOutput = true);
                row.OnNetworkUnchecked += check => SetEntryIncluded("Networks", config.Networks, () => network.IncludeInOutput = false);
                // The row kind ("network") is the name prefix, while "Networks" above is the
                // configuration key the list is written back under.
                AddListRow("network", row, stack_Networks);
            }
            foreach (AL3 url in config.AL3 ?? new List<AL3>())
            {
                AL3ListItem row = new AL3ListItem(url);
                row.OnAL3Checked += check => SetEntryIncluded("AL3", config.AL3, () => url.IncludeInOutput = true);
                row.OnAL3Unchecked += check => SetEntryIncluded("AL3", config.AL3, () => url.IncludeInOutput = false);
                // AL3 entries are the URL rows, named under "url".
                AddListRow("url", row, stack_AL3);
            }
            foreach (Generic rule in config.ADFRules ?? new List<Generic>())
            {
                ADFRuleListItem row = new ADFRuleListItem(rule);
                row.OnADFRuleChecked += check => SetEntryIncluded("ADFRules", config.ADFRules, () => rule.IncludeInOutput = true);
                row.OnADFRuleUnchecked += check => SetEntryIncluded("ADFRules", config.ADFRules, () => rule.IncludeInOutput = false);
                // The three Generic rule lists below follow the same pattern with their own keys.
                AddListRow("adfrule", row, stack_ADFRules);
            }
            foreach (Generic rule in config.LaunchApps ?? new List<Generic>())
            {
                LaunchAppsListItem row = new LaunchAppsListItem(rule);
                row.OnLaunchAppsChecked += check => SetEntryIncluded("LaunchApps", config.LaunchApps, () => rule.IncludeInOutput = true);
                row.OnLaunchAppsUnchecked += check => SetEntryIncluded("LaunchApps", config.LaunchApps, () => rule.IncludeInOutput = false);
                AddListRow("launchapp", row, stack_LaunchApps);
            }
            foreach (Generic rule in config.ClearAppsData ?? new List<Generic>())
            {
                ClearAppsDataListItem row = new ClearAppsDataListItem(rule);
                row.OnClearAppsDataChecked += check => SetEntryIncluded("ClearAppsData", config.ClearAppsData, () => rule.IncludeInOutput = true);
                row.OnClearAppsDataUnchecked += check => SetEntryIncluded("ClearAppsData", config.ClearAppsData, () => rule.IncludeInOutput = false);
                AddListRow("clearappdata", row, stack_ClearAppsData);
            }
            foreach (Generic rule in config.ClearAppsCache ?? new List<Generic>())
            {
                ClearAppsCacheListItem row = new ClearAppsCacheListItem(rule);
                row.OnClearAppsCacheChecked += check => SetEntryIncluded("ClearAppsCache", config.ClearAppsCache, () => rule.IncludeInOutput = true);
                row.OnClearAppsCacheUnchecked += check => SetEntryIncluded("ClearAppsCache", config.ClearAppsCache, () => rule.IncludeInOutput = false);
                AddListRow("clearappcache", row, stack_ClearAppsCache);
            }
            foreach (DeleteFile file in config.FD1 ?? new List<DeleteFile>())
            {
                FD1ListItem row = new FD1ListItem(file);
                row.OnFD1Checked += check => SetEntryIncluded("FD1", config.FD1, () => file.IncludeInOutput = true);
                row.OnFD1Unchecked += check => SetEntryIncluded("FD1", config.FD1, () => file.IncludeInOutput = false);
                // FD1 holds the files to delete on the device, shown under the "fd1" kind.
                AddListRow("fd1", row, stack_FD1);
            }
        }

        private void SetEntryIncluded(string listName, object list, Action setEntry)
        {
            // Ignored while loading, as SetIncluded is.
            if (_bypassOnSetMenuCallback)
            {
                return;
            }
            // The entry is changed in place inside the list, and the whole list is then written
            // back under its key.
            setEntry();
            Config.SetConfigValue(_workingConfigName, listName, list);
            // List rows are not rebuilt here, only setting rows, so their registered names stay as
            // they are.
            SettingChanged();
        }

        /// <summary>
        /// Rows are named kind_simplifiedName_index and registered in this page's name scope, which
        /// the Unregister methods undo.
        /// </summary>
        private void AddListRow(string kind, FrameworkElement row, Panel panel)
        {
            // For example kind "network" and simplified name "Shop" give the key "network_Shop";
            // the third row under it is named "network_Shop_2".
            string key = kind + "_" + _simplifiedName;
            List<FrameworkElement> rows;
            // The first row of a kind creates its list, so the numbering starts at 0 for each key.
            if (!_registeredRows.TryGetValue(key, out rows))
            {
                rows = new List<FrameworkElement>();
                _registeredRows.Add(key, rows);
            }
            row.Name = key + "_" + rows.Count;
            // A name already in the scope makes RegisterName throw, so the old rows of a key must
            // be unregistered, which also drops the key, before it is filled again.
            RegisterName(row.Name, row);
            rows.Add(row);
            panel.Children.Add(row);
        }

        private void UnregisterRows(string kind, string simplifiedName, bool removeRows)
        {
            // Builds the same key as AddListRow.
            string key = kind + "_" + simplifiedName;
            List<FrameworkElement> rows;
            if (_registeredRows.TryGetValue(key, out rows))
            {
                foreach (FrameworkElement row in rows)
                {
                    // Skips names no longer in the scope, so a name removed earlier is not
                    // unregistered a second time.
                    if (FindName(row.Name) != null)
                    {
                        UnregisterName(row.Name);
                    }
                    // With removeRows false the rows stay in their panel, unnamed and untracked.
                    if (removeRows)
                    {
                        (row.Parent as Panel)?.Children.Remove(row);
                    }
                }
                // The key is dropped in both cases, so the next AddListRow for it numbers from 0
                // again.
                _registeredRows.Remove(key);
            }
        }

        private void UnregisterAllRows(string simplifiedName)
        {
            // Covers every kind this page can register, plus "device", so every list of the
            // configuration is cleared in one call.
            foreach (string kind in new string[] { "network", "device", "url", "adfrule", "launchapp", "clearappdata", "clearappcache", "fd1" })
            {
                UnregisterRows(kind, simplifiedName, true);
            }
        }

        #endregion

        #region Barcodes

        private void AddBarcodes(string title, List<string> contents, BarcodeFormat format)
        {
            // Every section gets its title, even if all its contents are empty.
            stack_Barcodes.Children.Add(new Label() { Content = title, FontSize = 16, FontWeight = FontWeights.Bold, Margin = new Thickness(0, 12, 0, 4) });
            foreach (string content in contents)
            {
                // An empty payload gets a message instead of an image, and the next content is
                // still drawn.
                if (string.IsNullOrEmpty(content))
                {
                    stack_Barcodes.Children.Add(new Label() { Content = "Nothing is marked for output.", FontSize = 14 });
                    continue;
                }
                try
                {
                    // QR codes are drawn square at 360 pixels with a one-module margin;
                    // one-dimensional codes take a width computed from the content, 80 pixels
                    // high.
                    ZXing.Presentation.BarcodeWriter writer = new ZXing.Presentation.BarcodeWriter()
                    {
                        Format = format,
                        Options = format == BarcodeFormat.QR_CODE
                            ? new EncodingOptions() { Width = 360, Height = 360, Margin = 1 }
                            : new EncodingOptions() { Width = BarcodeHelper.GetBarcodeWidth(content), Height = 80, Margin = 10 }
                    };
                    // Encoding happens here; a payload that does not fit the format throws into
                    // the catch below.
                    WriteableBitmap bitmap = writer.Write(content);
                    if (format == BarcodeFormat.QR_CODE)
                    {
                        // QR images may scale down to fit, but never beyond 388 pixels wide.
                        stack_Barcodes.Children.Add(new Image() { Source = bitmap, Stretch = Stretch.Uniform, MaxWidth = 388, Margin = new Thickness(0, 0, 0, 8), ToolTip = content });
                    }
                    else
                    {
                        // One-dimensional codes keep their drawn width, so the bars stay wide enough to
                        // scan from the screen; a code wider than the page scrolls sideways.
                        Image image = new Image() { Source = bitmap, Stretch = Stretch.None, HorizontalAlignment = HorizontalAlignment.Left, ToolTip = content };
                        stack_Barcodes.Children.Add(new ScrollViewer() { Content = image, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, VerticalScrollBarVisibility = ScrollBarVisibility.Disabled, Margin = new Thickness(0, 0, 0, 8) });
                    }
                }
                catch (Exception ex)
                {
                    // A payload too long for the barcode type is reported in place of the code.
                    stack_Barcodes.Children.Add(new TextBox() { Text = ex.Message, TextWrapping = TextWrapping.Wrap, IsReadOnly = true, BorderThickness = new Thickness(0) });
                }
            }
        }

        #endregion

        #region Mouse Events

        private void grid_Save_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Stores the grid's name so the mouse-up can check the release landed on the same
            // control.
            _mouseDownName = (sender as Grid).Name;
        }

        private void grid_Save_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Saves only for a full click on the save area; the name is cleared in every case.
            if (_mouseDownName == (sender as Grid).Name)
            {
                SaveCurrentConfig();
            }
            _mouseDownName = null;
        }

        private void tbx_Delete_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Same press tracking as the save area.
            _mouseDownName = (sender as TextBox).Name;
        }

        /// <summary>
        /// Deletes the configuration after asking, then tells MainWindow, which removes it from the
        /// menu and hides this page.
        /// </summary>
        private void tbx_Delete_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Needs a full click and a configuration on the page.
            if (_mouseDownName == (sender as TextBox).Name && _workingConfigName != "")
            {
                // Cleared before the dialog, so the release that closes the dialog cannot count as
                // a second click.
                _mouseDownName = null;
                // Copied because _workingConfigName is cleared below, and the event still needs
                // the name.
                string configName = _workingConfigName;
                // ShowDialog gives true only for Yes; No closes without touching anything.
                if (new MyMessageBox("Delete?", "Are you sure you want to delete the configuration " + configName + "?", ButtonOptions.YesNo, System.Drawing.SystemIcons.Information).ShowDialog().Value)
                {
                    // The rows are unregistered and removed before the delete is tried.
                    UnregisterAllRows(_simplifiedName);
                    if (Config.DeleteNamedConfiguration(configName))
                    {
                        // Clearing the working name makes WorkingConfig and CheckIfConfigIsSaved
                        // treat the page as empty.
                        _workingConfigName = "";
                        stack_SettingRows.Children.Clear();
                        stack_Barcodes.Children.Clear();
                        // Raised last, after this page has emptied its settings and barcodes.
                        OnConfigurationDeleted?.Invoke(configName);
                    }
                    else
                    {
                        new MyMessageBox("Delete", "The configuration " + configName + " could not be deleted.", ButtonOptions.Ok, System.Drawing.SystemIcons.Error).ShowDialog();
                    }
                }
            }
            _mouseDownName = null;
        }

        private void tbx_StartServer_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Same press tracking as the other links.
            _mouseDownName = (sender as TextBox).Name;
        }

        private void tbx_StartServer_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The start request is raised only while the server is shown as stopped; the page
            // waits for SetServerStatus to change the status text.
            if (_mouseDownName == (sender as TextBox).Name && !_serverRunning)
            {
                OnServerStartProgrammatic?.Invoke();
            }
            _mouseDownName = null;
        }

        #endregion
    }
}
