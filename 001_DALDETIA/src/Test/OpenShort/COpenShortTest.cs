/*
 * Runs a contact open/short test through CComTest and turns the raw reply into one result per
 * contact. The three public entry points differ in what they send (per-pin VDH/VDL thresholds with
 * capacitor and current values, capacitor and current values only, or just the selected pins), but
 * each first sums the tested pins' EPins values into one target number. SetResult then reads fixed
 * offsets of the reply strings, two characters of status and four of measurement per contact, and
 * GetState maps each status code. The list passed in must hold at least eight entries, because
 * results are read by position 0 to 7.
 */
using System.Collections.Generic;
using MPModel.Conversions;
using DALDETIA.CyriRia;
using DALDETIA.SmartCard;
using MPCom = DALDETIA.CyriRia;


namespace DALDETIA.Test.OpenShort
{
    public class COpenShortTest : IOpenShortTest
    {
        DALDETIA.CyriRia.CComTest m_comTest;
        /// <summary>
        /// Two-character status codes read from the reply for each contact; GetState compares
        /// against them exactly, so case and length must match.
        /// </summary>
        private const string OPEN = "DE";
        private const string SHORT = "DD";
        private const string OK = "00";
        /// <summary>
        /// False unless the two-argument constructor is used; it is read only through IsFixed.
        /// </summary>
        private bool m_fixed;

        public COpenShortTest(MPCom.CComTest comTest)
        	
        {
        	m_comTest = comTest;
        }
        public COpenShortTest(MPCom.CComTest comTest, bool isFixed)
        	
        {
        	m_comTest = comTest;
        	m_fixed = isFixed;
        }
        

        public bool IsFixed 
        { 
            get { return m_fixed; }
        }

        /// <summary>
        /// Threshold arrays are sized to the whole list but filled only for tested pins, packed
        /// from index 0 in list order; for example, with entries 0 and 2 tested in an eight-entry
        /// list, v_vdh holds entry 0's VDH, then entry 2's, then six zeros.
        /// </summary>
        public List<COpenShortPinResult> DoOpenShortTest(List<COpenShortPinConfig> listPin, int VccCapacitor, int VppCapacitor, int IForced)
        {
            int[] v_vdh = null;
            int[] v_vdl = null;
            int v_targetPin = 0;
            List<COpenShortPinResult> lr_result = new List<COpenShortPinResult>();

            int nb_pin = 0;
            v_vdh = new int[listPin.Count];
            v_vdl = new int[listPin.Count];

            foreach (COpenShortPinConfig pin in listPin)
            {
                if (pin.IsTested)
                {
                    // Values are summed rather than collected, so a pin listed twice is counted
                    // twice in the target value.
                    v_targetPin += (int)pin.Pin;
                    v_vdh.SetValue(pin.VDH, nb_pin);
                    v_vdl.SetValue(pin.VDL, nb_pin);
                    nb_pin++;
                }
            }

            string[] returnString = m_comTest.DoOpenShortTest(v_targetPin, v_vdh, v_vdl, VccCapacitor, VppCapacitor, IForced);



            // Element 1 of the reply is taken as the status string and element 0 as the
            // measurement string; the reply must have at least two elements.
            lr_result = SetResult(listPin, returnString[1], returnString[0]);
            return lr_result;
        }

        public List<COpenShortPinResult> DoOpenShortTestWithDefaultValue(List<COpenShortPinConfig> listPin, int VccCapacitor, int VppCapacitor, int IForced)
        {
            int v_targetPin = 0;
            List<COpenShortPinResult> lr_result = new List<COpenShortPinResult>();

            
            foreach (COpenShortPinConfig pin in listPin)
            {
                if (pin.IsTested)
                {
                    v_targetPin += (int)pin.Pin;
                }
            }

            // Uses the CComTest overload without thresholds; the reply is split between status and
            // measurement exactly as in DoOpenShortTest.
            string[] returnString = m_comTest.DoOpenShortTest(v_targetPin, VccCapacitor, VppCapacitor, IForced);



            lr_result = SetResult(listPin, returnString[1], returnString[0]);
            return lr_result;
        }

        /// <summary>
        /// Only the summed pin value is passed to CComTest here, and element 0 of the reply is used
        /// as the status string, not element 1.
        /// </summary>
        public List<COpenShortPinResult> DoOpenShortTestFixedCurrentAndThresholds(List<COpenShortPinConfig> listPin)
        {
            int[] v_vdh = null;
            int[] v_vdl = null;
            int v_targetPin = 0;
            List<COpenShortPinResult> lr_result = new List<COpenShortPinResult>();

            int nb_pin = 0;
            v_vdh = new int[listPin.Count];
            v_vdl = new int[listPin.Count];

            foreach (COpenShortPinConfig pin in listPin)
            {
                if (pin.IsTested)
                {
                    v_targetPin += (int)pin.Pin;
                    v_vdh.SetValue(pin.VDH, nb_pin);
                    v_vdl.SetValue(pin.VDL, nb_pin);
                    nb_pin++;
                }
            }

            string[] returnString = m_comTest.DoOpenShortTest(v_targetPin);

            // Thirty-two zeros give each of the eight contacts a measure of
            // CHexTools.HexToInt("0000"), since only element 0 of the reply is read.
            string meas = "00000000000000000000000000000000";
            lr_result = SetResult(listPin, returnString[0], meas);
            return lr_result;
        }

