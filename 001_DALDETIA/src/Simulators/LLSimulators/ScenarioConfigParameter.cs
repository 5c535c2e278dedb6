/*
 * Serializable record of one scenario configuration parameter: its type, name, description and
 * ordered list of typed arguments.
 */
using DALDETIA.Simulators.Enums;
using System;
using System.Collections.Generic;

namespace DALDETIA.Simulators.LLSimulators
{
    [Serializable]
    public class ScenarioConfigParameter
    {
        public ParameterTypes ParameterType { get; set; }
        public String ParameterName { get; set; }
        public String ParameterDescription { get; set; }
        public List<SimulatorParameterArgumentBase> Arguments { get; set; }
    }

}
