/*
 * Byte-sized scenario categories numbered 0 to 3, without display names.
 */
namespace DALDETIA.Protocol.RQiBaseStation
{
    public enum EQiScenarioType : byte
    {
        General = 0,
        LogLevel = 1,
        RxPckMax = 2,
        ChargingTime = 3
    }
}
