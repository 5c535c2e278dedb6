/*
 * Holds the coupler it is built for, with no behaviour beyond the inherited base.
 */
namespace DALDETIA.Coupler
{
    internal class CACL1PhysicalParams : CContactLessPhysicalParams
    {
            private ICoupler m_coupler;

            internal CACL1PhysicalParams(ICoupler coupler)
            {
                m_coupler = coupler;
            }
        
    }
}
