/*
 * Turns a JSON list of network settings into one quoted key and value text, such as
 * "WIFI":"T:WPA;S:...;C:1", naming a single Wi-Fi network. GetConfigNetwork reads the JSON
 * dynamically and walks each element. It keeps only elements flagged both as the configuration
 * network and for output, and turns numeric codes for security, phase-2 and EAP method into names.
 * The element's Type then picks the key (WIFI, W2, W3 or W4) and a run of short tagged fields
 * joined by semicolons, with optional static IP, proxy, forget and hidden fields appended in a
 * fixed order. The server address for certificate downloads comes from the shared
 * Config.serverConfig, and SSID, passphrase and identity-like fields pass through AddEscapeChars
 * before they are written.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft;
using System.Linq;

namespace SellaVio
{
    public static partial class BarcodeHelper
    {       
        /// <summary>
        /// Returns the text for the last qualifying element, or an empty string when the JSON is
        /// the literal null or no element qualifies. Each qualifying element assigns
        /// networkConfigString rather than appending to it, so when several elements qualify, all
        /// but the last are discarded. Fields are read by name through dynamic access, so a field
        /// absent from an element comes through as null rather than failing at the read itself.
        /// </summary>
        private static string GetConfigNetwork(string tempNetworks)
        {
            //ssid, password 값을 역질렬화 하기
            dynamic tempConfigNetwork = JsonConvert.DeserializeObject(tempNetworks);
            // Stays empty unless some element passes both the configuration and output gates
            // below; that empty string is what the caller then receives.
            string networkConfigString = "";
             
            // The JSON literal null deserializes to null, which skips the loop entirely and
            // returns the empty string.
            if (tempConfigNetwork != null)
            {
                // Enumerating the dynamic result yields its children; for a JSON array these are
                // the per-network objects whose properties are read below.
                foreach (var networkItem in tempConfigNetwork)
                {
                    // Server address and port are reread for every element but are used only in
                    // the EAP branches, when a certificate path is not a URL, to build the
                    // I:address:port field.
                    string stServerIP = Config.serverConfig.ServerIpAddress;
                    string stServerPort = Config.serverConfig.ServerPort.ToString();

                    // Every setting is converted to a string and compared with text codes. Flag
                    // checks accept only "true" or "True", so any other spelling, or a missing
                    // field, counts as false.
                    string networkType = networkItem.Type;
                    string networkSecurity = networkItem.NetworkSecurity;
                    string networkSsid = networkItem.SSID;
                    string networkPassphrase = networkItem.Password;
                    // IpSettings "1" means static addressing, which adds IP, GW, PLN, D1 and
                    // optionally D2 fields; any other value writes no IP fields at all.
                    string networkipType = networkItem.IpSettings;
                    string networkEap = networkItem.NetworkEapMethod;
                    // Proxy "1" adds a manual proxy (HN, PP and maybe BP), "2" adds a PAC URL
                    // (PU), and any other value adds nothing.
                    string networkProxy = networkItem.Proxy;
                    string networkphase2Method = networkItem.Phase2Method;
                    // IncludeInOutput and IsConfigurationNetwork are the two gates an element must
                    // pass before anything is built for it.
                    string networkIncludeInOutput = networkItem.IncludeInOutput;
                    string networkConfiguration = networkItem.IsConfigurationNetwork;
                    string networkForgetConfig = networkItem.ForgetConfigNetwork; //이전에 연결했던 Config 네트워크 삭제
                    string networkPersistent = networkItem.IsPersistent; //WLAN을 수동으로 삭제하지 못하도록 강제
                    // ForgetNetworks and HiddenSsid become the ;F:1 and ;H:1 fields; when false
                    // they are omitted, never written as 0.
                    string networkForgetValue = networkItem.ForgetNetworks;
                    string networkHidden = networkItem.HiddenSsid;

                    // SSID and passphrase are escaped once, before any branch, so every output
                    // format receives the escaped forms; Identity, Domain and AnonymousIdentity
                    // are escaped separately just before they are used.
                    networkSsid = AddEscapeChars(networkSsid);
                    networkPassphrase = AddEscapeChars(networkPassphrase);

                    // An element failing this test or the IncludeInOutput test produces nothing
                    // and leaves any earlier result in place.
                    if (networkConfiguration == "true" || networkConfiguration == "True")
                    {
                        if (networkIncludeInOutput == "true" || networkIncludeInOutput == "True")
                        {                                                                                
                            // Security codes "0" to "3" become the names written after T:. Any
                            // other value is passed through unchanged, so a name such as "WPA"
                            // already given in text form is written as is. Open matters below,
                            // because the WIFI format drops the P: field only for it.
                            if(networkSecurity == "0")
                            {
                                networkSecurity = "Open";
                            }else if(networkSecurity == "1"){
                                networkSecurity = "WPA";
                            }
                            else if (networkSecurity == "2")
                            {
                                networkSecurity = "WEP";
                            }
                            else if (networkSecurity == "3")
                            {
                                networkSecurity = "EAP";
                            }

                            // Phase-2 codes "1" to "4" become method names and "0" becomes an
                            // empty string; other values pass through unchanged. Only the PEAP and
                            // TTLS branches use this value, and the empty result from "0" makes
                            // them omit the P2 field.
                            if (networkphase2Method == "1")
                            {
                                networkphase2Method = "PAP";
                            }
                            else if (networkphase2Method == "2")
                            {
                                networkphase2Method = "MSCHAP";
                            }
                            else if (networkphase2Method == "3")
                            {
                                networkphase2Method = "MSCHAPV2";
                            }
                            else if (networkphase2Method == "4")
                            {
                                networkphase2Method = "GTC";
                            }
                            else if (networkphase2Method == "0")
                            {
                                networkphase2Method = "";
                            }

                            // Type selects the key: "0" gives WIFI, "1" W2, "2" W3 with an EAP
                            // sub-method, "3" W4. Any other Type builds nothing and leaves the
                            // result unchanged.
                            if (networkType == "0") //형식 1
                            {
                                // The builder starts with the quoted key, a colon and the opening
                                // quote of the value. With escaped SSID s, passphrase p, Security
                                // "1" and no IP, proxy or flags, the result is
                                // "WIFI":"T:WPA;S:s;P:p;C:1".
                                StringBuilder configNetwork = new StringBuilder("\"WIFI\":\"");
                                if (networkSecurity == "Open")
                                {
                                    // An open network has no passphrase, so only the type and SSID
                                    // are written here.
                                    configNetwork.Append("T:" + networkSecurity + ";S:" + networkSsid);
                                }
                                else
                                {
                                    // Every non-Open security value, including one left unmapped
                                    // above, gets the P: field, even if the passphrase is empty.
                                    configNetwork.Append("T:" + networkSecurity + ";S:" + networkSsid + ";P:" + networkPassphrase);
                                }

                                // Static IP fields come right after the credentials, before any
                                // proxy fields.
                                if (networkipType == "1")
                                {
                                    // These five values are read only when static addressing is
                                    // chosen and are written exactly as given, without escaping.
                                    string networkipAddr = networkItem.IpAddress;
                                    string networkgateway = networkItem.Gateway;
                                    string networkpfLength = networkItem.PrefixLength;
                                    string networkdns1 = networkItem.DNS1;
                                    string networkdns2 = networkItem.DNS2;

                                    // DNS2 is optional: the literal text "null" or an empty string
                                    // leaves out the D2 field. A DNS2 absent from the element
                                    // arrives as a real null, which matches neither test, so the
                                    // else branch writes ;D2: with nothing after it.
                                    if (networkdns2 == "null" || networkdns2 == "")
                                    {
                                        configNetwork.Append(";IP:" + (networkipAddr) + ";GW:" + (networkgateway) + ";PLN:" + networkpfLength + ";D1:" + (networkdns1));
                                    }
                                    else
                                    {
                                        configNetwork.Append(";IP:" + (networkipAddr) + ";GW:" + (networkgateway) + ";PLN:" + networkpfLength + ";D1:" + (networkdns1) + ";D2:" + (networkdns2));
                                    }
                                }

                                // A manual proxy writes host and port; the bypass list is added as
                                // BP only when it is present, judged by the same "null"-or-empty
                                // test as DNS2.
                                if (networkProxy == "1")
                                {
                                    string networkhostName = networkItem.HostName;
                                    string networkProxyPort = networkItem.Port;                                    
                                    string networkByPass = networkItem.BypassProxy;

                                    if (networkByPass == "null" || networkByPass == "")
                                    {
                                        configNetwork.Append(";HN:" + (networkhostName) + ";PP:" + networkProxyPort);
                                    }
                                    else
                                    {
                                        configNetwork.Append(";HN:" + (networkhostName) + ";PP:" + networkProxyPort + ";BP:" + (networkByPass));
                                    }
                                    
                                }
                                else if (networkProxy == "2")
                                {
                                    // The PAC URL is written as given after PU:, with no escaping.
                                    string networkPacUrl = networkItem.PacUrl;
                                    configNetwork.Append(";PU:" + (networkPacUrl));
                                }
                                // The forget, hidden and config fields are appended in the order
                                // F, H, C in every format that has them.
                                if (networkForgetValue == "true" || networkForgetValue == "True")
                                {
                                    configNetwork.Append(";F:1");
                                }

                                if (networkHidden == "true" || networkHidden == "True")
                                {
                                    configNetwork.Append(";H:1");
                                }

                                //config
                                configNetwork.Append(";C:1");
                                // Closes the value's quote; since ;C:1 is always appended just
                                // before, every WIFI, W2 and W3 value ends with C:1.
                                configNetwork.Append("\"");                                
                                // Assignment, not append: a later qualifying element replaces this
                                // string.
                                networkConfigString = configNetwork.ToString();
                            }
                            else if (networkType == "1")
                            {
                                // W2 carries the same fields as WIFI except that P: is always
                                // written, even when Security maps to Open.
                                StringBuilder configNetwork = new StringBuilder("\"W2\":\"");
                                // Unlike WIFI there is no Open check, so an open network still
                                // gets a P: field holding the escaped passphrase.
                                configNetwork.Append("T:" + networkSecurity + ";S:" + networkSsid + ";P:" + networkPassphrase);

                                // From here on W2 follows WIFI field for field: static IP, then
                                // proxy, then forget, hidden and config.
                                if (networkipType == "1")
                                {
                                    string networkipAddr = networkItem.IpAddress;
                                    string networkgateway = networkItem.Gateway;
                                    string networkpfLength = networkItem.PrefixLength;
                                    string networkdns1 = networkItem.DNS1;
                                    string networkdns2 = networkItem.DNS2;

                                    if (networkdns2 == "null" || networkdns2 == "")
                                    {
                                        configNetwork.Append(";IP:" + (networkipAddr) + ";GW:" + (networkgateway) + ";PLN:" + networkpfLength + ";D1:" + (networkdns1));
                                    }
                                    else
                                    {
                                        configNetwork.Append(";IP:" + (networkipAddr) + ";GW:" + (networkgateway) + ";PLN:" + networkpfLength + ";D1:" + (networkdns1) + ";D2:" + (networkdns2));
                                    }
                                }

                                // Same proxy rule as in WIFI: "1" is a manual host and port, "2"
                                // is a PAC URL.
                                if (networkProxy == "1") 
                                {
                                    string networkhostName = networkItem.HostName;
                                    string networkProxyPort = networkItem.Port;
                                    string networkByPass = networkItem.BypassProxy;

                                    if (networkByPass == "null" || networkByPass == "")
                                    {
                                        configNetwork.Append(";HN:" + (networkhostName) + ";PP:" + networkProxyPort);
                                    }
                                    else
                                    {
                                        configNetwork.Append(";HN:" + (networkhostName) + ";PP:" + networkProxyPort + ";BP:" + (networkByPass));
                                    }

                                }
                                else if (networkProxy == "2")
                                {
                                    string networkPacUrl = networkItem.PacUrl;
                                    configNetwork.Append(";PU:" + (networkPacUrl));
                                }

                                // As in WIFI, the forget and hidden flags come after the proxy
                                // fields and before the closing C:1.
                                if (networkForgetValue == "true" || networkForgetValue == "True")
                                {
                                    configNetwork.Append(";F:1");
                                }

                                if (networkHidden == "true" || networkHidden == "True")
                                {
                                    configNetwork.Append(";H:1");
                                }

                                //config
                                configNetwork.Append(";C:1");
                                configNetwork.Append("\"");                                
                                // Replaces any value built from an earlier element, as in every
                                // other format.
                                networkConfigString = configNetwork.ToString();
                            }
                            else if (networkType == "2")
                            {
                                // W3 is the enterprise format and writes no T: field; its content
                                // depends on the EAP method code: "1" PEAP, "2" TLS, "3" TTLS, "4"
                                // PWD. For any other code this builder is dropped and
                                // networkConfigString keeps its earlier value.
                                StringBuilder configNetwork = new StringBuilder("\"W3\":\"");                                                               

                                // The code is replaced by its name here so that EM: receives the
                                // name.
                                if (networkEap == "1")
                                {
                                    networkEap = "PEAP";
                                    // The CA certificate path decides whether the certificate is
                                    // named by URL or fetched from the configured server;
                                    // CertPassword is written into CP: unescaped.
                                    string tempCaCertPath = networkItem.CaCertificate;
                                    string networkCertPwd = networkItem.CertPassword;
                                    string networkDoNValidation = networkItem.DoNotValidate;

                                    // A missing DoNotValidate becomes "0".
                                    if(networkDoNValidation == "true"|| networkDoNValidation == "True")
                                    {
                                        // DV carries the do-not-validate flag as "1" or "0";
                                        // unlike F and H it is always written, even when false.
                                        networkDoNValidation = "1";
                                    }
                                    else
                                    {
                                        networkDoNValidation = "0";
                                    }

                                    string networkIdentity = networkItem.Identity;
                                    string networkDomain = networkItem.Domain;
                                    string networkAnonymousIdentity = networkItem.AnonymousIdentity;

                                    // Identity is escaped for the ID: field, the same way the SSID
                                    // and passphrase were.
                                    networkIdentity = AddEscapeChars(networkIdentity);

                                    // A path containing http: or https: is written in full after
                                    // U:, with its last segment after N:; a URL ending in
                                    // /certs/ca.pem gives N:ca.pem. Any other path is written
                                    // verbatim after N:, preceded by I:address:port from the
                                    // server config.
                                    if (tempCaCertPath.Contains("http:") || tempCaCertPath.Contains("https:"))
                                    {
                                        // LastIndexOf finds the final slash, and Substring from
                                        // the character after it keeps only the file name.
                                        int pos = tempCaCertPath.LastIndexOf("/");
                                        string result = tempCaCertPath.Substring(pos + 1);

                                        // PEAP field order in URL form: U, N, S, P, EM, ID, CP,
                                        // DV; the optional fields below follow DV.
                                        configNetwork.Append("U:" + tempCaCertPath + ";N:" + result + ";S:" + networkSsid + ";P:" + networkPassphrase + ";EM:" + networkEap + ";ID:" + networkIdentity + ";CP:" + networkCertPwd + ";DV:" + networkDoNValidation);
                                    }
                                    else
                                    {
                                        // The server form replaces U: with I: plus address and
                                        // port, while N: holds the whole path as given.
                                        configNetwork.Append("I:" + stServerIP + ":" + stServerPort + ";N:" + tempCaCertPath + ";S:" + networkSsid + ";P:" + networkPassphrase + ";EM:" + networkEap + ";ID:" + networkIdentity + ";CP:" + networkCertPwd + ";DV:" + networkDoNValidation);
                                    }

                                    // P2 is written only for a non-empty phase-2 name, so code
                                    // "0", mapped to an empty string above, leaves it out, as does
                                    // the literal "null".
                                    if (networkphase2Method != "null" && networkphase2Method != "")
                                    {
                                        configNetwork.Append(";P2:" + networkphase2Method);
                                    }

                                    // Domain and anonymous identity are optional; each is escaped
                                    // only when it is present and is then written as D: and AID:.
                                    if (networkDomain != "null" && networkDomain != "")
                                    {
                                        networkDomain = AddEscapeChars(networkDomain);
                                        configNetwork.Append(";D:" + networkDomain);
                                    }

                                    // AID follows D, so a maintainer adding fields here must keep
                                    // this order for whatever parses the value.
                                    if (networkAnonymousIdentity != "null" && networkAnonymousIdentity != "")
                                    {
                                        networkAnonymousIdentity = AddEscapeChars(networkAnonymousIdentity);
                                        configNetwork.Append(";AID:" + networkAnonymousIdentity);
                                    }
                                   
                                    // Static IP, proxy, forget and hidden fields follow the
                                    // EAP-specific ones, in the same order and form as in WIFI and
                                    // W2.
                                    if (networkipType == "1")
                                    {
                                        string networkipAddr = networkItem.IpAddress;
                                        string networkgateway = networkItem.Gateway;
                                        string networkpfLength = networkItem.PrefixLength;
                                        string networkdns1 = networkItem.DNS1;
                                        string networkdns2 = networkItem.DNS2;

                                        if (networkdns2 == "null" || networkdns2 == "")
                                        {
                                            configNetwork.Append(";IP:" + (networkipAddr) + ";GW:" + (networkgateway) + ";PLN:" + networkpfLength + ";D1:" + (networkdns1));
                                        }
                                        else
                                        {
                                            configNetwork.Append(";IP:" + (networkipAddr) + ";GW:" + (networkgateway) + ";PLN:" + networkpfLength + ";D1:" + (networkdns1) + ";D2:" + (networkdns2));
                                        }
                                    }
                                    // Manual proxy or PAC URL, with the same "null"-or-empty test
                                    // on the bypass list as in the other formats.
                                    if (networkProxy == "1")
                                    {
                                        string networkhostName = networkItem.HostName;
                                        string networkProxyPort = networkItem.Port;
                                        string networkByPass = networkItem.BypassProxy;

                                        if (networkByPass == "null" || networkByPass == "")
                                        {
                                            configNetwork.Append(";HN:" + (networkhostName) + ";PP:" + networkProxyPort);
                                        }
                                        else
                                        {
                                            configNetwork.Append(";HN:" + (networkhostName) + ";PP:" + networkProxyPort + ";BP:" + (networkByPass));
                                        }
                                    }
                                    else if (networkProxy == "2")
                                    {
                                        string networkPacUrl = networkItem.PacUrl;
                                        configNetwork.Append(";PU:" + (networkPacUrl));
                                    }

                                    // Forget and hidden are written only when true, then ;C:1
                                    // closes the field list.
                                    if (networkForgetValue == "true" || networkForgetValue == "True")
                                    {
                                        configNetwork.Append(";F:1");
                                    }

                                    if (networkHidden == "true" || networkHidden == "True")
                                    {
                                        configNetwork.Append(";H:1");
                                    }

                                    //config
                                    configNetwork.Append(";C:1");
                                    configNetwork.Append("\"");
                                    // Replaces any value built from an earlier element.
                                    networkConfigString = configNetwork.ToString();
                                }
                                else if(networkEap == "2") //TLS
                                {
                                    // TLS adds a user certificate and a DP flag, and writes
                                    // neither P2 nor AID; Domain is its only optional EAP field.
                                    networkEap = "TLS";
                                    string tempCaCertPath = networkItem.CaCertificate;
                                    // The user certificate path is written alongside the CA path
                                    // in either form, always after it.
                                    string networkUserCertPath = networkItem.UserCertificate;
                                    string networkCertPwd = networkItem.CertPassword;
                                    string networkDoNValidation = networkItem.DoNotValidate;

                                    // DoNotProvide becomes the DP field, written as "1" or "0"
                                    // after DV.
                                    string networkNoSendingUserName = networkItem.DoNotProvide;

                                    // The DV conversion works as in PEAP: only "true" or "True"
                                    // gives "1".
                                    if (networkDoNValidation == "true" || networkDoNValidation == "True")
                                    {
                                        networkDoNValidation = "1";
                                    }
                                    else
                                    {
                                        networkDoNValidation = "0";
                                    }

                                    // A missing DoNotProvide becomes "0", as DoNotValidate does.
                                    if (networkNoSendingUserName == "true" || networkNoSendingUserName == "True")
                                    {
                                        networkNoSendingUserName = "1";
                                    }
                                    else
                                    {
                                        networkNoSendingUserName = "0";
                                    }

                                    // Identity is escaped for ID:, and Domain later only if it is
                                    // present.
                                    string networkIdentity = networkItem.Identity;
                                    string networkDomain = networkItem.Domain;
                                    string networkAnonymousIdentity = networkItem.AnonymousIdentity;                                   

                                    networkIdentity = AddEscapeChars(networkIdentity);

                                    // The choice between U: and I: depends only on the CA path. In
                                    // URL form the value holds two U: fields and then two N:
                                    // fields, CA before user in each pair.
                                    if (tempCaCertPath.Contains("http:") || tempCaCertPath.Contains("https:"))
                                    {
                                        // The CA file name is the part after the last slash, as in
                                        // PEAP.
                                        int pos = tempCaCertPath.LastIndexOf("/");
                                        string result = tempCaCertPath.Substring(pos + 1);

                                        // The same "/" cut is applied to the user certificate
                                        // path. This reuses pos, so the CA index is no longer
                                        // available after this line.
                                        pos = networkUserCertPath.LastIndexOf("/");
                                        string result2 = networkUserCertPath.Substring(pos + 1);                                        

                                        // The URL form is chosen from the CA path alone. The user
                                        // certificate path is cut the same way even if it has no
                                        // "/"; then LastIndexOf gives -1 and the whole path is
                                        // kept.
                                        configNetwork.Append("U:" + tempCaCertPath + ";U:" + networkUserCertPath + ";N:" + result + ";N:" + result2 + ";S:" + networkSsid + ";P:" + networkPassphrase + ";EM:" + networkEap + ";ID:" + networkIdentity + ";CP:" + networkCertPwd + ";DV:" + networkDoNValidation + ";DP:" + networkNoSendingUserName);
                                    }
                                    else
                                    {                                        
                                        // In server form a single I:address:port is followed by
                                        // both certificate paths, written verbatim as consecutive
                                        // N: fields.
                                        configNetwork.Append("I:" + stServerIP + ":" + stServerPort + ";N:" + tempCaCertPath + ";N:" + networkUserCertPath + ";S:" + networkSsid + ";P:" + networkPassphrase + ";EM:" + networkEap + ";ID:" + networkIdentity + ";CP:" + networkCertPwd + ";DV:" + networkDoNValidation + ";DP:" + networkNoSendingUserName);
                                    }

                                    // Domain is the only optional EAP field TLS writes; it is
                                    // escaped first.
                                    if (networkDomain != "null" && networkDomain != "")
                                    {
                                        networkDomain = AddEscapeChars(networkDomain);
                                        configNetwork.Append(";D:" + networkDomain);
                                    }

                                    // The shared tail follows: static IP, proxy, forget, hidden
                                    // and config, in that order.
                                    if (networkipType == "1")
                                    {
                                        string networkipAddr = networkItem.IpAddress;
                                        string networkgateway = networkItem.Gateway;
                                        string networkpfLength = networkItem.PrefixLength;
                                        string networkdns1 = networkItem.DNS1;
                                        string networkdns2 = networkItem.DNS2;

                                        if (networkdns2 == "null" || networkdns2 == "")
                                        {
                                            configNetwork.Append(";IP:" + (networkipAddr) + ";GW:" + (networkgateway) + ";PLN:" + networkpfLength + ";D1:" + (networkdns1));
                                        }
                                        else
                                        {
                                            configNetwork.Append(";IP:" + (networkipAddr) + ";GW:" + (networkgateway) + ";PLN:" + networkpfLength + ";D1:" + (networkdns1) + ";D2:" + (networkdns2));
                                        }
                                    }
                                    // Proxy fields follow the static IP fields, as in every other
                                    // format.
                                    if (networkProxy == "1")
                                    {
                                        string networkhostName = networkItem.HostName;
                                        string networkProxyPort = networkItem.Port;
                                        string networkByPass = networkItem.BypassProxy;

                                        if (networkByPass == "null" || networkByPass == "")
                                        {
                                            configNetwork.Append(";HN:" + (networkhostName) + ";PP:" + networkProxyPort);
                                        }
                                        else
                                        {
                                            configNetwork.Append(";HN:" + (networkhostName) + ";PP:" + networkProxyPort + ";BP:" + (networkByPass));
                                        }
                                    }
                                    else if (networkProxy == "2")
                                    {
                                        string networkPacUrl = networkItem.PacUrl;
                                        configNetwork.Append(";PU:" + (networkPacUrl));
                                    }

                                    // As elsewhere, F and H appear only when true, and C:1 always
                                    // closes the value.
                                    if (networkForgetValue == "true" || networkForgetValue == "True")
                                    {
                                        configNetwork.Append(";F:1");
                                    }

                                    if (networkHidden == "true" || networkHidden == "True")
                                    {
                                        configNetwork.Append(";H:1");
                                    }

                                    //config
                                    configNetwork.Append(";C:1");
                                    configNetwork.Append("\"");
                                    // Replaces any value built from an earlier element.
                                    networkConfigString = configNetwork.ToString();
                                }
                                else if (networkEap == "3") //TTLS
                                {
                                    // TTLS writes exactly the same fields, in the same order, as
                                    // PEAP; only the name after EM: differs.
                                    networkEap = "TTLS";
                                    string tempCaCertPath = networkItem.CaCertificate;                                  
                                    string networkCertPwd = networkItem.CertPassword;
                                    // DoNotValidate becomes "1" or "0" as in PEAP, and a missing
                                    // value gives "0".
                                    string networkDoNValidation = networkItem.DoNotValidate;

                                    if (networkDoNValidation == "true" || networkDoNValidation == "True")
                                    {
                                        networkDoNValidation = "1";
                                    }
                                    else
                                    {
                                        networkDoNValidation = "0";
                                    }

                                    string networkIdentity = networkItem.Identity;
                                    string networkDomain = networkItem.Domain;
                                    string networkAnonymousIdentity = networkItem.AnonymousIdentity;

                                    // Identity is escaped for ID:, as in the other EAP branches.
                                    networkIdentity = AddEscapeChars(networkIdentity);

                                    // URL or server form is chosen from the CA path, as in PEAP,
                                    // and the file name is cut at the last slash.
                                    if (tempCaCertPath.Contains("http:") || tempCaCertPath.Contains("https:"))
                                    {
                                        int pos = tempCaCertPath.LastIndexOf("/");
                                        string result = tempCaCertPath.Substring(pos + 1);

                                        configNetwork.Append("U:" + tempCaCertPath + ";N:" + result + ";S:" + networkSsid + ";P:" + networkPassphrase + ";EM:" + networkEap + ";ID:" + networkIdentity + ";CP:" + networkCertPwd + ";DV:" + networkDoNValidation);
                                    }
                                    else
                                    {
                                        configNetwork.Append("I:" + stServerIP + ":" + stServerPort + ";N:" + tempCaCertPath + ";S:" + networkSsid + ";P:" + networkPassphrase + ";EM:" + networkEap + ";ID:" + networkIdentity + ";CP:" + networkCertPwd + ";DV:" + networkDoNValidation);
                                    }

                                    // Phase-2 is written only when non-empty, so code "0" omits
                                    // it.
                                    if (networkphase2Method != "null" && networkphase2Method != "")
                                    {
                                        configNetwork.Append(";P2:" + networkphase2Method);
                                    }

                                    // Domain and anonymous identity are optional and escaped only
                                    // when present.
                                    if (networkDomain != "null" && networkDomain != "")
                                    {
                                        networkDomain = AddEscapeChars(networkDomain);
                                        configNetwork.Append(";D:" + networkDomain);
                                    }

                                    if (networkAnonymousIdentity != "null" && networkAnonymousIdentity != "")
                                    {
                                        networkAnonymousIdentity = AddEscapeChars(networkAnonymousIdentity);
                                        configNetwork.Append(";AID:" + networkAnonymousIdentity);
                                    }                                   

                                    // The static IP, proxy and flag tail matches the PEAP branch.
                                    if (networkipType == "1")
                                    {
                                        string networkipAddr = networkItem.IpAddress;
                                        string networkgateway = networkItem.Gateway;
                                        string networkpfLength = networkItem.PrefixLength;
                                        string networkdns1 = networkItem.DNS1;
                                        string networkdns2 = networkItem.DNS2;

                                        if (networkdns2 == "null" || networkdns2 == "")
                                        {
                                            configNetwork.Append(";IP:" + (networkipAddr) + ";GW:" + (networkgateway) + ";PLN:" + networkpfLength + ";D1:" + (networkdns1));
                                        }
                                        else
                                        {
                                            configNetwork.Append(";IP:" + (networkipAddr) + ";GW:" + (networkgateway) + ";PLN:" + networkpfLength + ";D1:" + (networkdns1) + ";D2:" + (networkdns2));
                                        }
                                    }
                                    // Proxy and PAC handling matches every other format.
                                    if (networkProxy == "1")
                                    {
                                        string networkhostName = networkItem.HostName;
                                        string networkProxyPort = networkItem.Port;
                                        string networkByPass = networkItem.BypassProxy;

                                        if (networkByPass == "null" || networkByPass == "")
                                        {
                                            configNetwork.Append(";HN:" + (networkhostName) + ";PP:" + networkProxyPort);
                                        }
                                        else
                                        {
                                            configNetwork.Append(";HN:" + (networkhostName) + ";PP:" + networkProxyPort + ";BP:" + (networkByPass));
                                        }
                                    }
                                    else if (networkProxy == "2")
                                    {
                                        string networkPacUrl = networkItem.PacUrl;
                                        configNetwork.Append(";PU:" + (networkPacUrl));
                                    }

                                    // F and H only when true, then C:1 closes the value.
                                    if (networkForgetValue == "true" || networkForgetValue == "True")
                                    {
                                        configNetwork.Append(";F:1");
                                    }

                                    if (networkHidden == "true" || networkHidden == "True")
                                    {
                                        configNetwork.Append(";H:1");
                                    }

                                    //config
                                    configNetwork.Append(";C:1");
                                    configNetwork.Append("\"");
                                    // Replaces any value built from an earlier element.
                                    networkConfigString = configNetwork.ToString();
                                }
                                else if (networkEap == "4") //PWD
                                {
                                    // PWD uses no certificate, so no server address, U:, N:, CP:
                                    // or DV: field is written, and neither P2, D nor AID is added.
                                    networkEap = "PWD";
                                    string networkIdentity = networkItem.Identity;

                                    networkIdentity = AddEscapeChars(networkIdentity);

                                    // The value starts directly with S:, P:, EM:PWD and the
                                    // escaped ID:, then takes the shared tail.
                                    configNetwork.Append("S:" + networkSsid + ";P:" + networkPassphrase + ";EM:" + networkEap + ";ID:" + networkIdentity);
                                    
                                    // The static IP fields use the same DNS2 rule as the other
                                    // formats.
                                    if (networkipType == "1")
                                    {                                        
                                        string networkipAddr = networkItem.IpAddress;
                                        string networkgateway = networkItem.Gateway;
                                        string networkpfLength = networkItem.PrefixLength;
                                        string networkdns1 = networkItem.DNS1;
                                        string networkdns2 = networkItem.DNS2;

                                        if (networkdns2 == "null" || networkdns2 == "")
                                        {
                                            configNetwork.Append(";IP:" + (networkipAddr) + ";GW:" + (networkgateway) + ";PLN:" + networkpfLength + ";D1:" + (networkdns1));
                                        }
                                        else
                                        {
                                            configNetwork.Append(";IP:" + (networkipAddr) + ";GW:" + (networkgateway) + ";PLN:" + networkpfLength + ";D1:" + (networkdns1) + ";D2:" + (networkdns2));
                                        }
                                    }
                                    // Manual proxy or PAC URL, as elsewhere.
                                    if (networkProxy == "1")
                                    {
                                        string networkhostName = networkItem.HostName;
                                        string networkProxyPort = networkItem.Port;
                                        string networkByPass = networkItem.BypassProxy;

                                        if (networkByPass == "null" || networkByPass == "")
                                        {
                                            configNetwork.Append(";HN:" + (networkhostName) + ";PP:" + networkProxyPort);
                                        }
                                        else
                                        {
                                            configNetwork.Append(";HN:" + (networkhostName) + ";PP:" + networkProxyPort + ";BP:" + (networkByPass));
                                        }
                                    }
                                    else if (networkProxy == "2")
                                    {
                                        string networkPacUrl = networkItem.PacUrl;
                                        configNetwork.Append(";PU:" + (networkPacUrl));
                                    }

                                    // F and H are written only when true.
                                    if (networkForgetValue == "true" || networkForgetValue == "True")
                                    {
                                        configNetwork.Append(";F:1");
                                    }

                                    if (networkHidden == "true" || networkHidden == "True")
                                    {
                                        configNetwork.Append(";H:1");
                                    }

                                    //config
                                    configNetwork.Append(";C:1");
                                    configNetwork.Append("\"");
                                    // Replaces any value built from an earlier element.
                                    networkConfigString = configNetwork.ToString();
                                }                                
                            }
                            else if (networkType == "3") // IDF Type = 3
                            {
                                // W4 holds only the escaped SSID: no security type, passphrase,
                                // IP, proxy, forget or hidden field, and no trailing C:1, giving
                                // "W4":"S:s".
                                StringBuilder configNetwork = new StringBuilder("\"W4\":\"");
                                configNetwork.Append("S:" + networkSsid);
                                configNetwork.Append("\"");
                                // Like every branch, W4 replaces rather than appends, so a later
                                // qualifying element of any type overrides it.
                                networkConfigString = configNetwork.ToString();
                            }
                        }
                    }
                }
            }             
             
            // The result is either the empty string or one quoted key and value; it never holds
            // more than one network.
            return networkConfigString;
        }
    }
}
