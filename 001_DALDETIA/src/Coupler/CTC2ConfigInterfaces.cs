/*
 * Supplies the TC2 contact configuration: the coupler, plus a CTC2PhysicalParams built for that
 * coupler.
 */
namespace DALDETIA.Coupler
{
    public partial class CTC2
    {
        private class CConfigInterfaces : CAbstractConfigContact
        {
            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                m_coupler = attachedCoupler;
                m_params = new CTC2PhysicalParams(attachedCoupler);
            }
        }
    }
}
