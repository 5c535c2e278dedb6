/*
 * Declares an I2C channel. It has bus timing and 10-bit addressing properties, open/close and
 * activate/deactivate calls, address-targeted frame send and receive, flushing, parameter changes
 * and two anti-tearing entry points. The interface fixes no call order; implementing classes
 * decide it.
 */
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.SmartCard;

namespace DALDETIA.Protocol
{
    public interface IRI2c
    {
        bool Is10bitAddress { get; set; }

        int RxTimeout { get; set; }

        int TxTimeout { get; set; }

        int SetupTimeData { get; set; }

        int HoldTimeData { get; set; }

        int SetupTimeStart { get; set; }

        int HoldTimeStart { get; set; }

        int SetupTimeStop { get; set; }

        int TimeSclLow { get; set; }

        int TimeSclHigh { get; set; }

        void Open();

        void Close();

        void Activate();

        void Deactivate();

        void SendFrame(int Address, CFrame frame);

        CFrame ReceiveFrame(int Address, int Length);

        CFrame SendAndReceiveFrame(int Address, CFrame frame, int Length);

        void Flush(EI2cFlushFlag flag);

        void ChangeParameters(int TypeParam, int Param, int Param2);

        /// <summary>
        /// Takes a clock count, while AntiTearing_ns takes a time instead; both are unsigned.
        /// </summary>
        void AntiTearing(uint clockCount);

        void AntiTearing_ns(uint tearingTime);
    }
}
