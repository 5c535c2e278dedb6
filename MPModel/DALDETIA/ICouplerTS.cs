namespace MPModel.DALDETIA
{
    /// <summary>
    /// Marks a coupler of a board object of the device library.
    /// </summary>
    public interface ICouplerTS
    {
    }
}
