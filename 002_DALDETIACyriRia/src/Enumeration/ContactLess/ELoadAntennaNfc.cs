namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// Load antenna type.
    /// </summary>
    public enum ELoadAntennaNfc
    {
        /// <summary>
        /// Non-zero values are the load in ohms; zero stands for the non-linear load.
        /// </summary>
        LoadNonLinear = 0, //non-insert 1 nF, high LMA
        Load82 = 82, //82 Ohms
        Load330 = 330, //330 Ohms
        Load820 = 820, //820 Ohms
        LOAD0 = LoadNonLinear,
        LOAD82 = Load82,
        LOAD330 = Load330,
        LOAD820 = Load820,
        D2 = 821
    }
}
