using System;
using MPModel.Enums;
using MPModel.Exceptions;
using DALDETIA.Coupler;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.SmartCard;

namespace DALDETIA.Protocol
{
    /// <summary>
    /// Allows communication via the contact-less SPI protocol.
    /// </summary>
    /// <remarks>
    /// 	<para>An instance of CRSPi is linked to the associated contact-less SPI protocol module.
    /// You can configure the clock polarity and phase using the properties provided.</para>
    /// 	<para>The open method reserves the contact-less SPI module for the coupler.  The Close method
    /// releases the contact-less SPI module.</para>
    /// </remarks>
    /// <example><code>
    /// public void EncadreSPIDemo(ref CCouplerEncadre pEncadre, ref CFrame spiFrame)
    /// {
    /// 	//Open SPI protocol
    /// 	pEncadre.CouplingPort.SPI.Open();
    ///
    /// 	//Select its polarity and phase
    /// 	pEncadre.CouplingPort.SPI.ClockPolarity = false;
    /// 	pEncadre.CouplingPort.SPI.ClockPhase = false;
    ///
    /// 	//Activate port to power up the device
    /// 	pEncadre.CouplingPort.SPI.Activate();
    ///
    /// 	//Start ActiveOak with SHD = 1, device in deep-power down mode
    /// 	pEncadre.Protocol.Activate();
    ///
    /// 	//Write buffer with SPI instruction (WRITE) and the address (0x0A)
    /// 	spiFrame.WriteInt8(0, 5);
    /// 	spiFrame.WriteInt8(1, 0x0A);
    ///
    /// 	//Write buffer with data (0x03)
    /// 	spiFrame.WriteInt8(2, 0x03);
    ///
    /// 	//Send and receive data over SPI
    /// 	CFrame receiveFrame = pEncadre.CouplingPort.SPI.SendAndReceiveFrame(spiFrame, spiFrame.NBBytes);
    ///
    /// 	//Display send and receive data
    /// 	Console.WriteLine("Sent: " + spiFrame.ToString());
    /// 	Console.WriteLine("Received: " + receiveFrame.ToString());
    ///
    /// 	//Write buffer with READ instruction and address (0x0A)
    /// 	spiFrame.WriteInt8(0, 3);
    /// 	spiFrame.WriteInt8(1, 0x0A);
    ///
    /// 	//Send and receive data over SPI
    /// 	receiveFrame = pEncadre.CouplingPort.SPI.SendAndReceiveFrame(spiFrame, spiFrame.NBBytes);
    ///
    /// 	//Display send and receive data
    /// 	Console.WriteLine("Sent: " + spiFrame.ToString());
    /// 	Console.WriteLine("Received: " + receiveFrame.ToString());
    ///
    /// 	//Stop ActiveOak with SHD = 0, device in power down mode
    /// 	pEncadre.Protocol.Deactivate();
    ///
    /// 	//Deactivate port to power down the device
    /// 	pEncadre.CouplingPort.SPI.Deactivate();
    ///
    /// 	//Release the resource
    /// 	pEncadre.CouplingPort.SPI.Close();
    /// }
    ///	</code></example>
    /// <seealso cref="IRSpi" />
    public class CRSpi : IRSpi
    {
        private readonly CComSpi _comSpi;
        /// <summary>
        /// Cached copies are needed because SetClockConfiguration always takes both values; setting
        /// one sends the last cached value of the other.
        /// </summary>
        private bool _clockPolarity;
        private bool _clockPhase;

        internal CRSpi(ICoupler attachedCoupler)
        {
            _comSpi = GetComSpi(attachedCoupler);
        }

        /// <summary>
        /// Initializes the internal COM API depending of a Coupler type.
        /// </summary>
        /// <param name="coupler">Selected coupler.</param>
        /// <returns>The COM API of a SPI module.</returns>
        private CComSpi GetComSpi(ICoupler coupler)
        {
            // Unlike the other protocols, a non-internal coupler yields a null module here, and
            // every later call then throws NullReferenceException.
            var coupl = coupler as ICouplerInternal;

            if (coupl != null)
            {
                return new CComSpi(coupl.Communicator, coupler.CouplerNumber);
            }

            return null;
        }

