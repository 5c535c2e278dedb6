namespace MPModel.Tools.ExtensionMethods
{
    /// <summary>
    /// Extension methods on any object.
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// Casts the object to T; throws InvalidCastException when it is not a T.
        /// </summary>
        public static T Cast<T>(this object value)
        {
            return (T)value;
        }
    }
}
