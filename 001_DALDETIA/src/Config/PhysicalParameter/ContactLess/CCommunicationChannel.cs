/*
 * Selects the communication channel by opening it through ComConfig, first closing the channel
 * this instance opened before. The chosen value is kept locally, and reads return it.
 */
using DALDETIA.Protocol;
using DALDETIA.Tools;

namespace DALDETIA.Config.PhysicalParameter.ContactLess
{
    internal class CCommunicationChannel : CPhysicalParameterBase, IPhysicalParameter
    {
        /// <summary>
        /// Physical type and category constants
        /// </summary>
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.CommunicationChannel;
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.CommunicationChannel;

        /// <summary>
        /// Initialize the ISO parameter
        /// </summary>
        /// <param name="coupler">Current coupler</param>
        /// <param name="discreteValues">Discrete values</param>
        /// <param name="actualValue">Taken actual value</param>
        /// <param name="linkedPins">Pins linked to this parameter</param>
        public CCommunicationChannel(ICoupler coupler, CExtendedDictionary<string, int> discreteValues, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, discreteValues, actualValue, linkedPins)
        { }
      
        private int m_actualValue;
        /// <summary>
        /// Set after the first OpenChannel call and never cleared here, so only the first write
        /// skips CloseChannel.
        /// </summary>
        private bool m_channelOpened;
       
        public override int ActualValue
        {
            // Returns the last value written through this property, not one read back from the
            // device.
            get => m_actualValue;
            set
            {
                // Stored before the channel calls, so if CloseChannel or OpenChannel throws, reads
                // already return the new value.
                m_actualValue = value;

                // Writing the same value again still closes and reopens the channel. For example,
                // writing 2 twice gives OpenChannel(2), CloseChannel, OpenChannel(2).
                if (m_channelOpened)
                    ComConfig.CloseChannel();
                
                ComConfig.OpenChannel(value);
                m_channelOpened = true;
            }
        }

        public override IPhysicalUnit Unit => null;

        public string LimitationUnit => null;
       
        public override EPhysicalParameter PhysicalType => EPhysicalParameter.CommunicationChannel;


        public override EPhysicalCategory PhysicalCategory => PHYSICAL_CATEGORY;

        public string Name => CResources.EPP_CommunicationChannel;
        
        public override System.Collections.Generic.List<EProtocols> GetProtocols  => new System.Collections.Generic.List<EProtocols> { EProtocols.Iso14443 };
    }
}
