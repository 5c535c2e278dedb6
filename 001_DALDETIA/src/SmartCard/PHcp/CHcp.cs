namespace DALDETIA.SmartCard.PHcp
{
    /// <summary>
    /// Host Controller Protocol packet (ETSI TS 102 622): the bytes of the HCP packet, sent over
    /// the LLC layer as a frame.
    /// </summary>
    public class CHcp : CFrame
    {
    }
}
