namespace DALDETIA.Test.Shmoo
{
    /// <summary>
    /// Shmoo test interface of a coupler (ETestInterface.Shmoo).
    /// </summary>
    public interface IShmooTest
    {
    }
}
