/*
 * Converts ERfFrequencyResolution values to display strings and back, using the five private
 * constants in both directions. Name throws on an unknown value, but GetFromName never throws: any
 * text it does not recognise falls back to RESOLUTION_AUTO.
 */
using System;

namespace DALDETIA.CyriRia.Enumeration
{
    /// <summary>
    /// Provides helper method to retrieve the readable version of ERfFrequencyResolution.
    /// </summary>
    public static class ERfFrequencyResolutionExtension
    {
        /// <summary>
        /// Shared by Name and GetFromName, so editing one changes both the text shown and the text
        /// accepted back.
        /// </summary>
        private const string Resolution1000HzStr = "Resolution = 1 kHz";
        private const string Resolution100HzStr = "Resolution = 100 Hz";
        private const string Resolution10HzStr = "Resolution = 10 Hz";
        private const string Resolution1HzStr = "Resolution = 1 Hz";
        private const string ResolutionAutoStr = "Resolution Auto";

        /// <summary>
        /// Gets readable version of ERfFrequencyResolution.
        /// </summary>
        /// <param name="resolution">The ERfFrequencyResolution.</param>
        /// <returns>The readable version of resolution.</returns>
        public static string Name(this ERfFrequencyResolution resolution)
        {
            switch (resolution)
            {
                case ERfFrequencyResolution.RESOLUTION_1000HZ:
                    return Resolution1000HzStr;
                case ERfFrequencyResolution.RESOLUTION_100HZ:
                    return Resolution100HzStr;
                case ERfFrequencyResolution.RESOLUTION_10HZ:
                    return Resolution10HzStr;
                case ERfFrequencyResolution.RESOLUTION_1HZ:
                    return Resolution1HzStr;
                case ERfFrequencyResolution.RESOLUTION_AUTO:
                    return ResolutionAutoStr;
                default:
                    throw new ArgumentOutOfRangeException("resolution");
            }
        }

        /// <summary>
        /// Gets the ERfFrequencyResolution from its readable version.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The corresponding ERfFrequencyResolution.</returns>
        public static ERfFrequencyResolution GetFromName(string name)
        {
            // string.Equals is ordinal and case-sensitive. "resolution = 1 kHz" or a null name
            // therefore matches nothing and yields RESOLUTION_AUTO.
            if (Resolution1000HzStr.Equals(name))
                return ERfFrequencyResolution.RESOLUTION_1000HZ;
            if (Resolution100HzStr.Equals(name))
                return ERfFrequencyResolution.RESOLUTION_100HZ;
            if (Resolution10HzStr.Equals(name))
                return ERfFrequencyResolution.RESOLUTION_10HZ;
            if (Resolution1HzStr.Equals(name))
                return ERfFrequencyResolution.RESOLUTION_1HZ;
            // ResolutionAutoStr is never compared; it reaches this line like any other unmatched
            // text.
            return ERfFrequencyResolution.RESOLUTION_AUTO;
        }
    }
}
