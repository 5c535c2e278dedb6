using System.Collections.Generic;

namespace DALDETIA.Tools
{
    /// <summary>
    /// Dictionary of the discrete values of a parameter: display label to value. Callers only add
    /// entries, so they are enumerated in the order in which they were added.
    /// </summary>
    /// <typeparam name="TKey">Type of the keys (the display labels).</typeparam>
    /// <typeparam name="TValue">Type of the values.</typeparam>
    public class CExtendedDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
