/*
 * Drives resonance frequency measurement through CComTest: setup overloads call the tester with
 * first argument 1, measurement overloads with 0, and results come back as integer lists. Stored
 * amplitude and step fill in for callers that omit them, and the constructor flags decide whether
 * they are exposed and whether the stepped command is used. Catching overloads swallow every
 * exception, while the NoCatch variants let errors reach the caller. Cable compensation is chosen
 * by CompensationMethod.
 */
using System;
using System.Collections.Generic;
using DALDETIA;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.ContactLess;

namespace DALDETIA.Test
{
	public class CResonanceFrequencyTest : IResonanceFrequencyTest
	{
		/// <summary>
		/// Both flags are fixed at construction; when one is false the matching property reads null
		/// and ignores writes.
		/// </summary>
		private readonly bool _supportAmplitude;
		private readonly bool _supportStep;

		/// <summary>
		/// Start at 1 and 50; overloads without an amplitude or step argument read these.
		/// </summary>
		private int _amplitude;
		private int _step;

		public EClCableCompensationMethod CompensationMethod { get; private set; }

		protected CComTest ComTest { get; private set; }

		public EResonanceFrequencyConnector DefaultFrequencyConnector { get; private set; }

		public CResonanceFrequencyTest(CComTest comTest, bool supportAmplitude, bool supportStep, EClCableCompensationMethod compensationMethod = EClCableCompensationMethod.Noone)
		{
			ComTest = comTest;

			_supportAmplitude = supportAmplitude;
			_supportStep = supportStep;

			_amplitude = 1;
			_step = 50;
			CompensationMethod = compensationMethod;
			DefaultFrequencyConnector = EResonanceFrequencyConnector.Fc0;
		}

		#region IResonanceFrequencyTest

		public int? Amplitude
		{
			get
			{
				if (!_supportAmplitude)
				{
					return null;
				}
				return _amplitude;
			}
			set
			{
				if (_supportAmplitude && value != null)
				{
					_amplitude = (int) value;
				}
			}
		}

		public int? Step
		{
			get
			{
				if (!_supportStep)
				{
					return null;
				}
				return _step;
			}
			set
			{
				if (_supportStep && value != null)
				{
					_step = (int) value;
				}
			}
		}

		/// <summary>
		/// Writes _amplitude directly, skipping the support check, so later calls without an
		/// amplitude reuse this value.
		/// </summary>
		public List<int> DoResonanceFrequencyTest(int amplitude, int freqFrom, int freqTo, int flag)
		{
			_amplitude = amplitude;
			return DoResonanceFrequencyTest(freqFrom, freqTo, flag);
		}

		/// <summary>
		/// For dual antenna the relay is switched off in finally, so it returns to off even when
		/// the command throws. With step support the stepped command also sends _step.
		/// </summary>
		public List<int> DoResonanceFrequencyTestNoCatch(int freqFrom, int freqTo, bool dualAntenna)
		{
			try
			{
				if (dualAntenna)
				{
					ComTest.DoRelaySwitch(true);
				}

				if (_supportStep)
				{
					return ComTest.DoResonanceFrequencyTestWithStep(0, _amplitude, _step, freqFrom, freqTo);
				}
				return ComTest.DoResonanceFrequencyTest(0, _amplitude, freqFrom, freqTo);
			}
			finally
			{
				if (dualAntenna)
				{
					ComTest.DoRelaySwitch(false);
				}
			}
		}

		/// <summary>
		/// The list starts empty, so any exception yields an empty result instead of propagating.
		/// </summary>
		public List<int> DoResonanceFrequencyTest(int freqFrom, int freqTo, bool dualAntenna)
		{
			List<int> resonanceFrequency = new List<int>();

			try
			{
				resonanceFrequency = DoResonanceFrequencyTestNoCatch(freqFrom, freqTo, dualAntenna);
			}
			catch
			{
			}
			return resonanceFrequency;
		}

