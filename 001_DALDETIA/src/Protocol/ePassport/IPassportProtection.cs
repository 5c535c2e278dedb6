/*
 * Pairs an IProtectionProtocol with a call that runs protection over an IR14443 interface, using
 * protocol-specific arguments.
 */
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.SmartCard.ePassport;

namespace DALDETIA.Protocol.ePassport
{
    public interface IPassportProtection
    {
        IProtectionProtocol ProtectionProtocol { get; }
        void PerformProtection(IR14443 protocolInterface, CAbstractProtectionArgs args);
    }
}
