/*
 * Delegate types for the simulator events; each returns int, so a handler hands a numeric result
 * back to whoever raises the event.
 */
using DALDETIA.SmartCard.P7816_3;
using DALDETIA.SmartCard.P7816_4;

namespace DALDETIA.HLSimulator.Deprecated
{
    public delegate int PPSReceivedHandler(CPps receivedPPS);
    public delegate int APDUReceivedHandler(CCApdu receivedAPDU);
    public delegate int SimpleNotificationHandler();
    public delegate int APDUHeaderHandler(CCApdu receivedAPDU);
    public delegate int ACKRequestHandler(CCApdu receivedAPDU);
}