        /// <summary>
        /// Gets or sets the SPI clock polarity.
        /// </summary>
        public bool ClockPolarity
        {
            get
            {
                // Each read refreshes the cache from the device, so a later ClockPhase set sends
                // the polarity the device really has.
                _clockPolarity = _comSpi.GetClockPolarity();
                return _clockPolarity;
            }

            set
            {
                // Until ClockPhase has been read or set, the cached phase is the default false,
                // and that is what gets sent here.
                _comSpi.SetClockConfiguration(value, _clockPhase);
                _clockPolarity = value;
            }
        }

        /// <summary>
        /// Gets or sets the SPI clock phase.
        /// </summary>
        public bool ClockPhase
        {
            get
            {
                _clockPhase = _comSpi.GetClockPhase();
                return _clockPhase;
            }

            set
            {
                // Same pairing rule: the polarity sent is the last value read or set, false by
                // default.
                _comSpi.SetClockConfiguration(_clockPolarity, value);
                _clockPhase = value;
            }
        }

        /// <summary>
        /// Opens the SPI protocol.
        /// </summary>
        public void Open()
        {
            _comSpi.Open();
        }

        /// <summary>
        /// Releases the ressource previously reserved by the <see cref="Open" /> method.
        /// </summary>
        public void Close()
        {
            _comSpi.Close();
        }

        /// <summary>
        /// Powers the SPI port; in the class example it comes after Open and before any transfer.
        /// </summary>
        public void Activate()
        {
            _comSpi.On();
        }

        public void Deactivate()
        {
            _comSpi.Off();
        }

        /// <summary>
        /// Sends a frame by using the SPI protocol.
        /// </summary>
        /// <param name="frame">Frame sent.</param>
        public void SendFrame(CFrame frame)
        {
            // Error code 2 is raised for a null frame; only the first NBBytes bytes are sent.
            if (frame == null) throw new CMPException((EErrorCode)2, "CRSpi", "SendFrame(CFrame)", null);

            _comSpi.Send(frame.ReadData(0, frame.NBBytes));
        }

        /// <summary>
        /// Receives a frame by using the SPI protocol.
        /// </summary>
        /// <param name="length">Length of the frame to read.</param>
        public CFrame ReceiveFrame(int length)
        {
            CFrame resultFrame;
            // A null reply from the module is passed on to the caller as a null frame, not as an
            // empty one.
            byte[] resultData = _comSpi.Read(length);

            if (resultData != null)
            {
                resultFrame = new CFrame();
                resultFrame.WriteData(0, resultData, resultData.Length);
            }
            else
            {
                resultFrame = null;
            }

            return resultFrame;
        }

        /// <summary>
        /// Sends a frame by using the SPI protocol and waits for a response.
        /// </summary>
        /// <param name="length">Length of the frame to read.</param>
        /// <param name="frame">Frame sent.</param>
        /// <returns>The received frame.</returns>
        public CFrame SendAndReceiveFrame(CFrame frame, int length)
        {
            if (frame == null) throw new CMPException((EErrorCode)2, "CRSpi", "SendAndReceiveFrame(CFrame)", null);

            CFrame resultFrame;
            // The whole frame is sent, and length bytes are requested back, independent of the
            // frame size.
            byte[] resultData = _comSpi.ReadWrite(frame.ReadData(0, frame.NBBytes), length);

            if (resultData != null)
            {
                resultFrame = new CFrame();
                resultFrame.WriteData(0, resultData, resultData.Length);
            }
            else
            {
                resultFrame = null;
            }

            return resultFrame;
        }

        public void ChangeParameters(ESpiParameter typeParam, int param, int param2)
        {
            _comSpi.ChangeParameter(typeParam, param, param2);
        }
    }
}
