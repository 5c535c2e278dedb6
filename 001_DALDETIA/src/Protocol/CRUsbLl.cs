using System;
using DALDETIA.Coupler;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.ContactLess.UsbLl;
using DALDETIA.SmartCard;

namespace DALDETIA.Protocol
{
    /// <summary>
    /// Allows to configure the contactless USB-LL protocol.
    /// </summary>
    /// <remarks>
    /// 	<para>An instance of CRUsbLl is linked to the associated contactless USB-LL module.
    /// You can configure the contactless USB-LL protocol by setting the various properties provided.</para>
    /// 	<para>The Open method reserve the contactless USB-LL module for the coupler.  The Close method
    /// releases the contactless USB-LL module.</para>
    /// </remarks>
    /// <example><code>
    /// public void EncadreUsbLlDemo(ref CCouplerEncadre pEncadre)
    /// {
    /// 	//Set the evaluated device to type A (5V) for USB-LL protocol test
    /// 	pEncadre.EvaluatedDevice.CardType = EPaymentCardType.TypeA;
    ///
    /// 	//Set the evaluated device power up to 120mA
    /// 	pEncadre.EvaluatedDevice.PowerSupply.MaximumCurrent = 120;
    ///
    /// 	//Power up the device
    /// 	pEncadre.EvaluatedDevice.ActivateVcc();
    ///
    /// 	//Open USB-LL protocol
    /// 	pEncadre.CouplingPort.UsbLl.Open();
    ///
    /// 	//Set maximum retry
    /// 	pEncadre.CouplingPort.UsbLl.MaxRetry = 5;
    ///
    /// 	//Wait 2 seconds
    /// 	System.Threading.Thread.Sleep(2000);
    ///
    /// 	//Send a USB REQUEST
    /// 	int deviceIndex = 0, endpoint = 0, pid = 0;
    /// 	CFrame packetRequestToSend = new CFrame(0x80);
    /// 	packetRequestToSend.WriteInt8(0, 0x80);
    /// 	packetRequestToSend.WriteInt8(1, 0x06);
    /// 	packetRequestToSend.WriteInt8(2, 0x00);
    /// 	packetRequestToSend.WriteInt8(3, 0x02);
    /// 	packetRequestToSend.WriteInt8(4, 0x00);
    /// 	packetRequestToSend.WriteInt8(5, 0x00);
    /// 	packetRequestToSend.WriteInt8(6, 0x40);
    /// 	packetRequestToSend.WriteInt8(7, 0x00);
    ///
    /// 	CFrame packetRequestReceived = pEncadre.CouplingPort.UsbLl.SendPacket(deviceIndex, endpoint, (EUsbPid)pid, packetRequestToSend, 100);
    ///
    /// 	//Close USB-LL protocol
    /// 	pEncadre.CouplingPort.UsbLl.Close();
    ///
    /// 	//Power down the device
    /// 	pEncadre.EvaluatedDevice.DeactivateVcc();
    /// }
    /// </code></example>
    /// <seealso cref="IRUsbLl" />
    public class CRUsbLl : IRUsbLl
    {
        /// <summary>
        /// The reset duration limits and default are fixed constants returned by the getters below,
        /// whatever the module supports.
        /// </summary>
        private const int RESET_DURATION_DEFAULT = 0x0A;
        private const int RESET_DURATION_MIN = 0x0;
        private const int RESET_DURATION_MAX = 429467;
        private const bool RESET_DURATION_PROGRAMMABLE = false;
        private CComUsb m_comUsb = null;
        /// <summary>
        /// Off by default, so Timeout reads 0 and ignores writes until the caller enables it.
        /// </summary>
        private bool m_isResetDurationProgrammable = false;

        internal CRUsbLl(ICoupler attachedCoupler)
        {
            m_comUsb = GetComUsb(attachedCoupler);
        }

        /// <summary>
        /// Initializes the internal COM API depending of a Coupler type.
        /// </summary>
        /// <param name="coupler">Selected coupler.</param>
        /// <returns>The COM API of a UsbLl module.</returns>
        private CComUsb GetComUsb(ICoupler coupler)
        {
            // A coupler that does not implement ICouplerInternal makes the next line throw
            // NullReferenceException.
            var coupl = (coupler as ICouplerInternal);
            return new CComUsb(coupl.Communicator, coupler.CouplerNumber);
        }

        public bool IsResetDurationProgrammable
        {
            get
            {
                return m_isResetDurationProgrammable;
            }

            set
            {
                m_isResetDurationProgrammable = value;
            }
        }

        public int GetResetDurationMin
        {
            get
            {
                return RESET_DURATION_MIN;
            }
        }

        public int GetResetDurationMax
        {
            get
            {
                return RESET_DURATION_MAX;
            }
        }

        public int GetResetDurationDefault
        {
            get
            {
                return RESET_DURATION_DEFAULT;
            }
        }

