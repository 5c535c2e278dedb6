namespace MPModel.DALDETIA
{
    /// <summary>
    /// Marks a spy object of the device library.
    /// </summary>
    public interface ISpyTS
    {
    }
}
