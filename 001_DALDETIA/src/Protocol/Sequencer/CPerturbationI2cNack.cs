using DALDETIA.Config;
using System.Xml.Serialization;
using DALDETIA.CyriRia.Enumeration;

namespace DALDETIA.Protocol.Sequencer
{
    /// <summary>
    /// Action class to generate a NACK response at a I2C receive or write command.
    /// </summary>
    [CSeqAction(ESeqCategory.Perturbations, ESeqAction.PerturbI2cNack)]
    public class CPerturbationI2cNack : CSeqActionBase, ISequenceAction
    {
        #region ISequenceAction Members

        /// <summary>
        /// This property calculates the complete command string
        /// </summary>
        string ISequenceAction.Command
        {
            // This action has no parameters, so the command text is always the same.
            get { return "PERTURBATION I2C_NACK"; }
        }
        #endregion
    }
}
