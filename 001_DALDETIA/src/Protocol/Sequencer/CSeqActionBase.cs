using DALDETIA.Config;
using DALDETIA.Coupler;
using DALDETIA.CyriRia.Enumeration;

namespace DALDETIA.Protocol.Sequencer
{
    using System.Xml.Serialization;

    /// <summary>
    /// This abstract class implements IRemoteCommand interface and 
    /// basic properties for sequence action.
    /// </summary>
    public abstract class CSeqActionBase : IRemoteCommand
    {
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event System.EventHandler PropertyChanged;

        /// <summary>
        /// This function must be called at the end of the property update.
        /// </summary>
        protected virtual void OnPropertyChanged()
        {
            // Copying the delegate to a local first keeps a listener that unsubscribes on another
            // thread from leaving a null between the check and the call.
            System.EventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// copy an action
        /// </summary>
        /// <param name="source"></param>
        public virtual void Copy(ISequenceAction source)
        {
            // Only an object of exactly the same runtime type is accepted, so every property found
            // on the source also exists on this instance.
            if (source.GetType() != this.GetType())
            {
                throw new System.ArgumentException("source");
            }

            // Copies the public properties that have both a getter and a setter; read-only ones
            // such as limits and ranges are skipped. Reference values like lists are shared with
            // the source rather than duplicated.
            System.Reflection.PropertyInfo[] properties = source.GetType().GetProperties();
            foreach (System.Reflection.PropertyInfo propertyInfo in properties)
            {
                if ((propertyInfo.CanRead) && (propertyInfo.CanWrite))
                {
                    System.Object tempOutput = propertyInfo.GetValue(source, null);
                    propertyInfo.SetValue(this, tempOutput, null);
                }
            }
        }

        /// <summary>
        /// Tests if the command can be launched with current hardware.
        /// </summary>
        /// <param name="coupler">ICoupler</param>
        /// <returns>IsCompatible structure</returns>
        public virtual RemoteCommandCompatibility IsCompatible(ICoupler coupler)
        {
            // By default every action reports a default compatibility result; subclasses override
            // this when they need hardware checks.
            return new RemoteCommandCompatibility();
        }

    }
}
