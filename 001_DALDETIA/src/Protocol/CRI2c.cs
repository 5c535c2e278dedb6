using DALDETIA.CyriRia;
using MPModel.Exceptions;
using MPModel.Enums;
using DALDETIA.SmartCard;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.Coupler;

namespace DALDETIA.Protocol
{
    public class CRI2c : IRI2c
    {
        private CComI2c m_comI2c;

        /// <summary>
        /// For each command type
        /// </summary>
        enum EParamType
        {
            /// <remarks> Address width, possible values are 7 or 10</remarks>
            addressWidth = 1, 
            /// <remarks> Timeout when waiting to read a byte from the card (in ms)</remarks>
            rxTimeout = 2, 
            /// <remarks> Timeout when waiting to write a byte to the card (in ms)</remarks>
            txTimeout =3, 
            /// <remarks> tSU;DAT [ns]</remarks>
            tsuDat =4, 
            /// <remarks> tHD;Dat [ns]</remarks>
            thdDat =5, 
            /// <remarks> tHD;STA [ns]</remarks>
            thdSta =6, 
            /// <remarks> tSU;STA [ns]</remarks>
            tsuSta =7, 
            /// <remarks> tSU;STO [ns]</remarks>
            tsuSto =8, 
            /// <remarks> High scl clock period [ns]</remarks>
            tHigh =9, 
            /// <remarks> Low scl clock period [ns]</remarks>
            tLow =10, 
            /// <remarks> Enable/disable automatic generation of stop after nack is received</remarks>
            autoNack =11, 
        }

        /// <summary>
        /// Time Unit for parameters
        /// </summary>
        enum ETimeUnit
        {
            ///  <summary>Time not managed for parameter</summary>
            None = 0x00,
            ///  <summary>Parameter value is coming in milliseconds</summary>
            Milliseconds = 0x02,
            ///  <summary>Parameter value is coming in microseconds</summary>
            Microseconds = 0x03,
            /// <summary>Parameter value is coming in nanoseconds</summary>
            Nanosecond = 0x04,
        }

        internal CRI2c(ICoupler attachedCoupler)
        {
            // The coupler must also implement ICouplerInternal; otherwise the cast gives null and
            // building the link fails with a null reference.
            m_comI2c = GetComI2c(attachedCoupler);
        }

        private CComI2c GetComI2c(ICoupler coupler)
        {
            var internCoupler = coupler as ICouplerInternal;
            return new CComI2c(internCoupler.Communicator, coupler.CouplerNumber);
        }

        #region IRI2c Members

        /// <summary>
        ///  Define the automatic acknowledge handling
        /// </summary>
        public bool AutomaticNackManagement
        {
            // Any value other than 1 reads back as false.
            get { return this.m_comI2c.GetParameters((int)EParamType.autoNack) == 1; }
            set { this.m_comI2c.ChangeParameter((int)EParamType.autoNack, value ? 1 : 0, (int)ETimeUnit.None); }
        }

        /// <summary>
        /// Define if the slave is working with a 7 or 10 bits address
        /// </summary>
        public bool Is10bitAddress
        {
            // True means 10-bit addressing, stored as 10; false means 7-bit, stored as 7.
            get { return this.m_comI2c.GetParameters((int)EParamType.addressWidth) == 10; }
            set { this.m_comI2c.ChangeParameter((int)EParamType.addressWidth, value ? 10 : 7, (int)ETimeUnit.None); }
        }

        /// <summary>
        /// timeout for read frame in millisecond
        /// </summary>
        public int RxTimeout
        {
            get { return this.m_comI2c.GetParameters((int)EParamType.rxTimeout); }
            // The unit code is sent with each value so the link reads it in milliseconds; the
            // nanosecond timings below send their own unit code.
            set { this.m_comI2c.ChangeParameter((int)EParamType.rxTimeout, value, (int)ETimeUnit.Milliseconds); }
        }

        /// <summary>
        /// timeout for send frame in millisecond
        /// </summary>
        public int TxTimeout
        {
            get { return this.m_comI2c.GetParameters((int)EParamType.txTimeout); }
            set { this.m_comI2c.ChangeParameter((int)EParamType.txTimeout, value, (int)ETimeUnit.Milliseconds); }
        }

        /// <summary>
        /// setup time for data in nanosecond
        /// </summary>
        public int SetupTimeData
        {
            get { return this.m_comI2c.GetParameters((int)EParamType.tsuDat); }
            set { this.m_comI2c.ChangeParameter((int)EParamType.tsuDat, value, (int)ETimeUnit.Nanosecond); }
        }

        /// <summary>
        /// hold time for data in nanosecond
        /// </summary>
        public int HoldTimeData
        {
            get { return this.m_comI2c.GetParameters((int)EParamType.thdDat); }
            set { this.m_comI2c.ChangeParameter((int)EParamType.thdDat, value, (int)ETimeUnit.Nanosecond); }
        }

        /// <summary>
        /// setup time for start in nanosecond
        /// </summary>
        public int SetupTimeStart
        {
            get { return this.m_comI2c.GetParameters((int)EParamType.tsuSta); }
            set { this.m_comI2c.ChangeParameter((int)EParamType.tsuSta, value, (int)ETimeUnit.Nanosecond); }
        }

