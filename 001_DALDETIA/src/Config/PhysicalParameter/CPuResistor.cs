using DALDETIA.CyriRia;
using DALDETIA.Protocol;
using DALDETIA.Tools;
using System.Collections.Generic;
using Enums = DALDETIA.Config;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Pull-up resistor value for a single pin, chosen from discrete values or, when enabled, a
    /// custom value within a range.
    /// </summary>
    internal class CPuResistor : CPhysicalParameterBase, IPuResistor, IPhysicalParameter, IShmooIncrementParameter, IShmooParameter
    {
        /// <summary>
        /// This value is returned by GetPuResistor() when a pull-up is disabled for a specific pin.
        /// </summary>
        public const int PullUpDisconnected = 1000000;
        private const Enums.EPhysicalParameter PHYSICAL_PARAM = Enums.EPhysicalParameter.PullUpResistor;
        private const Enums.EPhysicalCategory PHYSICAL_CATEGORY = Enums.EPhysicalCategory.PullUp;
        private bool m_customValueEnabled = false;
        private CSimpleUnit m_unit = new CSimpleUnit("Ω");

        /// <summary>
        /// Format d'enregistrement des valeurs de la flash du coupleur.
        /// </summary>
        public CPuResistor(ICoupler coupler, CExtendedDictionary<string, int> discreteValues,
                              int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, discreteValues, actualValue, linkedPins)
        {
        }

        public CPuResistor(ICoupler coupler, CExtendedDictionary<string, int> discreteValues,
                           int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins, bool customEnabled)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
            // This constructor uses the range base and then adds the discrete values, so both a
            // range and a list are available.
            AvailableDiscreteValues = discreteValues;
            m_customValueEnabled = customEnabled;
        }

        #region IPhysicalElement Deriving class
        /// <summary>
        /// Retourne ou applique la valeur actuelle de la valeur de la resistance de PullUp utilisée par le coupleur.
        /// </summary>
        public override int ActualValue
        {
            get
            {
                // Only the first linked pin is read, even when several pins are linked.
                return ComConfig.GetPuResistor((byte)this.LinkedPins[0]);
            }
            set
            {
                EConfigInterface pin = LinkedPins[0];

                // Dans le cas d'une connexion virtuelle, il ne faut pas envoyer de commande au matériel.
                if (!m_coupler.IsVirtual)
                {
                    ComConfig.SetPullUpResistor((byte)pin, value);
                }
            }
        }

        /// <summary>
        /// Retourne le type de paramètre physique.
        /// </summary>
        public override Enums.EPhysicalParameter PhysicalType
        {
            get { return PHYSICAL_PARAM; }
        }

        /// <summary>
        /// Permet de savoir si on peut appliquer au IInterface une valeur personalisée.
        /// </summary>
        public bool CustomValueEnabled
        {
            get { return m_customValueEnabled; }
            // Changing this flag sends nothing to the hardware.
            set { m_customValueEnabled = value; }
        }

        /// <summary>
        /// Retourne la catégorie du paramètre physique.
        /// </summary>
        public override Enums.EPhysicalCategory PhysicalCategory
        {
            get { return PHYSICAL_CATEGORY; }
        }
        /// <summary>
        /// String de l'unité utilisée pour ce paramètre.
        /// </summary>
        public override IPhysicalUnit Unit
        {
            get { return m_unit; }
        }
        public string LimitationUnit
        {
            get { return m_unit.ActiveUnit; }
        }
        public string Name
        {
            get { return CResources.EPP_PuResistor; }
        }
        #endregion

        #region IProtocolObserver implementation
        /// <summary>
        /// Retourne la liste des EIProtocols dont le paramètre physique a une influence.
        /// </summary>
        public override List<EProtocols> GetProtocols
        {
            // Pull-ups matter to every protocol listed here, including I2C, which the other
            // parameters do not list.
            get { return new List<EProtocols> { EProtocols.Iso7816, EProtocols.Usb, EProtocols.InterchipUSB, EProtocols.Mmc, EProtocols.I2c }; }
        }
        #endregion
    }
}
