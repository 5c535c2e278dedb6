/*
 * Maps current-range enum values to display text from CResources, and turns burst sample counts
 * into EBurstSampleCount values, throwing CMPException for counts it does not know.
 * CreateMultipleRange builds a range-to-text dictionary by calling AddRange once per input range,
 * while getRange returns the same text for a single range without a dictionary. The array
 * properties at the end hold range sets, sample counts and periods, and every sample count they
 * list is one that ConvertToBurstSampleCount accepts.
 */
using System;
using System.Collections.Generic;
using MPModel.Enums;
using MPModel.Exceptions;
using DALDETIA.CyriRia;

namespace DALDETIA.Scope
{
    public static class CScopeTools
    {
        #region Static members

        /// <summary>
        /// The text comes from the same switch cases as getRange, so both must change together when
        /// a range gets new text. A range with no case gets the unknown-range text rather than
        /// failing. Dictionary.Add throws ArgumentException if rangeToAdd is already a key.
        /// </summary>
        internal static void AddRange(Dictionary<ECurrentRange, String> rangeDictionary, ECurrentRange rangeToAdd)
        {
            String rangeString;

            switch (rangeToAdd)
            {
                case ECurrentRange.mARange250:
                    rangeString = CResources.CurrentRange250mA;
                    break;
                case ECurrentRange.mARange100:
                    rangeString = CResources.CurrentRange100mA;
                    break;
                case ECurrentRange.mARange25:
                    rangeString = CResources.CurrentRange25mA;
                    break;
                case ECurrentRange.mARange5:
                    rangeString = CResources.CurrentRange5mA;
                    break;
                case ECurrentRange.uARangeValue2500:
                    rangeString = CResources.CurrentRange2500uA;
                    break;
                case ECurrentRange.uARange500:
                    rangeString = CResources.CurrentRange500uA;
                    break;
                case ECurrentRange.uARange1300:
                    rangeString = CResources.CurrentRange1300uA;
                    break;
                default:
                    rangeString = CResources.CurrentRangeUnknown;
                    break;
            }
            rangeDictionary.Add(rangeToAdd, rangeString);
        }

        /// <summary>
        /// Returns the text directly for a caller that needs one label; any value without a case
        /// falls to CurrentRangeUnknown.
        /// </summary>
        public static String getRange(ECurrentRange range)
        {
            switch (range)
            {
                case ECurrentRange.mARange250:
                return CResources.CurrentRange250mA;
                case ECurrentRange.mARange100:
                    return CResources.CurrentRange100mA;
                case ECurrentRange.mARange25:
                    return CResources.CurrentRange25mA;
                case ECurrentRange.mARange5:
                    return CResources.CurrentRange5mA;
                case ECurrentRange.uARangeValue2500:
                    return CResources.CurrentRange2500uA;
                case ECurrentRange.uARange500:
                    return CResources.CurrentRange500uA;
                case ECurrentRange.uARange1300:
                    return CResources.CurrentRange1300uA;
                default:
                    return CResources.CurrentRangeUnknown;
            }
        }

        /// <summary>
        /// An array that holds the same range twice throws on the second AddRange call, and a null
        /// array throws when Length is read. The capacity is preset to the array length, so the
        /// dictionary does not resize while it is being filled.
        /// </summary>
        internal static Dictionary<ECurrentRange, String> CreateMultipleRange(ECurrentRange[] ranges)
        {
            var rangesDictionary = new Dictionary<ECurrentRange, String>(ranges.Length);

            foreach (ECurrentRange range in ranges)
            {
                AddRange(rangesDictionary, range);
            }

            return rangesDictionary;
        }

        /// <summary>
        /// Larger counts map to lower-numbered values: 524288 gives Value1 and 65536 gives Value4.
        /// Any other count, such as 100000, throws CMPException with BurstSampleCountError instead
        /// of returning a default.
        /// </summary>
        internal static EBurstSampleCount ConvertToBurstSampleCount(Int32 sampleNb)
        {
            EBurstSampleCount sampleCount;
            switch (sampleNb)
            {
                case 65536: //2^16
                    sampleCount = EBurstSampleCount.Value4;
                    break;
                case 131072: //2^17
                    sampleCount = EBurstSampleCount.Value3;
                    break;
                case 262144: //2^18
                    sampleCount = EBurstSampleCount.Value2;
                    break;
                case 524288: //2^19
                    sampleCount = EBurstSampleCount.Value1;
                    break;
                default:
                    throw new CMPException(EErrorCode.BurstSampleCountError, "CScopeTools", "ConvertToBurstSampleCount", null);
            }
            return sampleCount;
        }

        /// <summary>
        /// TC3 measure settings, the same as CTC3 sets up for its scope: current ranges of C1, C6
        /// (slow and burst) and the other pins, burst sample counts and burst periods. Each read
        /// returns a new array.
        /// </summary>
        internal static ECurrentRange[] SetC1Ranges
        {
            get { return new[] { ECurrentRange.Type_1, ECurrentRange.Type_2, ECurrentRange.Type_3, ECurrentRange.Type_4, ECurrentRange.Type_5 }; }
        }

        internal static ECurrentRange[] SetC6Ranges
        {
            get { return new[] { ECurrentRange.Type_4, ECurrentRange.Type_5 }; }
        }

        internal static ECurrentRange[] SetBurstC6Ranges
        {
            get { return new[] { ECurrentRange.Type_7 }; }
        }

        /// <summary>
        /// Holds the same two ranges as SetC6Ranges, but as a separate array, so changing one does
        /// not touch the other.
        /// </summary>
        internal static ECurrentRange[] SetCxRanges
        {
            get { return new[] { ECurrentRange.Type_4, ECurrentRange.Type_5 }; }
        }

        /// <summary>
        /// Lists exactly the four counts that ConvertToBurstSampleCount accepts, in ascending
        /// order, so passing any element to it converts without throwing.
        /// </summary>
        internal static int[] GetBurstSampleCounts
        {
            get { return new[] { 65536, 131072, 262144, 524288 }; }
        }

        /// <summary>
        /// Seven ascending values, returned as plain integers with no conversion in this class.
        /// </summary>
        internal static int[] GetBurstPeriods
        {
            get { return new[] { 40, 100, 200, 400, 1000, 2000, 4000 }; }
        }

        #endregion
    }
}
