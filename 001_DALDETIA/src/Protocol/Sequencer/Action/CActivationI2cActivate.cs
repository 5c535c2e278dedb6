using DALDETIA.Coupler;

namespace DALDETIA.Protocol.Sequencer.Action
{
    using DALDETIA.Config;
    using DALDETIA.CyriRia.Enumeration;
    using System.Xml.Serialization;

    /// <summary>
    /// Action class for activation of smartcard using I2C IO connections.
    /// </summary>
    [CSeqAction(ESeqCategory.Activation, ESeqAction.I2cActivate)]
    public class CActivationI2cActivate : CSeqActionBase, ISequenceAction
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public CActivationI2cActivate()
        {

        }

        /// <summary>
        /// Create an instance of CActivationI2cActivate from a coupler. The constructor verify that the coupler provide
        /// the necessary capabilities to perform this action.
        /// </summary>
        /// <param name="coupler">ICoupler where to run the action initialize the action state</param>
        /// <exception cref="ArgumentException">Thrown when argument <paramref name="coupler"/> does not provide the required capabilities</exception>
        public CActivationI2cActivate(ICoupler coupler)
        {
            // Building this step with a coupler needs the PinC4 interface; a coupler without it is
            // refused with an ArgumentException.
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
                return "ACTIVATION I2C_IO";
            }
        }

        #endregion
    }
}
