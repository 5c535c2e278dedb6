/*
 * Exposes a coupler's contact-side physical parameters as setting objects that are built on first
 * read and then kept in a field. Each one is built from the coupler held since construction, a
 * fixed range or name-to-value map, a default and the pin set it applies to. Range settings get
 * constants passed as maximum, minimum, step, default, and choice settings get a fresh map from
 * the private helpers. The USB and sensitivity getters first check the coupler's daughter board,
 * so which of the three sensitivity objects exists depends on that board's module ID and driver
 * version when it is first read.
 */
using DALDETIA.Config;
using DALDETIA.Config.PhysicalParameter;
using DALDETIA.Tools;
using System;

namespace DALDETIA.Coupler
{
    class CSC2PhysicalParams : CContactPhysicalParams
    {
        /// <summary>
        /// Each group gives maximum, minimum, step and default for one range setting, passed in
        /// that order by its getter; Ioh, for example, spans 0 to 1200000 in steps of 1000 with
        /// default 600000, which gives 1201 positions.
        /// </summary>
        const int IOH_MINI = 0;
        const int IOH_DEFAULT = 600000;
        const int IOH_MAXI = 1200000;
        const int IOH_STEP = 1000;

        const int IOL_MINI = 0;
        const int IOL_DEFAULT = 0;
        const int IOL_STEP = 1000;
        const int IOL_MAXI = 330000;

        const int SWP_CURRENT_MAXI = 1100000;
        const int SWP_CURRENT_MINI = 1;
        const int SWP_STEP = 10;
        const int SWP_CURRENT_DEFAULT = 300000;

        /// <summary>
        /// Default for the V1_5_1 choice setting; it equals the value that GetIsoSensitivityModes
        /// gives to "Alternative Mode".
        /// </summary>
        const int IO_SENSITIVITY_1_5_1_DEFAULT = 1;
        const int IO_SENSITIVITY_MAX = 1000;
        const int IO_SENSITIVITY_MINI = 0;
        const int IO_SENSITIVITY_STEP = 10;
        const int IO_SENSITIVITY_DEFAULT = 500;

        /// <summary>
        /// Narrower range used by IoSensitivityOld, 0 to 100 in steps of 1 with default 50, against
        /// 0 to 1000 in steps of 10 for IoSensitivity.
        /// </summary>
        const int IO_SENSITIVITY_OLD_MAX = 100;
        const int IO_SENSITIVITY_OLD_MINI = 0;
        const int IO_SENSITIVITY_OLD_STEP = 1;
        const int IO_SENSITIVITY_OLD_DEFAULT = 50;

        const int USB_VOLTAGE_MAXI = 3600;
        const int USB_VOLTAGE_MINI = 1000;
        const int USB_VOLTAGE_STEP = 100;
        const int USB_VOLTAGE_DEFAULT = 3300;

        const int CLOCK_SOURCE_DEFAULT = 2;
        /// <summary>
        /// Passed to ClockMode; it equals the value GetClockModesValues gives to "Asynchronous".
        /// </summary>
        const int DEFAULT_MODE = 2;

        /// <summary>
        /// These equal the values mapped to "Custom" in GetUsbModeValues and to "USB" in
        /// GetUsbActivateValues.
        /// </summary>
        const int USB_MODE_DEFAULT = 1;
        const int USB_ACTIVATE_DEFAULT = 0;

        /// <summary>
        /// Handed to every setting object built here and set only by the constructor.
        /// </summary>
        ICoupler m_coupler;

        /// <summary>
        /// Each cache field stays null until its getter first builds it, and nothing in this class
        /// resets it.
        /// </summary>
        DALDETIA.Config.PhysicalParameter.CIoh m_ioh;
        DALDETIA.Config.PhysicalParameter.CIol m_iol;
        DALDETIA.Config.PhysicalParameter.CSwpTreshold m_swpTreshold;

        private DALDETIA.Config.PhysicalParameter.CIsoSensitivityV1_5_1 m_IsoSensitivityV1_5_1;
        private DALDETIA.Config.PhysicalParameter.CIsoSensitivityV1_4_8 m_IsoSensitivityV1_4_8;
        private DALDETIA.Config.PhysicalParameter.CIsoSensitivity m_IsoSensitivityOld;
        private DALDETIA.Config.PhysicalParameter.CIoMode m_IoMode;

        private DALDETIA.Config.PhysicalParameter.CUsbIcSpyMode m_usbMode;
        private DALDETIA.Config.PhysicalParameter.CUsbIcSpyActivate m_usbActivate;
        private DALDETIA.Config.PhysicalParameter.CUsbInputVoltage m_usbInputVoltage;

