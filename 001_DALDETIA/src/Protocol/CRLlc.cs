using System;
using DALDETIA.Coupler;
using DALDETIA.CyriRia;
using DALDETIA.SmartCard.PHcp;
using DALDETIA.SmartCard;
using MPModel.Enums;
using MPModel.Exceptions;

namespace DALDETIA.Protocol
{
    /// <summary>
    /// Implementation of IRLlc that gives access to the ShDLC/ACT Link Layer API of the Coupler SDK.
    /// The shDLC/ACT Link Layer manages a transverser SW/HW module.
    /// 
    /// This class is used in the coupler model for the protocol access.
    /// If you want to access it, use the property RLlc of the corresponding Coupler object.
    /// For example:
    /// 
    /// CRLlc Rllc = (CRLlc) myCoupler.RLlc;
    /// 
    /// For a better understanding of how to use this class, you can read documentation 'Link Layer physical link layer applications'.
    /// </summary>
    /// 
    /// <example>
    ///   Samples:
    ///                        'DEEP SLEEP OFF MODE
    /// 
    ///                        'Activate the HW part to take data coming from upper software and built the link layer frame.
    ///                        ret  = SetParameter(LLC_CP_ACT_ENABLE, 1, 0)
    ///                        'Set the timeout waiting for the TS2 timer to close.
    ///                        ret = SetParameter(LLC_CP_ACT_TS2_RES_TIMEOUT, 200, TIMEUNIT_ms)
    ///                        'Set the timeout waiting for the TS2 timer to open.
    ///                        ret = SetParameter(LLC_CP_ACT_TS2_FRP_TIMEOUT, 200, TIMEUNIT_ms)
    ///                        'Set the mode of power of the chip.
    ///                        ret = SetParameter(LLC_CP_ACT_POWER_MODE, Aps.PowerMode, 0)
    ///                        'Disable all retries in ACT.
    ///                        ret = SetParameter(LLC_CP_ACT_RETRY, 0, 0)
    ///                        'Set the window size of the ShDLC.
    ///                        ret = SetParameter(LLC_CP_SHDLC_WSI, 4, 0)      '4
    ///                        'Set the IFD extended capability.
    ///                        ret = SetParameter(LLC_CP_SHDLC_EC, ec, 0)      '3
    ///                        'Specify the max duration until receiving a ShDLC message.
    ///                        ret = SetParameter(LLC_CP_SHDLC_CONNECT_TIMEOUT, 2, TIMEUNIT_ms)
    ///                        'Set the timeout during which we wait for the PCD to send an acknowledge.
    ///                        ret = SetParameter(LLC_CP_SHDLC_ACK_TIMEOUT, 0, TIMEUNIT_ms)
    ///                        'Specify the maximum durration without receiving from PCD after sending an Ipdu. If expired, the link is reset and no more retry are made. Value 0 means infinite.
    ///                        ret = SetParameter(LLC_CP_SHDLC_TX_TIMEOUT, 0, TIMEUNIT_ms)
    ///                        'Set the number of times the ShDLC is to retransmit a frame after a timeout on ACP reception has occured.
    ///                        ret = SetParameter(LLC_CP_SHDLC_NB_TX_RETRY, 3, 0)
    ///                        'Set the timeout during wich we wait for a message to come from the PCD after that the PICC accepts the last chained frame.
    ///                        ret = SetParameter(LLC_CP_SHDLC_RX_TIMEOUT, 0, TIMEUNIT_ms)
    ///                        'Set the mode of ShDLC to the low level, that is advisable.
    ///                        ret = SetParameter(LLC_CP_SHDLC_MODE, 0, 0)     '60
    ///                        
    ///                        'We decrease the number of retries on connection so that the test doesn't last too long.
    ///                        ret = SetParameter(LLC_CP_SHDLC_NB_CONNECT_RETRY, 1, 0)
    ///                        
    ///                        'Set the receiving timeout on the Raw protocol.
    ///                        ret = SetParameter(LLC_CP_CLT_RX_TIMEOUT, 0, TIMEUNIT_ms)
    ///                        'Set the receiving timeout on the Raw protocol.
    ///                        ret = SetParameter(LLC_CP_RAW_RX_TIMEOUT, 0, TIMEUNIT_ms)
    /// 
    /// </example>
    public class CRLlc : IRLlc
    {
        #region Inner types

        /// <summary>
        /// Parameter identifiers
        /// </summary>
        private enum EParamType
        {
            ACT_ENABLE = 1,
            ACT_TS2_RES_TIMEOUT = 2,	//in ms
            ACT_TS2_FRP_TIMEOUT = 3,	//in ms
            SHDLC_WSI = 4,	//window size for shdlc layer
            SHDLC_EC = 5,
            SHDLC_CONNECT_TIMEOUT = 6,
            SHDLC_ACK_TIMEOUT = 7,
            SHDLC_TX_TIMEOUT = 8,
            SHDLC_NB_TX_RETRY = 9,
            SHDLC_RX_TIMEOUT = 10,
            SHDLC_MODE = 11,
            SHDLC_NB_CONNECT_RETRY = 12,
            ACT_POWER_MODE = 13,
            ACT_CLT_RX_TIMEOUT = 14,
            ACT_RAW_RX_TIMEOUT = 15,
            ACT_RETRY = 21,
            ACT_STATUS = 22,
            SHDLC_ESTABLISHED = 23
        }


