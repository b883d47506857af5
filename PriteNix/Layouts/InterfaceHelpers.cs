/*
 * Declares the delegate types that the PriteNix layout controls use as event signatures, plus an
 * enum of button sets for dialogs. Most settings come in pairs: a Changed delegate that carries
 * the entered values and a parameterless Canceled delegate. List entries instead use
 * Checked/Unchecked pairs that pass the WPF CheckBox itself. Each delegate returns void, and an
 * event raised with ?.Invoke, as ListSelector does, does nothing when no handler is attached.
 */
namespace PriteNix.Layouts
{
    /// <summary>
    /// A delegate is like an interface method. When it is set to a class instance, a component's 
    /// C# code would be able to call that object's C# code. Event delegates are executed when 
    /// the event is triggered.
    /// </summary>
    public delegate void SettingsChanged(string appName, bool enabled);
    /// <summary>
    /// The Canceled names are often singular while their Changed partners are plural
    /// (SettingsChanged, SettingCanceled), so check the exact spelling when subscribing.
    /// </summary>
    public delegate void SettingCanceled();

    /// <summary>
    /// PadZeroChanged passes the new value as a string, not a number, so any parsing is left to the
    /// handler.
    /// </summary>
    public delegate void PadZeroChanged(string timeout);
    public delegate void PadZeroCanceled();

    public delegate void SameSymbolTimeoutChanged(string timeout);
    public delegate void SameSymbolTimeoutCanceled();

    public delegate void DifferentSymbolTimeoutChanged(string appName);
    public delegate void DifferentSymbolTimeoutCanceled();

    public delegate void DebounceTimeoutChanged(string appName);
    public delegate void DebounceTimeoutCanceled();

    public delegate void PrefixSettingsChanged(string prefix);
    public delegate void PrefixSettingCanceled();

    public delegate void SuffixSettingsChanged(string suffix);
    public delegate void SuffixSettingCanceled();

    /// <summary>
    /// ListSelector's Ok handler raises this with Config.ConvertSleepContentToConfigValue of the
    /// checked radio text. Its Cancel handler raises it with the value held before that choice.
    /// Both paths pass an int, so the argument alone does not tell a handler whether the user
    /// confirmed or canceled.
    /// </summary>
    public delegate void ValueSelected(int selectedValue);

    public delegate void IlluminationValueSelected(string selectedValue);
    public delegate void PresentationValueSelected(string selectedValue);
    /// <summary>
    /// ZoomValueSelected has the same (int) signature as ValueSelected, but C# delegate types are
    /// distinct, so an instance of one cannot be assigned to an event of the other.
    /// </summary>
    public delegate void ZoomValueSelected(int selectedValue);

    public delegate void SelectEditNetwork(string ssid);
    public delegate void SelectEditURL(string labelName);
    public delegate void SelectEditApp(string appName);
    public delegate void SelectEditDevice(string deviceName);

    public delegate void AppLyncHomePageChanged(string url);
    public delegate void AppLyncHomePageCanceled();

    public delegate void HomeAppSettingsChanged(string appName);
    public delegate void HomeAppSettingCanceled();

    public delegate void BrowserAppSettingsChanged(string appName);
    public delegate void BrowserAppSettingCanceled();

    /// <summary>
    /// There are 21 positional parameters: 19 strings followed by the two bools. Swapping two
    /// string arguments still compiles, so the code that raises the event and every handler must
    /// keep this exact order. prefixLength and port also arrive as text.
    /// </summary>
    public delegate void NetworkSettingsChanged(string ttlsphase2, string peapphase2,
        string anonIdentity, string domain, string identity, string userCert,
        string caCert, string eapPass, string ipSettingMethod, string ipAddress,
        string gateway, string prefixLength, string DNS1, string DNS2, string proxyMethod,
        string hostName, string port, string bypassProxy, string pacUrl, bool doNotValidate, 
        bool doNotProvide);
    public delegate void NetworkSettingCanceled();

    /// <summary>
    /// All six parameters are strings, so the same ordering caution applies: type, ipAddress,
    /// subNet, gateway, DNS1, DNS2.
    /// </summary>
    public delegate void EthernetSettingsChanged(string type, string ipAddress, string subNet,
        string gateway, string DNS1, string DNS2);
    public delegate void EthernetSettingCanceled();

    public delegate void AppLyncPasswordSettingsChanged(string appLyncPass);
    public delegate void AppLyncPasswordSettingCanceled();

    public delegate void ScreenLockSettingsChanged(string password);
    public delegate void ScreenLockSettingCanceled();

    public delegate void LockdownPasswordSettingsChanged(string lockPass);
    public delegate void LockdownPasswordSettingCanceled();

