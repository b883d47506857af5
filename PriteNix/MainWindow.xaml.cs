/*
 * Runs the main WPF window of the tool: it loads the saved server settings on a thread-pool thread
 * and then lists every named configuration as a clickable text box in a side menu. A single
 * Configuration control and a single Server control sit on canvas_Main and are faded in or
 * collapsed as the user picks menu entries, with save prompts when leaving a page that has unsaved
 * edits. Overlay dialogs create, duplicate and rename configurations, and context menus delete
 * them or make them the default. A grid button starts or stops the server and keeps its look, the
 * status LED and the Server page's editable fields in step with the real running state. Most click
 * handlers share _mouseDownName, so an action only fires when the press and the release land on
 * the same element.
 */
using SellaVio;
using static SellaVio.DataObjects;
using PriteNix.App_Code;
using PriteNix;
using PriteNix.Layouts;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using Config = SellaVio.Config;

namespace PriteNix
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Static handle to the window, assigned in the constructor right after
        /// InitializeComponent, so code holding no instance reference can still reach the most
        /// recently constructed window.
        /// </summary>
        public static MainWindow _this;
        /// <summary>
        /// Current left edge of the window, refreshed on load, move, resize and state change; it is
        /// set to 0 while the window is maximized.
        /// </summary>
        public double _mainWindowLeft;
        /// <summary>
        /// Current top edge, kept alongside _mainWindowLeft by the same four window events and also
        /// 0 while maximized.
        /// </summary>
        public double _mainWindowTop;
        /// <summary>
        /// Shared press/release token for almost every click handler here: mouse-down stores the
        /// pressed element's Name, and mouse-up acts only if the released element has the same
        /// Name, then clears it to null. Because one field serves all elements, a press on one
        /// element and a release on another does nothing. Some code also writes a name into it
        /// directly (for example "grid_Server" or a "tbx1_" name) before calling an up handler.
        /// </summary>
        private string _mouseDownName;
        /// <summary>
        /// Element Name of the selected menu entry, either "tbx_Server" or "tbx1_" plus an encoded
        /// configuration name; it is null until the first selection. It is not a configuration
        /// name, so handlers look the element up with FindName and read its Text to get one.
        /// </summary>
        private string _selectedSettings;
        /// <summary>
        /// Loading overlay shown during start-up; Sb_Completed sets it to null after its fade-out,
        /// which turns later HideLoading calls into no-ops.
        /// </summary>
        private Loading _loading;
        /// <summary>
        /// The one Configuration control reused for every named configuration; selecting another
        /// configuration reloads its contents through LoadNamedConfiguration instead of creating a
        /// new control.
        /// </summary>
        private Configuration _config;
        private Server _server;
        /// <summary>
        /// Cached result of _server.IsServerRunning(), read back after every enable or disable
        /// attempt rather than assumed from the request.
        /// </summary>
        private bool _serverEnabled;
        /// <summary>
        /// Name of the configuration being copied, set by the Duplicate context-menu handler before
        /// the dialog opens and read by ShowDuplicateConfig and the duplicate button.
        /// </summary>
        public static string duplicateConfigName;
        /// <summary>
        /// Name of the configuration being renamed, set by the Rename context-menu handler and read
        /// by ShowRenameConfig, GetConfigDataFromFile and the rename button.
        /// </summary>
        public static string renamedConfig;
        public static string staticConfigName;
        /// <summary>
        /// Selects which scroll overflow indicator, top, bottom or both, ShowEdge and HideEdge
        /// animate.
        /// </summary>
        private enum ScrollEdge { Top, Bottom, Both }

        public MainWindow()
        {
            // Builds the XAML element tree, so named elements such as grid_Main exist before the
            // lines below use them.
            InitializeComponent();
            _this = this;
            // Logs exceptions that reach the AppDomain unhandled from any thread; this handler
            // only records them and does not keep the process alive.
            AppDomain.CurrentDomain.UnhandledException += AppExceptionHandler;
            _loading = new Loading();
            // The loading overlay is added before Setup is queued, so it covers the window for the
            // whole of start-up.
            grid_Main.Children.Add(_loading);
            // Setup runs on a thread-pool thread so file loading does not block the UI thread;
            // because of this, every UI-touching method Setup calls either marshals itself through
            // the Dispatcher or is wrapped in Dispatcher.Invoke.
            ThreadPool.QueueUserWorkItem(x => { Setup(); });
        }

        /// <summary>
        /// Closes the window from any thread: when called off the UI thread it re-invokes itself
        /// through the Dispatcher, since Window.Close must run on the window's own thread.
        /// </summary>
        private void CloseApplication()
        {
            if (!this.Dispatcher.CheckAccess())
            {
                // Dispatcher.Invoke is synchronous, so the calling worker thread waits here until
                // the window has closed.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    CloseApplication();
                }));
            }
            else
            {
                this.Close();
            }
        }

        private void AppExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            //Log the exception
            Config.LogException((Exception)e.ExceptionObject);
        }

        /// <summary>
        /// Start-up sequence on the worker thread: load settings, build the menu, build the page
        /// controls, fade the loader, then show the registration prompt and the IP check.
        /// Config.Load must succeed first, because PopulateExistingConfigs reads
        /// Config.namedConfigs and SetupUiElements reads the version and server settings.
        /// </summary>
        private void Setup()
        {
            //Establish a connection to the server configuration file
            if (!Config.Load(PriteNix.App_Code.Config.version))
            {
                //We couldn't locate and load the server configuration.  Inform the user and then close the app.
                // The window is made on the UI thread, since this code runs on a thread-pool thread.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    // The error dialog is modal and shown through a synchronous Invoke, so
                    // CloseApplication below runs only after the user dismisses it.
                    new MyMessageBox("Configuration Error", "The server configuration failed to load. The application will now close.", ButtonOptions.Ok, System.Drawing.SystemIcons.Error).ShowDialog();
                }));
                CloseApplication();
                // Returning here keeps the menu and page controls from being built on top of
                // settings that failed to load.
                return;
            }

            // Fills stack_InnerMenu with one entry per saved configuration before the page
            // controls are created; both calls marshal themselves to the UI thread.
            PopulateExistingConfigs();
            SetupUiElements();

            //Forces the user to wait to be shown the product registration window again.
            System.Threading.Thread.Sleep(1000);
            // Starts a 0.25 second fade of the loading overlay; the overlay is removed only when
            // that animation completes.
            HideLoading();

            // Each Invoke blocks until its dialog closes, so the IP address warning is shown only
            // after the registration prompt has been answered.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                ProductRegistration();
            }));

            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                IpAddressPrompt();
            }));
        }

        /// <summary>
        /// Warns when the server settings name an IP address that GetAvailable(true) does not list.
        /// An empty or null saved address, or missing server settings, produces no message. It
        /// shows a modal dialog, so it must run on the UI thread, which Setup arranges.
        /// </summary>
        private void IpAddressPrompt()
        {
            //Check if the saved ip address is within the available ip addresses
            if (Config.serverConfig != null)
            {
                string chosenIpAddress = Config.serverConfig.ServerIpAddress;

                List<string> lstAvailableIpAddresses = Config.GetAvailable(true);

                // Both conditions must hold: a saved address exists and it is absent from the
                // available list, compared as exact strings.
                if (!string.IsNullOrEmpty(chosenIpAddress) && !lstAvailableIpAddresses.Contains(chosenIpAddress))
                {
                    new MyMessageBox("Ip Address Changed", "The ip address in the server configuration is not listed as an available ip address for this PC. For the server to work properly, go to server settings and select a valid ip address.", ButtonOptions.Ok, System.Drawing.SystemIcons.Information).ShowDialog();
                }
            }
        }

        /// <summary>
        /// Gives a prompt to the user to go to the product registration website or not, and not able to see this message again
        /// </summary>
        private void ProductRegistration()
        {
            //Check to see if the "DoNotAskAgain" property is set
            if (Config.registrationConfig != null)
            {
                // The prompt appears on every start until DoNotAskAgain becomes true; answering No
                // saves nothing, so the question returns next launch.
                if (!Config.registrationConfig.DoNotAskAgain)
                {
                    //Do the dialog box
                    ProductRegistrationDialog prodReg = new ProductRegistrationDialog("Product Registration", "Would you like to register your Contoso device?\n\nThis is necessary for future software\nupdates and device support.", ProductRegistrationDialog.ButtonOptions.YesNo);
                    // ShowDialog returns a nullable bool, and .Value treats true as the Yes
                    // answer.
                    if (prodReg.ShowDialog().Value)
                    {
                        //Open the product registration webpage
                        try
                        {
                            //Open the webpage
                            System.Diagnostics.Process.Start(Config.regURL);

                            //Save the registration information in the event that the user doesn't restart the program..
                            Config.UpdateDoNotAskAgain();

                        }
                        catch
                        {
                            //The webpage wouldn't open
                            new MyMessageBox("Registration Error!", "Could not open product registration website.", ButtonOptions.Ok, System.Drawing.SystemIcons.Error).ShowDialog();
                        }

                    }
                }

            }
        }

        /// <summary>
        /// Adds one menu entry for a configuration created at run time by the create, duplicate or
        /// rename dialogs. It builds exactly the same text box and context menu as the loop in
        /// PopulateExistingConfigs, so a change to one must be made to the other or entries will
        /// behave differently depending on when they were added.
        /// </summary>
        private void AddToMenuConfigs(NamedConfiguration config)
        {
            // The displayed text uses the raw configuration name, while the element name uses the
            // encoded form computed on the next line.
            string configName = config.ConfigurationName;
            // Encodes the name into characters usable in an element name; for example "Lab Test-2"
            // becomes "Lab_34_Test_13_2", giving the element name "tbx1_Lab_34_Test_13_2".
            string simplifiedName = RemoveSpecialChars(config.ConfigurationName);
            if (config.IsDefault)
            {
                // The "[Default]" suffix exists only in the displayed text; handlers throughout
                // this class strip it back off to recover the real configuration name, so the
                // exact suffix text is something they all rely on.
                configName = configName + "[Default]";
            }

            //Add new setting menu item
            TextBox mi1 = new TextBox()
            {
                Name = "tbx1_" + simplifiedName,
                TextWrapping = TextWrapping.Wrap,
                Text = configName,
                Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0)),
                BorderBrush = null,
                SelectionBrush = null,
                Foreground = new SolidColorBrush(Colors.White),
                VerticalAlignment = System.Windows.VerticalAlignment.Top,
                FontFamily = new FontFamily("/PriteNix;component/resources/#Encode Sans"),
                IsReadOnly = true,
                FontSize = 14,
                BorderThickness = new Thickness(0),
                SelectionOpacity = 0,
                AllowDrop = false,
                IsHitTestVisible = true,
                MinHeight = 35,
                VerticalContentAlignment = System.Windows.VerticalAlignment.Center,
                VerticalScrollBarVisibility = ScrollBarVisibility.Disabled,
                Cursor = Cursors.Hand,
                Padding = new Thickness(35, 0, 0, 0)
            };
            // Hover, left-click and right-click handlers are attached here; UnregisterConfigNames
            // detaches these same six handlers when the entry is removed.
            mi1.MouseEnter += tbx_Menu_MouseEnter;
            mi1.MouseLeave += tbx_Menu_MouseLeave;
            mi1.PreviewMouseLeftButtonDown += grid_Menu_Option_MouseDown;
            mi1.PreviewMouseLeftButtonUp += grid_Menu_Option_MouseUp;
            mi1.PreviewMouseRightButtonDown += MenuItem_PreviewMouseRightButtonDown;
            mi1.PreviewMouseRightButtonUp += MenuItem_PreviewMouseRightButtonUp;
            // Registering the name lets FindName("tbx1_" + encoded name) locate this entry later;
            // WPF throws if the same name is already registered in this scope, so an old entry
            // with the same encoded name must be unregistered first.
            RegisterName(mi1.Name, mi1);


            //Get the actual name of the configuration (without [Default])
            string configurationName = mi1.Text;
            // For a default configuration the text ends with "[Default]"; removing it gives the
            // plain name used in the context-menu headers.
            if (mi1.Text.EndsWith("[Default]"))
            {
                configurationName = configurationName.Replace("[Default]", "");
            }

            //Add Context menu to it
            MenuItem mi2 = new MenuItem() { Name = mi1.Name, Header = "Duplicate " + configurationName };
            mi2.Click += Menuitem_Duplicate_Click;
            MenuItem mi3 = new MenuItem() { Name = mi1.Name, Header = "Rename " + configurationName };
            mi3.Click += Menuitem_Rename_Click;
            MenuItem mi4 = new MenuItem() { Name = mi1.Name, Header = "Delete " + configurationName };
            mi4.Click += Menuitem_Delete_Click;
            MenuItem mi5 = new MenuItem() { Name = mi1.Name, Header = "Make Default: " + configurationName };
            mi5.Click += Menuitem_MakeDefault_Click;
            ContextMenu cm = new ContextMenu();
            cm.Items.Add(mi2);
            cm.Items.Add(mi3);
            cm.Items.Add(mi4);
            cm.Items.Add(mi5);
            // The context menu is attached to the entry, and MenuItem_PreviewMouseRightButtonUp
            // opens it explicitly when the right-button press and release both land on this entry.
            mi1.ContextMenu = cm;

            //Add to menu
            stack_InnerMenu.Children.Add(mi1);
        }

        /// <summary>
        /// Creates the Configuration and Server page controls on canvas_Main, records the canvas
        /// size, and sets the server button, LED, label and Server field locks to match whether the
        /// server is already running. It re-invokes itself on the UI thread when called from the
        /// start-up worker.
        /// </summary>
        private void SetupUiElements()
        {
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    SetupUiElements();
                }));
            }
            else
            {
                //Setup Configuration UserControl
                _config = new Configuration();
                // The configuration page starts transparent and Hidden; ShowSettings makes it
                // Visible and fades its opacity from 0 to 1 when a configuration is first
                // selected.
                _config.Opacity = 0;
                _config.Visibility = Visibility.Hidden;
                // Sized from the canvas because a Canvas does not stretch its children;
                // SetUserControlSize repeats this whenever the window is loaded, resized or
                // changes state.
                _config.Height = canvas_Main.ActualHeight;
                _config.Width = canvas_Main.ActualWidth;
                // The control can delete a configuration or ask to start the server itself; these
                // handlers keep the menu and the server button in step when it does.
                _config.OnConfigurationDeleted += _config_OnConfigurationDeleted;
                _config.OnServerStartProgrammatic += _config_OnServerStartProgrammatic;
                canvas_Main.Children.Add(_config);

                //Setup Server UserControl
                _server = new Server();
                // The server page keeps its default visibility but is transparent and ignores
                // mouse input until ShowSettings makes it hit-testable and fades it in.
                _server.IsHitTestVisible = false;
                _server.Opacity = 0;
                _server.Height = canvas_Main.ActualHeight;
                _server.Width = canvas_Main.ActualWidth;
                canvas_Main.Children.Add(_server);

                //Setup saved window details
                PriteNix.App_Code.Config.mainCanvasHeight = canvas_Main.ActualHeight;
                PriteNix.App_Code.Config.mainCanvasWidth = canvas_Main.ActualWidth;

                // The server may already be running at start-up, so the real state is read instead
                // of assuming it is stopped.
                _serverEnabled = _server.IsServerRunning();
                if (_config != null)
                {
                    _config.SetServerStatus(_serverEnabled);
                }
                BitmapImage imgServerStatus = null;
                if (_serverEnabled)
                {
                    // While the server runs, its IP, port and certificate path fields are locked
                    // and setSaveButton is called with true; the stopped branch below reverses all
                    // four calls.
                    _server.setIpReadOnly(true);
                    _server.setPortReadOnly(true);
                    _server.setPathReadOnly(true);
                    _server.setSaveButton(true);
                    imgServerStatus = new BitmapImage(new Uri("/PriteNix;component/Resources/sim_led_on.png", UriKind.Relative));
                    lbl_ServerStatus.Content = "Server Enabled";

                    // The second argument true selects the released look of the button; the
                    // pressed look uses false.
                    SetServerButtonUI(true, true);
                } else
                {

                    imgServerStatus = new BitmapImage(new Uri("/PriteNix;component/Resources/sim_led_off.png", UriKind.Relative));
                    lbl_ServerStatus.Content = "Server Disabled";
                    _server.setIpReadOnly(false);
                    _server.setPortReadOnly(false);
                    _server.setPathReadOnly(false);
                    _server.setSaveButton(false);
                    SetServerButtonUI(false, true);
                }
                img_ServerStatus.Source = imgServerStatus;

                int length = PriteNix.App_Code.Config.version.LastIndexOf(".");
                lbl_Version.Content = PriteNix.App_Code.Config.version.Substring(0, length);

            }
        }

        /// <summary>
        /// Builds the side menu from Config.namedConfigs at start-up, in list order, marshalling
        /// itself to the UI thread first because Setup calls it from a worker thread.
        /// </summary>
        private void PopulateExistingConfigs()
        {
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    PopulateExistingConfigs();
                }));
            }
            else
            {
                //Add all the saved configurations
                foreach (NamedConfiguration config in Config.namedConfigs)
                {
                    // The loop body is the same entry construction as AddToMenuConfigs; see that
                    // method for how the displayed text, element name and context menu relate.
                    string configName = config.ConfigurationName;
                    string simplifiedName = RemoveSpecialChars(config.ConfigurationName);
                    if (config.IsDefault)
                    {
                        configName = configName + "[Default]";
                    }

                    //Add new setting menu item
                    TextBox mi1 = new TextBox()
                    {
                        Name = "tbx1_" + simplifiedName,
                        TextWrapping = TextWrapping.Wrap,
                        Text = configName,
                        Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0)),
                        BorderBrush = null,
                        SelectionBrush = null,
                        Foreground = new SolidColorBrush(Colors.White),
                        VerticalAlignment = System.Windows.VerticalAlignment.Top,                                  
                        FontFamily = new FontFamily("/PriteNix;component/resources/#Encode Sans"),
                        IsReadOnly = true,
                        FontSize = 14,
                        BorderThickness = new Thickness(0),
                        SelectionOpacity = 0,
                        AllowDrop = false,
                        IsHitTestVisible = true,
                        MinHeight = 35,
                        VerticalContentAlignment = System.Windows.VerticalAlignment.Center,
                        VerticalScrollBarVisibility = ScrollBarVisibility.Disabled,
                        Cursor = Cursors.Hand,
                        Padding = new Thickness(35, 0, 0, 0)
                    };
                    // The same six handlers as in AddToMenuConfigs; UnregisterConfigNames detaches
                    // them when the entry is deleted.
                    mi1.MouseEnter += tbx_Menu_MouseEnter;
                    mi1.MouseLeave += tbx_Menu_MouseLeave;
                    mi1.PreviewMouseLeftButtonDown += grid_Menu_Option_MouseDown;
                    mi1.PreviewMouseLeftButtonUp += grid_Menu_Option_MouseUp;
                    mi1.PreviewMouseRightButtonDown += MenuItem_PreviewMouseRightButtonDown;
                    mi1.PreviewMouseRightButtonUp += MenuItem_PreviewMouseRightButtonUp;
                    // Every saved configuration needs a distinct encoded name here, since WPF
                    // throws when a name is registered twice in the same scope.
                    RegisterName(mi1.Name, mi1);

                    //Get the actual name of the configuration (without [Default]
                    string configurationName = mi1.Text;
                    // Recovers the plain configuration name from the displayed text so the
                    // context-menu headers never include "[Default]".
                    if (mi1.Text.EndsWith("[Default]"))
                    {
                        configurationName = configurationName.Replace("[Default]", "");
                    }

                    //Add Context menu to it
                    MenuItem mi2 = new MenuItem() { Name = mi1.Name, Header = "Duplicate " + configurationName };
                    mi2.Click += Menuitem_Duplicate_Click;
                    MenuItem mi3 = new MenuItem() { Name = mi1.Name, Header = "Rename " + configurationName };
                    mi3.Click += Menuitem_Rename_Click;
                    MenuItem mi4 = new MenuItem() { Name = mi1.Name, Header = "Delete " + configurationName };
                    mi4.Click += Menuitem_Delete_Click;
                    MenuItem mi5 = new MenuItem() { Name = mi1.Name, Header = "Make Default: " + configurationName };
                    mi5.Click += Menuitem_MakeDefault_Click;
                    ContextMenu cm = new ContextMenu();
                    cm.Items.Add(mi2);
                    cm.Items.Add(mi3);
                    cm.Items.Add(mi4);
                    cm.Items.Add(mi5);
                    mi1.ContextMenu = cm;

                    //Add to menu
                    stack_InnerMenu.Children.Add(mi1);
                }
            }
        }

        /// <summary>
        /// Turns a configuration name into text that can follow "tbx1_" in a WPF element name: any
        /// "[Default]" is removed, then each of the characters isSpecialChar accepts is replaced by
        /// an underscore-delimited number from getSpecialString. Letters, digits and underscores
        /// pass through. The same name always gives the same result, which is how FindName finds an
        /// entry again from the configuration name alone.
        /// </summary>
        private string RemoveSpecialChars(string configurationName)
        {
            //Get rid of "[Default]" if necessary, for defaults
            string removeDefault = configurationName;
            // Every occurrence of "[Default]" is removed, not only a trailing one, before any
            // characters are encoded.
            if (configurationName.Contains("[Default]"))
            {
                removeDefault = configurationName.Replace("[Default]", "");
            }

            //Remove characters
            string returnStr = removeDefault;
            string str = removeDefault;
            // Loops over the unchanged input but edits returnStr with Replace, which swaps every
            // copy of a character at once; a later copy of the same character finds nothing left.
            // The replacement tokens contain only '_' and digits, which are not special, so they
            // are never encoded again. Example: "A.B C" gives "A_29_B_34_C".
            foreach (char c in str)
            {
                if (isSpecialChar(c))
                {
                    //Remove the character and replace with it's string equivalent
                    returnStr = returnStr.Replace(c.ToString(), getSpecialString(c));
                }
            }

            // An empty input returns an empty string, leaving the element name as just "tbx1_".
            return returnStr;
        }

        /// <summary>
        /// Maps each of the 34 characters isSpecialChar accepts to "_1_" through "_34_", and
        /// returns an empty string for any other character. The two switches must list the same
        /// characters; a character accepted by isSpecialChar but missing here would be deleted from
        /// the name instead of encoded.
        /// </summary>
        private string getSpecialString(char character)
        {
            string returnStr = "";
            switch (character)
            {
                case '`':
                    returnStr = "_1_";
                    break;
                case '~':
                    returnStr = "_2_";
                    break;
                case '!':
                    returnStr = "_3_";
                    break;
                case '@':
                    returnStr = "_4_";
                    break;
                case '#':
                    returnStr = "_5_";
                    break;
                case '$':
                    returnStr = "_6_";
                    break;
                case '%':
                    returnStr = "_7_";
                    break;
                case '^':
                    returnStr = "_8_";
                    break;
                case '&':
                    returnStr = "_9_";
                    break;
                case '*':
                    returnStr = "_10_";
                    break;
                case '(':
                    returnStr = "_11_";
                    break;
                case ')':
                    returnStr = "_12_";
                    break;
                case '-':
                    returnStr = "_13_";
                    break;
                case '+':
                    returnStr = "_14_";
                    break;
                case '=':
                    returnStr = "_15_";
                    break;
                case '{':
                    returnStr = "_16_";
                    break;
                case '}':
                    returnStr = "_17_";
                    break;
                case '[':
                    returnStr = "_18_";
                    break;
                case ']':
                    returnStr = "_19_";
                    break;
                case '|':
                    returnStr = "_20_";
                    break;
                case '\\':
                    returnStr = "_21_";
                    break;
                case ':':
                    returnStr = "_22_";
                    break;
                case ';':
                    returnStr = "_23_";
                    break;
                case '"':
                    returnStr = "_24_";
                    break;
                case '\'':
                    returnStr = "_25_";
                    break;
                case '<':
                    returnStr = "_26_";
                    break;
                case '>':
                    returnStr = "_27_";
                    break;
                case ',':
                    returnStr = "_28_";
                    break;
                case '.':
                    returnStr = "_29_";
                    break;
                case '/':
                    returnStr = "_30_";
                    break;
                case '?':
                    returnStr = "_31_";
                    break;
                // Line feed, tab and space are included, so names typed with whitespace still give
                // a usable element name, for example "a b" becomes "a_34_b".
                case '\n':
                returnStr = "_32_";
                break;
                case '\t':
                returnStr = "_33_";
                break;
                case ' ':
                returnStr = "_34_";
                break;
                default:
                    break;
            }
            return returnStr;
        }

        /// <summary>
        /// Returns true for exactly the characters that getSpecialString can encode and false for
        /// everything else, so RemoveSpecialChars only calls getSpecialString for characters that
        /// have a mapping.
        /// </summary>
        private bool isSpecialChar(char c)
        {
            bool isSpecialChar = false;
            switch (c)
            {
                case '`':
                    isSpecialChar = true;
                    break;
                case '~':
                    isSpecialChar = true;
                    break;
                case '!':
                    isSpecialChar = true;
                    break;
                case '@':
                    isSpecialChar = true;
                    break;
                case '#':
                    isSpecialChar = true;
                    break;
                case '$':
                    isSpecialChar = true;
                    break;
                case '%':
                    isSpecialChar = true;
                    break;
                case '^':
                    isSpecialChar = true;
                    break;
                case '&':
                    isSpecialChar = true;
                    break;
                case '*':
                    isSpecialChar = true;
                    break;
                case '(':
                    isSpecialChar = true;
                    break;
                case ')':
                    isSpecialChar = true;
                    break;
                case '-':
                    isSpecialChar = true;
                    break;
                case '+':
                    isSpecialChar = true;
                    break;
                case '=':
                    isSpecialChar = true;
                    break;
                case '{':
                    isSpecialChar = true;
                    break;
                case '}':
                    isSpecialChar = true;
                    break;
                case '[':
                    isSpecialChar = true;
                    break;
                case ']':
                    isSpecialChar = true;
                    break;
                case '|':
                    isSpecialChar = true;
                    break;
                case '\\':
                    isSpecialChar = true;
                    break;
                case ':':
                    isSpecialChar = true;
                    break;
                case ';':
                    isSpecialChar = true;
                    break;
                case '"':
                    isSpecialChar = true;
                    break;
                case '\'':
                    isSpecialChar = true;
                    break;
                case '<':
                    isSpecialChar = true;
                    break;
                case '>':
                    isSpecialChar = true;
                    break;
                case ',':
                    isSpecialChar = true;
                    break;
                case '.':
                    isSpecialChar = true;
                    break;
                case '/':
                    isSpecialChar = true;
                    break;
                case '?':
                    isSpecialChar = true;
                    break;
                case '\n':
                    isSpecialChar = true;
                    break;
                case '\t':
                    isSpecialChar = true;
                    break;
                case ' ':
                    isSpecialChar = true;
                    break;
                default:
                    break;
            }
            return isSpecialChar;
        }

        /// <summary>
        /// Shows a settings page after a menu selection. settingsName is either a configuration
        /// name or "tbx_Server", and previousSelected is the previous page's configuration name,
        /// "tbx_Server" or null. Before switching it offers to save unsaved server or configuration
        /// edits, then loads the chosen configuration into the shared _config control or reveals
        /// the server page. It re-invokes itself on the UI thread when needed.
        /// </summary>
        private void ShowSettings(string settingsName, string previousSelected)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    ShowSettings(settingsName, previousSelected);
                }));
            }
            else
            {
                // The server-save check runs only when leaving the server page for a different
                // page.
                if (previousSelected == "tbx_Server" && settingsName != "tbx_Server")
                {
                    // The server page counts as unsaved when its IP, port or certificate path
                    // differs from the settings file; see checkIfServerWasSaved.
                    if (!checkIfServerWasSaved())
                    {
                        //The user hasn't saved after moving without saving..  Prompt to save
                        if (!_serverEnabled)
                        {
                            // The save prompt is offered only while the server is stopped; the
                            // fields are locked while it runs.
                            if (new MyMessageBox("Save?", "Would you like to save the server settings before continuing?", ButtonOptions.YesNo, System.Drawing.SystemIcons.Information).ShowDialog().Value)
                            {
                                //Save the information
                                _server.saveServerDetails();

                                //Reload barcodes on configuration window!
                                if (_config.getWorkingConfigName() != "")
                                {
                                    // An empty working configuration name means no configuration
                                    // has been loaded into _config yet, so there is nothing to
                                    // reload.
                                    _config.ReloadBarcodes();
                                }
                            }
                            else
                            {
                                //Don't save the information - reset it from file
                                _server.Set_Server_Details();
                            }
                        } else
                        {
                            // With the server running the edits are discarded without asking, by
                            // resetting the fields from the saved details.
                            _server.Set_Server_Details();
                        }
                        
                    }
                }

                // The 0.75 second fade is built up front but only started when a page actually
                // needs fading in; otherwise it is discarded.
                bool fadeIn = false;
                Storyboard sb = new Storyboard();
                sb.Duration = new Duration(TimeSpan.FromSeconds(0.75));
                DoubleAnimation da = new DoubleAnimation(0, 1, sb.Duration);
                sb.Children.Add(da);

                // True only when settingsName exactly matches a saved configuration name;
                // "tbx_Server" falls through to the server branch below.
                if (Config.namedConfigs.Find(x => x.ConfigurationName == settingsName) != null)
                {
                    //Check if there is a current configuration we should prompt to save..
                    if (settingsName != _config.getWorkingConfigName() && _config.getWorkingConfigName() != "")
                    {
                        if (!_config.CheckIfConfigIsSaved())
                        {
                            //The user hasn't saved after moving without saving..  Prompt to save
                            if (new MyMessageBox("Save?", new StringBuilder().Append("Would you like to save the configuration " + _config.getWorkingConfigName() + " before continuing?").ToString(), ButtonOptions.YesNo, System.Drawing.SystemIcons.Information).ShowDialog().Value)
                            {
                                //Save the configuration
                                _config.SaveCurrentConfig();
                            }
                            else
                            {
                                //Don't save the configuration - reset it from file
                                string configName = _config.getWorkingConfigName();
                                // Discarding edits: the working configuration's list names are
                                // unregistered, then Config.Load is called again with the version,
                                // the same call Setup makes at start-up.
                                string simplifiedName = RemoveSpecialChars(configName);
                                _config.UnregisterNetworkListNames(configName, simplifiedName);
                                _config.UnregisterConnectedDeviceListNames(configName, simplifiedName);
                                _config.UnregisterURLListNames(configName, simplifiedName);
                                _config.UnregisterAppListNames(configName, simplifiedName);

                                Config.Load(PriteNix.App_Code.Config.version);
                            }
                        }

                    }

                    // Switching between two configurations keeps the page visible and only reloads
                    // its contents, so the fade-in is skipped.
                    if (_config.Visibility != Visibility.Visible)
                    {
                        _config.Visibility = Visibility.Visible;
                        _config.IsHitTestVisible = true;
                        Storyboard.SetTarget(da, _config);
                        fadeIn = true;
                    }
                    // The flag is set just before the load; LoadNamedConfiguration receives the
                    // configuration name, the previous page and the encoded name used in element
                    // names.
                    _config._bypassOnSetMenuCallback = true;
                    _config.SetServerStatus(_serverEnabled);
                    // RemoveSpecialChars is applied again so the control can build element names
                    // matching the menu's "tbx1_" naming.
                    _config.LoadNamedConfiguration(settingsName, previousSelected, RemoveSpecialChars(settingsName));
                }
                else if(settingsName == "tbx_Server")
                {
                    // The server page always fades from opacity 0 to 1, even if it was already
                    // showing.
                    _server.Visibility = Visibility.Visible;
                    _server.IsHitTestVisible = true;
                    Storyboard.SetTarget(da, _server);
                    fadeIn = true;
                }

                if (fadeIn)
                {
                    // Opacity is the only property animated; the same PropertyPath serves
                    // whichever control became the target.
                    Storyboard.SetTargetProperty(da, new PropertyPath(Grid.OpacityProperty));
                    sb.Begin();
                }
            }
        }

        /// <summary>
        /// Collapses the page for settingsName, which also removes it from layout and mouse input.
        /// When leaving the server page it reloads the barcodes of the working configuration,
        /// provided that configuration still exists. It re-invokes itself on the UI thread when
        /// needed.
        /// </summary>
        private void HideSettings(string settingsName, string selectedSetting)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    HideSettings(settingsName, selectedSetting);
                }));
            }
            else
            {
                if (Config.namedConfigs.Find(x => x.ConfigurationName == settingsName) != null)
                {
                    _config.Visibility = Visibility.Collapsed;
                    _config.IsHitTestVisible = false;
                }
                else if (settingsName == "tbx_Server")
                {
                    _server.Visibility = Visibility.Collapsed;
                    _server.IsHitTestVisible = false;
                    // Skipped when no configuration is loaded; the inner lookup also skips it if
                    // the working configuration has been removed from Config.namedConfigs.
                    if (_config.getWorkingConfigName() != "")
                    {
                        //Reload the barcodes of the working configuration
                        if (Config.namedConfigs.Find(x => x.ConfigurationName == _config.getWorkingConfigName()) != null)
                        {
                            _config.ReloadBarcodes();
                        }
                        
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the server page's IP, port and certificate path all equal the values
        /// in the server settings file, and false when any differs. Missing server settings or a
        /// missing file count as saved, so no save prompt appears.
        /// </summary>
        private bool checkIfServerWasSaved()
        {
            //Get the old server port & path
            if (Config.serverConfig == null || !File.Exists(Config.serverConfigFile))
            {
                return true;
            }
            // The file is parsed as dynamic JSON, so each property is read by name; a file lacking
            // one of them yields a null token here.
            dynamic ssettings = JsonConvert.DeserializeObject(File.ReadAllText(Config.serverConfigFile));
            string jsonIp = JsonConvert.SerializeObject(ssettings.ServerIpAddress);
            // Each value is turned back into JSON text: a string gains surrounding quotes and
            // doubled backslashes, while a number stays bare, so a port stored as 8080 becomes
            // "8080" and is compared as that text.
            string jsonPort = JsonConvert.SerializeObject(ssettings.ServerPort);
            string jsonSslCert = JsonConvert.SerializeObject(ssettings.SslCertPath);
            // Undoes the JSON escaping of the path: the text "certs\\server.pfx" in quotes first
            // loses the quotes, then its doubled backslashes become single ones, giving
            // certs\server.pfx to compare with getPath().
            jsonSslCert = jsonSslCert.Replace("\"", "");
            jsonSslCert = jsonSslCert.Replace("\\\\", "\\");
            jsonIp = jsonIp.Replace("\"", "");
            // All three values must match exactly as strings for the page to count as saved.
            if (_server.getPath() == jsonSslCert && _server.getPort() == jsonPort && _server.getIpAddress() == jsonIp)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Records the menu entry under a right-button press, so the matching release can tell a
        /// full right-click on one entry from a drag across entries.
        /// </summary>
        private void MenuItem_PreviewMouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            TextBox tbx = (TextBox)e.Source;
            _mouseDownName = tbx.Name;
        }

        /// <summary>
        /// Opens the entry's context menu only when the right button was pressed and released on
        /// the same entry, then clears the shared token either way.
        /// </summary>
        private void MenuItem_PreviewMouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            TextBox tbx = (TextBox)sender;
            if(tbx.Name == _mouseDownName)
            {
                tbx.ContextMenu.IsOpen = true;
            }
            _mouseDownName = null;
        }

        /// <summary>
        /// Opens the duplicate dialog for the configuration named in the clicked header; the name
        /// is stored in the static duplicateConfigName because the dialog and its button read it
        /// later.
        /// </summary>
        private void Menuitem_Duplicate_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            // This takes the configuration name back out of the menu header, after its
            // "Duplicate " prefix.
            string configName = ((string)mi.Header).Substring("Duplicate ".Length);
            duplicateConfigName = configName;
            ShowDuplicateConfig();
        }

        private void Menuitem_Rename_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            // Cuts "Rename " off the header to get the configuration name and keeps it in
            // renamedConfig for the rename dialog.
            string configName = ((string)mi.Header).Substring("Rename ".Length);
            renamedConfig = configName;
            ShowRenameConfig();
        }

        /// <summary>
        /// Cuts "Delete " off the header; DeleteConfig asks for confirmation before removing
        /// anything.
        /// </summary>
        private void Menuitem_Delete_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            string configName = (string)mi.Header;
            configName = configName.Substring("Delete ".Length);
            DeleteConfig(configName);
        }

        private void Menuitem_MakeDefault_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            string configName = (string)mi.Header;
            // Uses Replace rather than Substring, removing every occurrence of the "Make Default:
            // " text from the header to leave the configuration name.
            configName = configName.Replace("Make Default: ", "");
            MakeDefaultConfiguration(configName);
        }

        /// <summary>
        /// Left-button press on a menu entry: stores its Name for grid_Menu_Option_MouseUp to
        /// compare on release.
        /// </summary>
        private void grid_Menu_Option_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            TextBox tbx = (TextBox)e.Source;
            _mouseDownName = tbx.Name;
        }

        /// <summary>
        /// Selects a menu entry on release: highlights it, clears the previous highlight, hides the
        /// previous page and shows the new one, then records the new _selectedSettings. It uses
        /// sender and never reads e, which is why the create, duplicate and rename handlers can
        /// call it directly with a null argument after setting _mouseDownName.
        /// </summary>
        private void grid_Menu_Option_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            TextBox tbx = (TextBox)sender;
            if (tbx.Name == _mouseDownName)
            {
                // "tbx_Server" is the element name of the fixed server entry; every other entry is
                // a named configuration.
                if (tbx.Name == "tbx_Server")
                {
                    //Clear earlier selections
                    tbx.Background = new SolidColorBrush(Color.FromArgb(255, 86, 170, 255));

                    //Clear other settings selections if they were selected
                    ((TextBox)FindName("tbx_NewConfig")).Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                    // _selectedSettings holds an element name, so the previous entry is found by
                    // FindName and its page name is read from its text.
                    object obj = FindName(_selectedSettings);
                    string currentPage = null;
                    if (obj != null)
                    {
                        TextBox prev = (TextBox)obj;
                        // Reselecting the server entry keeps its highlight; any other previous
                        // entry loses it.
                        if (_selectedSettings != "tbx_Server")
                        {
                            prev.Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                        }
                        currentPage = prev.Text;
                        if (currentPage.EndsWith("[Default]"))
                        {
                            currentPage = currentPage.Replace("[Default]", "");
                        }
                        // The previous page is hidden before ShowSettings shows the server page.
                        if (_selectedSettings != null)
                        {
                            HideSettings(currentPage, tbx.Name);
                        }
                    }

                    // currentPage is the previous entry's text minus "[Default]", or null when
                    // nothing was selected before.
                    ShowSettings(tbx.Name, currentPage);

                    //Continue changing settings..
                    _selectedSettings = tbx.Name;
                }
                else
                {
                    //Change color for newly selected settings
                    tbx.Background = new SolidColorBrush(Color.FromArgb(255, 86, 170, 255));

                    ((TextBox)FindName("tbx_NewConfig")).Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));

                    // The configuration name comes from the entry's displayed text with
                    // "[Default]" removed, since the text box itself holds no other link to the
                    // configuration.
                    string selectedConfig = tbx.Text;
                    if (selectedConfig.EndsWith("[Default]"))
                    {
                        selectedConfig = selectedConfig.Replace("[Default]", "");
                    }

                    //Clear earlier selections
                    object obj = FindName(_selectedSettings);
                    string currentPage = null;
                    if (obj != null)
                    {
                        TextBox prev = (TextBox)obj;
                        currentPage = prev.Text;
                        if (currentPage.EndsWith("[Default]"))
                        {
                            currentPage = currentPage.Replace("[Default]", "");
                        }
                        // Reselecting the same configuration keeps its highlight; a different
                        // previous entry is un-highlighted.
                        if (currentPage != selectedConfig)
                        {
                            prev.Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                        }
                    }

                    // Coming from the server page, the server page is hidden and "tbx_Server" is
                    // passed as the previous page so ShowSettings runs its unsaved-server check.
                    // Between two configurations nothing is hidden, because the shared _config
                    // control just reloads.
                    if (_selectedSettings == "tbx_Server")
                    {
                        HideSettings("tbx_Server", selectedConfig);
                        ShowSettings(selectedConfig, _selectedSettings);
                    }
                    else
                    {
                        //Show selected Configuration Settings Screen
                        ShowSettings(selectedConfig, currentPage);
                    }

                    //Continue changing settings..
                    _selectedSettings = tbx.Name;
                }
            }
            // The token is cleared after every release, whether or not it matched.
            _mouseDownName = null;
        }

        /// <summary>
        /// Opens the named-configuration folder through the shell, only if the folder exists.
        /// </summary>
        private void ConfigExplorer_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (Directory.Exists(Config.namedConfigDir))
            {
                System.Diagnostics.Process.Start(Config.namedConfigDir);
            }
        }

        private void ConfigExplorer_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Resets to transparent the background of the element found under each configuration's
        /// ConfigurationName in stack_InnerMenu's name scope.
        /// </summary>
        private void ClearConfigMenuSelections()
        {
            foreach (NamedConfiguration config in Config.namedConfigs)
            {
                //Take off earlier selections
                ((TextBox)(stack_InnerMenu.FindName(config.ConfigurationName) as TextBox)).Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
            }
        }

        /// <summary>
        /// Hover colours the text orange-yellow, except on the entry that is currently selected.
        /// </summary>
        private void tbx_Menu_MouseEnter(object sender, MouseEventArgs e)
        {
            TextBox tbx = sender as TextBox;
            if (tbx.Name != _selectedSettings)
            {
                //Brighten the text
                tbx.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 180, 0));
            }
        }

        /// <summary>
        /// Brushes are compared by their ToString text because two separate SolidColorBrush objects
        /// with the same colour are not equal; for ARGB 255,255,180,0 both give "#FFFFB400", and
        /// only then is the text set back to white.
        /// </summary>
        private void tbx_Menu_MouseLeave(object sender, MouseEventArgs e)
        {
            TextBox tbx = sender as TextBox;
            Brush yellow = new SolidColorBrush(Color.FromArgb(255, 255, 180, 0));
            if(tbx.Foreground.ToString() == yellow.ToString())
            {
                //Revert text brightness
                tbx.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
            }
        }

        /// <summary>
        /// Fades the loading overlay from opacity 1 to 0 over 0.25 seconds and leaves its removal
        /// to Sb_Completed. It re-invokes itself on the UI thread because Setup calls it from a
        /// worker. Exceptions while building or starting the animation are logged and otherwise
        /// ignored.
        /// </summary>
        private void HideLoading()
        {
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    HideLoading();
                }));
            }
            else
            {
                // _loading is null once Sb_Completed has run, so a second call does nothing.
                if (_loading != null)
                {
                    Storyboard sb = new Storyboard();
                    DoubleAnimation DA = new DoubleAnimation();
                    try
                    {
                        DA.From = 1;
                        DA.To = 0;
                        DA.Duration = new Duration(TimeSpan.FromSeconds(0.25));
                        sb.Children.Add(DA);
                        Storyboard.SetTarget(DA, _loading);

                        Storyboard.SetTargetProperty(DA, new PropertyPath(Grid.OpacityProperty));
                        sb.Completed += Sb_Completed;
                        sb.Begin();
                    }
                    catch (Exception exc)
                    {
                        Config.LogException(exc);
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the fade finishes: stops the overlay's own animation, stops it taking mouse
        /// input, removes it from grid_Main and drops the reference.
        /// </summary>
        private void Sb_Completed(object sender, EventArgs e)
        {
            _loading.StopAnimation();
            _loading.IsHitTestVisible = false;
            grid_Main.Children.Remove(_loading);
            _loading = null;
        }

        /// <summary>
        /// Paints the server button in one of four looks: orange when the server runs, grey when it
        /// is stopped, each either released (actionUp true) or pressed (actionUp false). It calls
        /// itself through the Dispatcher when invoked off the UI thread.
        /// </summary>
        private void SetServerButtonUI(bool enabled, bool actionUp)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    SetServerButtonUI(enabled, actionUp);
                }));
            }
            
            LinearGradientBrush backgroundBrush = null;
            DropShadowEffect shadow = null;
            if (enabled)
            {
                if (actionUp)
                {
                    backgroundBrush = new LinearGradientBrush();
                    backgroundBrush.StartPoint = new Point(0, 0);
                    backgroundBrush.EndPoint = new Point(0, 1);
                    // Released look: a vertical gradient with the darker colour reached at offset
                    // 0.65, and the border shadow shown at opacity 0.4.
                    backgroundBrush.GradientStops.Add(new GradientStop(
                        Color.FromArgb(255, 255, 133, 24), 0.0));
                    backgroundBrush.GradientStops.Add(new GradientStop(
                        Color.FromArgb(255, 215, 71, 0), 0.65));
                    grid_Server.Background = backgroundBrush;
                    grid_ServerBorder.Background = new SolidColorBrush(Color.FromArgb(255, 255, 132, 0));
                    // The border's Effect must already be a DropShadowEffect from the markup; it
                    // is cast and its opacity changed in place rather than replaced.
                    shadow = (DropShadowEffect)(grid_ServerBorder.Effect);
                    shadow.Opacity = .4;
                    grid_ServerBorder.Effect = shadow;
                }
                else
                {
                    backgroundBrush = new LinearGradientBrush();
                    backgroundBrush.StartPoint = new Point(0, 0);
                    backgroundBrush.EndPoint = new Point(0, 1);
                    backgroundBrush.GradientStops.Add(new GradientStop(
                        Color.FromArgb(255, 255, 133, 24), 0.0));
                    // Pressed look: both stops sit at offset 0, so the darker second colour fills
                    // the whole button, and the shadow is hidden to make it appear pushed in.
                    backgroundBrush.GradientStops.Add(new GradientStop(
                        Color.FromArgb(255, 215, 71, 0), 0));
                    grid_Server.Background = backgroundBrush;
                    grid_ServerBorder.Background = new SolidColorBrush(Color.FromArgb(255, 255, 132, 0));
                    shadow = (DropShadowEffect)(grid_ServerBorder.Effect);
                    shadow.Opacity = 0;
                    grid_ServerBorder.Effect = shadow;
                }
            }
            else
            {
                if (actionUp)
                {
                    // Stopped-server colours follow the same released and pressed pattern in
                    // greys.
                    backgroundBrush = new LinearGradientBrush();
                    backgroundBrush.StartPoint = new Point(0, 0);
                    backgroundBrush.EndPoint = new Point(0, 1);
                    backgroundBrush.GradientStops.Add(new GradientStop(
                        Color.FromArgb(255, 170, 170, 170), 0.0));
                    backgroundBrush.GradientStops.Add(new GradientStop(
                        Color.FromArgb(255, 69, 69, 69), 0.65));
                    grid_Server.Background = backgroundBrush;
                    grid_ServerBorder.Background = new SolidColorBrush(Color.FromArgb(255, 120, 120, 120));
                    shadow = (DropShadowEffect)(grid_ServerBorder.Effect);
                    shadow.Opacity = .4;
                    grid_ServerBorder.Effect = shadow;
                }
                else
                {
                    backgroundBrush = new LinearGradientBrush();
                    backgroundBrush.StartPoint = new Point(0, 0);
                    backgroundBrush.EndPoint = new Point(0, 1);
                    backgroundBrush.GradientStops.Add(new GradientStop(
                        Color.FromArgb(255, 170, 170, 170), 0.0));
                    backgroundBrush.GradientStops.Add(new GradientStop(
                        Color.FromArgb(255, 69, 69, 69), 0.0));
                    grid_Server.Background = backgroundBrush;
                    // The pressed border for a stopped server is black instead of grey.
                    grid_ServerBorder.Background = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
                    shadow = (DropShadowEffect)(grid_ServerBorder.Effect);
                    shadow.Opacity = 0;
                    grid_ServerBorder.Effect = shadow;
                }
            }
        }

        /// <summary>
        /// Starts the server on request from the Configuration control. Unlike the button it always
        /// asks to enable, then reads the real running state back and updates the LED, label,
        /// button look and field locks; if the server is not running afterwards it tells the user
        /// the start failed.
        /// </summary>
        private void _config_OnServerStartProgrammatic()
        {
            _server.EnableServer(true);
            _serverEnabled = _server.IsServerRunning();
            if (_config != null)
            {
                _config.SetServerStatus(_serverEnabled);
            }
            BitmapImage imgServerStatus = null;
            if (_serverEnabled)
            {
                _server.setIpReadOnly(true);
                _server.setPortReadOnly(true);
                _server.setPathReadOnly(true);
                _server.setSaveButton(true);
                imgServerStatus = new BitmapImage(new Uri("/PriteNix;component/Resources/sim_led_on.png", UriKind.Relative));
                lbl_ServerStatus.Content = "Server Enabled";

                SetServerButtonUI(true, true);
            }
            else
            {
                new MyMessageBox("Server Status", "The server could not be started.", ButtonOptions.Ok, System.Drawing.SystemIcons.Information).ShowDialog();

                _server.setIpReadOnly(false);
                _server.setPortReadOnly(false);
                _server.setPathReadOnly(false);
                _server.setSaveButton(false);
                imgServerStatus = new BitmapImage(new Uri("/PriteNix;component/Resources/sim_led_off.png", UriKind.Relative));
                lbl_ServerStatus.Content = "Server Disabled";

                SetServerButtonUI(false, true);
            }
            // The LED image is assigned once at the end, after either branch chose the on or off
            // picture.
            img_ServerStatus.Source = imgServerStatus;
        }

        /// <summary>
        /// Stores the fixed token "grid_Server", which must equal the Name of the Grid that raises
        /// MouseUp, and shows the pressed look for the current state.
        /// </summary>
        private void grid_Server_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            _mouseDownName = "grid_Server";
            SetServerButtonUI(_serverEnabled, false);
        }

        /// <summary>
        /// Toggles the server when the press and release both hit the button, then syncs everything
        /// to the state IsServerRunning reports.
        /// </summary>
        private void grid_Server_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Grid dest = sender as Grid;
            // Captured before toggling so a failed start can be told apart from a deliberate stop,
            // which also ends with the server not running.
            bool wasEnabled = _serverEnabled;

            if (dest.Name == _mouseDownName)
            {
                _server.EnableServer(!_serverEnabled);
                _serverEnabled = _server.IsServerRunning();
                if (_config != null)
                {
                    _config.SetServerStatus(_serverEnabled);
                }
                BitmapImage imgServerStatus = null;
                if (_serverEnabled)
                {
                    _server.setIpReadOnly(true);
                    _server.setPortReadOnly(true);
                    _server.setPathReadOnly(true);
                    _server.setSaveButton(true);
                    imgServerStatus = new BitmapImage(new Uri("/PriteNix;component/Resources/sim_led_on.png", UriKind.Relative));
                    lbl_ServerStatus.Content = "Server Enabled";

                    SetServerButtonUI(true, true);
                }
                else
                {
                    // The failure message appears only when a start was attempted; stopping a
                    // running server ends here silently.
                    if (!wasEnabled)
                    {
                        //Tried to start, but couldn't start the server
                        new MyMessageBox("Server Status", "The server could not be started.", ButtonOptions.Ok, System.Drawing.SystemIcons.Information).ShowDialog();
                    }
                    _server.setIpReadOnly(false);
                    _server.setPortReadOnly(false);
                    _server.setPathReadOnly(false);
                    _server.setSaveButton(false);
                    imgServerStatus = new BitmapImage(new Uri("/PriteNix;component/Resources/sim_led_off.png", UriKind.Relative));
                    lbl_ServerStatus.Content = "Server Disabled";

                    SetServerButtonUI(false, true);
                }
                img_ServerStatus.Source = imgServerStatus;
            }
            _mouseDownName = null;
        }

        /// <summary>
        /// Canvas children are not resized by the Canvas, so both page controls are set to the
        /// canvas's current size; each is skipped while still null, before SetupUiElements has run.
        /// </summary>
        private void SetUserControlSize()
        {
            if (_config != null)
            {
                _config.Height = canvas_Main.ActualHeight;
                _config.Width = canvas_Main.ActualWidth;
            }

            if (_server != null)
            {
                _server.Height = canvas_Main.ActualHeight;
                _server.Width = canvas_Main.ActualWidth;
            }
        }

        /// <summary>
        /// When maximized the stored position is set to 0,0; otherwise it is read from the window.
        /// The pages are resized either way.
        /// </summary>
        private void Window_Main_StateChanged(object sender, EventArgs e)
        {
            if (WindowState != WindowState.Maximized)
            {
                _mainWindowLeft = UserInterfaceHelper.GetWindowLeft(this);
                _mainWindowTop = UserInterfaceHelper.GetWindowTop(this);
            }
            else
            {
                _mainWindowLeft = 0;
                _mainWindowTop = 0;
            }
            SetUserControlSize();
        }

        /// <summary>
        /// A resize can move the window's edges as well as change its size, so the position is
        /// refreshed along with the page sizes.
        /// </summary>
        private void Window_Main_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            _mainWindowLeft = UserInterfaceHelper.GetWindowLeft(this);
            _mainWindowTop = UserInterfaceHelper.GetWindowTop(this);
            SetUserControlSize();
        }

        private void Window_Main_LocationChanged(object sender, EventArgs e)
        {
            _mainWindowLeft = UserInterfaceHelper.GetWindowLeft(this);
            _mainWindowTop = UserInterfaceHelper.GetWindowTop(this);
        }

        /// <summary>
        /// Once layout exists the stored position and page sizes are set, the top overflow
        /// indicator is hidden, and the bottom one is faded in when the menu content is taller than
        /// its scroll viewer.
        /// </summary>
        private void Window_Main_Loaded(object sender, RoutedEventArgs e)
        {
            _mainWindowLeft = UserInterfaceHelper.GetWindowLeft(this);
            _mainWindowTop = UserInterfaceHelper.GetWindowTop(this);
            SetUserControlSize();

            //Hide the top scrollviewer shadow
            grid_top_overflow_indicator.Opacity = 0;

            //Check if stack panel innter menu is overflowing..  we should show bottom scroll ellipsis
            if (stack_InnerMenu.ActualHeight > scroller_Menu.ActualHeight)
            {
                //We need to show the overflow ellipsis..
                ShowHideScrollEdge(ScrollEdge.Bottom, true);

            }
        }

        /// <summary>
        /// Marshals to the UI thread if needed, then fades the chosen overflow indicator or
        /// indicators in or out.
        /// </summary>
        private void ShowHideScrollEdge(ScrollEdge edge, bool show)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    ShowHideScrollEdge(edge, show);
                }));
            }
            else
            {
                if (show)
                {
                    ShowEdge(edge);
                }
                else
                {
                    HideEdge(edge);
                }
            }
        }

        /// <summary>
        /// Fades the chosen indicators from opacity 0 to 1 over 0.2 seconds. Each named ScrollEdge
        /// value assigns da1, which the property setup after the switch relies on; da2 exists only
        /// for Both.
        /// </summary>
        private void ShowEdge(ScrollEdge edge)
        {
            Storyboard sb = new Storyboard();
            sb.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            DoubleAnimation da1 = null;
            DoubleAnimation da2 = null;
            switch (edge)
            {
                case ScrollEdge.Top:
                    da1 = new DoubleAnimation(0, 1, sb.Duration);
                    Storyboard.SetTarget(da1, grid_top_overflow_indicator);
                    sb.Children.Add(da1);
                    break;
                case ScrollEdge.Bottom:
                    da1 = new DoubleAnimation(0, 1, sb.Duration);
                    Storyboard.SetTarget(da1, grid_bottom_overflow_indicator);
                    sb.Children.Add(da1);
                    break;
                case ScrollEdge.Both:
                    da1 = new DoubleAnimation(0, 1, sb.Duration);
                    Storyboard.SetTarget(da1, grid_top_overflow_indicator);
                    sb.Children.Add(da1);
                    da2 = new DoubleAnimation(0, 1, sb.Duration);
                    Storyboard.SetTarget(da2, grid_bottom_overflow_indicator);
                    sb.Children.Add(da2);
                    break;
                default:
                    break;
            }

            
            Storyboard.SetTargetProperty(da1, new PropertyPath(Grid.OpacityProperty));
            if (da2 != null)
            {
                Storyboard.SetTargetProperty(da2, new PropertyPath(Grid.OpacityProperty));
            }
            
            sb.Begin();
        }

        /// <summary>
        /// The reverse of ShowEdge: fades the chosen indicators from 1 to 0 over 0.2 seconds, with
        /// the same reliance on da1 being set by every named ScrollEdge value.
        /// </summary>
        private void HideEdge(ScrollEdge edge)
        {
            Storyboard sb = new Storyboard();
            sb.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            DoubleAnimation da1 = null;
            DoubleAnimation da2 = null;
            switch (edge)
            {
                case ScrollEdge.Top:
                    da1 = new DoubleAnimation(1, 0, sb.Duration);
                    Storyboard.SetTarget(da1, grid_top_overflow_indicator);
                    sb.Children.Add(da1);
                    break;
                case ScrollEdge.Bottom:
                    da1 = new DoubleAnimation(1, 0, sb.Duration);
                    Storyboard.SetTarget(da1, grid_bottom_overflow_indicator);
                    sb.Children.Add(da1);
                    break;
                case ScrollEdge.Both:
                    da1 = new DoubleAnimation(1, 0, sb.Duration);
                    Storyboard.SetTarget(da1, grid_top_overflow_indicator);
                    sb.Children.Add(da1);
                    da2 = new DoubleAnimation(1, 0, sb.Duration);
                    Storyboard.SetTarget(da2, grid_bottom_overflow_indicator);
                    sb.Children.Add(da2);
                    break;
                default:
                    break;
            }


            Storyboard.SetTargetProperty(da1, new PropertyPath(Grid.OpacityProperty));
            if (da2 != null)
            {
                Storyboard.SetTargetProperty(da2, new PropertyPath(Grid.OpacityProperty));
            }

            sb.Begin();
        }

        /// <summary>
        /// Keeps the top and bottom overflow indicators in step with the menu's scroll position.
        /// The opacity checks avoid restarting a fade that already reached its end value.
        /// </summary>
        private void scroller_Menu_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            double totalHeight = stack_InnerMenu.ActualHeight + stack_InnerMenu.Margin.Top + stack_InnerMenu.Margin.Bottom;
            double viewportHeight = scroller_Menu.ActualHeight;
            double verticalOffSet = scroller_Menu.VerticalOffset;
            double verticalOffset = e.VerticalOffset;
            double extentHeight = scroller_Menu.ExtentHeight;
            double viewportHeight2 = scroller_Menu.ViewportHeight;

            // At offset 0 nothing is hidden above, so the top indicator fades out, and the bottom
            // one fades in only when the menu is taller than the viewport.
            if (verticalOffset == 0)
            {
                //We're at the very top of the scroll view
                if (stack_InnerMenu.ActualHeight > viewportHeight)
                {
                    //We need to show the overflow ellipsis..
                    if (grid_bottom_overflow_indicator.Opacity == 0)
                    {
                        ShowHideScrollEdge(ScrollEdge.Bottom, true);
                    }
                }

                //We need to hide the top ellipsis if it has opacity..
                if (grid_top_overflow_indicator.Opacity > 0)
                {
                    ShowHideScrollEdge(ScrollEdge.Top, false);
                }

                return;
            }
            else if (verticalOffset == totalHeight - viewportHeight)
            {
                //We're at the very bottom of the scroll view

                //We need to hide the bottom ellipsis if it has opacity..
                if (grid_bottom_overflow_indicator.Opacity > 0)
                {
                    // The bottom test uses the menu's height plus its top and bottom margins; for
                    // example a 500 high menu with 10 and 10 margins in a 300 high viewer counts
                    // as at the bottom at offset exactly 220. The offsets are compared for exact
                    // equality.
                    ShowHideScrollEdge(ScrollEdge.Bottom, false);
                }

                return;
            }
            else
            {
                //We are in between beginning and end..

                //We need to show the overflow ellipsis..
                if (stack_InnerMenu.ActualHeight > viewportHeight)
                {
                    //We need to show the overflow ellipsis..
                    if (grid_bottom_overflow_indicator.Opacity == 0)
                    {
                        // Anywhere between the two ends both indicators fade in, each only if it
                        // is currently fully transparent.
                        ShowHideScrollEdge(ScrollEdge.Bottom, true);
                    }
                }

                //We need to show the overflow ellipsis..
                if (grid_top_overflow_indicator.Opacity == 0)
                {
                    ShowHideScrollEdge(ScrollEdge.Top, true);
                }

                return;
            }
        }

        /// <summary>
        /// Create button release: restores the released look, then validates the typed name in
        /// order: empty, then forbidden characters, then a name clash reported by
        /// Config.CreateNamedConfiguration. On success it adds a menu entry, selects it as though
        /// clicked and closes the dialog. Nothing happens unless the press also began on this
        /// button.
        /// </summary>
        private void grid_CreateConfigButton_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Grid dest = e.Source as Grid;
            if (_mouseDownName == dest.Name)
            {
                DropShadowEffect shadow = null;
                LinearGradientBrush greenBackgroundBrush = new LinearGradientBrush();
                greenBackgroundBrush.StartPoint = new Point(0, 0);
                greenBackgroundBrush.EndPoint = new Point(0, 1);
                greenBackgroundBrush.GradientStops.Add(new GradientStop(
                    Color.FromArgb(255, 23, 247, 0), 0.0));
                greenBackgroundBrush.GradientStops.Add(new GradientStop(
                    Color.FromArgb(255, 0, 114, 0), 0.65));
                grid_CreateConfigButton.Background = greenBackgroundBrush;
                shadow = (DropShadowEffect)(grid_CreateConfigButtonBorder.Effect);
                shadow.Opacity = .4;
                grid_CreateConfigButtonBorder.Effect = shadow;

                string configurationName = tbx_CreateNewConfig.Text;
                // The encoded name is computed before creation because it is the element name that
                // must be selected afterwards.
                string tbxNameWithoutSpaces = RemoveSpecialChars(configurationName);
                char invalidChar = hasInvalidChar(configurationName);

                if (string.IsNullOrEmpty(configurationName))
                {
                    //Check for empty name
                    MyMessageBox errorMessage = new MyMessageBox("Whoops-a-Daisy", "Please enter a configuration name before proceeding.", ButtonOptions.Ok, System.Drawing.SystemIcons.Exclamation);
                    errorMessage.ShowDialog();
                }
                else if (invalidChar != 'V')
                {
                    //Check for invalid characters
                    MyMessageBox errorMessage = new MyMessageBox("Whoops-a-Daisy", "Configuration name contains the invalid character " + invalidChar.ToString() + "\n(Characters that are not allowed: \\ | : \" / ? < > *)", ButtonOptions.Ok, System.Drawing.SystemIcons.Exclamation);
                    errorMessage.ShowDialog();
                }
                else if (Config.CreateNamedConfiguration(configurationName, check_MakeDefault.IsChecked.Value))
                {
                    //Check if name is already taken
                    MyMessageBox errorMessage = new MyMessageBox("Whoops-a-Daisy", "Configuration name already exists.", ButtonOptions.Ok, System.Drawing.SystemIcons.Exclamation);
                    // Reached when CreateNamedConfiguration returns true, which this code treats
                    // as the name already being taken; any other result means the configuration
                    // was created and flow continues to the else branch.
                    errorMessage.ShowDialog();
                }
                else
                {
                    //Get the named configuration object
                    PriteNix.App_Code.Config.currentlySavedConfig = Config.namedConfigs.Find(x => x.ConfigurationName == configurationName);

                    //Add it to the menu list
                    AddToMenuConfigs(PriteNix.App_Code.Config.currentlySavedConfig);

                    //Show the user the settings screen right now..
                    //Set mouse down..
                    _mouseDownName = "tbx1_" + tbxNameWithoutSpaces;
                    // Setting _mouseDownName to the new entry's name first makes
                    // grid_Menu_Option_MouseUp accept this call as a completed click; passing null
                    // is possible because that handler never reads its event argument.
                    this.grid_Menu_Option_MouseUp((TextBox)FindName("tbx1_" + tbxNameWithoutSpaces), null);

                    //Run inits
                    HideCreateNewConfig();
                }
            }
            _mouseDownName = null;
        }

        /// <summary>
        /// Returns the first forbidden character in the name, or the sentinel 'V' when there is
        /// none; for example "a/b?c" returns '/'. 'V' can serve as the sentinel because
        /// isInvalidChar never accepts it.
        /// </summary>
        private char hasInvalidChar(string configName)
        {
            char invalidChar = 'V';
            string str = configName;
            foreach (char c in str)
            {
                if (isInvalidChar(c))
                {
                    invalidChar = c;
                    break;
                }
            }

            return invalidChar;
        }

        /// <summary>
        /// Accepts the nine characters Windows forbids in file names, \ | : " / ? &lt; &gt; *;
        /// configurations are read back as "&lt;name&gt;.json" files in namedConfigDir, so their
        /// names must also be valid file names.
        /// </summary>
        private bool isInvalidChar(char c)
        {
            bool isInvalidChar = false;
            switch (c)
            {
                case '\\':
                    isInvalidChar = true;
                    break;
                case '|':
                    isInvalidChar = true;
                    break;
                case ':':
                    isInvalidChar = true;
                    break;
                case '"':
                    isInvalidChar = true;
                    break;
                case '/':
                    isInvalidChar = true;
                    break;
                case '?':
                    isInvalidChar = true;
                    break;
                case '<':
                    isInvalidChar = true;
                    break;
                case '>':
                    isInvalidChar = true;
                    break;
                case '*':
                    isInvalidChar = true;
                    break;
                default:
                    break;
            }
            return isInvalidChar;
        }

        /// <summary>
        /// Restores the released look when the pointer leaves, so a press that is dragged off the
        /// button does not leave it drawn as pressed.
        /// </summary>
        private void grid_CreateConfigButton_MouseLeave(object sender, MouseEventArgs e)
        {
            DropShadowEffect shadow = null;
            LinearGradientBrush greenBackgroundBrush = new LinearGradientBrush();
            greenBackgroundBrush.StartPoint = new Point(0, 0);
            greenBackgroundBrush.EndPoint = new Point(0, 1);
            greenBackgroundBrush.GradientStops.Add(new GradientStop(
                Color.FromArgb(255, 23, 247, 0), 0.0));
            greenBackgroundBrush.GradientStops.Add(new GradientStop(
                Color.FromArgb(255, 0, 114, 0), 0.65));
            grid_CreateConfigButton.Background = greenBackgroundBrush;
            shadow = (DropShadowEffect)(grid_CreateConfigButtonBorder.Effect);
            shadow.Opacity = .4;
            grid_CreateConfigButtonBorder.Effect = shadow;
        }

        /// <summary>
        /// Stores the button's Name from e.Source, shows the pressed look with both gradient stops
        /// at 0 and no shadow, and marks the event handled.
        /// </summary>
        private void grid_CreateConfigButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _mouseDownName = (e.Source as Grid).Name;
            DropShadowEffect shadow = null;
            LinearGradientBrush greenBackgroundBrush = new LinearGradientBrush();
            greenBackgroundBrush = new LinearGradientBrush();
            greenBackgroundBrush.StartPoint = new Point(0, 0);
            greenBackgroundBrush.EndPoint = new Point(0, 1);
            greenBackgroundBrush.GradientStops.Add(new GradientStop(
                Color.FromArgb(255, 23, 247, 0), 0.0));
            greenBackgroundBrush.GradientStops.Add(new GradientStop(
                Color.FromArgb(255, 0, 114, 0), 0.0));
            grid_CreateConfigButton.Background = greenBackgroundBrush;
            shadow = (DropShadowEffect)(grid_CreateConfigButtonBorder.Effect);
            shadow.Opacity = 0;
            grid_CreateConfigButtonBorder.Effect = shadow;
            // Handling the press stops it bubbling to MouseDown handlers on ancestor elements.
            e.Handled = true;
        }

        /// <summary>
        /// Same hover colouring as the configuration entries: brightened unless it is the selected
        /// entry.
        /// </summary>
        private void tbx_NewConfig_MouseEnter(object sender, MouseEventArgs e)
        {
            TextBox tbx = sender as TextBox;
            if (tbx.Name != _selectedSettings)
            {
                //Brighten the text
                tbx.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 180, 0));
            }
        }

        private void tbx_NewConfig_MouseLeave(object sender, MouseEventArgs e)
        {
            TextBox tbx = sender as TextBox;
            Brush yellow = new SolidColorBrush(Color.FromArgb(255, 255, 180, 0));
            if (tbx.Foreground.ToString() == yellow.ToString())
            {
                //Revert text brightness
                tbx.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
            }
        }

        /// <summary>
        /// Records the "new configuration" entry as the pressed element for its PreviewMouseUp
        /// check.
        /// </summary>
        private void tbx_NewConfig_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBox tbx = (TextBox)e.Source;
            _mouseDownName = tbx.Name;
        }

        /// <summary>
        /// Opens the create dialog: the Make Default box is offered only when no configuration is
        /// default yet, the name box is cleared and focused, and the overlay becomes clickable and
        /// fades in over 0.5 seconds.
        /// </summary>
        private void ShowCreateNewConfig()
        {
            //Check if there are default configurations available..
            check_MakeDefault.Visibility = Visibility.Visible;
            check_MakeDefault.IsChecked = false;
            // One default found is enough to hide the checkbox, which keeps creation from adding a
            // second default.
            foreach (NamedConfiguration config in Config.namedConfigs)
            {
                if (config.IsDefault)
                {
                    check_MakeDefault.Visibility = Visibility.Collapsed;
                    break;
                }
            }
            tbx_CreateNewConfig.Text = "";
            tbx_CreateNewConfig.Focus();

            Storyboard sb = new Storyboard();
            sb.Duration = new Duration(TimeSpan.FromSeconds(0.5));
            DoubleAnimation da = new DoubleAnimation(0, 1, sb.Duration);
            sb.Children.Add(da);

            // The overlay takes mouse input immediately, before its fade finishes, so clicks
            // cannot reach the page underneath.
            grid_CreateConfigBlackout.IsHitTestVisible = true;
            Storyboard.SetTarget(da, grid_CreateConfigBlackout);
            Storyboard.SetTargetProperty(da, new PropertyPath(Grid.OpacityProperty));
            sb.Begin();
        }

        /// <summary>
        /// Closes the create dialog: mouse input is turned off at once and the overlay fades out
        /// over 0.25 seconds.
        /// </summary>
        private void HideCreateNewConfig()
        {
            Storyboard sb = new Storyboard();
            sb.Duration = new Duration(TimeSpan.FromSeconds(0.25));
            DoubleAnimation da = new DoubleAnimation(1, 0, sb.Duration);
            sb.Children.Add(da);

            grid_CreateConfigBlackout.IsHitTestVisible = false;
            Storyboard.SetTarget(da, grid_CreateConfigBlackout);
            Storyboard.SetTargetProperty(da, new PropertyPath(Grid.OpacityProperty));
            sb.Begin();
        }

        /// <summary>
        /// Highlights the entry and opens the create dialog, and clears the highlight of the
        /// previously selected entry. _selectedSettings is left as it was, so the earlier page
        /// stays the selected one.
        /// </summary>
        private void tbx_NewConfig_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            TextBox tbx = (TextBox)e.Source;
            if (tbx.Name == _mouseDownName)
            {
                //Highlight this
                tbx.Background = new SolidColorBrush(Color.FromArgb(255, 86, 170, 255));

                //Bring the create configuration popup
                ShowCreateNewConfig();

                //Revert the page settings background
                if (_selectedSettings != null)
                {
                    object obj = FindName(_selectedSettings);
                    if (obj != null)
                    {
                        TextBox prev = (TextBox)obj;
                        prev.Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                    }
                }
            }
            _mouseDownName = null;
        }

        /// <summary>
        /// A press on the dark overlay itself; pressing the dialog's buttons does not reach here
        /// because their MouseDown handlers mark the event handled.
        /// </summary>
        private void grid_CreateConfigBlackout_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Grid dest = sender as Grid;
            _mouseDownName = dest.Name;
        }

        /// <summary>
        /// Releasing on the overlay that was pressed closes the dialog without creating anything.
        /// </summary>
        private void grid_CreateConfigBlackout_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Grid dest = sender as Grid;
            if (_mouseDownName == dest.Name)
            {
                //Hide the white overlay -- animate fade out
                HideCreateNewConfig();
            }
            _mouseDownName = null;
        }

        /// <summary>
        /// Restores the duplicate button's released look when the pointer leaves it.
        /// </summary>
        private void grid_DuplicateConfigButton_MouseLeave(object sender, MouseEventArgs e)
        {
            DropShadowEffect shadow = null;
            LinearGradientBrush greenBackgroundBrush = new LinearGradientBrush();
            greenBackgroundBrush.StartPoint = new Point(0, 0);
            greenBackgroundBrush.EndPoint = new Point(0, 1);
            greenBackgroundBrush.GradientStops.Add(new GradientStop(
                Color.FromArgb(255, 23, 247, 0), 0.0));
            greenBackgroundBrush.GradientStops.Add(new GradientStop(
                Color.FromArgb(255, 0, 114, 0), 0.65));
            grid_DuplicateConfigButton.Background = greenBackgroundBrush;
            shadow = (DropShadowEffect)(grid_DuplicateConfigButtonBorder.Effect);
            shadow.Opacity = .4;
            grid_DuplicateConfigButtonBorder.Effect = shadow;
        }

        /// <summary>
        /// Pressed look for the duplicate button, recording its Name for the release check and
        /// stopping the press from bubbling.
        /// </summary>
        private void grid_DuplicateConfigButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _mouseDownName = (e.Source as Grid).Name;
            DropShadowEffect shadow = null;
            LinearGradientBrush greenBackgroundBrush = new LinearGradientBrush();
            greenBackgroundBrush = new LinearGradientBrush();
            greenBackgroundBrush.StartPoint = new Point(0, 0);
            greenBackgroundBrush.EndPoint = new Point(0, 1);
            greenBackgroundBrush.GradientStops.Add(new GradientStop(
                Color.FromArgb(255, 23, 247, 0), 0.0));
            greenBackgroundBrush.GradientStops.Add(new GradientStop(
                Color.FromArgb(255, 0, 114, 0), 0.0));
            grid_DuplicateConfigButton.Background = greenBackgroundBrush;
            shadow = (DropShadowEffect)(grid_DuplicateConfigButtonBorder.Effect);
            shadow.Opacity = 0;
            grid_DuplicateConfigButtonBorder.Effect = shadow;
            e.Handled = true;
        }

        /// <summary>
        /// Duplicate button release: same validation order as the create button, then
        /// Config.DuplicateConfig copies duplicateConfigName under the typed name, with a true
        /// result treated as a name clash. On success the copy is added to the menu, selected as
        /// though clicked, and the dialog closes.
        /// </summary>
        private void grid_DuplicateConfigButton_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Grid dest = e.Source as Grid;
            if (_mouseDownName == dest.Name)
            {
                DropShadowEffect shadow = null;
                LinearGradientBrush greenBackgroundBrush = new LinearGradientBrush();
                greenBackgroundBrush.StartPoint = new Point(0, 0);
                greenBackgroundBrush.EndPoint = new Point(0, 1);
                greenBackgroundBrush.GradientStops.Add(new GradientStop(
                    Color.FromArgb(255, 23, 247, 0), 0.0));
                greenBackgroundBrush.GradientStops.Add(new GradientStop(
                    Color.FromArgb(255, 0, 114, 0), 0.65));
                grid_DuplicateConfigButton.Background = greenBackgroundBrush;
                shadow = (DropShadowEffect)(grid_DuplicateConfigButtonBorder.Effect);
                shadow.Opacity = .4;
                grid_DuplicateConfigButtonBorder.Effect = shadow;

                string configurationName = tbx_DuplicateConfig.Text;
                string tbxNameWithoutSpaces = RemoveSpecialChars(configurationName);
                char invalidChar = hasInvalidChar(configurationName);

                if (string.IsNullOrEmpty(configurationName))
                {
                    //Check for empty name
                    MyMessageBox errorMessage = new MyMessageBox("Whoops-a-Daisy", "Please enter a configuration name before proceeding.", ButtonOptions.Ok, System.Drawing.SystemIcons.Exclamation);
                    errorMessage.ShowDialog();
                }
                else if (invalidChar != 'V')
                {
                    //Check for invalid characters
                    MyMessageBox errorMessage = new MyMessageBox("Whoops-a-Daisy", "Configuration name contains the invalid character " + invalidChar.ToString() + "\n(Characters that are not allowed: \\ | : \" / ? < > *)", ButtonOptions.Ok, System.Drawing.SystemIcons.Exclamation);
                    errorMessage.ShowDialog();
                }
                else if (Config.DuplicateConfig(configurationName, check_DuplicateMakeDefault.IsChecked.Value, duplicateConfigName))
                {
                    //Check if name is already taken
                    MyMessageBox errorMessage = new MyMessageBox("Whoops-a-Daisy", "Configuration name already exists.", ButtonOptions.Ok, System.Drawing.SystemIcons.Exclamation);
                    // Only a true result from DuplicateConfig leads here; any other result means
                    // the copy was made.
                    errorMessage.ShowDialog();
                }
                else
                {
                    //Get the named configuration object
                    PriteNix.App_Code.Config.currentlySavedConfig = Config.namedConfigs.Find(x => x.ConfigurationName == configurationName);
                    //Add it to the menu list
                    AddToMenuConfigs(PriteNix.App_Code.Config.currentlySavedConfig);

                    //Show the user the new duplicated configurations settings screen right now..
                    //Set mouse down..
                    _mouseDownName = "tbx1_" + tbxNameWithoutSpaces;
                    // The token must hold the new entry's element name before this direct call, or
                    // the handler would ignore it as a mismatched click.
                    this.grid_Menu_Option_MouseUp((TextBox)FindName("tbx1_" + tbxNameWithoutSpaces), null);

                    //Run inits
                    HideDuplicateConfig();
                }
            }
            _mouseDownName = null;
        }

        /// <summary>
        /// Resets the dialog title to its prefix, turns off the overlay's mouse input and fades it
        /// out over 0.25 seconds.
        /// </summary>
        private void HideDuplicateConfig()
        {
            txtbx_DuplicateConfigTitle.Text = "Duplicate Configuration: ";
            Storyboard sb = new Storyboard();
            sb.Duration = new Duration(TimeSpan.FromSeconds(0.25));
            DoubleAnimation da = new DoubleAnimation(1, 0, sb.Duration);
            sb.Children.Add(da);

            grid_DuplicateConfigBlackout.IsHitTestVisible = false;
            Storyboard.SetTarget(da, grid_DuplicateConfigBlackout);
            Storyboard.SetTargetProperty(da, new PropertyPath(Grid.OpacityProperty));
            sb.Begin();
        }

        /// <summary>
        /// Opens the duplicate dialog titled with the source name, offers Make Default only when no
        /// default exists, proposes a free name, and fades the overlay in over 0.5 seconds.
        /// </summary>
        private void ShowDuplicateConfig()
        {
            txtbx_DuplicateConfigTitle.Text = "Duplicate Configuration: " + duplicateConfigName;

            //Check if there are default configurations available..
            check_DuplicateMakeDefault.Visibility = Visibility.Visible;
            check_DuplicateMakeDefault.IsChecked = false;
            foreach (NamedConfiguration config in Config.namedConfigs)
            {
                if (config.IsDefault)
                {
                    check_DuplicateMakeDefault.Visibility = Visibility.Collapsed;
                    break;
                }
            }
            // Tries the source name followed by 1 through 20 and keeps the first that no
            // configuration uses; for "Lab" with "Lab1" and "Lab2" taken it proposes "Lab3". If
            // all twenty are taken, guessNumber stays 0 and the proposal is "Lab0".
            int guessNumber = 0;
            for (int i = 1; i <= 20; i++)
            {
                //Find the first number w/o a configuration name
                if (Config.namedConfigs.Find(x => x.ConfigurationName == (duplicateConfigName + i.ToString())) == null)
                {
                    guessNumber = i;
                    break;
                }
            }
            // The proposed name is only a starting value; the user's edited text is what the
            // duplicate button validates.
            tbx_DuplicateConfig.Text = duplicateConfigName + guessNumber.ToString();
            tbx_DuplicateConfig.Focus();

            Storyboard sb = new Storyboard();
            sb.Duration = new Duration(TimeSpan.FromSeconds(0.5));
            DoubleAnimation da = new DoubleAnimation(0, 1, sb.Duration);
            sb.Children.Add(da);

            grid_DuplicateConfigBlackout.IsHitTestVisible = true;
            Storyboard.SetTarget(da, grid_DuplicateConfigBlackout);
            Storyboard.SetTargetProperty(da, new PropertyPath(Grid.OpacityProperty));
            sb.Begin();
        }

        /// <summary>
        /// Records a press on the duplicate overlay for the matching release check.
        /// </summary>
        private void grid_DuplicateConfigBlackout_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Grid dest = sender as Grid;
            _mouseDownName = dest.Name;
        }

        /// <summary>
        /// Releasing on the pressed overlay closes the duplicate dialog without copying.
        /// </summary>
        private void grid_DuplicateConfigBlackout_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Grid dest = sender as Grid;
            if (_mouseDownName == dest.Name)
            {
                //Hide the white overlay -- animate fade out
                HideDuplicateConfig();
            }
            _mouseDownName = null;
        }

        /// <summary>
        /// Makes configName the default. Nothing changes if it is already default; if another
        /// configuration is default the two are swapped, otherwise configName becomes default with
        /// no other change.
        /// </summary>
        private void MakeDefaultConfiguration(string configName)
        {
            bool alreadyDefault = false;
            string defaultConfigName = "";
            bool hasExistingDefault = false;
            foreach(NamedConfiguration config in Config.namedConfigs)
            {
                if(config.IsDefault)
                {
                    hasExistingDefault = true;
                    if (config.ConfigurationName == configName)
                    {
                        alreadyDefault = true;
                    }
                    else
                    {
                        // If several configurations were marked default, the last one in list
                        // order that is not the target is the one that gets replaced.
                        defaultConfigName = config.ConfigurationName;
                    }
                }
            }

            if(!alreadyDefault)
            {
                //Check if we should make it a default
                if (hasExistingDefault)
                {
                    UpdateDefaultConfig(defaultConfigName, configName);
                }
                else
                {
                    MakeConfigDefault(configName);
                }
            }
        }

        /// <summary>
        /// Marks configName as default in the saved settings, adds "[Default]" to its menu text,
        /// and reloads the working configuration's barcodes if one is loaded.
        /// </summary>
        private void MakeConfigDefault(string configName)
        {
            //Update the configuration within Config Saved Object
            Config.MakeConfigDefault(configName);

            //Update the menu UI
            string newConfigName = RemoveSpecialChars(configName);
            // Only the text changes; the element name stays the same because it was built from the
            // name without the suffix.
            object obj = FindName("tbx1_" + newConfigName);
            if (obj != null)
            {
                ((TextBox)obj).Text = configName + "[Default]";
            }

            //Reload barcodes!
            if (_config.getWorkingConfigName() != "")
            {
                _config.ReloadBarcodes();
            }

        }

        /// <summary>
        /// Moves the default flag from alreadyDefaultName to configName in the saved settings, then
        /// relabels both menu entries: the old default shows its plain name, the new one gains
        /// "[Default]". Barcodes of the working configuration are reloaded afterwards.
        /// </summary>
        private void UpdateDefaultConfig(string alreadyDefaultName, string configName)
        {
            //Update the configuration within Config Saved Object
            Config.UpdateConfigDefault(alreadyDefaultName, configName);

            //Update the menu UI
            string formerConfigName = RemoveSpecialChars(alreadyDefaultName);
            // Either entry may be missing from the menu; FindName then returns null and that
            // relabel is skipped.
            object obj = FindName("tbx1_" + formerConfigName);
            if (obj != null)
            {
                ((TextBox)obj).Text = alreadyDefaultName;
            }
            string newConfigName = RemoveSpecialChars(configName);
            obj = FindName("tbx1_" + newConfigName);
            if (obj != null)
            {
                ((TextBox)obj).Text = configName + "[Default]";
            }

            //Reload barcodes!
            if (_config.getWorkingConfigName() != "")
            {
                _config.ReloadBarcodes();
            }
        }

        /// <summary>
        /// Restores the rename button's released look when the pointer leaves.
        /// </summary>
        private void grid_RenameConfigButton_MouseLeave(object sender, MouseEventArgs e)
        {
            DropShadowEffect shadow = null;
            LinearGradientBrush greenBackgroundBrush = new LinearGradientBrush();
            greenBackgroundBrush.StartPoint = new Point(0, 0);
            greenBackgroundBrush.EndPoint = new Point(0, 1);
            greenBackgroundBrush.GradientStops.Add(new GradientStop(
                Color.FromArgb(255, 23, 247, 0), 0.0));
            greenBackgroundBrush.GradientStops.Add(new GradientStop(
                Color.FromArgb(255, 0, 114, 0), 0.65));
            grid_RenameConfigButton.Background = greenBackgroundBrush;
            shadow = (DropShadowEffect)(grid_RenameConfigButtonBorder.Effect);
            shadow.Opacity = .4;
            grid_RenameConfigButtonBorder.Effect = shadow;
        }

        /// <summary>
        /// Pressed look for the rename button, recording its Name for the release check and
        /// stopping the press from bubbling.
        /// </summary>
        private void grid_RenameConfigButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _mouseDownName = (e.Source as Grid).Name;
            DropShadowEffect shadow = null;
            LinearGradientBrush greenBackgroundBrush = new LinearGradientBrush();
            greenBackgroundBrush = new LinearGradientBrush();
            greenBackgroundBrush.StartPoint = new Point(0, 0);
            greenBackgroundBrush.EndPoint = new Point(0, 1);
            greenBackgroundBrush.GradientStops.Add(new GradientStop(
                Color.FromArgb(255, 23, 247, 0), 0.0));
            greenBackgroundBrush.GradientStops.Add(new GradientStop(
                Color.FromArgb(255, 0, 114, 0), 0.0));
            grid_RenameConfigButton.Background = greenBackgroundBrush;
            shadow = (DropShadowEffect)(grid_RenameConfigButtonBorder.Effect);
            shadow.Opacity = 0;
            grid_RenameConfigButtonBorder.Effect = shadow;
            e.Handled = true;
        }

        /// <summary>
        /// Rename button release. Checks run in this order: an unchanged name just closes the
        /// dialog, then empty name, forbidden character, name already taken, and unreadable old
        /// data each show an error. Otherwise the old configuration is removed and a new one is
        /// created from its saved JSON under the new name, added to the menu, selected and the
        /// dialog closed.
        /// </summary>
        private void grid_RenameConfigButton_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Grid dest = e.Source as Grid;
            if (_mouseDownName == dest.Name)
            {
                DropShadowEffect shadow = null;
                LinearGradientBrush greenBackgroundBrush = new LinearGradientBrush();
                greenBackgroundBrush.StartPoint = new Point(0, 0);
                greenBackgroundBrush.EndPoint = new Point(0, 1);
                greenBackgroundBrush.GradientStops.Add(new GradientStop(
                    Color.FromArgb(255, 23, 247, 0), 0.0));
                greenBackgroundBrush.GradientStops.Add(new GradientStop(
                    Color.FromArgb(255, 0, 114, 0), 0.65));
                grid_RenameConfigButton.Background = greenBackgroundBrush;
                shadow = (DropShadowEffect)(grid_RenameConfigButtonBorder.Effect);
                shadow.Opacity = .4;
                grid_RenameConfigButtonBorder.Effect = shadow;

                string configurationName = tbx_RenameConfig.Text;
                string tbxNameWithoutSpaces = RemoveSpecialChars(configurationName);
                char invalidChar = hasInvalidChar(configurationName);

                // Unlike create and duplicate, the name clash is checked here with an exact,
                // case-sensitive comparison against every saved configuration.
                bool nameTaken = false;
                foreach (NamedConfiguration config in Config.namedConfigs)
                {
                    if (config.ConfigurationName == configurationName)
                    {
                        nameTaken = true;
                        break;
                    }
                }

                // The old configuration's JSON is read before any check runs; an empty result
                // means no matching file or a read error, and blocks the rename.
                string previousConfigurationJson = GetConfigDataFromFile(renamedConfig);


                // Clicking rename with the same name closes the dialog quietly instead of
                // reporting the name as taken.
                if(configurationName == renamedConfig)
                {
                    //If we simply click the rename button, it doesn't allow name change but also doesn't prompt the user for changing to the same name..
                    HideRenameConfig();
                }
                else if (string.IsNullOrEmpty(configurationName))
                {
                    //Check for empty name
                    MyMessageBox errorMessage = new MyMessageBox("Whoops-a-Daisy", "Please enter a configuration name before proceeding.", ButtonOptions.Ok, System.Drawing.SystemIcons.Exclamation);
                    errorMessage.ShowDialog();
                }
                else if (invalidChar != 'V')
                {
                    //Check for invalid characters
                    MyMessageBox errorMessage = new MyMessageBox("Whoops-a-Daisy", "Configuration name contains the invalid character " + invalidChar.ToString() + "\n(Characters that are not allowed: \\ | : \" / ? < > *)", ButtonOptions.Ok, System.Drawing.SystemIcons.Exclamation);
                    errorMessage.ShowDialog();
                }
                else if (nameTaken)
                {
                    //Check if name is already taken
                    MyMessageBox errorMessage = new MyMessageBox("Whoops-a-Daisy", "Configuration Name " + configurationName + " already exists.", ButtonOptions.Ok, System.Drawing.SystemIcons.Exclamation);
                    errorMessage.ShowDialog();
                }
                //Check if we were unable to retrieve data from the configuration name..
                else if (string.IsNullOrEmpty(previousConfigurationJson))
                {
                    MyMessageBox errorMessage = new MyMessageBox("Whoops-a-Daisy", "Could not rename this configuration!", ButtonOptions.Ok, System.Drawing.SystemIcons.Exclamation);
                    errorMessage.ShowDialog();
                }
                else
                {
                    //Create a new json file for this configuration, containing the previous settings
                    DeleteRenameConfig(renamedConfig);
                    // The old entry, including its menu item and registered element name, is
                    // removed just before this line, so the new entry's name can be registered
                    // without clashing when the new configuration reuses the same encoded name;
                    // the JSON captured earlier carries the old settings into the new
                    // configuration.
                    Config.RenameConfig(configurationName, previousConfigurationJson);

                    //Get the named configuration object
                    PriteNix.App_Code.Config.currentlySavedConfig = Config.namedConfigs.Find(x => x.ConfigurationName == configurationName);

                    //Add it to the menu list
                    AddToMenuConfigs(PriteNix.App_Code.Config.currentlySavedConfig);

                    //Show the user the settings screen right now..
                    //Set mouse down..
                    _mouseDownName = "tbx1_" + tbxNameWithoutSpaces;
                    // Selects the renamed entry as though it was clicked, using the same
                    // token-then-direct-call pattern as create and duplicate.
                    this.grid_Menu_Option_MouseUp((TextBox)FindName("tbx1_" + tbxNameWithoutSpaces), null);

                    //Run inits
                    HideRenameConfig();
                }
            }
            _mouseDownName = null;
        }

        /// <summary>
        /// Returns the text of the matching file in namedConfigDir, or an empty string when no file
        /// matches, the folder is empty, or reading throws; exceptions are logged and not passed
        /// on.
        /// </summary>
        private string GetConfigDataFromFile(string configName)
        {
            string configJson = "";
            try
            {
                // GetFiles lists only the top level of the folder, so files in subfolders are
                // never matched.
                string[] files = Directory.GetFiles(Config.namedConfigDir);
                if (files != null && files.Length > 0)
                {
                    foreach (var fileName in files)
                    {
                        // The match is on the whole file name, using the renamedConfig field.
                        if (Path.GetFileName(fileName) == renamedConfig + ".json")
                        {
                            configJson = File.ReadAllText(fileName);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Config.LogException(ex);
            }
            return configJson;
        }

        /// <summary>
        /// Resets the rename dialog title, turns off its overlay's mouse input and fades it out
        /// over 0.25 seconds.
        /// </summary>
        private void HideRenameConfig()
        {
            txtbx_RenameConfigTitle.Text = "Rename Configuration: ";
            Storyboard sb = new Storyboard();
            sb.Duration = new Duration(TimeSpan.FromSeconds(0.25));
            DoubleAnimation da = new DoubleAnimation(1, 0, sb.Duration);
            sb.Children.Add(da);

            grid_RenameConfigBlackout.IsHitTestVisible = false;
            Storyboard.SetTarget(da, grid_RenameConfigBlackout);
            Storyboard.SetTargetProperty(da, new PropertyPath(Grid.OpacityProperty));
            sb.Begin();
        }

        /// <summary>
        /// Opens the rename dialog titled with the current name; the name box starts empty, unlike
        /// the duplicate dialog, which proposes a name.
        /// </summary>
        private void ShowRenameConfig()
        {
            txtbx_RenameConfigTitle.Text = "Rename Configuration: " + renamedConfig;
            tbx_RenameConfig.Text = "";
            tbx_RenameConfig.Focus();

            Storyboard sb = new Storyboard();
            sb.Duration = new Duration(TimeSpan.FromSeconds(0.5));
            DoubleAnimation da = new DoubleAnimation(0, 1, sb.Duration);
            sb.Children.Add(da);

            grid_RenameConfigBlackout.IsHitTestVisible = true;
            Storyboard.SetTarget(da, grid_RenameConfigBlackout);
            Storyboard.SetTargetProperty(da, new PropertyPath(Grid.OpacityProperty));
            sb.Begin();
        }

        /// <summary>
        /// Records a press on the rename overlay for the matching release check.
        /// </summary>
        private void grid_RenameConfigBlackout_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Grid dest = sender as Grid;
            _mouseDownName = dest.Name;
        }

        /// <summary>
        /// Releasing on the pressed overlay closes the rename dialog without renaming.
        /// </summary>
        private void grid_RenameConfigBlackout_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Grid dest = sender as Grid;
            if (_mouseDownName == dest.Name)
            {
                //Hide the white overlay -- animate fade out
                HideRenameConfig();
            }
            _mouseDownName = null;
        }

        /// <summary>
        /// Removes a configuration as part of a rename, without asking. A configuration not loaded
        /// in _config goes through the Unregister*List calls; the loaded one goes through the
        /// Unregister*ListNames calls plus UnregisterDownloads. Both branches also call
        /// UnregisterADFRulesList, which DeleteConfig does not.
        /// </summary>
        private void DeleteRenameConfig(string configName)
        {
            if (_config.getWorkingConfigName() != configName)
            {
                _config.UnregisterNetworkList(configName, RemoveSpecialChars(configName));
                _config.UnregisterConnectedDeviceList(configName, RemoveSpecialChars(configName));
                _config.UnregisterADFRulesList(configName, RemoveSpecialChars(configName));
                _config.UnregisterURLList(configName, RemoveSpecialChars(configName));
                _config.UnregisterAppList(configName, RemoveSpecialChars(configName));
            }
            else
            {
                _config.UnregisterNetworkListNames(configName, RemoveSpecialChars(configName));
                _config.UnregisterConnectedDeviceListNames(configName, RemoveSpecialChars(configName));
                _config.UnregisterADFRulesList(configName, RemoveSpecialChars(configName));
                _config.UnregisterURLListNames(configName, RemoveSpecialChars(configName));
                _config.UnregisterAppListNames(configName, RemoveSpecialChars(configName));
                _config.UnregisterDownloads();
            }
            // The result of DeleteNamedConfiguration is not checked here; the menu entry is
            // removed regardless.
            Config.DeleteNamedConfiguration(configName);
            UnregisterConfigNames(configName);
        }

        /// <summary>
        /// Deletes a configuration after a Yes/No confirmation, unregistering its lists in the same
        /// two ways as DeleteRenameConfig. The menu entry is removed and success reported only when
        /// Config.DeleteNamedConfiguration returns true; otherwise an error is shown and the entry
        /// stays.
        /// </summary>
        private void DeleteConfig(string configName)
        {
            if (new MyMessageBox("Delete?", new StringBuilder().Append("Are you sure you want to delete the configuration " + configName + "?").ToString(), ButtonOptions.YesNo, System.Drawing.SystemIcons.Information).ShowDialog().Value)
            {
                //Check if the configuration was the saved config we were using..
                if (_config.getWorkingConfigName() != configName)
                {
                    _config.UnregisterNetworkList(configName, RemoveSpecialChars(configName));
                    _config.UnregisterConnectedDeviceList(configName, RemoveSpecialChars(configName));
                    _config.UnregisterURLList(configName, RemoveSpecialChars(configName));
                    _config.UnregisterAppList(configName, RemoveSpecialChars(configName));
                }
                else
                {
                    _config.UnregisterNetworkListNames(configName, RemoveSpecialChars(configName));
                    _config.UnregisterConnectedDeviceListNames(configName, RemoveSpecialChars(configName));
                    _config.UnregisterURLListNames(configName, RemoveSpecialChars(configName));
                    _config.UnregisterAppListNames(configName, RemoveSpecialChars(configName));
                    _config.UnregisterDownloads();
                }

                // The lists are unregistered before this call, so they are already detached even
                // when the deletion then fails.
                if (Config.DeleteNamedConfiguration(configName))
                {
                    UnregisterConfigNames(configName);
                    new MyMessageBox("Deleted", new StringBuilder().Append("The \"").Append(configName).Append("\" configuration was successfully deleted.").ToString(), ButtonOptions.Ok, System.Drawing.SystemIcons.Information).ShowDialog();
                }
                else
                {
                    new MyMessageBox("Delete Failed", new StringBuilder().Append("The \"").Append(configName).Append("\" configuration failed to delete.").ToString(), ButtonOptions.Ok, System.Drawing.SystemIcons.Error).ShowDialog();
                }
            }
        }

        /// <summary>
        /// Removes a configuration from the window: collapses the configuration page if that
        /// configuration is the one loaded, then detaches the menu entry's six handlers,
        /// unregisters its element name and removes it from the menu. The entry must exist, since
        /// its lookup result is used without a null check.
        /// </summary>
        private void UnregisterConfigNames(string configName)
        {
            //Unload From Screen
            if (_config.getWorkingConfigName() == configName)
            {
                //This is the configuration we have selected.  Deselect it..
                _config.Visibility = Visibility.Collapsed;
            }

            //From Menu
            TextBox tbx = FindName("tbx1_" + RemoveSpecialChars(configName)) as TextBox;

            tbx.MouseEnter -= tbx_Menu_MouseEnter;
            tbx.MouseLeave -= tbx_Menu_MouseLeave;
            tbx.PreviewMouseLeftButtonDown -= grid_Menu_Option_MouseDown;
            tbx.PreviewMouseLeftButtonUp -= grid_Menu_Option_MouseUp;
            tbx.PreviewMouseRightButtonDown -= MenuItem_PreviewMouseRightButtonDown;
            tbx.PreviewMouseRightButtonUp -= MenuItem_PreviewMouseRightButtonUp;
            // Unregistering frees the name, so a configuration with the same encoded name can be
            // registered again later, as renaming relies on.
            UnregisterName(tbx.Name);
            stack_InnerMenu.Children.Remove(tbx);
        }

        /// <summary>
        /// Runs when the Configuration control deletes a configuration itself: the page is
        /// collapsed unconditionally, then the named menu entry is detached and removed in the same
        /// steps as UnregisterConfigNames.
        /// </summary>
        private void _config_OnConfigurationDeleted(string configName)
        {
            //Unload From Screen
            _config.Visibility = Visibility.Collapsed;

            //From Menu
            TextBox tbx = FindName("tbx1_" + RemoveSpecialChars(configName)) as TextBox;
            
            tbx.MouseEnter -= tbx_Menu_MouseEnter;
            tbx.MouseLeave -= tbx_Menu_MouseLeave;
            tbx.PreviewMouseLeftButtonDown -= grid_Menu_Option_MouseDown;
            tbx.PreviewMouseLeftButtonUp -= grid_Menu_Option_MouseUp;
            tbx.PreviewMouseRightButtonDown += MenuItem_PreviewMouseRightButtonDown;
            tbx.PreviewMouseRightButtonUp += MenuItem_PreviewMouseRightButtonUp;
            UnregisterName(tbx.Name);
            stack_InnerMenu.Children.Remove(tbx);
        }
    }
}
