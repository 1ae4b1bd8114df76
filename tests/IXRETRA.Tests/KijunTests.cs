/*
 * Checks the WPF_KIJUN calculations against the master tables in the run's shared central folder:
 * energy requirement, the three-nutrient ranges, protein requirement, and vitamin and mineral
 * values. Each test calls the static lookups with Central.Path and asserts either a worked figure
 * or the err value the lookup hands back for an unknown age, zokusei or addition. Results chain:
 * the dictionary from zokuseiANDaddition feeds ADDITION_energy and Estimation_energy, and the BMS,
 * weight, level, accumulation and addition lookups all flow into one Estimation_energy call. The
 * file-edit test reads once in this domain, then reads again in a fresh application domain through
 * Central.Edited.
 */
using System.Collections.Generic;
using System.IO;
using SOLRIDOR_NETstandard;
using Xunit;

namespace IXRETRA.Tests
{
    public class KijunTests
    {
        /// <summary>
        /// Every test reads the same central folder, so tests that edit a master file must put it
        /// back.
        /// </summary>
        readonly string c = Central.Path;
        /// <summary>
        /// Fresh eiyo objects are used as dictionary keys and in Contains checks, so the tests rely
        /// on eiyo comparing by name and unit rather than by reference.
        /// </summary>
        static readonly eiyo protein = new eiyo("たんぱく質", "g"), fat = new eiyo("脂質", "g"), carbohydrate = new eiyo("炭水化物", "g");
        static readonly eiyo saturated = new eiyo("飽和脂肪酸", "g"), iron = new eiyo("鉄", "mg"), b1 = new eiyo("ビタミンＢ１", "mg");

        // 1. energy requirement

        [Fact]
        public void Estimated_energy_requirement_of_a_nursing_woman_of_30()
        {
            // With true, the dictionary maps each zokusei to its additions, in table order.
            Dictionary<string, List<string>> toaddition = WPF_KIJUN.ZOKUSEI.zokuseiANDaddition(c, true);
            Assert.Equal(new[] { "妊娠初期", "妊娠中期", "妊娠後期", "授乳" }, toaddition["女性"]);
            // NaN as the err value means a failed lookup poisons the product and the final figure
            // fails, instead of a silent zero.
            double bms = WPF_KIJUN.KCAL.ZOKUSEI_TO_BMSdefault.ZOKUSEItoBMSdefault(c, "女性", 30, double.NaN);
            double weight = WPF_KIJUN.KCAL.ZOKUSEI_TO_WEIGHT_default.ZOKUSEItoWEIGHTdefault(c, "女性", 30, double.NaN);
            double level = WPF_KIJUN.KCAL.ACCUMULATION_LEVEL.Accumulation_level(c, 30, 2);
            double accumulation = WPF_KIJUN.KCAL.ACCUMULATION_ENERGY.AccumulationEnergy(c, "女性", 30);
            double addition = WPF_KIJUN.KCAL.ADDITION_ENERGY.ADDITION_energy(c, toaddition, "女性", "授乳", double.NaN);
            // The basal figure is passed in already multiplied (bms × weight); the result is
            // checked to 2 decimals.
            Assert.Equal(2366.47, WPF_KIJUN.KCAL.Estimation_energy("女性", 30, "授乳", toaddition, bms * weight, level, accumulation, addition), 2);
        }