		public List<int> DoResonanceFrequencyTest(int freqFrom, int freqTo)
		{
			return DoResonanceFrequencyTest(freqFrom, freqTo, false);
		}

		/// <summary>
		/// Always uses the unstepped command. With flag 1 and at least two values, only the first
		/// is rescaled: 14000000 becomes 14000000 × 1.27 − 3329000 = 14451000. If the tester
		/// throws, the empty list is returned.
		/// </summary>
		public List<int> DoResonanceFrequencyTest(int freqFrom, int freqTo, int flag)
		{
			List<int> resonanceFrequency = new List<int>();

			try
			{
				resonanceFrequency = ComTest.DoResonanceFrequencyTest(0, _amplitude, freqFrom, freqTo);

				if (flag == 1 && resonanceFrequency.Count > 1)
				{
					double original = resonanceFrequency[0];
					double adjusted = ((original*1.27) - 3329000);
					resonanceFrequency[0] = (int) adjusted;
				}
			}
			catch
			{
			}
			return resonanceFrequency;
		}

		/// <summary>
		/// Setup overloads funnel into the five-argument version, filling amplitude and step from
		/// the stored fields when not given.
		/// </summary>
		public void DoResonanceFrequencySetUp(int freqFrom, int freqTo, bool dualAntenna)
		{
			DoResonanceFrequencySetUp(_amplitude, freqFrom, freqTo, dualAntenna);
		}

		public void DoResonanceFrequencySetUp(int amplitude, int freqFrom, int freqTo, bool dualAntenna)
		{
			DoResonanceFrequencySetUp(amplitude, _step, freqFrom, freqTo, dualAntenna);
		}

		/// <summary>
		/// Unlike the measure path, this sends the explicit amplitude and step rather than the
		/// fields.
		/// </summary>
		public void DoResonanceFrequencySetUpNoCatch(int amplitude, int step, int freqFrom, int freqTo, bool dualAntenna)
		{
			try
			{
				if (dualAntenna)
				{
					ComTest.DoRelaySwitch(true);
				}

				if (_supportStep)
				{
					ComTest.DoResonanceFrequencyTestWithStep(1, amplitude, step, freqFrom, freqTo);
				}
				else
				{
					ComTest.DoResonanceFrequencyTest(1, amplitude, freqFrom, freqTo);
				}
			}
			finally
			{
				if (dualAntenna)
				{
					ComTest.DoRelaySwitch(false);
				}
			}
		}

		// Jeu d'instructions suffisant pour mesurer le resonant frequency
		public void DoResonanceFrequencySetUp(int amplitude, int step, int freqFrom, int freqTo, bool dualAntenna)
		{
			// Any setup exception is swallowed; the finally switches the relay off again after the
			// NoCatch call has already done so.
			try
			{
				DoResonanceFrequencySetUpNoCatch(amplitude, step, freqFrom, freqTo, dualAntenna);
			}
			catch
			{
			}
			finally
			{
				if (dualAntenna)
				{
					ComTest.DoRelaySwitch(false);
				}
			}
		}

		// Jeu d'instructions suffisant pour mesurer le resonant frequency
		public void DoResonanceFrequencySetUp(int amplitude, int freqFrom, int freqTo)
		{
			DoResonanceFrequencySetUp(amplitude, freqFrom, freqTo, false);
		}

		// Jeu d'instructions suffisant pour mesurer le resonant frequency
		public void DoResonanceFrequencySetUp(int freqFrom, int freqTo)
		{
			DoResonanceFrequencySetUp(freqFrom, freqTo, false);
		}

		public List<int> GetResonanceFrequencyMeasure()
		{
			List<int> resonanceFrequency = new List<int>();
			try
			{
				resonanceFrequency = ComTest.GetResonanceFrequencyMeasure();
			}
			catch
			{
			}
			return resonanceFrequency;
		}