        /// <summary>
        /// Communication status parameter identifiers
        /// </summary>
        private enum EStatus
        {
            SHDLC_NS = 1,		//role: 1=Sending, 2=Receiving, 3=Both Sr/Re
            SHDLC_NR = 2,		//role: 1=Sending, 2=Receiving, 3=Both Sr/Re
            SHDLC_DNR = 3,		//role: 1=Sending, 2=Receiving, 3=Both Sr/Re
            SHDLC_IOWRITE = 4,	//0=Idle, 1=Writing, 3=Shift_b
            SHDLC_IOREAD = 5,	//0=Idle, 1=Reading
            SHDLC_ESTABLISHED = 6,
            ACT_STATUS = 10,
            ACT_SYNCID = 11,
            ACT_EXTENDED_CAPABILITY = 12, // synchronous (slave device)
            ACT_POWER_MODE = 13
        }

        ///<summary> tableau des différents modes de fonctionnement de la carte (FULLPOWER ou LOWPOWER)
        /// LIMITEE EN FONCTIONEMENT avec le PROTOCOL_CLT ou Protocol RAW </summary>
        private enum EPowerMode
        {
            LOW = 0,
            FULL = 1,
            UNKNOWN = 0xFF
        }


        /// <summary>
        /// Identifiers for the measure unit
        /// </summary>
        private enum ETimeUnit
        {
            SECONDS = 1,
            MILLISECONDS = 2,
            MICROSECONDS = 3,
            NANOSECOND = 4,
            PERCENT = 5
        }
        #endregion Inner types

        #region Constants


        /// <summary>
        /// Default protocol used to lock the com link
        /// </summary>
        private const EChannelIdentifier DEFAULT_PROTOCOL_LOCKED = EChannelIdentifier.Iso;

        /// <summary>
        /// Default lock status when using the lock method
        /// </summary>
        private const ELockStatus DEFAULT_LOCK_STATUS = ELockStatus.TEMPORARY;



        /// <summary>
        /// 
        /// Description :  This field is used to activate the HW part to take the data
        /// coming from the upper soft and pass it to the ACT that build the APDU.
        /// The values the field can have are : 0 or 1.
        /// By the default value of this field is 1.
        /// 
        /// Remarks : If ENABLE is 0, the HW part is not activate, and no
        /// acknowledge from the coupler is generated.
        /// 
        /// 0	:	Activate the HW part 
        /// 1	:	Deactivate the HW part	(default)
        /// </summary>
        private const int LLC_CP_ACT_ENABLE_DEFAULT = 1;

        /// <summary>
        /// Description : This field, in millisecond, must be greater or equal to T >= 100 ms
        /// The time out is valid each time we send the metaframe and for shdlc and act.
        /// 
        /// T &lt; 100ms		:	May be too short regarding the serial port configuration
        /// default 100	:	Timeout in ms to make the TS2 timeout close
        /// </summary>
        private const int LLC_CP_ACT_TS2_RES_TIMEOUT_DEFAULT = 100;

        /// <summary>
        /// 
        /// Description : This field, in millisecond, must be greater or equal to T >= 100 ms.
        /// The time out is valid each time we send the metaframe and for shdlc and act.
        /// 
        /// T &lt; 100ms		:	May be too short regarding the serial port configuration
        /// default 100	:	Timeout in ms to make the TS2 timeout open
        /// </summary>
        private const int LLC_CP_ACT_TS2_FRP_TIMEOUT_DEFAULT = 100;

        /// <summary>
        /// Description : This field corresponds to the SHLDC windows .
        /// This value must be superior than 2 and inferior to 8.
        /// 
        /// default 4 		
        /// </summary>
        private const int LLC_CP_SHDLC_WSI_DEFAULT = 4;

        /// <summary>
        /// 
        /// Description : This is the time in ms during which ACT wait for receiving the ACK
        /// from the IFD. 
        /// 
        /// T &lt; 0ms		:	Must be at least greater or equal to 0ms
        /// default 0	:	Time in milliseconds to wait the acknowledge from the IFD
        /// </summary>
        private const int LLC_CP_SHDLC_ACK_TIMEOUT_DEFAULT = 0;

        /// <summary>
        /// 
        /// Description : This is the maximum time in ms the SHDLC wait for a new 
        /// metaframe before resetting the link
        /// 
        /// T &lt; 10ms		:	May be too short to get an answer from upper software
        /// default 10	:	Time in milliseconds to wait a new metaframe
        /// </summary>
        private const int LLC_CP_SHDLC_CONNECT_TIMEOUT_DEFAULT = 10;

        /// <summary>
        /// 
        /// Description : This is the number of times ACT needs to check if it receives a frame
        /// starting with an I-Block when a timeout occurs.
        /// 
        /// default 3
        /// </summary>
        private const int LLC_CP_SHDLC_NB_CONNECT_RETRY_DEFAULT = 3;

        /// <summary>
        /// 
        /// Description : This is the maximum time en ms the ACT wait for the IFD to 
        /// send back data before resend the data to the IFD.

