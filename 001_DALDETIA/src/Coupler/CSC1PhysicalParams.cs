/*
 * Supplies the contact-side measurement and spy parameters of a coupler, on pins C6, C7, C3 and
 * C4/C8, as parameter objects. Each object receives the same ICoupler, either a numeric range
 * (maximum, minimum, step, default) or a name-to-value dictionary with a default, and the pins it
 * applies to. Ioh, Iol, SwpTreshold and ClockMode are created on first read and reused afterwards.
 * The three USB properties and the three ISO sensitivity properties first test the daughter
 * board's ModuleID and DriverVersion. The USB ones rebuild their object on every read that passes
 * the test, and all six return the previously stored object, possibly null, when the test fails.
 * For any one board state, exactly one of the three sensitivity getters passes its test.
 */
using System;
using DALDETIA.Tools;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// Class which stores the physical parameters for the C1 communication channel.
    /// </summary>
    internal class CSC1PhysicalParams : CContactPhysicalParams
    {
        #region members

        #region constants

        /// <summary>
        /// Ioh range: with the 1000-unit step (100000 / 100), the span from 0 to 1,200,000 holds
        /// 1200 steps, and the default 600,000 sits exactly at the midpoint.
        /// </summary>
        private const Int32 IOH_MINI = 0;
        private const Int32 IOH_DEFAULT = 600000;
        private const Int32 IOH_MAXI = 1200000;
        private const Int32 IOH_STEP = 100000 / 100; // Atomic step in nA
        /// <summary>
        /// Iol uses the same 1000-unit step over 0 to 330,000, i.e. 330 steps, with the default at
        /// the minimum 0.
        /// </summary>
        private const Int32 IOL_MINI = 0;
        private const Int32 IOL_DEFAULT = 0;
        private const Int32 IOL_STEP = 100000 / 100; // Atomic step in nA
        private const Int32 IOL_MAXI = 330000;
        private const Int32 SWP_CURRENT_MAXI = 1100000;
        private const Int32 SWP_CURRENT_MINI = 1;
        private const Int32 SWP_STEP = 10;
        private const Int32 SWP_CURRENT_DEFAULT = 300000;
        /// <summary>
        /// IO_SENSITIVITY_1_5_1_DEFAULT is 1, the value GetIsoSensitivityModes assigns to
        /// "Alternative Mode". The newer numeric scale (0 to 1000, step 10, default 500) and the
        /// older one (0 to 100, step 1, default 50) both have 100 steps with the default at the
        /// midpoint. The newer scale is the older one multiplied by ten.
        /// </summary>
        private const Int32 IO_SENSITIVITY_1_5_1_DEFAULT = 1;
        private const Int32 IO_SENSITIVITY_MAX = 1000;
        private const Int32 IO_SENSITIVITY_MINI = 0;
        private const Int32 IO_SENSITIVITY_STEP = 10;
        private const Int32 IO_SENSITIVITY_DEFAULT = 500;
        private const Int32 IO_SENSITIVITY_OLD_MAX = 100;
        private const Int32 IO_SENSITIVITY_OLD_MINI = 0;
        private const Int32 IO_SENSITIVITY_OLD_STEP = 1;
        private const Int32 IO_SENSITIVITY_OLD_DEFAULT = 50;
        /// <summary>
        /// USB input voltage runs from 1000 to 3600 in steps of 100, i.e. 26 steps, defaulting to
        /// 3300.
        /// </summary>
        private const Int32 USB_VOLTAGE_MAXI = 3600;
        private const Int32 USB_VOLTAGE_MINI = 1000;
        private const Int32 USB_VOLTAGE_STEP = 100;
        private const Int32 USB_VOLTAGE_DEFAULT = 3300;
        private const Int32 CLOCK_SOURCE_DEFAULT = 2;
        /// <summary>
        /// DEFAULT_MODE equals ASYNCHRON, so ClockMode starts on the "Asynchronous" entry of
        /// GetClockModesValues.
        /// </summary>
        private const Int32 DEFAULT_MODE = 2;
        /// <summary>
        /// USB_MODE_DEFAULT (1) is the value GetUsbModeValues maps from "Custom".
        /// USB_ACTIVATE_DEFAULT (0) is the value GetUsbActivateValues maps from "USB".
        /// </summary>
        private const Int32 USB_MODE_DEFAULT = 1;
        private const Int32 USB_ACTIVATE_DEFAULT = 0;
        /// <summary>
        /// ModuleID threshold that splits daughter boards. At or above it, the V1_5_1 sensitivity
        /// applies, and so do the USB parameters when the driver is recent enough. Below it, one of
        /// the two older sensitivity parameters applies.
        /// </summary>
        private const Int32 MODULE_ID_PCD_SAM = 234;
        private const string DRIVER_VERSION_USB_IC = "1.07";
        /// <summary>
        /// Driver versions are compared with DriverVersion.CompareTo against these literals; a
        /// result of zero or more counts as that version or later.
        /// </summary>
        private const string DRIVER_VERSION_ISO_SPY_SENSITIVITY = "1.04R05";
        private const Int32 DAUGHTER_TYPE_MP300 = 0;
        private const Int32 DAUGHTER_TYPE_STAR = 1;
        private const Int32 ASYNCHRON = 2;
        private const Int32 SYNCHRON = 1;
        private const Int32 ISO_SENSITIVITY_MODES_STD_VAL = 0;
        private const Int32 ISO_SENSITIVITY_MODES_ALT_VAL = 1;
        private const Int32 USB_MODE_DEFAULT_VAL = 0;
        private const Int32 USB_MODE_CUSTOM_VAL = 1;
        private const Int32 USB_ACTIVATE_USB_VAL = 0;
        private const Int32 USB_ACTIVATE_IC_VAL = 1;
        #endregion constants

        /// <summary>
        /// The underlying coupler.
        /// </summary>
        private ICoupler m_coupler;

        /// <summary>
        /// Parameter objects stay null until their getter first builds them; the three USB fields
        /// are overwritten on each qualifying read.
        /// </summary>
        private DALDETIA.Config.PhysicalParameter.CIoh m_ioh;
        private DALDETIA.Config.PhysicalParameter.CIol m_iol;
        private DALDETIA.Config.PhysicalParameter.CSwpTreshold m_swpTreshold;
        private DALDETIA.Config.PhysicalParameter.CIsoSensitivityV1_5_1 m_IsoSensitivityV1_5_1;
        private DALDETIA.Config.PhysicalParameter.CIsoSensitivityV1_4_8 m_IsoSensitivityV1_4_8;
        private DALDETIA.Config.PhysicalParameter.CIsoSensitivity m_IsoSensitivityOld;
        private DALDETIA.Config.PhysicalParameter.CIoMode m_IoMode;
        private DALDETIA.Config.PhysicalParameter.CUsbIcSpyMode m_usbMode;
        private DALDETIA.Config.PhysicalParameter.CUsbIcSpyActivate m_usbActivate;
        private DALDETIA.Config.PhysicalParameter.CUsbInputVoltage m_usbInputVoltage;

        /// <summary>
        /// Pin sets passed to the parameter objects: the USB parameters act on C4 and C8 together,
        /// Ioh, Iol and the SWP threshold on C6, the sensitivity parameters on C7, and the clock
        /// mode on C3.
        /// </summary>
        private DALDETIA.Config.EConfigInterface[] m_C4C8 = { DALDETIA.Config.EConfigInterface.PinC4, DALDETIA.Config.EConfigInterface.PinC8 };
        private DALDETIA.Config.EConfigInterface[] m_C6 = { DALDETIA.Config.EConfigInterface.PinC6 };
        private DALDETIA.Config.EConfigInterface[] m_C7 = { DALDETIA.Config.EConfigInterface.PinC7 };
        private DALDETIA.Config.EConfigInterface[] m_C1 = { DALDETIA.Config.EConfigInterface.PinC1 };
        private DALDETIA.Config.EConfigInterface[] m_C3 = { DALDETIA.Config.EConfigInterface.PinC3 };
        
        #endregion members

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="coupler">A coupler.</param>
        internal CSC1PhysicalParams(ICoupler coupler)
        {
            m_coupler = coupler;
        }

        #region properties

        /// <summary>
        /// Current Output High
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CIoh Ioh
        {
            get
            {
                // The first read builds the object and later reads return the same instance, so
                // any state it holds persists for the lifetime of this instance.
                if (m_ioh == null)
                {
                    m_ioh = new DALDETIA.Config.PhysicalParameter.CIoh(m_coupler, IOH_MAXI, IOH_MINI, IOH_STEP, IOH_DEFAULT, m_C6);
                }
                return m_ioh;
            }
        }

        /// <summary>
        /// Current Output Low
        /// </summary>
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

        /// <summary>
        /// SWP Current treshold, used to evaluate bit value.
        /// </summary>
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

        /// <summary>
        /// Return the ISO-SPY USB IC Mode. USB
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CUsbIcSpyMode UsbIcSpyMode
        {
            get
            {
                // The || short-circuits, so a missing daughter board skips the version checks and
                // qualifies by itself. Otherwise, ModuleID must be at least 234 and the driver
                // version must not be before "1.07". There is no null test on m_usbMode, so each
                // qualifying read replaces it with a new object and a new values dictionary. A
                // non-qualifying read returns whatever was stored last, or null if nothing ever
                // was.
                if ((m_coupler.DaughterBoard == null) || ((m_coupler.DaughterBoard.Version.ModuleID >= MODULE_ID_PCD_SAM) && (m_coupler.DaughterBoard.Version.DriverVersion.CompareTo(DRIVER_VERSION_USB_IC) >= 0)))
                {
                    m_usbMode = new DALDETIA.Config.PhysicalParameter.CUsbIcSpyMode(m_coupler, GetUsbModeValues(), USB_MODE_DEFAULT, m_C4C8);
                }
                return m_usbMode;
            }
        }

        /// <summary>
        /// Return the ISO-SPY USB IC Activate. USB
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CUsbIcSpyActivate UsbIcSpyActivate
        {
            get
            {
                // Uses the same test and the same rebuild-on-every-qualifying-read behaviour as
                // UsbIcSpyMode; the default 0 selects "USB".
                if ((m_coupler.DaughterBoard == null) || ((m_coupler.DaughterBoard.Version.ModuleID >= MODULE_ID_PCD_SAM) && (m_coupler.DaughterBoard.Version.DriverVersion.CompareTo(DRIVER_VERSION_USB_IC) >= 0)))
                {
                    m_usbActivate = new DALDETIA.Config.PhysicalParameter.CUsbIcSpyActivate(m_coupler, GetUsbActivateValues(), USB_ACTIVATE_DEFAULT, m_C4C8);
                }
                return m_usbActivate;
            }
        }

        /// <summary>
        /// Return the ISO-SPY USB input Voltage. USB
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CUsbInputVoltage UsbInputVoltage
        {
            get
            {
                if ((m_coupler.DaughterBoard == null) || ((m_coupler.DaughterBoard.Version.ModuleID >= MODULE_ID_PCD_SAM) && (m_coupler.DaughterBoard.Version.DriverVersion.CompareTo(DRIVER_VERSION_USB_IC) >= 0)))
                {
                    m_usbInputVoltage = new DALDETIA.Config.PhysicalParameter.CUsbInputVoltage(m_coupler, USB_VOLTAGE_MAXI, USB_VOLTAGE_MINI, USB_VOLTAGE_STEP, USB_VOLTAGE_DEFAULT, m_C4C8);
                }
                return m_usbInputVoltage;
            }
        }

        /// <summary>
        /// ISO (i.e. ISO spy) sensitivity threshold automatic mode to determine value of bits on C7.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CIsoSensitivityV1_5_1 IoSensitivityV1_5_1 
        {   
            get
            {
				// Passes when there is no daughter board or its ModuleID is at least 234, with no
				// driver version check. The object is cached inside that test but returned outside
				// it, so once created it keeps being returned even if a later board state would
				// fail the test.
				if ((m_coupler.DaughterBoard == null) || (m_coupler.DaughterBoard.Version.ModuleID >= MODULE_ID_PCD_SAM))
				{
                    if (m_IsoSensitivityV1_5_1 == null)
                    {
                        m_IsoSensitivityV1_5_1 = new DALDETIA.Config.PhysicalParameter.CIsoSensitivityV1_5_1(m_coupler, GetIsoSensitivityModes(), IO_SENSITIVITY_1_5_1_DEFAULT, m_C7);
                    }
                }
                return m_IsoSensitivityV1_5_1;
            }
        }

        /// <summary>
        /// ISO (i.e. ISO spy) sensitivity threshold automatic mode to determine value of bits on C7.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CIsoSensitivityV1_4_8 IoSensitivity
        {
            get
            {
                // Passes only for a present board with ModuleID below 234 and a driver version at
                // or after "1.04R05". The && chain tests DaughterBoard for null before
                // dereferencing it, and the trailing null test on the field makes creation happen
                // only once.
                if ((m_coupler.DaughterBoard != null) && (m_coupler.DaughterBoard.Version.ModuleID < MODULE_ID_PCD_SAM) && (m_coupler.DaughterBoard.Version.DriverVersion.CompareTo(DRIVER_VERSION_ISO_SPY_SENSITIVITY) >= 0) && m_IsoSensitivityV1_4_8 == null)
                {
                    m_IsoSensitivityV1_4_8 = new DALDETIA.Config.PhysicalParameter.CIsoSensitivityV1_4_8(m_coupler, IO_SENSITIVITY_MAX, IO_SENSITIVITY_MINI, IO_SENSITIVITY_STEP, IO_SENSITIVITY_DEFAULT, m_C7);
                }
                return m_IsoSensitivityV1_4_8;
            }
        }

        /// <summary>
        /// ISO (i.e. ISO spy) sensitivity threshold to determine value of bits on C7.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CIsoSensitivity IoSensitivityOld
        {
            get
            {
                // Complement of IoSensitivity on the version test: same board and ModuleID
                // conditions, but a driver version before "1.04R05", and it uses the older 0 to
                // 100 scale.
                if ((m_coupler.DaughterBoard != null) && (m_coupler.DaughterBoard.Version.ModuleID < MODULE_ID_PCD_SAM) && (m_coupler.DaughterBoard.Version.DriverVersion.CompareTo(DRIVER_VERSION_ISO_SPY_SENSITIVITY) < 0) && m_IsoSensitivityOld == null)
                {
                    m_IsoSensitivityOld = new DALDETIA.Config.PhysicalParameter.CIsoSensitivity(m_coupler, IO_SENSITIVITY_OLD_MAX, IO_SENSITIVITY_OLD_MINI, IO_SENSITIVITY_OLD_STEP, IO_SENSITIVITY_OLD_DEFAULT, m_C7);
                }
                return m_IsoSensitivityOld;
            }
        }
        
        /// <summary>
        /// Clock Mode.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CIoMode ClockMode
        {
            get
            {
                if (m_IoMode == null)
                {
                    m_IoMode = new DALDETIA.Config.PhysicalParameter.CIoMode(m_coupler, GetClockModesValues(), DEFAULT_MODE, m_C3);
                }
                return m_IoMode;
            }
        }
        #endregion properties

        #region Private methods

        /// <summary>
        /// Return the clock source values dictionary.
        /// </summary>
        private CExtendedDictionary<string, int> GetClockSourceValues()
        {
            // Each Get* helper builds a new dictionary on every call, so no two parameter objects
            // share one dictionary instance.
            CExtendedDictionary<string, int> values = new CExtendedDictionary<string, int>();

            values.Add("MP300", DAUGHTER_TYPE_MP300);
            values.Add("STAR", DAUGHTER_TYPE_STAR);
            
            return values;
        }

        /// <summary>
        /// Clock modes values dictionary.
        /// </summary>
        private CExtendedDictionary<string, int> GetClockModesValues()
        {
            CExtendedDictionary<string, int> values = new CExtendedDictionary<string, int>();

            values.Add("Asynchronous", ASYNCHRON);
            values.Add("Synchronous", SYNCHRON);

            return values;
        }

        /// <summary>
        /// Return the ISO spy sensitivity modes dictionary.
        /// </summary>
        private CExtendedDictionary<string, int> GetIsoSensitivityModes()
        {
            CExtendedDictionary<string, int> values = new CExtendedDictionary<string, int>();

            values.Add("Standard Mode", ISO_SENSITIVITY_MODES_STD_VAL);
            values.Add("Alternative Mode", ISO_SENSITIVITY_MODES_ALT_VAL);

            return values;
        }

        /// <summary>
        /// USB IC Mode values dictionary.
        /// </summary>
        private CExtendedDictionary<string, int> GetUsbModeValues()
        {
            CExtendedDictionary<string, int> values = new CExtendedDictionary<string, int>();

            values.Add("Default", USB_MODE_DEFAULT_VAL);
            values.Add("Custom", USB_MODE_CUSTOM_VAL);

            return values;
        }

        /// <summary>
        /// USB IC Activate values dictionary.
        /// </summary>
        private CExtendedDictionary<string, int> GetUsbActivateValues()
        {
            CExtendedDictionary<string, int> values = new CExtendedDictionary<string, int>();

            values.Add("USB", USB_ACTIVATE_USB_VAL);
            values.Add("USB-IC", USB_ACTIVATE_IC_VAL);

            return values;
        }

        #endregion Private methods
    }
}
