/*
 * Turns a JSON array of wireless network settings into a list of text entries, one for each
 * network that passes the filters. Each entry is a quoted key, a colon and a quoted value made of
 * semicolon-separated short fields. GetNetworksTask deserializes the input into dynamic objects
 * and reads each setting as a string. It escapes the SSID and password through AddEscapeChars and
 * maps the numeric security and phase 2 codes to names. The type code then picks the entry key and
 * field layout, and type 2 branches again on the EAP method code. Every layout except W4 ends with
 * the same static IP, proxy and flag fields, and certificate entries that are not URLs use the
 * server address from Config.serverConfig.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SellaVio
{
    public static partial class BarcodeHelper
    {
        /// <summary>
        /// Entries come back in the order the networks appear in the input. An array with no
        /// elements, or one whose elements are all filtered out, gives an empty list, not null.
        /// Each entry is built in its own StringBuilder and added to the list only when finished,
        /// so a network whose codes match no branch leaves no partial text behind.
        /// </summary>
        public static List<string> GetNetworksTask(string tempNetworks)
        {
            //build a barcode line for each of the wireless networks
            //network barcode lines consist of the following variables:
            //ssid - the network name
            //pass - the networks password (if any)
            //phase2 - this is either 0, 1, 2, 3, or 4, corresponding to none, pap, mschap, mschapv2, or gtc

            dynamic networks = Newtonsoft.Json.JsonConvert.DeserializeObject(tempNetworks);

            // Holds the finished entries, for example "WIFI":"T:Open;S:name" with the quotes
            // included in the string.
            List<string> wifiNetworks = new List<string>();
            
            // Every local below is declared inside the loop, so no value from one network carries
            // over into the next.
            foreach (var WNI in networks)
            {
                // The server address and port are read again for every network. They appear only
                // in EAP entries whose CA certificate value is not a URL, where they form the I:
                // field as address:port.
                string serverIP = Config.serverConfig.ServerIpAddress;
                string serverPort = Config.serverConfig.ServerPort.ToString();
                // Each setting is read as a string, so codes arrive as text such as "0" or "1",
                // and flags as text. The checks below accept only "true"/"True" or
                // "false"/"False", so another casing such as "TRUE" matches neither.
                string type = WNI.Type;
                string security = WNI.NetworkSecurity;
                string ssid = WNI.SSID;
                string password = WNI.Password;
                string ipConfig = WNI.IpSettings;
                string method = WNI.NetworkEapMethod;
                string proxy = WNI.Proxy;
                string saveOnly = WNI.SaveOnly;
                string forgetNetworks = WNI.ForgetNetworks;
                string setAsHidden = WNI.HiddenSsid;
                string phase2 = WNI.Phase2Method;
                string include = WNI.IncludeInOutput;
                string isConfigurationNetwork = WNI.IsConfigurationNetwork;
                string isPersistent = WNI.IsPersistent;

                // Only the SSID and password are escaped here. Identity, domain and anonymous
                // identity are escaped later inside the EAP branches. IP, proxy, certificate and
                // certificate password values go into the entry without this call.
                ssid = AddEscapeChars(ssid);
                password = AddEscapeChars(password);

                // Three gates must all pass before any entry is built: the network is not a
                // configuration network, it is not persistent, and it is marked for output. The
                // first two pass only on "false" or "False", so a missing or differently spelt
                // value drops the network.
                if (isConfigurationNetwork == "false" || isConfigurationNetwork == "False")
                {
                    if (isPersistent == "false" || isPersistent == "False")
                    {
                        // Security codes 0 to 3 become the names written after T:. Any other value
                        // is kept as it came and written into T: unchanged. Only the exact name
                        // "Open" drops the P: field in the WIFI layout.
                        if (security == "0")
                        {
                            security = "Open";
                        }
                        else if (security == "1")
                        {
                            security = "WPA";
                        }
                        else if (security == "2")
                        {
                            security = "WEP";
                        }
                        else if (security == "3")
                        {
                            security = "EAP";
                        }

                        // Phase 2 codes 1 to 4 become method names, and 0 becomes empty. The PEAP
                        // and TTLS branches treat empty as absent and write no P2 field. An
                        // unmapped value is kept and written as is.
                        if (phase2 == "1")
                        {
                            phase2 = "PAP";
                        }
                        else if (phase2 == "2")
                        {
                            phase2 = "MSCHAP";
                        }
                        else if (phase2 == "3")
                        {
                            phase2 = "MSCHAPV2";
                        }
                        else if (phase2 == "4")
                        {
                            phase2 = "GTC";
                        }
                        else if (phase2 == "0")
                        {
                            phase2 = "";
                        }

                        // Only "true" or "True" includes the network. A missing flag leaves it
                        // out, even though the two gates above passed.
                        if (include == "true" || include == "True")
                        {
                            // The type code chooses the entry key: 0 gives WIFI, 1 gives W2, 2
                            // gives W3 with an EAP method, and 3 gives W4. Any other type adds
                            // nothing for this network.
                            if (type == "0")
                            {
                                StringBuilder wifi = new StringBuilder("\"WIFI\":\"");

                                // Open networks get no P: field. Example: security "0" and ssid
                                // "Cafe" (unchanged by escaping) yield T:Open;S:Cafe. Security "1"
                                // with password "pw" yields T:WPA;S:Cafe;P:pw.
                                if (security == "Open")
                                {
                                    wifi.Append("T:" + security + ";S:" + ssid);
                                }
                                else
                                {
                                    wifi.Append("T:" + security + ";S:" + ssid + ";P:" + password);
                                }

                                // An IP config of "1" adds static settings, and any other value
                                // adds none. DNS2 is written only when it is neither empty nor the
                                // text "null". Example: prefix 24 with no second DNS gives
                                // ;IP:x;GW:y;PLN:24;D1:z.
                                if (ipConfig == "1")
                                {
                                    string ip = WNI.IpAddress;
                                    string gateway = WNI.Gateway;
                                    string prefix = WNI.PrefixLength;
                                    string dns1 = WNI.DNS1;
                                    string dns2 = WNI.DNS2;

                                    if (dns2 == "null" || dns2 == "")
                                    {
                                        wifi.Append(";IP:" + ip + ";GW:" + gateway + ";PLN:" + prefix + ";D1:" + dns1);
                                    }
                                    else
                                    {
                                        wifi.Append(";IP:" + ip + ";GW:" + gateway + ";PLN:" + prefix + ";D1:" + dns1 + ";D2:" + dns2);
                                    }
                                }
                                // Proxy "1" is a manual proxy with host, port and an optional
                                // bypass list. Proxy "2" writes a PAC URL in PU:, and any other
                                // value adds no proxy fields. The bypass list follows the same
                                // empty-or-"null" rule as DNS2.
                                if (proxy == "1")
                                {
                                    string host = WNI.HostName;
                                    string port = WNI.Port;
                                    string bypass = WNI.BypassProxy;

                                    if (bypass == "null" || bypass == "")
                                    {
                                        wifi.Append(";HN:" + host + ";PP:" + port);
                                    }
                                    else
                                    {
                                        wifi.Append(";HN:" + host + ";PP:" + port + ";BP:" + bypass);
                                    }
                                }
                                else if (proxy == "2")
                                {
                                    string proxyUrl = WNI.PacUrl;
                                    wifi.Append(";PU:" + proxyUrl);
                                }
                                // C:1 is written only when save-only is "false" or "False". A
                                // missing save-only value therefore also leaves C:1 out.
                                if (saveOnly == "false" || saveOnly == "False")
                                {
                                    wifi.Append(";C:1");
                                }
                                // F:1 and H:1 work the other way round: they appear only for
                                // "true" or "True", so a missing value leaves them out.
                                if (forgetNetworks == "true" || forgetNetworks == "True")
                                {
                                    wifi.Append(";F:1");
                                }
                                if (setAsHidden == "true" || setAsHidden == "True")
                                {
                                    wifi.Append(";H:1");
                                }
                                // The closing quote ends the value. Full trace: type 0, WPA, ssid
                                // Cafe, password pw, no static IP or proxy, save-only false and
                                // hidden true give "WIFI":"T:WPA;S:Cafe;P:pw;C:1;H:1".
                                wifi.Append("\"");
                                wifiNetworks.Add(wifi.ToString());
                            }
                            else if (type == "1")
                            {
                                // Unlike the WIFI layout, W2 writes P: for every security name,
                                // Open included. The rest of the entry follows the WIFI layout.
                                StringBuilder wifi5 = new StringBuilder("\"W2\":\"");

                                wifi5.Append("T:" + security + ";S:" + ssid + ";P:" + password);

                                // Static IP fields come right after the credentials, as in the
                                // WIFI entry. A consumer reading either key meets the fields in
                                // the same order.
                                if (ipConfig == "1")
                                {
                                    string ip = WNI.IpAddress;
                                    string gateway = WNI.Gateway;
                                    string prefix = WNI.PrefixLength;
                                    string dns1 = WNI.DNS1;
                                    string dns2 = WNI.DNS2;

                                    if (dns2 == "null" || dns2 == "")
                                    {
                                        wifi5.Append(";IP:" + ip + ";GW:" + gateway + ";PLN:" + prefix + ";D1:" + dns1);
                                    }
                                    else
                                    {
                                        wifi5.Append(";IP:" + ip + ";GW:" + gateway + ";PLN:" + prefix + ";D1:" + dns1 + ";D2:" + dns2);
                                    }
                                }
                                // Manual proxy and PAC URL are exclusive here because the check is
                                // an if/else-if on one code.
                                if (proxy == "1")
                                {
                                    string host = WNI.HostName;
                                    string port = WNI.Port;
                                    string bypass = WNI.BypassProxy;

                                    if (bypass == "null" || bypass == "")
                                    {
                                        wifi5.Append(";HN:" + host + ";PP:" + port);
                                    }
                                    else
                                    {
                                        wifi5.Append(";HN:" + host + ";PP:" + port + ";BP:" + bypass);
                                    }
                                }
                                else if (proxy == "2")
                                {
                                    string proxyUrl = WNI.PacUrl;
                                    wifi5.Append(";PU:" + proxyUrl);
                                }
                                // The three flags are appended in the fixed order C, F, H. Any
                                // subset can appear, for example ;C:1;H:1 when only connect and
                                // hidden apply.
                                if (saveOnly == "false" || saveOnly == "False")
                                {
                                    wifi5.Append(";C:1");
                                }
                                if (forgetNetworks == "true" || forgetNetworks == "True")
                                {
                                    wifi5.Append(";F:1");
                                }
                                if (setAsHidden == "true" || setAsHidden == "True")
                                {
                                    wifi5.Append(";H:1");
                                }
                                wifi5.Append("\"");
                                // The W2 entry goes into the same list as WIFI entries. The list
                                // keeps the input order across all keys, not grouped by key.
                                wifiNetworks.Add(wifi5.ToString());
                            }
                            else if (type == "2")
                            {
                                // W3 entries carry EAP settings, and the method code picks the
                                // layout: 1 PEAP, 2 TLS, 3 TTLS, 4 PWD. Any other method builds
                                // nothing, and the network is dropped because this builder is
                                // never added to the list.
                                StringBuilder wifi2 = new StringBuilder("\"W3\":\"");

                                // The method code is replaced by its name so that EM: carries text
                                // such as PEAP, not the number.
                                if (method == "1")
                                {
                                    method = "PEAP";

                                    string caCertificate = WNI.CaCertificate;
                                    string certPass = WNI.CertPassword;
                                    string doNotValidate = WNI.DoNotValidate;
                                    // Only "true" or "True" map to DV:1. Every other value gives
                                    // DV:0, a field missing from the JSON included.
                                    if (doNotValidate == "true" || doNotValidate == "True")
                                    {
                                        doNotValidate = "1";
                                    }
                                    else
                                    {
                                        doNotValidate = "0";
                                    }
                                    string identity = WNI.Identity;
                                    string domain = WNI.Domain;
                                    string anonymousIdentity = WNI.AnonymousIdentity;

                                    // Identity is escaped like the SSID and password. The
                                    // certificate password after CP: is written as it came.
                                    identity = AddEscapeChars(identity);

                                    // A certificate value containing http: or https: is treated as
                                    // a download location. U: carries the full value and N: the
                                    // text after its last "/", so a value ending in /certs/ca.pem
                                    // gives N:ca.pem. Otherwise the value is treated as a name
                                    // served by the configured server: I: carries address:port and
                                    // N: carries the value itself.
                                    if (caCertificate.Contains("http:") || caCertificate.Contains("https:"))
                                    {
                                        int urlParse = caCertificate.LastIndexOf(@"/");
                                        string caCertificateName = caCertificate.Substring(urlParse + 1);
                                        wifi2.Append("U:" + caCertificate + ";N:" + caCertificateName + ";S:" + ssid + ";P:" + password + ";EM:" + method + ";ID:" + identity + ";CP:" + certPass + ";DV:" + doNotValidate);
                                    }
                                    else
                                    {
                                        wifi2.Append("I:" + serverIP + ":" + serverPort + ";N:" + caCertificate + ";S:" + ssid + ";P:" + password + ";EM:" + method + ";ID:" + identity + ";CP:" + certPass + ";DV:" + doNotValidate);
                                    }

                                    // P2 is skipped when phase 2 is empty or the text "null", and
                                    // code 0 was mapped to empty above. Example: code 3 gives
                                    // ;P2:MSCHAPV2.
                                    if (phase2 != "null" && phase2 != "")
                                    {
                                        wifi2.Append(";P2:" + phase2);
                                    }
                                    // Domain and anonymous identity are optional and escaped only
                                    // when present. They sit after the fixed credential fields and
                                    // before the IP and proxy fields.
                                    if (domain != "null" && domain != "")
                                    {
                                        domain = AddEscapeChars(domain);
                                        wifi2.Append(";D:" + domain);
                                    }
                                    if (anonymousIdentity != "null" && anonymousIdentity != "")
                                    {
                                        anonymousIdentity = AddEscapeChars(anonymousIdentity);
                                        wifi2.Append(";AID:" + anonymousIdentity);
                                    }
                                    // From here the PEAP entry repeats the static IP, proxy and
                                    // flag fields of the WIFI entry. A change to one of these
                                    // formats must be made in each branch that repeats it, or the
                                    // keys will disagree.
                                    if (ipConfig == "1")
                                    {
                                        string ip = WNI.IpAddress;
                                        string gateway = WNI.Gateway;
                                        string prefix = WNI.PrefixLength;
                                        string dns1 = WNI.DNS1;
                                        string dns2 = WNI.DNS2;

                                        if (dns2 == "null" || dns2 == "")
                                        {
                                            wifi2.Append(";IP:" + ip + ";GW:" + gateway + ";PLN:" + prefix + ";D1:" + dns1);
                                        }
                                        else
                                        {
                                            wifi2.Append(";IP:" + ip + ";GW:" + gateway + ";PLN:" + prefix + ";D1:" + dns1 + ";D2:" + dns2);
                                        }
                                    }
                                    if (proxy == "1")
                                    {
                                        string host = WNI.HostName;
                                        string port = WNI.Port;
                                        string bypass = WNI.BypassProxy;

                                        if (bypass == "null" || bypass == "")
                                        {
                                            wifi2.Append(";HN:" + host + ";PP:" + port);
                                        }
                                        else
                                        {
                                            wifi2.Append(";HN:" + host + ";PP:" + port + ";BP:" + bypass);
                                        }
                                    }
                                    else if (proxy == "2")
                                    {
                                        string proxyUrl = WNI.PacUrl;
                                        wifi2.Append(";PU:" + proxyUrl);
                                    }
                                    if (saveOnly == "false" || saveOnly == "False")
                                    {
                                        wifi2.Append(";C:1");
                                    }
                                    if (forgetNetworks == "true" || forgetNetworks == "True")
                                    {
                                        wifi2.Append(";F:1");
                                    }
                                    if (setAsHidden == "true" || setAsHidden == "True")
                                    {
                                        wifi2.Append(";H:1");
                                    }
                                    wifi2.Append("\"");
                                    wifiNetworks.Add(wifi2.ToString());
                                }
                                else if (method == "2")
                                {
                                    // TLS adds a user certificate and a do-not-provide flag to the
                                    // CA certificate. Both flags become "1" only for "true" or
                                    // "True", and "0" otherwise.
                                    method = "TLS";

                                    string caCertificate = WNI.CaCertificate;
                                    string userCertificate = WNI.UserCertificate;
                                    string certPass = WNI.CertPassword;
                                    string doNotValidate = WNI.DoNotValidate;
                                    string doNotProvide = WNI.DoNotProvide;
                                    if (doNotValidate == "true" || doNotValidate == "True")
                                    {
                                        doNotValidate = "1";
                                    }
                                    else
                                    {
                                        doNotValidate = "0";
                                    }
                                    if (doNotProvide == "true" || doNotProvide == "True")
                                    {
                                        doNotProvide = "1";
                                    }
                                    else
                                    {
                                        doNotProvide = "0";
                                    }
                                    string identity = WNI.Identity;
                                    string domain = WNI.Domain;
                                    string anonymousIdentity = WNI.AnonymousIdentity;

                                    identity = AddEscapeChars(identity);

                                    // Only the CA certificate decides between the two layouts, and
                                    // the user certificate follows that choice. In URL form there
                                    // are two U: fields, CA first, then the two N: names in the
                                    // same order. In server form one I: field is followed by the
                                    // two names as given. Example: a CA ending /ca.pem and a user
                                    // certificate ending /me.p12 give N:ca.pem;N:me.p12.
                                    if (caCertificate.Contains("http:") || caCertificate.Contains("https:"))
                                    {
                                        int urlParse = caCertificate.LastIndexOf(@"/");
                                        string caCertificateName = caCertificate.Substring(urlParse + 1);
                                        // When the user certificate holds no "/", LastIndexOf
                                        // returns -1. The substring then starts at 0 and N: gets
                                        // the whole value.
                                        int urlParse1 = userCertificate.LastIndexOf(@"/");
                                        string userCertificateName = userCertificate.Substring(urlParse1 + 1);
                                        wifi2.Append("U:" + caCertificate + ";U:" + userCertificate + ";N:" + caCertificateName + ";N:" + userCertificateName + ";S:" + ssid + ";P:" + password + ";EM:" + method + ";ID:" + identity + ";CP:" + certPass + ";DV:" + doNotValidate + ";DP:" + doNotProvide);
                                    }
                                    else
                                    {
                                        // In server form the user certificate name is written
                                        // whole, without trimming at any "/".
                                        wifi2.Append("I:" + serverIP + ":" + serverPort + ";N:" + caCertificate + ";N:" + userCertificate + ";S:" + ssid + ";P:" + password + ";EM:" + method + ";ID:" + identity + ";CP:" + certPass + ";DV:" + doNotValidate + ";DP:" + doNotProvide);
                                    }

                                    // TLS writes an optional escaped domain but no P2 or AID
                                    // field. The IP, proxy and flag fields follow in the usual
                                    // order.
                                    if (domain != "null" && domain != "")
                                    {
                                        domain = AddEscapeChars(domain);
                                        wifi2.Append(";D:" + domain);
                                    }
                                    if (ipConfig == "1")
                                    {
                                        string ip = WNI.IpAddress;
                                        string gateway = WNI.Gateway;
                                        string prefix = WNI.PrefixLength;
                                        string dns1 = WNI.DNS1;
                                        string dns2 = WNI.DNS2;

                                        if (dns2 == "null" || dns2 == "")
                                        {
                                            wifi2.Append(";IP:" + ip + ";GW:" + gateway + ";PLN:" + prefix + ";D1:" + dns1);
                                        }
                                        else
                                        {
                                            wifi2.Append(";IP:" + ip + ";GW:" + gateway + ";PLN:" + prefix + ";D1:" + dns1 + ";D2:" + dns2);
                                        }
                                    }
                                    if (proxy == "1")
                                    {
                                        string host = WNI.HostName;
                                        string port = WNI.Port;
                                        string bypass = WNI.BypassProxy;

                                        if (bypass == "null" || bypass == "")
                                        {
                                            wifi2.Append(";HN:" + host + ";PP:" + port);
                                        }
                                        else
                                        {
                                            wifi2.Append(";HN:" + host + ";PP:" + port + ";BP:" + bypass);
                                        }
                                    }
                                    else if (proxy == "2")
                                    {
                                        string proxyUrl = WNI.PacUrl;
                                        wifi2.Append(";PU:" + proxyUrl);
                                    }
                                    if (saveOnly == "false" || saveOnly == "False")
                                    {
                                        wifi2.Append(";C:1");
                                    }
                                    if (forgetNetworks == "true" || forgetNetworks == "True")
                                    {
                                        wifi2.Append(";F:1");
                                    }
                                    if (setAsHidden == "true" || setAsHidden == "True")
                                    {
                                        wifi2.Append(";H:1");
                                    }
                                    wifi2.Append("\"");
                                    // The TLS entry is added only after the closing quote, so the
                                    // list never holds a half-built W3 value.
                                    wifiNetworks.Add(wifi2.ToString());

                                }
                                else if (method == "3")
                                {
                                    // TTLS builds the same fields in the same order as PEAP: the
                                    // CA certificate as URL or server name, the credentials, DV,
                                    // then the optional P2, domain and anonymous identity.
                                    method = "TTLS";
                                    string caCertificate = WNI.CaCertificate;
                                    string certPass = WNI.CertPassword;
                                    string doNotValidate = WNI.DoNotValidate;
                                    if (doNotValidate == "true" || doNotValidate == "True")
                                    {
                                        doNotValidate = "1";
                                    }
                                    else
                                    {
                                        doNotValidate = "0";
                                    }
                                    string identity = WNI.Identity;
                                    string domain = WNI.Domain;
                                    string anonymousIdentity = WNI.AnonymousIdentity;

                                    identity = AddEscapeChars(identity);

                                    if (caCertificate.Contains("http:") || caCertificate.Contains("https:"))
                                    {
                                        int urlParse = caCertificate.LastIndexOf(@"/");
                                        string caCertificateName = caCertificate.Substring(urlParse + 1);
                                        wifi2.Append("U:" + caCertificate + ";N:" + caCertificateName + ";S:" + ssid + ";P:" + password + ";EM:" + method + ";ID:" + identity + ";CP:" + certPass + ";DV:" + doNotValidate);
                                    }
                                    else
                                    {
                                        wifi2.Append("I:" + serverIP + ":" + serverPort + ";N:" + caCertificate + ";S:" + ssid + ";P:" + password + ";EM:" + method + ";ID:" + identity + ";CP:" + certPass + ";DV:" + doNotValidate);
                                    }
                                    // With TTLS, a phase 2 code such as 1 gives ;P2:PAP. Code 0 or
                                    // a missing value adds nothing.
                                    if (phase2 != "null" && phase2 != "")
                                    {
                                        wifi2.Append(";P2:" + phase2);
                                    }
                                    if (domain != "null" && domain != "")
                                    {
                                        domain = AddEscapeChars(domain);
                                        wifi2.Append(";D:" + domain);
                                    }
                                    if (anonymousIdentity != "null" && anonymousIdentity != "")
                                    {
                                        anonymousIdentity = AddEscapeChars(anonymousIdentity);
                                        wifi2.Append(";AID:" + anonymousIdentity);
                                    }
                                    if (ipConfig == "1")
                                    {
                                        string ip = WNI.IpAddress;
                                        string gateway = WNI.Gateway;
                                        string prefix = WNI.PrefixLength;
                                        string dns1 = WNI.DNS1;
                                        string dns2 = WNI.DNS2;

                                        if (dns2 == "null" || dns2 == "")
                                        {
                                            wifi2.Append(";IP:" + ip + ";GW:" + gateway + ";PLN:" + prefix + ";D1:" + dns1);
                                        }
                                        else
                                        {
                                            wifi2.Append(";IP:" + ip + ";GW:" + gateway + ";PLN:" + prefix + ";D1:" + dns1 + ";D2:" + dns2);
                                        }
                                    }
                                    if (proxy == "1")
                                    {
                                        string host = WNI.HostName;
                                        string port = WNI.Port;
                                        string bypass = WNI.BypassProxy;

                                        if (bypass == "null" || bypass == "")
                                        {
                                            wifi2.Append(";HN:" + host + ";PP:" + port);
                                        }
                                        else
                                        {
                                            wifi2.Append(";HN:" + host + ";PP:" + port + ";BP:" + bypass);
                                        }
                                    }
                                    else if (proxy == "2")
                                    {
                                        string proxyUrl = WNI.PacUrl;
                                        wifi2.Append(";PU:" + proxyUrl);
                                    }
                                    // The flag fields here follow the same spelling rules as in
                                    // the other layouts: false enables C, true enables F and H.
                                    if (saveOnly == "false" || saveOnly == "False")
                                    {
                                        wifi2.Append(";C:1");
                                    }
                                    if (forgetNetworks == "true" || forgetNetworks == "True")
                                    {
                                        wifi2.Append(";F:1");
                                    }
                                    if (setAsHidden == "true" || setAsHidden == "True")
                                    {
                                        wifi2.Append(";H:1");
                                    }
                                    wifi2.Append("\"");
                                    wifiNetworks.Add(wifi2.ToString());
                                }
                                else if (method == "4")
                                {
                                    // PWD needs no certificate, so the entry holds only the SSID,
                                    // password, method and escaped identity before the shared
                                    // fields. No CP, DV, P2, D or AID field is written.
                                    method = "PWD";

                                    string identity = WNI.Identity;

                                    identity = AddEscapeChars(identity);

                                    // Example: ssid Cafe, password pw and identity user, all
                                    // unchanged by escaping, give S:Cafe;P:pw;EM:PWD;ID:user.
                                    wifi2.Append("S:" + ssid + ";P:" + password + ";EM:" + method + ";ID:" + identity);

                                    if (ipConfig == "1")
                                    {
                                        string ip = WNI.IpAddress;
                                        string gateway = WNI.Gateway;
                                        string prefix = WNI.PrefixLength;
                                        string dns1 = WNI.DNS1;
                                        string dns2 = WNI.DNS2;

                                        if (dns2 == "null" || dns2 == "")
                                        {
                                            wifi2.Append(";IP:" + ip + ";GW:" + gateway + ";PLN:" + prefix + ";D1:" + dns1);
                                        }
                                        else
                                        {
                                            wifi2.Append(";IP:" + ip + ";GW:" + gateway + ";PLN:" + prefix + ";D1:" + dns1 + ";D2:" + dns2);
                                        }
                                    }
                                    // PWD entries still take the manual proxy or PAC URL fields,
                                    // as the other layouts do.
                                    if (proxy == "1")
                                    {
                                        string host = WNI.HostName;
                                        string port = WNI.Port;
                                        string bypass = WNI.BypassProxy;

                                        if (bypass == "null" || bypass == "")
                                        {
                                            wifi2.Append(";HN:" + host + ";PP:" + port);
                                        }
                                        else
                                        {
                                            wifi2.Append(";HN:" + host + ";PP:" + port + ";BP:" + bypass);
                                        }
                                    }
                                    else if (proxy == "2")
                                    {
                                        string proxyUrl = WNI.PacUrl;
                                        wifi2.Append(";PU:" + proxyUrl);
                                    }
                                    if (saveOnly == "false" || saveOnly == "False")
                                    {
                                        wifi2.Append(";C:1");
                                    }
                                    if (forgetNetworks == "true" || forgetNetworks == "True")
                                    {
                                        wifi2.Append(";F:1");
                                    }
                                    if (setAsHidden == "true" || setAsHidden == "True")
                                    {
                                        wifi2.Append(";H:1");
                                    }
                                    wifi2.Append("\"");
                                    // This is the last place a W3 entry is added. A method code
                                    // outside 1 to 4 never reaches any of the four adds.
                                    wifiNetworks.Add(wifi2.ToString());
                                }
                            }
                            else if (type == "3")
                            {
                                // W4 entries carry only the SSID. For type 3, security, password,
                                // static IP, proxy and the C, F and H flags are all ignored, so
                                // ssid Cafe gives "W4":"S:Cafe".
                                StringBuilder wifi3 = new StringBuilder("\"W4\":\"");

                                wifi3.Append("S:" + ssid);

                                wifi3.Append("\"");
                                wifiNetworks.Add(wifi3.ToString());
                            }
                        }
                    }
                }
            }

            // The list holds only networks that passed all three gates and matched a known type
            // and, for type 2, a known method.
            return wifiNetworks;
        }
    }
}
