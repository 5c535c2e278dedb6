/*
 * Category codes for physical settings, each given explicitly and running from 0x00 to 0x18
 * without gaps. Speed1695 to Speed6780 take 0x16 to 0x18, after FrameWTParametersCategory and
 * EmdHandling, rather than following Speed848.
 */
namespace DALDETIA.Config
{
	public enum EPhysicalCategory
	{
#pragma warning disable 1591
    None = 0x00,
    Voltage = 0x01,
    Clock = 0x02,
    SWIO = 0x03,
    Timing = 0x04,
    PullUp = 0x05,
    Current = 0x06,
    Threshold = 0x07,
    MeasurementMode = 0x08,
    UsbMode = 0x09,
    StandardConfig = 0x0A,
    Carrier = 0x0B,
    Modulation = 0x0C,
    CommunicationChannel = 0x0D,
    PauseDuration = 0x0E,
    FrameParameters = 0x0F,
    Speed106 = 0x10,
    Speed212 = 0x11,
    Speed424 = 0x12,
    Speed848 = 0x13,
    FrameWTParametersCategory = 0x14,
    EmdHandling = 0x15,
    Speed1695 = 0x16,
    Speed3390 = 0x17,
    Speed6780 = 0x18

#pragma warning restore 1591
	}
}
