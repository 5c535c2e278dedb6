/*
 * Trims the falling and rising edges of a generated wave shape to the number of samples a bit
 * occupies at the chosen transmit rate. Type A, Type B and Type F cards each have their own length
 * rules. Sample counts are carrier cycles per bit times the rounded ratio of sampling rate to
 * 13.56 MHz. Each trimmed edge ends on the other edge's first value so the edges still join, and
 * the card type is stored on the result.
 */
using System;
using MPModel.Tools.MpatFormat;
using DALDETIA.CyriRia.Enumeration.ContactLess;

namespace DALDETIA.SignalGeneration
{
	public static class SignalNormalization
	{
		/// <summary>
		/// Card types outside these groups pass through with edges unchanged, and only WaveformType
		/// is set. The instance passed in is modified and returned.
		/// </summary>
		public static WaveShapeReturn NormalizedWaveShape(WaveShapeParameters waveShapeParam, WaveShapeReturn waveShapeReturn, EClCardType cardType, EClDataRateTx dataRate)
		{
			if (cardType == EClCardType.TypeA || cardType == EClCardType.TypeAMifareCrypto1)
			{
				waveShapeReturn = NormalizedWaveShapeTypeA(waveShapeParam, waveShapeReturn, dataRate);
			}
			else if (cardType == EClCardType.TypeB)
			{
				waveShapeReturn = NormalizedWaveShapeTypeB(waveShapeParam, waveShapeReturn, dataRate);
			}
			else if (cardType == EClCardType.TypeFelica212 || cardType == EClCardType.TypeFelica424 || cardType == EClCardType.TypeF)
			{
				waveShapeReturn = NormalizedWaveShapeTypeF(waveShapeParam, waveShapeReturn, dataRate);
			}
			waveShapeReturn.WaveformType = cardType;

			return waveShapeReturn;
		}

