using DALDETIA.Coupler;

namespace DALDETIA.Protocol.Sequencer.Action
{
    using DALDETIA.Config;
    using DALDETIA.CyriRia.Enumeration;
    using System.Xml.Serialization;

    /// <summary>
    /// Action class for desactivation of smartcard using I2C IO connections.
    /// </summary>
    [CSeqAction(ESeqCategory.Activation, ESeqAction.I2cDeactivate)]
    public class CActivationI2cDeactivate : CSeqActionBase, ISequenceAction
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public CActivationI2cDeactivate()
        {

        }

        /// <summary>
        /// Create an instance of CActivationI2cDeactivate from a coupler. The constructor verify that the coupler provide
        /// the necessary capabilities to perform this action.
        /// </summary>
        /// <param name="coupler">ICoupler where to run the action initialize the action state</param>
        /// <exception cref="ArgumentException">Thrown when argument <paramref name="coupler"/> does not provide the required capabilities</exception>
        public CActivationI2cDeactivate(ICoupler coupler)
        {
            // Building this step with a coupler needs the PinC4 interface, the same as I2C
            // activation, and any coupler without it is refused.
            IConfigInterface config = coupler.GetConfigInterface(EConfigInterface.PinC4);
            if (config == null) throw new System.ArgumentException("coupler");
        }

        #region ISequenceAction Members

        /// <summary>
        /// This property calculates the complete command string
        /// </summary>
        string ISequenceAction.Command
        {
            get
            {
                // This action has no parameters, so the command text is always the same.
                return "DEACTIVATION I2C_IO";
            }
        }

        #endregion
    }
}
