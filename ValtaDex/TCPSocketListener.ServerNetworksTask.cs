/*
 * Builds a list of text entries from a JSON array of saved network definitions, keeping only those
 * flagged for output. GetServerNetworksTask reads each element's fields as strings and maps the
 * numeric security and phase-2 codes to names. It then builds one entry per network: a quoted key
 * chosen by the network type, followed by a quoted run of semicolon-separated KEY:value pairs.
 * Normal networks are added in input order. A persistent network is held aside and appended once
 * after the loop, so it always ends up last. AddEscapeChars is applied to the SSID, password and
 * identity-style fields before they are embedded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;

namespace ValtaDex
{
    public partial class TCPSocketListener
    {
        /// <summary>
        /// Returns normal entries in input order, followed by at most one persistent entry. An
        /// element produces nothing when IncludeInOutput is not exactly "true" or "True", when Type
        /// is outside "0" to "3", or, for Type "2", when NetworkEapMethod is outside "1" to "4". An
        /// empty JSON array gives an empty list.
        /// </summary>
        public static List<string> GetServerNetworksTask(string tempNetworks)
        {
            // Deserializing without a target type gives a dynamic token tree. Each member access
            // below is therefore resolved at run time and converted to string, and the foreach
            // expects the top level to be an array of objects.
            dynamic currentNetworks = Newtonsoft.Json.JsonConvert.DeserializeObject(tempNetworks);
            List<string> networkList = new List<string>();
            // Holds the most recent persistent entry. Each later persistent network overwrites it,
            // so if the input contains two persistent networks only the second reaches the result.
            string persistentNetwork = "";

            foreach (var network in currentNetworks)
            {
                string ip = "";
                string port = "";

                // Type selects the entry key: "0" gives WIFI, "1" gives W2, "2" gives W3 and "3"
                // gives W4. Any other value produces no entry.
                string type = network.Type;

                string security = network.NetworkSecurity;

                string ssid = network.SSID;

                // The password is read for every type, but only the WIFI, W2, PEAP, TTLS and PWD
                // forms write it as a P: pair.
                string pass = network.Password;

                // IpSettings "1" means static addressing.
                string ipSettings = network.IpSettings;

                // NetworkEapMethod is matched as "1" PEAP, "2" TLS, "3" TTLS and "4" PWD, but only
                // inside the Type "2" branch; other types ignore it.
                string eapMethod = network.NetworkEapMethod;

                string proxy = network.Proxy;

                string phase2Method = network.Phase2Method;

                // These flags are compared as text, and only the exact spellings "true" or "True"
                // count as set. "TRUE", "1" or a missing value is treated as not set.
                string includeInOutput = network.IncludeInOutput;

                string isConfigurationNetwork = network.IsConfigurationNetwork;

                string isPersistent = network.IsPersistent;

                // The SSID and password are replaced here by their AddEscapeChars result, so every
                // later append in all branches uses the processed values rather than the raw JSON
                // text.
                ssid = AddEscapeChars(ssid);
                pass = AddEscapeChars(pass);

                // Security codes "0" to "3" become Open, WPA, WEP and EAP. Any other code stays as
                // its raw text, so "5" would appear in the entry as T:5.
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

                // Phase-2 codes "1" to "4" become PAP, MSCHAP, MSCHAPV2 and GTC. Code "0" becomes
                // empty, so the PEAP and TTLS entries end that pair as a bare ";P2:". Unknown
                // codes pass through unchanged.
                if (phase2Method == "1")
                {
                    phase2Method = "PAP";
                }
                else if (phase2Method == "2")
                {
                    phase2Method = "MSCHAP";
                }
                else if (phase2Method == "3")
                {
                    phase2Method = "MSCHAPV2";
                }
                else if (phase2Method == "4")
                {
                    phase2Method = "GTC";
                }
                else if (phase2Method == "0")
                {
                    phase2Method = "";
                }


                // A network not flagged for output is skipped entirely, whatever persistent or
                // configuration flag it carries.
                if (includeInOutput == "true" || includeInOutput == "True")
                {
                    if (type == "0")
                    {

                        // Each entry opens with a quoted key, a colon and an opening quote, and is
                        // closed by the quote appended after the proxy pairs. The result reads
                        // like a JSON member, for example "WIFI":"T:WPA;S:<ssid>;P:<pass>".
                        StringBuilder wifi = new StringBuilder("\"WIFI\":\"");

                        // Open networks omit the P: pair. Every other security value, including
                        // unmapped codes, writes the password.
                        if (security == "Open")
                        {
                            wifi.Append("T:" + security + ";S:" + ssid);
                        }
                        else
                        {
                            wifi.Append("T:" + security + ";S:" + ssid + ";P:" + pass);
                        }

                        // Static settings add IP, GW, PLN and D1 in that fixed order. D2 is added
                        // only when DNS2 is neither empty nor the literal text "null".
                        if (ipSettings == "1")
                        {
                            // These values are copied as text without checks, so an empty gateway
                            // still produces GW: with nothing after it.
                            string ipAdd = network.IpAddress;

                            string ipGateway = network.Gateway;

                            string ipPrefix = network.PrefixLength;

                            string ipDns1 = network.DNS1;

                            string ipDns2 = network.DNS2;

                            if (ipDns2 == "null" || ipDns2 == "")
                            {
                                wifi.Append(";IP:" + ipAdd + ";GW:" + ipGateway + ";PLN:" + ipPrefix + ";D1:" + ipDns1);
                            }
                            else
                            {
                                wifi.Append(";IP:" + ipAdd + ";GW:" + ipGateway + ";PLN:" + ipPrefix + ";D1:" + ipDns1 + ";D2:" + ipDns2);
                            }
                        }

                        // Proxy "1" adds host (HN) and port (PP), plus BP only when BypassProxy is
                        // non-empty and not the text "null". Proxy "2" adds only the PAC URL as
                        // PU. Any other value adds no proxy pairs.
                        if (proxy == "1")
                        {
                            string host = network.HostName;

                            string proxyPort = network.Port;

                            string byPass = network.BypassProxy;

                            if (byPass == "null" || byPass == "")
                            {
                                wifi.Append(";HN:" + host + ";PP:" + proxyPort);
                            }
                            else
                            {
                                wifi.Append(";HN:" + host + ";PP:" + proxyPort + ";BP:" + byPass);
                            }
                        }
                        else if (proxy == "2")
                        {
                            // The PAC URL is written as given, without passing through
                            // AddEscapeChars as the SSID and password do.
                            string url = network.PacUrl;

                            wifi.Append(";PU:" + url);
                        }

                        wifi.Append("\"");

                        // The checks run in this order, so a network flagged as both configuration
                        // and persistent is handled by the configuration branch and never becomes
                        // the persistent entry.
                        if (isConfigurationNetwork == "true" || isConfigurationNetwork == "True")
                        {

                            wifi.ToString();
                        }
                        else if (isPersistent == "true" || isPersistent == "True")
                        {
                            // Second network type is only the persisten type network.
                            persistentNetwork = wifi.ToString();
                            
                        }
                        else // if both the tags are false it will be normal wireless configuration network type.
                        {
                            // Ordinary networks are added immediately, so they keep the order in
                            // which they appear in the input array.
                            networkList.Add(wifi.ToString());
                        }
                    }
                    else if (type == "1")
                    {

                        // Unlike WIFI, the W2 entry always includes the P: pair, even when
                        // security resolved to Open.
                        StringBuilder wifi = new StringBuilder("\"W2\":\"");

                        wifi.Append("T:" + security + ";S:" + ssid + ";P:" + pass);

                        // The static addressing and proxy layout is the same as in the WIFI
                        // branch. These blocks are repeated, not shared, so any change to the pair
                        // format must be made in every branch.
                        if (ipSettings == "1")
                        {
                            string ipAdd = network.IpAddress;

                            string ipGateway = network.Gateway;

                            string ipPrefix = network.PrefixLength;

                            string ipDns1 = network.DNS1;

                            string ipDns2 = network.DNS2;

                            if (ipDns2 == "null" || ipDns2 == "")
                            {
                                wifi.Append(";IP:" + ipAdd + ";GW:" + ipGateway + ";PLN:" + ipPrefix + ";D1:" + ipDns1);
                            }
                            else
                            {
                                wifi.Append(";IP:" + ipAdd + ";GW:" + ipGateway + ";PLN:" + ipPrefix + ";D1:" + ipDns1 + ";D2:" + ipDns2);
                            }
                        }

                        if (proxy == "1")
                        {
                            string host = network.HostName;

                            string proxyPort = network.Port;

                            string byPass = network.BypassProxy;

                            if (byPass == "null" || byPass == "")
                            {
                                wifi.Append(";HN:" + host + ";PP:" + proxyPort);
                            }
                            else
                            {
                                wifi.Append(";HN:" + host + ";PP:" + proxyPort + ";BP:" + byPass);
                            }
                        }
                        else if (proxy == "2")
                        {
                            string url = network.PacUrl;

                            wifi.Append(";PU:" + url);
                        }

                        wifi.Append("\"");


                        if (isConfigurationNetwork == "true" || isConfigurationNetwork == "True")
                        {
                            wifi.ToString();
                        }
                        else if (isPersistent == "true" || isPersistent == "True")
                        {
                            // Second network type is only the persisten type network.
                            persistentNetwork = wifi.ToString();
                        }
                        else // if both the tags are false it will be normal wireless configuration network type.
                        {
                            networkList.Add(wifi.ToString());
                        }
                    }
                    else if (type == "2")
                    {

                        // W3 entries are built only inside the EAP method branches. With a
                        // NetworkEapMethod outside "1" to "4", this builder is never appended to
                        // and the network yields no entry.
                        StringBuilder wifi = new StringBuilder("\"W3\":\"");

                        // The CA certificate decides how the entry opens. A value containing
                        // "http:" or "https:" anywhere opens with U: holding the full URL, then N:
                        // holding its last path segment. Otherwise the entry opens with I:
                        // followed by ip, a colon and port, then N: holding the certificate text
                        // as given.
                        if (eapMethod == "1")
                        {
                            eapMethod = "PEAP";

                            string certificate = network.CaCertificate;

                            string id = network.Identity;

                            string domain = network.Domain;

                            string anId = network.AnonymousIdentity;

                            // The identity is processed like the SSID and password before being
                            // written as ID:. Domain and anonymous identity are processed only
                            // when they are present.
                            id = AddEscapeChars(id);

                            if (certificate.Contains("http:") || certificate.Contains("https:"))
                            {
                                int startIndex = certificate.LastIndexOf("/");
                                string dispCaCertName = certificate.Substring(startIndex + 1);

                                wifi.Append("U:" + certificate + ";N:" + dispCaCertName + ";S:" + ssid + ";P:" + pass + ";EM:" + eapMethod + ";ID:" + id + ";P2:" + phase2Method);

                            }
                            else
                            {
                                wifi.Append("I:" + ip + ":" + port + ";N:" + certificate + ";S:" + ssid + ";P:" + pass + ";EM:" + eapMethod + ";ID:" + id + ";P2:" + phase2Method);
                            }

                            // Domain (D:) and anonymous identity (AID:) are optional pairs. Each
                            // is written only when its value is neither empty nor the literal text
                            // "null", and always after the ID: and P2: pairs.
                            if (domain != "null" && domain != "")
                            {
                                domain = AddEscapeChars(domain);

                                wifi.Append(";D:" + domain);
                            }

                            if (anId != "null" && anId != "")
                            {
                                anId = AddEscapeChars(anId);

                                wifi.Append(";AID:" + anId);
                            }

                            if (ipSettings == "1")
                            {
                                string ipAdd = network.IpAddress;

                                string ipGateway = network.Gateway;

                                string ipPrefix = network.PrefixLength;

                                string ipDns1 = network.DNS1;

                                string ipDns2 = network.DNS2;

                                if (ipDns2 == "null" || ipDns2 == "")
                                {
                                    wifi.Append(";IP:" + ipAdd + ";GW:" + ipGateway + ";PLN:" + ipPrefix + ";D1:" + ipDns1);
                                }
                                else
                                {
                                    wifi.Append(";IP:" + ipAdd + ";GW:" + ipGateway + ";PLN:" + ipPrefix + ";D1:" + ipDns1 + ";D2:" + ipDns2);
                                }
                            }

                            if (proxy == "1")
                            {
                                string host = network.HostName;

                                string proxyPort = network.Port;

                                string byPass = network.BypassProxy;

                                if (byPass == "null" || byPass == "")
                                {
                                    wifi.Append(";HN:" + host + ";PP:" + proxyPort);
                                }
                                else
                                {
                                    wifi.Append(";HN:" + host + ";PP:" + proxyPort + ";BP:" + byPass);
                                }
                            }
                            else if (proxy == "2")
                            {
                                string urlvalue = network.PacUrl;

                                wifi.Append(";PU:" + urlvalue);
                            }

                            // SaveOnly "false" or "False" appends C:1, and ForgetNetworks "true"
                            // or "True" appends F:1. A missing or differently spelled value adds
                            // neither, so C:1 appears only when save-only is explicitly false.
                            string saveOnly = network.SaveOnly;

                            string forgetNetwork = network.ForgetNetworks;

                            if (saveOnly == "false" || saveOnly == "False")
                            {
                                wifi.Append(";C:1");
                            }

                            if (forgetNetwork == "true" || forgetNetwork == "True")
                            {
                                wifi.Append(";F:1");
                            }

                            // The closing quote comes last, after any C:1 or F:1 pair, so those
                            // flags sit inside the quoted value.
                            wifi.Append("\"");

                            if (isConfigurationNetwork == "true" || isConfigurationNetwork == "True")
                            {
                                wifi.ToString();
                            }
                            else if (isPersistent == "true" || isPersistent == "True")
                            {
                                // Second network type is only the persisten type network.
                                persistentNetwork = wifi.ToString();
                            }
                            else // if both the tags are false it will be normal wireless configuration network type.
                            {
                                networkList.Add(wifi.ToString());
                            }
                        }

                        else if (eapMethod == "2")
                        {
                            // TLS differs from PEAP in three ways. It also reads a user
                            // certificate, it writes U: and N: twice (CA first, then user), and it
                            // has no P: or P2: pairs. Only the CA value decides between the URL
                            // form and the I: form.
                            eapMethod = "TLS";

                            string certificate = network.CaCertificate;

                            string userCert = network.UserCertificate;

                            string id = network.Identity;

                            string domain = network.Domain;

                            string anId = network.AnonymousIdentity;

                            id = AddEscapeChars(id);

                            // Both certificates take the URL form whenever the CA value contains
                            // http: or https:. A user certificate without a slash then gives
                            // LastIndexOf -1, and its whole text becomes the second N: name.
                            if (certificate.Contains("http:") || certificate.Contains("https:"))
                            {
                                int startIndex = certificate.LastIndexOf("/");
                                string dispCaCertName = certificate.Substring(startIndex + 1);

                                int userStartIndex = userCert.LastIndexOf("/");
                                string dispUserCertName = userCert.Substring(userStartIndex + 1);

                                // Example: U:<ca url>;U:<user url>;N:<ca name>;N:<user
                                // name>;S:<ssid>;EM:TLS;ID:<id>, followed by any D:, addressing,
                                // proxy, C:1 and F:1 pairs.
                                wifi.Append("U:" + certificate + ";U:" + userCert + ";N:" + dispCaCertName + ";N:" + dispUserCertName + ";S:" + ssid + ";EM:" + eapMethod + ";ID:" + id);
                            }
                            else
                            {

                                wifi.Append("I:" + ip + ":" + port + ";N:" + certificate + ";N:" + userCert + ";S:" + ssid + ";EM:" + eapMethod + ";ID:" + id);
                            }

                            // TLS writes D: when a domain is present, but this branch appends no
                            // AID: pair.
                            if (domain != "null" && domain != "")
                            {
                                domain = AddEscapeChars(domain);

                                wifi.Append(";D:" + domain);
                            }

                            if (ipSettings == "1")
                            {
                                string ipAdd = network.IpAddress;

                                string ipGateway = network.Gateway;

                                string ipPrefix = network.PrefixLength;

                                string ipDns1 = network.DNS1;

                                string ipDns2 = network.DNS2;

                                if (ipDns2 == "null" || ipDns2 == "")
                                {
                                    wifi.Append(";IP:" + ipAdd + ";GW:" + ipGateway + ";PLN:" + ipPrefix + ";D1:" + ipDns1);
                                }
                                else
                                {
                                    wifi.Append(";IP:" + ipAdd + ";GW:" + ipGateway + ";PLN:" + ipPrefix + ";D1:" + ipDns1 + ";D2:" + ipDns2);
                                }
                            }

                            if (proxy == "1")
                            {
                                string host = network.HostName;

                                string proxyPort = network.Port;

                                string byPass = network.BypassProxy;

                                if (byPass == "null" || byPass == "")
                                {
                                    wifi.Append(";HN:" + host + ";PP:" + proxyPort);
                                }
                                else
                                {
                                    wifi.Append(";HN:" + host + ";PP:" + proxyPort + ";BP:" + byPass);
                                }
                            }
                            else if (proxy == "2")
                            {
                                string urlvalue = network.PacUrl;

                                wifi.Append(";PU:" + urlvalue);
                            }

                            string saveOnly = network.SaveOnly;

                            string forgetNetwork = network.ForgetNetworks;

                            if (saveOnly == "false" || saveOnly == "False")
                            {
                                wifi.Append(";C:1");
                            }

                            if (forgetNetwork == "true" || forgetNetwork == "True")
                            {
                                wifi.Append(";F:1");
                            }

                            wifi.Append("\"");

                            if (isConfigurationNetwork == "true" || isConfigurationNetwork == "True")
                            {
                                wifi.ToString();
                            }
                            else if (isPersistent == "true" || isPersistent == "True")
                            {
                                // Second network type is only the persisten type network.
                                persistentNetwork = wifi.ToString();
                            }
                            else // if both the tags are false it will be normal wireless configuration network type.
                            {
                                networkList.Add(wifi.ToString());
                            }
                        }

                        else if (eapMethod == "3")
                        {
                            // TTLS builds the same pairs in the same order as PEAP, including P2:
                            // and the optional D: and AID:; only the EM:TTLS value differs.
                            eapMethod = "TTLS";

                            string certificate = network.CaCertificate;

                            string id = network.Identity;

                            string domain = network.Domain;

                            string anId = network.AnonymousIdentity;

                            id = AddEscapeChars(id);

                            if (certificate.Contains("http:") || certificate.Contains("https:"))
                            {
                                int startIndex = certificate.LastIndexOf("/");
                                string dispCaCertName = certificate.Substring(startIndex + 1);

                                wifi.Append("U:" + certificate + ";N:" + dispCaCertName + ";S:" + ssid + ";P:" + pass + ";EM:" + eapMethod + ";ID:" + id + ";P2:" + phase2Method);
                            }
                            else
                            {
                                wifi.Append("I:" + ip + ":" + port + ";N:" + certificate + ";S:" + ssid + ";P:" + pass + ";EM:" + eapMethod + ";ID:" + id + ";P2:" + phase2Method);
                            }

                            if (domain != "null" && domain != "")
                            {
                                domain = AddEscapeChars(domain);

                                wifi.Append(";D:" + domain);
                            }

                            if (anId != "null" && anId != "")
                            {
                                anId = AddEscapeChars(anId);

                                wifi.Append(";AID:" + anId);
                            }

                            if (ipSettings == "1")
                            {
                                string ipAdd = network.IpAddress;

                                string ipGateway = network.Gateway;

                                string ipPrefix = network.PrefixLength;

                                string ipDns1 = network.DNS1;

                                string ipDns2 = network.DNS2;

                                if (ipDns2 == "null" || ipDns2 == "")
                                {
                                    wifi.Append(";IP:" + ipAdd + ";GW:" + ipGateway + ";PLN:" + ipPrefix + ";D1:" + ipDns1);
                                }
                                else
                                {
                                    wifi.Append(";IP:" + ipAdd + ";GW:" + ipGateway + ";PLN:" + ipPrefix + ";D1:" + ipDns1 + ";D2:" + ipDns2);
                                }
                            }

                            if (proxy == "1")
                            {
                                string host = network.HostName;

                                string proxyPort = network.Port;

                                string byPass = network.BypassProxy;

                                if (byPass == "null" || byPass == "")
                                {
                                    wifi.Append(";HN:" + host + ";PP:" + proxyPort);
                                }
                                else
                                {
                                    wifi.Append(";HN:" + host + ";PP:" + proxyPort + ";BP:" + byPass);
                                }
                            }
                            else if (proxy == "2")
                            {
                                string urlvalue = network.PacUrl;

                                wifi.Append(";PU:" + urlvalue);
                            }

                            string saveOnly = network.SaveOnly;

                            string forgetNetwork = network.ForgetNetworks;

                            if (saveOnly == "false" || saveOnly == "False")
                            {
                                wifi.Append(";C:1");
                            }

                            if (forgetNetwork == "true" || forgetNetwork == "True")
                            {
                                wifi.Append(";F:1");
                            }

                            wifi.Append("\"");

                            if (isConfigurationNetwork == "true" || isConfigurationNetwork == "True")
                            {
                                wifi.ToString();
                            }
                            else if (isPersistent == "true" || isPersistent == "True")
                            {
                                // Second network type is only the persisten type network.
                                persistentNetwork = wifi.ToString();
                            }
                            else // if both the tags are false it will be normal wireless configuration network type.
                            {
                                networkList.Add(wifi.ToString());
                            }
                        }

                        else if (eapMethod == "4")
                        {
                            // PWD needs no certificate. Its entry opens with S:, P:, EM:PWD and
                            // ID:, then takes the shared static IP, proxy, C:1 and F:1 pairs, with
                            // no D:, AID: or P2:.
                            eapMethod = "PWD";

                            string id = network.Identity;

                            id = AddEscapeChars(id);

                            wifi.Append("S:" + ssid + ";P:" + pass + ";EM:" + eapMethod + ";ID:" + id);


                            if (ipSettings == "1")
                            {
                                string ipAdd = network.IpAddress;

                                string ipGateway = network.Gateway;

                                string ipPrefix = network.PrefixLength;

                                string ipDns1 = network.DNS1;

                                string ipDns2 = network.DNS2;

                                if (ipDns2 == "null" || ipDns2 == "")
                                {
                                    wifi.Append(";IP:" + ipAdd + ";GW:" + ipGateway + ";PLN:" + ipPrefix + ";D1:" + ipDns1);
                                }
                                else
                                {
                                    wifi.Append(";IP:" + ipAdd + ";GW:" + ipGateway + ";PLN:" + ipPrefix + ";D1:" + ipDns1 + ";D2:" + ipDns2);
                                }
                            }

                            if (proxy == "1")
                            {
                                string host = network.HostName;

                                string proxyPort = network.Port;

                                string byPass = network.BypassProxy;

                                if (byPass == "null" || byPass == "")
                                {
                                    wifi.Append(";HN:" + host + ";PP:" + proxyPort);
                                }
                                else
                                {
                                    wifi.Append(";HN:" + host + ";PP:" + proxyPort + ";BP:" + byPass);
                                }
                            }
                            else if (proxy == "2")
                            {
                                string urlvalue = network.PacUrl;

                                wifi.Append(";PU:" + urlvalue);
                            }

                            string saveOnly = network.SaveOnly;

                            string forgetNetwork = network.ForgetNetworks;

                            if (saveOnly == "false" || saveOnly == "False")
                            {
                                wifi.Append(";C:1");
                            }

                            if (forgetNetwork == "true" || forgetNetwork == "True")
                            {
                                wifi.Append(";F:1");
                            }

                            wifi.Append("\"");

                            if (isConfigurationNetwork == "true" || isConfigurationNetwork == "True")
                            {
                                wifi.ToString();
                            }
                            else if (isPersistent == "true" || isPersistent == "True")
                            {
                                // Second network type is only the persisten type network.
                                persistentNetwork = wifi.ToString();
                            }
                            else // if both the tags are false it will be normal wireless configuration network type.
                            {
                                networkList.Add(wifi.ToString());
                            }
                        }

                    }
                    else if (type == "3")
                    {
                        // W4 carries only the processed SSID, with no security, addressing or
                        // proxy pairs, giving "W4":"<ssid>".
                        StringBuilder wifi = new StringBuilder("\"W4\":\"");

                        wifi.Append(ssid + "\"");

                        if (isConfigurationNetwork == "true" || isConfigurationNetwork == "True")
                        {
                            wifi.ToString();
                        }
                        else if (isPersistent == "true" || isPersistent == "True")
                        {
                            // Second network type is only the persisten type network.
                            persistentNetwork = wifi.ToString();
                        }
                        else // if both the tags are false it will be normal wireless configuration network type.
                        {
                            networkList.Add(wifi.ToString());
                        }
                    }
                }
            }
            // The persistent entry is appended after the loop rather than where it appeared, so it
            // is always the last item. An empty string here means no persistent network was seen.
            if (persistentNetwork != "")
            {
                // Second network type is only the persisten type network.
                networkList.Add(persistentNetwork);
            }
            // Each item is a self-contained quoted key and value. No separators are placed between
            // items here.
            return networkList;
        }
    }
}
