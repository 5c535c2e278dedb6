/*
 * Gives the display label for each of the four handled EModulationGeneration values; for example,
 * Customizable1Per10Fc becomes "Customizable 1/10fc". Any other value reaches the default branch
 * and throws ArgumentOutOfRangeException.
 */
using System;

namespace DALDETIA.CyriRia.Enumeration
{
    public static class EModulationGenerationExtensions
    {
        public static string Name(this EModulationGeneration value)
        {
            switch (value)
            {
                case EModulationGeneration.Linear:
                    return "Linear";
                case EModulationGeneration.Customizable20Ns:
                    return "Customizable 20 ns";
                case EModulationGeneration.Customizable1Per1Fc:
                    return "Customizable 1/1fc";
                case EModulationGeneration.Customizable1Per10Fc:
                    return "Customizable 1/10fc";
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }
    }
}
