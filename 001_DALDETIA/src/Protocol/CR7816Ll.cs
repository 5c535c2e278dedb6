using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.Coupler;

namespace DALDETIA.Protocol
{
    /// <summary>
    /// Implementation of IR7816Ll that gives access to the ISO7816-Ll send/receive level API of the Coupler SDK.
    /// 
    /// This class is used in the coupler model for the protocol access.
    /// If you want to access it, use the property R7816Ll of the corresponding Coupler object.
    /// For example:
    /// 
    /// CR7816Ll R7816L1 = (CR7816Ll) myCoupler.R7816Ll;
    /// </summary>
    public class CR7816Ll : IR7816Ll
    {
        /// <summary>
        /// Convention by default on the serial link.
        /// </summary>
        private const EConvention DEFAULT_CONVENTION = EConvention.Direct;

        /// <summary>
        /// The default parity checking is even on the serial link.
        /// </summary>
        private const EParity DEFAULT_PARITY = EParity.Even;

        /// <summary>
        /// The default parity checking is enabled on the serial link.
        /// </summary>
        private const bool DEFAULT_RXERROR = true;

        /// <summary>
        /// Default ETU width : 372 clock cycles
        /// </summary>
        private const int DEFAULT_ETU_WIDTH = 372;

        /// <summary>
        /// Clock high
        /// 
        /// </summary>
        private const int CLOCK_STOPHIGH = 12;
        /// <summary>
        /// Clock low
        /// </summary>
        private const int CLOCK_STOPLOW = 13;
        /// <summary>
        /// Clock start
        /// </summary>
        private const int CLOCK_RESUME = 14;
        /// <summary>
        /// Default TG value 
        /// </summary>

        private const int DEFAULT_TG = 1860;
        /// <summary>
        /// Default TH value
        /// </summary>

        private const int DEFAULT_TH = 700;
        /// <summary>
        /// Default clock state
        /// </summary>
        private const int DEFAULTCLOCKSTATE = 14;

        /// <summary>
        /// These are the integer forms of the parity-check flag passed to SetParity.
        /// </summary>
        private const int ON = 1;
        private const int OFF = 0;


        /// <summary>
        /// Default protocol used to lock the com link
        /// </summary>
        private const EChannelIdentifier DEFAULT_PROTOCOL_LOCKED = EChannelIdentifier.Iso;

        /// <summary>
        /// Default lock status when using the lock method
        /// </summary>
        private const ELockStatus DEFAULT_LOCK_STATUS = ELockStatus.TEMPORARY;
        /// <summary>
        /// Delay to wait for the answer of the coupler when we change the serial link settings
        /// </summary>
        private const int delay = 280;

        /// <summary>
        /// The low level API class
        /// </summary>
        private CComIso m_comIso;
        /// <summary>
        /// By default, this object is initialized by the constructor to correspond to the default com line configuration.
        /// </summary>
        private int m_etuWidth = DEFAULT_ETU_WIDTH;
        /// <summary>
        /// In which channel is the com link currently locked ?
        /// Is the com link locked temporarily or definitively ? 
        /// 
        /// Be careful: these 2 properties are only initialized after the first call to the Lock method.
        /// </summary>
        private EChannelIdentifier m_locked = DEFAULT_PROTOCOL_LOCKED;
        /// <summary>
        /// These mirror the last values sent through Lock and ClockStop. They are not read back
        /// from the reader.
        /// </summary>
        private ELockStatus m_status = DEFAULT_LOCK_STATUS;
        private int m_tg = DEFAULT_TG;
        private int m_th = DEFAULT_TH;
        private EClockStop m_state = EClockStop.Resume;
        private bool m_parityErrorCheck = DEFAULT_RXERROR;
        private EParity m_parity = DEFAULT_PARITY;
        private EConvention m_convention = DEFAULT_CONVENTION;
        #region Constructor


        /// <summary>
        /// Build a communication layer object,
        /// corresponding to the ISO7816-Ll protocol.
        /// </summary>
        /// <param name="comIso">
        /// The low level API class.
        /// </param>
        internal CR7816Ll(CComIso comIso)
        {
            // No hardware call is made here, so the cached fields hold the class defaults and not
            // the real state of the reader. They only follow the hardware once the setters or
            // methods below are called.
            m_comIso = comIso;

            //Nothing more to do, the default values are already initialized
            //We can't simply call the public properties because we don't know what
            //is the daughterboard type at this time.
            //This object must be created first because we want to use it in the Coupler initialization

        }

        #endregion Constructor

        #region properties

