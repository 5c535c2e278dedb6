/*
 * Exposes the contact pins C1 to C4 and C6 to C8 of a coupler as configuration interfaces. Each
 * getter indexes the PinConfiguration of the physical parameters in m_params by its
 * EConfigInterface key, and does so again on every read. A derived class must assign m_params, and
 * m_coupler, before any pin property is read.
 */
using DALDETIA.Config;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// Defines common properties that contact couplers can implements.
    /// </summary>
    internal abstract class CAbstractConfigContact
    {
        protected ICoupler m_coupler;
        /// <summary>
        /// Assigned by the derived constructor; while it is null, every pin getter throws
        /// NullReferenceException.
        /// </summary>
        protected CContactPhysicalParams m_params;

        public IConfigInterface PinC1
        {
            get
            {
                return m_params.PinConfiguration[EConfigInterface.PinC1];
            }
        }
        public IConfigInterface PinC2
        {
            get
            {
                return m_params.PinConfiguration[EConfigInterface.PinC2];
            }
        }
        public IConfigInterface PinC3
        {
            get
            {
                return m_params.PinConfiguration[EConfigInterface.PinC3];
            }
        }
        public IConfigInterface PinC4
        {
            get
            {
                return m_params.PinConfiguration[EConfigInterface.PinC4];
            }
        }
        public IConfigInterface PinC6
        {
            get
            {
                return m_params.PinConfiguration[EConfigInterface.PinC6];
            }
        }
        public IConfigInterface PinC7
        {
            get
            {
                return m_params.PinConfiguration[EConfigInterface.PinC7];
            }
        }
        public IConfigInterface PinC8
        {
            get
            {
                return m_params.PinConfiguration[EConfigInterface.PinC8];
            }
        }
    }
}
