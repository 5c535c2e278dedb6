using System.Collections.Generic;

namespace DALDETIA.Simulators.LLSimulators
{
    /// <summary>
    /// A raw frame of a raw exchange: its values (bits and frame elements) in sending order.
    /// </summary>
    /// <typeparam name="T">PCDRawExchangeValue or PICCRawExchangeValue.</typeparam>
    public class RawFrame<T> : List<T>
    {
    }
}
