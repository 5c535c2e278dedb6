using System.Collections.Generic;

namespace DALDETIA.Protocol.Sequencer.Protocol
{
    /// <summary>
    /// Lists the sequencer actions offered for I2C. The coupler name plays no part in the result.
    /// </summary>
    public class CSeqI2cCommand : ISeqI2c
    {
        /// <summary>
        /// Get the List of ESeqAction dedicated to the I2C protocol.
        /// </summary>
        /// <param name="couplerName">Name of the coupler currently connected.</param>
        /// <returns>The list of ESeqAction dedicated to I2C protocol.</returns>
        public List<ESeqAction> GetListSeqCommand(string couplerName)
        {
            // A new list is built on each call, so callers may change it without affecting later
            // calls. The order here is the order callers see.
            List<ESeqAction> listCmd = new List<ESeqAction>
            {
                ESeqAction.I2cActivate,                                                               //SeqI2cActivate            
                ESeqAction.I2cDeactivate,                                                             //SeqI2cDeactivate
                ESeqAction.I2cReceive,                                                                //SeqI2cReceive       
                ESeqAction.I2cSend,                                                                   //SeqI2cSend
                ESeqAction.GlitchI2c,                                                                 //SeqGlitchI2c
                ESeqAction.PerturbI2cNack                                                             //SeqPerturbI2cNack  
            };
            return listCmd;
        }
    }
}