		private static WaveShapeReturn NormalizedWaveShapeTypeA(WaveShapeParameters waveShapeParam, WaveShapeReturn waveShapeReturn, EClDataRateTx dataRate)
		{
			// Both edges must be non-empty. The falling edge is made to end where the rising edge
			// starts, and the rising edge to end at the pulse's first level.
			double endFallingEdgeValue = waveShapeReturn.RisingEdge[0].Y;
			double endRisingEdgeValue = waveShapeReturn.FallingEdge[0].Y;

			int bitPerSymbol;
			// Carrier cycles per bit: 128 at 106 kbit/s, halving with each doubling of the rate.
			switch (dataRate)
			{
				case EClDataRateTx.RF_106_KBIT_S:
					bitPerSymbol = 128;
					break;
				case EClDataRateTx.RF_212_KBIT_S:
					bitPerSymbol = 64;
					break;
				case EClDataRateTx.RF_424_KBIT_S:
					bitPerSymbol = 32;
					break;
				case EClDataRateTx.RF_848_KBIT_S:
					bitPerSymbol = 16;
					break;
				case EClDataRateTx.RF_1695_KBIT_S:
					bitPerSymbol = 8;
					break;
				case EClDataRateTx.RF_3390_KBIT_S:
					bitPerSymbol = 4;
					break;
				case EClDataRateTx.RF_6780_KBIT_S:
					bitPerSymbol = 2;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}

			// 13.56 MHz
			int decrease = (int)Math.Round(waveShapeParam.SignalSamplingRate / 13560000.0);

			int falligEdgeNumberOfPoints;
			int risingEdgeNumberOfPoints;

			// Compares the enum's underlying integer with 1695, so only rates whose value is below
			// that take the low-speed branch.
			if ((int)dataRate < 1695)
			{
				// Low Speed
				// Check if the fall duration is bigger than the half bit period
				double halfBitPeriod = (bitPerSymbol / 2.0) / 13560000.0;

				// PauseTime is kept between 150 ns and half a bit before it sets the falling
				// length.
				if (waveShapeReturn.PauseTime < 1.5e-7)
					waveShapeReturn.PauseTime = 1.5e-7;

				if (waveShapeReturn.PauseTime > halfBitPeriod)
					waveShapeReturn.PauseTime = halfBitPeriod;

				// The falling length is the pause in whole carrier cycles times samples per cycle
				// minus one, at least 2, and the rising edge gets the rest of the bit. A 2.5 µs
				// pause at 100 samples per cycle is 33 cycles, giving 3299 falling and 12800 -
				// 3299 = 9501 rising points.
				falligEdgeNumberOfPoints = Math.Max(((int)(waveShapeReturn.PauseTime * 13560000.0) * decrease - 1), 2);
				risingEdgeNumberOfPoints = Math.Max((bitPerSymbol * decrease) - falligEdgeNumberOfPoints, 2);
			}
			else
			{
				// High Speed
				bitPerSymbol = bitPerSymbol * decrease - 1;
				// High speed gives both edges a full bit less one sample; 8 cycles at 100 samples
				// per cycle is 799 points.
				falligEdgeNumberOfPoints = Math.Max(bitPerSymbol, 2);
				risingEdgeNumberOfPoints = falligEdgeNumberOfPoints;
			}

			// Only edges longer than the target are cut. The last kept point keeps its time but
			// takes the end value, and shorter edges are left as they are.
			if (waveShapeReturn.FallingEdge.Count > falligEdgeNumberOfPoints)
			{
				waveShapeReturn.FallingEdge[falligEdgeNumberOfPoints - 1] = new Point(waveShapeReturn.FallingEdge[falligEdgeNumberOfPoints - 1].X, endFallingEdgeValue);
				waveShapeReturn.FallingEdge.RemoveRange(falligEdgeNumberOfPoints, waveShapeReturn.FallingEdge.Count - falligEdgeNumberOfPoints);
			}

			if (waveShapeReturn.RisingEdge.Count > risingEdgeNumberOfPoints)
			{
				waveShapeReturn.RisingEdge[risingEdgeNumberOfPoints - 1] = new Point(waveShapeReturn.RisingEdge[risingEdgeNumberOfPoints - 1].X, endRisingEdgeValue);
				waveShapeReturn.RisingEdge.RemoveRange(risingEdgeNumberOfPoints, waveShapeReturn.RisingEdge.Count - risingEdgeNumberOfPoints);
			}

			return waveShapeReturn;
		}
		/// <summary>
		/// Uses the same end values and trimming as Type A, with no pause-time clamp, so both edges
		/// always get the full-bit length.
		/// </summary>
		private static WaveShapeReturn NormalizedWaveShapeTypeB(WaveShapeParameters waveShapeParam, WaveShapeReturn waveShapeReturn, EClDataRateTx dataRate)
		{
			double endFallingEdgeValue = waveShapeReturn.RisingEdge[0].Y;
			double endRisingEdgeValue = waveShapeReturn.FallingEdge[0].Y;

			int bitPerSymbol;
			switch (dataRate)
			{
				case EClDataRateTx.RF_106_KBIT_S:
					bitPerSymbol = 128;
					break;
				case EClDataRateTx.RF_212_KBIT_S:
					bitPerSymbol = 64;
					break;
				case EClDataRateTx.RF_424_KBIT_S:
					bitPerSymbol = 32;
					break;
				case EClDataRateTx.RF_848_KBIT_S:
					bitPerSymbol = 16;
					break;
				case EClDataRateTx.RF_1695_KBIT_S:
					bitPerSymbol = 8;
					break;
				case EClDataRateTx.RF_3390_KBIT_S:
					bitPerSymbol = 4;
					break;
				case EClDataRateTx.RF_6780_KBIT_S:
					bitPerSymbol = 2;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}

			// 13.56 MHz
			int decrease = (int)Math.Round(waveShapeParam.SignalSamplingRate / 13560000.0);

			// 128 cycles at 100 samples per cycle gives 12799 points per edge.
			bitPerSymbol = bitPerSymbol * decrease - 1;
			int falligEdgeNumberOfPoints = bitPerSymbol;
			int risingEdgeNumberOfPoints = bitPerSymbol;

			falligEdgeNumberOfPoints = Math.Max(falligEdgeNumberOfPoints, 2);
			risingEdgeNumberOfPoints = Math.Max(risingEdgeNumberOfPoints, 2);

			if (waveShapeReturn.FallingEdge.Count > falligEdgeNumberOfPoints)
			{
				waveShapeReturn.FallingEdge[falligEdgeNumberOfPoints - 1] = new Point(waveShapeReturn.FallingEdge[falligEdgeNumberOfPoints - 1].X, endFallingEdgeValue);
				waveShapeReturn.FallingEdge.RemoveRange(falligEdgeNumberOfPoints, waveShapeReturn.FallingEdge.Count - falligEdgeNumberOfPoints);
			}

			if (waveShapeReturn.RisingEdge.Count > risingEdgeNumberOfPoints)
			{
				waveShapeReturn.RisingEdge[risingEdgeNumberOfPoints - 1] = new Point(waveShapeReturn.RisingEdge[risingEdgeNumberOfPoints - 1].X, endRisingEdgeValue);
				waveShapeReturn.RisingEdge.RemoveRange(risingEdgeNumberOfPoints, waveShapeReturn.RisingEdge.Count - risingEdgeNumberOfPoints);
			}

			return waveShapeReturn;
		}
		private static WaveShapeReturn NormalizedWaveShapeTypeF(WaveShapeParameters waveShapeParam, WaveShapeReturn waveShapeReturn, EClDataRateTx dataRate)
		{
			double endFallingEdgeValue = waveShapeReturn.RisingEdge[0].Y;
			double endRisingEdgeValue = waveShapeReturn.FallingEdge[0].Y;

			// 13.56 MHz
			int decrease = (int)Math.Round(waveShapeParam.SignalSamplingRate / 13560000.0);

			// Uses 32 carrier cycles when the rate's underlying value is 212 and 16 for any other
			// value. At 100 samples per cycle that is 3199 or 1599 points per edge.
			int bitPerSymbol = (int)dataRate == 212 ? 32 : 16;
			bitPerSymbol = bitPerSymbol * decrease - 1;

			int falligEdgeNumberOfPoints = bitPerSymbol;
			int risingEdgeNumberOfPoints = bitPerSymbol;

			falligEdgeNumberOfPoints = Math.Max(falligEdgeNumberOfPoints, 2);
			risingEdgeNumberOfPoints = Math.Max(risingEdgeNumberOfPoints, 2);

			if (waveShapeReturn.FallingEdge.Count > falligEdgeNumberOfPoints)
			{
				waveShapeReturn.FallingEdge[falligEdgeNumberOfPoints - 1] = new Point(waveShapeReturn.FallingEdge[falligEdgeNumberOfPoints - 1].X, endFallingEdgeValue);
				waveShapeReturn.FallingEdge.RemoveRange(falligEdgeNumberOfPoints, waveShapeReturn.FallingEdge.Count - falligEdgeNumberOfPoints);
			}

			if (waveShapeReturn.RisingEdge.Count > risingEdgeNumberOfPoints)
			{
				waveShapeReturn.RisingEdge[risingEdgeNumberOfPoints - 1] = new Point(waveShapeReturn.RisingEdge[risingEdgeNumberOfPoints - 1].X, endRisingEdgeValue);
				waveShapeReturn.RisingEdge.RemoveRange(risingEdgeNumberOfPoints, waveShapeReturn.RisingEdge.Count - risingEdgeNumberOfPoints);
			}

			return waveShapeReturn;
		}
	}
}
