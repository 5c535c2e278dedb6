using MPModel.Exceptions;
using DALDETIA.Coupler;
using DALDETIA.CyriRia;
using DALDETIA.SmartCard;
using DALDETIA.SmartCard.PLlc;
using DALDETIA.Tools;

namespace DALDETIA.Protocol
{
    /// <summary>
    /// implements the S2 protocol
    /// </summary>
    public class CSSwp: ISSwp
    {
        #region const fields
        /// <summary>
        /// default value for parameter blockingMode
        /// </summary>
        private const int BLOCKINGMODE_DEFAULT = 1;
        /// <summary>
        /// default time out in milliseconds
        /// </summary>
        private const int TIMEOUT_DEFAULT = 1000;
        /// <summary>
        /// default value for parameter transferMode
        /// </summary>
        private const int TRANSFER_MODE_DEFAULT = 1;
        /// <summary>
        /// Default threshold value
        /// </summary>
        private const int THRESHOLD_DEFAULT = 400000;
        #endregion

        #region enums
        /// <summary>
        /// S2 protocol parameters type
        /// </summary>
        private enum EParamType
        {
            /// <summary>
            /// blocking mode
            /// </summary>
            blockingMode = 1,
            /// <summary>
            /// time out value
            /// </summary>
            timeout = 2,
            /// <summary>
            /// activation time value
            /// </summary>
            activationTime = 4,
            /// <summary>
            /// transfer mode value
            /// </summary>
            transferMode = 5,
            /// <summary>
            /// S2 Delay
            /// </summary>
            s2Delay = 7,
            /// <summary>
            /// S2 Bit Duration
            /// </summary>
            s2BitDuration = 8,
            /// <summary>
            /// S2 Resume Time
            /// </summary>
            s2ResumeTime = 6
        }

        /// <summary>
        /// Values are the status selectors passed to Status.
        /// </summary>
        private enum EStatus
        {
            IOREAD = 1,
            IOWRITE = 2,
            IOSTAT = 3
        }

        /// <summary>
        /// Order gives None 0, Seconds 1, Milliseconds 2, Microseconds 3; the integer is sent as
        /// the unit.
        /// </summary>
        private enum ETimeUnit
        {
            None,
            Seconds,
            Milliseconds,
            Microseconds
        }

        #endregion

        #region constructor
        /// <summary>
        /// builds a CSSwp object with specified parameters
        /// </summary>
        /// <param name="attachedCoupler">coupler</param>
        internal CSSwp(ICoupler attachedCoupler)
        {
            // The coupler must implement ICouplerInternal, otherwise GetComSwp fails on a null
            // reference.
            m_comSwp = GetComSwp(attachedCoupler);
        }
        #endregion

        #region members
        /// <summary>
        /// com object for the protocol
        /// </summary>
        private CComSwp m_comSwp;
        #endregion

        #region properties
        /// <summary>
        /// get the Blocking mode
        /// </summary>
        public int BlockingMode
        {
            // Reads and writes go straight to the device; nothing is cached here.
            get { return m_comSwp.GetParameters((int)EParamType.blockingMode); }
            set { m_comSwp.ChangeParameters((int)EParamType.blockingMode, value, (int)ETimeUnit.None); }
        }

        /// <summary>
        /// get the time out value
        /// </summary>
        public int Timeout
        {
            get { return m_comSwp.GetParameters((int)EParamType.timeout); }
            // The only parameter sent with a millisecond unit.
            set { m_comSwp.ChangeParameters((int)EParamType.timeout, CMathConvert.ToInt32((decimal)value), (int)ETimeUnit.Milliseconds); }
        }

        /// <summary>
        /// get the transfer mode
        /// </summary>
        public int TransfertMode
        {
            get { return m_comSwp.GetParameters((int)EParamType.transferMode); }
            set { m_comSwp.ChangeParameters((int)EParamType.transferMode, value, (int)ETimeUnit.None); }
        }

        /// <summary>
        /// get IO status
        /// </summary>
        public int IOStatus
        {
            get { return m_comSwp.Status((int)EStatus.IOSTAT); }
        }

