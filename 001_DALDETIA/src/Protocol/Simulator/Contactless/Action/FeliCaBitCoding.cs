/*
 * Holds one FeliCa bit coding option, reverse polarity, and renders it as "57 1" when set or "57
 * 0" otherwise. The coupler constructor chains to the parameterless one, so the flag starts false,
 * and then only rejects a null coupler. ReversePolarity calls OnPropertyChanged only when the flag
 * changes.
 */
#region NameSpaces

using DALDETIA.Coupler;
using DALDETIA.Coupler.CouplerType;

#endregion

namespace DALDETIA.Protocol.Simulator.Contactless.Action
{
    // ReSharper disable once InconsistentNaming
    [CSimAction(ESimCategory.ParityErrorCl, ESimAction.FeliCaBitCoding)]
    public class FeliCaBitCoding : CSimActionBase, ISimulatorAction
    {
        #region Fields

        private bool _reversePolarity;

        #endregion

        #region Builders

        /// <summary>
        /// Constructor
        /// </summary>
        public FeliCaBitCoding()
        {
            _reversePolarity = false;
        }

        public FeliCaBitCoding(ICoupler coupler) : this()
        {
            if (coupler == null)
            {
                throw new System.ArgumentNullException("coupler");
            }
        }

        #endregion

        #region Properties

        public bool ReversePolarity
        {
            get { return _reversePolarity; }
            set
            {
                if (_reversePolarity != value)
                {
                    _reversePolarity = value;
                    OnPropertyChanged();
                }
            }
        }

        #endregion

        #region ISimulatorAction

        string ISimulatorAction.Command
        {
            // The bool is mapped to the digits 1 and 0 explicitly; concatenating it directly would
            // give "True" or "False".
            get { return "57 " + (_reversePolarity ? 1 : 0); }
        }

        #endregion

    }
}
