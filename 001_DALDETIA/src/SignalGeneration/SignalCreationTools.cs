/*
 * Generates sampled signal shapes: a polynomial evaluator, a cosine point series, and modulation
 * pulses built as a falling-edge and a rising-edge point list. WaveShapeCreator picks a builder
 * from WaveShapeGenerationType. Each builder moves one time cursor in steps of one sampling
 * period, filling FallingEdge from time zero through the pause, then restarting just past the
 * pause to fill RisingEdge. Every value is clamped to the parameters' MinValue and MaxValue.
 * Levels come from HighValue and a low level derived from ModulationIndex, and the returned
 * PauseTime is snapped to the sample grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MPModel.Tools.MpatFormat;

namespace DALDETIA.SignalGeneration
{
	/// <summary>
	/// Signal Creation Tools class
	/// </summary>
	public static class SignalCreationTools
	{
		#region Create A Generic Function

		/// <summary>
		/// Generic function for all class
		/// </summary>
		/// <param name="x"> x value</param>
		/// <param name="coefficientList"> list of coefficient</param>
		/// <returns>y value</returns>
		public static double GenericFunction(double x, List<double> coefficientList)
		{
			// Evaluates the polynomial sum of coefficientList[i] * x^i, so index 0 is the constant
			// term. For x = 2 and coefficients {1, 2, 3} the result is 1 + 4 + 12 = 17, and an
			// empty list gives 0.
			double y = 0;
			for (int i = 0; i < coefficientList.Count; i++)
			{
				y += Math.Pow(x, i) * coefficientList[i];
			}
			return y;
		}

		#endregion Create A Generic Function

		#region Create A WaveShape Function

		/// <summary>
		/// Create a WaveShape using a function.
		/// </summary>
		public static WaveShapeReturn WaveShapeCreator(WaveShapeParameters cWaveShapeParameters)
		{
			// Only Rectangle and HdrTypeA are handled; any other generation type throws.
			switch (cWaveShapeParameters.WaveShapeGenerationType)
			{
				case EWaveShapeGenerationType.Rectangle:
					return RectangleWaveShapeCreator(cWaveShapeParameters);
				case EWaveShapeGenerationType.HdrTypeA:
					return HdrTypeAWaveShapeCreator(cWaveShapeParameters);
				default:
					throw new Exception("WaveShapeGenerationType not supported.");
			}
		}

		/// <summary>
		/// Builds a pulse in order: a falling ramp from the 90% to the 10% level of the swing, an
		/// undershoot hold, an overshoot hold and the low level. After the pause come a two-slope
		/// rising ramp and overshoot and undershoot holds before settling at HighValue. X of each
		/// point is time in seconds.
		/// </summary>
		private static WaveShapeReturn RectangleWaveShapeCreator(WaveShapeParameters cWaveShapeParameters)
		{
			WaveShapeReturn cWaveShapeReturn = new WaveShapeReturn();

			double pointTime = 0;
			double coef0, coef1;
			int pointNumber;
			int i;

			// A sampling rate of 1e9 gives a 1 ns period, and every cursor step below uses this
			// period.
			double samplingPeriod = 1.0 / cWaveShapeParameters.SignalSamplingRate;
			// Low level from modulation index m in percent is High * (1 - m/100) / (1 + m/100).
			// With High = 1 and m = 10 this is 0.9 / 1.1, about 0.818.
			double lowValue = cWaveShapeParameters.HighValue * ((1.0 - cWaveShapeParameters.ModulationIndex / 100.0) / (1.0 + cWaveShapeParameters.ModulationIndex / 100.0));

			// Both adders clamp the value into [MinValue, MaxValue] before appending, so overshoot
			// or undershoot levels beyond those bounds are flattened.
			Action<double, double> AddPointToFallingEdge = (pointIndex, pointValue) =>
				{
					if (pointValue > cWaveShapeParameters.MaxValue)
						pointValue = cWaveShapeParameters.MaxValue;
					else if (pointValue < cWaveShapeParameters.MinValue)
						pointValue = cWaveShapeParameters.MinValue;

					cWaveShapeReturn.FallingEdge.Add(new Point(pointIndex, pointValue));
				};
			Action<double, double> AddPointToRissingEdge = (pointIndex, pointValue) =>
				{
					if (pointValue > cWaveShapeParameters.MaxValue)
						pointValue = cWaveShapeParameters.MaxValue;
					else if (pointValue < cWaveShapeParameters.MinValue)
						pointValue = cWaveShapeParameters.MinValue;

					cWaveShapeReturn.RisingEdge.Add(new Point(pointIndex, pointValue));
				};

			// The falling edge starts at time 0 at HighValue, and the cursor moves to the next
			// sample before the ramp.
			AddPointToFallingEdge(pointTime, cWaveShapeParameters.HighValue);

			pointTime += samplingPeriod;

			// A falling time of one sampling period or less skips the ramp and goes straight to
			// the hold phases.
			if (cWaveShapeParameters.FallingTime > samplingPeriod)
			{
				// First part.
				pointNumber = (int)Math.Round(cWaveShapeParameters.FallingTime / samplingPeriod) + 1;
				// The slope drops 80% of the swing across pointNumber - 1 periods. coef1 puts the
				// line at HighValue minus 10% of the swing at the current cursor time, so the ramp
				// runs from the 90% to the 10% level. FallingTime = 10 ns at 1 ns gives
				// pointNumber 11 and a slope of -0.08 * swing per ns.
				coef0 = ((lowValue - cWaveShapeParameters.HighValue) * 0.8) / (samplingPeriod * (pointNumber - 1));
				coef1 = cWaveShapeParameters.HighValue - ((cWaveShapeParameters.HighValue - lowValue) * 0.1) - coef0 * (pointTime);

				i = 0;

				// The do-while adds at least one ramp point, then stops when the cursor reaches
				// PauseTime or after pointNumber points, whichever comes first.
				do
				{
					AddPointToFallingEdge(pointTime, coef0 * (pointTime) + coef1);
					pointTime += samplingPeriod;
					++i;
				} while ((pointTime) < cWaveShapeParameters.PauseTime && i < pointNumber);
			}

			// Overshoot and undershoot after falling edge
			double lastPointTime = pointTime;
			// Holds a level UnderShootAfterFallingEdge percent of the swing below the low level
			// for its duration, still not past PauseTime. lastPointTime marks where the hold
			// began.
			while (pointTime < cWaveShapeParameters.PauseTime && (pointTime - lastPointTime) < cWaveShapeParameters.UnderShootAfterFallingEdgeDuration)
			{
				AddPointToFallingEdge(pointTime, lowValue - (cWaveShapeParameters.HighValue - lowValue) * (cWaveShapeParameters.UnderShootAfterFallingEdge / 100.0));
				pointTime += samplingPeriod;
			}

			lastPointTime = pointTime;
			// Then holds OverShootAfterFallingEdge percent of the swing above the low level, with
			// the same PauseTime bound.
			while (pointTime < cWaveShapeParameters.PauseTime && (pointTime - lastPointTime) < cWaveShapeParameters.OverShootAfterFallingEdgeDuration)
			{
				AddPointToFallingEdge(pointTime, lowValue + (cWaveShapeParameters.HighValue - lowValue) * (cWaveShapeParameters.OverShootAfterFallingEdge / 100.0));
				pointTime += samplingPeriod;
			}

			// Last point
			if (cWaveShapeReturn.FallingEdge.Last().Y != lowValue)
				AddPointToFallingEdge(pointTime, lowValue);

			// Create signal
			pointTime = (Math.Round(cWaveShapeParameters.PauseTime / samplingPeriod) + 1) * samplingPeriod;

			// The cursor was set one sample past PauseTime rounded to the grid; PauseTime 2.6 ns
			// at 1 ns gives 4 ns. The rising edge starts at the falling edge's final level, so the
			// two lists join without a jump.
			AddPointToRissingEdge(pointTime, cWaveShapeReturn.FallingEdge.Last().Y);

			pointTime += samplingPeriod;

			// Room for interpolation of T4
			if (cWaveShapeParameters.T4Time >= samplingPeriod)
			{
				// The first rising part climbs 60% of the swing over T4Time, with coef1 anchoring
				// the line at the previous sample's time and value. Because i starts at 1,
				// pointNumber - 1 points are added, so T4Time = 5 ns at 1 ns adds 5 points.
				pointNumber = (int)Math.Round(cWaveShapeParameters.T4Time / samplingPeriod) + 1;
				coef0 = ((cWaveShapeParameters.HighValue - lowValue) * 0.6) / (samplingPeriod * (pointNumber - 1));
				coef1 = cWaveShapeReturn.RisingEdge.Last().Y - coef0 * (pointTime - samplingPeriod);

				i = 1;

				do
				{
					AddPointToRissingEdge(pointTime, coef0 * (pointTime) + coef1);
					pointTime += samplingPeriod;
					++i;
				} while (i < pointNumber);
			}

			// Remaining part of rising edge
			if (cWaveShapeParameters.RisingTime - cWaveShapeParameters.T4Time > samplingPeriod)
			{
				// The remaining rise goes from the current last value to the 90% level (HighValue
				// minus 10% of the swing) over RisingTime - T4Time. It is again anchored at the
				// previous sample for continuity.
				pointNumber = (int)Math.Round((cWaveShapeParameters.RisingTime - cWaveShapeParameters.T4Time) / samplingPeriod) + 1;

				double YEnd = cWaveShapeParameters.HighValue - (cWaveShapeParameters.HighValue - lowValue) * (0.1);
				double YBegin = cWaveShapeReturn.RisingEdge.Last().Y;

				coef0 = (YEnd - YBegin) / (samplingPeriod * (pointNumber - 1)); ;
				coef1 = cWaveShapeReturn.RisingEdge.Last().Y - coef0 * (pointTime - samplingPeriod);

				i = 1;

				do
				{
					AddPointToRissingEdge(pointTime, coef0 * (pointTime) + coef1);
					pointTime += samplingPeriod;
					++i;
				} while (i < pointNumber);
			}

			// Overshoot and undershoot after rising edge
			lastPointTime = pointTime;
			// Unlike the falling-edge holds, these holds have no PauseTime bound because the
			// rising edge lies after the pause. A zero duration adds no points.
			while ((pointTime - lastPointTime) < cWaveShapeParameters.OverShootAfterRisingEdgeDuration)
			{
				AddPointToRissingEdge(pointTime, cWaveShapeParameters.HighValue + (cWaveShapeParameters.HighValue - lowValue) * (cWaveShapeParameters.OverShootAfterRisingEdge / 100.0));
				pointTime += samplingPeriod;
			}

			lastPointTime = pointTime;
			// The undershoot hold sits UnderShootAfterRisingEdge percent of the swing below
			// HighValue.
			while ((pointTime - lastPointTime) < cWaveShapeParameters.UnderShootAfterRisingEdgeDuration)
			{
				AddPointToRissingEdge(pointTime, cWaveShapeParameters.HighValue - (cWaveShapeParameters.HighValue - lowValue) * (cWaveShapeParameters.UnderShootAfterRisingEdge / 100.0));
				pointTime += samplingPeriod;
			}

			// Last point
			if (cWaveShapeReturn.RisingEdge.Last().Y != cWaveShapeParameters.HighValue)
				AddPointToRissingEdge(pointTime, cWaveShapeParameters.HighValue);

			// Set PauseTime.
			cWaveShapeReturn.PauseTime = Math.Max(cWaveShapeParameters.PauseTime, cWaveShapeReturn.FallingEdge.Count * samplingPeriod);
			// The reported PauseTime is the larger of the requested pause and the falling edge's
			// length in samples, rounded to a whole number of sampling periods. At 1e9, a 2.6 ns
			// pause with 5 falling points becomes 5 ns.
			cWaveShapeReturn.PauseTime = Math.Round(cWaveShapeReturn.PauseTime * cWaveShapeParameters.SignalSamplingRate) / cWaveShapeParameters.SignalSamplingRate;

			return cWaveShapeReturn;
		}
		/// <summary>
		/// Same layout as the rectangle builder with three differences. The falling ramp covers 50%
		/// of the swing, heading from the 90% toward the 40% level before the final low point. No
		/// undershoot hold follows the falling edge. The T4 ramp needs T4Time strictly greater than
		/// one period.
		/// </summary>
		private static WaveShapeReturn HdrTypeAWaveShapeCreator(WaveShapeParameters cWaveShapeParameters)
		{
			WaveShapeReturn cWaveShapeReturn = new WaveShapeReturn();

			double pointTime = 0;
			double coef0, coef1;
			int pointNumber;
			int i;

			double samplingPeriod = 1.0 / cWaveShapeParameters.SignalSamplingRate;
			double lowValue = cWaveShapeParameters.HighValue * ((1.0 - cWaveShapeParameters.ModulationIndex / 100.0) / (1.0 + cWaveShapeParameters.ModulationIndex / 100.0));

			Action<double, double> AddPointToFallingEdge = (pointIndex, pointValue) =>
				{
					if (pointValue > cWaveShapeParameters.MaxValue)
						pointValue = cWaveShapeParameters.MaxValue;
					else if (pointValue < cWaveShapeParameters.MinValue)
						pointValue = cWaveShapeParameters.MinValue;

					cWaveShapeReturn.FallingEdge.Add(new Point(pointIndex, pointValue));
				};
			Action<double, double> AddPointToRissingEdge = (pointIndex, pointValue) =>
			{
				if (pointValue > cWaveShapeParameters.MaxValue)
					pointValue = cWaveShapeParameters.MaxValue;
				else if (pointValue < cWaveShapeParameters.MinValue)
					pointValue = cWaveShapeParameters.MinValue;

				cWaveShapeReturn.RisingEdge.Add(new Point(pointIndex, pointValue));
			};

			AddPointToFallingEdge(pointTime, cWaveShapeParameters.HighValue);

			pointTime += samplingPeriod;

			if (cWaveShapeParameters.FallingTime > samplingPeriod)
			{
				// First part.
				pointNumber = (int)Math.Round(cWaveShapeParameters.FallingTime / samplingPeriod) + 1;
				// Half the swing spread over pointNumber - 1 periods; FallingTime = 10 ns at 1 ns
				// gives a slope of -0.05 * swing per ns.
				coef0 = ((lowValue - cWaveShapeParameters.HighValue) * 0.5) / (samplingPeriod * (pointNumber - 1));
				coef1 = cWaveShapeParameters.HighValue - ((cWaveShapeParameters.HighValue - lowValue) * 0.1) - coef0 * (pointTime);

				i = 0;

				do
				{
					AddPointToFallingEdge(pointTime, coef0 * (pointTime) + coef1);
					pointTime += samplingPeriod;
					++i;
				} while ((pointTime) < cWaveShapeParameters.PauseTime && i < pointNumber);
			}

			// Overshoot after falling edge
			double lastPointTime = pointTime;
			// Only an overshoot hold follows the ramp here, still bounded by PauseTime.
			while (pointTime < cWaveShapeParameters.PauseTime && (pointTime - lastPointTime) < cWaveShapeParameters.OverShootAfterFallingEdgeDuration)
			{
				AddPointToFallingEdge(pointTime, lowValue + (cWaveShapeParameters.HighValue - lowValue) * (cWaveShapeParameters.OverShootAfterFallingEdge / 100.0));
				pointTime += samplingPeriod;
			}

			// Last point
			if (cWaveShapeReturn.FallingEdge.Last().Y != lowValue)
				AddPointToFallingEdge(pointTime, lowValue);

			// Create signal
			pointTime = (Math.Round(cWaveShapeParameters.PauseTime / samplingPeriod) + 1) * samplingPeriod;

			// The rising edge restarts one sample past the grid-rounded PauseTime, at the falling
			// edge's final level.
			AddPointToRissingEdge(pointTime, cWaveShapeReturn.FallingEdge.Last().Y);

			pointTime += samplingPeriod;

			// Room for interpolation of T4
			if (cWaveShapeParameters.T4Time > samplingPeriod)
			{
				// At T4Time of exactly one period this ramp is skipped, whereas the rectangle
				// builder adds one point in that case.
				pointNumber = (int)Math.Round(cWaveShapeParameters.T4Time / samplingPeriod) + 1;
				coef0 = ((cWaveShapeParameters.HighValue - lowValue) * 0.6) / (samplingPeriod * (pointNumber - 1));
				coef1 = cWaveShapeReturn.RisingEdge.Last().Y - coef0 * (pointTime - samplingPeriod);

				i = 1;

				do
				{
					AddPointToRissingEdge(pointTime, coef0 * (pointTime) + coef1);
					pointTime += samplingPeriod;
					++i;
				} while (i < pointNumber);
			}

			// Remaining part of rising edge
			if (cWaveShapeParameters.RisingTime - cWaveShapeParameters.T4Time > samplingPeriod)
			{
				pointNumber = (int)Math.Round((cWaveShapeParameters.RisingTime - cWaveShapeParameters.T4Time) / samplingPeriod) + 1;

				double YEnd = cWaveShapeParameters.HighValue - (cWaveShapeParameters.HighValue - lowValue) * (0.1);
				double YBegin = cWaveShapeReturn.RisingEdge.Last().Y;

				coef0 = (YEnd - YBegin) / (samplingPeriod * (pointNumber - 1)); ;
				coef1 = cWaveShapeReturn.RisingEdge.Last().Y - coef0 * (pointTime - samplingPeriod);

				i = 1;

				do
				{
					AddPointToRissingEdge(pointTime, coef0 * (pointTime) + coef1);
					pointTime += samplingPeriod;
					++i;
				} while (i < pointNumber);
			}

			// Overshoot and undershoot after rising edge
			lastPointTime = pointTime;
			while ((pointTime - lastPointTime) < cWaveShapeParameters.OverShootAfterRisingEdgeDuration)
			{
				AddPointToRissingEdge(pointTime, cWaveShapeParameters.HighValue + (cWaveShapeParameters.HighValue - lowValue) * (cWaveShapeParameters.OverShootAfterRisingEdge / 100.0));
				pointTime += samplingPeriod;
			}

			lastPointTime = pointTime;
			while ((pointTime - lastPointTime) < cWaveShapeParameters.UnderShootAfterRisingEdgeDuration)
			{
				AddPointToRissingEdge(pointTime, cWaveShapeParameters.HighValue - (cWaveShapeParameters.HighValue - lowValue) * (cWaveShapeParameters.UnderShootAfterRisingEdge / 100.0));
				pointTime += samplingPeriod;
			}

			// Last point
			if (cWaveShapeReturn.RisingEdge.Last().Y != cWaveShapeParameters.HighValue)
				AddPointToRissingEdge(pointTime, cWaveShapeParameters.HighValue);

			// Set PauseTime.
			cWaveShapeReturn.PauseTime = Math.Max(cWaveShapeParameters.PauseTime, cWaveShapeReturn.FallingEdge.Count * samplingPeriod);
			// PauseTime is snapped to the sample grid as in the rectangle builder.
			cWaveShapeReturn.PauseTime = Math.Round(cWaveShapeReturn.PauseTime * cWaveShapeParameters.SignalSamplingRate) / cWaveShapeParameters.SignalSamplingRate;

			return cWaveShapeReturn;
		}

		#endregion Create A WaveShape Function

		#region Create A Sinus Function

		/// <summary>
		/// Create a Sinus Function
		/// </summary>
		/// <param name="sineWaveFrequency">Sinus frequency</param>
		/// <param name="amplitude">Amplitude value</param>
		/// <param name="tauOffset">Time Offset</param>
		/// <param name="samplingRate">Sampling rate</param>
		/// <param name="numberOfPoints">Number of points</param>
		/// <returns>Sinus Function points</returns>
		public static List<Point> SineWaveCreator(double sineWaveFrequency, double amplitude, double tauOffset,
				double samplingRate, int numberOfPoints)
		{
			// Each point is amplitude * cos(2π f t), starting at tauOffset. With f = 1 MHz, rate 4
			// MHz and offset 0 the values are A, about 0, -A, about 0. A count of zero or less
			// returns an empty list.
			List<Point> pointList = new List<Point>();
			double stepTime = 1 / samplingRate;
			double time = tauOffset;

			for (int i = 0; i < numberOfPoints; i++)
			{
				pointList.Add(new Point(time, amplitude * Math.Cos(2 * Math.PI * sineWaveFrequency * time)));
				// Time accumulates by repeated addition, so X values can drift by floating-point
				// rounding over long series.
				time += stepTime; 
			}
			return pointList;
		}

		#endregion Create A Sinus Function
	}
}
