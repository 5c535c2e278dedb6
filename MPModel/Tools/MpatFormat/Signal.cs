using System.Collections.Generic;

namespace MPModel.Tools.MpatFormat
{
    /// <summary>
    /// A sampled signal: its characteristics and its points in time order.
    /// </summary>
    public class Signal
    {
        /// <summary>Characteristics of the signal.</summary>
        public SignalCharacteristics Characteristics { get; } = new SignalCharacteristics();

        /// <summary>Points of the signal.</summary>
        public List<Point> Points { get; set; } = new List<Point>();
    }
}
