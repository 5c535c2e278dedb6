using System;
using System.Collections.Generic;

namespace DALDETIA.Scope.MeasurementResult
{
    /// <summary>
    /// Base class for all analogue measurements
    /// </summary>
    public abstract class AnalogueMeasurementResult
    {
        #region const fields

        /// <summary>
        /// Starts with CR LF so it can be appended to a description as a new line.
        /// </summary>
        protected const string CardEmulationRequired = "\r\nThis measurement requires the card emulation channel to be activated";
        
        #endregion
       
        #region public methods
        /// <summary>
        /// Returns the formatted result of the measurement
        /// </summary>
        public abstract string GetResultFormatted();
        #endregion
        
        #region abstract properties

        public abstract string Description { get; }

        public abstract string Name { get; }

        public abstract int Parameter { get; }
        #endregion

        #region public methods
        /// <summary>
        /// Set the measurement result given a list of integer values retrieved from SIM
        /// </summary>
        /// <param name="results">Set all field value from the remote brick</param>
        public abstract void SetResult(List<int> results);
        #endregion

        #region protected methods
        /// <summary>
        /// Check that the number of results
        /// </summary>
        /// <param name="results">Result values</param>
        /// <param name="expectedCountMin">Expected count number min</param>
        protected void CheckRemoteResponse(List<int> results, int expectedCountMin)
        {
            // A null list counts as zero results.
            int responseCount = 0;
            if (results != null)
                responseCount = results.Count;

            // More results than the minimum are accepted; fewer, including null with a positive
            // minimum, throw.
            if (responseCount < expectedCountMin)
            {
                throw new ArgumentException(
                    string.Format(
                        "The number of results received is lower than expected according to the measurement. "
                        + "Received = {0} results, Expected = {1} results", responseCount, expectedCountMin), "results");
            }
        }

        #endregion
    }
}
