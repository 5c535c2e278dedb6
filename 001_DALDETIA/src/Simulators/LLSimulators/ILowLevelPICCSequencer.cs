/*
 * Extends ILowLevelSequencer with PICC-side calls: opening and closing the channel, adjusting the
 * RF level, Type B timings, the frame delay, data rates and a PCD frame mask. It also adds raw
 * Type A exchanges that pair an expected PCD frame with the PICC reply.
 */
using DALDETIA.Simulators.Enums;

namespace DALDETIA.Simulators.LLSimulators
{
	public interface ILowLevelPICCSequencer : ILowLevelSequencer
	{
		void ChannelOpen();
		void ChannelClose();
		void AdjustLevelRFField(long timeout);
		void SetTR0ForTypeB(long tr0);
		void SetTR1ForTypeB(long tr1);
		void SetSOFLowDurationForTypeB(long lowDuration);
		void SetSOFHighDurationForTypeB(long highDuration);
		void SetEGTForTypeB(long duration);
		void SetEOFDurationForTypeB(long duration);
		void SetFS2FSOffTimeForTypeB(long duration);
		void SetFDTFromPCD2PICC(long fdtduration);
		void SetDataRate(DataRates pcdDataRate, DataRates piccDataRate);
		void SetDataRateVicinity(VicinityDataRates dataRate, VicinitySubcarriers numberOfSubcarriers);
		void SetPCDMask(PCDFrameType frameType, byte[] bitMask);
		void AddRawExchangeTypeA(bool synchro, RawFrame<PCDRawExchangeValue> expectedPCDFrame, RawFrame<PICCRawExchangeValue> piccResponse);
 
	}
}
