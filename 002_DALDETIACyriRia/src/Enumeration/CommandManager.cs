using System;

namespace DALDETIA.CyriRia.Enumeration
    {

    /// <summary>
    /// Class of MMC command.
    /// </summary>
    public class CMmcCommand
        {
        #region MmcCommand_Full_Name

        /// <summary>
        /// Command entries are static and shared by every list below, so changing a property on one
        /// entry changes it in every list that holds it.
        /// </summary>
        private static CMmcCommand CMD0 = new CMmcCommand("CMD0", "GO_IDLE_STATE", 0x00, false);
        private static CMmcCommand CMD1 = new CMmcCommand("CMD1", "SEND_OP_COND", 0x01, false);
        private static CMmcCommand CMD2 = new CMmcCommand("CMD2", "ALL_SEND_CID", 0x02, false);
        private static CMmcCommand CMD3 = new CMmcCommand("CMD3", "SET_RELATIVE_ADDR", 0x03, false);
        private static CMmcCommand CMD4 = new CMmcCommand("CMD4", "SET_DSR", 0x04, false);
        private static CMmcCommand CMD6 = new CMmcCommand("CMD6", "SWITCH", 0x06, false);
        private static CMmcCommand CMD7 = new CMmcCommand("CMD7", "SELECT/DESELECT_CARD", 0x07, false);
        private static CMmcCommand CMD8 = new CMmcCommand("CMD8", "SEND_EXT_CSD", 0x08, false);
        private static CMmcCommand CMD9 = new CMmcCommand("CMD9", "SEND_CSD", 0x09, false);
        private static CMmcCommand CMD10 = new CMmcCommand("CMD10", "SEND_CID", 0x0A, false);
        private static CMmcCommand CMD11 = new CMmcCommand("CMD11", "READ_DAT_UNTIL_STOP", 0x0B, false);
        private static CMmcCommand CMD12 = new CMmcCommand("CMD12", "STOP_TRANSMISSION", 0x0C, false);
        private static CMmcCommand CMD13 = new CMmcCommand("CMD13", "SEND_STATUS", 0x0D, false);
        private static CMmcCommand CMD14 = new CMmcCommand("CMD14", "BUSTEST_R", 0x0E, false);
        private static CMmcCommand CMD15 = new CMmcCommand("CMD15", "GO_INACTIVE_STATE", 0x0F, false);
        private static CMmcCommand CMD16 = new CMmcCommand("CMD16", "SET_BLOCKLEN", 0x10, false);
        private static CMmcCommand CMD17 = new CMmcCommand("CMD17", "READ_SINGLE_BLOCK", 0x11, false);
        private static CMmcCommand CMD18 = new CMmcCommand("CMD18", "READ_MULTIPLE_BLOCK", 0x12, false);
        private static CMmcCommand CMD19 = new CMmcCommand("CMD19", "BUSTEST_W", 0x13, false);
        private static CMmcCommand CMD20 = new CMmcCommand("CMD20", "WRITE_DAT_UNTIL_STOP", 0x14, false);
        private static CMmcCommand CMD23 = new CMmcCommand("CMD23", "SET_BLOCK_COUNT", 0x17, false);
        private static CMmcCommand CMD24 = new CMmcCommand("CMD24", "WRITE_BLOCK", 0x18, false);
        private static CMmcCommand CMD25 = new CMmcCommand("CMD25", "WRITE_MULTIPLE_BLOCK", 0x19, false);
        private static CMmcCommand CMD26 = new CMmcCommand("CMD26", "PROGRAM_CID", 0x1A, false);
        private static CMmcCommand CMD27 = new CMmcCommand("CMD27", "PROGRAM_CSD", 0x1B, false);
        private static CMmcCommand CMD28 = new CMmcCommand("CMD28", "SET_WRITE_PROT", 0x1C, false);
        private static CMmcCommand CMD29 = new CMmcCommand("CMD29", "CLR_WRITE_PROT", 0x1D, false);
        private static CMmcCommand CMD30 = new CMmcCommand("CMD30", "SEND_WRITE_PROT", 0x1E, false);
        private static CMmcCommand CMD32 = new CMmcCommand("CMD32", "ERASE_WR_BLK_START", 0x20, false);
        private static CMmcCommand CMD33 = new CMmcCommand("CMD33", "ERASE_WR_BLK_END", 0x21, false);
        private static CMmcCommand CMD35 = new CMmcCommand("CMD35", "ERASE_GROUP_START", 0x23, false);
        private static CMmcCommand CMD36 = new CMmcCommand("CMD36", "ERASE_GROUP_END", 0x24, false);
        private static CMmcCommand CMD38 = new CMmcCommand("CMD38", "ERASE", 0x26, false);
        private static CMmcCommand CMD39 = new CMmcCommand("CMD39", "FAST_IO", 0x27, false);
        private static CMmcCommand CMD40 = new CMmcCommand("CMD40", "GO_IRQ_STATE", 0x28, false);
        private static CMmcCommand CMD42 = new CMmcCommand("CMD42", "LOCK_UNLOCK", 0x2A, false);
        /// <summary>
        /// APP_CMD is listed in both the MMC and the SD general sets, because on SD cards an
        /// application command must follow it.
        /// </summary>
        private static CMmcCommand CMD55 = new CMmcCommand("CMD55", "APP_CMD", 0x37, false);
        private static CMmcCommand CMD56 = new CMmcCommand("CMD56", "GEN_CMD", 0x38, false);

        #endregion

        #region SdCommand_Full_Name

        /// <summary>
        /// SD variants reuse the MMC labels "CMD3", "CMD6" and "CMD8" with a different description.
        /// Equals compares labels only, so CMD3_SD equals CMD3 and a lookup by label cannot tell
        /// the two families apart.
        /// </summary>
        private static CMmcCommand CMD3_SD = new CMmcCommand("CMD3", "SEND_RELATIVE_ADDR", 0x03, false);
        private static CMmcCommand CMD6_SD = new CMmcCommand("CMD6", "SWITCH_FUNC", 0x06, false);
        private static CMmcCommand CMD8_SD = new CMmcCommand("CMD8", "SEND_IF_COND", 0x08, false);
        /// <summary>
        /// ACMD entries carry a small index such as 0x06, which also belongs to plain commands such
        /// as CMD6. IsSD is what tells them apart, not Value.
        /// </summary>
        private static CMmcCommand ACMD6 = new CMmcCommand("ACMD6", "SET_BUS_WIDTH", 0x06, true);
        private static CMmcCommand ACMD13 = new CMmcCommand("ACMD13", "SD_STATUS", 0x0D, true);
        private static CMmcCommand ACMD22 = new CMmcCommand("ACMD22", "SEND_NUM_WR_BLOCKS", 0x16, true);
        private static CMmcCommand ACMD23 = new CMmcCommand("ACMD23", "SET_WR_BLK_ERASE_COUNT", 0x17, true);
        private static CMmcCommand ACMD41 = new CMmcCommand("ACMD41", "SD_SEND_OP_COND", 0x29, true);
        private static CMmcCommand ACMD42 = new CMmcCommand("ACMD42", "SET_CLR_CARD_DETECT", 0x2A, true);
        private static CMmcCommand ACMD51 = new CMmcCommand("ACMD51", "SEND_SCR", 0x33, true);

        #endregion

        #region MMCCommand_With_Index

        /// <summary>
        /// These arrays are excluded from XML serialization, so only instance fields travel with a
        /// saved object, never the tables.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public static CMmcCommand[] MmcCommandTypeList = {CMD0, CMD1, CMD2, CMD3, CMD4, CMD6, CMD7, CMD9, CMD10, CMD12, CMD13, CMD15, CMD16, CMD23, CMD28, CMD29, CMD35, CMD36, 
                                                       CMD38, CMD39, CMD40, CMD55};

        /// <summary>
        /// General SD commands. CMD3 and CMD8 appear here in their SD form, and the application
        /// commands follow CMD55.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public static CMmcCommand[] SdCommandTypeList = {CMD0, CMD1, CMD2, CMD3_SD, CMD4, CMD7, CMD8_SD, CMD9, CMD10, CMD12, CMD13, CMD15, CMD16, CMD28, CMD29, CMD32, 
                                                     CMD33, CMD35, CMD36, CMD38, CMD40, CMD55, ACMD6, ACMD41, ACMD42};

        /// <summary>
        /// Read-direction commands for MMC. CMD8 here is the MMC SEND_EXT_CSD entry.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public static CMmcCommand[] MmcReadCommandTypeList = {CMD8, CMD14, CMD17, CMD18, CMD56};

        /// <summary>
        /// Read-direction commands for SD. This holds CMD8 as SEND_EXT_CSD next to CMD6_SD.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public static CMmcCommand[] SdReadCommandTypeList = {CMD6_SD, CMD8, CMD17, CMD18, CMD56, ACMD13, ACMD22, ACMD51} ;

        /// <summary>
        /// Write-direction commands for MMC.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public static CMmcCommand[] MmcWriteCommandTypeList = {CMD19, CMD24, CMD25, CMD26, CMD27, CMD30, CMD42, CMD56};

        /// <summary>
        /// Write-direction commands for SD. ACMD23 is the only application command here.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public static CMmcCommand[] SdWriteCommandTypeList = { CMD24, CMD25, CMD26, CMD27, CMD30, CMD42, CMD56, ACMD23 };


        #endregion

        #region Class_Member

        private String m_label;
        private String m_description;
        private int m_value;
        private bool m_isSdCommand;

        #endregion

        #region Constructor

        /// <summary>
        /// Parameterless constructor so XML serialization can create instances. All fields stay
        /// null, zero or false until they are set.
        /// </summary>
        public CMmcCommand()	{}

        /// <summary>
        /// l_value is the command index and l_sdCommand sets IsSD.
        /// </summary>
        public CMmcCommand(string l_label, string l_description, int l_value, bool l_sdCommand)
            {
            m_label = l_label;
            m_description = l_description;
            m_value = l_value;
            m_isSdCommand = l_sdCommand;
            }

        #endregion

        #region Property

        /// <summary>
        /// Label of the command type.
        /// </summary>
        public String Label
            {
            set { m_label = value; }
            get { return m_label; }
            }

        /// <summary>
        /// Description of the command type.
        /// </summary>
        public String Description
            {
            set { m_description = value; }
            get { return m_description; }
            }
        /// <summary>
        /// Value type of command.
        /// </summary>
        public int Value
            {
            set { m_value = value; }
            get { return m_value; }
            }

        /// <summary>
        /// SD Mode true, MMC Mode false.
        /// </summary>
        public bool IsSD
            {
            set { m_isSdCommand = value; }
            get { return m_isSdCommand; }
            }

        #endregion

        #region Override

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// The label, followed by the description when it differs from the label.
        /// </returns>
        public override String ToString()
            {
            // Example: ("CMD0", "GO_IDLE_STATE") gives "CMD0 (GO_IDLE_STATE)". When label and
            // description match, only the label is shown.
            String commandToString = m_label;
            // With both strings null they compare equal and the result is null. With only the
            // description null, " ()" is appended.
            if (m_label != m_description)
                commandToString += " (" + m_description + ")";

            return (commandToString);
            }

        /// <summary>
        /// Describes a comparison to another object.
        /// </summary>
        /// <param name="obj">The object to compare against.</param>
        /// <returns>
        /// A Boolean value indicating the result of the comparison.
        /// </returns>
        public override bool Equals(object obj)
            {
            // Equality rests on Label alone. Description, Value and IsSD are ignored, so entries
            // with the same label are equal.
            if (obj == null)
                return (false);

            // Instance is never null here.
            var mmcCommandType = obj as CMmcCommand;

            if (mmcCommandType == null)
                return (false);

            return (m_label == ((CMmcCommand) obj).Label);
            }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
            {
            // The hash is the one inherited from object, not derived from Label.
            return base.GetHashCode();
            }

        #endregion

        #region Function

        /// <summary>
        /// Get the commandTypeList from the value
        /// </summary>
        public static CMmcCommand GetCommandTypeListFromValue(int CommandTypeValue)
            {
            // Order matters: the first match in array order wins.
            foreach (CMmcCommand ce in MmcCommandTypeList)
                if (ce.m_value == CommandTypeValue)
                    return (ce);

            return (null);
            }
        #endregion
        }


    /// <summary>
    /// Class of Command Type MASS or TARGET.
    /// </summary>
    public class CMmcCommandType
        {
        #region MMC_Tipe_Command

        /// <summary>
        /// Label and description are identical, so the display text is just the label.
        /// </summary>
        private static CMmcCommandType MASS = new CMmcCommandType("MASS", "MASS", 0);
        private static CMmcCommandType TARGET = new CMmcCommandType("TARGET", "TARGET", 1);
        /// <summary>
        /// Lookup table for GetCommandTypeListFromValue; it is not serialized.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public static CMmcCommandType[] MmcCommandTypeList = new CMmcCommandType[] { MASS, TARGET };

        #endregion

        #region Class_Member

        private String m_label;
        private String m_description;
        private int m_value;

        #endregion

        #region Constructor

        /// <summary>
        /// Parameterless constructor for XML serialization. Label stays null until set.
        /// </summary>
        public CMmcCommandType() { }

        public CMmcCommandType(string l_label, string l_description, int l_value)
            {
            m_label = l_label;
            m_description = l_description;
            m_value = l_value;
            }

        #endregion

        #region Property

        /// <summary>
        /// Label of the command type.
        /// </summary>
        public String Label
            {
            set { m_label = value; }
            get { return m_label; }
            }
        /// <summary>
        /// Description of the command type.
        /// </summary>
        public String Description
            {
            set { m_description = value; }
            get { return m_description; }
            }
        /// <summary>
        /// Value type of command.
        /// </summary>
        public int Value
            {
            set { m_value = value; }
            get { return m_value; }
            }

        #endregion

        #region Override

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// The label of the command type.
        /// </returns>
        public override String ToString()
            {
            // Throws when Label is null, for example on an instance built with the parameterless
            // constructor and never filled.
            return (m_label.ToString());
            }

        /// <summary>
        /// Describes a comparison to another object.
        /// </summary>
        /// <param name="obj">The object to compare against.</param>
        /// <returns>
        /// A Boolean value indicating the result of the comparison.
        /// </returns>
        public override bool Equals(object obj)
            {
            // Equality rests on Label alone, as in CMmcCommand.
            if (obj == null)
                return (false);

            // Instance is never null here.
            var mmcCommandType = obj as CMmcCommandType;

            if (mmcCommandType == null)
                return (false);

            return (m_label == ((CMmcCommandType) obj).Label);
            }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
            {
            return base.GetHashCode();
            }

        #endregion

        #region Function

        /// <summary>
        /// Get the commandTypeList from the value
        /// </summary>
        public static CMmcCommandType GetCommandTypeListFromValue(int CommandTypeValue)
            {
            foreach (CMmcCommandType ce in MmcCommandTypeList)
                if (ce.m_value == CommandTypeValue)
                    return (ce);

            return (null);
            }
        #endregion
        }

    /// <summary>
    /// Class of Parameter Type.
    /// </summary>
    public class CMmcParameterType
        {
        #region MMC_Config_Parameter

        /// <summary>
        /// Identifiers run from 1 to 6, then jump to 8; 7 has no entry, so a lookup for 7 returns
        /// null.
        /// </summary>
        private static CMmcParameterType MMC_CP_AUTOSTOP_TX_BLOCKS = new CMmcParameterType("Send Stop after Tx blocks", "Automatically send a STOP_TRANSMISSION command when all blocks are transferred", 1);
        private static CMmcParameterType MMC_CP_AUTOSTOP_RX_BLOCKS = new CMmcParameterType("Send Stop after Rx blocks", "Automatically send a STOP_TRANSMISSION command when all awaited blocks are received", 2);
        /// <summary>
        /// The two timeout parameters take values in milliseconds, according to their descriptions.
        /// </summary>
        private static CMmcParameterType MMC_CP_COMMAND_TIMEOUT = new CMmcParameterType("Command Response Timeout", "Reception timeout (in ms) for transmission on CMD line", 3);
        private static CMmcParameterType MMC_CP_DATA_TIMEOUT = new CMmcParameterType("Data Exchange Timeout", "Reception timeout (in ms) for transmission on DATA lines", 4);
        private static CMmcParameterType MMC_CP_RETRY = new CMmcParameterType("Retry", "Number of retry in case of CRC error", 5);
        private static CMmcParameterType MMC_CP_CHECK_CMD_INDEX = new CMmcParameterType("Check CMD index", "Enable the verification of CommandIndex fields in commands and responses", 6);
        /// <summary>
        /// The OCR parameter applies to CMD1 on MMC and to ACMD41 on SD.
        /// </summary>
        private static CMmcParameterType MMC_CP_INIT_OCR = new CMmcParameterType("InitOCR", "Select the OCR register to be sent as parameter for the SEND_OP_COND (CMD1 or ACMD41) command", 8);

        /// <summary>
        /// Lookup table for GetParameterTypeListFromValue; it is not serialized.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public static CMmcParameterType[] MmcParameterTypeList = new CMmcParameterType[] { MMC_CP_AUTOSTOP_TX_BLOCKS, MMC_CP_AUTOSTOP_RX_BLOCKS, MMC_CP_COMMAND_TIMEOUT, MMC_CP_DATA_TIMEOUT,
                                                                                    MMC_CP_RETRY, MMC_CP_CHECK_CMD_INDEX, MMC_CP_INIT_OCR};


        #endregion

        #region Class_Member

        private String m_label;
        private String m_description;
        private int m_value;

        #endregion

        #region Constructor

        /// <summary>
        /// Parameterless constructor for XML serialization. Value is 0, which matches no entry in
        /// the table.
        /// </summary>
        public CMmcParameterType() { }

        public CMmcParameterType(string l_label, string l_description, int l_value)
            {
            m_label = l_label;
            m_description = l_description;
            m_value = l_value;
            }

        #endregion

        #region Property

        /// <summary>
        /// Label of the Parameter type.
        /// </summary>
        public String Label
            {
            set { m_label = value; }
            get { return m_label; }
            }


        /// <summary>
        /// Description of the Parameter type.
        /// </summary>
        public String Description
            {
            set { m_description = value; }
            get { return m_description; }
            }
        /// <summary>
        /// Value type of command.
        /// </summary>
        public int Value
            {
            set { m_value = value; }
            get { return m_value; }
            }

        #endregion

        #region Override


        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// The label of the parameter type.
        /// </returns>
        public override String ToString()
            {
            // Throws when Label is null.
            return (m_label.ToString());
            }

        /// <summary>
        /// Describes a comparison to another object.
        /// </summary>
        /// <param name="obj">The object to compare against.</param>
        /// <returns>
        /// A Boolean value indicating the result of the comparison.
        /// </returns>
        public override bool Equals(object obj)
            {
            // Unlike the command classes, this type compares by Value, so two parameters with
            // different labels but the same identifier are equal.
            if (obj == null)
                return (false);

            // Instance is never null here.
            var parameterType = obj as CMmcParameterType;

            if (parameterType == null)
                return (false);

            return (m_value == ((CMmcParameterType) obj).Value);
            }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
            {
            return base.GetHashCode();
            }

        #endregion

        #region Function

        /// <summary>
        /// Get the ParameterTypeList from the value
        /// </summary>
        public static CMmcParameterType GetParameterTypeListFromValue(int ParameterTypeValue)
            {
            foreach (CMmcParameterType ce in MmcParameterTypeList)
                if (ce.m_value == ParameterTypeValue)
                    return (ce);

            return (null);
            }
        #endregion
        }
    }
