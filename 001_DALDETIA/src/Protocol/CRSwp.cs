/*
 * Wraps one SWP link of a coupler in a CComSwp built from that coupler's communicator and coupler
 * number. Apart from the Locked and Status getters, which return values kept in this object, every
 * operation forwards to that CComSwp. Link parameters and I/O status are read and written by
 * integer id, and each parameter write also sends a unit code that tells the lower layer how to
 * read the value. Open opens the link and then writes four default parameters. Frames are sent as
 * their whole byte content, and received bytes are wrapped in a new frame.
 */
using MPModel.Enums;
using MPModel.Exceptions;
using DALDETIA.Coupler;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.Protocol.R7816Ll;
using DALDETIA.SmartCard;
using DALDETIA.SmartCard.PLlc;
using DALDETIA.Tools;

namespace DALDETIA.Protocol
{
    /// <summary>
    ///   Access to the SWP link of a coupler.
    /// </summary>
    public class CRSwp : IRSwp
    {
        private const int BLOCKINGMODE_DEFAULT = 1;
        private const int TIMEOUT_DEFAULT = 1000;
        /// <summary>
        /// Written through the ActivationTime setter, which sends it with the microseconds unit, so
        /// the default activation time is 50000 µs (50 ms).
        /// </summary>
        private const int ACTIVATION_TIME_DEFAULT = 50000;
        private const int TRANSFER_MODE_DEFAULT = 1;
        /// <summary>
        /// Until Lock is first called, Locked and Status report these defaults; they are set here
        /// and never read back from the coupler.
        /// </summary>
        private const EChannelIdentifier DEFAULT_PROTOCOL_LOCKED = EChannelIdentifier.Swp;
        private const ELockStatus DEFAULT_LOCK_STATUS = ELockStatus.Locked;
        private const int delay = 120;

        private CComSwp m_comSwp;
        private EChannelIdentifier m_locked = DEFAULT_PROTOCOL_LOCKED;
        private ELockStatus m_status = DEFAULT_LOCK_STATUS;

        internal CRSwp(ICoupler attachedCoupler)
        {
            m_comSwp = GetComSwp(attachedCoupler);
        }

        private CComSwp GetComSwp(ICoupler coupler)
        {
            // The coupler must implement ICouplerInternal; otherwise the as cast gives null and
            // reading Communicator throws a NullReferenceException.
            ICouplerInternal couplerInternal = coupler as ICouplerInternal;
            return new CComSwp(couplerInternal.Communicator, coupler.CouplerNumber);
        }

        /// <summary>
        ///   Channel that is locked.
        /// </summary>
        public EChannelIdentifier Locked
        {
            get { return m_locked; }
        }

        /// <summary>
        ///   Current lock status.
        /// </summary>
        public ELockStatus Status
        {
            get { return m_status; }
        }

        /// <summary>
        ///   Locks a channel and synchronizes the data after the given delay.
        /// </summary>
        public void Lock(EChannelIdentifier protocolBlocked, ELockStatus status, int delay, EUnit unit)
        {
            // Both fields are assigned before the coupler call, so if LockChannel throws, Locked
            // and Status already report the requested values.
            m_locked = protocolBlocked;
            m_status = status;
            m_comSwp.LockChannel(protocolBlocked, status);
            // Data is synchronized only when locking; for any other status, delay and unit are
            // ignored. The unit goes down as its EUnit integer value.
            if (status == ELockStatus.Locked)
            {
                m_comSwp.SynchronizeData(delay, (int)unit);
            }
        }

        public int BlockingMode
        {
            get { return m_comSwp.GetParameters((int)EParamType.blockingMode); }
            // Unitless parameter, so it is written with ETimeUnit.None.
            set { m_comSwp.ChangeParameters((int)EParamType.blockingMode, value, (int)ETimeUnit.None); }
        }

        public int Timeout
        {
            get { return m_comSwp.GetParameters((int)EParamType.timeout); }
            // The value is written with the milliseconds unit; the getter returns whatever the
            // link reports for parameter id 2.
            set { m_comSwp.ChangeParameters((int)EParamType.timeout, CMathConvert.ToInt32((decimal)value), (int)ETimeUnit.Milliseconds); }
        }

        public int ActivationTime
        {
            get { return m_comSwp.GetParameters((int)EParamType.activationTime); }
            // The setter always sends microseconds; SetActivationTime below lets the caller choose
            // the unit instead.
            set { m_comSwp.ChangeParameters((int)EParamType.activationTime, value, (int)ETimeUnit.Microseconds); }
        }

        public void SetActivationTime(int time, EUnit unit)
        {
            // The EUnit integer value is sent in the unit slot where the properties send an
            // ETimeUnit code.
            m_comSwp.ChangeParameters((int)EParamType.activationTime, time, (int)unit);
        }

        public int TransferMode
        {
            get { return m_comSwp.GetParameters((int)EParamType.transferMode); }
            set { m_comSwp.ChangeParameters((int)EParamType.transferMode, value, (int)ETimeUnit.None); }
        }

