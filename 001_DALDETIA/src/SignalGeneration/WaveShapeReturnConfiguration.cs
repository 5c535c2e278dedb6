using System;
using System.Collections.Generic;
using System.Linq;
using MPModel.Tools.MpatFormat;

namespace DALDETIA.SignalGeneration
{
    /// <summary>
    /// Edge sample levels and pause time used to rebuild a signal at SignalSamplingRate.
    /// </summary>
    public class WaveShapeReturnConfiguration
    {
        /// <summary>
        /// The falling edge description string
        /// </summary>
        public List<int> FallingEdge { get; set; }
        /// <summary>
        /// The rising edge description string.
        /// </summary>
        public List<int> RisingEdge { get; set; }
        /// <summary>
        /// The pause time.
        /// </summary>
        public double PauseTime { get; set; }
        /// <summary>
        /// The sampling rate.
        /// </summary>
        public double SignalSamplingRate { get; set; }

        #region Constructor
        /// <summary>
        /// By default the pause is 1e-6 s and the sampling rate is 1.356e+08, which gives 136
        /// samples of pause.
        /// </summary>
        public WaveShapeReturnConfiguration()
        {
            PauseTime = 1e-6;

            FallingEdge = new List<int>();
            RisingEdge = new List<int>();

            SignalSamplingRate = 1.356e+08;
        }
        #endregion

        /// <summary>
        /// Both lists are copied, so changing the clone leaves the original unchanged.
        /// </summary>
        public WaveShapeReturnConfiguration ToClone()
        {
            return new WaveShapeReturnConfiguration
            {
                FallingEdge = new List<int>(FallingEdge),
                RisingEdge = new List<int>(RisingEdge),
                PauseTime = this.PauseTime,
                SignalSamplingRate = this.SignalSamplingRate
            };
        }

        /// <summary>
        /// Converts the simulator waveshape parameters to a signal that has 1 as high value and 0 as low value.
        /// </summary>
        /// <param name="startX">Defines the starting point on the time axis of the signal.</param>
        /// <param name="highState">The amplitude of the high state of the signal. The low state always equals 0</param>
        public Signal ToSignal(double startX = 0, double highState = 1)
        {
            Signal signal = new Signal()
            {
                Characteristics = { SamplingRate = (decimal)SignalSamplingRate }
            };

            // All levels are scaled by the first falling-edge sample, so that sample maps to
            // highState. FallingEdge must not be empty, because First() would throw. A first value
            // of 0 gives an infinite or NaN factor.
            double samplingTime = 1/SignalSamplingRate;
            double factor = (highState/FallingEdge.First());
            int sampleCounter = 0;
            for (; sampleCounter < FallingEdge.Count; sampleCounter++)
            {
                 signal.Points.Add(new Point(startX + sampleCounter * samplingTime, FallingEdge[sampleCounter] * factor));
            }

            // The pause is counted from startX and includes the falling edge. For example, 1e-6 s
            // at 1.356e+08 gives 136 samples in all. If the falling edge is already longer than
            // that, no samples are added to hold the level.
            int pauseSampleCount = (int) Math.Round(PauseTime/samplingTime);

            // Fills the rest of the pause with the last falling-edge level.
            for (; sampleCounter < pauseSampleCount; sampleCounter++)
            {
                signal.Points.Add(new Point(startX + sampleCounter * samplingTime, FallingEdge.Last() * factor));
            }

            // The rising edge follows straight after the pause, and the time index keeps counting
            // up from where the pause ended.
            for (int i = 0; i < RisingEdge.Count; i++)
            {
                signal.Points.Add(new Point(startX + sampleCounter * samplingTime, RisingEdge[i] * factor));
                sampleCounter++;
            }

            return signal;
        }

    }
}
