using System.Collections.Generic;

namespace DALDETIA.Tools
{
    /// <summary>
    /// Compares version strings such as "1.07", "1.11R04" or "1.02R05" part by part, numerically.
    /// </summary>
    public static class CVersionComparer
    {
        #region Public Static Methods

        /// <summary>
        /// Compares an installed coupler driver version with a required one. Each run of digits is
        /// one part ("1.11R04" is 1, 11, 4); parts are compared in order as numbers and a missing
        /// part counts as 0, so "1.10" equals "1.10R00" and is lower than "1.10R02". A null or
        /// empty version has no parts.
        /// </summary>
        /// <param name="requiredVersion">Minimum version needed.</param>
        /// <param name="actualVersion">Version reported by the device.</param>
        /// <returns>0 when both are equal, a positive value when the actual version is higher than
        /// the required one, a negative value when it is lower.</returns>
        public static int CompareCouplerDriverVersion(string requiredVersion, string actualVersion)
        {
            List<long> required = GetParts(requiredVersion);
            List<long> actual = GetParts(actualVersion);
            int count = System.Math.Max(required.Count, actual.Count);
            for (int i = 0; i < count; i++)
            {
                long requiredPart = i < required.Count ? required[i] : 0;
                long actualPart = i < actual.Count ? actual[i] : 0;
                if (actualPart != requiredPart)
                {
                    return actualPart > requiredPart ? 1 : -1;
                }
            }
            return 0;
        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// Splits a version into its numeric parts; every character that is not a digit separates
        /// two parts.
        /// </summary>
        private static List<long> GetParts(string version)
        {
            var parts = new List<long>();
            if (string.IsNullOrEmpty(version))
            {
                return parts;
            }
            long value = 0;
            bool inNumber = false;
            foreach (char c in version)
            {
                if (c >= '0' && c <= '9')
                {
                    value = value * 10 + (c - '0');
                    inNumber = true;
                }
                else if (inNumber)
                {
                    parts.Add(value);
                    value = 0;
                    inNumber = false;
                }
            }
            if (inNumber)
            {
                parts.Add(value);
            }
            return parts;
        }

        #endregion
    }
}
