using DALDETIA.CyriRia;
using DALDETIA.Protocol;
using System;
using System.Collections.Generic;
using Enums = DALDETIA.Config;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Représentation de la tension d'alimentation en énergie du coupleur.
    /// </summary>
    internal class CVcc : CPhysicalParameterBase, IPhysicalParameter, IShmooIncrementParameter, IShmooParameter
    {
        private const CComConfig.EVoltageUnit MILLIVOLT = CComConfig.EVoltageUnit.Millivolt;
        private const Enums.EPhysicalParameter PHYSICAL_PARAM = Enums.EPhysicalParameter.Vcc;
        private const Enums.EPhysicalCategory PHYSICAL_CATEGORY = Enums.EPhysicalCategory.Voltage;
        private CSimpleUnit m_unit = new CSimpleUnit("mV");

        public CVcc(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
        }

        #region IPhysicalElement properties
        /// <summary>
        /// Retourne ou applique la tension d'alimentation du coupleur.
        /// </summary>
        public override int ActualValue
        {
            // Returns the stored value rather than querying the hardware, so on a virtual coupler
            // it reflects the last assignment.
            get { return m_parameterValues[0].ActualValue; }
            set
            {
                try
                {
                    // A virtual coupler receives no command, but the value is still stored in the
                    // finally block.
                    if (!m_coupler.IsVirtual)
                    {
                        // Writing the value already stored sends nothing, avoiding a needless
                        // power change.
                        if (m_parameterValues[0].ActualValue != value)
                        {
                            // Only 0 to 10000 mV is sent; a value outside that range is stored
                            // anyway without being applied.
                            if (value >= 0 && value <= 10000)
                            {
                                // One command sets Vcc together with the input and output levels.
                                ComConfig.SetVccVinVout(value);
                            }
                        }
                    }
                }
                finally
                {
                    // Runs even if the hardware call throws, so the stored value can differ from
                    // what the coupler really applied.
                    m_parameterValues[0].ActualValue = value;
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
            get { return CResources.EPP_Vcc; }
        }
        #endregion

        #region IProtocolObserver implementation
        /// <summary>
        /// Retourne la liste des EIProtocols dont le paramètre physique a une influence.
        /// </summary>
        public override List<EProtocols> GetProtocols
        {
            get { return new List<EProtocols> { EProtocols.Iso7816, EProtocols.InterchipUSB, EProtocols.Mmc, EProtocols.Swp, EProtocols.Usb }; }
        }
        #endregion

        #region Private helper methods
        /// <summary>
        /// Regroupe, pour chaque pin, les paramètres param1 et param2 en binômes ou en éléments seuls.
        /// </summary>
        /// <param name="param1">Le premier type de paramètre physique.</param>
        /// <param name="param2">Le second type de paramètre physique.</param>
        private CDualAndSingleParam GetDualAndSingleElement(Enums.EPhysicalParameter param1, Enums.EPhysicalParameter param2)
        {
            // Builds, over all pins, pairs of parameters that must be sent together and lists of
            // parameters that can be sent alone.
            IConfigInterface configPin;
            IPhysicalParameter physicalParam1, physicalParam2;
            CElementAndValue part1, part2;

            List<CDualElementAndValue> dualList = new List<CDualElementAndValue>();
            List<CElementAndValue> singleList = new List<CElementAndValue>();

            // On recherche le pin 1 qui possède un param1 physique et un param2 physique
            // ou seulement l'un ou l'autre.
            foreach (EConfigInterface pin in Coupler.ConfigInterfaceCollection)
            {
                // On récupère le pin physique.
                configPin = Coupler.GetConfigInterface(pin);
                // Pins with no configuration object are skipped.
                if (configPin != null)
                {
                    // On récupère les IPhysicalElement
                    physicalParam1 = configPin.GetPhysicalParameter(param1);
                    // Reading ActualValue below queries the coupler for most parameters, so this
                    // loop may send many hardware commands.
                    physicalParam2 = configPin.GetPhysicalParameter(param2);

                    // On teste...
                    if (physicalParam1 != null)
                    {
                        // On fabrique provisoirement le binôme Type et ActualValue
                        part1 = new CElementAndValue(physicalParam1, physicalParam1.ActualValue, physicalParam1.Unit.ActiveUnit);
                        // Ainsi que le second si il y en a un.
                        if (physicalParam2 != null && !ContainsIPhysicalElement(dualList, physicalParam1))
                        {
                            part2 = new CElementAndValue(physicalParam2, physicalParam2.ActualValue, physicalParam2.Unit.ActiveUnit);
                            // On les stocks dans la liste dual.
                            dualList.Add(new CDualElementAndValue(part1, part2, physicalParam2.LinkedPins[0]));
                        }
                        else if (!ContainsIPhysicalElement(dualList, physicalParam1) && !ContainsIPhysicalElement(singleList, physicalParam1))
                        {
                            // On les ajouts à la liste single.
                            singleList.Add(part1);
                        }
                    }
                    else if (physicalParam2 != null && !ContainsIPhysicalElement(singleList, physicalParam2))
                    {
                        // Only param2 exists on this pin, so it is kept alone, once.
                        part2 = new CElementAndValue(physicalParam2, physicalParam2.ActualValue, physicalParam2.Unit.ActiveUnit);
                        singleList.Add(part2);
                    }
                }

            }
            return new CDualAndSingleParam(dualList, singleList);
        }

        /// <summary>
        /// Savoir si un IPhysicalParameter est contenu dans une liste.
        /// </summary>
        /// <param name="elementList">La liste de binômes Type IPhysicalElement et Valeur Integer.</param>
        /// <param name="physicalElement">Le IPhysicalParameter à tester.</param>
        /// <returns>True si physicalElement appartient à elementList, False ailleurs.</returns>
        private Boolean ContainsIPhysicalElement(List<CElementAndValue> elementList, IPhysicalParameter physicalElement)
        {
            Boolean isContains = false;
            if (physicalElement != null && elementList != null)
            {
                foreach (var item in elementList)
                {
                    // Equals is used, so matching is by reference unless the parameter type
                    // overrides it.
                    if (item != null && item.PhysicalElement.Equals(physicalElement))
                    {
                        isContains = true;
                        break;
                    }
                }
            }
            return isContains;
        }

        /// <summary>
        /// Savoir si un IPhysicalParameter est contenu dans une liste.
        /// </summary>
        /// <param name="elementList">La liste de binômes Type IPhysicalElement et Valeur Integer.</param>
        /// <param name="physicalElement">Le IPhysicalParameter à tester.</param>
        /// <returns>True si physicalElement appartient à elementList, False ailleurs.</returns>
        private Boolean ContainsIPhysicalElement(List<CDualElementAndValue> elementList, IPhysicalParameter physicalElement)
        {
            Boolean isContains = false;
            if (physicalElement != null && elementList != null)
            {
                foreach (var item in elementList)
                {
                    if (item != null)
                    {
                        // A parameter found on either side of a pair counts as contained.
                        if (item.Param1.PhysicalElement.Equals(physicalElement) || item.Param2.PhysicalElement.Equals(physicalElement))
                        {
                            isContains = true;
                            break;
                        }
                    }
                }
            }
            return isContains;
        }

        /// <summary>
        /// Class pour capsuler un IPhysicalElement et sa valeur Integer afin de les stocker dans une liste.
        /// </summary>
        private class CElementAndValue
        {
            /// <summary>
            /// Stores a parameter with a value and unit read when it was captured, for restoring
            /// later.
            /// </summary>
            private IPhysicalParameter m_physicalElement;
            private Int32 m_savedValue;
            private String m_unit;

            /// <summary>
            /// </summary>
            /// <param name="physicalElement">IPhysicalParameter de binôme.</param>
            /// <param name="savedValue">Valeur Integer de binôme.</param>
            /// <param name="unit">Unité de la valeur.</param>
            internal CElementAndValue(IPhysicalParameter physicalElement, Int32 savedValue, String unit)
            {
                m_physicalElement = physicalElement;
                m_savedValue = savedValue;
                m_unit = unit;
            }

            /// <summary>
            /// Get the IPhysicalParameter (read-only).
            /// </summary>
            public IPhysicalParameter PhysicalElement
            {
                get { return m_physicalElement; }
            }

            /// <summary>
            /// Get the saved value (read-only).
            /// </summary>
            public Int32 SavedValue
            {
                get { return m_savedValue; }
            }

            /// <summary>
            /// Get or set the unit (read/write).
            /// </summary>
            public String Unit
            {
                get { return m_unit; }
                set { m_unit = value; }
            }
        }

        /// <summary>
        /// Class pour capsuler deux éléments et leur valeur quand ces deux derniers sont liés à tel point
        /// que des commandes séparées ne peuvent s'effectuer pour chacun d'eux.
        /// </summary>
        private class CDualElementAndValue
        {
            private CElementAndValue m_param1;
            private CElementAndValue m_param2;
            private EConfigInterface m_pin;

            /// <summary>
            /// </summary>
            /// <param name="param1">Premier élément du binôme.</param>
            /// <param name="param2">Second élément du binôme.</param>
            /// <param name="pin">Pin du binôme.</param>
            public CDualElementAndValue(CElementAndValue param1, CElementAndValue param2, EConfigInterface pin)
            {
                m_param1 = param1;
                m_param2 = param2;
                m_pin = pin;
            }

            /// <summary>
            /// Get the CElementAndValue liée à m_param1 (read-only).
            /// </summary>
            public CElementAndValue Param1
            {
                get { return m_param1; }
            }

            /// <summary>
            /// Get the CElementAndValue liée à m_param2 (read-only).
            /// </summary>
            public CElementAndValue Param2
            {
                get { return m_param2; }
            }

            /// <summary>
            /// Get the EConfigInterface liée à m_pin (read-only).
            /// </summary>
            public EConfigInterface Pin
            {
                get { return m_pin; }
            }
        }

        /// <summary>
        /// Result of the grouping: pairs to send together and parameters to send alone.
        /// </summary>
        private class CDualAndSingleParam
        {
            private List<CDualElementAndValue> m_dualList;
            private List<CElementAndValue> m_singleList;

            public CDualAndSingleParam(List<CDualElementAndValue> dualList, List<CElementAndValue> singleList)
            {
                m_dualList = dualList;
                m_singleList = singleList;
            }

            public List<CDualElementAndValue> DualList
            {
                get { return m_dualList; }
            }

            public List<CElementAndValue> SingleList
            {
                get { return m_singleList; }
            }
        }
        #endregion
    }
}
