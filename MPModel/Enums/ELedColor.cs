namespace MPModel.Enums
{
    /// <summary>
    /// Colors of the board and coupler LEDs. The value is sent as is to the device (LDON, LDC2);
    /// Black switches the LED off. Orange is red and green together.
    /// </summary>
    public enum ELedColor
    {
        Black = 0,
        Red = 1,
        Green = 2,
        Orange = 3
    }
}
