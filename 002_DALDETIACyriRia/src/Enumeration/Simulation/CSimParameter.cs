using System;
using System.Linq;

namespace DALDETIA.CyriRia.Enumeration.Simulation
{
    /// <summary>
    /// This class describes the Simulation Parameter to set. 
    /// </summary>
    public class CSimParameter : CEnumDescription
    {
        #region list of SimParameterGetList
        /// <summary>
        /// Used to select the event that API MPS_WaitSimEvent will return.
        /// </summary>
        public static CSimParameter SIM_SET_EVENTS_MASK = new CSimParameter("SIM_SET_EVENTS_MASK",
            "Used to select the event that API MPS_WaitSimEvent will return.", 5, 4, null);


        /// <summary>
        /// Used to enable the automatic sending of WTX requests after receiving terminal commands in
        /// order to avoid timeouts due to a high response time from the simulator (e.g during a 
        /// simulator debugging session).
        /// </summary>
        public static CSimParameter SIM_SET_AUTO_WTX = new CSimParameter("SIM_SET_AUTO_WTX",
            "Used to enable the automatic sending of WTX requests after receiving terminal commands in order to avoid timeouts due to a high response time from the simulator (e.g during a simulator debugging session).",
            20, 4, null);

        /// <summary>
        /// Used to mute some events.
        /// </summary>
        public static CSimParameter SIM_SET_MUTE_INITRULE_ON = new CSimParameter("SIM_SET_MUTE_INITRULE_ON",
            "Used to mute some events.", 21, 4, null);

        /// <summary>
        /// Used to unmute some events.
        /// </summary>
        public static CSimParameter SIM_SET_MUTE_INITRULE_OFF = new CSimParameter("SIM_SET_MUTE_INITRULE_OFF",
            "Used to unmute some events.", 22, 4, null);

        /// <summary>
        /// Used to set the CRC manually.
        /// </summary>
        public static CSimParameter SIM_SET_ATS_CRC_FORCED = new CSimParameter("SIM_SET_ATS_CRC_FORCED",
            "Used to set the CRC manually.", 23, 4, null);

        /// <summary>
        /// Used to set the CRC automatically.
        /// </summary>
        public static CSimParameter SIM_SET_ATS_CRC_AUTO = new CSimParameter("SIM_SET_ATS_CRC_AUTO",
            "Used to set the CRC automatically.", 24, 4, null);

        /// <summary>
        /// Used to set the WTX Value.
        /// </summary>
        public static CSimParameter SIM_SET_AUTO_WTX_VALUE = new CSimParameter("SIM_SET_AUTO_WTX_VALUE",
            "Used to set the WTX Value.", 25, 4, null);

        /// <summary>
        /// Used to set the strict RFU checking mode.
        /// </summary>
        public static CSimParameter SIM_SET_STRICT_RFU_CHECKING = new CSimParameter("SIM_SET_STRICT_RFU_CHECKING",
            "Used to set the strict RFU checking mode.", 26, 4, null);

        /// <summary>
        /// Used to switch special mode 1 for PCD test suites.
        /// </summary>
        public static CSimParameter SIM_SET_SPECIAL_MODE_1 = new CSimParameter("SIM_SET_SPECIAL_MODE_1",
            "Used to switch special mode 1 for PCD test suites.", 101, 4, null);

        /// <summary>
        /// Used to switch special mode 2 for PCD test suites.
        /// </summary>
        public static CSimParameter SIM_SET_SPECIAL_MODE_2 = new CSimParameter("SIM_SET_SPECIAL_MODE_2",
            "Used to switch special mode 2 for PCD test suites.", 102, 4, null);

        /// <summary>
        /// Used to switch special mode 3 for PCD test suites.
        /// </summary>
        public static CSimParameter SIM_SET_SPECIAL_MODE_3 = new CSimParameter("SIM_SET_SPECIAL_MODE_3",
            "Used to switch special mode 3 for PCD test suites.", 103, 4, null);

