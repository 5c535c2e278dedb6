namespace DALDETIA.SmartCard.P14443_3.TypeVicinity
{
    /// <summary>
    /// Answer to LOCK BLOCK (ISO 15693-3): flags, then the error code or the answer parameters.
    /// </summary>
    public class LockSingleBlockResponse : CVicinityResponse
    {
    }
}
