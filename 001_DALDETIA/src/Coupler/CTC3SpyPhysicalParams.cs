using System;
using DALDETIA.Config;
using DALDETIA.Config.PhysicalParameter;
using DALDETIA.Tools;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// Gestionnaire des paramètres physiques pour un coupleur TC3SPY.
    /// </summary>
    /// <seealso cref="DALDETIA.Coupler.CContactPhysicalParams" />
    internal class CTC3SpyPhysicalParams : CContactPhysicalParams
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
        /// Sensibilité maximum des entrées/sorties
        /// </summary>
        private const int IO_SENSITIVITY_MAX = 1000;
        /// <summary>
        /// Sensibilité minimum des entrées/sorties
        /// </summary>
        private const int IO_SENSITIVITY_MINI = 0;
        /// <summary>
        /// Granularité de sensibilité des entrées/sorties
        /// </summary>
        private const int IO_SENSITIVITY_STEP = 10;
        /// <summary>
        /// Sensibilité par défaut des entrées/sorties
        /// </summary>
        private const int IO_SENSITIVITY_DEFAULT = 200;
        /// <summary>
        /// Sensibilité maximum de la ligne ISO
        /// </summary>
        private const int ISO_SENSITIVIY_OLD_MAXI = 100;
        /// <summary>
        /// Sensibilité minimum de la ligne ISO
        /// </summary>
        private const int ISO_SENSITIVIY_OLD_MINI = 0;
        /// <summary>
        /// Granularité de sensibilité de la ligne ISO
        /// </summary>
        private const int ISO_SENSITIVIY_OLD_STEP = 1;
        /// <summary>
        /// Sensibilité par défaut de la ligne ISO
        /// </summary>
        private const int ISO_SENSITIVIY_OLD_DEFAULT = 50;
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
        /// Contact C6 du coupleur.
        /// </summary>
        private EConfigInterface[] m_C6 = { EConfigInterface.PinC6 };
        /// <summary>
        /// Contact C7 du coupleur.
        /// </summary>
        private EConfigInterface[] m_C7 = { EConfigInterface.PinC7 };
        /// <summary>
        /// Paramètre Vih.
        /// </summary>
        private CVihExt m_Vih;
        /// <summary>
        /// Paramètre Vil.
        /// </summary>
        private CVilExt m_Vil;
        /// <summary>
        /// Paramètre "Tension d'état haut à l'alimentation"
        /// </summary>
        private CSwpTreshold m_swpTreshold;
        /// <summary>
        /// Paramètre sensibilité ligne ISO V1.04R08 et après
        /// </summary>
        private CIsoSensitivityV1_4_8 m_isoSensitivity;
        /// <summary>
        /// Paramètre sensibilité ligne ISO avant 1.04R08
        /// </summary>
        private CIsoSensitivity m_isoSensitivityOld;
        /// <summary>
        /// Mode de fonctionnement.
        /// </summary>
        private CIoMode m_IoMode;
        /// <summary>
        /// Mode de mesure.
        /// </summary>
        private CMeasurementMode m_MeasurementMode;
        
        #endregion

        #region Constructeur et destructeur

        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="CTC3SpyPhysicalParams"/>.
        /// </summary>
        /// <param name="coupler">The coupler.</param>
        internal CTC3SpyPhysicalParams(ICoupler coupler)
        {
            // Only the coupler reference is kept here. The parameter objects are created on first
            // read, and the sensitivity objects depend on the daughter board at that moment.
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
                if (m_MeasurementMode == null)
                {
                    // The measurement mode is bound to contact C7. Its default of 1 is the "All
                    // Measurements" entry.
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
                    // The range is 1000 to 6800 in steps of 5, with a default of 1260, which is 52
                    // steps above the minimum.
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
                    // The range is 200 to 5000 in steps of 5, with a default of 540, which is 68
                    // steps above the minimum. This is the same as on the TC2 probe.
                    m_Vil = new CVilExt(m_coupler, VIL_MAXI, VIL_MINI, VIL_STEP, VIL_DEFAULT, m_C7);
                }
                return m_Vil;
            }
        }

        /// <summary>
        /// Paramètre "Tension d'état haut à l'alimentation"
        /// </summary>
        public CSwpTreshold SwpTreshold
        {
            get
            {
                if (m_swpTreshold == null)
                {
                    // The SWP threshold is the only parameter on contact C6. It runs from 1 to
                    // 1100000 in steps of 10. Since (300000 - 1) / 10 is not a whole number, the
                    // default of 300000 is not a whole number of steps from the minimum.
                    m_swpTreshold = new CSwpTreshold(m_coupler, SWP_CURRENT_MAXI, SWP_CURRENT_MINI, SWP_STEP, SWP_CURRENT_DEFAULT, m_C6);
                }
                return m_swpTreshold;
            }
        }

        /// <summary>
        /// Paramètre sensibilité ligne ISO V1.04R08 et après.
        /// </summary>
        public CIsoSensitivityV1_4_8 IoSensitivity
        {
            get
            {
                // This branch is taken when there is no daughter board, or when the driver version
                // sorts at or above "1.03R04" by string comparison. Plain string comparison
                // compares digit by digit, so for example "1.10R00" sorts below "1.9R00".
                if (m_coupler.DaughterBoard == null || m_coupler.DaughterBoard.Version.DriverVersion.CompareTo("1.03R04") >= 0)
                {

                    if (m_isoSensitivity == null)
                    {
                        // This form runs from 0 to 1000 in steps of 10, with a default of 200.
                        // That is ten times the 0 to 100 range of the form used for lower driver
                        // versions.
                        m_isoSensitivity = new CIsoSensitivityV1_4_8(m_coupler, IO_SENSITIVITY_MAX, IO_SENSITIVITY_MINI, IO_SENSITIVITY_STEP,
                            IO_SENSITIVITY_DEFAULT, m_C7);
                        m_isoSensitivity.Help = CResources.IsoSensitivityHelp;
                    }
                }
                // This is null when the driver version is below "1.03R04". Exactly one of
                // IoSensitivity and IsoSensitivityOld is non-null for a given board version,
                // unless one was already created under an earlier board.
                return m_isoSensitivity;
            }
        }
        /// <summary>
        /// Paramètre sensibilité ligne ISO avant 1.04R08.
        /// </summary>
        public CIsoSensitivity IsoSensitivityOld
        {
            get
            {
                // This uses the same "1.03R04" cutoff as IoSensitivity, but it also requires a
                // daughter board. With no board, only IoSensitivity is available.
                if (m_coupler.DaughterBoard != null && m_coupler.DaughterBoard.Version.DriverVersion.CompareTo("1.03R04") < 0 && m_isoSensitivityOld == null)
                {
                    // This is the 0 to 100 in steps of 1 form, with a default of 50, the same as
                    // the TC2 probe uses for this parameter.
                    m_isoSensitivityOld = new CIsoSensitivity(m_coupler, ISO_SENSITIVIY_OLD_MAXI, ISO_SENSITIVIY_OLD_MINI, ISO_SENSITIVIY_OLD_STEP,
                        ISO_SENSITIVIY_OLD_DEFAULT, m_C7);
                    // This sets the same help text as the newer form, so the user sees one
                    // description whichever form the board version selects.
                    m_isoSensitivityOld.Help = CResources.IsoSensitivityHelp;
                }
                return m_isoSensitivityOld;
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
                    // The clock mode is on contact C3. Its default of 2 is the "Asynchronous"
                    // entry.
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
            CExtendedDictionary<string, int> modeClockSource = new CExtendedDictionary<string, int>();
            // Reusing CLOCK_SOURCE_DEFAULT as the value keeps the default in step with the
            // "Asynchronous" entry. "Synchronous" is 1.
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
            // Reusing MEASUREMENT_MODE_DEFAULT ties the default to the "All Measurements" value of
            // 1. "High Speed Mode" is 0.
            modeClockSource.Add("All Measurements", MEASUREMENT_MODE_DEFAULT);
            modeClockSource.Add("High Speed Mode", 0);
            return modeClockSource;
        }
        #endregion
    }
}
