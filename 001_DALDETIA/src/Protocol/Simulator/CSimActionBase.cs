/*
 * Base for simulator actions. Derived setters call OnPropertyChanged after a value changes, and
 * Copy uses reflection to mirror another action of the same runtime type.
 */
namespace DALDETIA.Protocol.Simulator
{
    using System;
    using System.Reflection;

    public abstract class CSimActionBase
    {
        public event EventHandler PropertyChanged;

        protected virtual void OnPropertyChanged()
        {
            EventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public virtual void Copy(ISimulatorAction source)
        {
            if (source.GetType() != GetType())
            {
                throw new ArgumentException("source");
            }
            PropertyInfo[] properties = source.GetType().GetProperties();
            foreach (PropertyInfo info in properties)
            {
                if (info.CanRead && info.CanWrite)
                {
                    object value = info.GetValue(source, null);
                    // Assignment goes through the property setter, so a derived setter that raises
                    // PropertyChanged does so here as well.
                    info.SetValue(this, value, null);
                }
            }
        }
    }
}