        /// <summary>
        /// Pin sets given to the settings: C6 to Ioh, Iol and SwpTreshold, C7 to the three
        /// sensitivities, C3 to ClockMode, and C4 with C8 to the three USB settings.
        /// </summary>
        EConfigInterface[] m_C4C8 = new EConfigInterface[] { EConfigInterface.PinC4, EConfigInterface.PinC8 };
        EConfigInterface[] m_C6 = new EConfigInterface[] { EConfigInterface.PinC6 };
        EConfigInterface[] m_C7 = new EConfigInterface[] { EConfigInterface.PinC7 };
        EConfigInterface[] m_C1 = new EConfigInterface[] { EConfigInterface.PinC1 };
        EConfigInterface[] m_C3 = new EConfigInterface[] { EConfigInterface.PinC3 };

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="coupler">Coupler</param>
        internal CSC2PhysicalParams(ICoupler coupler)
        {
            m_coupler = coupler;
        }

        public DALDETIA.Config.PhysicalParameter.CIoh Ioh
        {
            get
            {
                if (m_ioh == null)
                {
                    m_ioh = new DALDETIA.Config.PhysicalParameter.CIoh(m_coupler, IOH_MAXI, IOH_MINI, IOH_STEP, IOH_DEFAULT, m_C6);
                }
                return m_ioh;
            }
        }

        public DALDETIA.Config.PhysicalParameter.CIol Iol
        {
            get
            {
                if (m_iol == null)
                {
                    m_iol = new DALDETIA.Config.PhysicalParameter.CIol(m_coupler, IOL_MAXI, IOL_MINI, IOL_STEP, IOL_DEFAULT, m_C6);
                }
                return m_iol;
            }
        }

        public DALDETIA.Config.PhysicalParameter.CSwpTreshold SwpTreshold
        {
            get
            {
                if (m_swpTreshold == null)
                {
                    m_swpTreshold = new DALDETIA.Config.PhysicalParameter.CSwpTreshold(m_coupler, SWP_CURRENT_MAXI, SWP_CURRENT_MINI, SWP_STEP, SWP_CURRENT_DEFAULT, m_C6);
                }
                return m_swpTreshold;
            }
        }

        public DALDETIA.Config.PhysicalParameter.CUsbIcSpyMode UsbIcSpyMode
        {
            // The USB settings are built on the first read while the board qualifies and cached
            // after that. When the board does not qualify, the last instance is returned, or null
            // if none was ever built.
            get
            {
                // if no daughter card data -> considered as new daughter card
                if (m_coupler.DaughterBoard == null || (m_coupler.DaughterBoard.Version.ModuleID >= 234) && (m_coupler.DaughterBoard.Version.DriverVersion.CompareTo("1.07") >= 0))
                {
                    // Because && binds tighter than ||, the test reads as a null board, or a
                    // module ID of at least 234 together with a driver version not below "1.07".
                    // The null check short-circuits, so Version is never read on a missing board,
                    // and ?? keeps any earlier instance.
                    m_usbMode = m_usbMode ?? new CUsbIcSpyMode(m_coupler, GetUsbModeValues(), USB_MODE_DEFAULT, m_C4C8);
                }
                return m_usbMode;
            }
        }

        public DALDETIA.Config.PhysicalParameter.CUsbIcSpyActivate UsbIcSpyActivate
        {
            get
            {
                // if no daughter card data -> considered as new daughter card
                if (m_coupler.DaughterBoard == null || (m_coupler.DaughterBoard.Version.ModuleID >= 234) && (m_coupler.DaughterBoard.Version.DriverVersion.CompareTo("1.07") >= 0))
                {
                    // Same board test as UsbIcSpyMode; the map from GetUsbActivateValues is only
                    // built when this instance is first created.
                    m_usbActivate = m_usbActivate ?? new CUsbIcSpyActivate(m_coupler, GetUsbActivateValues(), USB_ACTIVATE_DEFAULT, m_C4C8);
                }
                return m_usbActivate;
            }
        }
        /// <summary>
        /// Built on the first qualifying read and cached after that, like the other USB settings.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CUsbInputVoltage UsbInputVoltage
        {
            get
            {
                // if no daughter card data -> considered as new daughter card
                if (m_coupler.DaughterBoard == null || (m_coupler.DaughterBoard.Version.ModuleID >= 234) && (m_coupler.DaughterBoard.Version.DriverVersion.CompareTo("1.07") >= 0))
                {
                    // Range of 1000 to 3600 in steps of 100, default 3300, on pins C4 and C8.
                    m_usbInputVoltage = m_usbInputVoltage ?? new CUsbInputVoltage(m_coupler, USB_VOLTAGE_MAXI, USB_VOLTAGE_MINI, USB_VOLTAGE_STEP, USB_VOLTAGE_DEFAULT, m_C4C8);
                }
                return m_usbInputVoltage;
            }
        }

        public DALDETIA.Config.PhysicalParameter.CIsoSensitivityV1_5_1 IoSensitivityV1_5_1
        {
            get
            {
                // if no daughter card data -> considered as new daughter card
                if (m_coupler.DaughterBoard == null || m_coupler.DaughterBoard.Version.ModuleID >= 234)
                {
                    // Only the module ID is checked here, not the driver version. A null board or
                    // a module ID of 234 and above builds this setting, and those are exactly the
                    // cases in which IoSensitivity and IoSensitivityOld build nothing.
                    if (m_IsoSensitivityV1_5_1 == null)
                    {
                        // Help is set through an object initializer, so it is assigned after the
                        // constructor has run.
                        m_IsoSensitivityV1_5_1 = new CIsoSensitivityV1_5_1(m_coupler, GetIsoSensitivityModes(), IO_SENSITIVITY_1_5_1_DEFAULT, m_C7)
                        {
                            Help = CResources.IsoSensitivityV1_05R3Tip
                        };
                    }
                }
                return m_IsoSensitivityV1_5_1;
            }
        }

