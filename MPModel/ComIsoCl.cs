namespace MPModel
{
    /// <summary>
    /// Identifiers of the contactless coupler's configuration parameters (CLCP/CLGP).
    /// </summary>
    public static class ComIsoCl
    {
        /// <summary>
        /// Contactless configuration parameters. StopInIsoClCollision is the anti-EMD parameter
        /// (ComDefine.CPP_ANTI_EMD); the others, which no constant of the code shows, take the
        /// next free identifiers after ComDefine's last one (52).
        /// </summary>
        public enum EIsoClProtocol : uint
        {
            StopInIsoClCollision = 20,
            Recalibration = 53,
            SpyAdjustement = 54
        }
    }
}
