/*
 * Carries Lp, Ls, LsPrime and QFactor together with two flags, ApplyLp and ApplyLsLsp, which the
 * constructor sets to false.
 */
namespace DALDETIA.CyriRia.Enumeration.ContactLess.Qi
{
    public class QiAntennaParameter
    {
        public QiAntennaParameter()
        {
            ApplyLp = false;
            ApplyLsLsp = false;
        }

        public bool ApplyLp { get; set; }
        public bool ApplyLsLsp { get; set; }
        public uint Lp { get; set; }
        public uint Ls { get; set; }
        public uint LsPrime { get; set; }
        public double QFactor { get; set; }
    }
}
