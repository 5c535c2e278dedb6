/*
 * Describes low-level USB access. It covers bus reset with optional timeout, enumeration to a new
 * address, packets per device, endpoint and PID, custom requests, reset duration bounds, and retry
 * and timeout settings.
 */
using DALDETIA.SmartCard;

namespace DALDETIA.Protocol
{
    public interface IRUsbLl
    {
        ECardStatus Status { get; }

        void Reset();

        void Reset(int timeout);

        /// <summary>
        /// Returns an int and hands back device and configuration descriptors as out strings.
        /// </summary>
        int Enumerate(int newAddress, int previousIndex, out string deviceDesc, out string configDesc);

        CFrame SendPacket(int deviceIndex, int endpoint, EUsbPid pid, CFrame packet, int nbBytesToReceive);

        bool IsResetDurationProgrammable { get; set; }

        int GetResetDurationMin { get; }

        int GetResetDurationMax { get; }

        int GetResetDurationDefault { get; }

        string[] CustomRequest(int deviceIndex, int requestType, int requestValue, int wValue, int wIndex, int wLength, string pData);

        uint MaxRetry { get; set; }

        uint Timeout { get; set; }
    }
}
