/*
 * Process-wide settings model for SPI spy mode, exposing clock polarity and sample edge as
 * two-choice models. The single instance is created lazily under a lock with default labels and
 * false values; attaching a coupler reads the current settings from hardware when it is a CSC2,
 * through a CRSpi built over it. UpdateValues and UpdateValue push model values back, skipping
 * virtual couplers or a missing SPI interface. A coupler must be set before any write, since
 * writes read its IsVirtual flag.
 */
using System;

using DALDETIA.Protocol;
using DALDETIA.Coupler;
using DALDETIA.Tools;

namespace DALDETIA.Scope.SPI
{
    public class CSPIConfigModel
    {
        #region Singleton

        private CSPIConfigModel()
        {
        }

        private static CSPIConfigModel m_instance = null;
        private static readonly object m_padlock = new object();

        /// <summary>
        /// Checking and creating inside the lock gives one instance; Init runs before it is
        /// returned, so both models are never null for callers.
        /// </summary>
        public static CSPIConfigModel Instance()
        {
            lock (m_padlock)
            {
                if (m_instance == null)
                {
                    m_instance = new CSPIConfigModel();
                    m_instance.Init();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Calls the parameterless Instance while holding m_padlock; Monitor locks are reentrant on
        /// one thread, so this does not deadlock. The coupler is replaced on every call.
        /// </summary>
        public static CSPIConfigModel Instance(ICoupler coupler)
        {
            lock (m_padlock)
            {
                if (m_instance == null)
                {
                    m_instance = Instance();
                }
                m_instance.SetCoupler(coupler);

                return m_instance;
            }
        }

        /// <summary>
        /// Hardware values are read back only for a CSC2 coupler; for other types the coupler is
        /// stored while spi and the model values stay as they were.
        /// </summary>
        public void SetCoupler(ICoupler coupler)
        {
            this.m_coupler = coupler;
            //Init Values
            if (this.HasSPIOption(m_coupler))
            {
                this.spi = GetSPIInterface();
                this.InitValues();
            }
        }
        #endregion

        #region Init

        /// <summary>
        /// Uses m_instance rather than this; it runs right after m_instance is assigned, so both
        /// name the same object.
        /// </summary>
        private void Init()
        {
            m_instance.m_SPIClockPolarity = new CDualChoiceConfigModel();
            m_instance.m_SPIClockPolarity.Name = "Clock Polarity";
            m_instance.m_SPIClockPolarity.ChoiceName1 = "falling/rising";
            m_instance.m_SPIClockPolarity.ChoiceName2 = "rising/falling";
            m_instance.m_SPIClockPolarity.Value = false;

            m_instance.m_SPISampleEdge = new CDualChoiceConfigModel();
            m_instance.m_SPISampleEdge.Name = "Sample Edge";
            m_instance.m_SPISampleEdge.ChoiceName1 = "falling";
            m_instance.m_SPISampleEdge.ChoiceName2 = "rising";
            m_instance.m_SPISampleEdge.Value = false;
        }
        #endregion

        #region Communication
        /// <summary>
        /// True only for a non-null coupler whose runtime type is CSC2 or derives from it.
        /// </summary>
        private Boolean HasSPIOption(ICoupler coupler)
        {
            Boolean returnVal = false;
            if (coupler != null)
            {
                ICoupler unknownType = null;
                unknownType = coupler as CSC2;
                if (unknownType != null)
                {
                    returnVal = true;
                }
            }
            return returnVal;
        }


        /// <summary>
        /// Builds a new CRSpi on each call, or returns null when the coupler is missing or not a
        /// CSC2.
        /// </summary>
        private IRSpi GetSPIInterface()
        {
            IRSpi returnVal = null;
            if (m_coupler != null)
            {
                CSC2 unknownType = null;
                unknownType = m_coupler as CSC2;
                if (unknownType != null)
                {
                    if (returnVal == null)
                    {
                        returnVal = new CRSpi(m_coupler);
                    }
                }
            }
            return returnVal;
        }

        private IRSpi spi;

        /// <summary>
        /// Overwrites the models with hardware state; GetValue yields false for a virtual coupler,
        /// so both become false there.
        /// </summary>
        private void InitValues()
        {
            m_instance.m_SPIClockPolarity.Value = GetValue(ESpySPIMode.clockPolarity);
            m_instance.m_SPISampleEdge.Value = GetValue(ESpySPIMode.sampleEdge);
        }

        public void UpdateValues()
        {
            updateValue(ESpySPIMode.clockPolarity, m_instance.m_SPIClockPolarity.Value);
            updateValue(ESpySPIMode.sampleEdge, m_instance.m_SPISampleEdge.Value);
        }

        /// <summary>
        /// Any mode other than clock polarity and sample edge is ignored.
        /// </summary>
        public void UpdateValue(ESpySPIMode mode, bool value)
        {
            if (mode == ESpySPIMode.clockPolarity || mode == ESpySPIMode.sampleEdge)
            {
                updateValue(mode, value);
            }
        }

        /// <summary>
        /// Sample edge is written to the interface's ClockPhase, polarity to ClockPolarity; nothing
        /// is sent for a virtual coupler or a null spi.
        /// </summary>
        private void updateValue(ESpySPIMode mode, bool value)
        {
            if (!m_coupler.IsVirtual)
            {
                if (spi != null)
                {
                    switch (mode)
                    {
                        case ESpySPIMode.clockPolarity:
                            spi.ClockPolarity = value;
                            break;
                        case ESpySPIMode.sampleEdge:
                            spi.ClockPhase = value;
                            break;
                    }
                }
            }
        }
        #endregion

        #region Properties
        public CDualChoiceConfigModel ClockPolarity
        {
            get { return m_SPIClockPolarity; }
        }

        public CDualChoiceConfigModel SampleEdge
        {
            get { return m_SPISampleEdge; }
        }
        #endregion

        /// <summary>
        /// Mirror of updateValue: sampleEdge reads ClockPhase, and the result is false for a
        /// virtual coupler or a null spi.
        /// </summary>
        private Boolean GetValue(ESpySPIMode mode)
        {
            Boolean returnVal = false; ;
            if (!m_coupler.IsVirtual)
            {
                if (spi != null)
                {
                    switch (mode)
                    {
                        case ESpySPIMode.sampleEdge:
                            returnVal = spi.ClockPhase;
                            break;
                        case ESpySPIMode.clockPolarity:
                            returnVal = spi.ClockPolarity;
                            break;
                    }
                }
            }
            return returnVal;
        }

        #region SPI 

        private CDualChoiceConfigModel m_SPIClockPolarity;

        private CDualChoiceConfigModel m_SPISampleEdge;

        private ICoupler m_coupler;

        #endregion

        public event EventHandler<CStringEventArgs> PropertyChanged;
        protected void OnPropertyChanged(CStringEventArgs e)
        {
            EventHandler<CStringEventArgs> handler = PropertyChanged;
            if (handler == null) return;
            handler(this, e);
        }
    }

    /// <summary>
    /// Two-state setting with a display name and a label per state; Value holds the chosen state,
    /// and changing it here sends nothing to hardware.
    /// </summary>
    public class CDualChoiceConfigModel
    {
        #region public properties

        #region Name
        private string m_name = string.Empty;
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        #endregion

        #region Value

        private bool m_value = false;
        public bool Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
        #endregion

        #region Option
        private string m_choiceName1 = string.Empty;
        public string ChoiceName1
        {
            get { return m_choiceName1; }
            set { m_choiceName1 = value; }
        }

        private string m_choiceName2 = string.Empty;
        public string ChoiceName2
        {
            get { return m_choiceName2; }
            set { m_choiceName2 = value; }

        }

        #endregion


        #endregion


    }

}
