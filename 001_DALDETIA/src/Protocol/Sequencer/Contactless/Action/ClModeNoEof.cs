/*
 * Describes a contactless step that turns end-of-frame sending on or off, and renders it as a
 * command with code 66. IsCompatible accepts only CTCL3 couplers: virtual ones always, and real
 * ones when the daughter board driver version compares at least equal to the required version. The
 * required version is returned together with the verdict.
 */
using System;
using DALDETIA.Annotations;
using DALDETIA.Coupler;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.Protocol.Sequencer.Action;
using DALDETIA.Tools;

namespace DALDETIA.Protocol.Sequencer.Contactless.Action
{
    [UsedImplicitly]
    [CSeqAction(ESeqCategory.ModeNoEof, ESeqAction.ModeNoEof)]
    public class ClModeNoEof : CSeqActionBase, ISequenceAction
    {
        private const string TSCN_DO_MODE_NO_EOF = "66";

        /// <summary>
        /// End-of-frame starts present, so a new step sends "66 0".
        /// </summary>
        public ClModeNoEof()
        {
            _eofIsPresent = true;
        }

        public ClModeNoEof(ICoupler coupler)
            : this()
        {
            if (coupler == null)
            {
                throw new ArgumentNullException("coupler");
            }
        }

        public bool EofIsPresent
        {
            get
            {
                return _eofIsPresent;
            }

            set
            {
                if (_eofIsPresent != value)
                {
                    _eofIsPresent = value;
                    OnPropertyChanged();
                }
            }
        }

        string ISequenceAction.Command
        {
            get
            {
                // The flag is inverted on the wire: EofIsPresent true sends 0 and false sends 1.
                return "66 " + (EofIsPresent ? "0" : "1");
            }
        }

        public override RemoteCommandCompatibility IsCompatible(ICoupler coupler)
        {
            // Describes the required daughter board version. It is returned in the result whether
            // or not the coupler qualifies.
            var nec = new CDBVersion(null, 0)
            {
                DriverVersion = "1.11",
                ModuleConfig = 14
            };

            bool result = false;
            // Any coupler that is not a CTCL3 leaves result false.
            var cpl = coupler as CTCL3;
            if (cpl != null)
            {
                // A virtual CTCL3 is accepted without looking at any daughter board. A real one
                // also needs a non-null daughter board whose driver version passes the comparison
                // against "1.11".
                if (coupler.IsVirtual)
                {
                    result = true;
                }
                else if (coupler.DaughterBoard != null && (CVersionComparer.CompareCouplerDriverVersion(nec.DriverVersion, coupler.DaughterBoard.Version.DriverVersion) >= 0))
                {
                    result = true;
                }
            }

            return new RemoteCommandCompatibility() { DaughterboardVersion = nec, IsCompatible = result };
        }

        private bool _eofIsPresent;
    }
}