        [Fact]
        public void Age_lookup_takes_the_largest_age_at_or_below_with_a_value()
        {
            // -1 is what each lookup returns when no row applies.
            double err = -1;
            // Ages 30 and 29 give different values, so the row boundary falls at 30.
            Assert.Equal(21.7, WPF_KIJUN.KCAL.ZOKUSEI_TO_BMSdefault.ZOKUSEItoBMSdefault(c, "女性", 30, err));
            Assert.Equal(22.1, WPF_KIJUN.KCAL.ZOKUSEI_TO_BMSdefault.ZOKUSEItoBMSdefault(c, "女性", 29, err));
            Assert.Equal(61, WPF_KIJUN.KCAL.ZOKUSEI_TO_BMSdefault.ZOKUSEItoBMSdefault(c, "だん性", 2, err));
            // Age 0 and the unknown zokusei 中性 both fall through to err.
            Assert.Equal(err, WPF_KIJUN.KCAL.ZOKUSEI_TO_BMSdefault.ZOKUSEItoBMSdefault(c, "女性", 0, err));
            Assert.Equal(err, WPF_KIJUN.KCAL.ZOKUSEI_TO_BMSdefault.ZOKUSEItoBMSdefault(c, "中性", 30, err));
            Assert.Equal(68.5, WPF_KIJUN.KCAL.ZOKUSEI_TO_WEIGHT_default.ZOKUSEItoWEIGHTdefault(c, "だん性", 40, err));

            // AccumulationEnergy takes no err argument; it gives 0 where the row holds 0 and NaN
            // where no age row applies.
            Assert.Equal(40, WPF_KIJUN.KCAL.ACCUMULATION_ENERGY.AccumulationEnergy(c, "だん性", 11));
            Assert.Equal(10, WPF_KIJUN.KCAL.ACCUMULATION_ENERGY.AccumulationEnergy(c, "女性", 16));
            Assert.Equal(0, WPF_KIJUN.KCAL.ACCUMULATION_ENERGY.AccumulationEnergy(c, "だん性", 30));
            Assert.Equal(double.NaN, WPF_KIJUN.KCAL.ACCUMULATION_ENERGY.AccumulationEnergy(c, "女性", 0));

            // The last argument picks the level column: level 2 at 40 gives 1.75 and level 1 at 75
            // gives 1.45.
            Assert.Equal(1.75, WPF_KIJUN.KCAL.ACCUMULATION_LEVEL.Accumulation_level(c, 40, 2));
            Assert.Equal(1.45, WPF_KIJUN.KCAL.ACCUMULATION_LEVEL.Accumulation_level(c, 75, 1));
            // Age 2 has a cell without a number, so the result is NaN.
            Assert.Equal(double.NaN, WPF_KIJUN.KCAL.ACCUMULATION_LEVEL.Accumulation_level(c, 2, 1));//-.--
        }

        [Fact]
        public void Addition_energy_counts_only_for_an_addition_of_that_zokusei()
        {
            Dictionary<string, List<string>> toaddition = WPF_KIJUN.ZOKUSEI.zokuseiANDaddition(c, true);
            // With false, the map is reversed: 授乳 lists only 女性.
            Assert.Equal(new[] { "女性" }, WPF_KIJUN.ZOKUSEI.zokuseiANDaddition(c, false)["授乳"]);
            // だん性 is present with an empty list, not missing, so a lookup on it does not throw.
            Assert.Empty(toaddition["だん性"]);
            // An addition counts only when it is in that zokusei's list; だん性 with 妊娠後期 and an
            // empty addition both give err.
            Assert.Equal(450, WPF_KIJUN.KCAL.ADDITION_ENERGY.ADDITION_energy(c, toaddition, "女性", "妊娠後期", -1));
            Assert.Equal(-1, WPF_KIJUN.KCAL.ADDITION_ENERGY.ADDITION_energy(c, toaddition, "だん性", "妊娠後期", -1));
            Assert.Equal(-1, WPF_KIJUN.KCAL.ADDITION_ENERGY.ADDITION_energy(c, toaddition, "女性", "", -1));
            // 1110 × 1.75 = 1942.5, plus accumulation 0, plus addition 350 = 2292.5, because 授乳 is
            // in 女性's list.
            Assert.Equal(2292.5, WPF_KIJUN.KCAL.Estimation_energy("女性", 30, "授乳", toaddition, 1110, 1.75, 0, 350));
            // だん性 has no 授乳, so the 350 is dropped and only 1942.5 remains.
            Assert.Equal(1942.5, WPF_KIJUN.KCAL.Estimation_energy("だん性", 30, "授乳", toaddition, 1110, 1.75, 0, 350));
        }

