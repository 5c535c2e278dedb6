namespace MPModel.Interfaces.Io
{
    /// <summary>
    /// Card types that the spy can be configured for (first argument of HPST).
    /// </summary>
    public static class SpyCardConfigurationType
    {
        public static string SPYCARD_TYPE_14K_B_PRECONFIG { get { return "00000001"; } }
        public static string SPYCARD_TYPE_14K_B_SSW_PRECONFIG { get { return "00000002"; } }
        public static string SPYCARD_TYPE_14A_VHBR_RANDOM { get { return "00000003"; } }
        public static string SPYCARD_TYPE_14A_VHBR_FIXED { get { return "00000004"; } }
    }
}
