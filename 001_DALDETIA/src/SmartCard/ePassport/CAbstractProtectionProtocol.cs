using System;
using DALDETIA.Protocol;
using DALDETIA.Protocol.ePassport;
using DALDETIA.SmartCard.P7816_4;

namespace DALDETIA.SmartCard.ePassport
{
    /// <summary>
    /// Base of the protection protocols of the passport (ICAO 9303 part 11): selects the LDS
    /// application and tells a listener before each APDU is sent.
    /// </summary>
    public abstract class CAbstractProtectionProtocol : IPassportProtection
    {
        #region Constants
        /// <summary>CLA of SELECT LDS application.</summary>
        public const byte DEFAULT_SELECT_PASSPORT_CLA = 0x00;
        /// <summary>INS of SELECT LDS application.</summary>
        public const byte DEFAULT_SELECT_PASSPORT_INS = 0xA4;
        /// <summary>P1 of SELECT LDS application: select by DF name.</summary>
        public const byte DEFAULT_SELECT_PASSPORT_P1 = 0x04;
        /// <summary>P2 of SELECT LDS application: first occurrence, no response data.</summary>
        public const byte DEFAULT_SELECT_PASSPORT_P2 = 0x0C;
        /// <summary>Application identifier of the LDS application (A0 00 00 02 47 10 01).</summary>
        public static readonly byte[] DEFAULT_SELECT_PASSPORT_DATA = { 0xA0, 0x00, 0x00, 0x02, 0x47, 0x10, 0x01 };
        #endregion

        #region Properties
        /// <summary>
        /// Gets the keys and cryptography established by the protocol.
        /// </summary>
        public abstract IProtectionProtocol ProtectionProtocol { get; }

        /// <summary>
        /// Gets or sets the handler called before each APDU is sent.
        /// </summary>
        public EventHandler<ActionOnApduEventArgs> ActionBeforeSendApdu { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Runs the protocol with the card.
        /// </summary>
        /// <param name="protocolInterface">Contactless interface the card is reached through.</param>
        /// <param name="args">Arguments of the protocol.</param>
        public abstract void PerformProtection(IR14443 protocolInterface, CAbstractProtectionArgs args);

        /// <summary>
        /// Sets the DES parity bit (least significant bit) of each key byte so that each byte has
        /// an odd number of bits set.
        /// </summary>
        /// <param name="key">Key, changed in place.</param>
        public static void AdjustParity(byte[] key)
        {
            for (int i = 0; i < key.Length; i++)
            {
                int ones = 0;
                for (int bit = 1; bit < 8; bit++)
                {
                    ones += (key[i] >> bit) & 1;
                }
                key[i] = (byte)((key[i] & 0xFE) | ((ones % 2 == 0) ? 1 : 0));
            }
        }

        /// <summary>
        /// Sends the SELECT of the LDS application, without secure messaging.
        /// </summary>
        /// <param name="protocolInterface">Contactless interface the card is reached through.</param>
        /// <param name="selectApdu">SELECT command.</param>
        /// <exception cref="CStatusWordException">The card did not answer 90 00.</exception>
        protected void SelectPassportApplication(IR14443 protocolInterface, CCApdu selectApdu)
        {
            CRApdu response = protocolInterface.SendAPDU(selectApdu);
            if (response == null)
            {
                throw new InvalidOperationException("No answer from the card to SELECT LDS application");
            }
            if (response.Sw1 != CPluginProtocol.SW1_OPERATION_OK || response.Sw2 != 0x00)
            {
                throw new CStatusWordException(response.Sw1, response.Sw2, "SW Error in response to SELECT LDS application");
            }
        }

        /// <summary>
        /// Calls ActionBeforeSendApdu, when set.
        /// </summary>
        /// <param name="e">Rank of the APDU about to be sent.</param>
        protected void RaiseEvent(ActionOnApduEventArgs e)
        {
            EventHandler<ActionOnApduEventArgs> handler = ActionBeforeSendApdu;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion
    }
}
