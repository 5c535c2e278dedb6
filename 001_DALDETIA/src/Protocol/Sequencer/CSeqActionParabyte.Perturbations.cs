/*
 * Defines the sequencer's parameter actions and one perturbation action. Each one holds a few
 * integer settings, the limits an editor can offer for them, and an explicit
 * ISequenceAction.Command that formats the settings into one space-separated text command. The
 * parameterless constructors use fixed fallback limits. The ICoupler constructors ask the coupler
 * for a pin configuration, and usually a physical parameter from it, and throw ArgumentException
 * when a required one is missing. Setters raise change notification only on a real change and
 * never clamp to the limits. The limit properties are marked XmlIgnore, so serialization keeps
 * only the editable values.
 */
using System.Xml.Serialization;
using GalaSoft.MvvmLight;
using DALDETIA.Config;
using DALDETIA.Tools;

namespace DALDETIA.Protocol.Sequencer
{
    #region Parameters

    /// <summary>
    /// The CSeqAction attribute tags the class with its category and action; every class in this
    /// file derives from CSeqActionBase and implements ISequenceAction in the same way.
    /// </summary>
    [CSeqAction(ESeqCategory.Parameter, ESeqAction.ParityIn)]
    public class CParameterParityIn : CSeqActionBase, ISequenceAction
    {
        #region Fields

        // value and default values fields
        private const int DEFAULT_PARAMETER_SAMPLING_MOMENT_VALUE = 186;
        private const int DEFAULT_PARAMETER_DELAY_VALUE = 558;
        private const int DEFAULT_PARAMETER_REPETITION_VALUE = 3;

        // sequencer limits fields
        private int m_ParameterSamplingMomentValue = DEFAULT_PARAMETER_SAMPLING_MOMENT_VALUE;
        private int m_ParameterDelay = DEFAULT_PARAMETER_DELAY_VALUE;
        private int m_ParameterIteration = DEFAULT_PARAMETER_REPETITION_VALUE;
        /// <summary>
        /// Both constructors leave these minimum and maximum values at their initializers, so
        /// ranges are SamplingMoment 1..65536, Delay 1..1048576 and Iteration 1..8 whichever
        /// constructor ran.
        /// </summary>
        private int m_ParameterSamplingMomentValueMin = 1;
        private int m_ParameterDelayMin = 1;
        private int m_ParameterIterationMin = 1;
        private int m_ParameterSamplingMomentValueMax = 65536;
        private int m_ParameterDelayMax = 1048576;
        private int m_ParameterIterationMax = 8;

        #endregion

        #region Constructors

        public CParameterParityIn()
        {
        }

        /// <summary>
        /// The coupler is only checked for a PinC3 configuration; nothing is read from it, so the
        /// values and limits match the parameterless constructor. A missing configuration throws
        /// ArgumentException.
        /// </summary>
        public CParameterParityIn(ICoupler coupler)
        {
            var config = coupler.GetConfigInterface(EConfigInterface.PinC3);
            if (config == null)
                throw new System.ArgumentException(nameof(coupler));
        }

        #endregion

        #region Properties

