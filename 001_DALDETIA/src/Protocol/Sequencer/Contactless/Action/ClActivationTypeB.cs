/*
 * Sends a Type B request and an ATTRIB as one sequence step. Command is "62" followed by the
 * request's length, the request, the ATTRIB's length and the ATTRIB, where each length is the
 * string length halved. The step is offered only on contactless couplers whose 14443 features
 * report DynamicUidSequencerReader.
 */
using DALDETIA.Annotations;
using DALDETIA.Coupler;
using DALDETIA.Coupler.CouplerType;
using System;
using System.Globalization;


namespace DALDETIA.Protocol.Sequencer.Contactless.Action
{
    [CSeqAction(ESeqCategory.ActivationTypeB, ESeqAction.ActivationTypeB)]
    public class ClActivationTypeB : CSeqActionBase, ISequenceAction
    {
        private const string TSCN_DO_REQUESTB_ATTRIB = "62";
        private const string DefaultRequest = "050000";
        private const string DefaultAttrib = "1D0000000000080100";

        private string _requestCommand;
        private string _attrib;

        public ClActivationTypeB()
        {
            // Goes through the setters, so OnPropertyChanged is called twice during construction.
            RequestCommand = DefaultRequest;
            Attrib = DefaultAttrib;
        }

        public ClActivationTypeB(ICoupler coupler) : this()
        {
            if (coupler == null) throw new ArgumentNullException("coupler");
        }

        /// <summary>
        /// The setter calls OnPropertyChanged on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public string RequestCommand
        {
            get { return _requestCommand; }
            set
            {
                _requestCommand = value;
                OnPropertyChanged();
            }
        }

        public string Attrib
        {
            get { return _attrib; }
            set
            {
                _attrib = value;
                OnPropertyChanged();
            }
        }

        string ISequenceAction.Command
        {
            get {
                // The defaults give "62 3 050000 9 1D0000000000080100": 6 characters halve to 3
                // and 18 halve to 9. A null string counts as 0 and leaves an empty token. An odd
                // length is truncated, so 5 characters count as 2.
                return TSCN_DO_REQUESTB_ATTRIB +" "+
                       (RequestCommand == null ? "0" : (RequestCommand.Length / 2).ToString(CultureInfo.InvariantCulture)) +" "+
                       RequestCommand +" "+
                       (Attrib == null ? "0" : (Attrib.Length / 2).ToString(CultureInfo.InvariantCulture)) +" "+
                       Attrib;
            }
        }

        /// <summary>
        /// Writes the fields directly after base.Copy, so no change notification is raised.
        /// </summary>
        public virtual void Copy(ClActivationTypeB activation)
        {
            base.Copy(activation);
            _requestCommand = activation.RequestCommand;
            _attrib = activation.Attrib;
        }

        public override RemoteCommandCompatibility IsCompatible(ICoupler coupler)
        {
            // Any coupler that is not a CouplerContactless, null included, is reported
            // incompatible.
            if (coupler is CouplerContactless == false)
                return new RemoteCommandCompatibility {IsCompatible = false };
            else
                return new RemoteCommandCompatibility { IsCompatible = (coupler as CouplerContactless).Protocol14443FeatureSupported.DynamicUidSequencerReader };
        }
    }
}
