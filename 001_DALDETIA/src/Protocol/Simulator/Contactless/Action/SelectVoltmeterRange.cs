/*
 * Selects a voltmeter range for the contactless simulator and renders it as "69 <range>", where
 * range is the integer value of the EVoltRange member. The parameterless constructor starts at
 * Range1, and the coupler constructor chains to it and only rejects a null coupler. Range calls
 * OnPropertyChanged only when it changes.
 */
#region NameSpaces

using DALDETIA.Coupler;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia.Enumeration.ContactLess;

#endregion

namespace DALDETIA.Protocol.Simulator.Contactless.Action
{
    // ReSharper disable once InconsistentNaming
    [CSimAction(ESimCategory.SelectVoltmeterRange, ESimAction.SelectVoltmeterRange)]
    public class SelectVoltmeterRange : CSimActionBase, ISimulatorAction
    {
        #region Fields

        private EVoltRange _range;

        #endregion

        #region Builders

        /// <summary>
        /// Constructor
        /// </summary>
        public SelectVoltmeterRange()
        {
            _range = EVoltRange.Range1;
        }

        public SelectVoltmeterRange(ICoupler coupler) : this()
        {
            if (coupler == null)
            {
                throw new System.ArgumentNullException("coupler");
            }
        }

        #endregion

        #region Properties

        public EVoltRange Range
        {
            get { return _range; }
            set
            {
                if (_range != value)
                {
                    _range = value;
                    OnPropertyChanged();
                }
            }
        }

        #endregion

        #region ISimulatorAction

        string ISimulatorAction.Command
        {
            // The cast sends the member's number rather than its name.
            get { return "69 " + (int)Range; }
        }

        #endregion

    }
}
