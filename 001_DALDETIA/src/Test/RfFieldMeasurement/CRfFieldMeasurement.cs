/*
 * Exposes RF field, VOV and RF frequency readings by passing each call straight to CComTest. The
 * descriptive flags and connection help text are fixed at construction.
 */
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;

namespace DALDETIA.Test.RfFieldMeasurement
{
	public class CRfFieldMeasurement : IRfFieldMeasurement
	{
		private readonly CComTest _comTest;

		/// <summary>
		/// This constructor sets the selection flag explicitly.
		/// </summary>
		public CRfFieldMeasurement(CComTest comTest, bool calibrationCoilCanBeselected, string connectionHelp, bool rfFieldMeasurementSelected)
		{
			_comTest = comTest;
			CalibrationCoilCanBeSelected = calibrationCoilCanBeselected;
			ConnectionHelp = connectionHelp;
			RfFieldMeasurementSelected = rfFieldMeasurementSelected;
		}

		/// <summary>
		/// Without the extra flag, RfFieldMeasurementSelected defaults to true.
		/// </summary>
		public CRfFieldMeasurement(CComTest comTest, bool calibrationCoilCanBeselected, string connectionHelp)
		{
			_comTest = comTest;
			CalibrationCoilCanBeSelected = calibrationCoilCanBeselected;
			ConnectionHelp = connectionHelp;
			RfFieldMeasurementSelected = true;
		}

		public bool CalibrationCoilCanBeSelected { get; private set; }

		public bool RfFieldMeasurementSelected { get; private set; }

		public string ConnectionHelp { get; private set; }

		public int GetRfFieldMeasurement(ECalibrationCoil calibrationCoil)
		{
			// The calibration coil enum is sent as its integer value.
			return _comTest.GetRfFieldMeasure((int) calibrationCoil);
		}

		public uint GetVovMeasurement(uint duration)
		{
			return _comTest.GetVovMeasurement(duration);
		}

		public uint GetRfFrequency(ERfFrequencyResolution resolution, int timeout)
		{
			return _comTest.GetRfFrequency(resolution, timeout);
		}
	}
}
