/*
 * Drives an ISO/IEC 14443 Type A card emulation through a high-level contactless simulator
 * connection. It loads the card's identification data, waits for the session start, returns the
 * RATS and PPS request as hex, answers PPS, and maps raw simulator event codes to Type A events.
 * The two SetAnticollisionCascadeLevel methods instead program a table of request and response
 * rules. These answer REQA, WUPA, HLTA and each cascade level's anticollision and select frames
 * for a 7- or 10-byte UID. CreateRuleDataBuffer packs each rule's pattern into fixed-width text.
 */
namespace DALDETIA.Protocol.Simulator.Contactless.HighLevelMode
{
    using DALDETIA.CyriRia;
    using DALDETIA.CyriRia.Enumeration.Simulation;
    using MPModel.Conversions;

    public class C14443Simulator_TypeA : C14443Simulator, I14443Simulator_TypeA, I14443Simulator, IClSimulator
    {
        public C14443Simulator_TypeA(CComContactlessSimulatorHighLevelMode comSimulator) : base(comSimulator, CSimEvent.GetTypeAEvents)
        {
        }

        /// <summary>
        /// Parameters are loaded after Close and before WaitNStart, so they are in place when
        /// waiting starts.
        /// </summary>
        public void WaitForSimulationStartSignal(int timeout, string ATQA, string UID, string SAK, string ATS, CSimEvent[] events)
        {
            Close();
            Set14443AInitParameters(ATQA, UID, SAK, ATS);
            this.WaitNStart(CSimProtocol.GetSimProtocolFromValue(CSimProtocol.CL_14443_PROTOCOL), events, true, timeout);
        }

        public void Set14443AInitParameters(string ATQA, string UID, string SAK, string ATS)
        {
            // The ATS byte count is its hex text length halved, so "0578807002" gives 5. An odd
            // length drops the last digit from the count, and a null ATS throws
            // NullReferenceException.
            this.m_comSimulator.Set14443AInitParameters(ATQA, 0, UID, SAK, ATS.Length / 2, ATS);
        }

        public string GetRATS()
        {
            return CHexTools.ConvertBytesToHexString(this.m_comSimulator.GetRATS());
        }

        public void SendPpsResponse(string PPS)
        {
            // Null and empty text both send a null PPS response to the simulator.
            if (!string.IsNullOrEmpty(PPS))
            {
                this.m_comSimulator.SendPPSResponse(CHexTools.ConvertHexStringToBytes(PPS));
            }
            else
            {
                this.m_comSimulator.SendPPSResponse(null);
            }
        }

        public string GetPpsRequest()
        {
            return CHexTools.ConvertBytesToHexString(this.m_comSimulator.GetPPSRequest());
        }

        public override CSimEvent WaitSimEvent(int timeout)
        {
            CSimProtocol protocol;
            // Only the 14443 protocol is waited on, and the protocol reported back is not used;
            // the raw code is mapped to a Type A event.
            int result = this.m_comSimulator.WaitSimEvent(timeout, new CSimProtocol[] { CSimProtocol.GetSimProtocolFromValue(CSimProtocol.CL_14443_PROTOCOL) }, out protocol);
            return CSimEvent.GetFromValue_TypeA(result);
        }

        public override CSimEvent WaitForSimEvent(CSimEvent expectedEvent, int timeout)
        {
            return this.WaitForSimEvent(new CSimEvent[] { expectedEvent }, timeout);
        }