        /// T &lt; 10ms		: May be too short to get an answer from IFD
        /// default 10	: Time in ms to wait the answer from IFD
        /// </summary>
        private const int LLC_CP_SHDLC_TX_TIMEOUT_DEFAULT = 10;

        /// <summary>
        /// 
        /// Description : This is the number of times the ACT resend the data to the IFD
        /// during sending data in a ShDLC mode phase.
        /// 
        /// default 3
        /// </summary>
        private const int LLC_CP_SHDLC_NB_TX_RETRY_DEFAULT = 3;

        /// <summary>
        /// 
        /// Description : This is the maximum time in ms the ACT wait for receiving data from
        /// the IFD between two metaframe
        /// 
        /// T &lt; 10ms		:	May be too short to get an answer from IFD
        /// T >= 0		:	Must be greater or equal to 0ms
        /// default 10	:	Time in ms to wait from receiving a dt 
        /// </summary>
        private const int LLC_CP_SHDLC_RX_TIMEOUT_DEFAULT = 10;


        /// <summary>
        /// 
        /// Description : This field describes the mode of ShDLC you can use. 
        /// Gets of sets the ShDLC mode.
        /// 
        /// default 0
        ///  
        /// 0: LOW，the library implements as much as can the norm ISO 14443 with the modifications implemented by the norm euromotorised 2005ISC 
        /// 1: HIGH，The library implements a slow enhanced protocol for fast test over a PCB
        /// </summary>
        private const int LLC_CP_SHDLC_MODE_DEFAULT = 0;

        /// <summary>
        /// 
        /// Description :  This field represents the umber of time the daughter board 
        /// must retry to get an acknowledge from the IFD.
        /// 
        /// default 3
        /// </summary>
        private const int LLC_CP_ACT_RETRY_DEFAULT = 3;

        /// <summary>
        /// Description : This field is used to get the status of ACT.
        /// By the default value of this field is 0
        /// 
        /// default 0
        /// </summary>
        private const int LLC_CP_ACT_STATUS_DEFAULT = 0;

        /// <summary>
        /// 
        /// Description : This field is used to set/get the SHDLC extended capacity byte value.
        /// 
        /// default -1
        /// </summary>
        private const int LLC_CP_SHDLC_EC_DEFAULT = -1;

        /// <summary>
        /// Description :  This field is used to set/get the power mode of the daughterboard, it can be low or normal.
        /// 
        /// 0: LOW,  
        /// 1: NORMAL
        /// 
        /// default 1
        /// </summary>
        private const int LLC_CP_ACT_POWER_MODE_DEFAULT = 1;

        /// <summary>
        /// 
        /// Description : This is the maximum time in ms the PROTOCOL_CLT wait for receiving data from
        /// the PCD before retrying, if the connection is initialized between the PCD and the PICC.
        /// 
        /// default 10
        /// </summary>
        private const int LLC_CP_CLT_RX_TIMEOUT_DEFAULT = 10;

        /// <summary>
        /// Description : This is the maximum time in ms the RAW wait for receiving data from
        /// the PCD before retrying.
        /// 
        /// default 10
        /// </summary>
        private const int LLC_CP_RAW_RX_TIMEOUT_DEFAULT = 10;

        /// <summary>
        /// default -1
        /// </summary>
        private const int LLC_ST_ACT_SYNC_ID_DEFAULT = -1;

        /// <summary>
        /// default -1
        /// </summary>
        private const int LLC_ST_ACT_EXT_CAPABILTY_DEFAULT = -1;

        /// <summary>
        /// default 0
        /// </summary>
        private const int LLC_ST_SHDLC_ESTABLISHED_DEFAULT = 0;

        #endregion Constants

        #region Class fields

        /// <summary>
        /// The low level API class
        /// </summary>
        private CComLlc m_comLlc;

        /// <summary>
        /// The coupler that uses this class
        /// </summary>
        private ICoupler m_coupler;

        /// <summary>
        /// True if the LLC is open
        /// </summary>
        internal bool m_isOpen;

        /// <summary>
        /// true if the default values are activated
        /// </summary>
        private int m_actEnable;

        /// <summary>
        /// TS2 connection timeout in millisecond
        /// </summary>
        private int m_actTS2ResTimeout;

        /// <summary>
        /// TS2 disconection timeout in millisecond
        /// </summary>
        private int m_actTS2FrpTimeout;

        /// <summary>
        /// The number of automatic retry when work with high power : high speed
        /// </summary>
        private int m_actRetry;

        /// <summary>
        /// This variable is used to retreive the actual status of ACT
        /// 0 : stopped
        /// 1 : active
        /// </summary>
        private int m_actStatus;

        /// <summary>
        /// power management used for the daughter board
        /// </summary>
        private int m_actPowerMode;

        /// <summary>
        /// window size
        /// </summary>
        private int m_shdlcWsi;

        /// <summary>
        /// extended capacity byte dans gestion struture shdlc
        /// </summary>
        private int m_shdlcEc;

        /// <summary>
        /// maximum duration until receiving ShDLC messages
        /// </summary>
        private int m_shdlcConnectTimeout;

        /// <summary>
        /// time out of reception in milliseconds
        /// </summary>
        private int m_shdlcAckTimeout;