        /// <summary>
        /// Only "00", "DE" and "DD" are recognised; any other code falls into notConclusive.
        /// </summary>
        private EOpenShortPinState GetState(string sState)
        {
            // The starting value is always replaced by one of the four branches below.
            EOpenShortPinState v_state = EOpenShortPinState.ok;
            if (sState == OK)
            {
                v_state = EOpenShortPinState.ok;
            }
            else if (sState == OPEN)
            {
                v_state = EOpenShortPinState.open;
            }
            else if (sState == SHORT)
            {
                v_state = EOpenShortPinState.SHORT;
            }
            else
            {
                v_state = EOpenShortPinState.notConclusive;
            }
            return v_state;
        }

        /// <summary>
        /// Builds eight results in the fixed pin order VCC, RST, CLK, AUX1, GND, VPP, IO, AUX2;
        /// entry i takes IsTested from listPin[i], status from state characters 2i and 2i+1, and
        /// measure from meas characters 4i to 4i+3. So state needs 16 characters, meas 32 and
        /// listPin eight entries, otherwise Substring or the list indexer throws. Example: a state
        /// starting with "00DE" gives VCC ok and RST open.
        /// </summary>
        private List<COpenShortPinResult> SetResult(List<COpenShortPinConfig> listPin,string state, string meas)
        {
            List<COpenShortPinResult> lr_result = new List<COpenShortPinResult>();

            COpenShortPinResult v_res = new COpenShortPinResult();
            v_res.pin = EPin.PIN_VCC;
            // IsTested is copied by position only; the Pin of listPin[0] is not checked against
            // PIN_VCC, and the same holds for every entry below.
            v_res.IsTested = listPin[0].IsTested;
            v_res.state = GetState(state.Substring(0, 2));
            v_res.measure = CHexTools.HexToInt(meas.Substring(0, 4));
            lr_result.Add(v_res);

            COpenShortPinResult v_res1 = new COpenShortPinResult();
            v_res1.pin = EPin.PIN_RST;
            v_res1.IsTested = listPin[1].IsTested;
            v_res1.state =GetState(state.Substring(2, 2));
            v_res1.measure = CHexTools.HexToInt(meas.Substring(4, 4));
            lr_result.Add(v_res1);

            COpenShortPinResult v_res2 = new COpenShortPinResult();
            v_res2.pin = EPin.PIN_CLK;
            v_res2.IsTested = listPin[2].IsTested;
            v_res2.state = GetState(state.Substring(4, 2));
            v_res2.measure = CHexTools.HexToInt(meas.Substring(8, 4));
            lr_result.Add(v_res2);

            COpenShortPinResult v_res3 = new COpenShortPinResult();
            v_res3.pin = EPin.PIN_AUX1;
            v_res3.IsTested = listPin[3].IsTested;
            v_res3.state = GetState(state.Substring(6, 2));
            v_res3.measure = CHexTools.HexToInt(meas.Substring(12, 4));
            lr_result.Add(v_res3);


            COpenShortPinResult v_res4 = new COpenShortPinResult();
            v_res4.pin = EPin.PIN_GND;
            v_res4.IsTested = listPin[4].IsTested;
            v_res4.state =GetState(state.Substring(8, 2));
            v_res4.measure = CHexTools.HexToInt(meas.Substring(16, 4));
            lr_result.Add(v_res4);

            COpenShortPinResult v_res5 = new COpenShortPinResult();
            v_res5.pin = EPin.PIN_VPP;
            v_res5.IsTested = listPin[5].IsTested;
            v_res5.state =GetState(state.Substring(10, 2));
            v_res5.measure = CHexTools.HexToInt(meas.Substring(20, 4));
            lr_result.Add(v_res5);


            COpenShortPinResult v_res6 = new COpenShortPinResult();
            v_res6.pin = EPin.PIN_IO;
            v_res6.IsTested = listPin[6].IsTested;
            v_res6.state =GetState(state.Substring(12, 2));
            v_res6.measure = CHexTools.HexToInt(meas.Substring(24, 4));
            lr_result.Add(v_res6);

            COpenShortPinResult v_res7 = new COpenShortPinResult();
            v_res7.pin = EPin.PIN_AUX2;
            v_res7.IsTested = listPin[7].IsTested;
            v_res7.state = GetState(state.Substring(14, 2));
            v_res7.measure = CHexTools.HexToInt(meas.Substring(28, 4));
            lr_result.Add(v_res7);

            return lr_result;
        }
    }
}