        /// <summary>
        /// hold time for start in nanosecond
        /// </summary>
        public int HoldTimeStart
        {
            get { return this.m_comI2c.GetParameters((int)EParamType.thdSta); }
            set { this.m_comI2c.ChangeParameter((int)EParamType.thdSta, value, (int)ETimeUnit.Nanosecond); }
        }

        /// <summary>
        /// setup time for stop in nanosecond
        /// </summary>
        public int SetupTimeStop
        {
            get { return this.m_comI2c.GetParameters((int)EParamType.tsuSto); }
            set { this.m_comI2c.ChangeParameter((int)EParamType.tsuSto, value, (int)ETimeUnit.Nanosecond); }
        }

        /// <summary>
        /// SCL clock low period in nanosecond
        /// </summary>
        public int TimeSclLow
        {
            get { return this.m_comI2c.GetParameters((int)EParamType.tLow); }
            set { this.m_comI2c.ChangeParameter((int)EParamType.tLow, value, (int)ETimeUnit.Nanosecond); }
        }

        /// <summary>
        /// SCL clock high period in nanosecond
        /// </summary>
        public int TimeSclHigh
        {
            get { return this.m_comI2c.GetParameters((int)EParamType.tHigh); }
            set { this.m_comI2c.ChangeParameter((int)EParamType.tHigh, value, (int)ETimeUnit.Nanosecond); }
        }

        /// <summary>
        /// Open the I2c object
        /// </summary>
        public void Open()
        {
            this.m_comI2c.Open();       
        }

        /// <summary>
        /// Close the I2c object
        /// </summary>
        public void Close()
        {
            this.m_comI2c.Close();
        }

        public void Activate()
        {
            this.m_comI2c.On();
        }

        public void Deactivate()
        {
             this.m_comI2c.Off();   
        }

        /// <summary>
        /// Purge the com port (input buffer, output buffer, both)
        /// </summary>
        public void Flush(EI2cFlushFlag flag)
        {
            this.m_comI2c.Flush(flag);
        }

        /// <summary>
        /// Send a frame
        /// </summary>
        /// <param name="Address">address of the slave I2C</param>
        /// <param name="frame">character/bytes is sent by the host</param>
        public void SendFrame(int Address, CFrame frame)
        {
            if (frame == null)
            {
                throw new CMPException(EErrorCode.FUNCTIONPARAMETERERROR, "CRI2c", "SendFrame(CFrame)", null);
            }

            // the data is extracted from the frame as a byte array
            this.m_comI2c.Send(Address, frame.ReadData(0, frame.NBBytes));
        }

       /// <summary>
        /// Receive a frame
        /// </summary>
        /// <param name="Address">address of the slave I2C</param>
        /// <param name="Length">Length of frame in byte.</param>
        public CFrame ReceiveFrame(int Address, int Length)
        {
            CFrame responseFrame;
            // A null read is returned as null, not thrown.
            byte[] serialResponse = this.m_comI2c.Read(Address, Length);

            if (serialResponse != null)
            {
                responseFrame = new CFrame();
                responseFrame.WriteData(0, serialResponse, serialResponse.Length);
            }
            else
            {
                responseFrame = null;
            }
            return responseFrame;
        }

        /// <summary>
        /// Send AND receive a frame
        /// </summary>
        /// <param name="Address">address of the slave I2C</param>
        /// <param name="frame">character/bytes is sent by the host</param>
        /// <param name="Length">Length of frame in byte.</param>
        public CFrame SendAndReceiveFrame(int Address, CFrame frame, int Length)
        {
            if (frame == null)
            {
                throw new CMPException(EErrorCode.FUNCTIONPARAMETERERROR, "CRI2c", "SendAndReceiveFrame(CFrame)", null);
            }

            CFrame responseFrame;

            // the data is extracted from the frame as a byte array
            byte[] serialResponse = this.m_comI2c.ReadWrite(Address, frame.ReadData(0, frame.NBBytes), Length);

            if (serialResponse != null)
            {
                responseFrame = new CFrame();
                responseFrame.WriteData(0, serialResponse, serialResponse.Length);
            }
            else
            {
                responseFrame = null;
            }
            return responseFrame;
        }

        /// <summary>
        /// Change parameters
        /// </summary>
        /// <param name="TypeParam">type of parameter to modify</param>
        /// <param name="Param">value parameter</param>
        /// <param name="Param2">second value parameter for special timing (ON/OFF)</param>
        public void ChangeParameters(int TypeParam, int Param, int Param2)
        {
            // Sent unchecked: the caller supplies the raw parameter number and the raw third
            // argument, whatever it means for that parameter.
            this.m_comI2c.ChangeParameter(TypeParam, Param, Param2);
        }

        /// <summary>
        /// Stops the antitearing process.
        /// </summary>
        /// <param name="clockCount">The number of clocks used to stop the antitearing process.</param>
        public void AntiTearing(uint clockCount)
        {
            this.m_comI2c.AntiTearing(clockCount);
        }

        /// <summary>
        /// Stops the antitearing process.
        /// </summary>
        /// <param name="tearingTime">Time in nano-second remaining to end the antitearing process.</param>
        public void AntiTearing_ns(uint tearingTime)
        {
            this.m_comI2c.AntiTearing_ns(tearingTime);
        }

        #endregion
    }    

}
