/*
 * Holds the settings for one generated wave shape: edge timing and overshoot/undershoot values for
 * the falling and rising edges, plus generation type, pause, amplitude limits, modulation index
 * and sampling rate. The default constructor sets the edge values to 0 and gives the other
 * settings fixed defaults. The copy constructor runs the default constructor first, so a null
 * source still yields a fully defaulted object, and Clone builds on it. GetTrace renders the
 * settings as text in three blank-line-separated groups.
 */
using System.Text;

namespace DALDETIA.SignalGeneration
{
    public class WaveShapeParameters
    {
        /// <summary>
        /// Falling-edge settings; they default to 0, and GetTrace leaves out any that are exactly
        /// 0.
        /// </summary>
        public double FallingTime { get; set; }
        public double OverShootAfterFallingEdge { get; set; }
        public double UnderShootAfterFallingEdge { get; set; }
        public double OverShootAfterFallingEdgeDuration { get; set; }
        public double UnderShootAfterFallingEdgeDuration { get; set; }
        /// <summary>
        /// Rising-edge settings, with T4Time traced in this group; they also default to 0 and are
        /// omitted from the trace when 0.
        /// </summary>
        public double RisingTime { get; set; }
        public double T4Time { get; set; }
        public double OverShootAfterRisingEdge { get; set; }
        public double UnderShootAfterRisingEdge { get; set; }
        public double OverShootAfterRisingEdgeDuration { get; set; }
        public double UnderShootAfterRisingEdgeDuration { get; set; }
        /// <summary>
        /// The wave shape generation type.
        /// </summary>
        public EWaveShapeGenerationType WaveShapeGenerationType { get; set; }
        /// <summary>
        /// The pause time.
        /// </summary>
        public double PauseTime { get; set; }
        /// <summary>
        /// The high value of the signal.
        /// </summary>
        public double HighValue { get; set; }
        /// <summary>
        /// The modulation index of the signal.
        /// </summary>
        public double ModulationIndex { get; set; }
        /// <summary>
        /// The maximum value of the generated signal.
        /// </summary>
        public double MaxValue { get; set; }
        /// <summary>
        /// The minimum value of the generated signal.
        /// </summary>
        public double MinValue { get; set; }
        /// <summary>
        /// The sampling rate of the signal.
        /// </summary>
        public double SignalSamplingRate { get; set; }

        #region Constructor

        /// <summary>
        /// Edge values start at 0, so a fresh object traces only PauseTime and the five
        /// always-printed lines.
        /// </summary>
        public WaveShapeParameters()
        {
            FallingTime = 0;
            OverShootAfterFallingEdge = 0;
            UnderShootAfterFallingEdge = 0;
            OverShootAfterFallingEdgeDuration = 0;
            UnderShootAfterFallingEdgeDuration = 0;

            RisingTime = 0;
            T4Time = 0;
            OverShootAfterRisingEdge = 0;
            UnderShootAfterRisingEdge = 0;
            OverShootAfterRisingEdgeDuration = 0;
            UnderShootAfterRisingEdgeDuration = 0;

            // Fixed defaults for the non-edge settings; MaxValue equals HighValue and MinValue is
            // 0.
            WaveShapeGenerationType = EWaveShapeGenerationType.Rectangle;
            PauseTime = 2.9e-6;
            HighValue = 1000;
            ModulationIndex = 100;
            MaxValue = 1000;
            MinValue = 0;
            SignalSamplingRate = 1.356e+7;
        }
        /// <summary>
        /// Chaining to this() runs the default constructor before the body, so an early return on
        /// null still leaves every property set.
        /// </summary>
        public WaveShapeParameters(WaveShapeParameters waveShapeParameters):this()
        {
            // A null source is not an error: the result is identical to new WaveShapeParameters().
            if(null == waveShapeParameters)
                return;

            // Copies all 18 properties; a property added to the class must also be copied here, or
            // clones silently get its default.
            this.FallingTime = waveShapeParameters.FallingTime;
            this.OverShootAfterFallingEdge = waveShapeParameters.OverShootAfterFallingEdge;
            this.UnderShootAfterFallingEdge = waveShapeParameters.UnderShootAfterFallingEdge;
            this.OverShootAfterFallingEdgeDuration = waveShapeParameters.OverShootAfterFallingEdgeDuration;
            this.UnderShootAfterFallingEdgeDuration = waveShapeParameters.UnderShootAfterFallingEdgeDuration;
            this.RisingTime = waveShapeParameters.RisingTime;
            this.OverShootAfterRisingEdge = waveShapeParameters.OverShootAfterRisingEdge;
            this.UnderShootAfterRisingEdge = waveShapeParameters.UnderShootAfterRisingEdge;
            this.OverShootAfterRisingEdgeDuration = waveShapeParameters.OverShootAfterRisingEdgeDuration;
            this.UnderShootAfterRisingEdgeDuration = waveShapeParameters.UnderShootAfterRisingEdgeDuration;
            this.WaveShapeGenerationType = waveShapeParameters.WaveShapeGenerationType;
            this.PauseTime = waveShapeParameters.PauseTime;
            this.HighValue = waveShapeParameters.HighValue;
            this.ModulationIndex = waveShapeParameters.ModulationIndex;
            this.MaxValue = waveShapeParameters.MaxValue;
            this.MinValue = waveShapeParameters.MinValue;
            this.SignalSamplingRate = waveShapeParameters.SignalSamplingRate;
            this.T4Time = waveShapeParameters.T4Time;
        }
        #endregion

