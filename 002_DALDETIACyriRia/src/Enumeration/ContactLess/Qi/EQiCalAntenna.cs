namespace DALDETIA.CyriRia.Enumeration.ContactLess.Qi
{
    /// <summary>
    /// "Qi" test specific antenna list.
    /// 
    /// For Qi calibration in bitmask with "AntennaList" for "QI_CAL_ANTENNA" subcommand
    /// </summary>
    public enum EQiCalAntenna
    {
        /// <summary>
        /// Each value is a bit position in the antenna mask, so the mask bit is 1 &lt;&lt; value,
        /// for example TPRTHERMAL15W (14) gives 0x4000.
        /// </summary>
        TPR1A_3_4 = 0,
        TPR1B_1F,
        TPR1C,
        TPR1D,
        TPR1E,
        TPR5_6_7,
        TPRMP1A,
        TPRMP1B,
        TPRMP1C,
        TPRMP3,
        TPRTHERMAL,
        TPTCAL,
        TPT2_MP1,
        TPRCAL,
        TPRTHERMAL15W,
        AntennaTPT,
        AntennaTPT_LS7
    }
}
