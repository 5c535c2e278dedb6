using System.Collections.Generic;
using DALDETIA.Protocol.Sequencer.Action;

namespace DALDETIA.Protocol.Sequencer.Protocol
{
    /// <summary>
    /// The SWP example resets, starts, senses and activates, sending a DOWNLOAD_INTERFACE byte
    /// after each step, before it sets the rules.
    /// </summary>
    public interface ISeqSwp
    {
        /// <summary>
        /// Return sequence to execute for SWP coupler
        /// </summary>
        /// <param name="couplerName">Coupler name</param>
        /// <returns>Coupler sequence</returns>
        /// <remarks>When developing a sequence a .NET SDK developer must go through the series of steps below:
        /// <para>SequenceId = OpenSequence()</para>
        /// <para>AddToSequence() for EACH required instruction or command in order </para>
        /// <para>CloseSequence()</para>
        /// <para>ExecuteSequence(sequenceId)</para> 
        /// </remarks>
        /// <example>
        /// An example of the sequencer for SWP implementation.
        /// <code>
        /// sequenceId  = OpenSequence()
        /// </code>
        /// <code>
        /// AddToSequence(“SWP_CONTROL=SOFT_RESET”)
        /// AddToSequence(“SWP_CONTROL=START”)
        /// AddToSequence(“SND_TX_TRANSMIT=DOWNLOAD_INTERFACE,[00]”)
        /// AddToSequence(“SWP_CONTROL=SENSE”)
        /// AddToSequence(“SND_TX_TRANSMIT=DOWNLOAD_INTERFACE,[00]”)
        /// AddToSequence(“SWP_CONTROL=ACTIVATE_REQ”)
        /// AddToSequence(“SND_TX_TRANSMIT=DOWNLOAD_INTERFACE,[00]”)
        /// AddToSequence(“SCP_PARAMETERS=4,5.000000,0.000000,1,1,1”)
        /// AddToSequence(“SND_TX_R_RULE=DOWNLOAD_INTERFACE,FEFE????55,255,1000”)
        /// AddToSequence(“SND_TX_AUTORETRY=DOWNLOAD_INTERFACE,2,000055FAFA57,=TRUE,500”)
        /// AddToSequence(“SWP_CONTROL=STOP”)
        /// CloseSequence()
        /// ExecuteSequence(“SequenceId”)
        /// </code>
        /// </example>
        List<ESeqAction> GetListSeqCommand(string couplerName);
    }
}