        [Fact]
        public void An_edited_master_file_is_what_a_new_process_reads()
        {
            // This first call loads the table in this domain before the edit, so 22.5 can only
            // come from the fresh domain reading the edited file.
            WPF_KIJUN.KCAL.ZOKUSEI_TO_BMSdefault.ZOKUSEItoBMSdefault(c, "女性", 30, -1);
            string file = Path.Combine(c, "KCAL_ZOKUSEI_TO_BMSdefault", "KCAL_ZOKUSEI_TO_BMSdefault.csv");
            // Edited asserts the old text is in the file, swaps it, runs the job in a new domain
            // and restores the file in a finally block.
            object read = Central.Edited(file, "22.1,21.7", "22.1,22.5", () =>
                Central.Result(WPF_KIJUN.KCAL.ZOKUSEI_TO_BMSdefault.ZOKUSEItoBMSdefault(Central.Path, "女性", 30, -1)));
            Assert.Equal(22.5, read);
        }

        // 2. protein, fat and carbohydrate

        [Fact]
        public void Protein_fat_and_carbohydrate_for_2000_kcal()
        {
            List<eiyo> three = WPF_KIJUN.EIYO.three_eiyolist(c);
            Assert.Contains(carbohydrate, three);
            // Percent of energy for protein, man of 30, minimum column.
            Assert.Equal(13, WPF_KIJUN.THREE_EIYO.PERCENT_ENERGY.percent_energy(c, three, "だん性", 30, true, null)[protein]);
            // Energy per gram, keyed by nutrient; fat's 9 is the divisor for its grams.
            Assert.Equal(9, WPF_KIJUN.THREE_EIYO.SPECIFIED_TANI_ENERGY.specified_tani_energy(c)[fat]);

            // The figures fit grams = 2000 × percent / 100 / energy per gram: protein at 13
            // percent and 4 gives 65, fat at 20 percent and 9 gives 44.44.
            Dictionary<eiyo, double> min = WPF_KIJUN.THREE_EIYO.dicdiretary_reference_intakes(c, 2000, "だん性", 30, true);
            Dictionary<eiyo, double> max = WPF_KIJUN.THREE_EIYO.dicdiretary_reference_intakes(c, 2000, "だん性", 30, false);
            // Near(2) compares the arrays after rounding both sides to 2 decimals.
            Assert.Equal(new[] { 65, 44.44, 250, 0 }, new[] { min[protein], min[fat], min[carbohydrate], min[saturated] }, new Near(2));
            Assert.Equal(new[] { 100, 66.67, 325, 15.56 }, new[] { max[protein], max[fat], max[carbohydrate], max[saturated] }, new Near(2));
        }

        [Fact]
        public void Percent_energy_reads_the_row_of_the_age_and_leaves_out_what_has_no_value()
        {
            List<eiyo> three = WPF_KIJUN.EIYO.three_eiyolist(c);
            Dictionary<eiyo, double> percent = WPF_KIJUN.THREE_EIYO.PERCENT_ENERGY.percent_energy(c, three, "女性", 5, false, null);
            // Only nutrients with a value in the age-5 row appear; saturated fat is left out
            // rather than set to 0.
            Assert.Equal(new Dictionary<eiyo, double> { { protein, 20 }, { fat, 30 }, { carbohydrate, 65 } }, percent);
            Dictionary<eiyo, double> err = new Dictionary<eiyo, double>();
            // Age 0 has no row, so the very err object passed in comes back.
            Assert.Same(err, WPF_KIJUN.THREE_EIYO.PERCENT_ENERGY.percent_energy(c, three, "女性", 0, true, err));
            // This overload has no err argument and gives an empty dictionary when the age has no
            // row.
            Assert.Empty(WPF_KIJUN.THREE_EIYO.dicdiretary_reference_intakes(c, 2000, "女性", 0, true));
        }

        [Fact]
        public void Nutrient_lists_hold_their_kind()
        {
            Assert.Contains(b1, WPF_KIJUN.EIYO.vitaminlist(c));
            Assert.DoesNotContain(iron, WPF_KIJUN.EIYO.vitaminlist(c));
            Assert.Contains(iron, WPF_KIJUN.EIYO.minerallist(c));
            Assert.DoesNotContain(iron, WPF_KIJUN.EIYO.three_eiyolist(c));
        }

        // 3. protein requirement

