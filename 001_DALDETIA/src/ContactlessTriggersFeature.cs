/*
 * Lists the contactless triggers a coupler offers, starting with only the forced trigger; the
 * public setter lets the whole list be replaced.
 */
using DALDETIA.CyriRia.Enumeration.ContactLess;
using System.Collections.Generic;

namespace DALDETIA
{
    public class ContactlessTriggersFeature
    {
        public ContactlessTriggersFeature()
        {
            TriggersAvailable = new List<CClTriggerConfig>() { CContactLessEFactory.TRIG_FORCE };
        }

        public List<CClTriggerConfig> TriggersAvailable
        {
            get;
            set;
        }
    }
}
