namespace MPModel.Enums
{
    /// <summary>
    /// Unit of a contactless default parameter sent with CLSD: the value itself.
    /// </summary>
    public enum EClParameterSettingUnit
    {
        Value = 0
    }
}
