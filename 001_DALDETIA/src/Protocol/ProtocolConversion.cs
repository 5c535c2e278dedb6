/*
 * Translates the internal protocol enum to the public EProtocols enum, one case per value. SCARD
 * maps to Iso7816 and CONTACTLESS_TYPEA_TYPEB maps to Iso14443.
 */
using MPModel.Enums;
using MPModel.Exceptions;
using DALDETIA.CyriRia;

namespace DALDETIA.Protocol
{
    internal static class ProtocolConversion
    {
        internal static EProtocols ConvertToProtocols(ComDefine.EInternalProcotols internalProtocol)
        {

            switch (internalProtocol)
            {
                case ComDefine.EInternalProcotols.NONE:
                    return EProtocols.None;
                case ComDefine.EInternalProcotols.SCARD:
                    return EProtocols.Iso7816;
                case ComDefine.EInternalProcotols.MMC:
                    return EProtocols.Mmc;
                case ComDefine.EInternalProcotols.SWP:
                    return EProtocols.Swp;
                case ComDefine.EInternalProcotols.USB:
                    return EProtocols.Usb;
                case ComDefine.EInternalProcotols.INTERCHIP_USB:
                    return EProtocols.InterchipUSB;
                case ComDefine.EInternalProcotols.CONTACTLESS_TYPEA_TYPEB:
                    return EProtocols.Iso14443;
                case ComDefine.EInternalProcotols.CONTACTLESS_NFC:
                    return EProtocols.NFC;
                case ComDefine.EInternalProcotols.CONTACTLESS_ISO15693:
                    return EProtocols.Iso15693;
                case ComDefine.EInternalProcotols.QI:
                    return EProtocols.Qi;
            }
            // Reached only when no case matches, for example an integer cast to the enum that
            // names none of its members.
            throw new CMPException(EErrorCode.FORBIDDEN_VALUE, "ProtocolConversion", "ConvertToProtocols");
        }
    }
}
