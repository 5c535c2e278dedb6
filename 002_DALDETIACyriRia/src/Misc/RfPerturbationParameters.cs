namespace DALDETIA.CyriRia.Misc
{
    /// <summary>
    /// <![CDATA[
    /// Configuration parameters for the injection of RF perturbation
    /// Code sample to trigger a perturbation when the RF falls to OFF :
    ///	CMP mp = new CMP();
    ///	mp.mp.ConnectUsb(74, "PROTOCOL");
    ///	RfPerturbationParameters param = new RfPerturbationParameters();
    /// param.PerturbationType = ERfPerturbation.ePertSineConst;
    ///	param.Amplitude = 10;
    ///	param.Duration = 7000000;
    ///	param.Occurences = 1;
    ///	param.StartTrigger = ERfMeasureTrigger.eTriggerRFFall;
    ///	param.Delay = 0;
    ///	param.MaintainLevel = false;
    ///
    ///	mp.cl.InjectCustomRfPerturbation(param);
    ///
    ///	// wait for eternity or until someone kills the process
    ///	System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
    ///
    /// ]]>
    /// </summary>
    public class RfPerturbationParameters
    {
        /// <summary>
        /// maximum trigger delay in ns
        /// </summary>
        public const long DelayTriggerMaxNs = 7500000L;

        /// <summary>
        /// maximum duration of injection
        /// </summary>
        public const long DurationMaxNs = 4000000000L;

        /// <summary>
        /// minimum duration of injection
        /// </summary>
        public const long DurationMinNs = 1000L;

        /// <summary>
        /// If true do not put Field OFF at the end of perturbation.
        /// </summary>
        /// <remarks>
        /// Note that in this case the transition from perturbation to Field not OFF is not smooth.
        /// </remarks>
        public bool MaintainLevel
        {
            // When false, the field is switched off at the end of the perturbation.
            get; 
            set;
        }

        /// <summary>
        /// This selects the waveform of the injected perturbation.
        /// </summary>
        public DALDETIA.CyriRia.Enumeration.ContactLess.ERfPerturbation PerturbationType
        {
            get; 
            set;
        }

        /// <summary>
        /// Amplitude in A/m
        /// for 13.56MHz standard values : between 0.02 and 4000
        /// For 848kHz standard values : between 0.01 and 2000
        /// </summary>
        public double Amplitude
        {
            // No range check is made here, so values outside the documented ranges are passed on
            // unchanged.
            get; 
            set;
        }

        /// <summary>
        /// Injection duration
        /// Minimum 1000ns - maximum 4000000000ns
        /// </summary>
        public long Duration
        {
            // No check is made here against DurationMinNs or DurationMaxNs.
            get; 
            set;
        }

        /// <summary>
        /// This is the number of times the perturbation is injected; it is not checked.
        /// </summary>
        public int Occurences
        {
            get; 
            set;
        }

        /// <summary>
        /// This is the event that starts the injection. Delay is counted from it.
        /// </summary>
        public DALDETIA.CyriRia.Enumeration.ERfMeasureTrigger StartTrigger
        {
            get; 
            set;
        }

        /// <summary>
        /// Delay in ns
        /// Maximum 7500000ns
        /// </summary>
        public long Delay
        {
            // No check is made here against DelayTriggerMaxNs.
            get; 
            set;
        }

        private DALDETIA.CyriRia.Enumeration.ContactLess.EDisturbingRfSignal _disturbanceSineOnCarrierMul;

        /// <summary>
        /// Only DisturbanceSine and DisturbanceSine2 are accepted.
        /// </summary>
        public DALDETIA.CyriRia.Enumeration.ContactLess.EDisturbingRfSignal DisturbanceSineOnCarrierMul
        {
            get
            {
                return _disturbanceSineOnCarrierMul;
            }
            set
            {
                // Any other value throws and leaves the previous value in place.
                if (DALDETIA.CyriRia.Enumeration.ContactLess.EDisturbingRfSignal.DisturbanceSine == value || DALDETIA.CyriRia.Enumeration.ContactLess.EDisturbingRfSignal.DisturbanceSine2 == value)
                {
                    _disturbanceSineOnCarrierMul = value;
                }
                else
                {
                    // The parameter name "value" is the one passed to the setter.
                    throw new System.ArgumentException("This property can only take the values EDisturbingRfSignal.DisturbanceSine or EDisturbingRfSignal.DisturbanceSine2", "value");
                }
            }
        }

        public RfPerturbationParameters()
        {
            // The value goes through the setter, so the default satisfies the same rule as later
            // assignments.
            DisturbanceSineOnCarrierMul = DALDETIA.CyriRia.Enumeration.ContactLess.EDisturbingRfSignal.DisturbanceSine;
        }
    }
}
