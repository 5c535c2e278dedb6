using DALDETIA.CyriRia;
using DALDETIA.SmartCard;
using MPModel.Enums;
using MPModel.Exceptions;

namespace MPModel
{
    /// <summary>
    /// Conversions between enumerations of the device library.
    /// </summary>
    public static class CEnumTools
    {
        /// <summary>
        /// Converts a contact (Cn, value n-1) to its pin flag (bit n-1), as the leakage test builds
        /// its mask. A value outside C1..C8 throws BadEPin.
        /// </summary>
        public static EPins ConvertToEPins(EPin pin)
        {
            var contact = (int)pin;
            if (contact < 0 || contact > 7)
            {
                throw new CMPException(EErrorCode.BadEPin, "CEnumTools", "ConvertToEPins", null, pin.ToString());
            }
            return (EPins)(1 << contact);
        }
    }
}
