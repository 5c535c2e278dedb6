/*
 * Numbers the parameter identifiers used to request default settings. These are general modulation
 * and field values, pause widths, one 14-entry frame timing block for each rate 106, 212, 424 and
 * 848, then further single parameters and a long list of aliases. Most values come from
 * declaration order, so a member's position fixes its number.
 */
namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// ID indicators as for param_id in get_default_atc_param().
    /// </summary>
    /// <remarks>
    /// PICC A type: SOF1_106 ~ EOF_106
    /// PICC A 1695: SOF1_1695 ~ EOF_1695
    /// PICC A 3390: SOF1_3390 ~ EOF_3390
    /// PICC A 6780: SOF1_6780 ~ EOF_6780
    /// Felica 212:  SOF1_212  ~ EOF_212
    /// Felica 424:  SOF1_424  ~ EOF_424
    /// PICC B:      SOF1_848 ~ EOF_848
    /// Mifare 1695: SOF1_MFR_1695 ~ EOF_MFR_1695
    /// Mifare 3390: SOF1_MFR_3390 ~ EOF_MFR_3390
    /// Mifare 6780: SOF1_MFR_6780 ~ EOF_MFR_6780
    /// Vicinity:    VICINITY_PAUSE  
    /// </remarks>
    public enum EClIdDefaultParameters
    {
        /// <summary>
        /// Numbering starts at 1, so 0 is no identifier and the type's default value matches no
        /// member.
        /// </summary>
        MODULATION_FALL_TIME = 1,
        MODULATION_RISE_TIME,
        MODULATION_ASK,
        FIELD_STRENGTH,
        FIELD_RISE_TIME,

        /// <summary>
        /// The pause widths for 106 to 848 take the values 6 to 9.
        /// </summary>
        PAUSE_WIDTH_106,
        PAUSE_WIDTH_212,
        PAUSE_WIDTH_424,
        PAUSE_WIDTH_848,

        /// <summary>
        /// Each rate block runs SOF1, SOF2, start bit, BIT0 to BIT7, EGT, stop bit and EOF, which
        /// is 14 values: 106 is 10 to 23, 212 is 24 to 37, 424 is 38 to 51 and 848 is 52 to 65.
        /// Inserting or removing a member shifts every implicit value after it.
        /// </summary>
        SOF1_106,
        SOF2_106,
        START_BIT_106,
        BIT0_106,
        BIT1_106,
        BIT2_106,
        BIT3_106,
        BIT4_106,
        BIT5_106,
        BIT6_106,
        BIT7_106,
        EGT_106,
        STOP_BIT_106,
        EOF_106,

        SOF1_212,
        SOF2_212,
        START_BIT_212,
        BIT0_212,
        BIT1_212,
        BIT2_212,
        BIT3_212,
        BIT4_212,
        BIT5_212,
        BIT6_212,
        BIT7_212,
        EGT_212,
        STOP_BIT_212,
        EOF_212,

        SOF1_424,
        SOF2_424,
        START_BIT_424,
        BIT0_424,
        BIT1_424,
        BIT2_424,
        BIT3_424,
        BIT4_424,
        BIT5_424,
        BIT6_424,
        BIT7_424,
        EGT_424,
        STOP_BIT_424,
        EOF_424,

        SOF1_848,
        SOF2_848,
        START_BIT_848,
        BIT0_848,
        BIT1_848,
        BIT2_848,
        BIT3_848,
        BIT4_848,
        BIT5_848,
        BIT6_848,
        BIT7_848,
        EGT_848,
        STOP_BIT_848,
        EOF_848,

        /// <summary>
        /// After the 848 block, FWT is 66 and VICINITY_PAUSE is 67, the pause widths for 1695, 3390
        /// and 6780 are 68 to 70, and MODULATION_ASK_PT is 71.
        /// </summary>
        FWT,
        VICINITY_PAUSE,
        PAUSE_WIDTH_1695,
        PAUSE_WIDTH_3390,
        PAUSE_WIDTH_6780,

        MODULATION_ASK_PT,
        /// <summary>
        /// FIELD_STRENGTH_PM jumps to 78, then LMA_LOW is reset to 72, so LMA_HIGH,
        /// LOAD_ANTENNA_NFC and IMPEDANCE_RX_EXTERN take 73, 74 and 75; 76 and 77 are left unused.
        /// </summary>
        FIELD_STRENGTH_PM = 78,
        LMA_LOW = 72,
        LMA_HIGH,
        LOAD_ANTENNA_NFC,
        IMPEDANCE_RX_EXTERN,

        /// <summary>
        /// The all-types fall and rise times use 79 and 80, just after FIELD_STRENGTH_PM.
        /// </summary>
        MODULATION_FALL_TIME_ALL_TYPES = 79,
        MODULATION_RISE_TIME_ALL_TYPES = 80,
        /// <summary>
        /// From here every member is an alias of an earlier identifier, so each adds a name but no
        /// new number. For example, SlopeFallTimeNm equals PAUSE_WIDTH_1695 (68) and AdrCycleLen
        /// equals VICINITY_PAUSE (67). Because names share values, ToString may return any of them.
        /// </summary>
        ID_ASK_MODULATION = MODULATION_ASK,
        FallTime = MODULATION_FALL_TIME,
        CommonFallTime = MODULATION_FALL_TIME_ALL_TYPES,
        FieldStrength = FIELD_STRENGTH,
        ID_FIELD_STRENGTH_PER_THOUSAND = FIELD_STRENGTH_PM,
        SlopeRiseTimeAm = FIELD_RISE_TIME,
        ID_FIELD_STRENGTH = FIELD_STRENGTH,
        FrameWaitTime = FWT,
        ID_L_MA_HIGH = LMA_HIGH,
        ID_L_MA_LOW = LMA_LOW,
        LoadAntennaNfc = LOAD_ANTENNA_NFC,
        RiseTime = MODULATION_RISE_TIME,
        CommonRiseTime = MODULATION_RISE_TIME_ALL_TYPES,
        TIME_PAUSE_RF_Rate106 = PAUSE_WIDTH_106,
        SlopeFallTimeNm = PAUSE_WIDTH_1695,
        TIME_PAUSE_RF_Rate212 = PAUSE_WIDTH_212,
        SlopeFallTimeDm = PAUSE_WIDTH_3390,
        TIME_PAUSE_RF_Rate424 = PAUSE_WIDTH_424,
        SlopeFallTimeAm = PAUSE_WIDTH_6780,
        TIME_PAUSE_RF_Rate848 = PAUSE_WIDTH_848,
        TypeBBit0POL_MOD_TYPE_B_TX_RISE_T_106 = BIT0_106,
        TypeBBit0POL_MOD_TYPE_B_TX_RISE_T_212 = BIT0_212,
        TypeBBit0POL_MOD_TYPE_B_TX_RISE_T_424 = BIT0_424,
        TypeBBit0POL_MOD_TYPE_B_TX_RISE_T_848 = BIT0_848,
        TypeBBit1POL_MOD_TYPE_B_TX_RISE_T_106 = BIT1_106,
        TypeBBit1POL_MOD_TYPE_B_TX_RISE_T_212 = BIT1_212,
        TypeBBit1POL_MOD_TYPE_B_TX_RISE_T_424 = BIT1_424,
        TypeBBit1POL_MOD_TYPE_B_TX_RISE_T_848 = BIT1_848,
        TypeBBit2POL_MOD_TYPE_B_TX_RISE_T_106 = BIT2_106,
        TypeBBit2POL_MOD_TYPE_B_TX_RISE_T_212 = BIT2_212,
        TypeBBit2POL_MOD_TYPE_B_TX_RISE_T_424 = BIT2_424,
        TypeBBit2POL_MOD_TYPE_B_TX_RISE_T_848 = BIT2_848,
        TypeBBit5POL_MOD_TYPE_B_TX_RISE_T_848 = BIT5_848,
        Bit6_106 = BIT6_106,
        Bit6_212 = BIT6_212,
        Bit6_424 = BIT6_424,
        Egt106 = EGT_106,
        Egt212 = EGT_212,
        Egt424 = EGT_424,
        Egt848 = EGT_848,
        Eof106 = EOF_106,
        Eof212 = EOF_212,
        Eof424 = EOF_424,
        Eof848 = EOF_848,
        B_SOF_High_Rate106 = SOF2_106,
        B_SOF_High_Rate212 = SOF2_212,
        B_SOF_High_Rate424 = SOF2_424,
        B_SOF_High_Rate848 = SOF2_848,
        B_SOF_Low_Rate106 = SOF1_106,
        B_SOF_Low_Rate212 = SOF1_212,
        B_SOF_Low_Rate424 = SOF1_424,
        B_SOF_Low_Rate848 = SOF1_848,
        B_START_BIT_Rate106 = START_BIT_106,
        TypeBBit4POL_MOD_TYPE_B_START_BIT_FORCE_M_212 = START_BIT_212,
        TypeBBit5POL_MOD_TYPE_B_START_BIT_FORCE_M_424 = START_BIT_424,
        TypeBBit5POL_MOD_TYPE_B_START_BIT_FORCE_M_848 = START_BIT_848,
        StopBit106 = STOP_BIT_106,
        StopBit212 = STOP_BIT_212,
        StopBit424 = STOP_BIT_424,
        StopBit848 = STOP_BIT_848,
        AdrCycleLen = VICINITY_PAUSE,
        ID_MODULATION_PER_THOUSAND = MODULATION_ASK_PT,
        ID_IMPEDANCE_EXTERN_RX = IMPEDANCE_RX_EXTERN,
    }
}
