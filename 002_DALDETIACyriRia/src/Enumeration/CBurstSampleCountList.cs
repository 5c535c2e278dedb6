/*
 * Holds fixed tables of CBurstSampleCount entries for burst sizes from 32 K to 512 K, plus two
 * variants that leave out the smallest or the largest size. It looks entries up by label or by
 * enum value. Both lookups scan only BurstSampleCountList, return the first match and return null
 * when nothing matches. The variant arrays hold their own instances, so their entries equal the
 * full list's entries through label-based Equals but are not the same references.
 */
using System;

namespace DALDETIA.CyriRia.Enumeration
{
    /// <summary>
    /// Describes a sample count list.
    /// </summary>
    public class CBurstSampleCountList
    {
        #region Members

        /// <summary>
        /// The public list of all possible burst with 512K not reachable.
        /// </summary>
        public static CBurstSampleCount[] BurstSampleCountList = new CBurstSampleCount[]{
                                                                    new CBurstSampleCount("32 K", "32 K", EBurstSampleCount.BURST_SAMPLE_COUNT_32K),
                                                                    new CBurstSampleCount("64 K", "64 K", EBurstSampleCount.BURST_SAMPLE_COUNT_64K),
                                                                    new CBurstSampleCount("128 K", "128 K", EBurstSampleCount.BURST_SAMPLE_COUNT_128K),
                                                                    new CBurstSampleCount("256 K", "256 K", EBurstSampleCount.BURST_SAMPLE_COUNT_256K),
                                                                    new CBurstSampleCount("512 K", "512 K", EBurstSampleCount.BURST_SAMPLE_COUNT_512K)};

        /// <summary>
        /// The public list of all possible burst without 32K.
        /// </summary>
        public static CBurstSampleCount[] BurstSampleCountListWithout32K = new CBurstSampleCount[]{
                                                                     new CBurstSampleCount("64 K", "64 K", EBurstSampleCount.BURST_SAMPLE_COUNT_64K),
                                                                     new CBurstSampleCount("128 K", "128 K", EBurstSampleCount.BURST_SAMPLE_COUNT_128K),
                                                                     new CBurstSampleCount("256 K", "256 K", EBurstSampleCount.BURST_SAMPLE_COUNT_256K),
                                                                     new CBurstSampleCount("512 K", "512 K", EBurstSampleCount.BURST_SAMPLE_COUNT_512K)};

        /// <summary>
        /// The public list of all possible burst without 512k.
        /// </summary>
        public static CBurstSampleCount[] BurstSampleCountListWithout512K = new CBurstSampleCount[]{
                                                                     new CBurstSampleCount("32 K", "32 K", EBurstSampleCount.BURST_SAMPLE_COUNT_32K),
                                                                     new CBurstSampleCount("64 K", "64 K", EBurstSampleCount.BURST_SAMPLE_COUNT_64K),
                                                                     new CBurstSampleCount("128 K", "128 K", EBurstSampleCount.BURST_SAMPLE_COUNT_128K),
                                                                     new CBurstSampleCount("256 K", "256 K", EBurstSampleCount.BURST_SAMPLE_COUNT_256K)};

        /// <summary>
        /// Accessor to the absolute value.
        /// </summary>
        /// <param name="l_label">Label.</param>
        /// <returns>Returns the corresponding PBurstSampleCount.</returns>
        public static CBurstSampleCount GetBurstSampleCount(String l_label)
        {
            // Labels are compared with string ==, which is ordinal and case-sensitive; "128 K"
            // returns the third entry, while "128K" without the space returns null.
            foreach (CBurstSampleCount cpHCb in BurstSampleCountList)
            {
                if (cpHCb.Label == l_label)
                {
                    return cpHCb;
                }
            }
            return null;
        }

        /// <summary>
        /// Accessor to the absolute value.
        /// </summary>
        /// <param name="l_burstSampleCount">Value.</param>
        /// <returns>Returns the corresponding sample count.</returns>
        public static CBurstSampleCount GetBurstSampleCount(EBurstSampleCount l_burstSampleCount)
        {
            // GetBurstSampleCount(BURST_SAMPLE_COUNT_512K) returns the 512 K instance from the
            // full list, never the one held in BurstSampleCountListWithout32K.
            foreach (CBurstSampleCount cpHCb in BurstSampleCountList)
            {
                if (l_burstSampleCount == cpHCb.SampleCount)
                {
                    return cpHCb;
                }
            }
            // Reached for any enum value that no entry in the full list holds.
            return null;
        }
        #endregion        
    }
}