        public DALDETIA.Config.PhysicalParameter.CIsoSensitivityV1_4_8 IoSensitivity
        {
            get
            {
                // For a board whose module ID is below 234, the driver version decides: at least
                // "1.04R05" builds this 0 to 1000 range, and anything lower builds
                // IoSensitivityOld instead. With no board, neither is built and this returns null
                // unless an earlier read built it.
                if (m_coupler.DaughterBoard != null && (m_coupler.DaughterBoard.Version.ModuleID < 234) && (m_coupler.DaughterBoard.Version.DriverVersion.CompareTo("1.04R05") >= 0))
                {
                    if (m_IsoSensitivityV1_4_8 == null)
                    {
                        m_IsoSensitivityV1_4_8 = new CIsoSensitivityV1_4_8(m_coupler, IO_SENSITIVITY_MAX, IO_SENSITIVITY_MINI, IO_SENSITIVITY_STEP, IO_SENSITIVITY_DEFAULT, m_C7);
                    }
                }
                return m_IsoSensitivityV1_4_8;
            }
        }

        public DALDETIA.Config.PhysicalParameter.CIsoSensitivity IoSensitivityOld
        {
            get
            {
                // This is the exact complement of IoSensitivity's version test; once built, the
                // instance is returned even if a later read finds a board that no longer matches.
                if (m_coupler.DaughterBoard != null && (m_coupler.DaughterBoard.Version.ModuleID < 234) && (m_coupler.DaughterBoard.Version.DriverVersion.CompareTo("1.04R05") < 0))
                {
                    if (m_IsoSensitivityOld == null)
                    {
                        m_IsoSensitivityOld = new CIsoSensitivity(m_coupler, IO_SENSITIVITY_OLD_MAX, IO_SENSITIVITY_OLD_MINI, IO_SENSITIVITY_OLD_STEP, IO_SENSITIVITY_OLD_DEFAULT, m_C7);
                    }
                }
                return m_IsoSensitivityOld;
            }
        }

        public DALDETIA.Config.PhysicalParameter.CIoMode ClockMode
        {
            get
            {
                if (m_IoMode == null)
                {
                    // Clock mode is built on pin C3 with no board check, so it is always
                    // available.
                    m_IoMode = new DALDETIA.Config.PhysicalParameter.CIoMode(m_coupler, GetClockModesValues(), DEFAULT_MODE, m_C3);
                }
                return m_IoMode;
            }
        }

        #region Methods

        /// <summary>
        /// Builds a new two-entry name-to-value map on every call, holding the values 0 and 1.
        /// </summary>
        CExtendedDictionary<string, int> GetClockSourceValues()
        {
            CExtendedDictionary<string, int> m_RtnClockSource = new CExtendedDictionary<string, int>();

            m_RtnClockSource.Add("MP300", 0);
            m_RtnClockSource.Add("STAR", 1);

            return m_RtnClockSource;
        }

        CExtendedDictionary<string, int> GetClockModesValues()
        {
            CExtendedDictionary<string, int> m_RtnClockMode = new CExtendedDictionary<string, int>();

            // Entries go in with Asynchronous first at 2 and then Synchronous at 1, so insertion
            // order differs from value order.
            m_RtnClockMode.Add("Asynchronous", 2);
            m_RtnClockMode.Add("Synchronous", 1);

            return m_RtnClockMode;
        }

       /// <summary>
       /// Builds the two sensitivity choices, Standard Mode at 0 and Alternative Mode at 1, for
       /// IoSensitivityV1_5_1.
       /// </summary>
       private CExtendedDictionary<string, int> GetIsoSensitivityModes()
       {
           CExtendedDictionary<string, int> m_RtnClockMode = new CExtendedDictionary<string, int>();
           m_RtnClockMode.Add("Standard Mode", 0);
           m_RtnClockMode.Add("Alternative Mode", 1);
           return m_RtnClockMode;
       }

        /// <summary>
        /// Called once, when UsbIcSpyMode first builds its setting.
        /// </summary>
        CExtendedDictionary<string, int> GetUsbModeValues()
        {
            CExtendedDictionary<string, int> m_Return = new CExtendedDictionary<string, int>();

            m_Return.Add("Default", 0);
            m_Return.Add("Custom", 1);

            return m_Return;
        }

        /// <summary>
        /// Called once, when UsbIcSpyActivate first builds its setting.
        /// </summary>
        CExtendedDictionary<string, int> GetUsbActivateValues()
        {
            CExtendedDictionary<string, int> m_Return = new CExtendedDictionary<string, int>();

            m_Return.Add("USB", 0);
            m_Return.Add("USB-IC", 1);

            return m_Return;
        }

        #endregion
    }
}
