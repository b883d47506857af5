/*
 * Turns a JSON array of network definitions into the list of text entries used for barcode output,
 * one quoted key/value pair per network. GetServerNetworksTask walks the array once and reads each
 * network's fields as strings. It maps numeric codes to labels and builds the entry with a
 * StringBuilder whose key depends on the network type: WIFI, W2, W3 for the EAP methods, or W4 for
 * a bare SSID. Only networks marked for output produce an entry. Ordinary networks are added in
 * input order, while the persistent network is held back in one variable and appended after all
 * others. The server address from Config fills in the certificate location when an EAP CA
 * certificate is not given as a URL.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Security.Cryptography;
using System.Text;
using System.Media;

namespace SellaVio
{
    public static partial class BarcodeHelper
    {
        /// <summary>
        /// Returns entries such as "WIFI":"T:WPA;S:Home;P:pw", each already carrying its key and
        /// both surrounding quotes. An input in which no network is included yields an empty list.
        /// </summary>
        public static List<string> GetServerNetworksTask(string tempNetworks)
        {
            // Collects the ordinary entries in the order their networks appear in the array; the
            // persistent entry joins only after the loop.
            List<String> networkStrings = new List<String>();
            // tempNetworks must be a JSON array of network objects. Parsing it as dynamic lets
            // each property be read by name, and each read below converts the JSON value to
            // String, so every test in this method compares text rather than numbers or booleans.
            dynamic networks = JsonConvert.DeserializeObject(tempNetworks);
            // Holds at most one entry, the one from a network flagged persistent. Each later
            // persistent network overwrites it, so if two are included only the last one in the
            // array survives. Empty means none was found, which the check after the loop relies
            // on.
            String closeBarcode = "";
            foreach (var network in networks)
            {
                // The server address and port are read from Config for every network. They are
                // used only by the EAP branches when a CA certificate is not a URL, where they
                // form the I: field as address:port.
                String serverIpAddress = Config.serverConfig.ServerIpAddress;
                String serverPort = Config.serverConfig.ServerPort.ToString();
                String networkType = network.Type;
                String networkSecurity = network.NetworkSecurity;
                String NetworkSsid = network.SSID;
                String NetworkPassword = network.Password;
                String IpAddressType = network.IpSettings;
                String networkEapMethod = network.NetworkEapMethod;
                String proxy = network.Proxy;
                String phase2Method = network.Phase2Method;
                String includeInOutput = network.IncludeInOutput;
                String isconfigurationNetwork = network.IsConfigurationNetwork;
                String isPersistent = network.IsPersistent;
                // The SSID and password are passed through AddEscapeChars once here, so every
                // branch below embeds the converted values. Identity, domain and anonymous
                // identity are converted separately inside the EAP branches.
                NetworkSsid = AddEscapeChars(NetworkSsid);
                NetworkPassword = AddEscapeChars(NetworkPassword);

                // Security codes 0 to 3 become the labels written after T:. Any other value passes
                // through unchanged, so an unknown code still lands in the entry as its raw text.
                if (networkSecurity == "0")
                { networkSecurity = "Open"; }
                else if (networkSecurity == "1")
                { networkSecurity = "WPA"; }
                else if (networkSecurity == "2")
                { networkSecurity = "WEP"; }
                else if (networkSecurity == "3")
                { networkSecurity = "EAP"; }

                if (phase2Method == "1")
                { phase2Method = "PAP"; }
                else if (phase2Method == "2")
                { phase2Method = "MSCHAP"; }
                else if (phase2Method == "3")
                { phase2Method = "MSCHAPV2"; }
                else if (phase2Method == "4")
                { phase2Method = "GTC"; }
                else if (phase2Method == "0")
                { phase2Method = ""; }
                // Only networks marked for output produce an entry. The test accepts "true" and
                // "True", the latter being how a JSON boolean reads once converted to String. Any
                // other text, including a missing value, skips the network entirely.
                if (includeInOutput == "true" || includeInOutput == "True")
                {
                    // Type "0" builds a WIFI entry, and types "1", "2" and "3" follow below as W2,
                    // W3 and W4. Any other type produces nothing.
                    if (networkType == "0")
                    {
                        // The builder starts with the key and the opening quote of the value. The
                        // closing quote is appended only after every optional field, so all
                        // further appends must stay between the two.
                        StringBuilder barcodeWifiStringBuilder = new StringBuilder("\"WIFI\":\"");
                        // Open networks omit the P: field. For example, security code "1" with an
                        // escaped SSID Home and password pw gives "WIFI":"T:WPA;S:Home;P:pw" when
                        // no static IP or proxy is set.
                        if (networkSecurity == "Open")
                        {
                            barcodeWifiStringBuilder.Append("T:" + networkSecurity + ";S:" + NetworkSsid);
                        }
                        else
                        {
                            barcodeWifiStringBuilder.Append("T:" + networkSecurity + ";S:" + NetworkSsid + ";P:" + NetworkPassword);
                        }

                        // IpSettings "1" adds static addressing fields, and any other value leaves
                        // them out. These properties are read from the network only when this flag
                        // is set.
                        if (IpAddressType == "1")
                        {
                            String ipAddress = network.IpAddress;
                            String gateway = network.Gateway;
                            String prefixLength = network.PrefixLength;
                            String dns1 = network.DNS1;
                            String dns2 = network.DNS2;

                            // A second DNS server is optional: the literal text "null" or an empty
                            // string drops the D2: field, while D1: is always written. For
                            // example, values a, g, 24 and d with no DNS2 give
                            // ;IP:a;GW:g;PLN:24;D1:d.
                            if (dns2 == "null" || dns2 == "")
                            {
                                barcodeWifiStringBuilder.Append(";IP:" + ipAddress + ";GW:" + gateway + ";PLN:" + prefixLength + ";D1:" + dns1);
                            }
                            else
                            {
                                barcodeWifiStringBuilder.Append(";IP:" + ipAddress + ";GW:" + gateway + ";PLN:" + prefixLength + ";D1:" + dns1 + ";D2:" + dns2);
                            }
                        }

                        // Proxy "1" writes host and port plus an optional bypass list. Proxy "2"
                        // writes only the PU: field from PacUrl. Any other value adds no proxy
                        // fields.
                        if (proxy == "1")
                        {
                            String hostName = network.HostName;
                            String port = network.Port;
                            String bypassProxy = network.BypassProxy;

                            // As with DNS2, the text "null" or an empty string omits the BP:
                            // field.
                            if (bypassProxy == "null" || bypassProxy == "")
                            {
                                barcodeWifiStringBuilder.Append(";HN:" + hostName + ";PP:" + port);
                            }
                            else
                            {
                                barcodeWifiStringBuilder.Append(";HN:" + hostName + ";PP:" + port + ";BP:" + bypassProxy);
                            }
                        }
                        else if (proxy == "2")
                        {
                            String pacUrl = network.PacUrl;
                            barcodeWifiStringBuilder.Append(";PU:" + pacUrl);
                        }
                        // Closes the quoted value opened together with the key.
                        barcodeWifiStringBuilder.Append("\"");
                        // Routes the finished entry. A configuration network goes to neither the
                        // list nor closeBarcode, a persistent one replaces closeBarcode, and every
                        // other network is added to the list now. Configuration is tested first,
                        // so a network flagged both ways is treated as a configuration network.
                        if (isconfigurationNetwork == "true" || isconfigurationNetwork == "True")
                        {
                            barcodeWifiStringBuilder.ToString();
                        }
                        else if (isPersistent == "true" || isPersistent == "True")
                        {
                            // Overwrites any earlier persistent entry, so only the last persistent
                            // network is kept.
                            closeBarcode = barcodeWifiStringBuilder.ToString();
                        }
                        else
                        {
                            networkStrings.Add(barcodeWifiStringBuilder.ToString());
                        }

                    }
                    else if (networkType == "1")
                    {
                        // Soft AP entries use the W2 key. Unlike the WIFI branch, the P: field is
                        // always written, even when the security label is Open.
                        StringBuilder barcodeSoftApStringBuilder = new StringBuilder("\"W2\":\"");
                        barcodeSoftApStringBuilder.Append("T:" + networkSecurity + ";S:" + NetworkSsid + ";P:" + NetworkPassword);
                        // Static IP and proxy fields are built exactly as in the WIFI branch, with
                        // the same omission rules for D2: and BP:.
                        if (IpAddressType == "1")
                        {
                            String ipAddress = network.IpAddress;
                            String gateway = network.Gateway;
                            String prefixLength = network.PrefixLength;
                            String dns1 = network.DNS1;
                            String dns2 = network.DNS2;

                            if (dns2 == "null" || dns2 == "")
                            {
                                barcodeSoftApStringBuilder.Append(";IP:" + ipAddress + ";GW:" + gateway + ";PLN:" + prefixLength + ";D1:" + dns1);
                            }
                            else
                            {
                                barcodeSoftApStringBuilder.Append(";IP:" + ipAddress + ";GW:" + gateway + ";PLN:" + prefixLength + ";D1:" + dns1 + ";D2:" + dns2);
                            }
                        }

                        if (proxy == "1")
                        {
                            String hostName = network.HostName;
                            String port = network.Port;
                            String bypassProxy = network.BypassProxy;

                            if (bypassProxy == "null" || bypassProxy == "")
                            {
                                barcodeSoftApStringBuilder.Append(";HN:" + hostName + ";PP:" + port);
                            }
                            else
                            {
                                barcodeSoftApStringBuilder.Append(";HN:" + hostName + ";PP:" + port + ";BP:" + bypassProxy);
                            }
                        }
                        else if (proxy == "2")
                        {
                            String pacUrl = network.PacUrl;
                            barcodeSoftApStringBuilder.Append(";PU:" + pacUrl);
                        }
                        barcodeSoftApStringBuilder.Append("\"");
                        // Routed the same way as WIFI entries: configuration first, then
                        // persistent, otherwise added to the list.
                        if (isconfigurationNetwork == "true" || isconfigurationNetwork == "True")
                        {
                            barcodeSoftApStringBuilder.ToString();
                        }
                        else if (isPersistent == "true" || isPersistent == "True")
                        {
                            closeBarcode = barcodeSoftApStringBuilder.ToString();
                        }
                        else
                        {
                            networkStrings.Add(barcodeSoftApStringBuilder.ToString());
                        }

                    }
                    else if (networkType == "2")
                    {
                        // Type "2" uses the W3 key for all EAP methods. EapMethod codes 1 to 4
                        // select PEAP, TLS, TTLS and PWD; any other code leaves the builder
                        // unused, so the network yields nothing.
                        StringBuilder barcodeEapStringBuilder = new StringBuilder("\"W3\":\"");
                        if (networkEapMethod == "1")
                        {
                            // The code is replaced by its label, and that label is what the EM:
                            // field carries.
                            networkEapMethod = "PEAP";

                            String caCertificate = network.CaCertificate;
                            String certPassword = network.CertPassword;
                            // DoNotValidate is reduced to "1" for "true" or "True" and to "0" for
                            // anything else, including a missing value, before it goes into DV:.
                            String doNotValidate = network.DoNotValidate;
                            if (doNotValidate == "true" || doNotValidate == "True")
                            {
                                doNotValidate = "1";
                            }
                            else
                            {
                                doNotValidate = "0";
                            }
                            String identity = network.Identity;
                            String domain = network.Domain;
                            String anonymousIdentity = network.AnonymousIdentity;


                            // Only the identity is converted up front. Domain and anonymous
                            // identity are converted only when they are actually written.
                            identity = AddEscapeChars(identity);
                            // A CA certificate given as a URL is written as U: with its file name
                            // as N:. Otherwise the I: field carries the configured server address
                            // and port, and N: carries the certificate value unchanged.
                            if (caCertificate.Contains("http:") ||
                                caCertificate.Contains("https:"))
                            {
                                // Example: for a value ending in /certs/ca.pem, the last "/" sits
                                // just before ca.pem, so the display name is ca.pem. If no "/" is
                                // present, LastIndexOf returns -1 and Substring(0) keeps the whole
                                // value.
                                int lastindex = caCertificate.LastIndexOf(@"/");
                                // The display name is taken from after the last "/" in the URL:
                                // the certificate's file name.
                                String caCertificateDisplayName = caCertificate.Substring(lastindex + 1);
                                // The field order is fixed: certificate, name, SSID, password,
                                // method, identity, certificate password, then validation flag.
                                // The optional fields below are appended after it.
                                barcodeEapStringBuilder.Append("U:" + caCertificate + ";N:" + caCertificateDisplayName +
                                ";S:" + NetworkSsid + ";P:" + NetworkPassword +
                                ";EM:" + networkEapMethod + ";ID:" + identity +
                                ";CP:" + certPassword + ";DV:" + doNotValidate);
                            }
                            else
                            {
                                // For example, a server address A, port 8080 and certificate value
                                // ca.pem make this entry start with I:A:8080;N:ca.pem.
                                barcodeEapStringBuilder.Append("I:" + serverIpAddress + ":" + serverPort + ";N:" + caCertificate +
                                ";S:" + NetworkSsid + ";P:" + NetworkPassword +
                                ";EM:" + networkEapMethod + ";ID:" + identity +
                                ";CP:" + certPassword + ";DV:" + doNotValidate);
                            }

                            // Domain is written only when present, meaning it is neither the text
                            // "null" nor empty. The same rule governs AID: below.
                            if (domain != "null" && domain != "")
                            {
                                domain = AddEscapeChars(domain);
                                barcodeEapStringBuilder.Append(";D:" + domain);
                            }

                            if (anonymousIdentity != "null" && anonymousIdentity != "")
                            {
                                anonymousIdentity = AddEscapeChars(anonymousIdentity);
                                barcodeEapStringBuilder.Append(";AID:" + anonymousIdentity);
                            }

                            // Static IP and proxy fields follow the WIFI rules, but here they come
                            // after the EAP-specific fields.
                            if (IpAddressType == "1")
                            {
                                String ipAddress = network.IpAddress;
                                String gateway = network.Gateway;
                                String prefixLength = network.PrefixLength;
                                String dns1 = network.DNS1;
                                String dns2 = network.DNS2;

                                if (dns2 == "null" || dns2 == "")
                                {
                                    barcodeEapStringBuilder.Append(";IP:" + ipAddress + ";GW:" + gateway + ";PLN:" + prefixLength + ";D1:" + dns1);
                                }
                                else
                                {
                                    barcodeEapStringBuilder.Append(";IP:" + ipAddress + ";GW:" + gateway + ";PLN:" + prefixLength + ";D1:" + dns1 + ";D2:" + dns2);
                                }
                            }

                            if (proxy == "1")
                            {
                                String hostName = network.HostName;
                                String port = network.Port;
                                String bypassProxy = network.BypassProxy;

                                if (bypassProxy == "null" || bypassProxy == "")
                                {
                                    barcodeEapStringBuilder.Append(";HN:" + hostName + ";PP:" + port);
                                }
                                else
                                {
                                    barcodeEapStringBuilder.Append(";HN:" + hostName + ";PP:" + port + ";BP:" + bypassProxy);
                                }
                            }
                            else if (proxy == "2")
                            {
                                String pacUrl = network.PacUrl;
                                barcodeEapStringBuilder.Append(";PU:" + pacUrl);
                            }


                            // SaveOnly and ForgetNetworks are read only for EAP networks, so WIFI,
                            // W2 and W4 entries never carry C: or F:.
                            String saveOnly = network.SaveOnly;
                            String forgetNetworks = network.ForgetNetworks;

                            // C:1 is written only when SaveOnly is explicitly "false" or "False";
                            // a missing or other value omits it. Likewise F:1 below needs an
                            // explicit true.
                            if (saveOnly == "false" || saveOnly == "False")
                            {
                                barcodeEapStringBuilder.Append(";C:1");
                            }

                            if (forgetNetworks == "true" || forgetNetworks == "True")
                            {
                                barcodeEapStringBuilder.Append(";F:1");
                            }
                            // Closes the value, after which the entry is routed like the other
                            // types.
                            barcodeEapStringBuilder.Append("\"");
                            if (isconfigurationNetwork == "true" || isconfigurationNetwork == "True")
                            {
                                barcodeEapStringBuilder.ToString();
                            }
                            else if (isPersistent == "true" || isPersistent == "True")
                            {
                                closeBarcode = barcodeEapStringBuilder.ToString();
                            }
                            else
                            {
                                networkStrings.Add(barcodeEapStringBuilder.ToString());
                            }

                        }
                        else if (networkEapMethod == "2")
                        {
                            // TLS adds a user certificate and the DoNotProvide flag to the PEAP
                            // fields, and it writes no AID: field.
                            networkEapMethod = "TLS";

                            String caCertificate = network.CaCertificate;
                            String userCertificate = network.UserCertificate;
                            String certPassword = network.CertPassword;
                            String doNotValidate = network.DoNotValidate;
                            // DoNotProvide gets the same "1"/"0" reduction as DoNotValidate and is
                            // written as DP:.
                            String doNotProvide = network.DoNotProvide;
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
                            String identity = network.Identity;
                            String domain = network.Domain;
                            String anonymousIdentity = network.AnonymousIdentity;



                            identity = AddEscapeChars(identity);
                            // Only the CA certificate is tested for a URL. The user certificate
                            // follows whichever form the CA value selected, so both appear as U:
                            // or both as N:.
                            if (caCertificate.Contains("http:") ||
                                caCertificate.Contains("https:"))
                            {
                                int lastindex = caCertificate.LastIndexOf(@"/");
                                String caCertificateDisplayName = caCertificate.Substring(lastindex + 1);
                                // In the URL form the user certificate's display name is derived
                                // like the CA's, from after its last "/".
                                int lastindex1 = userCertificate.LastIndexOf(@"/");
                                String userCertificateDisplayName = userCertificate.Substring(lastindex1 + 1);
                                // The two U: fields come before the two N: fields, with the CA
                                // value first each time. The CA and user values are therefore told
                                // apart only by position.
                                barcodeEapStringBuilder.Append("U:" + caCertificate + ";U:" + userCertificate + ";N:" + caCertificateDisplayName +
                                    ";N:" + userCertificateDisplayName + ";S:" + NetworkSsid + ";P:" + NetworkPassword +
                                    ";EM:" + networkEapMethod + ";ID:" + identity +
                                    ";CP:" + certPassword + ";DV:" + doNotValidate + ";DP:" + doNotProvide);
                            }
                            else
                            {
                                // In this form the user certificate value is written unchanged as
                                // the second N:, sharing one I: server field with the CA.
                                barcodeEapStringBuilder.Append("I:" + serverIpAddress + ":" + serverPort + ";N:" + caCertificate + ";N:" + userCertificate +
                                    ";S:" + NetworkSsid + ";P:" + NetworkPassword +
                                    ";EM:" + networkEapMethod + ";ID:" + identity +
                                    ";CP:" + certPassword + ";DV:" + doNotValidate + ";DP:" + doNotProvide);
                            }

                            // Domain follows the same presence rule as in PEAP.
                            if (domain != "null" && domain != "")
                            {
                                domain = AddEscapeChars(domain);
                                barcodeEapStringBuilder.Append(";D:" + domain);
                            }


                            // Static IP and proxy fields follow the same rules as the other
                            // branches.
                            if (IpAddressType == "1")
                            {
                                String ipAddress = network.IpAddress;
                                String gateway = network.Gateway;
                                String prefixLength = network.PrefixLength;
                                String dns1 = network.DNS1;
                                String dns2 = network.DNS2;

                                if (dns2 == "null" || dns2 == "")
                                {
                                    barcodeEapStringBuilder.Append(";IP:" + ipAddress + ";GW:" + gateway + ";PLN:" + prefixLength + ";D1:" + dns1);
                                }
                                else
                                {
                                    barcodeEapStringBuilder.Append(";IP:" + ipAddress + ";GW:" + gateway + ";PLN:" + prefixLength + ";D1:" + dns1 + ";D2:" + dns2);
                                }
                            }

                            if (proxy == "1")
                            {
                                String hostName = network.HostName;
                                String port = network.Port;
                                String bypassProxy = network.BypassProxy;

                                if (bypassProxy == "null" || bypassProxy == "")
                                {
                                    barcodeEapStringBuilder.Append(";HN:" + hostName + ";PP:" + port);
                                }
                                else
                                {
                                    barcodeEapStringBuilder.Append(";HN:" + hostName + ";PP:" + port + ";BP:" + bypassProxy);
                                }
                            }
                            else if (proxy == "2")
                            {
                                String pacUrl = network.PacUrl;
                                barcodeEapStringBuilder.Append(";PU:" + pacUrl);
                            }


                            String saveOnly = network.SaveOnly;
                            String forgetNetworks = network.ForgetNetworks;

                            // Same C: and F: rules as PEAP: an explicit false for SaveOnly and an
                            // explicit true for ForgetNetworks.
                            if (saveOnly == "false" || saveOnly == "False")
                            {
                                barcodeEapStringBuilder.Append(";C:1");
                            }

                            if (forgetNetworks == "true" || forgetNetworks == "True")
                            {
                                barcodeEapStringBuilder.Append(";F:1");
                            }
                            barcodeEapStringBuilder.Append("\"");
                            if (isconfigurationNetwork == "true" || isconfigurationNetwork == "True")
                            {
                                barcodeEapStringBuilder.ToString();
                            }
                            else if (isPersistent == "true" || isPersistent == "True")
                            {
                                closeBarcode = barcodeEapStringBuilder.ToString();
                            }
                            else
                            {
                                networkStrings.Add(barcodeEapStringBuilder.ToString());
                            }

                        }
                        else if (networkEapMethod == "3")
                        {
                            // TTLS writes the same fields as PEAP, differing only in the EM:
                            // label.
                            networkEapMethod = "TTLS";

                            String caCertificate = network.CaCertificate;
                            String certPassword = network.CertPassword;
                            String doNotValidate = network.DoNotValidate;
                            if (doNotValidate == "true" || doNotValidate == "True")
                            {
                                doNotValidate = "1";
                            }
                            else
                            {
                                doNotValidate = "0";
                            }
                            String identity = network.Identity;
                            String domain = network.Domain;
                            String anonymousIdentity = network.AnonymousIdentity;
                            identity = AddEscapeChars(identity);

                            // Same URL test and display-name derivation as PEAP.
                            if (caCertificate.Contains("http:") ||
                                caCertificate.Contains("https:"))
                            {
                                int lastindex = caCertificate.LastIndexOf(@"/");
                                String caCertificateDisplayName = caCertificate.Substring(lastindex + 1);
                                barcodeEapStringBuilder.Append("U:" + caCertificate + ";N:" + caCertificateDisplayName +
                                ";S:" + NetworkSsid + ";P:" + NetworkPassword +
                                ";EM:" + networkEapMethod + ";ID:" + identity +
                                ";CP:" + certPassword + ";DV:" + doNotValidate);
                            }
                            else
                            {
                                barcodeEapStringBuilder.Append("I:" + serverIpAddress + ":" + serverPort + ";N:" + caCertificate +
                                ";S:" + NetworkSsid + ";P:" + NetworkPassword +
                                ";EM:" + networkEapMethod + ";ID:" + identity +
                                ";CP:" + certPassword + ";DV:" + doNotValidate);
                            }

                            if (domain != "null" && domain != "")
                            {
                                domain = AddEscapeChars(domain);
                                barcodeEapStringBuilder.Append(";D:" + domain);
                            }

                            if (anonymousIdentity != "null" && anonymousIdentity != "")
                            {
                                anonymousIdentity = AddEscapeChars(anonymousIdentity);
                                barcodeEapStringBuilder.Append(";AID:" + anonymousIdentity);
                            }

                            if (IpAddressType == "1")
                            {
                                String ipAddress = network.IpAddress;
                                String gateway = network.Gateway;
                                String prefixLength = network.PrefixLength;
                                String dns1 = network.DNS1;
                                String dns2 = network.DNS2;

                                if (dns2 == "null" || dns2 == "")
                                {
                                    barcodeEapStringBuilder.Append(";IP:" + ipAddress + ";GW:" + gateway + ";PLN:" + prefixLength + ";D1:" + dns1);
                                }
                                else
                                {
                                    barcodeEapStringBuilder.Append(";IP:" + ipAddress + ";GW:" + gateway + ";PLN:" + prefixLength + ";D1:" + dns1 + ";D2:" + dns2);
                                }
                            }

                            if (proxy == "1")
                            {
                                String hostName = network.HostName;
                                String port = network.Port;
                                String bypassProxy = network.BypassProxy;

                                if (bypassProxy == "null" || bypassProxy == "")
                                {
                                    barcodeEapStringBuilder.Append(";HN:" + hostName + ";PP:" + port);
                                }
                                else
                                {
                                    barcodeEapStringBuilder.Append(";HN:" + hostName + ";PP:" + port + ";BP:" + bypassProxy);
                                }
                            }
                            else if (proxy == "2")
                            {
                                String pacUrl = network.PacUrl;
                                barcodeEapStringBuilder.Append(";PU:" + pacUrl);
                            }

                            String saveOnly = network.SaveOnly;
                            String forgetNetworks = network.ForgetNetworks;

                            if (saveOnly == "false" || saveOnly == "False")
                            {
                                barcodeEapStringBuilder.Append(";C:1");
                            }

                            if (forgetNetworks == "true" || forgetNetworks == "True")
                            {
                                barcodeEapStringBuilder.Append(";F:1");
                            }
                            barcodeEapStringBuilder.Append("\"");
                            if (isconfigurationNetwork == "true" || isconfigurationNetwork == "True")
                            {
                                barcodeEapStringBuilder.ToString();
                            }
                            else if (isPersistent == "true" || isPersistent == "True")
                            {
                                closeBarcode = barcodeEapStringBuilder.ToString();
                            }
                            else
                            {
                                networkStrings.Add(barcodeEapStringBuilder.ToString());
                            }

                        }

                        else if (networkEapMethod == "4")
                        {
                            // PWD needs no certificate. The entry starts directly with SSID,
                            // password, method and identity, and domain and anonymous identity are
                            // never written.
                            networkEapMethod = "PWD";

                            String identity = network.Identity;
                            identity = AddEscapeChars(identity);
                            barcodeEapStringBuilder.Append("S:" + NetworkSsid + ";P:" + NetworkPassword +
                                ";EM:" + networkEapMethod + ";ID:" + identity);

                            // Static IP, proxy, C: and F: follow the same rules as the other EAP
                            // methods.
                            if (IpAddressType == "1")
                            {
                                String ipAddress = network.IpAddress;
                                String gateway = network.Gateway;
                                String prefixLength = network.PrefixLength;
                                String dns1 = network.DNS1;
                                String dns2 = network.DNS2;

                                if (dns2 == "null" || dns2 == "")
                                {
                                    barcodeEapStringBuilder.Append(";IP:" + ipAddress + ";GW:" + gateway + ";PLN:" + prefixLength + ";D1:" + dns1);
                                }
                                else
                                {
                                    barcodeEapStringBuilder.Append(";IP:" + ipAddress + ";GW:" + gateway + ";PLN:" + prefixLength + ";D1:" + dns1 + ";D2:" + dns2);
                                }
                            }

                            if (proxy == "1")
                            {
                                String hostName = network.HostName;
                                String port = network.Port;
                                String bypassProxy = network.BypassProxy;

                                if (bypassProxy == "null" || bypassProxy == "")
                                {
                                    barcodeEapStringBuilder.Append(";HN:" + hostName + ";PP:" + port);
                                }
                                else
                                {
                                    barcodeEapStringBuilder.Append(";HN:" + hostName + ";PP:" + port + ";BP:" + bypassProxy);
                                }
                            }
                            else if (proxy == "2")
                            {
                                String pacUrl = network.PacUrl;
                                barcodeEapStringBuilder.Append(";PU:" + pacUrl);
                            }

                            String saveOnly = network.SaveOnly;
                            String forgetNetworks = network.ForgetNetworks;

                            if (saveOnly == "false" || saveOnly == "False")
                            {
                                barcodeEapStringBuilder.Append(";C:1");
                            }

                            if (forgetNetworks == "true" || forgetNetworks == "True")
                            {
                                barcodeEapStringBuilder.Append(";F:1");
                            }
                            barcodeEapStringBuilder.Append("\"");
                            if (isconfigurationNetwork == "true" || isconfigurationNetwork == "True")
                            {
                                barcodeEapStringBuilder.ToString();
                            }
                            else if (isPersistent == "true" || isPersistent == "True")
                            {
                                closeBarcode = barcodeEapStringBuilder.ToString();
                            }
                            else
                            {
                                networkStrings.Add(barcodeEapStringBuilder.ToString());
                            }

                        }

                    }
                    else if (networkType == "3")
                    {
                        // Type "3" writes only the escaped SSID under W4 and closes the value at
                        // once, with no security, IP or proxy fields.
                        StringBuilder barcodeHideStringBuilder = new StringBuilder("\"W4\":\"");
                        barcodeHideStringBuilder.Append(NetworkSsid + "\"");

                        // Routed the same way as the other entry types.
                        if (isconfigurationNetwork == "true" || isconfigurationNetwork == "True")
                        {
                            barcodeHideStringBuilder.ToString();
                        }
                        else if (isPersistent == "true" || isPersistent == "True")
                        {
                            closeBarcode = barcodeHideStringBuilder.ToString();
                        }
                        else
                        {
                            networkStrings.Add(barcodeHideStringBuilder.ToString());
                        }

                    }

                }

            }
            // The persistent entry, if any, is added last, so it always follows every ordinary
            // entry. An empty closeBarcode means no included network was persistent.
            if (closeBarcode != "")
            {
                networkStrings.Add(closeBarcode);
            }
            // The list is empty when no network was included or every included one was a
            // configuration network.
            return networkStrings;
        }
    }
}