        /// <summary>
        /// Used to set the ATR_RES CRC manually.
        /// </summary>
        public static CSimParameter SIM_SET_ATR_RES_CRC_FORCED = new CSimParameter("SIM_SET_ATR_RES_CRC_FORCED",
            "Used to set the ATR_RES CRC manually.", 27, 4, null);

        /// <summary>
        /// Used to set the ATR_RES CRC automatically.
        /// </summary>
        public static CSimParameter SIM_SET_ATR_RES_CRC_AUTO = new CSimParameter("SIM_SET_ATR_RES_CRC_AUTO",
            "Used to set the ATR_RES CRC automatically.", 28, 4, null);

        /// <summary>
        /// Used to change to IFSC value
        /// </summary>
        public static CSimParameter SIM_IFSC = new CSimParameter("SIM_IFSC", "Used to change to IFSC value", 1, 4, null);

        /// <summary>
        /// Used to change to IFSD value
        /// </summary>
        public static CSimParameter SIM_IFSD = new CSimParameter("SIM_IFSD", "Used to change to IFSD value", 2, 4, null);

        /// <summary>
        /// This allows to change all the parameters that can be extracted from an ATR, in order either to 
        /// provoke perturbations, or to adapt to an out-of-standard command
        /// </summary>
        public static CSimParameter SIM_ATR = new CSimParameter("SIM_ATR",
            "This allows to change all the parameters that can be extracted from an ATR, in order either to provoke perturbations, or to adapt to an out-of-standard command",
            3, 4, null);

        /// <summary>
        /// This allows to force ETU value (in number of clocks count) used when sending the ATR, instead of the default value 372
        /// </summary>
        public static CSimParameter SIM_SET_ATR_ETU = new CSimParameter("SIM_SET_ATR_ETU", "This allows to force ETU value (in number of clocks count) used when sending the ATR, instead of the default value 372", 4, 4, null);

        /// <summary>
        /// Used to program the delay (in clock count) between the rising edge of the signal Reset and the first start bit of 
        /// the ATR sent by the simulator
        /// </summary>
        public static CSimParameter SIM_ATR_CLOCK_DELAY = new CSimParameter("SIM_ATR_CLOCK_DELAY", "Used to program the delay (in clock count) between the rising edge of the signal Reset and the first start bit of the ATR sent by the simulator", 6, 4, null);

        /// <summary>
        /// Some smart cards force the I/O line to a low level to warn the terminal that they are busy.
        /// To take into account  this feature in spy mode, use this define to program the spy mode to work with these cards
        /// </summary>
        public static CSimParameter SIM_SPY_FLOW_CONTROL = new CSimParameter("SIM_SPY_FLOW_CONTROL", "Some smart cards force the I/O line to a low level to warn the terminal that they are busy. To take into account  this feature in spy mode, use this define to program the spy mode to work with these cards", 7, 4, null);

        /// <summary>
        /// Used to program the delay (in clock count) between the start bit of the last character sent by the terminal 
        /// and the first start bit of the response sent by the simulator
        /// </summary>
        public static CSimParameter SIM_SET_RESPONSE_CLOCK_DELAY = new CSimParameter("SIM_SET_RESPONSE_CLOCK_DELAY", "Used to program the delay (in clock count) between the start bit of the last character sent by the terminal and the first start bit of the response sent by the simulator", 8, 4, null);

        /// <summary>
        /// Used to program the delay (in clock count) between the rising edge of the signal Reset and the first start bit of 
        /// the warm ATR sent by the simulator 
        /// </summary>
        public static CSimParameter SIM_WARMATR_CLOCK_DELAY = new CSimParameter("SIM_WARMATR_CLOCK_DELAY", "Used to program the delay (in clock count) between the rising edge of the signal Reset and the first start bit of the warm ATR sent by the simulator", 10, 4, null);

        /// <summary>
        /// Used to force the simulator to check PPS request compliance with ISO reference. A SIM_EVT_ERROR event is raised instead of a SIM_EVT_PPS_REQUEST 
        /// when the PPS is invalid and this simulation parameter enabled
        /// </summary>
        public static CSimParameter SIM_FORCE_PPS_CHECKING = new CSimParameter("SIM_FORCE_PPS_CHECKING", "Used to force the simulator to check PPS request compliance with ISO reference. A SIM_EVT_ERROR event is raised instead of a SIM_EVT_PPS_REQUEST when the PPS is invalid and this simulation parameter enabled", 11, 4, null);

