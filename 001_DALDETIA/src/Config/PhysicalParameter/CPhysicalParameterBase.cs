/*
 * Shared base for the coupler-backed physical parameters. It holds the coupler, the configuration
 * channel taken from it, the linked interfaces and a list of CParameterValue entries. Subclasses
 * supply the type, category, protocols and unit, and decide how ActualValue reaches the hardware.
 * Once a CDependencyManager is attached, value and unit changes in each entry are forwarded to it,
 * tagged with this parameter's PhysicalType. The obsolete constructors also fill flat maxi, mini,
 * step and default fields and an optional discrete-value dictionary, and wrap the same numbers in
 * one CParameterValue.
 */
using System;
using DALDETIA.Config;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DALDETIA.Coupler;
using DALDETIA.CyriRia;
using DALDETIA.Protocol;
using DALDETIA.Tools;
using DALDETIA.Config.ConfigObject;
using DALDETIA.CyriRia.Enumeration;

namespace DALDETIA.Config.PhysicalParameter
{
    internal abstract class CPhysicalParameterBase : IPhysicalParameter
    {
        protected ICoupler m_coupler;
        /// <summary>
        /// The obsolete constructors create exactly one entry here. The main constructor keeps the
        /// caller's list by reference, so the caller's later changes to it show here too.
        /// </summary>
        protected List<CParameterValue> m_parameterValues;
        /// <summary>
        /// Stays null until AttachDependencyManager runs. The forwarding handlers dereference it,
        /// so they are subscribed only while it is set.
        /// </summary>
        protected CDependencyManager m_dependencyManager;
        protected bool m_obsolete;
        /// <summary>
        /// Copied from the constructor argument, so later changes to the caller's array do not show
        /// here.
        /// </summary>
        protected List<EConfigInterface> m_linkedInterfaces;
        /// <summary>
        /// Obtained from the coupler at construction; subclasses read and write hardware settings
        /// only through this channel.
        /// </summary>
        private CComConfig m_comConfig;

        [Obsolete("Replaced by DALDETIA.Config.CParameterValue.m_maxiValue")]
        protected int m_maxiValue;
        [Obsolete("Replaced by DALDETIA.Config.CParameterValue.m_miniValue")]
        protected int m_miniValue;
        [Obsolete("Replaced by DALDETIA.Config.CParameterValue.m_stepValue")]
        protected int m_stepValue;
        [Obsolete("Replaced by DALDETIA.Config.CParameterValue.m_DefaultValue")]
        protected int m_DefaultValue;
        [Obsolete("Replaced by ParameterValues")]
        private CExtendedDictionary<string, int> m_validValues;

        /// <summary>
        /// Contains a dictionary of any kind of non-numerical values
        /// exampel an enum
        ///     SCR_CarrierFr
        ///         key = "limit13"
        ///         value = 13560000  Int-Value from MPM
        ///         object= <EFrequency>.Lim13_56Mz
        /// </summary>
        [Obsolete("Replaced by ParameterValues")]
        private CExtendedDictionary<string, object> m_objectValues;

        public abstract EPhysicalParameter PhysicalType { get; }
        public abstract EPhysicalCategory PhysicalCategory { get; }
        public abstract List<EProtocols> GetProtocols { get; }

        [Obsolete("Replaced by DALDETIA.Config.CParameterValue.Unit")]
        public abstract IPhysicalUnit Unit { get; }
        /// <summary>
        /// Each subclass decides whether reads come from the device or from a cached copy, and
        /// whether writes are validated.
        /// </summary>
        public abstract int ActualValue { get; set; }
        // event notification when the enabled state changes. 
        public event EventHandler OnEnabledValueChanged;
        protected bool m_visible = true;
        public CPhysicalParameterBase() { }

        /// <summary>
        /// Main constructor: linkedInterfaces is copied, parameterValues is kept by reference, and
        /// Help starts empty, whereas the obsolete constructors leave Help null.
        /// </summary>
        public CPhysicalParameterBase(ICoupler coupler, List<CParameterValue> parameterValues, EConfigInterface[] linkedInterfaces)
        {
            m_coupler = coupler;
            m_parameterValues = parameterValues;
            m_linkedInterfaces = new List<EConfigInterface>(linkedInterfaces);
            m_comConfig = GetComContact(coupler);
            Help = string.Empty;
        }
        protected ICoupler Coupler
        {
            get { return m_coupler; }
        }
        public List<CParameterValue> ParameterValues
        {
            get { return m_parameterValues; }
            set { m_parameterValues = value; }
        }

        [Obsolete]
        public virtual string LimitationUnit
        {
            get { return string.Empty; }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; }
        }
        protected bool m_enabled = true;
        public bool Enabled
        {
            get { return m_enabled; }
            // Raises OnEnabledValueChanged on every set, even when the value does not change, with
            // a CBoolEventArgs carrying the new state.
            set
            {
                m_enabled = value;
                if (OnEnabledValueChanged != null)
                    OnEnabledValueChanged(this, new CBoolEventArgs(value));
            }
        }
        public bool Obsolete
        {
            get { return m_obsolete; }
            set { m_obsolete = value; }
        }
        /// <summary>
        /// Returns a new read-only wrapper on each call; it reflects later changes to the
        /// underlying list but cannot modify it.
        /// </summary>
        public ReadOnlyCollection<EConfigInterface> LinkedInterfaces { get { return m_linkedInterfaces.AsReadOnly(); } }
        protected CComConfig ComConfig
        {
            get { return m_comConfig; }
            set { m_comConfig = value; }
        }
        public string Help { get; set; }

