/*
 * Forwards the energy estimate to KIJUN.KCAL without touching any file or cache, so the caller
 * must supply every input, including the level and energy figures already looked up.
 */
using System.Collections.Generic;
using SOLRIDOR_NETstandard;

namespace IXRETRA
{
    public static partial class WPF_KIJUN
    {
        public static partial class KCAL
        {
            public static double Estimation_energy(string zokusei, int age, string addition, Dictionary<string, List<string>> zokuseiTOaddition, double bms, double Accumulation_level, double Accumulation_energy, double Addition_energy)
            {
                return KIJUN.KCAL.Estimation_energy(zokusei, age
                   , addition, zokuseiTOaddition
                   , bms, Accumulation_level, Accumulation_energy, Addition_energy);
            }
        }
    }
}
