/*
 * Maps EQiCalAntenna values to text names and to two numeric codes, an antenna index and a type
 * index. It also maps back from text, either from an exact name or from the end of a section name.
 * The private name constants are shared by Name and both lookups, so editing one changes both what
 * is shown and what is accepted. Two extra spellings, TPR1B_F_mpz and TPTMP1_mpz, are accepted
 * only on input and are never produced by Name. Unknown values throw ArgumentOutOfRangeException
 * in every method; GetAntennaFromMpzSection also throws ArgumentNullException on null.
 */
using System;

namespace DALDETIA.CyriRia.Enumeration.ContactLess.Qi
{
    /// <summary>
    /// Provides helper method to retrieve the QiCal antenna name / index.
    /// </summary>
    public static class EQiCalAntennaExtension
    {
        /// <summary>
        /// These names are used both for output and for matching input. Matching ignores case, so
        /// "tpr#1c" reads as TPR1C.
        /// </summary>
        private const string TPR1A_3_4 = "TPR#1A/3/4";
        private const string TPR1B_1F = "TPR#1B/1F";
        /// <summary>
        /// An extra spelling that both lookups accept as TPR1B_1F; Name never returns it.
        /// </summary>
        private const string TPR1B_F_mpz = "TPR#1B/F";
        private const string TPR1C = "TPR#1C";
        private const string TPR1D = "TPR#1D";
        private const string TPR1E = "TPR#1E";
        private const string TPR5_6_7 = "TPR#5/6/7";
        private const string TPRMP1A = "TPR#MP1A";
        private const string TPRMP1B = "TPR#MP1B";
        private const string TPRMP1C = "TPR#MP1C";
        private const string TPRMP3 = "TPR#MP3";
        private const string TPRTHERMAL = "TPR#THERMAL";
        private const string TPRTHERMAL15W = "TPR#THERMAL15W";
        private const string TPTCAL = "TPT#CAL";
        private const string TPT2_MP1 = "TPT#2/MP1";
        /// <summary>
        /// An extra spelling that both lookups accept as TPT2_MP1; Name never returns it.
        /// </summary>
        private const string TPTMP1_mpz = "TPT#MP1";
        private const string TPRCAL = "TPR#CAL";

        /// <summary>
        /// Gets the name of the specified antenna.
        /// </summary>
        /// <param name="antenna">The antenna.</param>
        /// <returns>The antenna name.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">antenna</exception>
        public static string Name(this EQiCalAntenna antenna)
        {
            // Each case returns the constant with the same name. Passing Name(x) to GetAntenna
            // therefore gives back x for all fifteen antennas.
            switch (antenna)
            {
                case EQiCalAntenna.TPR1A_3_4:
                    return TPR1A_3_4;
                case EQiCalAntenna.TPR1B_1F:
                    return TPR1B_1F;
                case EQiCalAntenna.TPR1C:
                    return TPR1C;
                case EQiCalAntenna.TPR1D:
                    return TPR1D;
                case EQiCalAntenna.TPR1E:
                    return TPR1E;
                case EQiCalAntenna.TPR5_6_7:
                    return TPR5_6_7;
                case EQiCalAntenna.TPRMP1A:
                    return TPRMP1A;
                case EQiCalAntenna.TPRMP1B:
                    return TPRMP1B;
                case EQiCalAntenna.TPRMP1C:
                    return TPRMP1C;
                case EQiCalAntenna.TPRMP3:
                    return TPRMP3;
                case EQiCalAntenna.TPRTHERMAL:
                    return TPRTHERMAL;
                case EQiCalAntenna.TPRCAL:
                    return TPRCAL;
                case EQiCalAntenna.TPT2_MP1:
                    return TPT2_MP1;
                case EQiCalAntenna.TPTCAL:
                    return TPTCAL;
                case EQiCalAntenna.TPRTHERMAL15W:
                    return TPRTHERMAL15W;
                default:
                    // The exception carries the value that was passed, so its message shows the
                    // unmatched antenna.
                    throw new ArgumentOutOfRangeException("antenna", antenna, null);
            }
        }

        /// <summary>
        /// Gets the index of the specified antenna.
        /// </summary>
        /// <param name="antenna">The antenna.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentOutOfRangeException">antenna</exception>
        public static uint IndexAntenna(this EQiCalAntenna antenna)
        {
            // The index alone does not identify an antenna. TPR1B_1F, TPTCAL and TPT2_MP1 all
            // return 1, and TPRMP3 and TPRCAL both return 0xC. Combined with IndexType, TPR1B_1F
            // (1, 0x7d) differs from the two TPT antennas (1, 0x79). However, TPRMP3 and TPRCAL
            // still share the pair (0xC, 0x7d), and TPTCAL and TPT2_MP1 share (1, 0x79).
            switch (antenna)
            {
                case EQiCalAntenna.TPR1A_3_4:
                    return 0;
                case EQiCalAntenna.TPR1B_1F:
                    return 1;
                case EQiCalAntenna.TPR1C:
                    return 2;
                case EQiCalAntenna.TPR1D:
                    return 3;
                case EQiCalAntenna.TPR1E:
                    return 4;
                case EQiCalAntenna.TPR5_6_7:
                    return 7;
                case EQiCalAntenna.TPRMP1A:
                    return 0x9;
                case EQiCalAntenna.TPRMP1B:
                    return 0xA;
                case EQiCalAntenna.TPRMP1C:
                    return 0xB;
                case EQiCalAntenna.TPRMP3:
                    return 0xC;
                case EQiCalAntenna.TPRTHERMAL:
                    return 0xD;
                case EQiCalAntenna.TPTCAL:
                    return 1;
                case EQiCalAntenna.TPT2_MP1:
                    return 1;
                case EQiCalAntenna.TPRCAL:
                    return 0xC;
                case EQiCalAntenna.TPRTHERMAL15W:
                    return 0x12;
            }
            // Reached only for values outside the fifteen cases above.
            throw new ArgumentOutOfRangeException("antenna", antenna, null);
        }

