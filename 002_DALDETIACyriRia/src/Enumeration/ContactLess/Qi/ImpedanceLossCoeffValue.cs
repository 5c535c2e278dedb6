/*
 * Holds eight double coefficients as four x/y pairs, A to D; nothing in this class computes with
 * them or checks them.
 */
namespace DALDETIA.CyriRia.Enumeration.ContactLess.Qi
{
    public class ImpedanceLossCoeffValue
    {
        public double Ax { get; set; }
        public double Ay { get; set; }
        public double Bx { get; set; }
        public double By { get; set; }
        public double Cx { get; set; }
        public double Cy { get; set; }
        public double Dx { get; set; }
        public double Dy { get; set; }
    }

}