    public delegate void CurrentKeySettingsChanged(string password);
    public delegate void CurrentKeySettingCanceled();

    public delegate void NewKeySettingsChanged(string password);
    public delegate void NewKeySettingCanceled();

    public delegate void ServiceKeySettingsChanged(string password);
    public delegate void ServiceKeySettingCanceled();

    public delegate void SelectEditDesktopShortcuts(string name);
    public delegate void SelectEditLaunchApps(string ruleName);
    public delegate void SelectEditClearAppsCache(string ruleName);
    public delegate void SelectEditClearAppsData(string ruleName);
    public delegate void SelectEditADFRule(string ruleName);
    public delegate void SelectEditAL3(string url);
    public delegate void SelectEditSU0(string url);
    public delegate void SelectEditAL4(string name);
    public delegate void SelectEditFD1(string name);

    public delegate void SoundSettingsChanged(string sound);
    public delegate void SoundSettingCanceled();

    public delegate void LEDColorChanged(string sound);
    public delegate void LEDColorCanceled();

    /// <summary>
    /// The Checked/Unchecked pairs hand over the CheckBox instance rather than a value, so a
    /// handler can read its Content or IsChecked state directly.
    /// </summary>
    public delegate void LaunchAppsChecked(System.Windows.Controls.CheckBox check);
    public delegate void LaunchAppsUnchecked(System.Windows.Controls.CheckBox check);

    public delegate void DesktopShortcutsChecked(System.Windows.Controls.CheckBox check);
    public delegate void DesktopShortcutsUnchecked(System.Windows.Controls.CheckBox check);

    public delegate void ClearAppsCacheChecked(System.Windows.Controls.CheckBox check);
    public delegate void ClearAppsCacheUnchecked(System.Windows.Controls.CheckBox check);

    public delegate void ClearAppsDataChecked(System.Windows.Controls.CheckBox check);
    public delegate void ClearAppsDataUnchecked(System.Windows.Controls.CheckBox check);

    public delegate void ADFRuleChecked(System.Windows.Controls.CheckBox check);
    public delegate void ADFRuleUnchecked(System.Windows.Controls.CheckBox check);

    public delegate void AL3Checked(System.Windows.Controls.CheckBox check);
    public delegate void AL3Unchecked(System.Windows.Controls.CheckBox check);

    public delegate void SU0Checked(System.Windows.Controls.CheckBox check);
    public delegate void SU0Unchecked(System.Windows.Controls.CheckBox check);

    public delegate void AL4Checked(System.Windows.Controls.CheckBox check);
    public delegate void AL4Unchecked(System.Windows.Controls.CheckBox check);

    public delegate void FD1Checked(System.Windows.Controls.CheckBox check);
    public delegate void FD1Unchecked(System.Windows.Controls.CheckBox check);

    /// <summary>
    /// All three arguments are strings in the order type, path, password, so a swapped pair
    /// compiles silently.
    /// </summary>
    public delegate void AppLyncCertificateChanged(string type, string path, string password);
    public delegate void AppLyncCertificateCanceled();

    /// <summary>
    /// ConfigurationDeleted has no Canceled partner, so one event carries only the deleted name.
    /// </summary>
    public delegate void ConfigurationDeleted(string configName);

    public delegate void DeviceChecked(System.Windows.Controls.CheckBox check);
    public delegate void DeviceUnchecked(System.Windows.Controls.CheckBox check);

    public delegate void AppChecked(System.Windows.Controls.CheckBox check);
    public delegate void AppUnchecked(System.Windows.Controls.CheckBox check);

    public delegate void URLChecked(System.Windows.Controls.CheckBox check);
    public delegate void URLUnchecked(System.Windows.Controls.CheckBox check);

    public delegate void NetworkChecked(System.Windows.Controls.CheckBox check);
    public delegate void NetworkUnchecked(System.Windows.Controls.CheckBox check);

    /// <summary>
    /// The four bools keep the fixed order history, cookies, cached, form. For example, (true,
    /// false, false, false) selects history alone.
    /// </summary>
    public delegate void ClearBrowserDataChanged(bool history, bool cookies, bool cached, bool form);
    public delegate void ClearBrowserDataCanceled();

    /// <summary>
    /// This is a parameterless notification, so any state a handler needs must come from elsewhere.
    /// </summary>
    public delegate void ServerStartProgrammatic();

    public delegate void AsciiChartClosed();


    /// <summary>
    /// The members take the implicit values Ok = 0, OkCancel = 1 and YesNo = 2, so
    /// default(ButtonOptions) is Ok. Inserting a member before an existing one renumbers every
    /// member after it, which matters wherever these values are stored or cast to int.
    /// </summary>
    public enum ButtonOptions
    {
        Ok,
        OkCancel,
        YesNo
    }
}