        public void SetAnticollisionCascadeLevel2(string uid0, string uid1, string uid2, string uid3, string uid4, string uid5, string uid6)
        {
            // The ISO 14443-3 cascade tag 0x88 is placed before the first three UID bytes at level
            // 1 to signal that more UID bytes follow.
            string cascadeTag = "88";
            // Each BCC is the XOR of the four bytes it closes. Level 1 covers the cascade tag and
            // uid0 to uid2, so 88, 04, 11, 22 give 8C, then 9D, then BF. Level 2 covers uid3 to
            // uid6 with no tag.
            int bccLevel1 = ((CHexTools.HexToInt(cascadeTag) ^ CHexTools.HexToInt(uid0)) ^ CHexTools.HexToInt(uid1)) ^ CHexTools.HexToInt(uid2);
            int bccLevel2 = ((CHexTools.HexToInt(uid3) ^ CHexTools.HexToInt(uid4)) ^ CHexTools.HexToInt(uid5)) ^ CHexTools.HexToInt(uid6);
            // ATQA "4403" marks a double-size UID, and REQA (26) and WUPA (52) get the same
            // answer. The 0x204 in each rule equals 516, the length of each half of the rule
            // buffer.
            this.m_comSimulator.SimAddRule(CSimProtocol.GetSimProtocolFromValue(CSimProtocol.CL_14443_PROTOCOL), CSimEvent.SIM_EVT_CL_14443_REQA_RECEIVED, 0, 4, -1, 1, 0x1000100, 1, 0x204, this.CreateRuleDataBuffer(1, "26"), 4, "4403");
            this.m_comSimulator.SimAddRule(CSimProtocol.GetSimProtocolFromValue(CSimProtocol.CL_14443_PROTOCOL), CSimEvent.SIM_EVT_CL_14443_WUPA_RECEIVED, 0, 4, -1, 1, 0x1000100, 1, 0x204, this.CreateRuleDataBuffer(1, "52"), 4, "4403");
            // HLTA (50 00 plus its CRC) gets a rule with an empty response.
            this.m_comSimulator.SimAddRule(CSimProtocol.GetSimProtocolFromValue(CSimProtocol.CL_14443_PROTOCOL), CSimEvent.SIM_EVT_CL_14443_HLTA_RECEIVED, 0, 4, -1, 1, 0x1000001, 1, 0x204, this.CreateRuleDataBuffer(4, "500057CD"), 0, "");
            // Level 1 answers ANTICOLLISION 93 20 with the tag, uid0 to uid2 and BCC1, which is 10
            // hex digits. SELECT 93 70 gets SAK 24, whose 0x04 bit says the UID is not complete.
            this.m_comSimulator.SimAddRule(CSimProtocol.GetSimProtocolFromValue(CSimProtocol.CL_14443_PROTOCOL), CSimEvent.SIM_EVT_CL_14443_ANTICOLLA_RECEIVED, 0, 4, -1, 1, 0x1000201, 1, 0x204, this.CreateRuleDataBuffer(2, "9320"), 10, cascadeTag + uid0 + uid1 + uid2 + bccLevel1.ToString("X02"));
            this.m_comSimulator.SimAddRule(CSimProtocol.GetSimProtocolFromValue(CSimProtocol.CL_14443_PROTOCOL), CSimEvent.SIM_EVT_CL_14443_SELECTA_RECEIVED, 0, 4, -1, 3, 0x1000302, 1, 0x204, this.CreateRuleDataBuffer(7, "9370" + cascadeTag + uid0 + uid1 + uid2 + bccLevel1.ToString("X02")), 2, "24");
            // Level 2 answers 95 20 with uid3 to uid6 and BCC2, and SELECT 95 70 with SAK 20,
            // which ends the UID. The unchecked cast keeps the 0x81000504 bit pattern as a
            // negative int.
            this.m_comSimulator.SimAddRule(CSimProtocol.GetSimProtocolFromValue(CSimProtocol.CL_14443_PROTOCOL), CSimEvent.SIM_EVT_CL_14443_ANTICOLLA_RECEIVED, 0, 4, -1, 1, 0x1000403, 1, 0x204, this.CreateRuleDataBuffer(2, "9520" + cascadeTag + uid0 + uid1 + uid2 + bccLevel1.ToString("X02")), 10, uid3 + uid4 + uid5 + uid6 + bccLevel2.ToString("X02"));
            this.m_comSimulator.SimAddRule(CSimProtocol.GetSimProtocolFromValue(CSimProtocol.CL_14443_PROTOCOL), CSimEvent.SIM_EVT_CL_14443_SELECTA_RECEIVED, 0, 4, -1, 3, unchecked((int)0x81000504), 1, 0x204, this.CreateRuleDataBuffer(7, "9570" + uid3 + uid4 + uid5 + uid6 + bccLevel2.ToString("X02")), 2, "20");
        }