        public int SamplingMoment
        {
            get { return m_ParameterSamplingMomentValue; }
            // The setter stores any integer, including one outside
            // SamplingMomentMin..SamplingMomentMax, and raises OnPropertyChanged only when the
            // value differs, so assigning the current value again is silent.
            set
            {
                if (m_ParameterSamplingMomentValue != value)
                {
                    m_ParameterSamplingMomentValue = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// XmlIgnore keeps the limit out of serialized sequences; being get-only it carries no
        /// state of its own beyond the field initializer.
        /// </summary>
        [XmlIgnore]
        public int SamplingMomentMin
        {
            get { return m_ParameterSamplingMomentValueMin; }
        }

        [XmlIgnore]
        public int SamplingMomentMax
        {
            get { return m_ParameterSamplingMomentValueMax; }
        }

        public int Delay
        {
            get { return m_ParameterDelay; }
            // Same compare-then-notify pattern as SamplingMoment; no range check against DelayMin
            // or DelayMax is made here.
            set
            {
                if (m_ParameterDelay != value)
                {
                    m_ParameterDelay = value;
                    OnPropertyChanged();
                }
            }
        }

        [XmlIgnore]
        public int DelayMin
        {
            get { return m_ParameterDelayMin; }
        }

        [XmlIgnore]
        public int DelayMax
        {
            get { return m_ParameterDelayMax; }
        }

        public int Iteration
        {
            get { return m_ParameterIteration; }
            set
            {
                if (m_ParameterIteration != value)
                {
                    m_ParameterIteration = value;
                    OnPropertyChanged();
                }
            }
        }

        [XmlIgnore]
        public int IterationMin
        {
            get { return m_ParameterIterationMin; }
        }

        [XmlIgnore]
        public int IterationMax
        {
            get { return m_ParameterIterationMax; }
        }

        #endregion

        /// <summary>
        /// Because the interface is implemented explicitly, Command is reachable only through an
        /// ISequenceAction reference. With the defaults it yields "PARAMETER PARITYIN 186 558 3":
        /// sampling moment, delay, iteration, in that order.
        /// </summary>
        string ISequenceAction.Command
        {
            // command look like: PARAMETER <action> <arg1 args …> 
            get { return string.Format("PARAMETER PARITYIN {0} {1} {2}", m_ParameterSamplingMomentValue, m_ParameterDelay, m_ParameterIteration); }
        }
    }

    /// <summary>
    /// Same shape as CParameterParityIn, but the three values are start, duration and iteration,
    /// and the command keyword is PARITYOUT.
    /// </summary>
    [CSeqAction(ESeqCategory.Parameter, ESeqAction.ParityOut)]
    public class CParameterParityOut : CSeqActionBase, ISequenceAction
    {
        #region Fields

        // value and default values fields
        private const int DEFAULT_PARAMETER_START_ERROR_SIGNAL_VALUE = 186;
        private const int DEFAULT_PARAMETER_DURATION_ERROR_SIGNAL_VALUE = 372;
        private const int DEFAULT_PARAMETER_REPETITION_ERROR_SIGNAL_VALUE = 3;

        // sequencer limits fields
        private int m_ParameterStartValue = DEFAULT_PARAMETER_START_ERROR_SIGNAL_VALUE;
        private int m_ParameterDuration = DEFAULT_PARAMETER_DURATION_ERROR_SIGNAL_VALUE;
        private int m_ParameterIteration = DEFAULT_PARAMETER_REPETITION_ERROR_SIGNAL_VALUE;
        /// <summary>
        /// Fixed ranges: StartValue 1..65536, Duration 1..65536, Iteration 1..8; no constructor
        /// changes them.
        /// </summary>
        private int m_ParameterStartValueMin = 1;
        private int m_ParameterDurationMin = 1;
        private int m_ParameterIterationMin = 1;
        private int m_ParameterStartValueMax = 65536;
        private int m_ParameterDurationMax = 65536;
        private int m_ParameterIterationMax = 8;

        #endregion

        #region Constructors

        public CParameterParityOut()
        {
        }

        /// <summary>
        /// Like the ParityIn constructor, this only checks that a PinC3 configuration exists and
        /// otherwise throws ArgumentException; the limits are not taken from it.
        /// </summary>
        public CParameterParityOut(ICoupler coupler)
        {
            var config = coupler.GetConfigInterface(EConfigInterface.PinC3);
            if (config == null)
                throw new System.ArgumentException(nameof(coupler));
        }

        #endregion

        #region Properties

        public int StartValue
        {
            get { return m_ParameterStartValue; }
            set
            {
                if (m_ParameterStartValue != value)
                {
                    m_ParameterStartValue = value;
                    OnPropertyChanged();
                }
            }
        }

        [XmlIgnore]
        public int StartValueMin
        {
            get { return m_ParameterStartValueMin; }
        }

        [XmlIgnore]
        public int StartValueMax
        {
            get { return m_ParameterStartValueMax; }
        }

        public int Duration
        {
            get { return m_ParameterDuration; }
            // Any integer is stored; notification fires only on a change.
            set
            {
                if (m_ParameterDuration != value)
                {
                    m_ParameterDuration = value;
                    OnPropertyChanged();
                }
            }
        }

        [XmlIgnore]
        public int DurationMin
        {
            get { return m_ParameterDurationMin; }
        }

        [XmlIgnore]
        public int DurationMax
        {
            get { return m_ParameterDurationMax; }
        }

        public int Iteration
        {
            get { return m_ParameterIteration; }
            set
            {
                if (m_ParameterIteration != value)
                {
                    m_ParameterIteration = value;
                    OnPropertyChanged();
                }
            }
        }

        [XmlIgnore]
        public int IterationMin
        {
            get { return m_ParameterIterationMin; }
        }

        [XmlIgnore]
        public int IterationMax
        {
            get { return m_ParameterIterationMax; }
        }

        #endregion

        /// <summary>
        /// Default output is "PARAMETER PARITYOUT 186 372 3": start, duration, iteration.
        /// </summary>
        string ISequenceAction.Command
        {
            // command look like: PARAMETER <action> <arg1 args …> 
            get { return string.Format("PARAMETER PARITYOUT {0} {1} {2}", m_ParameterStartValue, m_ParameterDuration, m_ParameterIteration); }
        }
    }

    /// <summary>
    /// Holds two values, Tg and Th, and sends both in a single CLOCKSTOP command.
    /// </summary>
    [CSeqAction(ESeqCategory.Parameter, ESeqAction.ClockStop)]
    public class CParameterClockStop : CSeqActionBase, ISequenceAction
    {
        #region Fields

        // value & default values fields
        private const int DEFAULT_PARAMETER_TG_VALUE = 1860;
        private const int DEFAULT_PARAMETER_TH_VALUE = 700;

        // sequencer limits fields
        private int m_ParameterTgValue = DEFAULT_PARAMETER_TG_VALUE;
        private int m_ParameterThValue = DEFAULT_PARAMETER_TH_VALUE;
        /// <summary>
        /// m_Tmin and m_Tmax are shared, so Tg and Th both report the same range 1..65535 through
        /// their Min and Max properties.
        /// </summary>
        private int m_Tmin = 1;
        private int m_Tmax = 65535;

        #endregion

        #region Constructors

        public CParameterClockStop()
        {
        }

        /// <summary>
        /// Only checks for a PinC3 configuration and throws ArgumentException when it is missing;
        /// Tg, Th and their limits keep their defaults.
        /// </summary>
        public CParameterClockStop(ICoupler coupler)
        {
            var config = coupler.GetConfigInterface(EConfigInterface.PinC3);
            if (config == null)
                throw new System.ArgumentException(nameof(coupler));
        }

        #endregion

        #region Properties

        public int Tg
        {
            get { return m_ParameterTgValue; }
            // Stores any integer; notifies only on a change. Th below follows the same pattern.
            set
            {
                if (m_ParameterTgValue != value)
                {
                    m_ParameterTgValue = value;
                    OnPropertyChanged();
                }
            }
        }

        [XmlIgnore]
        public int TgMin
        {
            get { return m_Tmin; }
        }

        [XmlIgnore]
        public int TgMax
        {
            get { return m_Tmax; }
        }

        public int Th
        {
            get { return m_ParameterThValue; }
            set
            {
                if (m_ParameterThValue != value)
                {
                    m_ParameterThValue = value;
                    OnPropertyChanged();
                }
            }
        }

        [XmlIgnore]
        public int ThMin
        {
            get { return m_Tmin; }
        }

        [XmlIgnore]
        public int ThMax
        {
            get { return m_Tmax; }
        }

        #endregion

        /// <summary>
        /// Tg comes before Th; with the defaults the output is "PARAMETER CLOCKSTOP 1860 700".
        /// </summary>
        string ISequenceAction.Command
        {
            // command look like: PARAMETER <action> <arg1 args …> 
            get { return string.Format("PARAMETER CLOCKSTOP {0} {1}", m_ParameterTgValue, m_ParameterThValue); }
        }
    }

    /// <summary>
    /// Holds a Vol and a Voh value. Their minimum, maximum and step come either from the internal
    /// default constants or from the coupler's PinC7 physical parameters.
    /// </summary>
    [CSeqAction(ESeqCategory.Parameter, ESeqAction.VolVoh)]
    public class CParameterVolVoh : CSeqActionBase, ISequenceAction
    {
        #region Fields

        // physical parameter values fields
        private const int DEFAULT_PARAMETER_VOL_VALUE = 0;
        private const int DEFAULT_PARAMETER_VOH_VALUE = 5000;

        // physical parameter extremum values
        internal const int DEFAULT_VOL_MAXI = 7000;
        internal const int DEFAULT_VOL_MINI = -2000;
        internal const int DEFAULT_VOL_STEP = 5;
        internal const int DEFAULT_VOH_MAXI = 7000;
        internal const int DEFAULT_VOH_MINI = -2000;
        internal const int DEFAULT_VOH_STEP = 5;

        // value fields
        private int m_ParameterVohValue = DEFAULT_PARAMETER_VOH_VALUE;
        /// <summary>
        /// No initializer here, so VolValue starts at int's default of 0, the same number as
        /// DEFAULT_PARAMETER_VOL_VALUE.
        /// </summary>
        private int m_ParameterVolValue;

        // extremum values fields
        private int m_volMaxi;
        private int m_volMini;
        private int m_volStep;
        private int m_vohMaxi;
        private int m_vohMini;
        private int m_vohStep;

        #endregion

        #region Constructors

        /// <summary>
        /// Fallback ranges for both values are -2000..7000 in steps of 5. The constants are
        /// internal, so other code in the assembly can read the same numbers.
        /// </summary>
        public CParameterVolVoh()
        {
            m_vohMaxi = DEFAULT_VOH_MAXI;
            m_vohMini = DEFAULT_VOH_MINI;
            m_vohStep = DEFAULT_VOH_STEP;
            m_volMaxi = DEFAULT_VOL_MAXI;
            m_volMini = DEFAULT_VOL_MINI;
            m_volStep = DEFAULT_VOL_STEP;
        }

        /// <summary>
        /// Order matters: a null coupler throws ArgumentNullException before any call is made. A
        /// missing PinC7 configuration, or a missing Vol parameter, throws ArgumentException. The
        /// values VolValue 0 and VohValue 5000 are kept and are not fitted into the range read from
        /// the device.
        /// </summary>
        public CParameterVolVoh(ICoupler coupler)
        {
            if (coupler == null)
                throw new System.ArgumentNullException(nameof(coupler));

            var config = coupler.GetConfigInterface(EConfigInterface.PinC7);
            if (config != null)
            {
                var vol = config.GetPhysicalParameter(EPhysicalParameter.Vol);
                var voh = config.GetPhysicalParameter(EPhysicalParameter.Voh);
                // Vol is required. Its absence throws ArgumentException only after both lookups
                // have run.
                if (vol != null)
                {
                    m_volMaxi = vol.MaxiValue;
                    m_volMini = vol.MiniValue;
                    m_volStep = vol.StepValue;
                }
                else
                    throw new System.ArgumentException(nameof(coupler));
                // Voh has no else branch. When the configuration lacks it, m_vohMaxi, m_vohMini
                // and m_vohStep stay 0 and construction still succeeds.
                if (voh != null)
                {
                    m_vohMaxi = voh.MaxiValue;
                    m_vohMini = voh.MiniValue;
                    m_vohStep = voh.StepValue;
                }
            }
            else
                throw new System.ArgumentException(nameof(coupler));
        }

        #endregion

        #region Properties

        [XmlIgnore]
        public int VolMini
        {
            get { return m_volMini; }
        }

        [XmlIgnore]
        public int VohMini
        {
            get { return m_vohMini; }
        }

        [XmlIgnore]
        public int VolMaxi
        {
            get { return m_volMaxi; }
        }

        [XmlIgnore]
        public int VohMaxi
        {
            get { return m_vohMaxi; }
        }

        /// <summary>
        /// The step properties carry no XmlIgnore, but XmlSerializer writes only public read/write
        /// properties, so these get-only values are not serialized either.
        /// </summary>
        public int VolStep
        {
            get { return m_volStep; }
        }

        public int VohStep
        {
            get { return m_vohStep; }
        }

        public int VolValue
        {
            get { return m_ParameterVolValue; }
            // Stores any integer, negative values included, and notifies only on a change;
            // VohValue below behaves the same.
            set
            {
                if (m_ParameterVolValue != value)
                {
                    m_ParameterVolValue = value;
                    OnPropertyChanged();
                }
            }
        }

        public int VohValue
        {
            get { return m_ParameterVohValue; }
            set
            {
                if (m_ParameterVohValue != value)
                {
                    m_ParameterVohValue = value;
                    OnPropertyChanged();
                }
            }
        }

        #endregion

        /// <summary>
        /// Vol comes first, then Voh. Defaults give "PARAMETER VOLVOH 0 5000"; a negative value
        /// such as -2000 is formatted with its sign.
        /// </summary>
        string ISequenceAction.Command
        {
            get { return string.Format("PARAMETER VOLVOH {0} {1}", m_ParameterVolValue, m_ParameterVohValue); }
        }
    }

    /// <summary>
    /// Mirrors CParameterVolVoh for a Vil and Vih pair. The fallback ranges are Vil 0..7000 and Vih
    /// 5..7000, both in steps of 5.
    /// </summary>
    [CSeqAction(ESeqCategory.Parameter, ESeqAction.VilVih)]
    public class CParameterVilVih : CSeqActionBase, ISequenceAction
    {
        #region Fields

        // physical parameter values fields
        private const int DEFAULT_PARAMETER_VIL_VALUE = 1000;
        private const int DEFAULT_PARAMETER_VIH_VALUE = 2500;

        // physical parameter extremum values
        internal const int DEFAULT_VIL_MAXI = 7000;
        internal const int DEFAULT_VIL_MINI = 0;
        internal const int DEFAULT_VIL_STEP = 5;
        internal const int DEFAULT_VIH_MAXI = 7000;
        internal const int DEFAULT_VIH_MINI = 5;
        internal const int DEFAULT_VIH_STEP = 5;

        // value fields
        private int m_ParameterVihValue = DEFAULT_PARAMETER_VIH_VALUE;
        private int m_ParameterVilValue = DEFAULT_PARAMETER_VIL_VALUE;

        // extremum values fields
        private int m_vilMaxi;
        private int m_vilMini;
        private int m_vilStep;
        private int m_vihMaxi;
        private int m_vihMini;
        private int m_vihStep;

        #endregion

        #region Constructors

        public CParameterVilVih()
        {
            m_vihMaxi = DEFAULT_VIH_MAXI;
            m_vihMini = DEFAULT_VIH_MINI;
            m_vihStep = DEFAULT_VIH_STEP;
            m_vilMaxi = DEFAULT_VIL_MAXI;
            m_vilMini = DEFAULT_VIL_MINI;
            m_vilStep = DEFAULT_VIL_STEP;
        }

        /// <summary>
        /// Same rules as the VolVoh constructor. A null coupler gives ArgumentNullException; a
        /// missing PinC7 configuration or Vil parameter gives ArgumentException. The defaults 1000
        /// and 2500 remain as the values.
        /// </summary>
        public CParameterVilVih(ICoupler coupler)
        {
            if (coupler == null)
                throw new System.ArgumentNullException(nameof(coupler));

            var config = coupler.GetConfigInterface(EConfigInterface.PinC7);

            if (config != null)
            {
                var vil = config.GetPhysicalParameter(EPhysicalParameter.Vil);
                var vih = config.GetPhysicalParameter(EPhysicalParameter.Vih);
                if (vil != null)
                {
                    m_vilMaxi = vil.MaxiValue;
                    m_vilMini = vil.MiniValue;
                    m_vilStep = vil.StepValue;
                }
                else
                    throw new System.ArgumentException(nameof(coupler));
                // A missing Vih is tolerated, and the Vih limits are then left at 0.
                if (vih != null)
                {
                    m_vihMaxi = vih.MaxiValue;
                    m_vihMini = vih.MiniValue;
                    m_vihStep = vih.StepValue;
                }
            }
            else
                throw new System.ArgumentException(nameof(coupler));
        }

        #endregion

        #region Properties

        [XmlIgnore]
        public int VilMini
        {
            get { return m_vilMini; }
        }

        [XmlIgnore]
        public int VihMini
        {
            get { return m_vihMini; }
        }

        [XmlIgnore]
        public int VilMaxi
        {
            get { return m_vilMaxi; }
        }

        [XmlIgnore]
        public int VihMaxi
        {
            get { return m_vihMaxi; }
        }

        public int VilStep
        {
            get { return m_vilStep; }
        }

        public int VihStep
        {
            get { return m_vihStep; }
        }

        public int VilValue
        {
            get { return m_ParameterVilValue; }
            // Stores any integer and notifies only on a change; VihValue below follows the same
            // pattern.
            set
            {
                if (m_ParameterVilValue != value)
                {
                    m_ParameterVilValue = value;
                    OnPropertyChanged();
                }
            }
        }

        public int VihValue
        {
            get { return m_ParameterVihValue; }
            set
            {
                if (m_ParameterVihValue != value)
                {
                    m_ParameterVihValue = value;
                    OnPropertyChanged();
                }
            }
        }

        #endregion

        /// <summary>
        /// Vil is written before Vih; with the defaults the command is "PARAMETER VILVIH 1000
        /// 2500".
        /// </summary>
        string ISequenceAction.Command
        {
            get { return string.Format("PARAMETER VILVIH {0} {1}", m_ParameterVilValue, m_ParameterVihValue); }
        }
    }

    /// <summary>
    /// Keeps ten per-bit ETU widths together with one shared width and a protocol number.
    /// AllBitsEnabled chooses which of these the command sends. This class has only a parameterless
    /// constructor, so its limits 1..65536 are always fixed.
    /// </summary>
    [CSeqAction(ESeqCategory.Parameter, ESeqAction.EtuWidth)]
    public class CParameterEtuWidth : CSeqActionBase, ISequenceAction
    {
        #region Fields

        // array size constants
        private const int ARRAY_SIZE = 10;

        // default values constants
        private const int DEFAULT_ETU_WIDTH_VALUE = 372;
        private const int DEFAULT_PROTOCOL = 0;

        // etu witdh fields
        private bool m_allBitsEnabled;
        private int m_protocol;
        /// <summary>
        /// The array must always hold exactly ARRAY_SIZE (10) entries; Command indexes all ten of
        /// them.
        /// </summary>
        private int[] m_bitsEtuWitdh = new int[ARRAY_SIZE];
        private int m_allBitEtuWitdh = DEFAULT_ETU_WIDTH_VALUE;

        // etu witdh limits fields
        private int m_etuWidthMin = 1;
        private int m_etuWidthMax = 65536;

        #endregion

        #region Constructors

        /// <summary>
        /// Fills all ten slots with 372, so a fresh object already holds a complete per-bit set.
        /// </summary>
        public CParameterEtuWidth()
        {
            for (var index = 0; index < ARRAY_SIZE; index++)
                m_bitsEtuWitdh[index] = DEFAULT_ETU_WIDTH_VALUE;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The getter hands out the live array, so writing to an element changes the stored widths
        /// without raising OnPropertyChanged.
        /// </summary>
        public int[] BitsEtuWidth
        {
            get { return m_bitsEtuWitdh; }
            set
            {
                // A null array or any length other than 10 throws ArgumentException with the
                // resource text before any state changes.
                if (value == null || value.Length != ARRAY_SIZE)
                    throw new System.ArgumentException(CResources.BitsEtuWitdhError);

                // This compares references, not contents. Reassigning the same array instance is
                // silent, while a new array with identical numbers still notifies.
                if (m_bitsEtuWitdh != value)
                {
                    m_bitsEtuWitdh = value;
                    OnPropertyChanged();
                }
            }
        }

        [XmlIgnore]
        public int BitsEtuWidthMin
        {
            get { return m_etuWidthMin; }
        }

        [XmlIgnore]
        public int BitsEtuWidthMax
        {
            get { return m_etuWidthMax; }
        }

        /// <summary>
        /// Protocol is sent only in the shared-width form of the command; no range is kept for it.
        /// </summary>
        public int Protocol
        {
            get { return m_protocol; }
            set
            {
                if (m_protocol != value)
                {
                    m_protocol = value;
                    OnPropertyChanged();
                }
            }
        }

        public int AllBitEtuWidth
        {
            get { return m_allBitEtuWitdh; }
            set
            {
                if (m_allBitEtuWitdh != value)
                {
                    m_allBitEtuWitdh = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Starts false, because the bool field has no initializer.
        /// </summary>
        public bool AllBitsEnabled
        {
            get { return m_allBitsEnabled; }
            set
            {
                if (m_allBitsEnabled != value)
                {
                    m_allBitsEnabled = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        /// <summary>
        /// When AllBitsEnabled is true the ten per-bit widths are appended one by one. Otherwise
        /// the shared width and the protocol are sent.
        /// </summary>
        string ISequenceAction.Command
        {
            get
            {
                // With the constructor defaults and AllBitsEnabled set to true, the result is
                // "PARAMETER ETUWIDTH" followed by " 372" ten times.
                if (m_allBitsEnabled)
                {
                    string command = "PARAMETER ETUWIDTH";
                    // The loop walks the fixed ARRAY_SIZE, which the BitsEtuWidth setter
                    // guarantees matches the array length.
                    for (int index = 0; index < ARRAY_SIZE; index++)
                        command = command + " " + m_bitsEtuWitdh[index];
                    return command;
                }
                else
                    return string.Format("PARAMETER ETUWIDTH {0} {1}", AllBitEtuWidth, Protocol);
            }
        }
    }

    /// <summary>
    /// Holds one value with a range and step, plus an optional set of discrete values taken from
    /// the coupler's PinC7 PullUpResistor parameter.
    /// </summary>
    [CSeqAction(ESeqCategory.Parameter, ESeqAction.PullUpIO)]
    public class CParameterPullUpIO : CSeqActionBase, ISequenceAction
    {
        #region Fields

        // value & default values fields
        private const int DEFAULT_PARAMETER_VALUE = 5000;

        // sequencer limits fields
        private int m_ParameterValue = DEFAULT_PARAMETER_VALUE;

        // extremum values fields
        private const int DEFAULT_MAXI = 100000;
        private const int DEFAULT_MINI = 1000;
        private const int DEFAULT_STEP = 1000;

        // value fields
        private int m_maxi;
        private int m_mini;
        private int m_step;
        /// <summary>
        /// Only the coupler constructor assigns this, so it is null after the parameterless
        /// constructor.
        /// </summary>
        private CExtendedDictionary<string, int> m_fixedValues;

        #endregion

        #region Constructors

        /// <summary>
        /// Fallback range is 1000..100000 in steps of 1000, with no discrete values.
        /// </summary>
        public CParameterPullUpIO()
        {
            m_maxi = DEFAULT_MAXI;
            m_mini = DEFAULT_MINI;
            m_step = DEFAULT_STEP;
        }

        /// <summary>
        /// A null coupler throws ArgumentNullException. A missing PinC7 configuration or a missing
        /// PullUpResistor parameter throws ArgumentException. ParameterValue stays at 5000 either
        /// way.
        /// </summary>
        public CParameterPullUpIO(ICoupler coupler)
        {
            if (coupler == null)
                throw new System.ArgumentNullException(nameof(coupler));

            var config = coupler.GetConfigInterface(EConfigInterface.PinC7);
            if (config != null)
            {
                var pullUpIO = config.GetPhysicalParameter(EPhysicalParameter.PullUpResistor);
                if (pullUpIO == null)
                    throw new System.ArgumentException(nameof(coupler));

                m_maxi = pullUpIO.MaxiValue;
                m_mini = pullUpIO.MiniValue;
                m_step = pullUpIO.StepValue;
                // Keeps the reference the physical parameter returns, so FixedValues is exactly
                // that dictionary object.
                m_fixedValues = pullUpIO.AvailableDiscreteValues;
            }
            else
                throw new System.ArgumentException(nameof(coupler));
        }

        #endregion

        #region Properties

        [XmlIgnore]
        public int Mini
        {
            get { return m_mini; }
        }

        [XmlIgnore]
        public int Maxi
        {
            get { return m_maxi; }
        }

        public int Step
        {
            get { return m_step; }
        }


        [XmlIgnore]
        public CExtendedDictionary<string, int> FixedValues
        {
            get { return m_fixedValues; }
        }

        public int ParameterValue
        {
            get { return m_ParameterValue; }
            // Stores any integer, whether or not it lies in Mini..Maxi or among FixedValues, and
            // notifies only on a change.
            set
            {
                if (m_ParameterValue != value)
                {
                    m_ParameterValue = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        /// <summary>
        /// The keyword written here is PULLUP; the default gives "PARAMETER PULLUP 5000".
        /// </summary>
        string ISequenceAction.Command
        {
            // command look like: PARAMETER <action> <arg1 args …> 
            get { return string.Format("PARAMETER PULLUP {0}", m_ParameterValue); }
        }
    }

    /// <summary>
    /// Holds one duty-cycle value, default 50. Its fallback range is 30..70 in steps of 1; the
    /// coupler's PinC3 DutyCycle parameter replaces that range.
    /// </summary>
    [CSeqAction(ESeqCategory.Parameter, ESeqAction.DutyCycle)]
    public class CParameterDutyCycle : CSeqActionBase, ISequenceAction
    {
        #region Fields

        // value & default values fields
        private const int DEFAULT_PARAMETER_VALUE = 50;

        // sequencer limits fields
        private int m_ParameterValue = DEFAULT_PARAMETER_VALUE;

        // extremum values fields
        private const int DEFAULT_MAXI = 70;
        private const int DEFAULT_MINI = 30;
        private const int DEFAULT_STEP = 1;

        // value fields
        private int m_maxi;
        private int m_mini;
        private int m_step;

        #endregion

        #region Constructors

        public CParameterDutyCycle()
        {
            m_maxi = DEFAULT_MAXI;
            m_mini = DEFAULT_MINI;
            m_step = DEFAULT_STEP;
        }

        /// <summary>
        /// A null coupler throws ArgumentNullException. A missing PinC3 configuration or DutyCycle
        /// parameter throws ArgumentException. Only the limits come from the device; the value
        /// stays 50.
        /// </summary>
        public CParameterDutyCycle(ICoupler coupler)
        {
            if (coupler == null)
                throw new System.ArgumentNullException(nameof(coupler));

            var config = coupler.GetConfigInterface(EConfigInterface.PinC3);
            if (config != null)
            {
                var dutyCycle = config.GetPhysicalParameter(EPhysicalParameter.DutyCycle);
                if (dutyCycle == null)
                    throw new System.ArgumentException(nameof(coupler));

                m_maxi = dutyCycle.MaxiValue;
                m_mini = dutyCycle.MiniValue;
                m_step = dutyCycle.StepValue;
            }
            else
                throw new System.ArgumentException(nameof(coupler));
        }

        #endregion

        #region Properties

        [XmlIgnore]
        public int Mini
        {
            get { return m_mini; }
        }

        [XmlIgnore]
        public int Maxi
        {
            get { return m_maxi; }
        }

        public int Step
        {
            get { return m_step; }
        }
        public int ParameterValue
        {
            get { return m_ParameterValue; }
            // Stores any integer and notifies only on a change.
            set
            {
                if (m_ParameterValue != value)
                {
                    m_ParameterValue = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        /// <summary>
        /// The default produces "PARAMETER DUTYCYCLE 50".
        /// </summary>
        string ISequenceAction.Command
        {
            // command look like: PARAMETER <action> <arg1 args …>
            get { return string.Format("PARAMETER DUTYCYCLE {0}", m_ParameterValue); }
        }
    }

    /// <summary>
    /// Holds one frequency value, default 5000000. Its fallback range is 100..20000000 in steps of
    /// 1000; the coupler's PinC3 Frequency parameter replaces that range.
    /// </summary>
    [CSeqAction(ESeqCategory.Parameter, ESeqAction.Frequency)]
    public class CParameterFrequency : CSeqActionBase, ISequenceAction
    {
        #region Fields

        // value & default values fields
        private const int DEFAULT_PARAMETER_VALUE = 5000000;

        // sequencer limits fields
        private int m_ParameterValue = DEFAULT_PARAMETER_VALUE;

        // extremum values fields
        private const int DEFAULT_MAXI = 20000000;
        private const int DEFAULT_MINI = 100;
        private const int DEFAULT_STEP = 1000;

        // value fields
        private int m_maxi;
        private int m_mini;
        private int m_step;

        #endregion

        #region Constructors

        public CParameterFrequency()
        {
            m_maxi = DEFAULT_MAXI;
            m_mini = DEFAULT_MINI;
            m_step = DEFAULT_STEP;
        }

        /// <summary>
        /// Same checks as the duty-cycle constructor, but it reads the Frequency parameter; the
        /// value stays 5000000.
        /// </summary>
        public CParameterFrequency(ICoupler coupler)
        {
            if (coupler == null)
                throw new System.ArgumentNullException(nameof(coupler));

            var config = coupler.GetConfigInterface(EConfigInterface.PinC3);
            if (config != null)
            {
                var frequency = config.GetPhysicalParameter(EPhysicalParameter.Frequency);
                if (frequency == null)
                    throw new System.ArgumentException(nameof(coupler));

                m_maxi = frequency.MaxiValue;
                m_mini = frequency.MiniValue;
                m_step = frequency.StepValue;
            }
            else
                throw new System.ArgumentException(nameof(coupler));
        }

        #endregion

        #region Properties

        [XmlIgnore]
        public int Mini
        {
            get { return m_mini; }
        }

        [XmlIgnore]
        public int Maxi
        {
            get { return m_maxi; }
        }

        public int Step
        {
            get { return m_step; }
        }
        public int ParameterValue
        {
            get { return m_ParameterValue; }
            // Stores any integer and notifies only on a change.
            set
            {
                if (m_ParameterValue != value)
                {
                    m_ParameterValue = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        /// <summary>
        /// The default produces "PARAMETER FREQUENCY 5000000".
        /// </summary>
        string ISequenceAction.Command
        {
            // command look like: PARAMETER <action> <arg1 args …> 
            get { return string.Format("PARAMETER FREQUENCY {0}", m_ParameterValue); }
        }
    }

    /// <summary>
    /// Holds one Vcc value, default 5000. Its fallback range, from the internal constants, is
    /// 0..10000 in steps of 5; the coupler's PinC1 Vcc parameter replaces that range.
    /// </summary>
    [CSeqAction(ESeqCategory.Parameter, ESeqAction.Vcc)]
    public class CParameterVcc : CSeqActionBase, ISequenceAction
    {
        #region Fields

        // parameter value & default value fields
        private const int DEFAULT_PARAMETER_VALUE = 5000;

        // extremum values fields
        internal const int DEFAULT_MAXI = 10000;
        internal const int DEFAULT_MINI = 0;
        internal const int DEFAULT_STEP = 5;

        // value fields
        private int m_ParameterValue = DEFAULT_PARAMETER_VALUE;
        private int m_maxi;
        private int m_mini;
        private int m_step;

        #endregion

        #region Constructors

        public CParameterVcc()
        {
            m_maxi = DEFAULT_MAXI;
            m_mini = DEFAULT_MINI;
            m_step = DEFAULT_STEP;
        }

        /// <summary>
        /// This is the only constructor in the file that reads PinC1. A null coupler throws
        /// ArgumentNullException; a missing configuration or Vcc parameter throws
        /// ArgumentException.
        /// </summary>
        public CParameterVcc(ICoupler coupler)
        {
            if (coupler == null)
                throw new System.ArgumentNullException(nameof(coupler));

            var config = coupler.GetConfigInterface(EConfigInterface.PinC1);
            if (config != null)
            {
                var vcc = config.GetPhysicalParameter(EPhysicalParameter.Vcc);
                if (vcc == null)
                    throw new System.ArgumentException(nameof(coupler));

                m_maxi = vcc.MaxiValue;
                m_mini = vcc.MiniValue;
                m_step = vcc.StepValue;
            }
            else
                throw new System.ArgumentException(nameof(coupler));
        }

        #endregion

        #region Properties

        [XmlIgnore]
        public int Mini
        {
            get { return m_mini; }
        }

        [XmlIgnore]
        public int Maxi
        {
            get { return m_maxi; }
        }

        public int Step
        {
            get { return m_step; }
        }
        public int ParameterValue
        {
            get { return m_ParameterValue; }
            // Stores any integer and notifies only on a change.
            set
            {
                if (m_ParameterValue != value)
                {
                    m_ParameterValue = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        /// <summary>
        /// The default produces "PARAMETER VCC 5000".
        /// </summary>
        string ISequenceAction.Command
        {
            // command look like: PARAMETER <action> <arg1 args …> 
            get { return string.Format("PARAMETER VCC {0}", m_ParameterValue); }
        }
    }

    /// <summary>
    /// Keeps ten per-bit sampling values and one shared value, and AllBitsEnabled chooses which the
    /// command sends. Only a parameterless constructor exists, so the 1..65536 limits are fixed.
    /// </summary>
    [CSeqAction(ESeqCategory.Parameter, ESeqAction.BitSampling)]
    public class CParameterBitSampling : CSeqActionBase, ISequenceAction
    {
        #region Constants

        // array size
        private const int ARRAY_SIZE = 10;

        // default values
        private const int DEFAULT_BIT_SAMPLING_VALUE = 186;

        #endregion

        #region Fields

        // bits values fields
        private int[] m_bitsSampling = new int[ARRAY_SIZE];
        private int m_allBitSampling = DEFAULT_BIT_SAMPLING_VALUE;
        /// <summary>
        /// Starts true, so a new object sends the shared value until the flag is cleared.
        /// </summary>
        private bool m_allBitsEnabled = true;

        // bits limits fields
        private int m_bitSamplingMin = 1;
        private int m_bitSamplingMax = 65536;
        #endregion

        #region Constructors

        /// <summary>
        /// All ten entries start at 186, the same number as the shared default.
        /// </summary>
        public CParameterBitSampling()
        {
            for (var index = 0; index < ARRAY_SIZE; index++)
                m_bitsSampling[index] = DEFAULT_BIT_SAMPLING_VALUE;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The getter returns the live array, so element writes bypass change notification.
        /// </summary>
        public int[] BitsSampling
        {
            get { return m_bitsSampling; }
            set
            {
                // A null array or a length other than 10 throws ArgumentException with the
                // resource text.
                if (value == null || value.Length != ARRAY_SIZE)
                    throw new System.ArgumentException(CResources.BitsSamplingError);

                // This compares references, so only a different array instance triggers
                // notification.
                if (m_bitsSampling != value)
                {
                    m_bitsSampling = value;
                    OnPropertyChanged();
                }
            }
        }

        public int AllBitSampling
        {
            get { return m_allBitSampling; }
            set
            {
                if (m_allBitSampling != value)
                {
                    m_allBitSampling = value;
                    OnPropertyChanged();
                }
            }
        }

        [XmlIgnore]
        public int BitsSamplingMin
        {
            get { return m_bitSamplingMin; }
        }

        [XmlIgnore]
        public int BitsSamplingMax
        {
            get { return m_bitSamplingMax; }
        }

        public bool AllBitsEnabled
        {
            get { return m_allBitsEnabled; }
            set
            {
                if (m_allBitsEnabled != value)
                {
                    m_allBitsEnabled = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        string ISequenceAction.Command
        {
            // The shared value is sent while AllBitsEnabled holds; otherwise the ten per-bit
            // values are.
            get
            {
                // With the defaults, the output is "PARAMETER BITSAMPLING 186".
                if (m_allBitsEnabled)
                    return string.Format("PARAMETER BITSAMPLING {0}", m_allBitSampling);
                // string.Join writes the ten numbers separated by single spaces, for example
                // "PARAMETER BITSAMPLING 186 186 186 186 186 186 186 186 186 186".
                return "PARAMETER BITSAMPLING " + string.Join(" ", m_bitsSampling);
            }
        }
    }

    #endregion

    #region Perturbations

    /// <summary>
    /// The one perturbation action. It holds a glitch start, a glitch duration and the clock state,
    /// and emits a PERTURBATION command instead of a PARAMETER one.
    /// </summary>
    [CSeqAction(ESeqCategory.Perturbations, ESeqAction.GlitchClock)]
    public class CPerturbationGlitchClock : CSeqActionBase, ISequenceAction
    {
        #region Constests

        /// <summary>
        /// The explicit numbers matter, because Command casts the state to int: High is sent as 1
        /// and Low as 2.
        /// </summary>
        public enum EClockState : int
        {
            High = 0x01,
            Low = 0x02
        }
        #endregion

        #region Fields

        // value fields
        private int m_glitchStart;
        private EClockState m_stopState;

        // value & default values fields
        private int m_glitchDuration = DEFAULT_MINI;

        // extremum values fields
        private const int DEFAULT_MAXI = 65535;
        /// <summary>
        /// These constants are the start limits in both constructors. The parameterless constructor
        /// also uses them as the duration limits. Both start and duration begin at DEFAULT_MINI
        /// (20).
        /// </summary>
        private const int DEFAULT_MINI = 20;
        private const int DEFAULT_STEP = 20;

        // sequencer limits fields
        private int m_glitchStartMaxi;
        private int m_glitchStartMini;
        private int m_glitchStartStep;
        private int m_glitchDurationMaxi;
        private int m_glitchDurationMini;
        private int m_glitchDurationStep;

        #endregion

        #region Constructors

        /// <summary>
        /// Sets both start and duration to the range 20..65535 in steps of 20, both values to 20,
        /// and the state to Low.
        /// </summary>
        public CPerturbationGlitchClock()
        {
            m_glitchDurationMaxi = DEFAULT_MAXI;
            m_glitchDurationMini = DEFAULT_MINI;
            m_glitchDurationStep = DEFAULT_STEP;

            m_glitchDuration = DEFAULT_MINI;

            m_glitchStartMaxi = DEFAULT_MAXI;
            m_glitchStartMini = DEFAULT_MINI;
            m_glitchStartStep = DEFAULT_STEP;

            m_glitchStart = DEFAULT_MINI;
            m_stopState = EClockState.Low;
        }

        /// <summary>
        /// A null coupler throws ArgumentNullException. A coupler that does not implement
        /// ISequencerLimits, or whose SequencerInfo is null, throws ArgumentException.
        /// </summary>
        public CPerturbationGlitchClock(ICoupler coupler)
        {
            if (coupler == null)
                throw new System.ArgumentNullException(nameof(coupler));

            // The as-cast yields null rather than throwing when the interface is absent, which is
            // why the next test checks for null.
            var sequencerInfo = coupler as ISequencerLimits;
            if (sequencerInfo != null && sequencerInfo.SequencerInfo != null)
            {
                // Only the duration range and step come from the device's glitch-clock limits.
                m_glitchDurationMaxi = sequencerInfo.SequencerInfo.GlitchClockTimeMax;
                m_glitchDurationMini = sequencerInfo.SequencerInfo.GlitchClockTimeMin;
                m_glitchDurationStep = sequencerInfo.SequencerInfo.GlitchClockTimeStep;
                // The starting duration is always the fixed 20, not the device minimum just read.
                m_glitchDuration = DEFAULT_MINI;

                // The start range stays at the fixed 20..65535 with step 20 even when a coupler is
                // supplied.
                m_glitchStartMaxi = DEFAULT_MAXI;
                m_glitchStartMini = DEFAULT_MINI;
                m_glitchStartStep = DEFAULT_STEP;

                m_glitchStart = DEFAULT_MINI;
                m_stopState = EClockState.Low;
            }
            else
                throw new System.ArgumentException(nameof(coupler));
        }

        #endregion

        #region Properties

        public EClockState StopState
        {
            get { return m_stopState; }
            // Any enum value, including undefined numbers, is stored; notification fires only on a
            // change.
            set
            {
                if (m_stopState != value)
                {
                    m_stopState = value;
                    OnPropertyChanged();
                }
            }
        }
        [XmlIgnore]
        public int GlitchDurationMini
        {
            get { return m_glitchDurationMini; }
        }

        [XmlIgnore]
        public int GlitchDurationMaxi
        {
            get { return m_glitchDurationMaxi; }
        }

        public int GlitchDurationStep
        {
            get { return m_glitchDurationStep; }
        }

        [XmlIgnore]
        public int GlitchStartMini
        {
            get { return m_glitchStartMini; }
        }

        [XmlIgnore]
        public int GlitchStartMaxi
        {
            get { return m_glitchStartMaxi; }
        }

        public int GlitchStartStep
        {
            get { return m_glitchStartStep; }
        }

        public int GlitchDuration_ns
        {
            get { return m_glitchDuration; }
            // Stores any integer and notifies only on a change; GlitchStart_ns below follows the
            // same pattern.
            set
            {
                if (m_glitchDuration != value)
                {
                    m_glitchDuration = value;
                    OnPropertyChanged();
                }
            }
        }

        public int GlitchStart_ns
        {
            get { return m_glitchStart; }
            set
            {
                if (m_glitchStart != value)
                {
                    m_glitchStart = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        string ISequenceAction.Command
        {
            // The order is start, duration, then the numeric state. Defaults give "PERTURBATION
            // GLITCHCLOCK 20 20 2", and with StopState set to High the last number becomes 1.
            get { return string.Format("PERTURBATION GLITCHCLOCK {0} {1} {2}", m_glitchStart, m_glitchDuration, (int)m_stopState); }
        }
    }
    #endregion
}
