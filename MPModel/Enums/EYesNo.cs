namespace MPModel.Enums
{
    /// <summary>
    /// Yes/no flag given as an integer parameter value.
    /// </summary>
    public enum EYesNo
    {
        No = 0,
        Yes = 1
    }
}
