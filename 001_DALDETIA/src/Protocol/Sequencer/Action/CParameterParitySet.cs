using DALDETIA.Config;

namespace DALDETIA.Protocol.Sequencer.Action
{
    using System.Xml.Serialization;
    using DALDETIA.CyriRia.Enumeration;

    /// <summary>
    /// Action class to set the parity character. 
    /// The parity transmitted is calculated in three different way (P.E0, P.UI, P.ODD). 
    /// Its bit length is fixed (8 bits). Any parity character is received as is. 
    /// </summary>
    [CSeqAction(ESeqCategory.Parameter, ESeqAction.ParitySet)]
    public class CParameterParitySet : CSeqActionBase, ISequenceAction
    {
        /// <summary>
        /// parity to calculate
        /// </summary>
        public EParitySet ParitySet { get; set; }

        /// <summary>
        /// This property calculates the complete command string
        /// </summary>
        public string Command
        {
            get
            {
                // The enum is sent as its integer value, so renumbering EParitySet changes the
                // command text.
                return "PARAMETER PARITYSET " + (int)ParitySet;
            }
        }
    }
}
