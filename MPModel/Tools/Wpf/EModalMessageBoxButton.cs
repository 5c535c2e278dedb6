namespace MPModel.Tools.Wpf
{
    /// <summary>
    /// Buttons of a modal message.
    /// </summary>
    public enum EModalMessageBoxButton
    {
        Ok = 0
    }
}