        /// <summary>
        /// get IO read status
        /// </summary>
        public int IORead
        {
            get { return m_comSwp.Status((int)EStatus.IOREAD); }
        }

        /// <summary>
        /// get IO write status
        /// </summary>
        public int IOWrite
        {
            get { return m_comSwp.Status((int)EStatus.IOWRITE); }
        }

        /// <summary>
        /// get/set the S2 delay
        /// </summary>
        public int S2Delay
        {
            get { return m_comSwp.GetParameters((int)EParamType.s2Delay); }
            set { m_comSwp.ChangeParameters((int)EParamType.s2Delay, value, (int)ETimeUnit.None); }
        }

        /// <summary>
        /// get/set the S2 bit duration
        /// </summary>
        public int S2BitDuration
        {
            get { return m_comSwp.GetParameters((int)EParamType.s2BitDuration); }
            set { m_comSwp.ChangeParameters((int)EParamType.s2BitDuration, value, (int)ETimeUnit.None); }
        }

        /// <summary>
        /// get/set the S2 resume time
        /// </summary>
        public int S2ResumeTime
        {
            get { return m_comSwp.GetParameters((int)EParamType.s2ResumeTime); }
            set { m_comSwp.ChangeParameters((int)EParamType.s2ResumeTime, value, (int)ETimeUnit.None); }
        }

        #endregion

        #region methods
        /// <summary>
        /// open the channel
        /// </summary>
        public void Open()
        {
            m_comSwp.Open();
        }

        /// <summary>
        /// close the channel
        /// </summary>
        public void Close()
        {
            m_comSwp.Close();
        }

        /// <summary>
        /// activate the protocol
        /// </summary>
        public void Activate()
        {
            // Starts with fixed argument 255.
            m_comSwp.SimulatorStart(255);
        }

        /// <summary>
        /// deactivate the protocol
        /// </summary>
        public void Deactivate()
        {
            m_comSwp.SimulatorStop();
        }

        /// <summary>
        /// Sends a C-LPDU to tester
        /// </summary>
        /// <param name="frame">CFrame </param>
        public void SendFrame(CFrame frame)
        {
            if(frame == null)
                throw new CMPException(MPModel.Enums.EErrorCode.BAD_PARAMETER, "CSSwp", "SendFrame(CFrame)", null);
            // Sends all NBBytes of the frame starting at offset 0.
            m_comSwp.SendFrame(frame.ReadData(0, frame.NBBytes), frame.NBBytes);
        }

        /// <summary>
        /// Sends a C-LPDU to tester
        /// </summary>
        /// <param name="frame">LPDU </param>
        public void SendFrame(CLpdu frame)
        {
            // Cast picks the CFrame overload, so a null LPDU is rejected there.
            this.SendFrame( (CFrame) frame);
        }

        /// <summary>
        /// receive a C-LPDU from tester
        /// </summary>
        public CFrame ReceiveFrame()
        {
            byte[] data = m_comSwp.ReadFrame();

            CFrame frame;

            // A null read yields null rather than an empty frame; callers must check.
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

        /// <summary>
        /// Send bits frame
        /// </summary>
        public void SendBits(byte[] buffer, int length, int nbBits)
        {
            if (buffer == null)
                throw new CMPException(MPModel.Enums.EErrorCode.BAD_PARAMETER, "CSSwp", "SendBits(byte[],int,int)", null);

            // Buffer length and bit count are passed through unchecked.
            this.m_comSwp.SendBits(buffer, length, nbBits);
        }

        /// <summary>
        /// wait for a S2 protocol event
        /// </summary>
        /// <param name="timeout">time out</param>
        public int WaitEvent(int timeout)
        {
            return m_comSwp.WaitEvent(timeout);
        }

        /// <summary>
        /// Builds a CComSwp object and returns it
        /// </summary>
        /// <returns>built object</returns>
        private CComSwp GetComSwp(ICoupler coupler)
        {
            // Retrieve the communicator
            ICouplerInternal internalCoupler = coupler as ICouplerInternal;
            
            return new CComSwp(internalCoupler.Communicator, coupler.CouplerNumber);
        }
        #endregion
    }
}
