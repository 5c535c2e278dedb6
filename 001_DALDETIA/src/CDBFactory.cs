/*
 * Builds daughter-board objects: CreateDB hands its serial number, resource ID, motherboard,
 * coupler list and communicator to a new CDB, returned as IDB.
 */
using System.Collections.Generic;
using MPModel.Interfaces;

namespace DALDETIA
{
    internal static class CDBFactory
    {
        internal static IDB CreateDB(long serialNumber, int resourceID, IMB motherBoard,
                                      List<ICoupler> couplerList, ISynchCommunicator communicator)
        {
            return new CDB(serialNumber, resourceID, motherBoard, couplerList, communicator);
        }

    }
}
