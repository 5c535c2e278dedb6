using DALDETIA.Coupler;
using DALDETIA.CyriRia;

namespace DALDETIA.Protocol
{
    /// <summary>
    /// Allows to configure the contactless USB-IC protocol.
    /// </summary>
    /// <remarks>
    ///     <para>An instance of CRUsbIC is linked to the associated contactless USB-IC protocol.
    /// You can select/configure the protocol by setting the various properties of the CRUsbIC class.</para>
    ///     <para>The Open method reserves the contactless USB-IC protocol for the coupler.
    /// The Close method deactivates the contactless USB-IC module and releases the contactless USB-IC protocol.</para>
    /// </remarks>
    /// <example><code>
    /// public void EncadrePlusMobileIc()
    /// {
    ///     //Configure separate Vcc UsbIc port (SynBat cannot be used as its Vcc is fixed)
    ///     pEncadre.EvaluatedDevice.PowerSupply.Mode = EPaymentCardPowerSupplyType.SEPARATE_PS;
    ///     pEncadre.EvaluatedDevice.ActivateVcc();
    ///
    ///     // Set the maximum power
    ///     pEncadre.CouplingPort.UsbIc.VccMax = 5000;
    ///
    ///     // Start UsbIc protocol
    ///     pEncadre.CouplingPort.UsbIc.Open();
    /// }
    /// </code></example>
    /// <seealso cref="IRUsbIC" />
    public class CRUsbIC : IRUsbIC
    {
        private const int VCC_MAX_DEFAULT = 3600;
        /// <summary>
        /// One CComUsb per instance, created at construction for the coupler's number.
        /// </summary>
        private CComUsb       m_comUsb = null;
        /// <summary>
        /// Starts at 0, not VCC_MAX_DEFAULT. Per the remarks the default 3600 mV is set by the
        /// lower API, and this value is only stored here and never sent to the module.
        /// </summary>
        private int           m_vccMax = 0;

        internal CRUsbIC(ICoupler attachedCoupler)
        {
            m_comUsb = GetComUsb(attachedCoupler);
        }

        /// <summary>
        /// Initializes the internal COM API depending of a Coupler type.
        /// </summary>
        /// <param name="coupler">Selected coupler.</param>
        /// <returns>The COM API of a UsbIc module.</returns>
        private CComUsb GetComUsb(ICoupler coupler)
        {
            // A coupler that does not implement ICouplerInternal makes the next line throw
            // NullReferenceException.
            ICouplerInternal coupl = (coupler as ICouplerInternal);
            return new CComUsb(coupl.Communicator, coupler.CouplerNumber);
        }

        /// <summary>
        /// Sets or gets the maximum voltage the device can provide to each smartcard contact.
        /// </summary>
        /// <remarks>
        /// Default value: 3600mV
        /// The default value is valid even for devices supporting Class A contactless interface (5V).
        /// The default value is set by the MP_DLL API (not by the protocol API).
        /// </remarks>
        public int VccMax
        {
            get
            {
                return m_vccMax;
            }
            set
            {
                m_vccMax = value;
            }
        }

        /// <summary>
        /// Opens the contactless USB-IC protocol.
        /// </summary>
        /// <remarks>
        /// 	<para>This method reserves the contactless USB-IC protocol for the coupler until the <see cref="Close" />
        /// method is called and configures the peripheral in esam mode.</para>
        /// </remarks>
        public void Open()
        {
            m_comUsb.OpenIC();
        }

        /// <summary>
        /// Closes the contactless USB-IC protocol.
        /// </summary>
        /// <remarks>
        /// 	<para>This method releases the protocol handle.</para>
        /// </remarks>
        public void Close()
        {
            m_comUsb.CloseIC();
        }
    }
}