        /// <summary>
        /// Gets or sets the number of successive command failures before returning an unrecoverable error.
        /// </summary>
        /// <remarks>
        /// 	<para>If the value of <paramref name="value" /> is 0, send will or fail without wait loop, receive
        /// will or fail without wait loop.</para>
        /// </remarks>
        public uint MaxRetry
        {
            get { return m_comUsb.GetProtocolParameters((uint)EUsbLlParameters.SMARTCARD_MAX_RETRY); }

            set { m_comUsb.ChangeProtocolParameters((uint)EUsbLlParameters.SMARTCARD_MAX_RETRY, value); }
        }

        /// <summary>
        /// Gets or sets the timeout to hold reset pulse.
        /// </summary>
        public uint Timeout
        {
            get
            {
                // When not programmable, no request is sent to the module and 0 is returned.
                if (m_isResetDurationProgrammable)
                {
                    return m_comUsb.GetProtocolParameters((uint)EUsbLlParameters.SMARTCARD_COUPLER_RESET_TIMEOUT);
                }
                else
                {
                    return 0;
                }
            }

            set
            {
                // When not programmable, the value is discarded without any error.
                if (m_isResetDurationProgrammable)
                {
                    m_comUsb.ChangeProtocolParameters((uint)EUsbLlParameters.SMARTCARD_COUPLER_RESET_TIMEOUT, value);
                }
            }
        }

        /// <summary>
        /// Resets the smartcard.
        /// </summary>
        public void Reset()
        {
            // Zero is passed as the reset timeout; per the other overload the unit is 100 µs.
            m_comUsb.Reset(0);
        }

        /// <summary>
        /// Resets the smartcard.
        /// </summary>
        /// <param name="Timeout">Timeout in 100us</param>
        public void Reset(int Timeout)
        {
            m_comUsb.Reset(Timeout);
        }

        /// <summary>
        /// Gets the smartcard status.
        /// </summary>
        public ECardStatus Status
        {
            get
            {
                // Queries the module on every read; nothing is cached.
                if (m_comUsb.DetectCard() == true)
                    return ECardStatus.Present;
                else
                    return ECardStatus.Absent;
            }
        }

        /// <summary>
        /// Sends a UsbLl packet to the smartcard.
        /// </summary>
        /// <param name="deviceIndex">UsbLl device adress.</param>
        /// <param name="endpoint">UsbLl endpoint adress.</param>
        /// <param name="pid">UsbLl pid value in the packet.</param>
        /// <param name="packetToSend">Packet to send on UsbLl interface.</param>
        /// <param name="nbBytesToReceive">Maximum number of bytes to receive.</param>
        /// <returns>The received packet.</returns>
        public CFrame SendPacket(int deviceIndex, int endpoint, EUsbPid pid, CFrame packetToSend, int nbBytesToReceive)
        {
            byte[] packetSentData = null;

            // A null packet is sent as a request with no data and zero length rather than being
            // rejected.
            if (packetToSend != null)
            {
                packetSentData = m_comUsb.SendPacket(
                                    deviceIndex,
                                    endpoint,
                                    (int)pid,
                                    packetToSend.Data,
                                    packetToSend.NBBytes,
                                    nbBytesToReceive
                                    );
            }
            else
            {
                packetSentData = m_comUsb.SendPacket(
                                    deviceIndex,
                                    endpoint,
                                    (int)pid,
                                    null,
                                    0,
                                    nbBytesToReceive
                                    );
            }

            // A null reply from the module is returned as null, not as an empty frame.
            if (packetSentData != null)
            {
                CFrame outPacket = new CFrame();
                outPacket.WriteData(0, packetSentData, packetSentData.Length);
                return outPacket;
            }

            return null;

        }

        /// <summary>
        /// Gets the Enumeration info from the smartcard.
        /// </summary>
        /// <param name="newAddress">New adress for enumeration.</param>
        /// <param name="previousIndex">Previous index for enumeration.</param>
        /// <param name="deviceDesc">Device descriptor.</param>
        /// <param name="configDesc">Config descriptor.</param>
        /// <returns>The response status.</returns>
        public int Enumerate(int newAddress, int previousIndex, out string deviceDesc, out string configDesc)
        {
            return m_comUsb.Enumerate(newAddress, previousIndex, out deviceDesc, out configDesc);
        }

        /// <summary>
        /// Gets the custom request info from the smartcard.
        /// </summary>
        /// <param name="deviceIndex">Index of the device to enumerate</param>
        /// <param name="requestType">BYTE bmRequestType parameter</param>
        /// <param name="requestValue">BYTE bRequest parameter</param>
        /// <param name="wValue">WORD wValue parameter</param>
        /// <param name="wIndex">WORD wIndex parameter</param>
        /// <param name="wLength">WORD wLength parameter</param>
        /// <param name="pData">0 or 1st byte of the buffer containing request parameters  </param>
        /// <returns>Result buffer (array of strings)</returns>
        public string[] CustomRequest(int deviceIndex, int requestType, int requestValue, int wValue, int wIndex, int wLength, string pData)
        {
            var outResult = m_comUsb.CustomRequest(deviceIndex, requestType, requestValue, wValue, wIndex, wLength, pData);
            return outResult;
        }
    }
}
