/*
 * Builds the DGGD command that applies an RF perturbation on a coupler, turning the perturbation
 * parameters into nine numeric fields after the coupler number.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System;

namespace DALDETIA.CyriRia.CommandRemoteBuilder
{
    internal static class RfGenerationRemoteBuilder
    {
        public static string DGGD(byte cplNum, Misc.RfPerturbationParameters parameters)
        {
            var power = 1000;
            
            var arguments = new decimal[9];

            var gain = parameters.Amplitude*10d;

            // Fields 0 and 1 select the perturbation: 1 0 for slope, 1 3 for glitch, 1 and the
            // sine multiplier for RF modulation, and 0 2 for sinusoidal addition; an unlisted type
            // leaves both at 0.
            switch (parameters.PerturbationType)
            {
                case Enumeration.ContactLess.ERfPerturbation.AmplitudeSlope:
                    arguments[0] = 1;
                    arguments[1] = 0;
                    gain -= power;
                    if (parameters.MaintainLevel)
                        arguments[5] = 1;
                    break;
                case Enumeration.ContactLess.ERfPerturbation.Glitch:
                    arguments[0] = 1;
                    arguments[1] = 3;
                    gain -= power;
                    break;
                case Enumeration.ContactLess.ERfPerturbation.RfModulation:
                    arguments[0] = 1;
                    arguments[1] = (int)parameters.DisturbanceSineOnCarrierMul;
                    break;
                case Enumeration.ContactLess.ERfPerturbation.SinusoidalRfAddition:
                    arguments[0] = 0;
                    arguments[1] = 2;
                    power = 0;
                    break;
            }

            // Example: slope with Amplitude 50 gives gain 500 - 1000 = -500, so fields 2 and 3
            // read -500 and 1000. Fields after 4 stay 0, except field 5, which is 1 when
            // MaintainLevel is true in the slope case.
            arguments[2] = (int)Math.Round(gain);
            arguments[3] = power;
            arguments[4] = (decimal)parameters.Duration;

            var remote = new List<string>{cplNum.ToString()};
            remote.AddRange(arguments.Select(t => t.ToString(CultureInfo.InvariantCulture)));
            
            return GenericRemoteBuilder.GenerateClassicRemote("DGGD", remote);
        }
    }
}
