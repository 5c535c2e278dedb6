/*
 * Adds a Name extension that gives the display text for each vicinity coding mode.
 */
namespace DALDETIA.CyriRia.Enumeration.ContactLess.Vicinity
{
    public static class VcdCodingMode
    {
        public static string Name(this EClVccCodingMode codingMode)
        {
            switch (codingMode)
            {
                case EClVccCodingMode.OneOutOf4: return "1 out of 4";
                case EClVccCodingMode.OneOutOf256: return "1 out of 256";
                // An unlisted value falls back to the enum's own ToString, for example its member
                // name or its number.
                default: return codingMode.ToString();
            }
        }
    }
}
