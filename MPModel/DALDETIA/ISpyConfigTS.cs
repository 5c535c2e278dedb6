namespace MPModel.DALDETIA
{
    /// <summary>
    /// Marks a spy configuration object of the device library.
    /// </summary>
    public interface ISpyConfigTS
    {
    }
}