        #endregion

        /// <summary>
        /// Array order is display order, not code order: codes run 5, 20 to 26, 101 to 103, 27, 28,
        /// then 1 to 4, 6 to 8, 10, 11. Code 9 has no entry. Every entry is built with size 4 and a
        /// null value. The array must follow the static fields, since static initializers run in
        /// textual order and placed earlier it would hold nulls.
        /// </summary>
        public static CSimParameter[] ParamList = {
                                                      SIM_SET_EVENTS_MASK,
                                                      SIM_SET_AUTO_WTX,
                                                      SIM_SET_MUTE_INITRULE_ON,
                                                      SIM_SET_MUTE_INITRULE_OFF,
                                                      SIM_SET_ATS_CRC_FORCED,
                                                      SIM_SET_ATS_CRC_AUTO,
                                                      SIM_SET_AUTO_WTX_VALUE,
                                                      SIM_SET_STRICT_RFU_CHECKING,
                                                      SIM_SET_SPECIAL_MODE_1,
                                                      SIM_SET_SPECIAL_MODE_2,
                                                      SIM_SET_SPECIAL_MODE_3,
                                                      SIM_SET_ATR_RES_CRC_FORCED,
                                                      SIM_SET_ATR_RES_CRC_AUTO,
                                                      SIM_IFSC,
                                                      SIM_IFSD,
                                                      SIM_ATR,
                                                      SIM_SET_ATR_ETU,
                                                      SIM_ATR_CLOCK_DELAY,
                                                      SIM_SPY_FLOW_CONTROL,
                                                      SIM_SET_RESPONSE_CLOCK_DELAY,
                                                      SIM_WARMATR_CLOCK_DELAY,
                                                      SIM_FORCE_PPS_CHECKING
                                                  };

        /// <summary>
        /// Extract from list class CSimParameter the item that have corresponding value.
        /// </summary>
        /// <param name="paramType">the value of current CSimParameter</param>
        /// <returns>null if paramType is not found in list</returns>
        public static CSimParameter GetFromType(long paramType)
        {
            // Returns the first entry whose code equals paramType, or null when none does. The
            // returned entry is a shared static instance, so setting ParamValue or ParamSize on it
            // changes it for every other holder of that entry.
            return ParamList.FirstOrDefault(parameter => parameter.Value == paramType);
        }

        /// <summary>
        /// Value of parameter.
        /// </summary>
        public object ParamValue { get; set; }

        /// <summary>
        /// Size of parameter.
        /// </summary>
        public int ParamSize { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="label">Label</param>
        /// <param name="description">Description</param>
        /// <param name="value">Type of parameter</param>
        /// <param name="paramSize">Size of parameter</param>
        /// <param name="paramValue">Value of parameter</param>
        public CSimParameter(String label, String description, uint value, int paramSize, object paramValue)
            : base(label, description, value)
        {
            // Both properties stay writable after construction, including on the shared static
            // entries.
            this.ParamValue = paramValue;
            this.ParamSize = paramSize;
        }
    }
}

namespace DALDETIA.CyriRia.Enumeration
{
    /// <summary>
    /// Obsolete with error set to true, so any reference to this type in the outer namespace fails
    /// to compile. It adds nothing to the Simulation class it derives from.
    /// </summary>
    [CLSCompliant(false)]
    [Obsolete("Obsolete. Use class DALDETIA.CyriRia.Enumeration.CSimParameter", true)]
    public class CSimParameter : DALDETIA.CyriRia.Enumeration.Simulation.CSimParameter
    {
        /// <summary>
        /// Passes every argument unchanged to the Simulation base constructor.
        /// </summary>
        public CSimParameter(String label, String description, uint value, int paramSize, object paramValue)
            : base(label, description, value, paramSize, paramValue)
        {
        }
    }
}