        /// <summary>
        /// timeout of sending
        /// </summary>
        private int m_shdlcTxTimeout;

        /// <summary>
        /// maximum number of retries in case of sending
        /// </summary>
        private int m_shdlcNbTxRetry;

        /// <summary>
        /// timeout unit
        /// </summary>
        private int m_shdlcRxTimeout;

        /// <summary>
        /// maximum number of retries at the time of connection
        /// </summary>
        private int m_shdlcNbConnectRetry;

        /// <summary>
        /// timeout of reception in milliseconds by clt protocol
        /// </summary>
        private int m_cltRxTimeout;

        /// <summary>
        /// timeout of reception in milliseconds by raw protocol
        /// </summary>
        private int m_rawRxTimeout;

        /// <summary>
        /// The mode of shdlc protocol : low is advisable, high is used normally for reduced pcb
        /// </summary>
        private int m_shdlcMode;

        #endregion Class fields


        /// <summary>
        /// Protocol used to lock the serial line
        /// </summary>
        private EChannelIdentifier m_locked = DEFAULT_PROTOCOL_LOCKED;

        /// <summary>
        /// True if the serial line is locked and values Temporarily, 
        /// false otherwise.
        /// </summary>
        private ELockStatus m_status = DEFAULT_LOCK_STATUS;

        #region Constructor

        /// <summary>
        /// Only the cached values are set here. Nothing reaches the firmware until Activate opens
        /// the link and replays them.
        /// </summary>
        internal CRLlc(ICoupler attachedCoupler)
        {
            //Tile of the first open
            m_isOpen = false;

            //Link Layer is always linked to a coupler
            m_coupler = attachedCoupler;

            // Creating the CComLlc does not open it. Open is only called in Activate.
            m_comLlc = GetComLlc(attachedCoupler);

            //Assigning default values, and every time values are set,
            //the request is sent to the com line.
            m_actEnable = LLC_CP_ACT_ENABLE_DEFAULT;
            m_cltRxTimeout = LLC_CP_CLT_RX_TIMEOUT_DEFAULT;
            m_rawRxTimeout = LLC_CP_RAW_RX_TIMEOUT_DEFAULT;
            m_actTS2ResTimeout = LLC_CP_ACT_TS2_RES_TIMEOUT_DEFAULT;
            m_actTS2FrpTimeout = LLC_CP_ACT_TS2_FRP_TIMEOUT_DEFAULT;
            m_actPowerMode = LLC_CP_ACT_POWER_MODE_DEFAULT;
            m_actRetry = LLC_CP_ACT_RETRY_DEFAULT;
            m_shdlcWsi = LLC_CP_SHDLC_WSI_DEFAULT;
            m_shdlcAckTimeout = LLC_CP_SHDLC_ACK_TIMEOUT_DEFAULT;
            m_shdlcConnectTimeout = LLC_CP_SHDLC_CONNECT_TIMEOUT_DEFAULT;
            m_shdlcNbConnectRetry = LLC_CP_SHDLC_NB_CONNECT_RETRY_DEFAULT;
            m_shdlcTxTimeout = LLC_CP_SHDLC_TX_TIMEOUT_DEFAULT;
            m_shdlcNbTxRetry = LLC_CP_SHDLC_NB_TX_RETRY_DEFAULT;
            m_shdlcRxTimeout = LLC_CP_SHDLC_RX_TIMEOUT_DEFAULT;
            m_shdlcMode = LLC_CP_SHDLC_MODE_DEFAULT;
            m_actStatus = LLC_CP_ACT_STATUS_DEFAULT;
            m_shdlcEc = LLC_CP_SHDLC_EC_DEFAULT;
        }

        /// <summary>
        /// Create and configure the Com Link
        /// </summary>
        /// <param name="coupler">the coupler where huis LLC works</param>
        /// <returns>the communication object</returns>
        private CComLlc GetComLlc(ICoupler coupler)
        {
            // The "as" cast gives null for a coupler that does not implement ICouplerInternal, and
            // the next line then throws a NullReferenceException.
            ICouplerInternal c = coupler as ICouplerInternal;
            return new CComLlc(c.Communicator, coupler.CouplerNumber);
        }
        #endregion Constructor
        #region PROPERTIES



        /// <summary>
        /// Indicate if the server part is currently activated to get data from upper software
        /// and to build metaframe.
        /// 
        /// This parameter must be set to 1 to activate the HW part.
        /// </summary>
        public int ActEnable
        {
            get
            {
                return m_actEnable;
            }

            set
            {
                m_actEnable = value;
                // Before Activate the value is only cached; Activate replays it once the link is
                // open.
                if (m_isOpen)
                    m_comLlc.ChangeParameters((int)EParamType.ACT_ENABLE, value, 0);
            }
        }

        /// <summary>
        /// Description : This field is used to set the timeout waiting for the TS2 timer to close.
        /// 	
        /// When the PICC is reset by the reader, we send back an acknowledge, and we start the TS2 timer.
        /// When the PICC receives the first APDU after the new reset the TS2 timer must be closed.
        /// 
        /// This parameter needs to be superior to 100ms because the period of TS2 open depends of the communication
        /// speed and it may open during 25 or 50ms.
        /// </summary>
        public int ActTS2ResTimeout
        {
            get
            {
                return m_actTS2ResTimeout;
            }

            set
            {
                m_actTS2ResTimeout = value;
                // The unit code 2 is ETimeUnit.MILLISECONDS. Count-type parameters send 0 as their
                // unit instead.
                if (m_isOpen)
                    m_comLlc.ChangeParameters((int)EParamType.ACT_TS2_RES_TIMEOUT, value, 2);//ms
            }
        }

