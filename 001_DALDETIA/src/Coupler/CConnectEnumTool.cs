/*
 * Maps connection interface enum values to interface types and back, delegating to one shared
 * CEnumInterfaceTool. That tool is built from a table whose single entry pairs CouplerCommon with
 * ICouplerCommon.
 */
using DALDETIA.Connect;
using System;
using System.Collections.Generic;

namespace DALDETIA.Coupler
{
    static class CConnectEnumTool
    {

        private static Dictionary<EConnectInterface, Type> CreateTable()
        {
            return new Dictionary<EConnectInterface, Type> 
            {
                {EConnectInterface.CouplerCommon, typeof(ICouplerCommon)}
            };
        }

        public static Type ConvertToType(EConnectInterface connectInterface)
        {
            return m_EnumTool.ConvertToType(connectInterface);
        }

        public static EConnectInterface ConvertFromType(Type functionalityType)
        {
            return m_EnumTool.ConvertFromType(functionalityType);
        }

        public static bool IsFunctionality(Type functionalityType)
        {
            return m_EnumTool.IsFunctionality(functionalityType);
        }

        /// <summary>
        /// Initialized once from CreateTable before the static class is first used; adding a
        /// mapping means adding a table entry.
        /// </summary>
        private static CEnumInterfaceTool<EConnectInterface> m_EnumTool = new CEnumInterfaceTool<EConnectInterface>(CreateTable());
    }
}
