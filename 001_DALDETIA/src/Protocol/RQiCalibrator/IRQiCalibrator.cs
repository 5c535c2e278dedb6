/*
 * Extends IRQi with Qi calibration calls. It adds primary and secondary skew compensation and
 * antenna loss compensation split into start, per-position run and store calls.
 */
using DALDETIA.Protocol.RQiBaseStation;
using DALDETIA.Protocol.RQiCommon;
using DALDETIA.Protocol.RQiMobileDevice;

namespace DALDETIA.Protocol.RQiCalibrator
{
    public enum EQiCalibrationSteps : int
    {
        Start = 0,
        Measure = 1,
        Stop = 2,
        /// <summary>
        /// Histogram is 5, so values 3 and 4 are unused.
        /// </summary>
        Histogram = 5
    }

    public interface IQiCalibrator : IRQi
    {
        void Open();

        void Close();

        void SecondarySkewCompensation();

        void PrimarySkewCompensation();

        //Antenna Losses
        void StartAntennaLossesCompensation(EQiTPT tptAntenna, EQiTPR tprAntenna, int positionsNumber);

        int[] RunAntennaLossesCompensation(int positionNumber);

        void StoreAntennaLossesCompensation();

        /// <summary>
        /// Run and Store also have overloads that take an extra timeout argument.
        /// </summary>
        int[] RunAntennaLossesCompensation(int positionNumber, int timeoutMeasure);

        void StoreAntennaLossesCompensation(int timeoutStop);
    }
}
