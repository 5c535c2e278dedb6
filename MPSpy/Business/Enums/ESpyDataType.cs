namespace MPSpy.Business.Enums
{
    /// <summary>
    /// Type of a record of the spy data stream (the first int32 of each record). The device ends
    /// a download with a record of type 1 (EndOfFile); the other values follow.
    /// </summary>
    public enum ESpyDataType
    {
        EndOfFile = 1,
        Header = 2,
        IsoEvent = 3,
        UartEvent = 4,
        UserEvent = 5,
        Uart64BitsEvent = 6,
        RfFrame = 7
    }
}
