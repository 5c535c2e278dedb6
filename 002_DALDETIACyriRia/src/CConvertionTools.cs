/*
 * Translates a smart-card pin value into the pin value the communicator layer uses. C1 and Vcc
 * both map to PinC1, C2 through C8 map one to one, and any other value makes ConvertEPin throw a
 * CMPException with EErrorCode.BadEPin.
 */
using MPModel.Enums;
using MPModel.Exceptions;
using SCDefine = DALDETIA.SmartCard;

namespace DALDETIA.CyriRia
{
    internal static class CConvertionTools
    {
        internal static ComDefine.EPin ConvertEPin(SCDefine.EPin pin)
        {
            switch (pin)
            {
                // Vcc shares C1's result, so a converted PinC1 cannot tell which of the two was
                // passed.
                case SCDefine.EPin.C1:
                case SCDefine.EPin.Vcc:
                    return ComDefine.EPin.PinC1;
                case SCDefine.EPin.C2:
                    return ComDefine.EPin.PinC2;
                case SCDefine.EPin.C3:
                    return ComDefine.EPin.PinC3;
                case SCDefine.EPin.C4:
                    return ComDefine.EPin.PinC4;
                case SCDefine.EPin.C5:
                    return ComDefine.EPin.PinC5;
                case SCDefine.EPin.C6:
                    return ComDefine.EPin.PinC6;
                case SCDefine.EPin.C7:
                    return ComDefine.EPin.PinC7;
                case SCDefine.EPin.C8:
                    return ComDefine.EPin.PinC8;
                // Reached by any pin with no case above, including values outside the enum.
                default:
                    throw new CMPException(EErrorCode.BadEPin, "CConvertionTools", "ConvertEPin", null);
            }
        }
    }
}