        /// <summary>
        /// Description : This field is used to set the timeout waiting for the TS2 timer to open.
        /// 	
        /// When the PICC is reset by the reader, we send back an acknowledge, and we start the TS2 timer.
        /// When the PICC receives the first APDU after the new reset the TS2 timer must be closed.
        /// 
        /// This parameter needs to be superior to 100ms because the period of TS2 open depends of the communication
        /// speed and it may open during 25 or 50ms.
        /// </summary>
        public int ActTS2FrpTimeout
        {
            get
            {
                return m_actTS2FrpTimeout;
            }

            set
            {
                m_actTS2FrpTimeout = value;
                if (m_isOpen)
                    m_comLlc.ChangeParameters((int)EParamType.ACT_TS2_FRP_TIMEOUT, value, 2); //ms
            }
        }

        /// <summary>
        /// Description : This field defines the caller that is activated.
        /// </summary>
        public int ActRetry
        {
            get
            {
                return m_actRetry;
            }

            set
            {
                // On the listed daughterboards, from the listed driver versions on, the value is
                // neither stored nor sent, so ActRetry keeps its previous value.
                bool sendToFirmware = true;

                switch (m_coupler.DaughterBoard.Name)
                {
                    case "C3":
                        // This is a string comparison, not a numeric one. For example,
                        // "1.05".CompareTo("1.04") is greater than 0, so a C3 with driver 1.05
                        // skips the send, while 1.04 still sends.
                        if (m_coupler.DaughterBoard.Version.DriverVersion.CompareTo("1.04") > 0)
                            sendToFirmware = false;
                        break;

                    case "CSWP":
                        if (m_coupler.DaughterBoard.Version.DriverVersion.CompareTo("1.07") > 0)
                            sendToFirmware = false;
                        break;

                    case "MC1":
                        // MC1 and TC3 use >= here, so the boundary version itself already skips
                        // the send. The other boards use >, where the boundary version still
                        // sends.
                        if (m_coupler.DaughterBoard.Version.DriverVersion.CompareTo("1.07") >= 0)
                            sendToFirmware = false;
                        break;

                    case "MX1":
                        if (m_coupler.DaughterBoard.Version.DriverVersion.CompareTo("1.01") > 0)
                            sendToFirmware = false;
                        break;

                    case "TC3":
                        if (m_coupler.DaughterBoard.Version.DriverVersion.CompareTo("1.09") >= 0)
                            sendToFirmware = false;
                        break;

                    case "MP60":
                        if (m_coupler.DaughterBoard.Version.DriverVersion.CompareTo("1.06") > 0)
                            sendToFirmware = false;
                        break;

                    case "MP65":
                        if (m_coupler.DaughterBoard.Version.DriverVersion.CompareTo("1.04") > 0)
                            sendToFirmware = false;
                        break;

                    // Board names that are not listed always store and send the value.
                    default:
                        break;
                }

                if (sendToFirmware)
                {
                    m_actRetry = value;
                    if (m_isOpen)
                        m_comLlc.ChangeParameters((int)EParamType.ACT_RETRY, value, 0);
                }
            }
        }

        /// <summary>
        /// 
        /// Description : This field defines the status for the ACT
        /// </summary>
        public int ActStatus
        {
            get
            {
                // Unlike the other getters, this one reads live from the link while open and
                // ignores m_actStatus. When closed it returns the default 0, not the last value
                // set.
                if (m_isOpen)
                    return m_comLlc.GetParameters((int)EParamType.ACT_STATUS);
                else
                    return LLC_CP_ACT_STATUS_DEFAULT;
            }

            set
            {
                m_actStatus = value;
                if (m_isOpen)
                    m_comLlc.ChangeParameters((int)EParamType.ACT_STATUS, value, 0);
            }
        }

        /// <summary>
        /// Description :  This field  defines the power mode.
        /// 
        /// 0: LOW, 
        /// 1: 13 MHz.
        /// 
        /// default value 1
        /// </summary>
        public int ActPowerMode
        {
            get
            {
                return m_actPowerMode;
            }

            set
            {
                m_actPowerMode = value;
                if (m_isOpen)
                    m_comLlc.ChangeParameters((int)EParamType.ACT_POWER_MODE, value, 0);
            }
        }

        /// <summary>
        /// 
        /// Description : This field defines the window size
        /// </summary>
        public int ShdlcWsi
        {
            get
            {
                return m_shdlcWsi;
            }

            set
            {
                m_shdlcWsi = value;
                if (m_isOpen)
                    m_comLlc.ChangeParameters((int)EParamType.SHDLC_WSI, value, 0);
            }
        }

        /// <summary>
        /// 
        /// Description : This field defines the extended Capacity byte.
        /// 
        /// default -1
        /// </summary>
        public int ShdlcEc
        {
            get { return m_shdlcEc; }
            set
            {
                m_shdlcEc = value;
                if (m_isOpen)
                    m_comLlc.ChangeParameters((int)EParamType.SHDLC_EC, value, 0);
            }
        }