        /// <summary>
        /// The coupler must implement ICouplerInternal. Otherwise the 'as' cast yields null and
        /// reading ComConfig throws NullReferenceException, so construction fails.
        /// </summary>
        private CComConfig GetComContact(ICoupler coupler)
        {
            ICouplerInternal couplerInt = coupler as ICouplerInternal;
            return couplerInt.ComConfig;
        }

        /// <summary>
        /// Attaches only once: while a manager is set, further calls do nothing, which also
        /// prevents the handlers from being subscribed twice. The parameter first registers itself
        /// with the manager and then subscribes to value and unit changes of each entry.
        /// </summary>
        public void AttachDependencyManager(CDependencyManager dependencyManager)
        {
            if (m_dependencyManager == null)
            {
                m_dependencyManager = dependencyManager;
                m_dependencyManager.AddParameter(this);

                // Only the entries present now are subscribed; a list assigned later through
                // ParameterValues is not wired to the manager.
                if (m_parameterValues != null)
                {
                    foreach (var p in m_parameterValues)
                    {
                        p.OnActualValueChanged += l_param_OnActualValueChanged;
                        p.OnActualUnitChanged += l_param_OnActualUnitChanged;
                    }
                }
            }
        }
        /// <summary>
        /// Clears the manager and unsubscribes the entry handlers. Removing an absent handler does
        /// nothing, so repeated calls are harmless, and the null field lets a later
        /// AttachDependencyManager attach again.
        /// </summary>
        public void DetachDependencyManager()
        {
            m_dependencyManager = null;
            if (m_parameterValues != null)
            {
                foreach (var p in m_parameterValues)
                {
                    p.OnActualValueChanged -= l_param_OnActualValueChanged;
                    p.OnActualUnitChanged -= l_param_OnActualUnitChanged;
                }
            }
        }

        /// <summary>
        /// Adds this parameter's PhysicalType so the manager can tell which parameter the labelled
        /// value belongs to, e.g. a label with previous 3000 and new 5000.
        /// </summary>
        void l_param_OnActualValueChanged(string label, int previousValue, int value)
        {
            m_dependencyManager.Notify(this.PhysicalType, label, previousValue, value);
        }
        /// <summary>
        /// Forwards unit switches the same way, passing the previous and new unit objects with the
        /// label.
        /// </summary>
        void l_param_OnActualUnitChanged(string label, IPhysicalUnit previousValue, IPhysicalUnit value)
        {
            m_dependencyManager.Notify(this.PhysicalType, label, previousValue, value);
        }

        private void CPhysicalParameterBase_OnActualValueChanged(int value)
        {
            m_dependencyManager.Notify(this.PhysicalType, value);
        }


        /// <summary>
        /// Builds one CParameterValue from maxi, mini, step and actualValue. actualValue becomes
        /// that entry's default, and its ActualValue starts at 0. The same numbers are mirrored in
        /// the flat fields.
        /// </summary>
        [Obsolete]
        protected CPhysicalParameterBase(ICoupler coupler, int maxi, int mini, int step, int actualValue, IEnumerable<EConfigInterface> linkedPins)
        {
            m_parameterValues = new List<CParameterValue>() { new CParameterValue(maxi, mini, step, actualValue) };

            m_coupler = coupler;
            m_maxiValue = maxi;
            m_miniValue = mini;
            m_stepValue = step;
            m_DefaultValue = actualValue;
            m_linkedInterfaces = new List<EConfigInterface>(linkedPins);
            m_validValues = null;
            m_comConfig = GetComContact(coupler);
        }

        /// <summary>
        /// Passes int.MaxValue as maxi and int.MinValue as mini, so the range imposes no limit,
        /// then stores the dictionary of allowed values.
        /// </summary>
        [Obsolete]
        protected CPhysicalParameterBase(ICoupler coupler, CExtendedDictionary<string, int> discreteValues, int actualValue, IEnumerable<EConfigInterface> linkedPins)
            : this(coupler, int.MaxValue, int.MinValue, 1, actualValue, linkedPins)
        {
            m_validValues = discreteValues;
        }

        [Obsolete("Replaced by LinkedInterface")]
        public ReadOnlyCollection<EConfigInterface> LinkedPins { get { return m_linkedInterfaces.AsReadOnly(); } }

        [Obsolete("Replaced by DALDETIA.Config.CParameterValue.MaxiValue")]
        public int MaxiValue { get { return m_maxiValue; } }

        [Obsolete("Replaced by DALDETIA.Config.CParameterValue.MiniValue")]
        public int MiniValue { get { return m_miniValue; } }

        [Obsolete("Replaced by DALDETIA.Config.CParameterValue.StepValue")]
        public int StepValue { get { return m_stepValue; } }

        [Obsolete("Replaced by DALDETIA.Config.CParameterValue.DefaultValue")]
        public int DefaultValue { get { return m_DefaultValue; } set { m_DefaultValue = value; } }

        [Obsolete("Replaced by DALDETIA.Config.CParameterValue")]
        public CExtendedDictionary<string, int> AvailableDiscreteValues { get { return m_validValues; } set { m_validValues = value; } }
    }
}
