/*
 * Defines the JSON shape of a device setup: a server connection record, a registration prompt
 * record, and a large named configuration that is the root holding everything else. Most entries
 * in the root are Generic records (name, untyped value, flag); the rest are typed records for
 * Wi-Fi networks, paired devices, downloads, enrollment packages and similar, plus the enums they
 * use. Each property's JsonProperty key equals its C# name, so Newtonsoft.Json reads and writes
 * exactly these keys. The types hold no logic and share no state. Keys absent from input leave
 * defaults: null objects and lists, false flags, zero numbers, and the first member of each enum.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SellaVio
{
    /// <summary>
    /// Only groups the nested types, which outside code names as DataObjects.Type; being static, it
    /// cannot be instantiated.
    /// </summary>
    public static class DataObjects
    {
        /// <summary>
        /// [JsonObject] keeps the default opt-out member handling, so every public property here is
        /// read and written.
        /// </summary>
        [JsonObject]
        public class SetupServerConfiguration
        {
            /// <summary>
            /// Held as plain text; nothing in this type checks that it parses as an address.
            /// </summary>
            [JsonProperty("ServerIpAddress")]
            public string ServerIpAddress { get; set; }

            /// <summary>
            /// A missing key leaves 0. Newtonsoft also accepts a quoted number such as "8443" and
            /// converts it. Non-numeric text fails the whole deserialization.
            /// </summary>
            [JsonProperty("ServerPort")]
            public int ServerPort { get; set; }

            /// <summary>
            /// Only a path string; this type does not check that the file exists or is readable.
            /// </summary>
            [JsonProperty("SslCertPath")]
            public string SslCertPath { get; set; }

            /// <summary>
            /// Kept as text, so comparing versions through this property is ordinal: "1.10" sorts
            /// before "1.9".
            /// </summary>
            [JsonProperty("Version")]
            public string Version { get; set; }
        }

        [JsonObject]
        public class RegistrationConfiguration
        {
            /// <summary>
            /// False when the key is absent, so older JSON without it reads as not opted out.
            /// </summary>
            [JsonProperty("DoNotAskAgain")]
            public bool DoNotAskAgain { get; set; }

            [JsonProperty("AppName")]
            public string AppName { get; set; }
        }

        /// <summary>
        /// Root configuration record. The attribute key strings, not the C# property names, fix the
        /// wire format, so a rename that leaves the attribute alone stays compatible. Every Generic
        /// or typed property is independently nullable; input that omits a key leaves that property
        /// null rather than an empty Generic.
        /// </summary>
        [JsonObject]
        public class NamedConfiguration
        {
            /// <summary>
            /// Each element is an enum and is written as its underlying number (Server1 = 0 through
            /// Manual2 = 3) unless serializer settings add a string converter. When reading,
            /// Newtonsoft accepts either the member name or the number. List order follows the JSON
            /// array.
            /// </summary>
            [JsonProperty("BarcodeOption")]
            public List<BarcodeType> BarcodeOption { get; set; }

            [JsonProperty("Version")]
            public string Version { get; set; }

            /// <summary>
            /// Like every single Generic property below, this is null when the key is missing, so
            /// readers must check for null before touching Value or IncludeInOutput.
            /// </summary>
            [JsonProperty("RDA")]
            public Generic RDA { get; set; }

            /// <summary>
            /// Free text; nothing here requires it to be non-empty or unique among configurations.
            /// </summary>
            [JsonProperty("ConfigurationName")]
            public string ConfigurationName { get; set; }

            /// <summary>
            /// A plain flag per configuration; this type alone does not stop several configurations
            /// from all being marked true.
            /// </summary>
            [JsonProperty("IsDefault")]
            public bool IsDefault { get; set; }

            /// <summary>
            /// Each element is a full WIFI record. An absent key gives null, not an empty list, so
            /// iterating without a null check throws.
            /// </summary>
            [JsonProperty("Networks")]
            public List<WIFI> Networks { get; set; }

            [JsonProperty("ConnectedDevices")]
            public List<BT> ConnectedDevices { get; set; }

            [JsonProperty("ST0")]
            public Generic ST0 { get; set; }

            [JsonProperty("UD0")]
            public Generic UD0 { get; set; }

            [JsonProperty("AV0")]
            public Generic AV0 { get; set; }

            [JsonProperty("MV0")]
            public Generic MV0 { get; set; }

            [JsonProperty("SV0")]
            public Generic SV0 { get; set; }

            [JsonProperty("AP0")]
            public Generic AP0 { get; set; }

            [JsonProperty("DO0")]
            public Generic DO0 { get; set; }

            [JsonProperty("SB0")]
            public Generic SB0 { get; set; }

            [JsonProperty("AB0")]
            public Generic AB0 { get; set; }

            [JsonProperty("FS0")]
            public Generic FS0 { get; set; }

            [JsonProperty("SE0")]
            public Generic SE0 { get; set; }

            [JsonProperty("TZ0")]
            public Generic TZ0 { get; set; }

            [JsonProperty("LM0")]
            public Generic LM0 { get; set; }

            [JsonProperty("AR0")]
            public Generic AR0 { get; set; }

            [JsonProperty("NFC0")]
            public Generic NFC0 { get; set; }

            [JsonProperty("HA0")]
            public Generic HA0 { get; set; }

            [JsonProperty("BA0")]
            public Generic BA0 { get; set; }

            /// <summary>
            /// List of FileDownloads records, kept in the order they appear in the JSON array.
            /// </summary>
            [JsonProperty("Downloads")]
            public List<FileDownloads> Downloads { get; set; }

            [JsonProperty("GS0")]
            public Generic GS0 { get; set; }

            /// <summary>
            /// Unlike the single Generic entries, this holds any number of Generic records, in
            /// array order.
            /// </summary>
            [JsonProperty("ScannerSettings")]
            public List<Generic> ScannerSettings { get; set; }

            /// <summary>
            /// SE and SE0 are distinct keys, as are BA and BA0; a value stored under one is never
            /// read back through the other.
            /// </summary>
            [JsonProperty("SE")]
            public Generic SE { get; set; }

            [JsonProperty("BA")]
            public Generic BA { get; set; }

            [JsonProperty("SF")]
            public Generic SF { get; set; }

            [JsonProperty("PS")]
            public Generic PS { get; set; }

            [JsonProperty("KW")]
            public Generic KW { get; set; }

            [JsonProperty("AI")]
            public Generic AI { get; set; }

            [JsonProperty("PL")]
            public Generic PL { get; set; }

            [JsonProperty("KWM")]
            public Generic KWM { get; set; }

            [JsonProperty("BP")]
            public Generic BP { get; set; }

            [JsonProperty("BS")]
            public Generic BS { get; set; }

            [JsonProperty("CS")]
            public Generic CS { get; set; }

            [JsonProperty("LF")]
            public Generic LF { get; set; }

            /// <summary>
            /// SY0 through SY53 are 54 separate properties rather than an array. Adding SY54 needs
            /// a new property with its own matching attribute, and code cannot loop over them by
            /// index without reflection.
            /// </summary>
            [JsonProperty("SY0")]
            public Generic SY0 { get; set; }

            [JsonProperty("SY1")]
            public Generic SY1 { get; set; }

            [JsonProperty("SY2")]
            public Generic SY2 { get; set; }

            [JsonProperty("SY3")]
            public Generic SY3 { get; set; }

            [JsonProperty("SY4")]
            public Generic SY4 { get; set; }

            [JsonProperty("SY5")]
            public Generic SY5 { get; set; }

            [JsonProperty("SY6")]
            public Generic SY6 { get; set; }

            [JsonProperty("SY7")]
            public Generic SY7 { get; set; }

            [JsonProperty("SY8")]
            public Generic SY8 { get; set; }

            [JsonProperty("SY9")]
            public Generic SY9 { get; set; }

            [JsonProperty("SY10")]
            public Generic SY10 { get; set; }

            [JsonProperty("SY11")]
            public Generic SY11 { get; set; }

            [JsonProperty("SY12")]
            public Generic SY12 { get; set; }

            [JsonProperty("SY13")]
            public Generic SY13 { get; set; }

            [JsonProperty("SY14")]
            public Generic SY14 { get; set; }

            [JsonProperty("SY15")]
            public Generic SY15 { get; set; }

            [JsonProperty("SY16")]
            public Generic SY16 { get; set; }

            [JsonProperty("SY17")]
            public Generic SY17 { get; set; }

            [JsonProperty("SY18")]
            public Generic SY18 { get; set; }

            [JsonProperty("SY19")]
            public Generic SY19 { get; set; }

            [JsonProperty("SY20")]
            public Generic SY20 { get; set; }

            [JsonProperty("SY21")]
            public Generic SY21 { get; set; }

            [JsonProperty("SY22")]
            public Generic SY22 { get; set; }

            [JsonProperty("SY23")]
            public Generic SY23 { get; set; }

            [JsonProperty("SY24")]
            public Generic SY24 { get; set; }

            [JsonProperty("SY25")]
            public Generic SY25 { get; set; }

            [JsonProperty("SY26")]
            public Generic SY26 { get; set; }

            [JsonProperty("SY27")]
            public Generic SY27 { get; set; }

            [JsonProperty("SY28")]
            public Generic SY28 { get; set; }

            [JsonProperty("SY29")]
            public Generic SY29 { get; set; }

            [JsonProperty("SY30")]
            public Generic SY30 { get; set; }

            [JsonProperty("SY31")]
            public Generic SY31 { get; set; }

            [JsonProperty("SY32")]
            public Generic SY32 { get; set; }

            [JsonProperty("SY33")]
            public Generic SY33 { get; set; }

            [JsonProperty("SY34")]
            public Generic SY34 { get; set; }

            [JsonProperty("SY35")]
            public Generic SY35 { get; set; }

            [JsonProperty("SY36")]
            public Generic SY36 { get; set; }

            [JsonProperty("SY37")]
            public Generic SY37 { get; set; }

            [JsonProperty("SY38")]
            public Generic SY38 { get; set; }

            [JsonProperty("SY39")]
            public Generic SY39 { get; set; }

            [JsonProperty("SY40")]
            public Generic SY40 { get; set; }

            [JsonProperty("SY41")]
            public Generic SY41 { get; set; }

            [JsonProperty("SY42")]
            public Generic SY42 { get; set; }

            [JsonProperty("SY43")]
            public Generic SY43 { get; set; }

            [JsonProperty("SY44")]
            public Generic SY44 { get; set; }

            [JsonProperty("SY45")]
            public Generic SY45 { get; set; }

            [JsonProperty("SY46")]
            public Generic SY46 { get; set; }

            [JsonProperty("SY47")]
            public Generic SY47 { get; set; }

            [JsonProperty("SY48")]
            public Generic SY48 { get; set; }

            [JsonProperty("SY49")]
            public Generic SY49 { get; set; }

            [JsonProperty("SY50")]
            public Generic SY50 { get; set; }

            [JsonProperty("SY51")]
            public Generic SY51 { get; set; }

            [JsonProperty("SY52")]
            public Generic SY52 { get; set; }

            [JsonProperty("SY53")]
            public Generic SY53 { get; set; }

            /// <summary>
            /// LCK0, LCK1 and LCK4 are single Generic records, while LCK2 and LCK3 below are lists
            /// of their own record types.
            /// </summary>
            [JsonProperty("LCK0")]
            public Generic LCK0 { get; set; }

            [JsonProperty("LCK1")]
            public Generic LCK1 { get; set; }

            /// <summary>
            /// The property shares its name with its element type; the JSON key comes from the
            /// attribute, so renaming the C# class or property leaves the key unchanged.
            /// </summary>
            [JsonProperty("LCK2")]
            public List<LCK2> LCK2 { get; set; }

            [JsonProperty("LCK3")]
            public List<LCK3> LCK3 { get; set; }

            /// <summary>
            /// List of shortcut records, each with its own IncludeInOutput flag, in array order.
            /// </summary>
            [JsonProperty("DesktopShortcuts")]
            public List<DesktopShortcuts> DesktopShortcuts { get; set; }

            [JsonProperty("AL0")]
            public Generic AL0 { get; set; }

            [JsonProperty("AL1")]
            public Generic AL1 { get; set; }

            /// <summary>
            /// AL3, AL4 and SU0 are lists of typed records, unlike the single Generic AL entries
            /// around them.
            /// </summary>
            [JsonProperty("AL3")]
            public List<AL3> AL3 { get; set; }

            [JsonProperty("AL4")]
            public List<AL4> AL4 { get; set; }

            [JsonProperty("SU0")]
            public List<SU0> SU0 { get; set; }

            [JsonProperty("AL5")]
            public Generic AL5 { get; set; }

            [JsonProperty("AL6")]
            public Generic AL6 { get; set; }

            [JsonProperty("AL7")]
            public Generic AL7 { get; set; }

            [JsonProperty("AL8")]
            public Generic AL8 { get; set; }

            [JsonProperty("AL9")]
            public Generic AL9 { get; set; }

            /// <summary>
            /// Typed as BrowserData rather than Generic, so its JSON must be an object with
            /// BrowserData's keys. An object shaped like Generic still binds, but only its
            /// SettingName and IncludeInOutput land here; a Value key is dropped under default
            /// settings.
            /// </summary>
            [JsonProperty("AL10")]
            public BrowserData AL10 { get; set; }

            [JsonProperty("AL11")]
            public Generic AL11 { get; set; }

            [JsonProperty("AL12")]
            public Generic AL12 { get; set; }

            [JsonProperty("AL13")]
            public Generic AL13 { get; set; }

            /// <summary>
            /// Typed as AppLyncCert, which carries a file source (type, URL, name, path) and a
            /// password instead of a single Value.
            /// </summary>
            [JsonProperty("AL14")]
            public AppLyncCert AL14 { get; set; }

            [JsonProperty("AL15")]
            public Generic AL15 { get; set; }

            [JsonProperty("AL16")]
            public Generic AL16 { get; set; }

            [JsonProperty("LCK4")]
            public Generic LCK4 { get; set; }

            /// <summary>
            /// Property and type share the name DA0; the key comes from the attribute string.
            /// </summary>
            [JsonProperty("DA0")]
            public DA0 DA0 { get; set; }

            [JsonProperty("SL")]
            public Generic SL { get; set; }

            [JsonProperty("B0")]
            public Generic B0 { get; set; }

            [JsonProperty("W0")]
            public Generic W0 { get; set; }

            /// <summary>
            /// A Generic like its neighbours, so its content arrives as an untyped Value.
            /// </summary>
            [JsonProperty("QuariDorServiceKey")]
            public Generic QuariDorServiceKey { get; set; }

            [JsonProperty("AC2")]
            public Generic AC2 { get; set; }

            /// <summary>
            /// List of DeleteFile records; each names a path and file name plus a DeleteAll flag.
            /// </summary>
            [JsonProperty("FD1")]
            public List<DeleteFile> FD1 { get; set; }

            [JsonProperty("ET0")]
            public Generic ET0 { get; set; }

            /// <summary>
            /// Single OSUpdate record; if the key is present but its Type is missing, Type reads as
            /// IfNeeded (0).
            /// </summary>
            [JsonProperty("OTA")]
            public OSUpdate OTA { get; set; }

            /// <summary>
            /// Single EthernetIp record; if its Type is missing it reads as DHCP (0).
            /// </summary>
            [JsonProperty("EIP")]
            public EthernetIp EIP { get; set; }

            [JsonProperty("AL17")]
            public Generic AL17 { get; set; }

            /// <summary>
            /// The three enrollment records below are separate types with different field sets, so
            /// JSON for one does not fully bind to another.
            /// </summary>
            [JsonProperty("AW0")]
            public AirWatchEnrollment AW0 { get; set; }

            /// <summary>
            /// Carries both DeviceAdmin and DeviceOwner as independent flags.
            /// </summary>
            [JsonProperty("MDM0")]
            public GenericMDMEnrollment MDM0 { get; set; }

            [JsonProperty("AVL0")]
            public AvalancheEnrollment AVL0 { get; set; }

            [JsonProperty("CPW")]
            public Generic CPW { get; set; }

            [JsonProperty("NPW")]
            public Generic NPW { get; set; }

            [JsonProperty("SKE")]
            public Generic SKE { get; set; }

            [JsonProperty("LED0")]
            public Generic LED0 { get; set; }

            [JsonProperty("LED1")]
            public Generic LED1 { get; set; }

            [JsonProperty("MC")]
            public Generic MC { get; set; }

            [JsonProperty("IL")]
            public Generic IL { get; set; }

            [JsonProperty("DT")]
            public Generic DT { get; set; }

            [JsonProperty("SST")]
            public Generic SST { get; set; }

            [JsonProperty("DST")]
            public Generic DST { get; set; }

            [JsonProperty("DBT")]
            public Generic DBT { get; set; }

            [JsonProperty("HKS")]
            public Generic HKS { get; set; }

            [JsonProperty("KPM")]
            public Generic KPM { get; set; }

            [JsonProperty("UPAD")]
            public Generic UPAD { get; set; }

            [JsonProperty("UPED")]
            public Generic UPED { get; set; }

            [JsonProperty("UPE1D")]
            public Generic UPE1D { get; set; }

            [JsonProperty("C39D")]
            public Generic C39D { get; set; }

            [JsonProperty("MSID")]
            public Generic MSID { get; set; }

            [JsonProperty("EA8D")]
            public Generic EA8D { get; set; }

            [JsonProperty("EA13D")]
            public Generic EA13D { get; set; }

            [JsonProperty("BIST")]
            public Generic BIST { get; set; }

            [JsonProperty("UPEA")]
            public Generic UPEA { get; set; }

            [JsonProperty("UE2A")]
            public Generic UE2A { get; set; }

            [JsonProperty("TNRM")]
            public Generic TNRM { get; set; }

            /// <summary>
            /// Like ScannerSettings, a list of Generic records kept in array order.
            /// </summary>
            [JsonProperty("ADFRules")]
            public List<Generic> ADFRules { get; set; }

            [JsonProperty("PAD0")]
            public Generic PAD0 { get; set; }

            [JsonProperty("TRML0")]
            public Generic TRML0 { get; set; }

            [JsonProperty("TRME0")]
            public Generic TRME0 { get; set; }

            /// <summary>
            /// ClearAppsData, ClearAppsCache and LaunchApps are each lists of Generic records and
            /// are read independently of each other.
            /// </summary>
            [JsonProperty("ClearAppsData")]
            public List<Generic> ClearAppsData { get; set; }

            [JsonProperty("ClearAppsCache")]
            public List<Generic> ClearAppsCache { get; set; }

            [JsonProperty("LaunchApps")]
            public List<Generic> LaunchApps { get; set; }

            [JsonProperty("DS0")]
            public Generic DS0 { get; set; }

            [JsonProperty("WVL0")]
            public Generic WVL0 { get; set; }

            [JsonProperty("LBS0")]
            public Generic LBS0 { get; set; }
        }

        /// <summary>
        /// One network entry. The IP, proxy, EAP and certificate fields are all carried whatever
        /// the chosen modes are; the type does not tie them to IpSettings, Proxy or
        /// NetworkEapMethod.
        /// </summary>
        [JsonObject]
        public class WIFI
        {
            /// <summary>
            /// A missing key reads as WifiType.WIFI, the member with value 0.
            /// </summary>
            [JsonProperty("Type")]
            public WifiType Type { get; set; }

            /// <summary>
            /// Defaults to None (0) when absent; WPA is 1, WEP 2, EAP 3.
            /// </summary>
            [JsonProperty("NetworkSecurity")]
            public NetworkSecurity NetworkSecurity { get; set; }

            /// <summary>
            /// Defaults to None (0); PEAP is 1, TLS 2, TTLS 3, PWD 4.
            /// </summary>
            [JsonProperty("NetworkEapMethod")]
            public NetworkEapMethod NetworkEapMethod { get; set; }

            /// <summary>
            /// Defaults to DHCP (0) when absent; Static is 1.
            /// </summary>
            [JsonProperty("IpSettings")]
            public IpSettings IpSettings { get; set; }

            [JsonProperty("IpAddress")]
            public string IpAddress { get; set; }

            [JsonProperty("Gateway")]
            public string Gateway { get; set; }

            /// <summary>
            /// Held as text, for example "24", not as a number; nothing here checks its range.
            /// </summary>
            [JsonProperty("PrefixLength")]
            public string PrefixLength { get; set; }

            [JsonProperty("DNS1")]
            public string DNS1 { get; set; }

            [JsonProperty("DNS2")]
            public string DNS2 { get; set; }

            /// <summary>
            /// Proxy here is an enum field, not a proxy object; it defaults to None (0). HostName,
            /// Port, BypassProxy and PacUrl are separate strings.
            /// </summary>
            [JsonProperty("Proxy")]
            public Proxy Proxy { get; set; }

            [JsonProperty("HostName")]
            public string HostName { get; set; }

            /// <summary>
            /// Text, unlike SetupServerConfiguration.ServerPort, which is an int.
            /// </summary>
            [JsonProperty("Port")]
            public string Port { get; set; }

            [JsonProperty("BypassProxy")]
            public string BypassProxy { get; set; }

            [JsonProperty("PacUrl")]
            public string PacUrl { get; set; }

            /// <summary>
            /// The boolean flags below all read as false when their keys are absent.
            /// </summary>
            [JsonProperty("SaveOnly")]
            public bool SaveOnly { get; set; }

            [JsonProperty("ForgetNetworks")]
            public bool ForgetNetworks { get; set; }

            [JsonProperty("HiddenSsid")]
            public bool HiddenSsid { get; set; }

            [JsonProperty("SSID")]
            public string SSID { get; set; }

            [JsonProperty("Password")]
            public string Password { get; set; }

            /// <summary>
            /// Defaults to None (0); PAP is 1, MSCHAP 2, MSCHAPV2 3, GTC 4.
            /// </summary>
            [JsonProperty("Phase2Method")]
            public Phase2Method Phase2Method { get; set; }

            [JsonProperty("Domain")]
            public string Domain { get; set; }

            [JsonProperty("Identity")]
            public string Identity { get; set; }

            [JsonProperty("AnonymousIdentity")]
            public string AnonymousIdentity { get; set; }

            /// <summary>
            /// Both certificate fields are plain strings; this type does not say whether they hold
            /// a path, a name or encoded content.
            /// </summary>
            [JsonProperty("UserCertificate")]
            public string UserCertificate { get; set; }

            [JsonProperty("CaCertificate")]
            public string CaCertificate { get; set; }

            [JsonProperty("IsConfigurationNetwork")]
            public bool IsConfigurationNetwork { get; set; }

            [JsonProperty("ForgetConfigNetwork")]
            public bool ForgetConfigNetwork { get; set; }

            [JsonProperty("IsPersistent")]
            public bool IsPersistent { get; set; }

            [JsonProperty("DoNotValidate")]
            public bool DoNotValidate { get; set; }

            [JsonProperty("DoNotProvide")]
            public bool DoNotProvide { get; set; }

            [JsonProperty("CertPassword")]
            public string CertPassword { get; set; }

            [JsonProperty("IncludeInOutput")]
            public bool IncludeInOutput { get; set; }
        }

        /// <summary>
        /// An update source given as type, file type, file name and URL, with an OSUpdateType mode.
        /// </summary>
        [JsonObject]
        public class OSUpdate
        {
            /// <summary>
            /// IfNeeded is 0, Force 1, Manual 2; a missing key gives IfNeeded.
            /// </summary>
            [JsonProperty("Type")]
            public OSUpdateType Type { get; set; }

            [JsonProperty("FileType")]
            public string FileType { get; set; }

            [JsonProperty("FileName")]
            public string FileName { get; set; }

            [JsonProperty("URL")]
            public string URL { get; set; }

            [JsonProperty("IncludeInOutput")]
            public bool IncludeInOutput { get; set; }
        }

        /// <summary>
        /// Wired IP settings. The mask is a SubNet string here, while WIFI uses PrefixLength, so
        /// the two types do not share a mask format.
        /// </summary>
        [JsonObject]
        public class EthernetIp
        {
            /// <summary>
            /// DHCP is 0 and Static is 1, the same numbers as IpSettings, but the two enums are
            /// different types and need a cast to convert.
            /// </summary>
            [JsonProperty("Type")]
            public EthernetIpType Type { get; set; }

            [JsonProperty("IpAddress")]
            public string IpAddress { get; set; }

            [JsonProperty("SubNet")]
            public string SubNet { get; set; }

            [JsonProperty("Gateway")]
            public string Gateway { get; set; }

            [JsonProperty("DNS1")]
            public string DNS1 { get; set; }

            [JsonProperty("DNS2")]
            public string DNS2 { get; set; }

            [JsonProperty("IncludeInOutput")]
            public bool IncludeInOutput { get; set; }
        }

        /// <summary>
        /// A paired device record, with address, name and PIN all as text.
        /// </summary>
        [JsonObject]
        public class BT
        {
            /// <summary>
            /// Not normalized, so "aa:bb" and "AA:BB" are different strings to any comparison.
            /// </summary>
            [JsonProperty("MacAddress")]
            public string MacAddress { get; set; }

            [JsonProperty("DeviceName")]
            public string DeviceName { get; set; }

            [JsonProperty("DevicePIN")]
            public string DevicePIN { get; set; }

            [JsonProperty("IncludeInOutput")]
            public bool IncludeInOutput { get; set; }
        }

        /// <summary>
        /// Label and URL pair used as list elements by NamedConfiguration.LCK2.
        /// </summary>
        [JsonObject]
        public class LCK2
        {
            [JsonProperty("LabelName")]
            public string LabelName { get; set; }

            [JsonProperty("URL")]
            public string URL { get; set; }

            [JsonProperty("IncludeInOutput")]
            public bool IncludeInOutput { get; set; }
        }

        /// <summary>
        /// Four independent cleanup flags plus a name; each flag is false when its key is missing.
        /// </summary>
        [JsonObject]
        public class BrowserData
        {
            [JsonProperty("SettingName")]
            public string SettingName { get; set; }

            [JsonProperty("History")]
            public bool History { get; set; }

            [JsonProperty("Cookies")]
            public bool Cookies { get; set; }

            [JsonProperty("Cached")]
            public bool Cached { get; set; }

            [JsonProperty("FormData")]
            public bool FormData { get; set; }

            [JsonProperty("IncludeInOutput")]
            public bool IncludeInOutput { get; set; }
        }

        /// <summary>
        /// App name with an AutoLaunch flag; list element for NamedConfiguration.LCK3.
        /// </summary>
        [JsonObject]
        public class LCK3
        {
            [JsonProperty("AppName")]
            public string AppName { get; set; }

            [JsonProperty("AutoLaunch")]
            public bool AutoLaunch { get; set; }

            [JsonProperty("IncludeInOutput")]
            public bool IncludeInOutput { get; set; }
        }

        /// <summary>
        /// Same four fields as AL3 below, but a distinct type, so one cannot be assigned to the
        /// other without copying the fields.
        /// </summary>
        [JsonObject]
        public class SU0
        {
            [JsonProperty("URL")]
            public string URL { get; set; }

            [JsonProperty("Delete")]
            public bool Delete { get; set; }

            [JsonProperty("ClearOthers")]
            public bool ClearOthers { get; set; }

            [JsonProperty("IncludeInOutput")]
            public bool IncludeInOutput { get; set; }
        }

        /// <summary>
        /// Field-for-field identical to SU0; kept as its own type for the AL3 list.
        /// </summary>
        [JsonObject]
        public class AL3
        {
            [JsonProperty("URL")]
            public string URL { get; set; }

            [JsonProperty("Delete")]
            public bool Delete { get; set; }

            [JsonProperty("ClearOthers")]
            public bool ClearOthers { get; set; }

            [JsonProperty("IncludeInOutput")]
            public bool IncludeInOutput { get; set; }
        }

        /// <summary>
        /// URL and display name pair; list element for NamedConfiguration.AL4.
        /// </summary>
        [JsonObject]
        public class AL4
        {
            [JsonProperty("URL")]
            public string URL { get; set; }

            [JsonProperty("Name")]
            public string Name { get; set; }

            [JsonProperty("IncludeInOutput")]
            public bool IncludeInOutput { get; set; }
        }

        /// <summary>
        /// One deletion entry; Path and FileName are separate strings, and nothing here joins them
        /// or checks the separators.
        /// </summary>
        [JsonObject]
        public class DeleteFile
        {
            [JsonProperty("Path")]
            public string Path { get; set; }

            [JsonProperty("FileName")]
            public string FileName { get; set; }

            [JsonProperty("DeleteAll")]
            public bool DeleteAll { get; set; }

            [JsonProperty("IncludeInOutput")]
            public bool IncludeInOutput { get; set; }
        }

        /// <summary>
        /// Type is a free string, not an enum, so any value binds.
        /// </summary>
        [JsonObject]
        public class DesktopShortcuts
        {
            [JsonProperty("ShortcutName")]
            public string ShortcutName { get; set; }

            [JsonProperty("Type")]
            public string Type { get; set; }

            [JsonProperty("RealName")]
            public string RealName { get; set; }

            [JsonProperty("IncludeInOutput")]
            public bool IncludeInOutput { get; set; }
        }

        /// <summary>
        /// App name with an Enable flag, which reads false when absent.
        /// </summary>
        [JsonObject]
        public class DA0
        {
            [JsonProperty("AppName")]
            public string AppName { get; set; }

            [JsonProperty("Enable")]
            public bool Enable { get; set; }

            [JsonProperty("IncludeInOutput")]
            public bool IncludeInOutput { get; set; }
        }

        /// <summary>
        /// The general entry used by most NamedConfiguration properties. Value is typed object, so
        /// Newtonsoft fills it with whatever the JSON holds. For example, {"Value": 5} gives a
        /// boxed long 5, and casting that straight to int throws InvalidCastException;
        /// Convert.ToInt32 works. Fractions become double, text becomes string, true and false
        /// become bool, and nested objects or arrays become JObject or JArray.
        /// </summary>
        [JsonObject]
        public class Generic
        {
            [JsonProperty("SettingName")]
            public string SettingName { get; set; }

            [JsonProperty("Value")]
            public object Value { get; set; }

            [JsonProperty("IncludeInOutput")]
            public bool IncludeInOutput { get; set; }
        }

        /// <summary>
        /// A downloadable file described by type, name, URL and target path, plus a Wallpaper flag.
        /// </summary>
        [JsonObject]
        public class FileDownloads
        {
            [JsonProperty("Type")]
            public string Type { get; set; }

            [JsonProperty("FileName")]
            public string FileName { get; set; }

            [JsonProperty("URL")]
            public string URL { get; set; }

            [JsonProperty("Path")]
            public string Path { get; set; }

            [JsonProperty("Wallpaper")]
            public bool Wallpaper { get; set; }

            [JsonProperty("IncludeInOutput")]
            public bool IncludeInOutput { get; set; }
        }

        /// <summary>
        /// Pairs two sources, an apk and a credentials file, each given as type, URL and file name.
        /// </summary>
        [JsonObject]
        public class AirWatchEnrollment
        {
            [JsonProperty("ApkType")]
            public string ApkType { get; set; }

            [JsonProperty("ApkURL")]
            public string ApkURL { get; set; }

            [JsonProperty("ApkFileName")]
            public string ApkFileName { get; set; }

            [JsonProperty("CredentialsType")]
            public string CredentialsType { get; set; }

            [JsonProperty("CredentialsURL")]
            public string CredentialsURL { get; set; }

            [JsonProperty("CredentialsFileName")]
            public string CredentialsFileName { get; set; }

            [JsonProperty("IncludeInOutput")]
            public bool IncludeInOutput { get; set; }
        }

        /// <summary>
        /// An apk source plus the app name, with two independent flags; nothing here prevents both
        /// from being true.
        /// </summary>
        [JsonObject]
        public class GenericMDMEnrollment
        {
            [JsonProperty("ApkType")]
            public string ApkType { get; set; }

            [JsonProperty("ApkURL")]
            public string ApkURL { get; set; }

            [JsonProperty("ApkFileName")]
            public string ApkFileName { get; set; }

            [JsonProperty("AppName")]
            public string AppName { get; set; }

            [JsonProperty("DeviceAdmin")]
            public bool DeviceAdmin { get; set; }

            [JsonProperty("DeviceOwner")]
            public bool DeviceOwner { get; set; }

            [JsonProperty("IncludeInOutput")]
            public bool IncludeInOutput { get; set; }
        }

        /// <summary>
        /// An apk source plus enrollment id, password and server, all as strings; DeviceOwner is
        /// false when absent.
        /// </summary>
        [JsonObject]
        public class AvalancheEnrollment
        {
            [JsonProperty("ApkType")]
            public string ApkType { get; set; }

            [JsonProperty("ApkURL")]
            public string ApkURL { get; set; }

            [JsonProperty("ApkFileName")]
            public string ApkFileName { get; set; }

            [JsonProperty("DeviceOwner")]
            public bool DeviceOwner { get; set; }

            [JsonProperty("EnrollId")]
            public string EnrollId { get; set; }

            [JsonProperty("Password")]
            public string Password { get; set; }

            [JsonProperty("Server")]
            public string Server { get; set; }

            [JsonProperty("IncludeInOutput")]
            public bool IncludeInOutput { get; set; }
        }

        /// <summary>
        /// Certificate source with its own password; NamedConfiguration.AL14 holds one of these
        /// instead of a Generic.
        /// </summary>
        [JsonObject]
        public class AppLyncCert
        {
            [JsonProperty("SettingName")]
            public string SettingName { get; set; }

            [JsonProperty("Type")]
            public string Type { get; set; }

            [JsonProperty("FileName")]
            public string FileName { get; set; }

            [JsonProperty("URL")]
            public string URL { get; set; }

            [JsonProperty("Path")]
            public string Path { get; set; }

            [JsonProperty("Password")]
            public string Password { get; set; }

            [JsonProperty("IncludeInOutput")]
            public bool IncludeInOutput { get; set; }
        }

        /// <summary>
        /// Same three fields and keys as Generic, but a separate type; Value is untyped in the same
        /// way, so numbers also arrive as long or double.
        /// </summary>
        [JsonObject]
        public class BS0
        {
            [JsonProperty("SettingName")]
            public string SettingName { get; set; }

            [JsonProperty("Value")]
            public object Value { get; set; }

            [JsonProperty("IncludeInOutput")]
            public bool IncludeInOutput { get; set; }
        }

        /// <summary>
        /// Date and Time are free strings whose format this type does not fix. UseDate and UseTime
        /// default to false.
        /// </summary>
        [JsonObject]
        public class PayloadSchedule
        {
            [JsonProperty("Date")]
            public string Date { get; set; }

            [JsonProperty("Time")]
            public string Time { get; set; }

            [JsonProperty("UseDate")]
            public bool UseDate { get; set; }

            [JsonProperty("UseTime")]
            public bool UseTime { get; set; }
        }

        /// <summary>
        /// Enums here carry no explicit values, so each member's number is its position starting at
        /// 0. Inserting or reordering members changes what numbers already written to JSON mean.
        /// </summary>
        public enum BarcodeType
        {
            Server1,
            Server2,
            Manual1,
            Manual2
        }

        /// <summary>
        /// DHCP is 0, so an EthernetIp without a Type key reads as DHCP.
        /// </summary>
        public enum EthernetIpType
        {
            DHCP,
            Static
        }

        /// <summary>
        /// Same members and numbers as EthernetIpType, used by WIFI.IpSettings.
        /// </summary>
        public enum IpSettings
        {
            DHCP,
            Static
        }

        /// <summary>
        /// None is 0 and is the value read when the key is missing.
        /// </summary>
        public enum NetworkEapMethod
        {
            None,
            PEAP,
            TLS,
            TTLS,
            PWD
        }

        /// <summary>
        /// None is 0 and is the value read when the key is missing.
        /// </summary>
        public enum NetworkSecurity
        {
            None,
            WPA,
            WEP,
            EAP
        }

        /// <summary>
        /// IfNeeded is 0, so it is the default for OSUpdate.Type.
        /// </summary>
        public enum OSUpdateType
        {
            IfNeeded,
            Force,
            Manual
        }

        /// <summary>
        /// None is 0 and is the value read when the key is missing.
        /// </summary>
        public enum Phase2Method
        {
            None,
            PAP,
            MSCHAP,
            MSCHAPV2,
            GTC
        }

        /// <summary>
        /// None is 0 and is the default for WIFI.Proxy.
        /// </summary>
        public enum Proxy
        {
            None,
            Manual,
            ProxyAutoConfig
        }

        /// <summary>
        /// A C# enum variable can hold numbers outside its listed members, so code reading
        /// WIFI.Type should not assume one of these four.
        /// </summary>
        public enum WifiType
        {
            WIFI,
            W2,
            W3,
            W4
        }
    }
}