        /// <summary>
        /// Description : This field defines the timeout, as in millisecond,
        /// used by ACT to retrieved a Ipdu at the beginning of the ShDLC frame.
        /// 
        /// default 10
        /// </summary>
        public int ShdlcConnectTimeout
        {
            get { return m_shdlcConnectTimeout; }
            set
            {
                m_shdlcConnectTimeout = value;
                if (m_isOpen)
                    m_comLlc.ChangeParameters((int)EParamType.SHDLC_CONNECT_TIMEOUT, value, 2);
            }
        }

        /// <summary>
        /// 
        /// Description : This field defines the timeout, as in millisecond,
        /// used by ACT to wait for the acknowledge after sending a reset to the IFD.
        /// 
        /// default 0
        /// </summary>
        public int ShdlcAckTimeout
        {
            get
            {
                return m_shdlcAckTimeout;
            }

            set
            {
                m_shdlcAckTimeout = value;
                if (m_isOpen)
                    m_comLlc.ChangeParameters((int)EParamType.SHDLC_ACK_TIMEOUT, value, 2);
            }
        }


        /// <summary>
        /// 
        /// Description : This field defines the timeout for sending data to the IFD,
        /// as in millisecond. By default this value is equal to 10.
        /// 
        /// default 10
        /// </summary>
        public int ShdlcTXTimeout
        {
            get
            {
                return m_shdlcTxTimeout;
            }

            set
            {
                m_shdlcTxTimeout = value;
                if (m_isOpen)
                    m_comLlc.ChangeParameters((int)EParamType.SHDLC_TX_TIMEOUT, value, 2);
            }
        }

        /// <summary>
        /// 
        /// Description :  This field defines the number of retry we must
        /// do after not receiving acknowledge for sending a frame.
        /// 
        /// default 3
        /// </summary>
        public int ShdlcNbTXRetry
        {
            get
            {
                return m_shdlcNbTxRetry;
            }

            set
            {
                m_shdlcNbTxRetry = value;
                if (m_isOpen)
                    m_comLlc.ChangeParameters((int)EParamType.SHDLC_NB_TX_RETRY, value, 0);
            }
        }


        /// <summary>
        /// 
        /// Description :  This field defines the timeout,
        /// as in millisecond, until whi=ch ACT waits for data from the IFD
        /// 
        /// default 10
        /// </summary>
        public int ShdlcRXTimeout
        {
            get
            {
                return m_shdlcRxTimeout;
            }

            set
            {
                m_shdlcRxTimeout = value;
                if (m_isOpen)
                    m_comLlc.ChangeParameters((int)EParamType.SHDLC_RX_TIMEOUT, value, 2);
            }
        }

        /// <summary>
        /// 
        /// Description : This is the number of times ACT needs to check if it receives a frame starting with an I-Block
        /// when a timeout occurs after reception of a low level frame. 
        /// 
        /// default 3
        /// </summary>
        public int ShdlcNbConnectRetry
        {
            get
            {
                return m_shdlcNbConnectRetry;
            }

            set
            {
                m_shdlcNbConnectRetry = value;
                if (m_isOpen)
                    m_comLlc.ChangeParameters((int)EParamType.SHDLC_NB_CONNECT_RETRY, value, 0);
            }
        }

        /// <summary>
        /// Description : This is the maximum time in ms PROTOCOL_CLT waits for receiving data from
        /// the PCD before retrying, if the connection is initialized between the PCD and the PICC.
        /// </summary>
        public int CltRXTimeout
        {
            get
            {
                return m_cltRxTimeout;
            }

            set
            {
                m_cltRxTimeout = value;
                if (m_isOpen)
                    m_comLlc.ChangeParameters((int)EParamType.ACT_CLT_RX_TIMEOUT, value, 2);
            }
        }

        /// <summary>
        /// Description : This is the maximum time in ms RAW waits for receiving data from
        /// the PCD before retrying.
        /// </summary>
        public int RawRXTimeout
        {
            get
            {
                return m_rawRxTimeout;
            }

            set
            {
                m_rawRxTimeout = value;
                if (m_isOpen)
                    m_comLlc.ChangeParameters((int)EParamType.ACT_RAW_RX_TIMEOUT, value, 2);
            }
        }

        /// <summary>
        /// Description : This field defines what is the shdlc mode, 
        /// weither the telegrams are send as usual, or as big frame
        /// at hight speed.
        /// 
        /// 0: Standard,
        /// 1: High Speed.
        /// 
        /// default 0
        /// </summary>
        public int ShdlcMode
        {
            get
            {
                return m_shdlcMode;
            }

            set
            {
                m_shdlcMode = value;
                if (m_isOpen)
                    m_comLlc.ChangeParameters((int)EParamType.SHDLC_MODE, value, 0);
            }
        }

        /// <summary>
        /// gets the window size reported by the coupler at the beginning of the shdlc connection
        /// </summary>
        public int ShdlcWindowSize
        {
            get
            {
                // The value only exists once the link is open, so 0 is returned while closed.
                if (!m_isOpen)
                    return 0;

                return m_comLlc.GetWindowSize();
            }
        }

