/*
 * Turns a JSON array of network settings into a list of quoted key-value strings, one per included
 * entry, such as "WIFI":"T:WPA;S:home;P:secret". Each entry's numeric codes for security, EAP
 * method and phase-2 method are replaced by names, then the Type code picks the prefix (WIFI, W2,
 * W3 or W4) and which fields are written. The optional static IP and proxy fields follow. Entries
 * flagged as configuration or persistent are held apart while the loop runs, then placed first and
 * last in the returned list.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Text;
using Newtonsoft.Json;

namespace ValtaDex
{
	public partial class TCPSocketListener
    {
		/// <summary>
		/// Returns an empty list when the array is empty or no entry has IncludeInOutput set to
		/// "true" or "True". Entries whose Type is not "0" to "3" are dropped without error.
		/// </summary>
		public static List<string> GetNetworksTask(string tempNetworks)
		{
			// The result is dynamic, so each property read below is resolved at run time by name.
			dynamic networksObj = JsonConvert.DeserializeObject(tempNetworks);

			List<string> networkList = new List<string>();
			// Only one configuration and one persistent string are kept. A later flagged entry
			// overwrites an earlier one, and an empty string means none was seen.
			string configurationNetwork = "";
			string persistentNetwork = "";

			// Each pass reads every common field up front. Fields that only some branches use,
			// such as IpAddress or HostName, are read inside those branches.
			foreach (dynamic net in networksObj)
			{
				string tempName = "";
				string tempNameEscape = "";


				string tempType = net.Type;
				string tempNetworkSecurity = net.NetworkSecurity;
				string tempSSID = net.SSID;
				string tempPassword = net.Password;
				string tempIpSetting = net.IpSettings;
				string tempNetworkEapMethod = net.NetworkEapMethod;
				string tempProxy = net.Proxy;
				string tempPhase2Method = net.Phase2Method;
				string tempInclude = net.IncludeInOutput;
				string tempIsConfig = net.IsConfigurationNetwork;
				string tempIsPersistent = net.IsPersistent;

				// Password and SSID are passed through AddEscapeChars before any branch uses them.
				// Identity, Domain and AnonymousIdentity are passed through later, only where they
				// are written.
				tempPassword = AddEscapeChars(tempPassword);
				tempSSID = AddEscapeChars(tempSSID);




				// Security codes 0 to 3 become Open, WPA, WEP and EAP. Any other value passes
				// through unchanged into the T: field.
				if (tempNetworkSecurity == "0")
				{
					tempNetworkSecurity = "Open";
				}
				else if (tempNetworkSecurity == "1")
				{
					tempNetworkSecurity = "WPA";
				}
				else if (tempNetworkSecurity == "2")
				{
					tempNetworkSecurity = "WEP";
				}
				else if (tempNetworkSecurity == "3")
				{
					tempNetworkSecurity = "EAP";
				}

				// Phase-2 code 0 becomes an empty string, so output written with it ends in "P2:"
				// with nothing after it. Codes outside 0 to 4 pass through unchanged.
				if (tempPhase2Method == "1")
				{
					tempPhase2Method = "PAP";
				}
				else if (tempPhase2Method == "2")
				{
					tempPhase2Method = "MSCHAP";
				}
				else if (tempPhase2Method == "3")
				{
					tempPhase2Method = "MSCHAPV2";
				}
				else if (tempPhase2Method == "4")
				{
					tempPhase2Method = "GTC";
				}
				else if (tempPhase2Method == "0")
				{
					tempPhase2Method = "";
				}



				// Only the exact texts "true" and "True" include an entry. Any other value,
				// including "TRUE", skips it completely.
				if (tempInclude == "true" || tempInclude == "True")
                {
					if (tempType == "0")
					{
						StringBuilder tempList = new StringBuilder();
						// The leading "WIFI":" opens the quoted value that the closing quote
						// appended at the end of this branch completes.
						tempList.Append("\"WIFI\":\"");

						// Open networks leave out the P: field. The W2 branch below always writes
						// P:, even when the security is Open.
						if (tempNetworkSecurity == "Open")
						{
							tempList.Append($"T:{tempNetworkSecurity};S:{tempSSID}");
						}
						else
						{
							tempList.Append($"T:{tempNetworkSecurity};S:{tempSSID};P:{tempPassword}");
						}

						if (tempIpSetting == "1")
						{
							string tempIpAddress = net.IpAddress;
							string tempGateWay = net.Gateway;
							string tempPrefixLength = net.PrefixLength;
							string tempDns1 = net.DNS1;
							string tempDns2 = net.DNS2;

							// Only the literal text "null" or an empty string leaves out D2. Any
							// other value is written as the second DNS server.
							if (tempDns2 == "null" || tempDns2 == "")
							{
								tempList.Append($";IP:{tempIpAddress};GW:{tempGateWay};PLN:{tempPrefixLength};D1:{tempDns1}");
							}
							else
							{
								tempList.Append($";IP:{tempIpAddress};GW:{tempGateWay};PLN:{tempPrefixLength};D1:{tempDns1};D2:{tempDns2}");
							}
						}

						// Proxy "1" is a manual host and port, with an optional bypass list. Proxy
						// "2" is a PAC address. Any other value adds no proxy fields.
						if (tempProxy == "1")
						{
							string tempHostName = net.HostName;
							string tempPort = net.Port;
							string tempBypassProxy = net.BypassProxy;

							if (tempBypassProxy == "null" || tempBypassProxy == "")
							{
								tempList.Append($";HN:{tempHostName};PP:{tempPort}");
							}
							else
							{
								tempList.Append($";HN:{tempHostName};PP:{tempPort};BP:{tempBypassProxy}");
							}
						}
						else if (tempProxy == "2")
						{
							string tempPacUrl = net.PacUrl;
							tempList.Append($";PU:{tempPacUrl}");
						}

						// The closing quote must come after every optional field, or those fields
						// would fall outside the quoted value.
						tempList.Append("\"");


						// Configuration is checked before persistent, so an entry flagged as both
						// is kept only as the configuration network.
						if (tempIsConfig == "true" || tempIsConfig == "True")
						{
							configurationNetwork = tempList.ToString();
						}
						else if (tempIsPersistent == "true" || tempIsPersistent == "True")
						{
							persistentNetwork = tempList.ToString();
						}
						else
						{
							networkList.Add(tempList.ToString());
						}

					}
					else if (tempType == "1")
					{
						// Type 1 uses the same field layout as type 0 under the W2 prefix.
						StringBuilder tempList = new StringBuilder("\"W2\":\"");

						tempList.Append($"T:{tempNetworkSecurity};S:{tempSSID};P:{tempPassword}");

						if (tempIpSetting == "1")
						{
							string tempIpAddress = net.IpAddress;
							string tempGateWay = net.Gateway;
							string tempPrefixLength = net.PrefixLength;
							string tempDns1 = net.DNS1;
							string tempDns2 = net.DNS2;

							if (tempDns2 == "null" || tempDns2 == "")
							{
								tempList.Append($";IP:{tempIpAddress};GW:{tempGateWay};PLN:{tempPrefixLength};D1:{tempDns1}");
							}
							else
							{
								tempList.Append($";IP:{tempIpAddress};GW:{tempGateWay};PLN:{tempPrefixLength};D1:{tempDns1};D2:{tempDns2}");
							}
						}

						if (tempProxy == "1")
						{
							string tempHostName = net.HostName;
							string tempPort = net.Port;
							string tempBypassProxy = net.BypassProxy;

							if (tempBypassProxy == "null" || tempBypassProxy == "")
							{
								tempList.Append($";HN:{tempHostName};PP:{tempPort}");
							}
							else
							{
								tempList.Append($";HN:{tempHostName};PP:{tempPort};BP:{tempBypassProxy}");
							}

						}
						else if (tempProxy == "2")
						{
							string tempPacUrl = net.PacUrl;
							tempList.Append($";PU:{tempPacUrl}");
						}

						tempList.Append("\"");



						if (tempIsConfig == "true" || tempIsConfig == "True")
						{
							configurationNetwork = tempList.ToString();
						}
						else if (tempIsPersistent == "true" || tempIsPersistent == "True")
						{
							persistentNetwork = tempList.ToString();
						}
						else
						{
							networkList.Add(tempList.ToString());
						}

					}
					else if (tempType == "2")
					{
						// Type 2 writes the enterprise form under W3. Its fields depend on the EAP
						// method code.
						StringBuilder tempList = new StringBuilder("\"W3\":\"");


						// For method 1, PEAP, a CA certificate holding "http:" or "https:" is
						// written as a U: address with its N: file name. Otherwise the value is
						// written directly as N:.
						if (tempNetworkEapMethod == "1")
						{
							tempNetworkEapMethod = "PEAP";
							string tempCaCertificate = net.CaCertificate;
							string tempIdentity = net.Identity;
							string tempDomain = net.Domain;
							string tempAiD = net.AnonymousIdentity;

							tempIdentity = AddEscapeChars(tempIdentity);

							if (tempCaCertificate.Contains("http:") || tempCaCertificate.Contains("https:"))
							{
								var url = tempCaCertificate;
								int index = url.LastIndexOf("/");
								string filename = url.Substring(index + 1);

								tempList.Append($"U:{tempCaCertificate};N:{filename};S:{tempSSID};P:{tempPassword};EM:{tempNetworkEapMethod};ID:{tempIdentity};P2:{tempPhase2Method}");
							}
							else
							{
								tempList.Append($"I:{tempName}:{tempNameEscape};N:{tempCaCertificate};S:{tempSSID};P:{tempPassword};EM:{tempNetworkEapMethod};ID:{tempIdentity};P2:{tempPhase2Method}");

							}

							// Domain and AnonymousIdentity are added only when they are neither
							// the text "null" nor empty.
							if (tempDomain != "null" && tempDomain != "")
							{
								tempDomain = AddEscapeChars(tempDomain);
								tempList.Append($";D:{tempDomain}");
							}

							if (tempAiD != "null" && tempAiD != "")
							{
								tempAiD = AddEscapeChars(tempAiD);
								tempList.Append($";AID:{tempAiD}");
							}
						}
						else if (tempNetworkEapMethod == "2")
						{
							// For method 2, TLS, both a CA certificate and a user certificate are
							// written, but no P: or P2: field. The URL test looks only at the CA
							// value, yet a file name is cut from both values.
							tempNetworkEapMethod = "TLS";
							string tempCaCertificate = net.CaCertificate;
							string tempUserCertificate = net.UserCertificate;
							string tempIdentity = net.Identity;
							string tempDomain = net.Domain;
							string tempAiD = net.AnonymousIdentity;

							tempIdentity = AddEscapeChars(tempIdentity);

							if (tempCaCertificate.Contains("http:") || tempCaCertificate.Contains("https:"))
							{
								var url = tempCaCertificate;
								int index = url.LastIndexOf("/");
								string filename = url.Substring(index + 1);

								url = tempUserCertificate;
								index = url.LastIndexOf("/");
								string filename2 = url.Substring(index + 1);

								// The fields are written in pairs, U: then U: and N: then N:, with
								// the CA value first each time.
								tempList.Append($"U:{tempCaCertificate};U:{tempUserCertificate};N:{filename};N:{filename2};S:{tempSSID};EM:{tempNetworkEapMethod};ID:{tempIdentity}");
							}
							else
							{
								tempList.Append($"I:{tempName}:{tempNameEscape};N:{tempCaCertificate};N:{tempUserCertificate};S:{tempSSID};EM:{tempNetworkEapMethod};ID:{tempIdentity}");
							}

							if (tempDomain != "null" && tempDomain != "")
							{
								tempDomain = AddEscapeChars(tempDomain);
								tempList.Append($";D:{tempDomain}");
							}


						}
						else if (tempNetworkEapMethod == "3")
						{
							tempNetworkEapMethod = "TTLS";
							string tempCaCertificate = net.CaCertificate;
							string tempIdentity = net.Identity;
							string tempDomain = net.Domain;
							string tempAiD = net.AnonymousIdentity;

							tempIdentity = AddEscapeChars(tempIdentity);

							if (tempCaCertificate.Contains("http:") || tempCaCertificate.Contains("https:"))
							{
								var url = tempCaCertificate;
								int index = url.LastIndexOf("/");
								string filename = url.Substring(index + 1);

								tempList.Append($"U:{tempCaCertificate};N:{filename};S:{tempSSID};P:{tempPassword};EM:{tempNetworkEapMethod};ID:{tempIdentity};P2:{tempPhase2Method}");
							}
							else
							{
								tempList.Append($"I:{tempName}:{tempNameEscape};N:{tempCaCertificate};S:{tempSSID};P:{tempPassword};EM:{tempNetworkEapMethod};ID:{tempIdentity};P2:{tempPhase2Method}");

							}

							if (tempDomain != "null" && tempDomain != "")
							{
								tempDomain = AddEscapeChars(tempDomain);
								tempList.Append($";D:{tempDomain}");
							}

							if (tempAiD != "null" && tempAiD != "")
							{
								tempAiD = AddEscapeChars(tempAiD);
								tempList.Append($";AID:{tempAiD}");
							}
						}
						else if (tempNetworkEapMethod == "4")
						{
							// For method 4, PWD, only the SSID, password, method and identity are
							// written, with no certificate fields.
							tempNetworkEapMethod = "PWD";
							string tempIdentity = net.Identity;

							tempIdentity = AddEscapeChars(tempIdentity);

							tempList.Append($"S:{tempSSID};P:{tempPassword};EM:{tempNetworkEapMethod};ID:{tempIdentity}");
						}
						else
						{
							// An entry with an unknown EAP method code is skipped completely, so
							// it never reaches any of the three outputs.
							continue;
						}



						// The static IP and proxy fields are added after the EAP fields, in the
						// same format as the WIFI branch.
						if (tempIpSetting == "1")
						{
							string tempIpAddress = net.IpAddress;
							string tempGateWay = net.Gateway;
							string tempPrefixLength = net.PrefixLength;
							string tempDns1 = net.DNS1;
							string tempDns2 = net.DNS2;

							if (tempDns2 == "null" || tempDns2 == "")
							{
								tempList.Append($";IP:{tempIpAddress};GW:{tempGateWay};PLN:{tempPrefixLength};D1:{tempDns1}");
							}
							else
							{
								tempList.Append($";IP:{tempIpAddress};GW:{tempGateWay};PLN:{tempPrefixLength};D1:{tempDns1};D2:{tempDns2}");
							}
						}

						if (tempProxy == "1")
						{
							string tempHostName = net.HostName;
							string tempPort = net.Port;
							string tempBypassProxy = net.BypassProxy;

							if (tempBypassProxy == "null" || tempBypassProxy == "")
							{
								tempList.Append($";HN:{tempHostName};PP:{tempPort}");
							}
							else
							{
								tempList.Append($";HN:{tempHostName};PP:{tempPort};BP:{tempBypassProxy}");
							}
						}
						else if (tempProxy == "2")
						{
							string tempPacUrl = net.PacUrl;
							tempList.Append($";PU:{tempPacUrl}");
						}

						// SaveOnly and ForgetNetworks are read only for type 2, so only W3 strings
						// can carry the C: and F: flags.
						string tempSaveOnly = net.SaveOnly;
						string tempForgetNetworks = net.ForgetNetworks;


						// C:1 is written only when SaveOnly is the text "false" or "False". A
						// missing or other value leaves it out.
						if (tempSaveOnly == "false" || tempSaveOnly == "False")
                        {
							tempList.Append($";C:1");
						}

						// F:1 is written only when ForgetNetworks is "true" or "True".
						if (tempForgetNetworks == "true" || tempForgetNetworks == "True")
						{
							tempList.Append($";F:1");
						}

						tempList.Append("\"");



						if (tempIsConfig == "true" || tempIsConfig == "True")
						{
							configurationNetwork = tempList.ToString();
						}
						else if (tempIsPersistent == "true" || tempIsPersistent == "True")
						{
							persistentNetwork = tempList.ToString();
						}
						else
						{
							networkList.Add(tempList.ToString());
						}

					}
					else if (tempType == "3")
					{
						// Type 3 writes only the escaped SSID, with no other fields.
						StringBuilder tempList = new StringBuilder("\"W4\":\"");

						tempList.Append($"{tempSSID}\"");


						if (tempIsConfig == "true" || tempIsConfig == "True")
						{
							configurationNetwork = tempList.ToString();
						}
						else if (tempIsPersistent == "true" || tempIsPersistent == "True")
						{
							persistentNetwork = tempList.ToString();
						}
						else
						{
							networkList.Add(tempList.ToString());
						}
					}


				}

			}

			// Inserting at index 0 puts the configuration network ahead of every ordinary entry.
			if (configurationNetwork != "")
			{
				networkList.Insert(0, configurationNetwork);
			}

			// Appending after the loop puts the persistent network behind every ordinary entry.
			if (persistentNetwork != "")
			{
				networkList.Add(persistentNetwork);
			}


			// The list order is the configuration network if any, then ordinary entries in input
			// order, then the persistent network if any.
			return networkList;
		}

	}
}
