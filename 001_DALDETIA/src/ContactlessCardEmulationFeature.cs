/*
 * Describes which contactless card-emulation options a coupler offers; both start unavailable.
 */
using DALDETIA.CyriRia.Enumeration.ContactLess;
using System.Collections.Generic;

namespace DALDETIA
{
    public class ContactlessCardEmulationFeature
    {
        public ContactlessCardEmulationFeature()
        {
            NegativeLoadModulationAvailable = false;
            ProgrammablePcdPauseThresholdCardTypesAvailable = new List<EClCardType>();
        }

        public bool NegativeLoadModulationAvailable
        {
            get;
            set;
        }

        public bool ProgrammablePcdPauseThresholdAvailable
        {
            // Derived from the list: true once at least one card type has been added.
            get { return ProgrammablePcdPauseThresholdCardTypesAvailable.Count > 0; }
        }

        public List<EClCardType> ProgrammablePcdPauseThresholdCardTypesAvailable
        {
            get;
            // The setter is private, so callers fill the list instance created in the constructor.
            private set;
        }
    }

}
