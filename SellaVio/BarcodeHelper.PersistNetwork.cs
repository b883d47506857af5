/*
 * Turns a JSON array of network descriptions into one quoted "key":"value" text fragment for the
 * first network marked both persistent and included in output. GetPersistNetwork reads each
 * element dynamically and skips any network that lacks those two flags. It converts the numeric
 * codes for security and phase-2 method into names, then builds a semicolon-separated list of
 * tag:value pairs whose key and fields depend on the network type. Certificate-based EAP entries
 * use the shared Config.serverConfig address and port when the certificate is not given as an http
 * or https URL. The first matching network ends the loop, so later entries never reach the output.
 */
using Newtonsoft.Json;
using System;

namespace SellaVio
{
    public static partial class BarcodeHelper
    {
        /// <summary>
        /// Returns the fragment for the first qualifying network. It returns an empty string when
        /// the input deserializes to null, when no element qualifies, or when the first qualifying
        /// element has an unrecognized type or EAP method. Every field is compared as text, and a
        /// flag counts as set only when it is exactly "true" or "True"; any other casing, such as
        /// "TRUE", counts as false.
        /// </summary>
        static string GetPersistNetwork(string tempNetworks)
        {
            // Deserializing without a target type yields a dynamic token tree, so each property
            // read below is looked up by name at run time.
            dynamic result = JsonConvert.DeserializeObject(tempNetworks);
            // Stays empty unless one of the type branches assigns it, and that empty value is what
            // the caller receives on every no-match path.
            string json = "";
            if (result != null)
                foreach (var network in result)
                {
                    // Read on every pass, though these values are used only by the EAP certificate
                    // branches that build an I: entry.
                    string server_ip = Config.serverConfig.ServerIpAddress;
                    string server_port = Config.serverConfig.ServerPort.ToString();
                    // All common fields are read before the persistence and output flags are
                    // checked, so they are read even for networks that end up skipped.
                    string net_type = network.Type;
                    string net_sc = network.NetworkSecurity;
                    string n_ssid = network.SSID;
                    string n_pass = network.Password;
                    string n_ip_settings = network.IpSettings;
                    string n_eap_method = network.NetworkEapMethod;
                    string n_proxy = network.Proxy;
                    string n_phase2_method = network.Phase2Method;
                    string include_in_output = network.IncludeInOutput;
                    string is_conf_net = network.IsConfigurationNetwork;
                    string forget_n = network.ForgetConfigNetwork;
                    string is_persist = network.IsPersistent;
                    string forget_all = network.ForgetNetworks;
                    string hidden_ssid = network.HiddenSsid;

                    // SSID and password are escaped once here, before any format is chosen, so
                    // every branch uses the escaped values; host, port, address, proxy and
                    // certificate password fields are written as read.
                    n_ssid = AddEscapeChars(n_ssid);
                    n_pass = AddEscapeChars(n_pass);

                    // A network that is not persistent, or is persistent but not included in
                    // output, is skipped, and the loop moves on to the next element.
                    if (is_persist == "true" || is_persist == "True")
                    {
                        if (include_in_output == "true" || include_in_output == "True")
                        {
                            // Codes other than 0 to 3 are left unchanged and written into the T:
                            // field as given; for example, "1" becomes "WPA" and "7" stays "7".
                            if (net_sc == "0")
                                net_sc = "Open";
                            else if (net_sc == "1")
                                net_sc = "WPA";
                            else if (net_sc == "2")
                                net_sc = "WEP";
                            else if (net_sc == "3")
                                net_sc = "EAP";

                            // "0" maps to an empty string, so the EAP branches, which skip P2 when
                            // the value is empty or "null", leave the phase-2 field out. Any
                            // unknown code is passed on unchanged.
                            if (n_phase2_method == "1")
                                n_phase2_method = "PAP";
                            else if (n_phase2_method == "2")
                                n_phase2_method = "MSCHAP";
                            else if (n_phase2_method == "3")
                                n_phase2_method = "MSCHAPV2";
                            else if (n_phase2_method == "4")
                                n_phase2_method = "GTC";
                            else if (n_phase2_method == "0")
                                n_phase2_method = "";

                            // Type "0" produces a WIFI entry. For example, security "1", escaped
                            // SSID Home, escaped password pw, no IP settings or proxy and no flags
                            // give "WIFI":"T:WPA;S:Home;P:pw;C:1" with the surrounding quotes.
                            if (net_type == "0")
                            {
                                System.Text.StringBuilder wifi = new System.Text.StringBuilder("\"WIFI\":\"");
                                // An open network gets no P: field; this test works because the
                                // code was already mapped to "Open" above.
                                if (net_sc == "Open")
                                {
                                    wifi.Append("T:" + net_sc + ";S:" + n_ssid);
                                }
                                else
                                {
                                    wifi.Append("T:" + net_sc + ";S:" + n_ssid + ";P:" + n_pass);
                                }

                                // IP setting "1" adds the static address fields. D2 is added only
                                // when DNS2 is neither empty nor the literal text "null".
                                if (n_ip_settings == "1")
                                {
                                    string n_ip = network.IpAddress;
                                    string n_gw = network.Gateway;
                                    string n_pln = network.PrefixLength;
                                    string n_dns1 = network.DNS1;
                                    string n_dns2 = network.DNS2;
                                    if (n_dns2 == "null" || n_dns2 == "")
                                        wifi.Append(";IP:" + n_ip + ";GW:" + n_gw + ";PLN:" + n_pln + ";D1:" + n_dns1);
                                    else
                                        wifi.Append(";IP:" + n_ip + ";GW:" + n_gw + ";PLN:" + n_pln + ";D1:" + n_dns1 + ";D2:" + n_dns2);
                                }

                                // Proxy "1" adds host and port, "2" adds a PU value, and any other
                                // value adds no proxy fields at all.
                                if (n_proxy == "1")
                                {
                                    string n_host = network.HostName;
                                    string n_port = network.Port;
                                    string n_proxy_bp = network.BypassProxy;
                                    // BP is added only when BypassProxy is neither empty nor the
                                    // text "null", the same rule used for DNS2.
                                    if (n_proxy_bp == "null" || n_proxy_bp == "")
                                        wifi.Append(";HN:" + n_host + ";PP:" + n_port);
                                    else
                                        wifi.Append(";HN:" + n_host + ";PP:" + n_port + ";BP:" + n_proxy_bp);
                                }
                                else if (n_proxy == "2")
                                {
                                    string n_proxy_pac = network.PacUrl;
                                    wifi.Append(";PU:" + n_proxy_pac);
                                }

                                // The forget and hidden flags each add a fixed tag, and both
                                // always come before the closing C:1 tag.
                                if (forget_all == "true" || forget_all == "True")
                                {
                                    wifi.Append(";F:1");
                                }
                                if (hidden_ssid == "true" || hidden_ssid == "True")
                                {
                                    wifi.Append(";H:1");
                                }
                                wifi.Append(";C:1");
                                wifi.Append("\"");
                                // The fragment is closed with a quote, giving a key and value that
                                // are both quoted.
                                json = wifi.ToString();
                                // Breaking out of the foreach here means only the first qualifying
                                // network is ever returned.
                                break;
                            }
                            else if (net_type == "1")
                            {
                                // Type "1" produces a W2 entry built the same way as WIFI, except
                                // that the P: field is always written, even when security is
                                // "Open".
                                System.Text.StringBuilder w2 = new System.Text.StringBuilder("\"W2\":\"");
                                w2.Append("T:" + net_sc + ";S:" + n_ssid + ";P:" + n_pass);

                                if (n_ip_settings == "1")
                                {
                                    string n_ip = network.IpAddress;
                                    string n_gw = network.Gateway;
                                    string n_pln = network.PrefixLength;
                                    string n_dns1 = network.DNS1;
                                    string n_dns2 = network.DNS2;
                                    if (n_dns2 == "null" || n_dns2 == "")
                                        w2.Append(";IP:" + n_ip + ";GW:" + n_gw + ";PLN:" + n_pln + ";D1:" + n_dns1);
                                    else
                                        w2.Append(";IP:" + n_ip + ";GW:" + n_gw + ";PLN:" + n_pln + ";D1:" + n_dns1 + ";D2:" + n_dns2);
                                }

                                if (n_proxy == "1")
                                {
                                    string n_host = network.HostName;
                                    string n_port = network.Port;
                                    string n_proxy_bp = network.BypassProxy;
                                    if (n_proxy_bp == "null" || n_proxy_bp == "")
                                        w2.Append(";HN:" + n_host + ";PP:" + n_port);
                                    else
                                        w2.Append(";HN:" + n_host + ";PP:" + n_port + ";BP:" + n_proxy_bp);
                                }
                                else if (n_proxy == "2")
                                {
                                    string n_proxy_pac = network.PacUrl;
                                    w2.Append(";PU:" + n_proxy_pac);
                                }

                                if (forget_all == "true" || forget_all == "True")
                                {
                                    w2.Append(";F:1");
                                }
                                if (hidden_ssid == "true" || hidden_ssid == "True")
                                {
                                    w2.Append(";H:1");
                                }
                                w2.Append(";C:1");
                                w2.Append("\"");
                                json = w2.ToString();
                                break;
                            }
                            else if (net_type == "2")
                            {
                                // Type "2" produces a W3 entry whose leading fields depend on the
                                // EAP method. Methods "1" and "3" build the same fields and differ
                                // only in the EM name.
                                System.Text.StringBuilder w3 = new System.Text.StringBuilder("\"W3\":\"");

                                if (n_eap_method == "1")
                                {
                                    n_eap_method = "PEAP";
                                    string n_ca_cert = network.CaCertificate;
                                    string n_cert_psw = network.CertPassword;
                                    string n_do_not_validate = network.DoNotValidate;
                                    // A missing or null DoNotValidate is treated as false.
                                    if (n_do_not_validate == "true" || n_do_not_validate == "True")
                                    {
                                        // Validation is written as 1 or 0 in the DV field, not as
                                        // the boolean text that was read.
                                        n_do_not_validate = "1";
                                    }
                                    else
                                    {
                                        n_do_not_validate = "0";
                                    }
                                    string n_identity = network.Identity;
                                    string n_domain = network.Domain;
                                    string n_anony_identity = network.AnonymousIdentity;
                                    n_identity = AddEscapeChars(n_identity);
                                    // A CA certificate given as an http or https URL is written as
                                    // a U: entry followed by its file name. Any other value is
                                    // treated as a name and paired with an I: entry holding the
                                    // configured server ip:port.
                                    if (n_ca_cert.Contains("http:") || n_ca_cert.Contains("https:"))
                                    {
                                        // LastIndexOf finds the last slash, so a URL ending in
                                        // /certs/ca.pem yields ca.pem. With no slash it returns
                                        // -1, and Substring(0) keeps the whole string.
                                        int start = n_ca_cert.LastIndexOf("/");
                                        string temp = n_ca_cert.Substring(start + 1);
                                        // For example, a PEAP network with a CA URL ending in
                                        // /ca.pem and validation off gives
                                        // U:<url>;N:ca.pem;S:<ssid>;P:<password>;EM:PEAP;ID:<identity>;CP:<cert
                                        // password>;DV:0.
                                        w3.Append("U:" + n_ca_cert + ";N:" + temp + ";S:" + n_ssid + ";P:" + n_pass + ";EM:" + n_eap_method + ";ID:" + n_identity + ";CP:" + n_cert_psw + ";DV:" + n_do_not_validate);
                                    }
                                    else
                                    {
                                        // The I: form carries the server address and port as one
                                        // value, separated by a colon, in place of the URL.
                                        w3.Append("I:" + server_ip + ":" + server_port + ";N:" + n_ca_cert + ";S:" + n_ssid + ";P:" + n_pass + ";EM:" + n_eap_method + ";ID:" + n_identity + ";CP:" + n_cert_psw + ";DV:" + n_do_not_validate);
                                    }

                                    // P2 follows DV only when the mapped phase-2 name is neither
                                    // empty nor the text "null".
                                    if (n_phase2_method != "null" && n_phase2_method != "")
                                    {
                                        w3.Append(";P2:" + n_phase2_method);
                                    }

                                    // Domain and anonymous identity are escaped only when present,
                                    // and each one adds its own D or AID tag.
                                    if (n_domain != "null" && n_domain != "")
                                    {
                                        n_domain = AddEscapeChars(n_domain);
                                        w3.Append(";D:" + n_domain);
                                    }
                                    if (n_anony_identity != "null" && n_anony_identity != "")
                                    {
                                        n_anony_identity = AddEscapeChars(n_anony_identity);
                                        w3.Append(";AID:" + n_anony_identity);
                                    }
                                }
                                else if (n_eap_method == "2")
                                {
                                    // TLS adds a user certificate and a DP flag, and writes no P2
                                    // or AID field.
                                    n_eap_method = "TLS";
                                    string n_ca_cert = network.CaCertificate;
                                    string n_user_cert = network.UserCertificate;
                                    string n_cert_psw = network.CertPassword;
                                    string n_do_not_validate = network.DoNotValidate;
                                    string n_do_not_provide_id = network.DoNotProvide;
                                    if (n_do_not_validate == "true" || n_do_not_validate == "True")
                                    {
                                        n_do_not_validate = "1";
                                    }
                                    else
                                    {
                                        n_do_not_validate = "0";
                                    }

                                    // A null DoNotProvide is treated as false, as DoNotValidate is.
                                    if (n_do_not_provide_id == "true" || n_do_not_provide_id == "True")
                                    {
                                        n_do_not_provide_id = "1";
                                    }
                                    else
                                    {
                                        n_do_not_provide_id = "0";
                                    }

                                    string n_identity = network.Identity;
                                    string n_domain = network.Domain;
                                    string n_anony_identity = network.AnonymousIdentity;
                                    n_identity = AddEscapeChars(n_identity);
                                    // Only the CA certificate value decides the layout, and the
                                    // user certificate then follows the same form. In the URL case
                                    // this gives two U: and two N: tags; otherwise it gives one I:
                                    // and two N: tags. The CA entry always comes first.
                                    if (n_ca_cert.Contains("http:") || n_ca_cert.Contains("https:"))
                                    {
                                        int start = n_ca_cert.LastIndexOf("/");
                                        string temp = n_ca_cert.Substring(start + 1);
                                        // The user certificate's file name is cut out the same way
                                        // as the CA's, taking everything after its last slash.
                                        int start1 = n_user_cert.LastIndexOf("/");
                                        string temp1 = n_user_cert.Substring(start1 + 1);
                                        w3.Append("U:" + n_ca_cert + ";U:" + n_user_cert + ";N:" + temp + ";N:" + temp1 + ";S:" + n_ssid + ";P:" + n_pass + ";EM:" + n_eap_method + ";ID:" + n_identity + ";CP:" + n_cert_psw + ";DV:" + n_do_not_validate + ";DP:" + n_do_not_provide_id);
                                    }
                                    else
                                    {
                                        w3.Append("I:" + server_ip + ":" + server_port + ";N:" + n_ca_cert + ";N:" + n_user_cert + ";S:" + n_ssid + ";P:" + n_pass + ";EM:" + n_eap_method + ";ID:" + n_identity + ";CP:" + n_cert_psw + ";DV:" + n_do_not_validate + ";DP:" + n_do_not_provide_id);
                                    }

                                    if (n_domain != "null" && n_domain != "")
                                    {
                                        n_domain = AddEscapeChars(n_domain);
                                        w3.Append(";D:" + n_domain);
                                    }
                                }
                                else if (n_eap_method == "3")
                                {
                                    n_eap_method = "TTLS";
                                    string n_ca_cert = network.CaCertificate;
                                    string n_cert_psw = network.CertPassword;
                                    string n_do_not_validate = network.DoNotValidate;
                                    if (n_do_not_validate == "true" || n_do_not_validate == "True")
                                    {
                                        n_do_not_validate = "1";
                                    }
                                    else
                                    {
                                        n_do_not_validate = "0";
                                    }
                                    string n_identity = network.Identity;
                                    string n_domain = network.Domain;
                                    string n_anony_identity = network.AnonymousIdentity;
                                    n_identity = AddEscapeChars(n_identity);
                                    if (n_ca_cert.Contains("http:") || n_ca_cert.Contains("https:"))
                                    {
                                        int start = n_ca_cert.LastIndexOf("/");
                                        string temp = n_ca_cert.Substring(start + 1);
                                        w3.Append("U:" + n_ca_cert + ";N:" + temp + ";S:" + n_ssid + ";P:" + n_pass + ";EM:" + n_eap_method + ";ID:" + n_identity + ";CP:" + n_cert_psw + ";DV:" + n_do_not_validate);
                                    }
                                    else
                                    {
                                        w3.Append("I:" + server_ip + ":" + server_port + ";N:" + n_ca_cert + ";S:" + n_ssid + ";P:" + n_pass + ";EM:" + n_eap_method + ";ID:" + n_identity + ";CP:" + n_cert_psw + ";DV:" + n_do_not_validate);
                                    }

                                    if (n_phase2_method != "null" && n_phase2_method != "")
                                    {
                                        w3.Append(";P2:" + n_phase2_method);
                                    }

                                    if (n_domain != "null" && n_domain != "")
                                    {
                                        n_domain = AddEscapeChars(n_domain);
                                        w3.Append(";D:" + n_domain);
                                    }
                                    if (n_anony_identity != "null" && n_anony_identity != "")
                                    {
                                        n_anony_identity = AddEscapeChars(n_anony_identity);
                                        w3.Append(";AID:" + n_anony_identity);
                                    }
                                }
                                else if (n_eap_method == "4")
                                {
                                    // PWD writes only the SSID, password, EM and identity fields,
                                    // with no certificate, validation, domain or phase-2 fields.
                                    n_eap_method = "PWD";
                                    string n_identity = network.Identity;
                                    n_identity = AddEscapeChars(n_identity);
                                    w3.Append("S:" + n_ssid + ";P:" + n_pass + ";EM:" + n_eap_method + ";ID:" + n_identity);
                                }
                                else
                                {
                                    // An unrecognized EAP method ends the loop with json still
                                    // empty, so no later network in the array is tried.
                                    break;
                                }

                                // The IP, proxy and flag fields are appended after the EAP fields,
                                // in the same order and under the same rules as the WIFI and W2
                                // types.
                                if (n_ip_settings == "1")
                                {
                                    string n_ip = network.IpAddress;
                                    string n_gw = network.Gateway;
                                    string n_pln = network.PrefixLength;
                                    string n_dns1 = network.DNS1;
                                    string n_dns2 = network.DNS2;
                                    if (n_dns2 == "null" || n_dns2 == "")
                                        w3.Append(";IP:" + n_ip + ";GW:" + n_gw + ";PLN:" + n_pln + ";D1:" + n_dns1);
                                    else
                                        w3.Append(";IP:" + n_ip + ";GW:" + n_gw + ";PLN:" + n_pln + ";D1:" + n_dns1 + ";D2:" + n_dns2);
                                }

                                if (n_proxy == "1")
                                {
                                    string n_host = network.HostName;
                                    string n_port = network.Port;
                                    string n_proxy_bp = network.BypassProxy;
                                    if (n_proxy_bp == "null" || n_proxy_bp == "")
                                        w3.Append(";HN:" + n_host + ";PP:" + n_port);
                                    else
                                        w3.Append(";HN:" + n_host + ";PP:" + n_port + ";BP:" + n_proxy_bp);
                                }
                                else if (n_proxy == "2")
                                {
                                    string n_proxy_pac = network.PacUrl;
                                    w3.Append(";PU:" + n_proxy_pac);
                                }

                                if (forget_all == "true" || forget_all == "True")
                                {
                                    w3.Append(";F:1");
                                }
                                if (hidden_ssid == "true" || hidden_ssid == "True")
                                {
                                    w3.Append(";H:1");
                                }
                                w3.Append(";C:1");
                                w3.Append("\"");
                                // As with the other types, C:1 and the closing quote end the
                                // fragment, and the break below stops the search.
                                json = w3.ToString();
                                break;
                            }
                            else if (net_type == "3")
                            {
                                // Type "3" produces a W4 entry holding only the SSID. It takes
                                // none of the security, IP, proxy or flag fields and no closing
                                // C:1 tag.
                                System.Text.StringBuilder w4 = new System.Text.StringBuilder("\"W4\":\"");
                                w4.Append("S:" + n_ssid);
                                w4.Append("\"");
                                json = w4.ToString();
                                break;
                            }
                            // A persistent, included network with an unknown type also stops the
                            // loop and leaves json empty, so later networks are not considered.
                            break;
                        }
                    }
                }
            // The value is a single quoted key and quoted value with no enclosing braces, so a
            // caller must embed it in an object to form complete JSON.
            return json;
        }
    }
}
