/*
 * Describes how many parity errors the contactless simulator should inject and builds the command
 * "23 <count>". The allowed maximum depends on the coupler. The parameterless constructor sets the
 * smaller limit, and the coupler constructor chains to it and then raises the limit when the
 * coupler is a CTCL3. Mini, Maxi and Step only expose these bounds; ParameterValue stores any
 * integer and calls OnPropertyChanged when it changes.
 */
#region NameSpaces

using DALDETIA.Coupler;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia.Enumeration.ContactLess;

#endregion

namespace DALDETIA.Protocol.Simulator.Contactless.Action
{
    // ReSharper disable once InconsistentNaming
    [CSimAction(ESimCategory.ParityErrorCl, ESimAction.ParityErrorCl)]
    public class CClParityError : CSimActionBase, ISimulatorAction
    {
        #region Constants

        /// <summary>
        /// Upper bound used only when the coupler is a CTCL3.
        /// </summary>
        private const int MaxiTcl3 = 1024;

        /// <summary>
        /// Upper bound used by the parameterless constructor and kept for any coupler that is not a
        /// CTCL3.
        /// </summary>
        private const int MaxiOld = 511;

        private const int DEFAULT_MINI = 1;
        private const int DEFAULT_STEP = 1;

        #endregion

        #region Fields

        private int m_maxi;

        private int m_mini;

        private int m_step;

        private int m_ParameterValue;

        #endregion

        #region Builders

        /// <summary>
        /// Constructor
        /// </summary>
        public CClParityError()
        {
            m_maxi = MaxiOld;
            m_mini = DEFAULT_MINI;
            m_step = DEFAULT_STEP;
            m_ParameterValue = 1;
        }

        /// <summary>
        /// The chained this() runs first, so m_maxi is 511 and the count is 1 until the type test
        /// below may replace the maximum with 1024.
        /// </summary>
        public CClParityError(ICoupler coupler) : this()
        {
            if (coupler == null)
            {
                throw new System.ArgumentNullException("coupler");
            }
            CTCL3 couplerTcl3 = coupler as CTCL3;
            if (couplerTcl3 == null)
            {
                return;
            }

            // TCL3 allows up to 1024 parity errors
            m_maxi = MaxiTcl3;
        }

        #endregion

        #region Properties

        public int Mini
        {
            get { return m_mini; }
        }

        public int Maxi
        {
            get { return m_maxi; }
        }

        public int Step
        {
            get { return m_step; }
        }

        public int ParameterValue
        {
            get { return m_ParameterValue; }
            set
            {
                if (m_ParameterValue != value)
                {
                    m_ParameterValue = value;
                    OnPropertyChanged();
                }
            }
        }

        #endregion

        #region ISimulatorAction

        string ISimulatorAction.Command
        {
            get { return "23 " + m_ParameterValue; }
        }

        #endregion
    }
}