        /// <summary>
        /// gets the extended status reported by the coupler at the beginning of the shdlc connection
        /// </summary>
        public byte ShdlcEndpointCapabilities
        {
            get
            {
                if (!m_isOpen)
                    return 0;

                return m_comLlc.GetEndpointCapabilities();
            }
        }

        /// <summary>
        /// 
        /// Description : This field is used to get the synchronization id. This field commes in fact from
        /// the HSC and is used to pass the Sync Id to you.
        /// </summary>
        public int SyncId
        {
            get
            {
                // While closed this returns -1, a value no open link is expected to report.
                if (m_isOpen)
                    return m_comLlc.GetStatus((int)EStatus.ACT_SYNCID);
                else
                    return LLC_ST_ACT_SYNC_ID_DEFAULT;
            }
        }

        public int LinkEstablished
        {

            get
            {
                // While closed this returns 0, the same as a link that is not established.
                if (m_isOpen)
                    return m_comLlc.GetStatus((int)EStatus.SHDLC_ESTABLISHED);
                else
                    return LLC_ST_SHDLC_ESTABLISHED_DEFAULT;
            }

        }

        /// <summary>
        /// 
        /// Description : This field is used to get the extended capability. This field commes in fact from
        /// the PCD and is used to pass the Extended Capability to you.
        /// </summary>
        public int ExtendedCapability
        {
            get
            {
                if (m_isOpen)
                    return m_comLlc.GetStatus((int)EStatus.ACT_EXTENDED_CAPABILITY);
                else
                    return LLC_ST_ACT_EXT_CAPABILTY_DEFAULT;
            }
        }
        /// <summary>
        /// Protocol used to lock the serial line
        /// </summary>
        public EChannelIdentifier Locked
        {
            get { return m_locked; }

        }

        /// <summary>
        /// True if the serial line is locked and how.
        /// </summary>
        public ELockStatus Status
        {
            get
            {
                return m_status;
            }
        }
        #endregion // PROPERTIES

        #region Methods

        /// <summary>
        /// This method locks the com line in order to make sure that the ISO7816-L1 com line parameters 
        /// won't be changed when inadvertantly from other applications or scripts controlling the same board.
        /// </summary>
        /// <param name="protocolBlocked">
        /// The BYTE that contains the number of protocol blocked    for SELECTFMP.
        /// The 7 bits defines the following functions :
        /// 
        /// bit 7 : IFD HCP Mod
        /// 
        /// bit 6 : IFD ISO Mod
        /// 
        /// bit 5 : IFD HCP protocol
        /// 
        /// bit 4 : IFD Direct Access to RAW mode
        /// 
        /// bit 3 : IFD TXACK HCP OPC mode
        /// 
        /// bit 1 : IFD Synchronous
        /// 
        /// In case of SELECTED or UNLOCK, this parameter must be 0					
        /// </param>        
        /// <param name="status">
        /// Mode is usually unlock or LockToMode.
        /// Unlock removes the lock on the protocol parameters.
        /// LockToMode blocks the protocol parameters for who wants to change them.
        /// </param>
        /// <param name="delay">
        /// The guard time to wait at the serial line level synchronisation after
        /// the unlock is acknowledged by the coupler.
        /// </param>
        /// <param name="unit">
        /// The unit used for the delay parameter.
        /// </param>
        public void Lock(EChannelIdentifier protocolBlocked, ELockStatus status, int delay, EUnit unit)
        {
            // As in CR7816Ll.Lock, the fields change for every status and each one reaches the
            // coupler; only TEMPORARY also synchronises the data.
            m_locked = protocolBlocked;
            m_status = status;
            m_comLlc.LockChannel(protocolBlocked, status);

            // The synchro is done only on a lock operation
            if (status == ELockStatus.TEMPORARY)
            {
                m_comLlc.SynchronizeData(delay, (int)unit);
            }
        }

        /// <summary>
        /// This method activates the communication.
        /// </summary>
        public void Activate()
        {
            // If Open throws, m_isOpen stays false and nothing below runs.
            m_comLlc.Open();
            //First time we activate the LLC, it's time to send all the default
            //configuration to the coupler firmware

            m_isOpen = true;
            // Each property is assigned its own cached value so that its setter pushes it to the
            // firmware in this order. ShDLC parameters go first, then ACT, then the CLT and RAW
            // timeouts, with the extended capability last.
            this.ShdlcMode = m_shdlcMode;
            this.ShdlcConnectTimeout = m_shdlcConnectTimeout;
            this.ShdlcNbConnectRetry = m_shdlcNbConnectRetry;
            this.ShdlcRXTimeout = m_shdlcRxTimeout;
            this.ShdlcTXTimeout = m_shdlcTxTimeout;
            this.ShdlcAckTimeout = m_shdlcAckTimeout;
            this.ShdlcNbTXRetry = m_shdlcNbTxRetry;
            this.ShdlcWsi = m_shdlcWsi;
            this.ActEnable = m_actEnable;
            this.ActPowerMode = m_actPowerMode;
            this.ActTS2FrpTimeout = m_actTS2FrpTimeout;
            this.ActTS2ResTimeout = m_actTS2ResTimeout;
            // The ActRetry setter's driver-version check also applies here, so on newer boards the
            // retry count is not replayed.
            this.ActRetry = m_actRetry;
            this.CltRXTimeout = m_cltRxTimeout;
            this.RawRXTimeout = m_rawRxTimeout;
            this.ShdlcEc = m_shdlcEc;

            // The link is only switched on after every parameter has been sent, so it starts with
            // the full configuration.
            m_comLlc.On();

        }

