/*
 * Stopwatch modes for IRSwp.StopWatch, numbered 0 to 2 in order.
 */
namespace DALDETIA.Protocol.R7816Ll
{
    public enum EStopWatch : int
    {
        SW_TIME, 
        SW_ENABLE,
        SW_DISABLE
    }
}