        [Fact]
        public void Protein_requirement_of_a_boy_of_1()
        {
            // Weight goes in the fifth position; the result is checked to 4 decimals.
            Assert.Equal(0.0660, WPF_KIJUN.THREE_EIYO.PROTEIN.protein_accumulation(c, "だん性", 1, true, 11.5, 2.1, 13.2, -1), 4);
            Assert.Equal(12.85, WPF_KIJUN.THREE_EIYO.PROTEIN.protein_requied(c, "だん性", 1, true, 0.064, 40, 0.67, 70, 11.5, -1), 2);
            // The false variant is 1.25 times the true one: 12.85 × 1.25 = 16.06.
            Assert.Equal(16.06, WPF_KIJUN.THREE_EIYO.PROTEIN.protein_requied(c, "だん性", 1, false, 0.064, 40, 0.67, 70, 11.5, -1), 2);
        }

        [Fact]
        public void Protein_gives_err_for_no_weight_or_efficiency()
        {
            // A zero weight, or a zero in the 40 or 70 positions, each gives err instead of a
            // number.
            Assert.Equal(-1, WPF_KIJUN.THREE_EIYO.PROTEIN.protein_accumulation(c, "だん性", 1, true, 0, 2.1, 13.2, -1));
            Assert.Equal(-1, WPF_KIJUN.THREE_EIYO.PROTEIN.protein_requied(c, "だん性", 1, true, 0.064, 40, 0.67, 70, 0, -1));
            Assert.Equal(-1, WPF_KIJUN.THREE_EIYO.PROTEIN.protein_requied(c, "だん性", 1, true, 0.064, 0, 0.67, 70, 11.5, -1));
            Assert.Equal(-1, WPF_KIJUN.THREE_EIYO.PROTEIN.protein_requied(c, "だん性", 1, true, 0.064, 40, 0.67, 0, 11.5, -1));
        }

        // 4. vitamins and minerals

        [Fact]
        public void Vitamins_and_minerals_of_a_man_of_30()
        {
            // null as err; a man of 30, minimum column.
            Dictionary<eiyo, double> absolutely = WPF_KIJUN.FIVE_EIYO.absolutely(c, "だん性", false, 30, true, null);
            Assert.Equal(6.5, absolutely[iron]);
            Assert.Equal(550, absolutely[new eiyo("カルシウム", "mg")]);
            Assert.Equal(3000, absolutely[new eiyo("カリウム", "mg")]);
            // B1 is energy-relative, so the absolute table leaves it out.
            Assert.False(absolutely.ContainsKey(b1));

            Dictionary<eiyo, double> another = new Dictionary<eiyo, double> { { new eiyo("エネルギー", "kcal"), 2650 }, { protein, 60 } };
            // Relative values are scaled by the given energy and protein: B1 1.1925 is 0.45 per
            // 1000 kcal at 2650, niacin 12.72 is 4.8 per 1000 kcal, and B6 1.14 is 0.019 per gram
            // of the 60 g protein.
            Dictionary<eiyo, double> relative = WPF_KIJUN.FIVE_EIYO.relative(c, "だん性", false, 30, true, another, null);
            Assert.Equal(1.1925, relative[b1], 6);
            Assert.Equal(12.72, relative[new eiyo("ナイアシン", "mg")], 6);
            Assert.Equal(1.14, relative[new eiyo("ビタミンＢ６", "mg")], 6);
            Assert.False(relative.ContainsKey(iron));
        }

        [Fact]
        public void Five_eiyo_reads_ranges_single_values_and_cell_markers()
        {
            // false picks the maximum column.
            Dictionary<eiyo, double> max = WPF_KIJUN.FIVE_EIYO.absolutely(c, "だん性", false, 30, false, null);
            Assert.Equal(7.5, max[iron]);
            Assert.Equal(650, max[new eiyo("カルシウム", "mg")]);
            // Potassium has a minimum of 3000 but no upper value, so it is absent from the
            // maximum.
            Assert.False(max.ContainsKey(new eiyo("カリウム", "mg")));//3000_
            Assert.Equal(5.5, max[new eiyo("ビタミンＤ", "μg")]);

            eiyo sodium = new eiyo("ナトリウム", "mg"), fibre = new eiyo("食物繊維", "g");
            // One cell can carry different values per zokusei; sodium reads 7.62 for だん性 at 1 and
            // 8.89 for 女性 at 2.
            Assert.Equal(7.62, WPF_KIJUN.FIVE_EIYO.absolutely(c, "だん性", false, 1, true, null)[sodium]);//だん性|7.62
            Assert.Equal(8.89, WPF_KIJUN.FIVE_EIYO.absolutely(c, "女性", false, 2, true, null)[sodium]);//女性|8.89
            // Fibre at 6 has a minimum of 11 and no maximum.
            Assert.Equal(11, WPF_KIJUN.FIVE_EIYO.absolutely(c, "だん性", false, 6, true, null)[fibre]);//だん性11_xx
            Assert.False(WPF_KIJUN.FIVE_EIYO.absolutely(c, "だん性", false, 6, false, null).ContainsKey(fibre));
            Assert.False(WPF_KIJUN.FIVE_EIYO.absolutely(c, "だん性", false, 10, true, null).ContainsKey(new eiyo("クロム", "μg")));
        }

