/*
 * Maps an advanced analogue measurement kind to a result object. GetAnalogueMeasurementResult
 * builds a new object on every call and picks the PCD waveform class from card type and data rate.
 * The name and description lookups instead reuse one object per measurement kind, kept in a static
 * cache that is filled on first use and never cleared.
 */
using System;
using System.Collections.Generic;

namespace DALDETIA.Scope.MeasurementResult
{
    /// <summary>
    /// Factory for Advanced Measurements
    /// </summary>
    public static class AdvancedMeasurementFactory
    {
        #region const fields
        /// <summary>
        /// Shared by the name and description lookups for the whole process. It holds at most one
        /// entry per measurement kind, each built for Type A at 106.
        /// </summary>
        private static readonly Dictionary<EAdvancedAnalogMeasurement, AnalogueMeasurementResult> AnalogueObjectList = new Dictionary<EAdvancedAnalogMeasurement, AnalogueMeasurementResult>();
      
        #endregion

        #region public methods

        /// <summary>
        /// Retrieve a new analogue measurement object given its type
        /// </summary>
        /// <param name="measurement">Measurement</param>
        /// <param name="cardType">Card Type</param>
        /// <param name="dataRate">Card datarate</param>
        /// <returns>Analogue measurement object</returns>
        public static AnalogueMeasurementResult GetAnalogueMeasurementResult(EAdvancedAnalogMeasurement measurement, DALDETIA.CyriRia.Enumeration.ContactLess.EClCardType cardType, DALDETIA.CyriRia.Enumeration.ContactLess.EClDataRateRx dataRate)
        {
            // Each call returns a fresh instance. Card type and data rate matter only for
            // PcdWaveform; the other three cases ignore them.
            switch (measurement)
            {
                case EAdvancedAnalogMeasurement.PiccLoadModulationAmplitudeEmv:
                    {
                        return new LmaMeasurement();
                    }
                case EAdvancedAnalogMeasurement.PcdRfFieldStrength:
                    {
                        return new PcdFieldStrengthMeasurement();
                    }
                case EAdvancedAnalogMeasurement.PcdWaveform:
                    {
                        return GetPcdWaveformMeasurementResult(cardType, dataRate);
                    }
                case EAdvancedAnalogMeasurement.PcdDataRate:
                    {
                        return new PcdDataRateMeasurement();
                    }
                default:
                    // Any other kind throws. Because the cache lookups call this method before
                    // adding, an unsupported kind is never cached.
                    throw new ArgumentOutOfRangeException("measurement");
            }
        }

        /// <summary>
        /// Return the description of a Field Measurement type
        /// </summary>
        /// <param name="measurement">Measurement</param>
        /// <returns>The description</returns>
        public static string GetAnalogueMeasurementDescription(EAdvancedAnalogMeasurement measurement)
        {
            // On first request the object is built with Type A and RC_DATA_RATE_106, so a
            // PcdWaveform entry exists. Its description therefore comes from the Type A low data
            // rate class, whatever card the caller measures.
            if (!AnalogueObjectList.ContainsKey(measurement))
                AnalogueObjectList.Add(measurement, GetAnalogueMeasurementResult(measurement, DALDETIA.CyriRia.Enumeration.ContactLess.EClCardType.TYPE_A, DALDETIA.CyriRia.Enumeration.ContactLess.EClDataRateRx.RC_DATA_RATE_106));

            return AnalogueObjectList[measurement].Description;
        }

        /// <summary>
        /// Return the name of a Field Measurement type
        /// </summary>
        /// <param name="measurement">Measurement</param>
        /// <returns>The name</returns>
        public static string GetAnalogueMeasurementName(EAdvancedAnalogMeasurement measurement)
        {
            // Uses the same cache as the description lookup, so whichever of the two is called
            // first creates the shared entry.
            if (!AnalogueObjectList.ContainsKey(measurement))
                AnalogueObjectList.Add(measurement, GetAnalogueMeasurementResult(measurement, DALDETIA.CyriRia.Enumeration.ContactLess.EClCardType.TYPE_A, DALDETIA.CyriRia.Enumeration.ContactLess.EClDataRateRx.RC_DATA_RATE_106));

            return AnalogueObjectList[measurement].Name;
        }

        #endregion

        #region private methods
        /// <summary>
        /// Retrieves the appropriate/ PCD dependant measurement object
        /// </summary>
        /// <param name="cardType">Card Type</param>
        /// <param name="dataRate">Card datarate</param>
        /// <returns>Measurement object</returns>
        private static AnalogueMeasurementResult GetPcdWaveformMeasurementResult(DALDETIA.CyriRia.Enumeration.ContactLess.EClCardType cardType, DALDETIA.CyriRia.Enumeration.ContactLess.EClDataRateRx dataRate)
        {
            // RC_DATA_RATE_1695, RC_DATA_RATE_3390 and RC_DATA_RATE_6780 are rejected before the
            // card type is examined. They throw for every card type, including types the second
            // switch would also reject.
            switch (dataRate)
            {
                // VHBR: Not supported yet
                case DALDETIA.CyriRia.Enumeration.ContactLess.EClDataRateRx.RC_DATA_RATE_6780:
                case DALDETIA.CyriRia.Enumeration.ContactLess.EClDataRateRx.RC_DATA_RATE_3390:
                case DALDETIA.CyriRia.Enumeration.ContactLess.EClDataRateRx.RC_DATA_RATE_1695:
                    throw new ArgumentOutOfRangeException("dataRate", "VHBR is not supported yet");
            }

            switch (cardType)
            {
                case DALDETIA.CyriRia.Enumeration.ContactLess.EClCardType.TYPE_A:
                case DALDETIA.CyriRia.Enumeration.ContactLess.EClCardType.ISO_IEC_14443_TYPE_A_OR_JIS_X_6319_4_TYPE_4:
                case DALDETIA.CyriRia.Enumeration.ContactLess.EClCardType.MIFARE:
                case DALDETIA.CyriRia.Enumeration.ContactLess.EClCardType.ICODE:
                    {
                        // Within the Type A family only RC_DATA_RATE_106 selects the low data rate
                        // class; every other rate that reaches this point selects the high data
                        // rate class.
                        switch (dataRate)
                        {
                            case DALDETIA.CyriRia.Enumeration.ContactLess.EClDataRateRx.RC_DATA_RATE_106:
                                return new PcdWaveformTypeALowDataRate();
                            default:
                                return new PcdWaveformTypeAHighDataRate();
                        }
                    }

                // Type B, Type F and Type V each map to a single class, whatever the remaining
                // data rate.
                case DALDETIA.CyriRia.Enumeration.ContactLess.EClCardType.ISO_IEC_14443_TYPE_B:
                    return new PcdWaveformTypeB();
                case DALDETIA.CyriRia.Enumeration.ContactLess.EClCardType.TYPE_F:
                case DALDETIA.CyriRia.Enumeration.ContactLess.EClCardType.JIS_X_6319_4_TYPE_3:
                case DALDETIA.CyriRia.Enumeration.ContactLess.EClCardType.FELICA:
                    return new PcdWaveformTypeF();
                case DALDETIA.CyriRia.Enumeration.ContactLess.EClCardType.ISO_IEC_15693_TYPE_V:
                    return new PcdWaveformTypeV();
                // A card type not listed here, with a rate that passed the first switch, throws
                // ArgumentOutOfRangeException naming cardType.
                default:
                    throw new ArgumentOutOfRangeException("cardType");
            }
        }
        #endregion
    }
}