        /// <summary>
        /// Gets the index of the antenna type.
        /// </summary>
        /// <param name="antenna">The antenna whose type index is to retrieve.</param>
        /// <returns>The type index of the antenna.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">antenna</exception>
        public static uint IndexType(this EQiCalAntenna antenna)
        {
            // Every TPR… antenna returns 0x7d and both TPT… antennas return 0x79. A new enum
            // member has to be added here as well as in Name and IndexAntenna, or it reaches the
            // default branch and throws.
            switch (antenna)
            {
                case EQiCalAntenna.TPR1A_3_4:
                case EQiCalAntenna.TPR1B_1F:
                case EQiCalAntenna.TPR1C:
                case EQiCalAntenna.TPR1D:
                case EQiCalAntenna.TPR1E:
                case EQiCalAntenna.TPR5_6_7:
                case EQiCalAntenna.TPRMP1A:
                case EQiCalAntenna.TPRMP1B:
                case EQiCalAntenna.TPRMP1C:
                case EQiCalAntenna.TPRMP3:
                case EQiCalAntenna.TPRTHERMAL:
                case EQiCalAntenna.TPRCAL:
                case EQiCalAntenna.TPRTHERMAL15W:
                    return 0x7d;
                case EQiCalAntenna.TPTCAL:
                case EQiCalAntenna.TPT2_MP1:
                    return 0x79;
                default:
                    throw new ArgumentOutOfRangeException("antenna", antenna, null);
            }
        }

        /// <summary>
        /// Gets the antenna corresponding to the specified name.
        /// </summary>
        /// <param name="antName">The antenna name.</param>
        /// <returns>The matching antenna.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">antName</exception>
        public static EQiCalAntenna GetAntenna(string antName)
        {
            // Each check is a whole-string, case-insensitive comparison in the invariant culture,
            // with no trimming, so " TPR#1C" with a leading space matches nothing. A null name
            // also matches nothing and ends in ArgumentOutOfRangeException, not
            // ArgumentNullException.
            if (TPR1A_3_4.Equals(antName, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPR1A_3_4;
            if (TPR1B_1F.Equals(antName, StringComparison.InvariantCultureIgnoreCase)
                || TPR1B_F_mpz.Equals(antName, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPR1B_1F;
            if (TPR1C.Equals(antName, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPR1C;
            if (TPR1D.Equals(antName, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPR1D;
            if (TPR1E.Equals(antName, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPR1E;
            if (TPR5_6_7.Equals(antName, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPR5_6_7;
            if (TPRMP1A.Equals(antName, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPRMP1A;
            if (TPRMP1B.Equals(antName, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPRMP1B;
            if (TPRMP1C.Equals(antName, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPRMP1C;
            if (TPRMP3.Equals(antName, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPRMP3;
            if (TPRTHERMAL.Equals(antName, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPRTHERMAL;
            if (TPTCAL.Equals(antName, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPTCAL;
            if (TPT2_MP1.Equals(antName, StringComparison.InvariantCultureIgnoreCase)
                || TPTMP1_mpz.Equals(antName, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPT2_MP1;
            if (TPRCAL.Equals(antName, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPRCAL;
            if (TPRTHERMAL15W.Equals(antName, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPRTHERMAL15W;
            throw new ArgumentOutOfRangeException("antName", antName, null);
        }

        public static EQiCalAntenna GetAntennaFromMpzSection(string sectionName)
        {
            // Null is rejected first because calling EndsWith on a null string would throw
            // NullReferenceException.
            if (sectionName == null) throw new ArgumentNullException("sectionName");

            // Matching is on the end of the section name, ignoring case, so "Section tpr#1c"
            // yields TPR1C. No constant is a suffix of another, so the order of these checks does
            // not change the result. A name added later must keep that property, or whichever
            // check comes first would win.
            if (sectionName.EndsWith(TPR1A_3_4, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPR1A_3_4;
            if (sectionName.EndsWith(TPR1B_1F, StringComparison.InvariantCultureIgnoreCase)
                || sectionName.EndsWith(TPR1B_F_mpz, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPR1B_1F;
            if (sectionName.EndsWith(TPR1C, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPR1C;
            if (sectionName.EndsWith(TPR1D, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPR1D;
            if (sectionName.EndsWith(TPR1E, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPR1E;
            if (sectionName.EndsWith(TPR5_6_7, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPR5_6_7;
            if (sectionName.EndsWith(TPRMP1A, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPRMP1A;
            if (sectionName.EndsWith(TPRMP1B, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPRMP1B;
            if (sectionName.EndsWith(TPRMP1C, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPRMP1C;
            if (sectionName.EndsWith(TPRMP3, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPRMP3;
            if (sectionName.EndsWith(TPRTHERMAL, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPRTHERMAL;
            if (sectionName.EndsWith(TPRTHERMAL15W, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPRTHERMAL15W;
            if (sectionName.EndsWith(TPTCAL, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPTCAL;
            if (sectionName.EndsWith(TPT2_MP1, StringComparison.InvariantCultureIgnoreCase)
                || sectionName.EndsWith(TPTMP1_mpz, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPT2_MP1;
            if (sectionName.EndsWith(TPRCAL, StringComparison.InvariantCultureIgnoreCase))
                return EQiCalAntenna.TPRCAL;

            throw new ArgumentOutOfRangeException("sectionName", sectionName, null);
        }
    }
}
