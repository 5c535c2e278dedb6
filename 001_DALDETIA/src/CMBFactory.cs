/*
 * Maps coupler resource IDs to motherboard reference strings, then maps those references to
 * communication objects and motherboard models. The int and enum overloads only choose a reference
 * and pass it to the string overload. There, "500" gets the ComVELNEZA subclass and every other
 * reference gets the base CComMotherBoard. CreateMb switches on the same constants and takes an
 * existing CComMotherBoard, so the same reference string should drive both calls.
 */
using MPModel.Enums;
using MPModel.Exceptions;
using MPModel.Interfaces;
using DALDETIA.MB;
using DALDETIA.CyriRia;

namespace DALDETIA
{
    internal static class CMBFactory
    {
        private const string ReferenceMbVelneza = "500";
        private const string ReferenceMbMp300 = "300";
        private const string ReferenceMbMp60 = "60";
        private const string ReferenceMbMp65 = "65";
        private const string ReferenceMbMp007 = "007";

        internal static CComMotherBoard CreateComMotherboard(int resourceId, ISynchCommunicator communicator)
        {
            string reference;
            // Both VELNEZA variants share one reference, so they get the same communication class.
            if (resourceId == (int) EMPCoupler.VELNEZA1U || resourceId == (int) EMPCoupler.VELNEZA2U)
            {
                reference = ReferenceMbVelneza;
            }
            else if (resourceId == (int) EMPCoupler.MotherBoardMp65)
            {
                reference = ReferenceMbMp65;
            }
            else if (resourceId == (int) EMPCoupler.MotherBoardMp60)
            {
                reference = ReferenceMbMp60;                
            }
            else if (resourceId == (int)EMPCoupler.MotherBoardMp007)
            {
                reference = ReferenceMbMp007;
            }
            else
            {
                // Any resource ID not tested above falls back to "300". References from this
                // method are therefore always ones that CreateMb accepts.
                reference = ReferenceMbMp300;
            }
            return CreateComMotherboard(reference, communicator);
        }

        internal static CComMotherBoard CreateComMotherboard(EMPCoupler couplerType, ISynchCommunicator communicator)
        {
            return CreateComMotherboard((int) couplerType, communicator);
        }

        internal static CComMotherBoard CreateComMotherboard(string motherBoardreference, ISynchCommunicator communicator)
        {
            // Equals is called on the constant, so a null reference returns false and gets the
            // base class instead of throwing.
            if (ReferenceMbVelneza.Equals(motherBoardreference))
            {
                return new ComVELNEZA(communicator);
            }
            return new CComMotherBoard(communicator);
        }

        internal static IMB CreateMb(string reference, ISynchCommunicator communicator, CComMotherBoard comMb)
        {
            switch (reference)
            {
                // Case labels need compile-time constants, which is why the references are const
                // fields.
                case ReferenceMbVelneza:
                    return new CMP500(communicator, comMb);
                case ReferenceMbMp300:
                    return new CMP300(communicator, comMb);
                case ReferenceMbMp60:
                    return new CMP60(communicator, comMb);
                case ReferenceMbMp65:
                    return new CMP65(communicator, comMb);
                // Unlike the other cases, this model is built without comMb.
                case ReferenceMbMp007:
                    return new CSpyPortable(communicator, "M07.15.37.0001");
                default:
                    // Any reference not listed, including null (a null switch value goes to
                    // default), ends here.
                    throw new CMPException(EErrorCode.VALUE_NOT_MANAGED, "CMBFactory", "CreateMB");
            }
        }
    }
}
