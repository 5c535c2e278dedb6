using DALDETIA.Config;
using DALDETIA.Config.PhysicalParameter;
using DALDETIA.Tools;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// Gestionnaire des paramètres physiques pour un coupleur TC2SPY.
    /// </summary>
    /// <seealso cref="DALDETIA.Coupler.CContactPhysicalParams" />
    internal class CTC2SpyPhysicalParams : CContactPhysicalParams
    {
        #region Constantes

        /// <summary>
        /// Tension d'état bas maximum
        /// </summary>
        private const int VIL_MAXI = 5000;
        /// <summary>
        /// Tension d'état bas minimum
        /// </summary>
        private const int VIL_MINI = 200;
        /// <summary>
        /// Granularité de la tension d'état bas
        /// </summary>
        private const int VIL_STEP = 5;
        /// <summary>
        /// Valeur par défaut de la tension d'état bas
        /// </summary>
        private const int VIL_DEFAULT = 540;
        /// <summary>
        /// Tension d'état haut maximum
        /// </summary>
        private const int VIH_MAXI = 6800;
        /// <summary>
        /// Tension d'état haut minimum
        /// </summary>
        private const int VIH_MINI = 1000;
        /// <summary>
        /// Granularité de la tension d'état haut
        /// </summary>
        private const int VIH_STEP = 5;
        /// <summary>
        /// Valeur par défaut de la tension d'état haut
        /// </summary>
        private const int VIH_DEFAULT = 1260;
        /// <summary>
        /// Valeur par défaut du type d'horloge pour le mode UART
        /// </summary>
        private const int CLOCK_SOURCE_DEFAULT = 2;
        /// <summary>
        /// Valeur par défaut du mode
        /// </summary>
        private const int DEFAULT_MODE = 2;
        /// <summary>
        /// Courant SWP maximum
        /// </summary>
        private const int SWP_CURRENT_MAXI = 1100000;
        /// <summary>
        /// Courant SWP minimum
        /// </summary>
        private const int SWP_CURRENT_MINI = 1;
        /// <summary>
        /// Granularité du courant SWP
        /// </summary>
        private const int SWP_STEP = 10;
        /// <summary>
        /// Courant SWP par défaut
        /// </summary>
        private const int SWP_CURRENT_DEFAULT = 300000;
        /// <summary>
        /// Sensibilité maximum de la ligne ISO
        /// </summary>
        private const int ISO_SENSITIVIY_MAXI = 100;
        /// <summary>
        /// Sensibilité minimum de la ligne ISO
        /// </summary>
        private const int ISO_SENSITIVIY_MINI = 0;
        /// <summary>
        /// Granularité de sensibilité de la ligne ISO
        /// </summary>
        private const int ISO_SENSITIVIY_STEP = 1;
        /// <summary>
        /// Sensibilité par défaut de la ligne ISO
        /// </summary>
        private const int ISO_SENSITIVIY_DEFAULT = 50;
        /// <summary>
        /// Vitesse de mesure en Bauds maximun en mode normal
        /// </summary>
        private const int SWP_BAUDRATE_MAXI = 12500000;
        /// <summary>
        /// Vitesse de mesure en Bauds minimun en mode normal
        /// </summary>
        private const int SWP_BAUDRATE_MINI = 49000;
        /// <summary>
        /// Granularité de la vitesse de mesure en Bauds
        /// </summary>
        private const int SWP_BAUDRATE_STEP = 1000;
        /// <summary>
        /// Vitesse de mesure en Bauds par défaut en mode normal
        /// </summary>
        private const int SWP_BAUDRATE_DEFAULT = 212000;
        /// <summary>
        /// Valeur par défaut du mode de mesure
        /// </summary>
        private const int MEASUREMENT_MODE_DEFAULT = 1;
        #endregion

        #region Attributs privés

        /// <summary>
        /// pointeur sur le coupleur propriétaire.
        /// </summary>
        private ICoupler m_coupler;
        /// <summary>
        /// Contact C3 du coupleur.
        /// </summary>
        private EConfigInterface[] m_C3 = { EConfigInterface.PinC3 };
        /// <summary>
        /// Contact C7 du coupleur.
        /// </summary>
        private EConfigInterface[] m_C7 = { EConfigInterface.PinC7 };
        /// <summary>
        /// Mode de mesure.
        /// </summary>
        private CMeasurementMode m_MeasurementMode;
        /// <summary>
        /// Paramètre Vih.
        /// </summary>
        private CVihExt m_Vih;
        /// <summary>
        /// Paramètre Vil.
        /// </summary>
        private CVilExt m_Vil;
        /// <summary>
        /// Mode de fonctionnement.
        /// </summary>
        private CIoMode m_IoMode;
        /// <summary>
        /// Paramètre sensibilité ligne ISO.
        /// </summary>
        private CIsoSensitivity m_isoSensitivity;
        
        #endregion

        #region Constructeur et destructeur

        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="CTC2SpyPhysicalParams"/>.
        /// </summary>
        /// <param name="coupler">The coupler.</param>
        internal CTC2SpyPhysicalParams(ICoupler coupler)
        {
            // Only the coupler reference is kept here. Every parameter object is built later, on
            // the first read of its property, so creating this instance sends nothing to the
            // coupler.
            m_coupler = coupler;
        }

        #endregion

        #region Paramètres physiques

        /// <summary>
        /// Gestionnaire du paramètre Mode de mesure
        /// </summary>
        public CMeasurementMode MeasurementMode
        {
            get
            {
                // The object is created once and reused. Two threads reading this property at the
                // same time for the first time could each build one, because nothing locks the
                // check.
                if (m_MeasurementMode == null)
                {
                    // The measurement mode is bound to contact C7. Its default of 1 must match a
                    // value in GetMeasurementModeValues, where it is "All Measurements".
                    m_MeasurementMode = new CMeasurementMode(m_coupler, GetMeasurementModeValues(), MEASUREMENT_MODE_DEFAULT, m_C7);
                }
                return m_MeasurementMode;
            }
        }

        /// <summary>
        /// Paramètre VIH.
        /// </summary>
        public CVihExt Vih
        {
            get
            {
                if (m_Vih == null)
                {
                    // The range is 1000 to 6800 in steps of 5. The default of 1260 is on the grid,
                    // since (1260 - 1000) / 5 = 52.
                    m_Vih = new CVihExt(m_coupler, VIH_MAXI, VIH_MINI, VIH_STEP, VIH_DEFAULT, m_C7);
                }
                return m_Vih;
            }
        }

        /// <summary>
        /// Paramètre VIL.
        /// </summary>
        public CVilExt Vil
        {
            get
            {
                if (m_Vil == null)
                {
                    // The range is 200 to 5000 in steps of 5. The default of 540 is on the grid,
                    // since (540 - 200) / 5 = 68. This range overlaps the Vih range, and nothing
                    // here makes Vil lower than Vih.
                    m_Vil = new CVilExt(m_coupler, VIL_MAXI, VIL_MINI, VIL_STEP, VIL_DEFAULT, m_C7);
                }
                return m_Vil;
            }
        }

        /// <summary>
        /// Paramètre sensibilité ligne ISO.
        /// </summary>
        public CIsoSensitivity IsoSensitivity
        {
            get
            {
                // The object is built only when a daughter board is present. Without one this
                // property returns null, and it is checked again on every read. A board seen later
                // still gets the object created then.
                if (m_coupler.DaughterBoard != null && m_isoSensitivity == null)
                {
                    // The sensitivity runs from 0 to 100 in steps of 1, on contact C7, with a
                    // default of 50.
                    m_isoSensitivity = new CIsoSensitivity(m_coupler, ISO_SENSITIVIY_MAXI, ISO_SENSITIVIY_MINI, ISO_SENSITIVIY_STEP, ISO_SENSITIVIY_DEFAULT, m_C7);
                }
                // This may be null when no daughter board is present. Callers must check for null
                // before use.
                return m_isoSensitivity;
            }
        }

        /// <summary>
        /// Gestionnaire du paramètre Mode d'horloge
        /// </summary>
        public CIoMode ClockMode
        {
            get
            {
                if (m_IoMode == null)
                {
                    // The clock mode is the only parameter on contact C3. Its default of 2 is the
                    // "Asynchronous" entry in GetClockModesValues.
                    m_IoMode = new CIoMode(m_coupler, GetClockModesValues(), CLOCK_SOURCE_DEFAULT, m_C3);
                }
                return m_IoMode;
            }
        }

        #endregion

        #region Fonctions privées
        /// <summary>
        /// Donne les valeurs du mode de source d'horloge.
        /// </summary>
        /// <returns>Les valeurs du mode de source d'horloge.</returns>
        private CExtendedDictionary<string, int> GetClockModesValues()
        {
            // A new dictionary is built on each call. It is called only once per instance, from
            // the lazy creation in ClockMode.
            CExtendedDictionary<string, int> modeClockSource = new CExtendedDictionary<string, int>();
            // Reusing CLOCK_SOURCE_DEFAULT as the value keeps the default and the "Asynchronous"
            // entry in step. Changing one changes both.
            modeClockSource.Add("Asynchronous", CLOCK_SOURCE_DEFAULT);
            modeClockSource.Add("Synchronous", 1);
            return modeClockSource;
        }
        /// <summary>
        /// Donne les valeurs du mode de mesure.
        /// </summary>
        /// <returns>Les valeurs du mode mesure.</returns>
        private CExtendedDictionary<string, int> GetMeasurementModeValues()
        {
            CExtendedDictionary<string, int> modeClockSource = new CExtendedDictionary<string, int>();
            // Reusing MEASUREMENT_MODE_DEFAULT keeps the default equal to the "All Measurements"
            // value of 1. "High Speed Mode" is 0.
            modeClockSource.Add("All Measurements", MEASUREMENT_MODE_DEFAULT);
            modeClockSource.Add("High Speed Mode", 0);
            return modeClockSource;
        }
        #endregion
    }
}
