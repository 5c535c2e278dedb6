using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DALDETIA.Config
{
    /// <summary>
    /// This class implements the IConfigInterface interface and ensure it's basic features.
    /// </summary>
    internal class CConfigurationInterfaceBase : IConfigInterface
    {
        #region Private Delarations
        /// <summary>
        /// The dictionary is held by reference, so changes the caller makes after construction show
        /// in lookups.
        /// </summary>
        private Dictionary<EPhysicalParameter, IPhysicalParameter> m_ElementByEnum = null;
        private ReadOnlyCollection<EPhysicalParameter> m_PhysicalParamCollection = null;
        private EConfigInterface m_name;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CConfigurationInterfaceBase" /> class.
        /// </summary>
        /// <param name="elementByEnum">The element by enum.</param>
        /// <param name="name">The name.</param>
        internal CConfigurationInterfaceBase(Dictionary<EPhysicalParameter, IPhysicalParameter> elementByEnum, EConfigInterface name)
        {
            this.m_ElementByEnum = elementByEnum;
            this.m_name = name;
        }

        /// <summary>
        /// Retrieve the list of physical parameter implemented by the interface.
        /// </summary>
        public ReadOnlyCollection<EPhysicalParameter> PhysicalParameterCollection
        {
            get
            {
                // Built on first read and then cached, so keys added to the dictionary later do
                // not show up here.
                if (this.m_PhysicalParamCollection == null)
                {
                    List<EPhysicalParameter> list = new List<EPhysicalParameter>(this.m_ElementByEnum.Keys);
                    this.m_PhysicalParamCollection = list.AsReadOnly();
                }
                return this.m_PhysicalParamCollection;
            }
        }

        /// <summary>
        /// Retrieve physical parameter associated to a enum provided
        /// </summary>
        /// <param name="physicalParameter">Ask physical parameter</param>
        /// <returns>if Key exist in the dictionary then the associated value is return otherwise a null value is return</returns>
        public IPhysicalParameter GetPhysicalParameter(EPhysicalParameter physicalParameter)
        {
            // An absent parameter gives null, not an exception; a null dictionary throws here.
            if (this.m_ElementByEnum.ContainsKey(physicalParameter))
            {
                return this.m_ElementByEnum[physicalParameter];
            }
            return null;
        }

        /// <summary>
        /// Retrieve type of interface (Readable, Writable, UpgradeableFirmware, ...)
        /// </summary>
        public EConfigInterface EnumType
        {
            get
            {
                return this.m_name;
            }
        }
    }
}
