#region NameSpaces

using DALDETIA.Coupler;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol.Simulator.Contactless.Scenarii.Action;

#endregion

namespace DALDETIA.Protocol.Simulator.Contactless.Scenarii.Action
{
    // ReSharper disable once InconsistentNaming
    [CSimAction(ESimCategory.SetPCDMask, ESimAction.SetPCDMask)]
    public class CClSetPCDMask : CSimActionBase, ISimulatorAction
    {
        #region Fields

        /// <summary>
        /// Null until set. Command reads its DataCode, so it must be assigned before Command is
        /// read, or a NullReferenceException follows.
        /// </summary>
        private CClCardType m_PcdFrameTypeNew;

        /// <summary>
        /// Sent as given; nothing here checks it against the length of the mask text.
        /// </summary>
        private int m_PcdMaskLength;

        /// <summary>
        /// Passed through unchanged; a null mask becomes an empty last field, because string
        /// concatenation treats null as empty.
        /// </summary>
        private string m_PcdMask;

        #endregion

        #region Builders

        public CClSetPCDMask()
        {
        }

        public CClSetPCDMask(ICoupler coupler)
        {
            if (coupler == null)
            {
                throw new System.ArgumentNullException("coupler");
            }
        }

        #endregion

        #region Properties

        public CClCardType PcdFrameTypeNew
        {
            get { return m_PcdFrameTypeNew; }
            set
            {
                if (m_PcdFrameTypeNew != value)
                {
                    m_PcdFrameTypeNew = value;
                    OnPropertyChanged();
                }
            }
        }
        public int PcdMaskLength
        {
            get { return m_PcdMaskLength; }
            set
            {
                if (m_PcdMaskLength != value)
                {
                    m_PcdMaskLength = value;
                    OnPropertyChanged();
                }
            }
        }

        public string PcdMask
        {
            get { return m_PcdMask; }
            set
            {
                if (m_PcdMask != value)
                {
                    m_PcdMask = value;
                    OnPropertyChanged();
                }
            }
        }

        #endregion

        #region ISimulatorAction

        string ISimulatorAction.Command
        {
            get
            {
                int nLengthMask = m_PcdMaskLength;
                string sDataMask = m_PcdMask;
                return "38 " + m_PcdFrameTypeNew.DataCode + " " + nLengthMask + " " + sDataMask;
            }
        }

        #endregion

    }
}
