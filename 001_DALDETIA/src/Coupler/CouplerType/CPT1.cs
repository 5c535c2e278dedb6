/*
 * Defines a coupler type that offers active mode but no RF perturbations, and lazily builds a
 * private helper that exposes its scope measurement objects. The helper hands out a burst
 * measurement whose trigger list gains two extra triggers when the coupler is virtual or holds the
 * QI licence. It also hands out a spy that is built once but returned only while the spy licence
 * is present.
 */
namespace DALDETIA.Coupler.CouplerType
{
    public class CPT1 : CTCL3
    {
        public const string NAME = "PT1NFC";
        public CPT1(byte couplerNumber, int resourceId, MPModel.Interfaces.ISynchCommunicator communicator) : base(couplerNumber, resourceId, communicator)
        {
        }

        public override string Name => NAME;

        private CScopeInterfaces _scopeInterfaces;

        /// <summary>
        /// Built on first read from ComMeasure and this coupler, then cached for later reads.
        /// </summary>
        internal override object ScopeInterfaces => _scopeInterfaces ?? (_scopeInterfaces = new CScopeInterfaces(ComMeasure, this));

        public override bool ActiveModeAvailable => true;

        public override bool RfPerturbationsAvailable => false;

        private sealed class CScopeInterfaces
        {
            private readonly ICoupler _coupler;
            private DALDETIA.Scope.CSpy _spy;
            private readonly DALDETIA.CyriRia.CComMeasure _comMeasure;
            private Scope.Burst.TCL3BurstClMeasure _burstClMeasure;

            /// <summary>
            /// Base triggers that every burst measurement receives.
            /// </summary>
            private readonly DALDETIA.CyriRia.Enumeration.ERfMeasureTrigger[] _rfTriggers = 
            {
                DALDETIA.CyriRia.Enumeration.ERfMeasureTrigger.FIELD_OFF_ON,
                DALDETIA.CyriRia.Enumeration.ERfMeasureTrigger.FIELD_D_ON,
                DALDETIA.CyriRia.Enumeration.ERfMeasureTrigger.FIELD_Q_ON,
                DALDETIA.CyriRia.Enumeration.ERfMeasureTrigger.FIELD_REMOVAL,
                DALDETIA.CyriRia.Enumeration.ERfMeasureTrigger.MODULATION_F_DIV_64,
                DALDETIA.CyriRia.Enumeration.ERfMeasureTrigger.DIDACTICAL_TA_A,
                DALDETIA.CyriRia.Enumeration.ERfMeasureTrigger.DIDACTICAL_TA_F,
                DALDETIA.CyriRia.Enumeration.ERfMeasureTrigger.DIDACTICAL_TA_V
            };

            /// <summary>
            /// Appended by GetRfTriggers only when the coupler is virtual or licensed for QI.
            /// </summary>
            private readonly DALDETIA.CyriRia.Enumeration.ERfMeasureTrigger[] _rfTriggersQi =
            {
                DALDETIA.CyriRia.Enumeration.ERfMeasureTrigger.FIELD_UP_OP1,
                DALDETIA.CyriRia.Enumeration.ERfMeasureTrigger.FIELD_UP_OP2
            };

            internal CScopeInterfaces(DALDETIA.CyriRia.CComMeasure comMeasure, ICoupler attachedCoupler)
            {
                _coupler = attachedCoupler;
                _comMeasure = comMeasure;
            }

            /// <summary>
            /// Works on a copy so the field arrays stay unchanged; a virtual coupler yields 10
            /// triggers and an unlicensed physical one yields 8. Null licences count as unlicensed.
            /// </summary>
            private DALDETIA.CyriRia.Enumeration.ERfMeasureTrigger[] GetRfTriggers()
            {
                var t = new System.Collections.Generic.List<DALDETIA.CyriRia.Enumeration.ERfMeasureTrigger>(_rfTriggers);
                var lic = _coupler.GetLicenses();
                if (_coupler.IsVirtual || (lic != null && lic.Contains(DALDETIA.CyriRia.Enumeration.CLicense.LICENSE_QI)))
                {
                    t.AddRange(_rfTriggersQi);
                }

                return t.ToArray();
            }

            /// <summary>
            /// The trigger list is fixed when this is first read, so later licence changes do not
            /// alter it.
            /// </summary>
            public Scope.Burst.TCL3BurstClMeasure BurstClMeasure =>
                _burstClMeasure ?? (_burstClMeasure = new Scope.Burst.TCL3BurstClMeasure(_comMeasure, GetRfTriggers(),
                    _coupler?.DaughterBoard));

            public DALDETIA.Scope.CSpy Spy
            {
                get
                {
                    if (_spy == null)
                    {
                        var tA = new[] { DALDETIA.CyriRia.Enumeration.ContactLess.EClSpyEvent.FIELD_DETECT, DALDETIA.CyriRia.Enumeration.ContactLess.EClSpyEvent.ALL_EMV, DALDETIA.CyriRia.Enumeration.ContactLess.EClSpyEvent.T4T_POLLING };
                        // Clock mode is switched off for this coupler's spy.
                        _spy = new Scope.CSpy(_comMeasure, tA, _coupler) { ClkModeAvailable = false };
                    }
                    // Checked on every read, so the cached spy reads as null whenever licences are
                    // null or lack the spy licence.
                    var lic = _coupler.GetLicenses();
                    return lic != null && lic.Contains(DALDETIA.CyriRia.Enumeration.CLicense.LICENSE_SPY) ? _spy : null;
                }
            }
        }
    }
}
