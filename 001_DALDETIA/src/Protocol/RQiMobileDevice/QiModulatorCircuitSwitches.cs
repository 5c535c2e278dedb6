/*
 * Keeps a sorted list of modulation circuit switches with no duplicates, and derives a text label
 * and an equivalent capacitance and resistance from it. AddCircuit re-sorts after each insertion,
 * so Label lists circuits in enum order whatever order they were added in. Capacitance adds the
 * per-switch values from the capacitance table. Resistance combines the per-switch values from the
 * resistance table in parallel. Both skip switches whose table lookup returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DALDETIA.Protocol.RQiMobileDevice
{
    /// <summary>
    /// Class comprising a list of EQiModulationCircuits
    /// </summary>
    public class QiModulatorCircuitSwitches
    {
        private readonly List<EQiModulationCircuits> _circuitList;

        public QiModulatorCircuitSwitches()
        {
            _circuitList = new List<EQiModulationCircuits>();
        }

        /// <summary>
        /// Add a circuit to the list.
        /// </summary>
        /// <param name="circuit">Modulation circuit to add</param>
        public void AddCircuit(EQiModulationCircuits circuit)
        {
            // A circuit already in the list is ignored, so repeated adds cannot double-count it in
            // Capacitance or Resistance.
            if (!_circuitList.Contains(circuit))
            {
                _circuitList.Add(circuit);
                // Sorting after every add keeps the list in enum order, which keeps Label the same
                // for any insertion order.
                _circuitList.Sort();
            }
        }

        /// <summary>
        /// Remove a circuit from the list.
        /// </summary>
        /// <param name="circuit">Modulation circuit to remove</param>
        public void RemoveCircuit(EQiModulationCircuits circuit)
        {
            // Removing a circuit that is not in the list does nothing.
            if (_circuitList.Contains(circuit))
            {
                _circuitList.Remove(circuit);
            }
        }

        /// <summary>
        /// Get the String representing the modulator configuration.
        /// Example: SW1 | SW2 | RCM
        /// </summary>
        public string Label
        {
            get
            {
                string label = string.Empty;
                // An empty list yields an empty string; the " | " separator is written only before
                // the second and later entries.
                foreach (EQiModulationCircuits circuit in _circuitList)
                {
                    if (!string.IsNullOrEmpty(label)) label += " | ";
                    label += circuit;
                }
                return label;
            }
        }

        /// <summary>
        /// Get the equivalent capacitance from the list of modulation circuits
        /// </summary>
        public double Capacitance
        {
            get
            {
                // Capacitances add as if the circuits were in parallel, e.g. SW1 and SW2 give 94.0
                // + 47.0 = 141.0. Switches with no capacitance entry, such as RCM, add nothing,
                // and an empty list gives 0.
                return _circuitList.Select(GetCapacitanceFromModulatorSwitch).Where(capa => capa.HasValue).Sum(capa => capa.Value);
            }
        }

        /// <summary>
        /// Get the equivalent resistance from the list of modulation circuits
        /// </summary>
        public double Resistance
        {
            get
            {
                // Conductances add for parallel resistors, e.g. SW1 (330) and SW2 (220) give 1/330
                // + 1/220 ≈ 0.00758, which inverts to 132.0.
                double conductivity = _circuitList.Select(GetResistanceFromModulatorSwitch).Where(res => res.HasValue).Sum(res => 1 / res.Value);
                // When no switch has a resistance, conductivity is 0, and 0 is returned instead of
                // dividing by zero.
                return conductivity > 0 ? 1 / conductivity : 0;
            }
        }

        public override string ToString()
        {
            return Label;
        }

        /// <summary>
        /// Returns null for switches that have no resistive value; Resistance then leaves them out.
        /// </summary>
        public static double? GetResistanceFromModulatorSwitch(EQiModulationCircuits modSwitch)
        {
            switch (modSwitch)
            {
                case EQiModulationCircuits.SW1:
                    return 330.0;
                case EQiModulationCircuits.SW2:
                    return 220.0;
                case EQiModulationCircuits.SW3:
                    return 100.0;
                case EQiModulationCircuits.SW4:
                    return 68.0;
                case EQiModulationCircuits.SW5:
                    return 47.0;
                case EQiModulationCircuits.SW6:
                    return 33.0;
                case EQiModulationCircuits.SW7:
                    return 22.0;
                case EQiModulationCircuits.SW8:
                    return 10.0;
                case EQiModulationCircuits.SW17:
                    return 82.2;
                case EQiModulationCircuits.RCM:
                    return 60.0;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Only SW1 to SW8 have a capacitance here; every other switch returns null and adds
        /// nothing to Capacitance.
        /// </summary>
        public static double? GetCapacitanceFromModulatorSwitch(EQiModulationCircuits modSwitch)
        {
            switch (modSwitch)
            {
                case EQiModulationCircuits.SW1:
                    return 94.0;
                case EQiModulationCircuits.SW2:
                    return 47.0;
                case EQiModulationCircuits.SW3:
                    return 22.0;
                case EQiModulationCircuits.SW4:
                    return 10.0;
                case EQiModulationCircuits.SW5:
                    return 4.7;
                case EQiModulationCircuits.SW6:
                    return 2.2;
                case EQiModulationCircuits.SW7:
                    return 1.0;
                case EQiModulationCircuits.SW8:
                    return 0.47;
                default:
                    return null;
            }
        }
    }
}