        public void SetAnticollisionCascadeLevel3(string uid0, string uid1, string uid2, string uid3, string uid4, string uid5, string uid6, string uid7, string uid8, string uid9)
        {
            // For a 10-byte UID, levels 1 and 2 both start with the cascade tag, so BCC1 and BCC2
            // include 0x88 and only BCC3 does not.
            string cascadeTag = "88";
            int bccLevel1 = ((CHexTools.HexToInt(cascadeTag) ^ CHexTools.HexToInt(uid0)) ^ CHexTools.HexToInt(uid1)) ^ CHexTools.HexToInt(uid2);
            int bccLevel2 = ((CHexTools.HexToInt(cascadeTag) ^ CHexTools.HexToInt(uid3)) ^ CHexTools.HexToInt(uid4)) ^ CHexTools.HexToInt(uid5);
            int bccLevel3 = ((CHexTools.HexToInt(uid6) ^ CHexTools.HexToInt(uid7)) ^ CHexTools.HexToInt(uid8)) ^ CHexTools.HexToInt(uid9);
            // ATQA "8403" marks a triple-size UID.
            this.m_comSimulator.SimAddRule(CSimProtocol.GetSimProtocolFromValue(CSimProtocol.CL_14443_PROTOCOL), CSimEvent.SIM_EVT_CL_14443_REQA_RECEIVED, 0, 4, -1, 1, 0x1000100, 1, 0x204, this.CreateRuleDataBuffer(1, "26"), 4, "8403");
            this.m_comSimulator.SimAddRule(CSimProtocol.GetSimProtocolFromValue(CSimProtocol.CL_14443_PROTOCOL), CSimEvent.SIM_EVT_CL_14443_WUPA_RECEIVED, 0, 4, -1, 1, 0x1000100, 1, 0x204, this.CreateRuleDataBuffer(1, "52"), 4, "8403");
            this.m_comSimulator.SimAddRule(CSimProtocol.GetSimProtocolFromValue(CSimProtocol.CL_14443_PROTOCOL), CSimEvent.SIM_EVT_CL_14443_HLTA_RECEIVED, 0, 4, -1, 1, 0x1000001, 1, 0x204, this.CreateRuleDataBuffer(4, "500057CD"), 0, "");
            this.m_comSimulator.SimAddRule(CSimProtocol.GetSimProtocolFromValue(CSimProtocol.CL_14443_PROTOCOL), CSimEvent.SIM_EVT_CL_14443_ANTICOLLA_RECEIVED, 0, 4, -1, 1, 0x1000201, 1, 0x204, this.CreateRuleDataBuffer(2, "9320"), 10, cascadeTag + uid0 + uid1 + uid2 + bccLevel1.ToString("X02"));
            this.m_comSimulator.SimAddRule(CSimProtocol.GetSimProtocolFromValue(CSimProtocol.CL_14443_PROTOCOL), CSimEvent.SIM_EVT_CL_14443_SELECTA_RECEIVED, 0, 4, -1, 3, 0x1000302, 1, 0x204, this.CreateRuleDataBuffer(7, "9370" + cascadeTag + uid0 + uid1 + uid2 + bccLevel1.ToString("X02")), 2, "24");
            this.m_comSimulator.SimAddRule(CSimProtocol.GetSimProtocolFromValue(CSimProtocol.CL_14443_PROTOCOL), CSimEvent.SIM_EVT_CL_14443_ANTICOLLA_RECEIVED, 0, 4, -1, 1, 0x1000403, 1, 0x204, this.CreateRuleDataBuffer(2, "9520" + cascadeTag + uid0 + uid1 + uid2 + bccLevel1.ToString("X02")), 10, cascadeTag + uid3 + uid4 + uid5 + bccLevel2.ToString("X02"));
            // Levels 1 and 2 select with SAK 24 (UID not complete); only level 3's SELECT 97 70
            // returns SAK 20.
            this.m_comSimulator.SimAddRule(CSimProtocol.GetSimProtocolFromValue(CSimProtocol.CL_14443_PROTOCOL), CSimEvent.SIM_EVT_CL_14443_SELECTA_RECEIVED, 0, 4, -1, 3, 0x1000504, 1, 0x204, this.CreateRuleDataBuffer(7, "9570" + cascadeTag + uid3 + uid4 + uid5 + bccLevel2.ToString("X02")), 2, "24");
            this.m_comSimulator.SimAddRule(CSimProtocol.GetSimProtocolFromValue(CSimProtocol.CL_14443_PROTOCOL), CSimEvent.SIM_EVT_CL_14443_ANTICOLLA_RECEIVED, 0, 4, -1, 1, 0x1000605, 1, 0x204, this.CreateRuleDataBuffer(2, "9720" + cascadeTag + uid3 + uid4 + uid5 + bccLevel2.ToString("X02")), 10, uid6 + uid7 + uid8 + uid9 + bccLevel3.ToString("X02"));
            this.m_comSimulator.SimAddRule(CSimProtocol.GetSimProtocolFromValue(CSimProtocol.CL_14443_PROTOCOL), CSimEvent.SIM_EVT_CL_14443_SELECTA_RECEIVED, 0, 4, -1, 3, unchecked((int)0x81000706), 1, 0x204, this.CreateRuleDataBuffer(7, "9770" + uid6 + uid7 + uid8 + uid9 + bccLevel3.ToString("X02")), 2, "20");
        }

        /// <summary>
        /// Builds two 516-character halves. The first is IntToHex(param1), one F per character of
        /// buffer, then C padding. The second is "CCCC", buffer, then C padding. With buffer "26"
        /// the second half is "CCCC26" plus 510 C. If the header prefix exceeds 516 characters or
        /// buffer exceeds 512, Substring throws ArgumentOutOfRangeException.
        /// </summary>
        private string CreateRuleDataBuffer(int param1, string buffer)
        {
            string spaces = new string('C', 0x203);
            string paramSizeBuffer = CHexTools.IntToHex(param1);
            string paramBuffer = new string('F', buffer.Length);
            string header = paramSizeBuffer + paramBuffer + spaces.Substring((paramSizeBuffer.Length + paramBuffer.Length) - 1);
            string data = "CCCC" + buffer + spaces.Substring(buffer.Length + 3);
            return (header + data);
        }
    }
}
