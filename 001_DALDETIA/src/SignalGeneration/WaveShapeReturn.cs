using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using MPModel.Tools.MpatFormat;
using DALDETIA.CyriRia.Enumeration.ContactLess;

namespace DALDETIA.SignalGeneration
{
    /// <summary>
    /// Edge shapes and pause time as they come back from the simulator, held as lists of points.
    /// </summary>
    public class WaveShapeReturn
    {
        public EClCardType WaveformType { set; get; }

        /// <summary>
        /// The pause time.
        /// </summary>
        public double PauseTime { set; get; }

        /// <summary>
        /// PauseTime is in seconds, converted to whole nanoseconds and clamped to the range 100 to
        /// 4500. For example, 2.9e-6 s gives 2900, 1e-8 s gives 100, and 1e-5 s gives 4500.
        /// </summary>
        public int PauseTimeParameter
        {
            get { return Math.Min(4500, Math.Max(100, (int)(PauseTime * 1000000000))); }
        }

        /// <summary>
        /// The number of falling edge lines.
        /// </summary>
        public int FallingEdgeCount
        {
            // Throws if FallingEdge has been set to null.
            get { return FallingEdge.Count; }
        }
        /// <summary>
        /// The falling edge description.
        /// </summary>
        public List<Point> FallingEdge { set; get; }

        /// <summary>
        /// The number of rising edge lines.
        /// </summary>
        public int RisingEdgeCount
        {
            get { return RisingEdge.Count; }
        }
        /// <summary>
        /// The rising edge description.
        /// </summary>
        public List<Point> RisingEdge{ set; get; }

        /// <summary>
        /// The falling edge description string.
        /// </summary>
        public string FallingEdgeParameters
        {
            get{ return FlatPoints(FallingEdge).Trim();}
        }

        /// <summary>
        /// The rising edge description string.
        /// </summary>
        public string RisingEdgeParameters
        {
            get{ return FlatPoints(RisingEdge).Trim();}
        }

        #region Constructor
        public WaveShapeReturn()
        {
            PauseTime = 0;

            FallingEdge = new List<Point>();
            RisingEdge = new List<Point>();
        }

        /// <summary>
        /// Writes the Y value of each point, truncated to an int, in invariant culture with a space
        /// after each one. The X values are dropped. The callers trim the trailing space. An empty
        /// sequence gives an empty string.
        /// </summary>
        public string FlatPoints(IEnumerable<Point> points)
        {
            StringBuilder newFallingEdgeParameters = new StringBuilder();
            foreach (var point in points)
            {
                newFallingEdgeParameters.Append(((int)point.Y).ToString(CultureInfo.InvariantCulture));
                newFallingEdgeParameters.Append(" ");
            }

            return newFallingEdgeParameters.ToString();
        }
        #endregion
    }
}
