using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DALDETIA.Config.ConfigObject;
using DALDETIA.Protocol;
using DALDETIA.Tools;

namespace DALDETIA.Config
{
    //============================================================================
    /// <summary>
    /// Basic Interface of a Physical parameter
    /// </summary>
    public interface IPhysicalParameter
    {
        #region Properties

        /// <summary>
        /// Holds the value, range, step and unit for this parameter; the obsolete single-value
        /// members below are superseded by the entries of this list.
        /// </summary>
        List<CParameterValue> ParameterValues { get; set; }

        /// <summary>
        /// Value of the parameter
        /// </summary>
        [Obsolete("Replaced by DALDETIA.Config.CParameterValue.ActualValue")]
        int ActualValue { get; set; }

        /// <summary>
        /// The obsolete bounds and step are kept for existing callers; new code reads them from
        /// ParameterValues.
        /// </summary>
        [Obsolete("Replaced by DALDETIA.Config.CParameterValue.MaxiValue")]
        int MaxiValue { get; }
        [Obsolete("Replaced by DALDETIA.Config.CParameterValue.MiniValue")]
        int MiniValue { get; }
        [Obsolete("Replaced by DALDETIA.Config.CParameterValue.StepValue")]
        int StepValue { get; }
        [Obsolete("Replaced by DALDETIA.Config.CParameterValue.DefaultValue")]
        int DefaultValue { get; }

        /// <summary>
        /// Physical Unit (mV, mA, Hz, ...)
        /// </summary>
        [Obsolete("Replaced by DALDETIA.Config.CParameterValue.Unit")]
        IPhysicalUnit Unit { get; }

        [Obsolete]
        string LimitationUnit { get; }

        /// <summary>
        /// Interfaces this parameter is tied to; read-only so callers cannot change the link set
        /// directly.
        /// </summary>
        ReadOnlyCollection<EConfigInterface> LinkedInterfaces { get; }

        [Obsolete("Replaced by LinkedInterface")]
        ReadOnlyCollection<EConfigInterface> LinkedPins { get; }

        /// <summary>
        /// Maps a display name to its integer value for parameters that only take discrete values.
        /// </summary>
        [Obsolete("Replaced by DALDETIA.Config.CParameterValue")]
        CExtendedDictionary<string, int> AvailableDiscreteValues { get; }

        /// <summary>
        /// Type of the physical parameter
        /// <para></para>
        /// <c>MMC_CLK</c>, <c>USB_CLK</c>, ...
        /// </summary>
        EPhysicalParameter PhysicalType { get; }

        /// <summary>
        /// Category for the physical parameter
        /// <para></para>
        /// <c>SWP_FIELD</c>, <c>SIGNAL</c>, ...
        /// </summary>
        EPhysicalCategory PhysicalCategory { get; }

        /// <summary>
        /// Protocols that use this physical parameters
        /// </summary>
        List<EProtocols> GetProtocols { get; }

        /// <summary>
        /// Visible and Enabled are settable, while Obsolete is read-only and fixed by the
        /// implementation.
        /// </summary>
        bool Visible { get; set; }
        bool Enabled { get; set; }
        bool Obsolete { get; }

        string Help { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Attach before relying on dependency-driven changes; DetachDependencyManager undoes the
        /// link.
        /// </summary>
        void AttachDependencyManager(CDependencyManager dependencyManager);
        void DetachDependencyManager();

        #endregion

        #region Events

        /// <summary>
        /// Raised when the Enabled state changes, so dependent views can refresh.
        /// </summary>
        event EventHandler OnEnabledValueChanged;

        #endregion
    }
}
