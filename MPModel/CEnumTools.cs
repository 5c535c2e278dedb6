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
        /// Converts a contact (Cn, value n) to its pin flag (bit n-1); no contact (0) gives no flag.
        /// A value outside 0..8 throws BadEPin.
        /// </summary>
        public static EPins ConvertToEPins(EPin pin)
        {
            var contact = (int)pin;
            if (contact < 0 || contact > 8)
            {
                throw new CMPException(EErrorCode.BadEPin, "CEnumTools", "ConvertToEPins", null, pin.ToString());
            }
            return contact == 0 ? 0 : (EPins)(1 << (contact - 1));
        }
    }
}