        /// <summary>
        /// This method deactivates the communication.
        /// </summary>
        public void Deactivate()
        {
            // Off and Close are only called on an open link, so calling Deactivate twice is
            // harmless. The cached values are kept for the next Activate.
            if (m_isOpen)
            {
                m_comLlc.Off();
                m_comLlc.Close();
            }
            m_isOpen = false;
        }

        /// <summary>
        /// This method permits to reset a protocol and clean all flags. 
        /// The protocol is OFF at the end of this method execution.
        /// </summary>        
        /// <param name="protocol">
        /// The protocol to turn off
        /// For instance: use RLlc.ELlcProtocol.SHDLC to turn off only the ShDLC protocol
        /// </param>
        public void Reset(ELlcProtocol protocol)
        {
            // The protocol enum goes through as its integer value.
            m_comLlc.Reset((int)protocol);
        }

        /// <summary>
        /// This method sends an array of frames on the Ll serial line.
        /// </summary>
        /// <param name="protocol">
        /// The protocol to use to send the frame
        /// For instance: use RLlc.ELlcProtocol.SHDLC to send the frame with SHDLC protocol
        /// </param>
        /// <param name="frames">
        /// The frame to send.
        /// </param>
        public void SendFrames(ELlcProtocol protocol, CFrame[] frames)
        {
            if (frames == null)
            {
                // A null array is rejected. A null element inside the array instead throws
                // NullReferenceException in the loop.
                throw new CMPException(EErrorCode.ParameterOutOfRange, "CRLlc", "SendFrames(CFrame)");
            }

            int[] NBBytesArray = new int[frames.Length];
            byte[][] ByteArray = new byte[frames.Length][];

            // The lengths and byte copies are built index for index, so the frames go out in array
            // order.
            for (int i = 0; i < frames.Length; i++)
            {
                NBBytesArray[i] = frames[i].NBBytes;
                ByteArray[i] = frames[i].ReadData(0, frames[i].NBBytes);
            }

            m_comLlc.SendFrames((int)protocol, frames.Length, NBBytesArray, ByteArray);
        }

        /// <summary>
        /// This method is defined to permit sends H-CP frames instead
        /// of C-Frame, in a fast way.
        /// </summary>
        /// <param name="frames">
        /// H-CP frames to send
        /// </param>       
        public void SendFrames(CHcp[] frames)
        {
            // The CHcp array is handed to the CFrame[] overload through array covariance, and is
            // always sent with SHDLC.
            SendFrames(ELlcProtocol.SHDLC, frames);

        }

        /// <summary>
        /// This method sends a frame on the Ll serial line.
        /// </summary>
        /// <param name="protocol">
        /// The protocol to use to send the frame
        /// For instance: use RLlc.SHDLC to send the frame with SHDLC protocol
        /// </param>
        /// <param name="frame">
        /// The frame to send.
        /// </param>
        /// <returns>
        /// Returns the flags of the frame.
        /// </returns>   
        public string[] SendFrame(ELlcProtocol protocol, CFrame frame)
        {
            if (frame == null)
            {
                throw new CMPException(EErrorCode.ParameterOutOfRange, "CRLlc", "SendFrame(CFrame)");
            }
            // Only the first NBBytes bytes of the frame are sent.
            return m_comLlc.SendFrame((int)protocol, frame.ReadData(0, frame.NBBytes), frame.NBBytes);
        }

        /// <summary>
        /// This method is defined to permit send H-CP frames instead
        /// of C-Frame.
        /// </summary>
        /// <param name="frame">
        /// H-CP frame to send
        /// </param>
        /// <returns>
        /// Returns the flags of the frame.
        /// </returns> 
        public string[] SendFrame(CHcp frame)
        {

            // A null frame is rejected by the overload called here, with its "SendFrame(CFrame)"
            // message.
            return SendFrame(ELlcProtocol.SHDLC, frame);
        }



        /// <summary>
        /// This method receives an array of frames from the Ll serial line.
        /// Not only we receive the frame but also the flags associated with the frame
        /// are put inside the CFrame.
        /// </summary>
        /// <param name="protocol">
        /// The protocol to use to send the frame
        /// For instance: use RLlc.ELlcProtocol.SHDLC to receive the frame with SHDLC protocol
        /// </param>
        /// <returns>
        /// The frame received.
        /// </returns>
        public CFrame ReceiveFrame(ELlcProtocol protocol)
        {
            CFrame frame;
            byte[] receivedFrame = m_comLlc.ReadFrame((int)protocol);

            // A null read gives a null frame, so callers must check for it before use.
            if (receivedFrame != null)
            {
                frame = new CFrame();
                frame.WriteData(0, receivedFrame, receivedFrame.Length);
            }
            else
                frame = null;

            return frame;
        }

        #endregion Methods

    }
}