        [Fact]
        public void Five_eiyo_looks_at_iron_less_columns_first()
        {
            // Iron for 女性 at 30 reads 5.5 with false and 9.0 with true, while だん性 stays at 6.5
            // either way.
            Assert.Equal(5.5, WPF_KIJUN.FIVE_EIYO.absolutely(c, "女性", false, 30, true, null)[iron]);
            Assert.Equal(9.0, WPF_KIJUN.FIVE_EIYO.absolutely(c, "女性", true, 30, true, null)[iron]);
            Assert.Equal(3.5, WPF_KIJUN.FIVE_EIYO.absolutely(c, "女性", true, 5, true, null)[iron]);
            Assert.Equal(6.5, WPF_KIJUN.FIVE_EIYO.absolutely(c, "だん性", true, 30, true, null)[iron]);
        }

        [Fact]
        public void Five_eiyo_additions_are_amounts_of_every_row()
        {
            // An addition such as 妊娠後期 is passed where a zokusei goes and gives its extra amounts.
            Dictionary<eiyo, double> late = WPF_KIJUN.FIVE_EIYO.absolutely(c, "妊娠後期", false, 30, true, null);
            Assert.Equal(12.5, late[iron]);
            Assert.Equal(0.2, late[b1]);
            // Niacin has no addition amount here, so it is left out.
            Assert.False(late.ContainsKey(new eiyo("ナイアシン", "mg")));
            Dictionary<eiyo, double> another = new Dictionary<eiyo, double> { { new eiyo("エネルギー", "kcal"), 2650 } };
            // The relative table gives nothing at all for an addition.
            Assert.Empty(WPF_KIJUN.FIVE_EIYO.relative(c, "妊娠後期", false, 30, true, another, null));
        }

        [Fact]
        public void Five_eiyo_err_and_missing_references()
        {
            Dictionary<eiyo, double> err = new Dictionary<eiyo, double>();
            Dictionary<eiyo, double> energy = new Dictionary<eiyo, double> { { new eiyo("エネルギー", "kcal"), 2000 } };
            // The unknown zokusei 中性 returns the err object itself from both methods.
            Assert.Same(err, WPF_KIJUN.FIVE_EIYO.absolutely(c, "中性", false, 30, true, err));
            Assert.Same(err, WPF_KIJUN.FIVE_EIYO.relative(c, "中性", false, 30, true, energy, err));

            Dictionary<eiyo, double> relative = WPF_KIJUN.FIVE_EIYO.relative(c, "だん性", false, 70, true, energy, err);
            // 2000 kcal gives 0.9 for B1, the same 0.45 per 1000 kcal as at 30.
            Assert.Equal(0.9, relative[b1], 6);
            Assert.False(relative.ContainsKey(new eiyo("ビタミンＢ６", "mg")));//たんぱく質 g is not given
        }
    }

    /// <summary>
    /// Equality compares values rounded to digits decimals; GetHashCode returns 0 so that values
    /// counted equal never differ in hash.
    /// </summary>
    class Near : IEqualityComparer<double>
    {
        readonly int digits;
        public Near(int digits) { this.digits = digits; }
        public bool Equals(double x, double y) { return System.Math.Round(x, digits) == System.Math.Round(y, digits); }
        public int GetHashCode(double d) { return 0; }
    }
}