        /// <summary>
        /// Every property is a double or an enum value, so the clone shares no mutable state with
        /// this instance.
        /// </summary>
        public WaveShapeParameters Clone()
        {
            return new WaveShapeParameters(this);
        }

        /// <summary>
        /// Returns the StringBuilder itself so a caller can append more lines before calling
        /// ToString.
        /// </summary>
        public StringBuilder GetTrace()
        {
            StringBuilder trace = new StringBuilder();
            // The test is exact inequality with 0, so even a tiny value such as 1e-12 is printed
            // while an exact 0 is skipped.
            if (FallingTime != 0)
            {
                trace.AppendLine("FallingTime " + this.FallingTime);
            }
            // PauseTime is listed in the falling-edge group, right after FallingTime.
            if (this.PauseTime != 0)
            {
                trace.AppendLine("PauseTime " + this.PauseTime);
            }
            if (OverShootAfterFallingEdge != 0)
            {
                trace.AppendLine("OverShootAfterFallingEdge " + this.OverShootAfterFallingEdge);
            }
            if (UnderShootAfterFallingEdge != 0)
            {
                trace.AppendLine("UnderShootAfterFallingEdge " + this.UnderShootAfterFallingEdge);
            }
            if (OverShootAfterFallingEdgeDuration != 0)
            {
                trace.AppendLine("OverShootAfterFallingEdgeDuration " + this.OverShootAfterFallingEdgeDuration);
            }
            if (UnderShootAfterFallingEdgeDuration != 0)
            {
                trace.AppendLine("UnderShootAfterFallingEdgeDuration " + this.UnderShootAfterFallingEdgeDuration);
            }
            // The blank separator line is written even when no falling-edge value was printed, so
            // the three-group layout is kept.
            trace.AppendLine("");

            if (RisingTime != 0)
            {
                trace.AppendLine("RisingTime " + this.RisingTime);
            }
            if (this.T4Time != 0)
            {
                trace.AppendLine("T4Time " + this.T4Time);
            }
            if (OverShootAfterRisingEdge != 0)
            {
                trace.AppendLine("OverShootAfterRisingEdge " + this.OverShootAfterRisingEdge);
            }
            if (UnderShootAfterRisingEdge != 0)
            {
                trace.AppendLine("UnderShootAfterRisingEdge " + this.UnderShootAfterRisingEdge);
            }
            if (OverShootAfterRisingEdgeDuration != 0)
            {
                trace.AppendLine("OverShootAfterRisingEdgeDuration " + this.OverShootAfterRisingEdgeDuration);
            }
            if (UnderShootAfterRisingEdgeDuration != 0)
            {
                trace.AppendLine("UnderShootAfterRisingEdgeDuration " + this.UnderShootAfterRisingEdgeDuration);
            }
            trace.AppendLine("");


            // These five lines are printed unconditionally, zeros included; concatenation formats
            // each double with the current culture, so the decimal separator can vary between
            // machines.
            trace.AppendLine("HighValue " + this.HighValue);
            trace.AppendLine("ModulationIndex " + this.ModulationIndex);
            trace.AppendLine("MaxValue " + this.MaxValue);
            trace.AppendLine("MinValue " + this.MinValue);
            trace.AppendLine("SignalSamplingRate " + this.SignalSamplingRate);

            return trace;
        }
    }
}
