/*
 * Describes feature licenses, each identified by a numeric value, and holds a static catalog of
 * known licenses. Lookups read a per-device license configuration XML file: GetLicensesDevices
 * writes that file from an embedded resource if it is missing and turns each entry into a
 * permanent license. GetLicensesForDevice then filters that list to the licenses a device may use.
 * Equality and hashing rest on Value alone, so a catalog instance and one loaded from the file
 * compare equal when their numbers match. Label, Value and Devices are written as XML elements,
 * while Description is ignored.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Alphaleonis.Win32.Filesystem;
using MPModel.Resources;
using DALDETIA.CyriRia.Properties;

namespace DALDETIA.CyriRia.Enumeration
{
    public class CLicense
    {
        /// <summary>
        /// Equals uint.MaxValue. A license whose remaining hours hold exactly this value counts as
        /// permanent rather than time-limited.
        /// </summary>
        public const uint PermanentLicenseValidity = 4294967295;

        private const string PermanentLicenseText = "Permanent";
        public uint LicenseRemainingHours { get; set; }

        /// <summary>
        /// Returns "Permanent" for a permanent license and otherwise the remaining hours as
        /// invariant digits; for example, 120 hours gives "120".
        /// </summary>
        public string LicenseValidityDuration
        {
            get
            {
                if (IsPermanent)
                {
                    return PermanentLicenseText;
                }
                return LicenseRemainingHours.ToString(CultureInfo.InvariantCulture);
            }
        }

        public bool IsPermanent { get { return LicenseRemainingHours == PermanentLicenseValidity; } }

        /// <summary>
        /// Of the catalog entries, only the ISO channel license is discrete. Every other entry gets
        /// false from the parameterless constructor or sets false explicitly. Catalog entries start
        /// with zero remaining hours and a null device list.
        /// </summary>
        public static CLicense LICENSE_ISO = new CLicense("ISO Channel", "Allow the use of ISO communication channel", 1) { DiscreteLicense = true };
        public static CLicense LICENSE_SWP = new CLicense("SWP Channel", "Allow the use of SWP communication channel", 2);
        public static CLicense LICENSE_USB = new CLicense("USB Channel", "Allow the use of USB communication channel", 3);
        public static CLicense LICENSE_MMC = new CLicense("MMC Channel", "Allow the use of MMC communication channel", 4);

        public static CLicense LICENSE_MMC_DUPLIC = new CLicense("MMC Duplication", "Allow the MMC duplication feature", 5);
        public static CLicense LICENSE_SIMULATOR = new CLicense("Simulator", "Allow the use of the simulator (for ISO and SWP protocols)", 6);
        /// <summary>
        /// Uses value 6, the same as LICENSE_SIMULATOR, so Equals treats the two as one license and
        /// either one matches the other in Contains or IndexOf.
        /// </summary>
        public static CLicense LICENSE_SIMULATOR_TCL2 = new CLicense("Card Emulation", "Allow the use of the Card Emulation mode", 6);
        public static CLicense LICENSE_EXT_SPY = new CLicense("External Spy", "Allow the use of the external spy", 7);
        public static CLicense LICENSE_I2C = new CLicense("I²C Channel", "Allow the use of I²C communication channel", 8);
        public static CLicense LICENSE_DCLB = new CLicense("DCLB Channel", "Allow the use of DCLB communication channel", 13);
        public static CLicense LICENSE_SPI = new CLicense("SPI Channel", "Allow the use of SPI communication channel", 14);
        public static CLicense LICENSE_NFC_WI = new CLicense("NFC-WI Channel", "Allow the use of NFC-WI communication channel", 15);
        public static CLicense LICENSE_TCL2_COMPATIBILITY = new CLicense("TCL2 Compatibility", "Allow the execution of TCL2 commands", 9);
        public static CLicense LICENSE_CL_ANALOG = new CLicense("Analog measurements", "Allow the measurement of analog waveshapes", 10);
        public static CLicense LICENSE_SWP_ANALOG = new CLicense("SWP Electrical functions", "Allow the use of SWP electrical functions", 11);
        public static CLicense LICENSE_VHBR = new CLicense("VHBR", "Allow the use of VHBR protocol", 12);
        public static CLicense LICENSE_SIMULATOR_2 = new CLicense("Simulator", "Allow the use of the simulator (for I²C, DCLB, SPI and NFC-WI protocols)", 16);

        public static CLicense LICENSE_IO_ANALOG = new CLicense("I/O Monitoring functions", "Allow the use of I/O electrical monitoring functions", 17);
        public static CLicense LICENSE_125K = new CLicense("125kHz Channel", "Allow the use of 125kHz communication channel", 18);
        public static CLicense LICENSE_QI = new CLicense("Qi Channel", "Allow the use of Qi channel", 19);
        public static CLicense LICENSE_FDT_EXT = new CLicense("Programmable FDT/TR0 in ns", "Allow the FDT/TR0 to be set in ns", 20);
        public static CLicense LICENSE_ADVANCED_MEAS = new CLicense("Advanced measurement for TCL3", "Allow the use of advanced measurement functions", 21);
        /// <summary>
        /// Shares value 21 with LICENSE_ADVANCED_MEAS. Both appear in LicensesList and compare
        /// equal.
        /// </summary>
        public static CLicense LICENSE_ADVANCED_MEAS_CL3 = new CLicense("Advanced measurement for CL3", "Allow the use of advanced measurement functions", 21);

        public static CLicense LICENCE_VARIABLE_BIT_BOUNDARIES = new CLicense("Variable bit boundaries", "Allow to change bit boundaries", 23);

        public static CLicense LICENSE_DWP = new CLicense("DWP Channel", "Allow the use of DWP communication channel", 24);

        public static CLicense LICENSE_IQLM = new CLicense("Active Load Modulation", "Allow the use of the active load modulation", 25);
        public static CLicense LICENSE_SPY = new CLicense("Spy", "Allow the use of the spy", 26);

        /// <summary>
        /// The decoder licenses use values from 2000 to 2005, apart from the small channel and
        /// feature numbers above.
        /// </summary>
        public static CLicense LICENSE_TELECOM_MP007 = new CLicense("Telecom", "Allow the use of HCI, ISO7816-3 decoder", 2000) { DiscreteLicense = false };
        public static CLicense LICENSE_NFC_MP007 = new CLicense("NFC", "Allow the use of ISO NFC IP1, NFC Forum Tag Type 1, 2, 3, 4, P2P, LLCP, SNEP decoder", 2001) { DiscreteLicense = false };
        public static CLicense LICENSE_EMVCO_MP007 = new CLicense("EMVCo", "Allow the use of EMVCo decoder", 2002) { DiscreteLicense = false };
        public static CLicense LICENSE_WIRELESS_CHARGING_MP007 = new CLicense("Wireless charging", "Allow the use of QI decoder", 2003) { DiscreteLicense = false };
        public static CLicense LICENSE_CONTACT_MP007 = new CLicense("Contact", "Allow the use of Contact decoder", 2004) { DiscreteLicense = false };
        public static CLicense LICENSE_EXPERT_MODE_MP007 = new CLicense("Expert Mode", "Allow the use of Low Level decoder", 2005) { DiscreteLicense = false };

        /// <summary>
        /// Must stay below every entry it references, because static fields initialize in textual
        /// order; if moved above them, its items would be null. Holds 20 entries and leaves out
        /// card emulation, 125kHz, Qi, FDT, variable bit boundaries, active load modulation, spy
        /// and the decoder licenses.
        /// </summary>
        public static CLicense[] LicensesList = new[] { LICENSE_ISO, LICENSE_SWP, LICENSE_USB, LICENSE_MMC,LICENSE_MMC_DUPLIC,LICENSE_SIMULATOR,LICENSE_SIMULATOR_2,
                                                        LICENSE_EXT_SPY, LICENSE_I2C, LICENSE_TCL2_COMPATIBILITY, LICENSE_CL_ANALOG,
                                                        LICENSE_SWP_ANALOG,LICENSE_DCLB,LICENSE_SPI,LICENSE_NFC_WI,LICENSE_IO_ANALOG,
                                                        LICENSE_VHBR,LICENSE_ADVANCED_MEAS,LICENSE_DWP, LICENSE_ADVANCED_MEAS_CL3
        };

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor. The other constructors chain
        /// to it, so DiscreteLicense starts false.
        /// </summary>
        public CLicense()
        {
            DiscreteLicense = false;
        }

        public CLicense(string label, string description, uint value)
            : this()
        {
            _label = label;
            _value = value;
            _description = description;
        }

        /// <summary>
        /// Keeps a reference to the given devices list; the list is not copied.
        /// </summary>
        public CLicense(string label, string description, uint value, List<string> devices)
            : this()
        {
            _label = label;
            _value = value;
            _description = description;
            _devices = devices;
        }

        private string _label;
        private string _description;
        private uint _value;
        private List<string> _devices;

        /// <summary>
        /// Propriete Label.
        /// </summary>
        [XmlElement]
        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }

        /// <summary>
        /// Propriete Description.
        /// </summary>
        [XmlIgnore]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Propriete Value.
        /// </summary>
        [XmlElement]
        public uint Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Propriete Devices.
        /// </summary>
        [XmlElement]
        public List<string> Devices
        {
            get { return _devices; }
            set { _devices = value; }
        }

        /// <summary>
        /// Reads the file again on every call, with no caching. Elements are taken by position, not
        /// by name. Each child of the root groups license nodes, and a license node's children are
        /// read in order as value, label, description, device list and discrete flag. A missing
        /// child, a non-numeric value or a flag that is not true/false makes the call throw. Every
        /// license built here is permanent.
        /// </summary>
        public static List<CLicense> GetLicensesDevices()
        {
            //Lecture du fichier DevicesLicencesConfig
            String xmlFile = Path.Combine(CPersistentContext.EmbeddedLicensesDirectory, LicenceFile);
            if (!File.Exists(xmlFile))
            {
                // Writes the embedded default configuration so the load below always finds a file.
                // A file that already exists, even an edited one, is left as it is.
                File.WriteAllText(xmlFile, Resources.DevicesLicencesConfig);
            }

            var licences = new List<CLicense>();

            XmlDocument doc = new XmlDocument();
            doc.Load(xmlFile);

            if (doc.DocumentElement != null)
            {
                foreach (XmlNode lic in doc.DocumentElement.ChildNodes)
                {
                    foreach (XmlNode deviceNode in lic)
                    {
                        string val = deviceNode.FirstChild.InnerText;
                        string lab = deviceNode.ChildNodes[1].InnerText;
                        string desc = deviceNode.ChildNodes[2].InnerText;
                        // Each child of the fourth node adds its inner text as one device name. An
                        // empty fourth node gives an empty list, never null.
                        List<string> devices = (from XmlNode device in deviceNode.ChildNodes[3] select device.InnerText).ToList();
                        var license = new CLicense(lab, desc, Convert.ToUInt32(val), devices)
                        {
                            DiscreteLicense = Convert.ToBoolean(deviceNode.ChildNodes[4].InnerText),
                            LicenseRemainingHours = PermanentLicenseValidity
                        };
                        licences.Add(license);
                    }
                }
            }
            return licences;
        }

        /// <summary>
        /// Includes a license when its device list contains the exact, case-sensitive name. It also
        /// includes any license whose value equals the ISO license value, whatever its devices.
        /// Results are new objects built with the three-argument constructor, so their Devices is
        /// null. A license that appears in several groups of the file is returned once for each
        /// time it appears.
        /// </summary>
        public static List<CLicense> GetLicensesForDevice(string deviceName)
        {
            var allLicences = GetLicensesDevices();
            var deviceLicences = new List<CLicense>();
            if (allLicences != null)
            {
                foreach (CLicense license in allLicences)
                {
                    if (license.Devices.Contains(deviceName) || license.Value == LICENSE_ISO.Value)
                    {
                        deviceLicences.Add(new CLicense(license.Label, license.Description, license.Value)
                        {
                            DiscreteLicense = license.DiscreteLicense,
                            LicenseRemainingHours = license.LicenseRemainingHours
                        });
                    }
                }
                return deviceLicences;
            }
            return null;
        }

        public bool DiscreteLicense { get; set; }
        
        public override string ToString()
        {
            return _label;
        }

        /// <summary>
        /// Compares only the numeric value; label, description, devices and hours are ignored.
        /// GetHashCode uses the same value, so sets and dictionaries agree with Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            CLicense l = obj as CLicense;
            if (l == null) return false;
            return l._value == this._value;
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        /// <summary>
        /// Builds a message from the license label; for example, label "SPI Channel" and coupler
        /// "C" give "No SPI Channel license available in the C".
        /// </summary>
        public static string GetNoLicenceMessage(CLicense license, string couplerName)
        {
            return string.Format("No {0} license available in the {1}", license.Label, couplerName);
        }

        public static string GetLicenceVersionMinMessage(CLicense license, string couplerName, string couplerVersion)
        {
            return string.Format("No {0} license available in the {1}. Version {2} does not support this license.",
                license.Label, couplerName, couplerVersion);
        }

        /// <summary>
        /// File name combined with the embedded licenses directory to locate the configuration.
        /// </summary>
        private const string LicenceFile = "DevicesLicencesConfig.xml";
    }
}
