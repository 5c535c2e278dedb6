using DALDETIA.SmartCard.ePassport;
using DALDETIA.SmartCard;
using DALDETIA.SmartCard.P7816_4;

namespace DALDETIA.Protocol.ePassport
{
    #region CBacProtectionArgs
    /// <summary>
    /// Represents the arguments that can be passed to the Bac Protection Protocol
    /// </summary>
    public class CBacProtectionArgs : CAbstractProtectionArgs
    {
        #region Private Fields
        /// <summary>
        /// Select LDS Application APDU CLA
        /// </summary>
        private byte m_selectPassportCla = CAbstractProtectionProtocol.DEFAULT_SELECT_PASSPORT_CLA;

        /// <summary>
        /// Select LDS Application APDU INS
        /// </summary>
        private byte m_selectPassportINS = CAbstractProtectionProtocol.DEFAULT_SELECT_PASSPORT_INS;

        /// <summary>
        /// Select LDS Application APDU P1
        /// </summary>
        private byte m_selectPassportAppP1 = CAbstractProtectionProtocol.DEFAULT_SELECT_PASSPORT_P1;

        /// <summary>
        /// Select LDS Application APDU P2
        /// </summary>
        private byte m_selectPassportAppP2 = CAbstractProtectionProtocol.DEFAULT_SELECT_PASSPORT_P2;

        /// <summary>
        /// Select LDS Application APDU Data
        /// </summary>
        private byte[] m_selectPassportAppData = CAbstractProtectionProtocol.DEFAULT_SELECT_PASSPORT_DATA;
        #endregion

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public CBacProtectionArgs()
        {
            // By default PerformSelectLdsApplication is always true.            
            this.PerformSelectLdsApplication = true;
        }

        /// <summary>
        /// Gets or sets the MRZ information.
        /// The information is concatenation of Date of Birth, Date of Expiry and the Passport Number + check digits.
        /// </summary>
        /// <value>
        /// The MRZ information.
        /// </value>
        public string MrzInformation { get; set; }

        /// <summary>
        /// Gets or sets the Passport Application's Select APDU command CLA byte.
        /// By default it is CAbstractProtectionProtocol.DEFAULT_SELECT_PASSPORT_CLA
        /// </summary>
        /// <value>
        /// The class.
        /// </value>
        public byte SelectPassportAppCla
        {
            get { return m_selectPassportCla; }
            set { m_selectPassportCla = value; }
        }

        /// <summary>
        /// Gets or sets the Passport Application's Select APDU command INS byte.
        /// By default it is CAbstractProtectionProtocol.DEFAULT_SELECT_PASSPORT_INS
        /// </summary>
        /// <value>
        /// The INS.
        /// </value>
        public byte SelectPassportAppIns
        {
            get { return m_selectPassportINS; }
            set { m_selectPassportINS = value; }
        }

        /// <summary>
        /// Gets or sets the Passport Application's Select APDU command P1 byte.
        /// By default it is CAbstractProtectionProtocol.DEFAULT_SELECT_PASSPORT_P1
        /// </summary>
        /// <value>
        /// The P1.
        /// </value>
        public byte SelectPassportAppP1
        {
            get { return m_selectPassportAppP1; }
            set { m_selectPassportAppP1 = value; }
        }

        /// <summary>
        /// Gets or sets the Passport Application's Select APDU command P2 byte.
        /// By default it is CAbstractProtectionProtocol.DEFAULT_SELECT_PASSPORT_P2
        /// </summary>
        /// <value>
        /// The P2.
        /// </value>
        public byte SelectPassportAppP2
        {
            get { return m_selectPassportAppP2; }
            set { m_selectPassportAppP2 = value; }
        }

        /// <summary>
        /// Gets or sets the Passport Application's Select APDU command data buffer.
        /// By default it is CAbstractProtectionProtocol.DEFAULT_SELECT_PASSPORT_DATA
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        public byte[] SelectPassportAppData
        {
            get { return m_selectPassportAppData; }
            set { m_selectPassportAppData = value; }
        }

        /// <summary>
        /// Gets or sets the Passport Application's Select APDU command byte array.
        /// If the value is set then the values of SelectPassportAppCla, SelectPassportAppIns, SelectPassportAppP1, SelectPassportAppP2 and SelectPassportAppData are not used.
        /// </summary>
        /// <value>
        /// The select passport apdu.
        /// </value>
        public CCApdu SelectPassportApdu { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the protection should attempt to re-select the LDS application. If false, the ePassport has to be already in the LDS application
        /// </summary>
        /// <value>
        ///   <c>true</c> if [perform select LDS application]; otherwise, <c>false</c>.
        /// </value>
        public bool PerformSelectLdsApplication { get; set; }
    }
    #endregion
}
