/*
 * Command-line entry point that estimates the daily energy requirement from a folder of reference
 * tables, then prints protein, fat and carbohydrate intake ranges for that energy. Main parses the
 * arguments and asks the WPF_KIJUN members for each part of the energy formula. It adds those
 * parts up through WPF_KIJUN.KCAL.Estimation_energy and computes the nutrient ranges only when
 * that total is a number. Exit codes are 2 for too few arguments, 1 when no energy value results,
 * and 0 on success.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using IXRETRA;
using SOLRIDOR_NETstandard;

//推定エネルギー必要量と、そのエネルギー量に対するたんぱく質・脂質・炭水化物の食事摂取基準
//使い方: example 中央フォルダ 属性 年齢 身体活動レベル(1～3) [加算属性]
static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 4)
        {
            Console.WriteLine("usage: example central 属性 age level(1-3) [addition]");
            return 2;
        }
        // The fifth argument, the addition, is optional and defaults to an empty string.
        string central = args[0], zokusei = args[1], addition = args.Length > 4 ? args[4] : "";
        // An age or level that is not an integer becomes int.MinValue instead of throwing, and the
        // lookups receive that value.
        int age = GENERIC.INTEGER.strTOint(args[2], int.MinValue), level = GENERIC.INTEGER.strTOint(args[3], int.MinValue);

        Dictionary<string, List<string>> zokuseiTOaddition = WPF_KIJUN.ZOKUSEI.zokuseiANDaddition(central, true);
        double bms = WPF_KIJUN.KCAL.ZOKUSEI_TO_BMSdefault.ZOKUSEItoBMSdefault(central, zokusei, age, double.NaN);
        double weight = WPF_KIJUN.KCAL.ZOKUSEI_TO_WEIGHT_default.ZOKUSEItoWEIGHTdefault(central, zokusei, age, double.NaN);
        double Accumulation_level = WPF_KIJUN.KCAL.ACCUMULATION_LEVEL.Accumulation_level(central, age, level);
        double Accumulation_energy = WPF_KIJUN.KCAL.ACCUMULATION_ENERGY.AccumulationEnergy(central, zokusei, age);
        double Addition_energy = WPF_KIJUN.KCAL.ADDITION_ENERGY.ADDITION_energy(central, zokuseiTOaddition, zokusei, addition, 0);
        // bms and weight are multiplied here, so Estimation_energy receives them as a single
        // value.
        double kcal = WPF_KIJUN.KCAL.Estimation_energy(zokusei, age, addition, zokuseiTOaddition
            , bms * weight, Accumulation_level, Accumulation_energy, Addition_energy);
        if (double.IsNaN(kcal))
        {
            Console.WriteLine("no reference values for 属性 " + zokusei + ", age " + args[2] + ", level " + args[3]);
            return 1;
        }
        Console.WriteLine("推定エネルギー必要量: " + kcal.ToString("0.00", CultureInfo.InvariantCulture) + " kcal/日");

        //摂取基準は1日のエネルギー量（kcal、整数）に対して求める
        kcal = Math.Round(kcal);
        // The method is called twice: with true for the lower bound of each range and with false
        // for the upper bound.
        Dictionary<eiyo, double> min = WPF_KIJUN.THREE_EIYO.dicdiretary_reference_intakes(central, kcal, zokusei, age, true);
        Dictionary<eiyo, double> max = WPF_KIJUN.THREE_EIYO.dicdiretary_reference_intakes(central, kcal, zokusei, age, false);
        foreach (eiyo e in WPF_KIJUN.EIYO.three_eiyolist(central))
        {
            // A nutrient is printed only when both its bounds exist.
            if (!min.ContainsKey(e) || !max.ContainsKey(e)) continue;
            Console.WriteLine(e.name + ": " + min[e].ToString("0.0", CultureInfo.InvariantCulture) + " - "
                + max[e].ToString("0.0", CultureInfo.InvariantCulture) + " " + e.unit + "/日");
        }
        return 0;
    }
}
