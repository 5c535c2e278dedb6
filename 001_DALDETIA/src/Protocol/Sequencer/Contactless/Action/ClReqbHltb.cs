/*
 * Describes a contactless step that sends a type B request followed by a halt, and renders it as a
 * command with code 64. Each frame is written as its byte count followed by its hex text. The
 * request frame is user-settable and the halt frame is fixed. IsCompatible requires a contactless
 * coupler that reports dynamic-UID sequencer reader support.
 */
using System;
using System.Globalization;
using DALDETIA.Coupler;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.Protocol.Sequencer.Action;

namespace DALDETIA.Protocol.Sequencer.Contactless.Action
{
    [CSeqAction(ESeqCategory.ReqbHltb, ESeqAction.ReqbHltb)]
    public class ClReqbHltb : CSeqActionBase, ISequenceAction
    {
        private const string TSCN_DO_REQUESTB_HALTB = "64";
        private const string DefaultRequest = "050000";
        /// <summary>
        /// Hex text of the default request and the fixed halt frame. Each byte takes two
        /// characters.
        /// </summary>
        private const string DefaultHltb = "5000000000";

        public ClReqbHltb()
        {
            RequestCommand = DefaultRequest;
        }

        public ClReqbHltb(ICoupler coupler)
            : this()
        {
            if (coupler == null)
            {
                throw new ArgumentNullException("coupler");
            }
        }

        public string RequestCommand
        {
            get
            {
                return _requestCommand;
            }

            // Unlike the other setters, this one notifies on every assignment, even when the value
            // is unchanged.
            set
            {
                _requestCommand = value;
                OnPropertyChanged();
            }
        }

        string ISequenceAction.Command
        {
            get
            {
                var cmd = TSCN_DO_REQUESTB_HALTB;

                // The byte count is half the hex length with integer division, so "050000" gives 3
                // and an odd length of 5 gives 2. A null request sends 0, followed by an empty
                // field.
                cmd += " " + (RequestCommand == null ? "0" : (RequestCommand.Length / 2).ToString(CultureInfo.InvariantCulture));
                cmd += " " + RequestCommand;

                // The halt frame always contributes " 5 5000000000", so the default command is "64
                // 3 050000 5 5000000000".
                cmd += " " + (DefaultHltb.Length / 2).ToString(CultureInfo.InvariantCulture);
                cmd += " " + DefaultHltb;

                return cmd;
            }
        }

        /// <summary>
        /// Copy from another ClReqHltb
        /// </summary>
        /// <param name="activation">Another ClReqHltb</param>
        public virtual void Copy(ClReqbHltb activation)
        {
            // Copies the base state first, then writes the field directly, so no property change
            // notification is raised for the request.
            base.Copy(activation);
            _requestCommand = activation.RequestCommand;
        }

        public override RemoteCommandCompatibility IsCompatible(ICoupler coupler)
        {
            // Any coupler that is not contactless is reported as incompatible. Otherwise the
            // verdict is the coupler's dynamic-UID sequencer reader flag.
            var cpl = coupler as CouplerContactless;
            if (cpl == null)
            {
                return new RemoteCommandCompatibility { IsCompatible = false };
            }

            return new RemoteCommandCompatibility { IsCompatible = cpl.Protocol14443FeatureSupported.DynamicUidSequencerReader };
        }

        private string _requestCommand;
    }
}