        public int ResumeP2
        {
            get { return m_comSwp.GetParameters((int)EParamType.ResumeP2); }
            set { m_comSwp.ChangeParameters((int)EParamType.ResumeP2, value, (int)ETimeUnit.None); }
        }

        public int ResumeP3
        {
            get { return m_comSwp.GetParameters((int)EParamType.ResumeP3); }
            set { m_comSwp.ChangeParameters((int)EParamType.ResumeP3, value, (int)ETimeUnit.None); }
        }

        public int IOStatus
        {
            // The three I/O properties each query a fresh status value by EStatus code on every
            // read; nothing is cached.
            get { return m_comSwp.Status((int)EStatus.IOSTAT); }
        }

        public int IORead
        {
            get { return m_comSwp.Status((int)EStatus.IOREAD); }
        }

        public int IOWrite
        {
            get { return m_comSwp.Status((int)EStatus.IOWRITE); }
        }

        /// <summary>
        ///   Opens the link and applies the default parameters.
        /// </summary>
        public void Open()
        {
            m_comSwp.Open();
            // Defaults are written only after the link is open, and each assignment goes through a
            // setter that issues its own ChangeParameters call.
            ActivationTime = ACTIVATION_TIME_DEFAULT;
            BlockingMode = BLOCKINGMODE_DEFAULT;
            Timeout = TIMEOUT_DEFAULT;
            TransferMode = TRANSFER_MODE_DEFAULT;
        }

        public void Close()
        {
            m_comSwp.Close();
        }

        public void Activate()
        {
            m_comSwp.On();
        }

        public void Deactivate()
        {
            m_comSwp.Off();
        }

        public void IoActivate()
        {
            m_comSwp.IoActivate();
        }

        public void IoDeactivate()
        {
            m_comSwp.IoDeactivate();
        }

        public void Flush(ESwpFlushFlag flag)
        {
            m_comSwp.Flush(flag);
        }

        public void SendBits(CFrame frame, int nbBits)
        {
            // A null frame is rejected with ERR_NULL_PARAMETER before anything reaches the link.
            if (frame == null)
            {
                throw new CMPException(EErrorCode.ERR_NULL_PARAMETER, "CRSwp", "SendBits(CFrame, int)", null);
            }
            // The whole frame from offset 0 is read out, and its byte count is passed alongside
            // nbBits.
            m_comSwp.SendBits(frame.ReadData(0, frame.NBBytes), frame.NBBytes, nbBits);
        }

        public void SendFrame(CFrame frame)
        {
            if (frame == null)
            {
                throw new CMPException(EErrorCode.ERR_NULL_PARAMETER, "CRSwp", "SendFrame(CFrame)", null);
            }
            m_comSwp.SendFrame(frame.ReadData(0, frame.NBBytes), frame.NBBytes);
        }

        public void SendFrame(CLpdu frame)
        {
            // Delegates to the CFrame overload, so the same null check and full-frame send apply.
            SendFrame((CFrame)frame);
        }

        public void SendFrameCRC(CFrame frame, string CRC)
        {
            if (frame == null)
            {
                throw new CMPException(EErrorCode.ERR_NULL_PARAMETER, "CRSwp", "SendFrameCRC(CFrame,CRC)", null);
            }
            // The CRC string is passed on unchanged; the frame bytes are read the same way as in
            // SendFrame.
            m_comSwp.SendFrameCRC(frame.ReadData(0, frame.NBBytes), frame.NBBytes, CRC);
        }

        /// <summary>
        ///   Reads a frame from the link.
        /// </summary>
        /// <returns> The received frame, or null if nothing was read. </returns>
        public CFrame ReceiveFrame()
        {
            CFrame frame;
            byte[] data = m_comSwp.ReadFrame();
            // A null read gives a null frame, while an empty array still gives a non-null, empty
            // frame.
            if (data != null)
            {
                frame = new CFrame();
                frame.WriteData(0, data, data.Length);
            }
            else
            {
                frame = null;
            }
            return frame;
        }

        public int StopWatch(EStopWatch param)
        {
            return m_comSwp.StopWatch((int)param);
        }

        public void AntiTearing(uint tearingTime)
        {
            m_comSwp.AntiTearing(tearingTime);
        }

        /// <summary>
        /// Integer ids sent as the parameter type to GetParameters and ChangeParameters.
        /// </summary>
        private enum EParamType
        {
            blockingMode = 1,
            timeout = 2,
            activationTime = 4,
            transferMode = 5,
            Vc6 = 6,
            ResumeP2 = 7,
            ResumeP3 = 8,
        }

        private enum EStatus
        {
            IOREAD = 1,
            IOWRITE = 2,
            IOSTAT = 3,
        }

        /// <summary>
        /// Unit codes sent with every parameter write; None marks a value that is not a time.
        /// </summary>
        private enum ETimeUnit
        {
            None = 0,
            Seconds = 1,
            Milliseconds = 2,
            Microseconds = 3,
        }
    }
}
