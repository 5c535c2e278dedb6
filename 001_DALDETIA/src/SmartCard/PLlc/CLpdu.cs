namespace DALDETIA.SmartCard.PLlc
{
    /// <summary>
    /// LLC protocol data unit of the Single Wire Protocol (ETSI TS 102 613): the bytes of the
    /// LPDU, sent over SWP as a frame.
    /// </summary>
    public class CLpdu : CFrame
    {
    }
}
