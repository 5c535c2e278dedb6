/*
 * Turns the two handled EDisturbedRfSignal values into display text taken from the private
 * constants.
 */
using System;

namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// Provides helper method to retrieve the readable version of EDisturbedRfSignal.
    /// </summary>
    public static class DisturbedRfSignalExtension
    {
        private const string CarrierAdditionString = "Carrier Addition";
        private const string CarrierMultiplicationString = "Carrier Multiplication";

        public static string Name(this EDisturbedRfSignal operation)
        {
            switch (operation)
            {
                case EDisturbedRfSignal.CarrierAddition:
                    return CarrierAdditionString;
                case EDisturbedRfSignal.CarrierMultiplication:
                    return CarrierMultiplicationString;

            }
            // Any value other than the two handled cases throws ArgumentOutOfRangeException, and
            // the exception carries the value that was passed.
            throw new ArgumentOutOfRangeException("operation", operation, null);
        }
    }
}
