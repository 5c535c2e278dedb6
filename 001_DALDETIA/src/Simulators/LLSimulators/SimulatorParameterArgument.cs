/*
 * Stores each argument's value and default as object in the base class and exposes them typed
 * through the generic subclass. Arguments compare only by ArgumentOrder, so a List of them can be
 * sorted into position with List.Sort.
 */
using System;

namespace DALDETIA.Simulators.LLSimulators
{
    public abstract class SimulatorParameterArgumentBase : IComparable, IComparable<SimulatorParameterArgumentBase>
    {
        protected object InnerValue;
        protected object InnerDefaultValue;
        public int ArgumentOrder { get; set; }
        public String ArgumentName { get; set; }

        protected SimulatorParameterArgumentBase(int argumentOrder, String argumentName, object value, object defaultValue = null)
        {
            ArgumentOrder = argumentOrder;
            ArgumentName = argumentName;
            InnerValue = value;
            InnerDefaultValue = defaultValue;
        }

        /// <summary>
        /// The non-generic overload forwards to the typed one and throws ArgumentException for null
        /// or for an object that is not an argument.
        /// </summary>
        public int CompareTo(object obj)
        {
            SimulatorParameterArgumentBase scenarioStepParam = obj as SimulatorParameterArgumentBase;
            if (scenarioStepParam != null)
            {
                return this.CompareTo(scenarioStepParam);
            }
            throw new ArgumentException("Argument is null or is not of a valid type.", "obj");
        }

        public int CompareTo(SimulatorParameterArgumentBase other)
        {
            if (other != null)
            {
                // Ordering uses ArgumentOrder only: orders 2 and 5 give a negative result, and
                // equal orders give 0 whatever the names.
                return this.ArgumentOrder.CompareTo(other.ArgumentOrder);
            }
            throw new ArgumentNullException("other");
        }
    }

    [Serializable]
    public class SimulatorParameterArgument<T> : SimulatorParameterArgumentBase
    {
        /// <summary>
        /// Values are stored boxed and cast back to T on each read; the constructor only accepts T,
        /// so the cast matches.
        /// </summary>
        public T DefaultValue { get { return (T)InnerDefaultValue; } set { InnerDefaultValue = value; } }
        public T Value { get { return (T)InnerValue; } set { InnerValue = value; } }

        public SimulatorParameterArgument(int argumentOrder, String argumentName, T value, T defaultValue = default(T)): 
            base(argumentOrder, argumentName, value, defaultValue)
        {
        }
    }
}
