/*
 * Builds, stores and edits a shared static list of named configurations, called namedConfigs, and
 * keeps one JSON file per configuration in namedConfigDir, named after the configuration.
 * CreateNamedConfiguration starts from the object built by CreateDefaultNamedConfigObject.
 * DuplicateConfig and RenameConfig start from JSON that already exists. All three write a file and
 * append to the list. Default-flag changes edit the list entry in place and then call
 * SaveNamedConfiguration, which writes out whatever the in-memory object holds, so changes must be
 * made before the save. The converters at the end map sleep-timeout milliseconds and zoom
 * percentages to display text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace SellaVio
{
    public static partial class Config
    {
        /// <summary>
        ///  This creates the default named configuration 
        /// </summary>
        ///  <returns> DataObjects.NamedConfiguration </returns>
        private static DataObjects.NamedConfiguration CreateDefaultNamedConfigObject()
        {
            // Builds a fresh settings object on every call, so callers can change it without
            // touching other configurations. Callers overwrite the placeholder name and IsDefault.
            // Version and BarcodeOption are not set here and are filled in by the caller.
            DataObjects.NamedConfiguration defaultObject = new DataObjects.NamedConfiguration();
            defaultObject.ConfigurationName = "DefaultName";
            defaultObject.IsDefault = false;
		

		
            // Each Generic carries its own property name in SettingName, so the serialized JSON
            // keeps the key next to the value. Value types differ from setting to setting (bool,
            // int, double, string), and code that reads a setting must expect the type assigned
            // here.
            defaultObject.RDA = new DataObjects.Generic{ SettingName = "RDA", Value = false }; // True = Enabled
            // 3600000 milliseconds is the value that ConvertSleepValueToContent shows as "1 hour".
            // The values listed in the trailing comment are the same ones that method's switch
            // accepts.
            defaultObject.ST0 = new DataObjects.Generic{ SettingName = "ST0", Value = 3600000 }; // 15000, 30000, 60000, 120000, 300000, 600000, 1800000, 3600000, 14400000
            defaultObject.UD0 = new DataObjects.Generic { SettingName = "UD0", Value = false }; // True = Enabled
            defaultObject.AV0 = new DataObjects.Generic { SettingName = "AV0", Value = 6 }; // 1 - 25
            defaultObject.MV0 = new DataObjects.Generic { SettingName = "MV0", Value = 5 };  // Max volume
            defaultObject.SV0 = new DataObjects.Generic { SettingName = "SV0", Value = 5 }; // System Volume
            defaultObject.AP0 = new DataObjects.Generic { SettingName = "AP0", Value = false }; // Ambient Proximity on/off
            defaultObject.DO0 = new DataObjects.Generic { SettingName = "DO0", Value = false }; // Display Orientation on/off
            // SL defaults to an empty string, while the timeout ST0 above is an integer.
            defaultObject.SL = new DataObjects.Generic { SettingName = "SL", Value = "" }; //Sleep
            defaultObject.SB0 = new DataObjects.Generic { SettingName = "SB0", Value = 79 }; //Brightness

            defaultObject.AB0 = new DataObjects.Generic{ SettingName = "AB0", Value = false }; // True = Enabled
            // FS0 is the only default in this method that holds a double; the settings around it
            // hold bools or ints.
            defaultObject.FS0 = new DataObjects.Generic{ SettingName = "FS0", Value = 1.0 }; // Font Size Scale
            defaultObject.SE0 = new DataObjects.Generic{ SettingName = "SE0", Value = true }; // Show End task Button
            defaultObject.TZ0 = new DataObjects.Generic{ SettingName = "TZ0", Value = true }; // Time Zone on/off
            defaultObject.LM0 = new DataObjects.Generic{ SettingName = "LM0", Value = false }; // Lock Mode
            defaultObject.AR0 = new DataObjects.Generic{ SettingName = "AR0", Value = false }; // Airplane Mode
            defaultObject.NFC0 = new DataObjects.Generic{ SettingName = "NFC0", Value = true }; // NFC mode
            // DA0 uses its own type with AppName and Enable instead of Generic, so it has no
            // SettingName field.
            defaultObject.DA0 = new DataObjects.DA0 { AppName = "None", Enable = false };
            defaultObject.HA0 = new DataObjects.Generic { SettingName = "HA0", Value = "Launcher3" }; // Home Button Option: Launcher3 or VALBERIOPhone
			defaultObject.BA0 = new DataObjects.Generic { SettingName = "BA0", Value = "None" }; // Boot App selection

            defaultObject.LCK0 = new DataObjects.Generic { SettingName = "LCK0", Value = false }; // Lock Button on/off 
			// Holds the output of Crypt.Encrypt rather than the literal, so any code that compares
			// entered text against it has to pass that text through the same call.
			defaultObject.LCK1 = new DataObjects.Generic { SettingName = "LCK1", Value = Crypt.Encrypt("dormelio") }; // Lock Combination
			defaultObject.LCK4 = new DataObjects.Generic { SettingName = "LCK4", Value = false }; // Admin Button on/off 

            defaultObject.SE = new DataObjects.Generic { SettingName = "SE", Value = true }; // Reach Mode on/off
            defaultObject.BA = new DataObjects.Generic { SettingName = "BA", Value = true }; // Battery Addict on/off
            defaultObject.SF = new DataObjects.Generic { SettingName = "SF", Value = false }; // Status Flaps on/off 
            // PS holds the string "None", not a bool.
            defaultObject.PS = new DataObjects.Generic { SettingName = "PS", Value = "None" }; // partial Screen Keyboard on/off 
            defaultObject.KW = new DataObjects.Generic { SettingName = "KW", Value = false }; // KeyWedge on/off 

            defaultObject.AI = new DataObjects.Generic { SettingName = "AI", Value = false }; // AutoImports on/off 
            defaultObject.PL = new DataObjects.Generic { SettingName = "PL", Value = false }; // Prompt for Label on/off 
            defaultObject.KWM = new DataObjects.Generic { SettingName = "KWM", Value = "truekey" }; // KeyWedge mode
            // BP and BS hold numeric-looking strings, not ints.
            defaultObject.BP = new DataObjects.Generic { SettingName = "BP", Value = "0" }; // Broadcast Name
            defaultObject.BS = new DataObjects.Generic { SettingName = "BS", Value = "0" }; // Broadcast Action

            // SY0 through SY53 are 54 boolean flags, and every one defaults to false.
            defaultObject.SY0 = new DataObjects.Generic { SettingName = "SY0", Value = false };
            defaultObject.SY1 = new DataObjects.Generic { SettingName = "SY1", Value = false };
            defaultObject.SY2 = new DataObjects.Generic { SettingName = "SY2", Value = false };
            defaultObject.SY3 = new DataObjects.Generic { SettingName = "SY3", Value = false };
            defaultObject.SY4 = new DataObjects.Generic { SettingName = "SY4", Value = false };
            defaultObject.SY5 = new DataObjects.Generic { SettingName = "SY5", Value = false };
            defaultObject.SY6 = new DataObjects.Generic { SettingName = "SY6", Value = false };
            defaultObject.SY7 = new DataObjects.Generic { SettingName = "SY7", Value = false };
            defaultObject.SY8 = new DataObjects.Generic { SettingName = "SY8", Value = false };
            defaultObject.SY9 = new DataObjects.Generic { SettingName = "SY9", Value = false };
            defaultObject.SY10 = new DataObjects.Generic { SettingName = "SY10", Value = false };
            defaultObject.SY11 = new DataObjects.Generic { SettingName = "SY11", Value = false };
            defaultObject.SY12 = new DataObjects.Generic { SettingName = "SY12", Value = false };
            defaultObject.SY13 = new DataObjects.Generic { SettingName = "SY13", Value = false };
            defaultObject.SY14 = new DataObjects.Generic { SettingName = "SY14", Value = false };
            defaultObject.SY15 = new DataObjects.Generic { SettingName = "SY15", Value = false };
            defaultObject.SY16 = new DataObjects.Generic { SettingName = "SY16", Value = false };
            defaultObject.SY17 = new DataObjects.Generic { SettingName = "SY17", Value = false };
            defaultObject.SY18 = new DataObjects.Generic { SettingName = "SY18", Value = false };
            defaultObject.SY19 = new DataObjects.Generic { SettingName = "SY19", Value = false };
            defaultObject.SY20 = new DataObjects.Generic { SettingName = "SY20", Value = false };
            defaultObject.SY21 = new DataObjects.Generic { SettingName = "SY21", Value = false };
            defaultObject.SY22 = new DataObjects.Generic { SettingName = "SY22", Value = false };
            defaultObject.SY23 = new DataObjects.Generic { SettingName = "SY23", Value = false };
            defaultObject.SY24 = new DataObjects.Generic { SettingName = "SY24", Value = false };
            defaultObject.SY25 = new DataObjects.Generic { SettingName = "SY25", Value = false };
            defaultObject.SY26 = new DataObjects.Generic { SettingName = "SY26", Value = false };
            defaultObject.SY27 = new DataObjects.Generic { SettingName = "SY27", Value = false };
            defaultObject.SY28 = new DataObjects.Generic { SettingName = "SY28", Value = false };
            defaultObject.SY29 = new DataObjects.Generic { SettingName = "SY29", Value = false };
            defaultObject.SY30 = new DataObjects.Generic { SettingName = "SY30", Value = false };
            defaultObject.SY31 = new DataObjects.Generic { SettingName = "SY31", Value = false };
            defaultObject.SY32 = new DataObjects.Generic { SettingName = "SY32", Value = false };
            defaultObject.SY33 = new DataObjects.Generic { SettingName = "SY33", Value = false };
            defaultObject.SY34 = new DataObjects.Generic { SettingName = "SY34", Value = false };
            defaultObject.SY35 = new DataObjects.Generic { SettingName = "SY35", Value = false };
            defaultObject.SY36 = new DataObjects.Generic { SettingName = "SY36", Value = false };
            defaultObject.SY37 = new DataObjects.Generic { SettingName = "SY37", Value = false };
            defaultObject.SY38 = new DataObjects.Generic { SettingName = "SY38", Value = false };
            defaultObject.SY39 = new DataObjects.Generic { SettingName = "SY39", Value = false };
            defaultObject.SY40 = new DataObjects.Generic { SettingName = "SY40", Value = false };
            defaultObject.SY41 = new DataObjects.Generic { SettingName = "SY41", Value = false };
            defaultObject.SY42 = new DataObjects.Generic { SettingName = "SY42", Value = false };
            defaultObject.SY43 = new DataObjects.Generic { SettingName = "SY43", Value = false };
            defaultObject.SY44 = new DataObjects.Generic { SettingName = "SY44", Value = false };
            defaultObject.SY45 = new DataObjects.Generic { SettingName = "SY45", Value = false };
            defaultObject.SY46 = new DataObjects.Generic { SettingName = "SY46", Value = false };
            defaultObject.SY47 = new DataObjects.Generic { SettingName = "SY47", Value = false };
            defaultObject.SY48 = new DataObjects.Generic { SettingName = "SY48", Value = false };
            defaultObject.SY49 = new DataObjects.Generic { SettingName = "SY49", Value = false };
            defaultObject.SY50 = new DataObjects.Generic { SettingName = "SY50", Value = false };
            defaultObject.SY51 = new DataObjects.Generic { SettingName = "SY51", Value = false };
            defaultObject.SY52 = new DataObjects.Generic { SettingName = "SY52", Value = false };
            defaultObject.SY53 = new DataObjects.Generic { SettingName = "SY53", Value = false };

            // B0 and W0 are among the few flags here that default to true.
            defaultObject.B0 = new DataObjects.Generic { SettingName = "B0", Value = true }; // Bluetooth on/off
            defaultObject.W0 = new DataObjects.Generic { SettingName = "W0", Value = true }; // Wi-Fi on/off 

            // Stored through Crypt.Encrypt, like LCK1 above and CPW and NPW below.
            defaultObject.QuariDorServiceKey = new DataObjects.Generic{ SettingName = "QuariDorServiceKey", Value = Crypt.Encrypt("0000") };

            // AL0 is a string address. The AL-prefixed settings that follow mix bools, an int and
            // object types.
            defaultObject.AL0 = new DataObjects.Generic{ SettingName = "AL0", Value = "https://resources.scan-portal.example/scan-demo/android/"}; // VALBERIOLink Home Page
            defaultObject.AL1 = new DataObjects.Generic { SettingName = "AL1", Value = false }; // VALBERIOLink user agent
            // 100 is shown as "100%" by ConvertZoomToContent.
            defaultObject.AL5 = new DataObjects.Generic { SettingName = "AL5", Value = 100 }; // VALBERIOLink zoom rate
            defaultObject.AL6 = new DataObjects.Generic{ SettingName = "AL6", Value = false }; // VALBERIOLink compatibility mode
            defaultObject.AL7 = new DataObjects.Generic{ SettingName = "AL7", Value = true }; // VALBERIOLink javascript
            defaultObject.AL8 = new DataObjects.Generic { SettingName = "AL8", Value = true }; // VALBERIOLink Allow history
            defaultObject.AL9 = new DataObjects.Generic { SettingName = "AL9", Value = true }; // VALBERIOLink Java
            // AL10 uses BrowserData, whose four boolean flags all start false.
            defaultObject.AL10 = new DataObjects.BrowserData { SettingName = "AL10", History = false, Cookies = false, Cached = false, FormData = false  }; 
            defaultObject.AL11 = new DataObjects.Generic { SettingName = "AL11", Value = Crypt.Encrypt("valberio") }; // VALBERIOLink Restricted password
            defaultObject.AL12 = new DataObjects.Generic { SettingName = "AL12", Value = true }; // Enable/Disable VALBERIOLink Custom Options
          
            defaultObject.AL13 = new DataObjects.Generic { SettingName = "AL13", Value = false }; // VALBERIOLink Enable 
            // AL14 is a certificate-source object. Its Type is "URL", and its path, file name and
            // password are left empty.
            defaultObject.AL14 = new DataObjects.AppLyncCert { SettingName = "AL14", Type = "URL", Path = "", FileName = "", Password = "" }; // AppLync credentials
            defaultObject.AL15 = new DataObjects.Generic { SettingName = "AL15", Value = false }; // Show Fullscreen Intents
            defaultObject.AL16 = new DataObjects.Generic { SettingName = "AL16", Value = false }; // Hardware acceleration

            defaultObject.AC2 = new DataObjects.Generic{ SettingName = "AC2", Value = true }; // AC2
            defaultObject.ET0 = new DataObjects.Generic { SettingName = "ET0", Value = "0" }; // Power Saving Mode
            defaultObject.CS = new DataObjects.Generic { SettingName = "CS", Value = false }; // Check Build Integrity on/off

            defaultObject.LF = new DataObjects.Generic { SettingName = "LF", Value = false }; // Landscape Fix

            // OTA is a nested object that starts as IfNeeded with a "Local" file type and an empty
            // file name and URL.
            defaultObject.OTA = new DataObjects.OSUpdate
            {
                Type = DataObjects.OSUpdateType.IfNeeded,
                FileType = "Local",
                FileName = "",
                URL = ""
            };

            // Starts in DHCP mode, so the static address fields stay empty until a static setup
            // fills them in.
            defaultObject.EIP = new DataObjects.EthernetIp
            {
                Type = DataObjects.EthernetIpType.DHCP,
                IpAddress = "",
                SubNet = "",
                Gateway = "",
                DNS1 = "",
                DNS2 = ""
            };

            defaultObject.AL17 = new DataObjects.Generic { SettingName = "AL17", Value = true }; // Disable Rendering

            // ApkURL reads Config.airWatchAgentApkURL at call time, so each new configuration gets
            // whatever that field holds at that moment.
            defaultObject.AW0 = new DataObjects.AirWatchEnrollment
            {
                ApkType = "URL",
                ApkFileName = "",
                ApkURL = Config.airWatchAgentApkURL,
                CredentialsType = "URL",
                CredentialsFileName = "",
                CredentialsURL = ""
            };

            // Unlike AW0 and AVL0, MDM0 gets no APK address from a Config field; every string
            // starts empty and both role flags start false.
            defaultObject.MDM0 = new DataObjects.GenericMDMEnrollment
            {
                ApkType = "URL",
                ApkFileName = "",
                ApkURL = "",
                AppName = "",
                DeviceAdmin = false,
                DeviceOwner = false
            };

            // ApkURL is read from Config.avalancheAgentApkURL at call time, the same way AW0 reads
            // its address.
            defaultObject.AVL0 = new DataObjects.AvalancheEnrollment
            {
                ApkType = "URL",
                ApkFileName = "",
                ApkURL = Config.avalancheAgentApkURL,
                DeviceOwner = false,
                EnrollId = "",
                Password = "",
                Server = ""
            };

            // CPW and NPW both start as the encrypted form of the same literal.
            defaultObject.CPW = new DataObjects.Generic{ SettingName = "CPW", Value = Crypt.Encrypt("0000") };
            defaultObject.NPW = new DataObjects.Generic { SettingName = "NPW", Value = Crypt.Encrypt("0000") };
		
            defaultObject.SKE = new DataObjects.Generic { SettingName = "SKE", Value = false }; // Enabled

            defaultObject.LED0 = new DataObjects.Generic { SettingName = "LED0", Value = "00003F" }; // Home Screen Grid
            defaultObject.LED1 = new DataObjects.Generic { SettingName = "LED1", Value = false }; // Home Screen Matter
            defaultObject.MC = new DataObjects.Generic { SettingName = "MC", Value = false }; // Maintenance mode remains on
            // IL, SST, DST and DBT hold numbers as strings, unlike AV0 or SB0, so code that reads
            // them must parse them.
            defaultObject.IL = new DataObjects.Generic { SettingName = "IL", Value = "10" }; // Inactivity Logout

            defaultObject.DT = new DataObjects.Generic { SettingName = "DT", Value = false }; // Double Tap DataWedge Settings

            defaultObject.SST = new DataObjects.Generic { SettingName = "SST", Value = "600" }; // Scanner Short Timeout
            defaultObject.DST = new DataObjects.Generic { SettingName = "DST", Value = "200" }; // Display Short Timeout
            defaultObject.DBT = new DataObjects.Generic { SettingName = "DBT", Value = "400" }; // Display/Scanner Buzz Time

            defaultObject.HKS = new DataObjects.Generic { SettingName = "HKS", Value = true }; 
            // KPM is also a numeric string.
            defaultObject.KPM = new DataObjects.Generic{ SettingName = "KPM", Value = "2" }; 
            defaultObject.UPAD = new DataObjects.Generic { SettingName = "UPAD", Value = true }; 
            defaultObject.UPED = new DataObjects.Generic { SettingName = "UPED", Value = true }; 
            defaultObject.UPE1D = new DataObjects.Generic { SettingName = "UPE1D", Value = true }; 
            defaultObject.C39D = new DataObjects.Generic { SettingName = "C39D", Value = false   }; // True = Enabled
            defaultObject.MSID = new DataObjects.Generic { SettingName = "MSID", Value = false }; 
            defaultObject.EA8D = new DataObjects.Generic { SettingName = "EA8D", Value = true }; 
            defaultObject.EA13D = new DataObjects.Generic { SettingName = "EA13D", Value = true }; 

            defaultObject.BIST = new DataObjects.Generic { SettingName = "BIST", Value = false };
            defaultObject.UPEA = new DataObjects.Generic { SettingName = "UPEA", Value = false }; 
            defaultObject.UE2A = new DataObjects.Generic { SettingName = "UE2A", Value = false }; 
            defaultObject.TNRM = new DataObjects.Generic { SettingName = "TNRM", Value = false }; 
            // PAD0 is the only negative default in this group.
            defaultObject.PAD0 = new DataObjects.Generic { SettingName = "PAD0", Value = -1 }; 
            defaultObject.TRML0 = new DataObjects.Generic { SettingName = "TRML0", Value = false }; // True = disabled 
            defaultObject.TRME0 = new DataObjects.Generic { SettingName = "TRME0", Value = false }; 

            defaultObject.DS0 = new DataObjects.Generic { SettingName = "DS0", Value = "Default" }; // Nectar simple/Detailed level 
            defaultObject.WVL0 = new DataObjects.Generic { SettingName = "WVL0", Value = false }; // Wavelink
            defaultObject.LBS0 = new DataObjects.Generic { SettingName = "LBS0", Value = "256K" }; // Log Buffer Size

            // The caller gets sole ownership of the new object; nothing here adds it to
            // namedConfigs or writes it to disk.
            return defaultObject;
        }

        /// <summary>
        ///  Create a new namedConfiguration 
        /// </summary>
        ///  <param name="configName">name of named configuration</param> 
        /// <param name="makeDefault">Should the new config be defaulted as well</param> 
        ///  <returns> true if this config name already exists</returns>
        public static bool CreateNamedConfiguration(string configName, bool makeDefault)
        {
            // A name counts as taken if any list entry matches with ordinal, case-sensitive ==, so
            // "Store" and "store" count as different names.
            bool alreadyExists = false;

            // The loop keeps scanning after a match; only whether some entry matched affects the
            // result.
            foreach (DataObjects.NamedConfiguration config in namedConfigs)
            {
                if (config.ConfigurationName == configName)
                {
                    alreadyExists = true;
                }
            }

            // The return value is inverted against success: true means the name was taken and
            // nothing was created, and false means a new file and list entry were made.
            if (alreadyExists == false)
            {
                DataObjects.NamedConfiguration namedConfig = CreateDefaultNamedConfigObject();
                // Only this new object is flagged. IsDefault on the other configurations is left
                // as it was, and UpdateConfigDefault is the method that clears the old default.
                if(makeDefault)
                {
                    namedConfig.IsDefault = true;
                }
                namedConfig.ConfigurationName = configName;
                // Version comes from the shared static version value, which stamps the
                // configuration with the current one.
                namedConfig.Version = version;

                // New configurations start with a single barcode option, Manual2. The default
                // builder does not set BarcodeOption, so this is the only place a new
                // configuration gets one.
                List<DataObjects.BarcodeType> barcodeTypes = new List<DataObjects.BarcodeType>();
                barcodeTypes.Add(DataObjects.BarcodeType.Manual2);
                namedConfig.BarcodeOption = barcodeTypes;

                // The file is written before the list is updated, and there is no try block here.
                // If serializing or writing throws, the exception reaches the caller and
                // namedConfigs is unchanged.
                string namedConf = JsonConvert.SerializeObject(namedConfig);
                // The path is plain concatenation, so namedConfigDir must already end with a
                // separator: for the name "Warehouse" it gives namedConfigDir + "Warehouse.json".
                // WriteAllText replaces any file already at that path.
                File.WriteAllText(namedConfigDir + configName + ".json", namedConf);

                // Either branch appends the new object, so after this step the list holds it as
                // its last element.
                if (namedConfigs == null)
                {
                    namedConfigs = new List<DataObjects.NamedConfiguration>();
                    namedConfigs.Add(namedConfig);
                }
                else
                {
                    namedConfigs.Add(namedConfig);
                }

            }

            return alreadyExists;
        }

        /// <summary>
        ///  Duplicates a selected named configuration down to a new named configuration
        /// </summary>
        ///  <param name="configName">name of named configuration</param> 
        /// <param name="makeDefault">Should the new config be defaulted as well</param> 
        /// <param name="duplicatedName">name of named configuration to duplicate from</param> 
        ///  <returns> true if this config name already exists</returns>
        public static bool DuplicateConfig(string configName, bool makeDefault, string duplicatedName)
        {
            // Same case-sensitive clash check as CreateNamedConfiguration, run on the target name.
            bool alreadyExists = false;

            foreach (DataObjects.NamedConfiguration config in namedConfigs)
            {
                if (config.ConfigurationName == configName)
                {
                    alreadyExists = true;
                }
            }

            if (alreadyExists == false)
            {
                // The source is found in the directory listing, not in namedConfigs. The copy
                // therefore reflects the last saved file, not edits held only in memory.
                string[] files = Directory.GetFiles(namedConfigDir);
                if (files != null && files.Length != 0)
                {
                    foreach (string file in files)
                    {
                        // Only an exact file-name match counts: duplicatedName "Base" matches
                        // "Base.json", but "base.json" does not match.
                        if (Path.GetFileName(file) == duplicatedName + ".json")
                        {
                            string json = File.ReadAllText(file);
                            // An empty source file is skipped without logging, and nothing is
                            // created.
                            if (!string.IsNullOrEmpty(json))
                            {
                                try
                                {
                                    // Everything in the source is copied as read, including
                                    // BarcodeOption; only the three fields below are changed.
                                    DataObjects.NamedConfiguration namedConfig = JsonConvert.DeserializeObject<DataObjects.NamedConfiguration>(json);
                                    namedConfig.Version = version;
                                    namedConfig.ConfigurationName = configName;
                                    // Unlike CreateNamedConfiguration, this assigns makeDefault
                                    // directly, so a copy of a default source becomes non-default
                                    // when makeDefault is false.
                                    namedConfig.IsDefault = makeDefault;

                                    string namedConf = JsonConvert.SerializeObject(namedConfig);
                                    // Uses the same path rule as CreateNamedConfiguration, so
                                    // namedConfigDir must end with a separator.
                                    File.WriteAllText(namedConfigDir + configName + ".json", namedConf);

                                    // The copy joins the list only after its file is written. A
                                    // deserialize or write failure jumps to the catch block and
                                    // leaves the list unchanged.
                                    namedConfigs.Add(namedConfig);
                                }
                                catch (Exception e)
                                {
                                    // Output to the log
                                    LogException(e);
                                }
                            }
                        }
                    }
                }
            }

            // The result reports only whether the target name was taken. It stays false when no
            // source file matched or when the copy failed and was logged.
            return alreadyExists;
        }

        /// <summary>
        ///  Renames a selected named configuration 
        /// </summary>
        ///  <param name="configName">name of named configuration</param> 
        /// <param name="renamedData">data from current named configuration NC value</param> 
        ///  <returns></returns>
        public static void RenameConfig(string configName, string renamedData)
        {
            try
            {
                // renamedData is the JSON text of a whole configuration. It is turned into a new
                // object, and that object, not any existing list entry, is what gets renamed and
                // stored.
                var namedConfig = JsonConvert.DeserializeObject<DataObjects.NamedConfiguration>(renamedData);
                // Only the name changes; IsDefault, Version and every setting keep the values from
                // the JSON.
                namedConfig.ConfigurationName = configName;
                string namedConf = JsonConvert.SerializeObject(namedConfig);
                // The object is written under the new name and appended to the list. Nothing in
                // this method touches the entry or file under the earlier name.
                File.WriteAllText(namedConfigDir + configName + ".json", namedConf);

                namedConfigs.Add(namedConfig);
            }
            catch (Exception e)
            {
                // Output to the log
                LogException(e);
            }
        }

        /// <summary>
        ///  Defaults a selected named configuration to be the default 
        /// </summary>
        ///  <param name="configName">name of named configuration</param> 
        ///  <returns></returns>
        public static void MakeConfigDefault(string configName)
        {
            // Sets the flag on every entry whose name matches and saves each one at once. Other
            // configurations keep their flags, so switching the default from one configuration to
            // another goes through UpdateConfigDefault.
            foreach (DataObjects.NamedConfiguration config in namedConfigs)
            {
                if (config.ConfigurationName == configName)
                {
                    config.IsDefault = true;
                    // Save the container config json
                    SaveNamedConfiguration(config.ConfigurationName);
                }
            }
        }

        /// <summary>
        ///  Remove the default from named configuration then defaults a selected named configuration to be the new default 
        /// </summary>
        ///  <param name="alreadyDefaultName">name of already default named configuration</param> 
        /// <param name="configName">name of named configuration</param> 
        ///  <returns></returns>
        public static void UpdateConfigDefault(String alreadyDefaultName, string configName)
        {
            // Remove the previous default config
            foreach (DataObjects.NamedConfiguration config in namedConfigs)
            {
                // The flag is cleared before the new default is set. If both names are the same,
                // for example "A" and "A", the first pass saves A as false and the second saves it
                // as true, so A ends up as the default.
                if (config.ConfigurationName == alreadyDefaultName)
                {
                    // Saving inside the foreach is allowed because SaveNamedConfiguration only
                    // reads namedConfigs and never adds or removes entries during the enumeration.
                    config.IsDefault = false;
                    // Save the container config json
                    SaveNamedConfiguration(config.ConfigurationName);
                }
            }

            // Make our new default config
            foreach (DataObjects.NamedConfiguration config in namedConfigs)
            {
                // Each flag change is written at once, so a switch costs two file writes. If the
                // second write fails, the failure is only logged by SaveNamedConfiguration.
                if (config.ConfigurationName == configName)
                {
                    config.IsDefault = true;
                    // Save the container config json
                    SaveNamedConfiguration(config.ConfigurationName);
                }
            }
        }

        /// <summary>
        ///  Deleted a named configuration with configName
        /// </summary>
        ///  <param name="configName">name of named configuration</param> 
        /// <returns> true if the delete was successful</returns>
        public static bool DeleteNamedConfiguration(string configName)
        {
            // foundConfig records whether the name exists. configDeleted becomes true only after
            // every file removal and the list removal have run without throwing.
            bool foundConfig = false;
            bool configDeleted = false;
            // Same case-sensitive name match as the other methods.
            foreach (DataObjects.NamedConfiguration config in namedConfigs)
            {
                if (config.ConfigurationName == configName)
                {
                    foundConfig = true;
                }   
            }

            if(foundConfig == true)
            {
                // Delete the config
                DataObjects.NamedConfiguration namedConfig = namedConfigs.Find(x => x.ConfigurationName == configName);
                // List.Find returns the first entry with a matching name, and that entry is the
                // one removed below.
                try
                {
                    // Each delete is guarded by File.Exists, so a configuration whose JSON or PDFs
                    // were never written can still be deleted.
                    if (File.Exists(namedConfigDir + configName + ".json"))
                    {
                        File.Delete(namedConfigDir + configName + ".json");
                    }

                    // Four barcode PDFs are tied to a configuration by file name: for "A" they are
                    // AOneDimManual.pdf, AOneDimServer.pdf, ATwoDimManual.pdf and
                    // ATwoDimServer.pdf in configBarcodePdfsDir.
                    if (File.Exists(configBarcodePdfsDir + configName + "OneDimManual.pdf"))
                    {
                        File.Delete(configBarcodePdfsDir + configName + "OneDimManual.pdf");
                    }

                    if (File.Exists(configBarcodePdfsDir + configName + "OneDimServer.pdf"))
                    {
                        File.Delete(configBarcodePdfsDir + configName + "OneDimServer.pdf");
                    }

                    if (File.Exists(configBarcodePdfsDir + configName + "TwoDimManual.pdf"))
                    {
                        File.Delete(configBarcodePdfsDir + configName + "TwoDimManual.pdf");
                    }

                    if (File.Exists(configBarcodePdfsDir + configName + "TwoDimServer.pdf"))
                    {
                        File.Delete(configBarcodePdfsDir + configName + "TwoDimServer.pdf");
                    }

                    // The list entry is removed only after every file step succeeds. If any delete
                    // throws, the later files stay, the entry stays in namedConfigs and the method
                    // returns false.
                    namedConfigs.Remove(namedConfig);
                    configDeleted = true;
                }
                catch (Exception e)
                {
                    // Output to the log
                    LogException(e);
                }
            }


            // This is false both when the name was not found and when a file operation failed.
            return configDeleted;
        }

        /// <summary>
        ///  Saves a named configuration with configName
        /// </summary>
        ///  <param name="configName">name of named configuration</param> 
        /// <returns> true if the save was successful</returns>
        public static bool SaveNamedConfiguration(string configName)
        {
            // This starts as true, so a name that is not in the list returns true without writing
            // anything; false means only that the write threw.
            bool successful = true;
            // Find returns the first entry with this name; the object written is the live list
            // entry, including any changes made to it before this call.
            DataObjects.NamedConfiguration namedConfig = namedConfigs.Find(x => x.ConfigurationName == configName);
            try
            {
                if (namedConfig != null)
                {
                    string namedConf = JsonConvert.SerializeObject(namedConfig);
                    // The whole configuration is serialized again and replaces the file at
                    // namedConfigDir + name + ".json".
                    File.WriteAllText(namedConfigDir + configName + ".json", namedConf);
                }
            }
            catch (Exception e)
            {
                // Output to the log
                LogException(e);
                successful = false;
            }

            return successful;
        }

        /// <summary>
        /// Maps a sleep timeout in milliseconds to its display label, for example 3600000 to "1
        /// hour". There is no default branch, so any other value, including 0, returns null.
        /// </summary>
        public static string ConvertSleepValueToContent(int configValue)
        {
            string returnString = null;
            switch (configValue)
            {
                // -1 is the value used for "Never".
                case -1:
                    returnString = "Never";
                    break;
                case 15000:
                    returnString = "15 seconds";
                    break;
                case 30000:
                    returnString = "30 seconds";
                    break;
                case 60000:
                    returnString = "1 minute";
                    break;
                case 120000:
                    returnString = "2 minutes";
                    break;
                case 300000:
                    returnString = "5 minutes";
                    break;
                case 600000:
                    returnString = "10 minutes";
                    break;
                case 1800000:
                    returnString = "30 minutes";
                    break;
                case 3600000:
                    returnString = "1 hour";
                    break;
                case 14400000:
                    returnString = "4 hours";
                    break;
            }

            return returnString;
        }

        /// <summary>
        /// Does the reverse of ConvertSleepValueToContent with an exact, case-sensitive label
        /// match, for example "1 hour" to 3600000. An unknown label returns 0, which the forward
        /// method turns back into null.
        /// </summary>
        public static int ConvertSleepContentToConfigValue(string content)
        {
            int returnInt = 0;
            switch (content)
            {
                case "15 seconds":
                    returnInt = 15000;
                    break;
                case "30 seconds":
                    returnInt = 30000;
                    break;
                case "1 minute":
                    returnInt = 60000;
                    break;
                case "2 minutes":
                    returnInt = 120000;
                    break;
                case "5 minutes":
                    returnInt = 300000;
                    break;
                case "10 minutes":
                    returnInt = 600000;
                    break;
                case "30 minutes":
                    returnInt = 1800000;
                    break;
                case "1 hour":
                    returnInt = 3600000;
                    break;
                case "4 hours":
                    returnInt = 14400000;
                    break;
                // "Never" maps back to -1, so it survives a round trip through both sleep
                // converters.
                case "Never":
                    returnInt = -1;
                    break;
            }

            return returnInt;
        }

        /// <summary>
        /// Maps a zoom percentage to display text. Each listed case gives the same text the default
        /// branch would, so any integer N becomes N followed by "%": 100 gives "100%" and an
        /// unlisted 60 gives "60%".
        /// </summary>
        public static string ConvertZoomToContent(int configValue)
        {
            string returnString;
            switch (configValue)
            {
                case 25:
                    returnString = "25%";
                    break;
                case 33:
                    returnString = "33%";
                    break;
                case 50:
                    returnString = "50%";
                    break;
                case 67:
                    returnString = "67%";
                    break;
                case 75:
                    returnString = "75%";
                    break;
                case 80:
                    returnString = "80%";
                    break;
                case 90:
                    returnString = "90%";
                    break;
                case 100:
                    returnString = "100%";
                    break;
                case 110:
                    returnString = "110%";
                    break;
                case 125:
                    returnString = "125%";
                    break;
                case 150:
                    returnString = "150%";
                    break;
                case 175:
                    returnString = "175%";
                    break;
                case 200:
                    returnString = "200%";
                    break;
                case 250:
                    returnString = "250%";
                    break;
                case 300:
                    returnString = "300%";
                    break;
                case 400:
                    returnString = "400%";
                    break;
                case 500:
                    returnString = "500%";
                    break;
                default:
                    // This branch catches every value not listed above, so the method never
                    // returns null.
                    returnString = configValue.ToString() + "%";
                    break;
            }

            return returnString;
        }
    }
}
