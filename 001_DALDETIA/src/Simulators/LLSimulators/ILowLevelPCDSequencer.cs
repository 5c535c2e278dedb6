/*
 * Extends ILowLevelSequencer with PCD-side calls: setting the card type, pause widths, timings,
 * field strength and reset, data rates and vicinity coding, plus adding parity errors, user
 * events, delays and trigger outputs to the scenario.
 */
using DALDETIA.Simulators.Enums;

namespace DALDETIA.Simulators.LLSimulators
{
	public interface ILowLevelPCDSequencer : ILowLevelSequencer
	{
		void SetCardType(CardType cardType);
		void SetPauseWidthTypeA(long pauseWidth);
		void SetPauseWidthTypeVicinity(long pauseWidth);
		void SetRFFieldStrength(long strength);
		void SetRFFieldReset(long duration);
		void SetFWT(long duration);
		void SetFDT(long duration); 
		void SetDataRate(DataRates pcdDataRate, DataRates piccDataRate);
		void ChangeVicinityCommunicationMode(VicinityCodingModes codingMode, VicinityDataRates dataRate, VicinitySubcarriers nbSubcarriers);
		void AddParityErrorTypeA(long byteIndex);
		void AddUserEvent(long userEventId);
		void AddTimeDelay(long duration);
		void AddTriggerOut(TriggerBehaviors behavior, TriggerNumbers triggerNumber, TriggerState triggerState);
	}
}
