/*
 * Adds a Name extension that builds the display text for a vicinity receive data rate, with the
 * wording depending on which subcarrier is selected.
 */
namespace DALDETIA.CyriRia.Enumeration.ContactLess.Vicinity
{
    public static class VicinityRx
    {
        public static string Name(this EClVccDataRateRx dataRate, EClVccSubCarrier subCarrier)
        {
            switch (dataRate)
            {
                // Example: Low with EClVccSubCarrier.One gives "Low data rate: 6.62 kbit/s
                // (fc/2048)", and any other subcarrier gives "6.67 kbit/s (fc/2032)".
                case EClVccDataRateRx.Low: return "Low data rate: " + (subCarrier == EClVccSubCarrier.One ? "6.62 kbit/s (fc/2048)" : "6.67 kbit/s (fc/2032)");
                case EClVccDataRateRx.High: return "High data rate: " + (subCarrier == EClVccSubCarrier.One ? "26.48 kbit/s (fc/512)" : "26.69 kbit/s (fc/508)");
                // For the X2 and X4 rates, only subcarrier One yields a rate; any other subcarrier
                // produces the text "Not use".
                case EClVccDataRateRx.HighX2: return "High data rate X2: " + (subCarrier == EClVccSubCarrier.One ? "52.97 kbit/s (fc/256)" : "Not use");
                case EClVccDataRateRx.HighX4: return "High data rate X4: " + (subCarrier == EClVccSubCarrier.One ? "105.94 kbit/s (fc/128)" : "Not use");
                default: return dataRate.ToString();
            }
        }
    }
}
