using System.Collections.Generic;

namespace DALDETIA.Protocol.RQiMobileDevice
{
    /// <summary>
    /// Contains all features "read" from the target
    /// Be aware it could contains some features that could not be usefull
    /// </summary>
    /// <seealso cref="IRQiMobileDevice" />
    /// <seealso cref="DALDETIA.Protocol.RFeatures.FIRMWARE_FEATURE_INFO"/>
    public class QiFeature
    {
        /// <summary>
        /// The list is filled with a fixed default set and is not read from the device here;
        /// callers can change its contents but not replace the list.
        /// </summary>
        public QiFeature()
        {
            SupportedTprList = new List<EQiTPR>()
            {
                EQiTPR.TPR1A,
                EQiTPR.TPR1B,
                EQiTPR.TPR1C,
                EQiTPR.TPR1D,
                EQiTPR.TPR1E,
                EQiTPR.TPR1F,
                EQiTPR.TPR3,
                EQiTPR.TPR5,
                EQiTPR.TPR6,
                EQiTPR.TPR7,
                EQiTPR.TPRMP1A,
                EQiTPR.TPRMP1B,
                EQiTPR.TPRMP1C,
                EQiTPR.TPRMP3,
                EQiTPR.TPRThermal,
            };
        }

        /// <summary>
        /// Get the list of supported TPR.
        /// </summary>
        public List<EQiTPR> SupportedTprList { get; private set; }
    }
}