		/// <summary>
		/// Init data goes to and from CComTest with false as the second argument.
		/// </summary>
		public void SetResonanceFrequencyInitData(List<int> initData)
		{
			ComTest.SetResonanceFrequencyInitData(initData, false);
		}

		public List<int> GetResonanceFrequencyInitData()
		{
			return ComTest.GetResonanceFrequencyInitData(false);
		}

		/// <summary>
		/// Noone throws ArgumentException; RxTx runs the loop procedure and ignores step and the
		/// ids; Generic looks up a five-value tuple for step and sends it to
		/// DoCompensationProcedure. With the public defaults, PhaseAdaptation sends 15, 1, 1, 500,
		/// -3 and SaveCompensationValue sends 16, 1, 0, 0, 0.
		/// </summary>
		protected bool DoResonanceFrequencyCableCompensation(EClCableCompensationStep step, int idInit, int idMeasure, int idSave)
		{
			switch (CompensationMethod)
			{
				case EClCableCompensationMethod.Noone:
					throw new ArgumentException("This coupler does not support Cable compensation for resonance frequency measurement.");
				case EClCableCompensationMethod.RxTx:
					return ComTest.RxTxLoopCompensationProcedure();
				case EClCableCompensationMethod.Generic:
					{
						// Rebuilt on each call because the ids come from the parameters; a step
						// missing from it throws.
						var compensationTuple = new Dictionary<EClCableCompensationStep, Tuple<int, int, int, int, int>>
						{                                                       // ID  | DF1 | DF2 |  DF3 |  DF4
							{ EClCableCompensationStep.InitialState          , Tuple.Create(idInit  , 1, 0,  0  , 0)},
							{ EClCableCompensationStep.EmpedanceAdaptation   , Tuple.Create(idMeasure, 1, 0,  Int32.MaxValue, 0)},
							{ EClCableCompensationStep.PhaseAdaptation       , Tuple.Create(idMeasure, 1, 1,  500, -3)},
							{ EClCableCompensationStep.GainAdaptation        , Tuple.Create(idMeasure, 1, 2,  0  , 0)},
							{ EClCableCompensationStep.SaveCompensationValue , Tuple.Create(idSave   , 1, 0,  0  , 0)}
						};

						if (!compensationTuple.ContainsKey(step))
						{
							throw new ArgumentException("Resonance Frequency Cable Compensation Step Unexpected");
						}

						return ComTest.DoCompensationProcedure(compensationTuple[step].Item1,
																					 compensationTuple[step].Item2,
																					 compensationTuple[step].Item3,
																					 compensationTuple[step].Item4,
																					 compensationTuple[step].Item5);
					}
				default:
					throw new ArgumentException("Unrecognized compensation procedure method");
			}
		}

		/// <summary>
		/// Virtual, with default ids 14, 15 and 16; S11Test calls the protected overload with its
		/// own ids instead.
		/// </summary>
		public virtual bool DoResonanceFrequencyCableCompensation(EClCableCompensationStep step)
		{
			return DoResonanceFrequencyCableCompensation(step, 14, 15, 16);
		}

		#endregion IResonanceFrequencyTest

		#region IResonanceFrequencyConnector
		/// <summary>
		/// Set the selected connector in use
		/// </summary>
		/// <param name="connector"></param>
		public void SwitchResonanceFrequencyConnector(EResonanceFrequencyConnector connector)
		{
			ComTest.SwitchResonanceFrequencyConnector(connector);
		}

		/// <summary>
		/// Set the new default resonance frequency connector and the selected connector in use
		/// </summary>
		/// <param name="connector">new connector</param>
		public void DefaultResonanceFrequencyConnector(EResonanceFrequencyConnector connector)
		{
			// The property changes before the tester call, so it holds the new connector even if
			// that call throws.
			DefaultFrequencyConnector = connector;
			ComTest.DefaultResonanceFrequencyConnector(connector);
		}
		#endregion
	}
}