        /// <summary>
        /// The width of an Elementary Time Unit.
        /// This parameter is used both in Direct and Inverse convention and is expressed in clock cycles.
        /// </summary>
        public int EtuWidth
        {
            get
            { return m_etuWidth; }
            set
            {
                // The field is stored before the send, so if SetETUWidth throws, EtuWidth reports
                // a width the reader never got.
                m_etuWidth = value;
                // This goes to the reader straight away, with no range check on this side.
                m_comIso.SetETUWidth(value);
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
        /// True if the serial line is locked and values Temporarily, 
        /// false otherwise.
        /// </summary>
        public ELockStatus Status
        {
            get
            {
                return m_status;
            }
        }

        /// <summary>
        /// True if the parity error checking on reception is enabled.
        /// </summary>
        public bool ParityErrorCheckEnabled
        {
            get
            { return m_parityErrorCheck; }
        }

        /// <summary>
        /// Value of the parity used in transmission or reception mode.
        /// The legal values are:
        ///    PARITY_NONE    (0)        -Parity is none on the bits
        ///    PARITY_ODD     (1)        -Parity is odd on the bits
        ///    PARITY_EVEN    (2)        -Parity is even on the bits
        /// </summary>
        public EParity Parity
        {
            get
            { return m_parity; }
        }


        /// <summary>
        /// The convention used on the link to represent the bit value '1'.
        /// or affects the bit value '1' "on convention".
        /// The str values are:
        ///   SMARTCARD.NONE       (0)        - No electrical level is allocated to the logical value '1' of a bit
        ///   SMARTCARD.HIGH       (1)        - The electrical level allocated to the logical value '1' of a bit is HIGH
        ///   SMARTCARD.LOW        (2)        - The electrical level allocated to the 'value '1' of a bit is LOW
        ///   SMARTCARD.DIRECT     (3)        - Data are sent in direct convention, meaning the electrical level allocated to the logical value '1' of a bit is HIGH
        ///   SMARTCARD.INVERSE    (4)        - Data are sent in direct convention, meaning the electrical level allocated to the logical value '1' of a bit is LOW
        /// 
        /// </summary>
        public EConvention Convention
        {
            get
            { return m_convention; }
            set
            {
                // The reader is updated first and the field only after it, so a failed send leaves
                // Convention at its old value.
                m_comIso.SetConvention((int)value);
                m_convention = value;
            }
        }

        /// <summary>
        /// The Information Field Size for card supported in T=1.
        /// This parameter is used to define the maximum size of the APDU Response.
        /// </summary>
        public byte IFSC
        {
            // Not cached here; every read and write goes through to CComIso, so it reflects that
            // object's current value.
            get
            { return m_comIso.IFSCValue; }
            set
            { m_comIso.IFSCValue = value; }
        }

        /// <summary>
        /// The Information Field Size for device supported in T=1.
        /// This parameter is used to define the maximum size of the APDU Command.
        /// </summary>
        public byte IFSD
        {
            get
            { return m_comIso.IFSDValue; }
            set
            { m_comIso.IFSDValue = value; }
        }

        public int InitialWaitingTime
        {
            get
            { return m_comIso.InitialWaitingTime; }
            set
            { m_comIso.InitialWaitingTime = value; }
        }

        public uint BlockWaitingTime
        {
            get
            { return m_comIso.BlockWaitingTime; }
            set
            { m_comIso.BlockWaitingTime = value; }
        }

        public uint CharacterWaitingTime
        {
            get
            { return m_comIso.CharacterWaitingTime; }
            set
            { m_comIso.CharacterWaitingTime = value; }
        }

        public uint WorkWaitingTime
        {
            get
            { return m_comIso.WorkWaitingTime; }
            set
            { m_comIso.WorkWaitingTime = value; }
        }

        public int BlockGuardTime
        {
            get
            { return m_comIso.BlockGuardTime; }
            set
            { m_comIso.BlockGuardTime = value; }
        }

        /// <summary>
        /// The extra guard time associated with the guard time.
        /// </summary>
        public int ExtraGuardTime
        {
            get
            { return m_comIso.ExtraGuardTime; }
            set
            { m_comIso.ExtraGuardTime = value; }
        }

        /// <summary>
        /// The number of character to receive before the endSignal of ATR is received.
        /// </summary>
        public uint AwaitedATRCharNumber
        {
            get
            { return m_comIso.AwaitedATRCharNumber; }
            set
            { m_comIso.AwaitedATRCharNumber = value; }
        }

        /// <summary>
        /// The default ETU calculated at the beginning of the card O/S emitting the ATR
        /// </summary>
        public int InitialETU
        {
            get
            { return m_comIso.InitialETU; }
            set
            { m_comIso.InitialETU = value; }
        }

        /// <summary>
        /// The number of clock pulses before the card returns the answer to reset.
        /// </summary>
        public int MaxClkAtr
        {
            get
            { return m_comIso.MaxClkAtr; }
            set
            { m_comIso.MaxClkAtr = value; }
        }

        /// <summary>
        /// The low state duration of the reset signal Low.
        /// </summary>
        public int ResetLowTime
        {
            get
            { return m_comIso.ResetLowTime; }
            set
            { m_comIso.ResetLowTime = value; }
        }

        /// <summary>
        /// The tuning of the error signal handling.
        /// </summary>
        public bool ErrorSignalHandling
        {
            get
            { return m_comIso.ErrorSignalHandling; }
            set
            { m_comIso.ErrorSignalHandling = value; }
        }

        #endregion properties

        #region methods

        /// <summary>
        /// This method locks the com line in order to make sure that the ISO7816-L1 com line parameters 
        /// won't be changed when inadvertantly from other applications or scripts controlling the same board.
        /// The connexion is locked TEMPORARLY or DEFINITLY.
        /// 
        /// Lock status
        /// EChannelIdentifier.Hcp              Locked in ICCD HCP Mode
        /// EChannelIdentifier.Iso              Locked in ISO Mode
        /// EChannelIdentifier.ICCDSynchronous Locked in ICCD Mode Synchronous
        /// 
        /// Associated values for lock status :
        /// ELockStatus.Unlocked             Unlock command in SELECTED, UNLOCKALL or COLD_RESET Mode 
        /// ELockStatus.Temporary            Lock command in SELECTED or COLD_RESET Mode. No other synchronous command can access to the smartcard.
        /// ELockStatus.Final                LOCK command in SELECTED or COLD_RESET Mode. No other command can access to the smartcard (even asynchronous command).
        /// 
        /// Attention: the method Unlock and LockExclusive are no more available in comIso, ComHcp and ComSync.
        /// </summary>
        /// <param name="protocolBlocked">
        /// The BYTE that contains the number of protocol blocked    for SELECTFMP.
        /// The 7 bits defines the following functions :
        /// 
        /// bit 7 : IFD HCP Mode
        ///        0   :   IFD HCP mode is enabled
        ///        1   :   IFD HCP mode is disabled
        /// 
        /// bit 6 : IFD ISO Mode
        ///        0   :   IFD ISO mode is enabled
        ///        1   :   IFD ISO mode is disabled
        /// 
        /// bit 5 : IFD HCP protocol
        ///        0   :   IFD HCP  protocol is enabled
        ///        1   :   IFD HCP  protocol is disabled
        /// 
        /// bit 4 : IFD Direct Access to RAW Mode
        ///        0   :   IFD   protocol is enabled
        ///        1   :   IFD   protocol is disabled
        /// 
        /// bit 3 : IFD TXACK HCP OPC Mode
        ///        0   :   IFD TXACK HCP OPC mode is enabled
        ///        1   :   IFD TXACK HCP OPC mode is disabled
        ///        
        /// bit 1 : IFD Synchronous
        ///        0   :   IFD   protocol is enabled
        ///        1   :   IFD   protocol is disabled
        /// In case of SELECTED or UNLOCK, this parameter must be 0
        /// 
        /// </param>
        /// <param name="status">
        /// The mode of the locking mechanism.
        /// </param>
        /// <param name="delay">
        /// The guard time to wait at the serial line level synchronisation after the unlock is acknowledged by the coupler.
        /// </param>
        /// <param name="unit">
        /// The unit used for the delay parameter.
        /// </param>
        public void Lock(EChannelIdentifier protocolBlocked, ELockStatus status, int delay, EUnit unit)
        {
            // The fields are updated for every status, and the coupler is told of each one; only
            // TEMPORARY also synchronises the data.
            m_locked = protocolBlocked;
            m_status = status;

            // The channel lock has to be in place before the synchronisation, so the guard
            // delay is counted from a locked link.
            m_comIso.LockChannel(protocolBlocked, status);

            // The synchro is done only on a lock operation
            if (status == ELockStatus.TEMPORARY)
            {
                // The unit is passed as its enum number and delay is passed unchanged, so both
                // must match what the coupler expects for that unit.
                m_comIso.SynchronizeData(delay, (int)unit);
            }
            // unlock doesn't need a synchro
        }

        /// <summary>
        /// This method is used to set/reset the clock stop.
        /// The com link must be locked in ISO protocol.
        /// </summary>
        /// <param name="ClockState">
        /// The clock stop state.
        /// The legal values are:
        ///    CLOCK_STOPHIGH   (12)    -Stops the clock at high level
        ///    CLOCK_STOPLOW    (13)    -Stops the clock at low level
        ///    CLOCK_RESUME     (14)    -Resume the clock to operational frequency
        ///    
        /// </param>
        /// <param name="tg">
        /// The clock guard period (from 12->13 or inverse).
        /// This parameter is used to respect the protocol standards.
        /// </param>
        /// <param name="th">
        /// The clock low level period.
        /// </param>
        /// <param name="AutoStop">
        /// Determines if the clock must be stopped automatically before the card deactivation.
        /// </param>
        public void ClockStop(EClockStop ClockState, int tg, int th, bool AutoStop)
        {
            // The fields are stored before SetClockStop, so a failing call still leaves the new
            // state, TG and TH in this object.
            m_state = ClockState;
            m_tg = tg;
            m_th = th;
            // The enum is cast to int and then to uint, so the coupler receives its numeric value.
            // With the constants above, that is 12 for stop high, 13 for stop low and 14 for
            // resume.
            m_comIso.SetClockStop((uint)(int)m_state, m_tg, m_th, AutoStop);
        }

        /// <summary>
        /// This method is used to set/reset the clock stop.
        /// The com link must be locked in ISO protocol.
        /// </summary>
        /// <param name="ClockState">
        /// The clock stop state.
        /// The legal values are:
        ///    CLOCK_STOPHIGH   (12)    -Stops the clock at high level
        ///    CLOCK_STOPLOW    (13)    -Stops the clock at low level
        ///    CLOCK_RESUME     (14)    -Resume the clock to operational frequency
        ///    
        /// </param>
        /// <param name="tg">
        /// The clock guard period (from 12->13 or inverse).
        /// This parameter is used to respect the protocol standards.
        /// </param>
        /// <param name="th">
        /// The clock low level period.
        /// </param>
        public void ClockStop(EClockStop ClockState, int tg, int th)
        {
            m_state = ClockState;
            m_tg = tg;
            m_th = th;
            // This overload sends no AutoStop flag, so the coupler's own handling of that option
            // applies.
            m_comIso.SetClockStop((uint)(int)m_state, m_tg, m_th);
        }

        /// <summary>
        /// For debug purpose only, this method is used to get the processing time of the card.
        /// </summary>
        /// <param name="param">
        /// Stop the stopwatch and collect the result, or start the stopwatch.
        /// </param>
        /// <returns>
        /// The processing time when the stopwatch stops or 0.
        /// </returns>
        public int StopWatch(R7816Ll.EStopWatch param)
        {
            // This returns whatever CComIso reports; per the summary, that is the time only when
            // the stopwatch is stopped.
            return m_comIso.StopWatch((int)param);
        }

        /// <summary>
        /// For debug purpose, with precise time base, this method is used to create a clock between t1 and t2 for a specific time.
        /// </summary>
        /// <param name="tearingTime">
        /// The antitearing time in nanosecond.
        /// </param>
        public void AntiTearing_ns(uint tearingTime)
        {
            m_comIso.AntiTearing_ns(tearingTime);
        }

        /// <summary>
        /// For debug purpose, this method is used to create clock cycles between t1 and t2 states of the smart card.
        /// </summary>
        /// <param name="clockCount">
        /// The count of clock edges to generate.
        /// </param>
        public void AntiTearing(int clockCount)
        {
            m_comIso.AntiTearing(clockCount);
        }


        /// <summary>
        /// This method is used to tune the parity on the link level.
        /// </summary>
        /// <param name="RxTxParity">
        /// The parity kind to use on the link
        /// </param>
        /// <param name="parityErrorCheck">
        /// The parity checking.
        /// </param>
        public void SetParity(EParity RxTxParity, bool parityErrorCheck)
        {
            // The bool is turned into the ON/OFF integers (1 or 0) that the low-level call
            // expects.
            int er;
            if (parityErrorCheck)
            {
                er = ON;
            }
            else
            {
                er = OFF;
            }
            // The parity and the check flag are only cached after the send, so on failure the
            // Parity and ParityErrorCheckEnabled getters keep their old values.
            m_comIso.SetParity((int)RxTxParity, er);
            m_parity = RxTxParity;
            m_parityErrorCheck = parityErrorCheck;
        }

        /// <summary>
        /// Send an IFS_Request command to the card.
        /// </summary>
        /// <param name="IFSValue">
        /// The IFS to send in the IFS_Request command.
        /// </param>
        public void SendIFSRequest(byte IFSValue)
        {
            m_comIso.SendIFSRequest(IFSValue);
        }

        /// <summary>
        /// Set the number of clock cycles (3 &lt;= clocklCount &lt;= 18400) to allow specific ETU code
        /// with more flexibility
        /// </summary>
        /// <param name="etu"> new etu value in clock cycles number</param>
        /// <param name="clock"> new rgmiISOGuardClock value to apply</param>

        public void SetGuardTime(int etu, int clock)
        {
            // The values are passed through without checking the documented 3 to 18400 range.
            m_comIso.SetGuardTime(etu, clock);
        }

        /// <summary>
        /// Flush the buffers of the com link.
        /// </summary>
        /// <param name="flag">
        /// The buffers to flush.
        /// </param>
        public void Flush(EIoFlushFlag flag)
        {
            // The flag selects which buffers CComIso empties.
            m_comIso.Flush(flag);
        }
        #endregion
    }
}
