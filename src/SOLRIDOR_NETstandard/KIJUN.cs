/*
 * Lookups in the Japanese dietary reference intake tables, each held as a textbag. eiyo identifies
 * a nutrient by name and unit, and ZOKUSEI maps each 属性 to the additions it allows. KCAL reads the
 * parts of the estimated energy requirement and adds them up. THREE_EIYO turns an energy amount
 * into gram amounts for the energy-giving nutrients, and FIVE_EIYO reads vitamin and mineral
 * values. Most lookups go through textbag.agelookup to pick the column or row with the largest age
 * heading not above the given age, and through textbag.number to read range cells as a minimum or
 * maximum.
 */
using System.Collections.Generic;
using System.Linq;

namespace SOLRIDOR_NETstandard
{
    /// <summary>
    /// 栄養素（栄養素名と単位が同じなら同じ栄養素）
    /// </summary>
    public class eiyo
    {
        public string name;//栄養素名
        public string unit;//単位
        public string kind;//栄養素種類

        public eiyo(string name, string unit, string kind = "")
        {
            this.name = name;
            this.unit = unit;
            this.kind = kind;
        }
        /// <summary>
        /// kind is left out of equality, so nutrients read from tables with and without a kind
        /// column still match as dictionary keys.
        /// </summary>
        public override bool Equals(object obj)
        {
            eiyo other = obj as eiyo;
            return other != null && other.name == name && other.unit == unit;
        }
        public override int GetHashCode()
        {
            // Hashes name and unit together, which keeps it consistent with Equals.
            return (name + "\n" + unit).GetHashCode();
        }
    }

    /// <summary>
    /// 日本人の食事摂取基準
    /// </summary>
    public static class KIJUN
    {
        public static class ZOKUSEI
        {
            //true:属性→加算属性　false:加算属性→属性
            public static Dictionary<string, List<string>> zokuseiANDaddition(textbag master, bool zokuseiTOaddition)
            {
                int z = master.column("属性"), a = master.column("加算属性（配列変換）");
                Dictionary<string, List<string>> dic = new Dictionary<string, List<string>>();
                foreach (List<string> row in master.rows.Values)
                {
                    string zokusei = textbag.cell(row, z), list = textbag.cell(row, a);
                    // The first character of the cell is the delimiter for the rest of it: ",A,B"
                    // gives A and B, and an empty cell gives no additions.
                    List<string> additions = list.Length == 0 ? new List<string>() : list.Substring(1).Split(list[0]).ToList();
                    if (zokuseiTOaddition)
                    {
                        // A repeated 属性 row replaces the earlier list.
                        dic[zokusei] = additions;
                        continue;
                    }
                    // Builds the inverse map: each addition collects every 属性 that lists it, in
                    // row order.
                    foreach (string addition in additions)
                    {
                        if (!dic.ContainsKey(addition)) dic[addition] = new List<string>();
                        dic[addition].Add(zokusei);
                    }
                }
                return dic;
            }
        }

        public static class EIYO
        {
            static List<eiyo> eiyolist(textbag master, params string[] kinds)
            {
                int name = master.column("栄養素名"), unit = master.column("単位"), kind = master.column("栄養素種類");
                // Rows whose 栄養素種類 matches none of the given kinds are dropped, and the order
                // follows the row keys.
                return master.rows.Values
                    .Select(row => new eiyo(textbag.cell(row, name), textbag.cell(row, unit), textbag.cell(row, kind)))
                    .Where(e => kinds.Contains(e.kind)).ToList();
            }
            public static List<eiyo> three_eiyolist(textbag master) { return eiyolist(master, "タンパク質", "脂質", "糖質"); }
            public static List<eiyo> vitaminlist(textbag master) { return eiyolist(master, "ビタミン"); }
            public static List<eiyo> minerallist(textbag master) { return eiyolist(master, "ミネラル"); }
        }

        public static class KCAL
        {
            //推定エネルギー必要量 = 基礎代謝量 × 身体活動レベル + エネルギー蓄積量 (+ 付加量)
            public static double Estimation_energy(string zokusei, int age, string addition, Dictionary<string, List<string>> zokuseiTOaddition
                , double bms, double Accumulation_level, double Accumulation_energy, double Addition_energy)
            {
                // For example, bms 1500, level 1.75 and accumulation 25 give 2650. An addition of
                // 350 counts only when hasaddition accepts it, which gives 3000.
                double kcal = bms * Accumulation_level + Accumulation_energy;
                return hasaddition(zokuseiTOaddition, zokusei, addition) ? kcal + Addition_energy : kcal;
            }
            static bool hasaddition(Dictionary<string, List<string>> zokuseiTOaddition, string zokusei, string addition)
            {
                List<string> additions;
                // False when the 属性 is unknown or its list lacks the addition, which includes an
                // empty addition string unless one is listed.
                return zokuseiTOaddition.TryGetValue(zokusei, out additions) && additions.Contains(addition);
            }
            //属性の行を、年齢の見出しの列で引く
            static double zokusei_age(textbag master, string zokusei, int age, double err)
            {
                int z = master.column("属性");
                // Only the first row with this 属性 is used.
                List<string> row = master.rows.Values.FirstOrDefault(r => textbag.cell(r, z) == zokusei);
                if (row == null) return err;
                // With an empty prefix, only headings made of plain digits count as ages. With
                // headings 18, 30 and 50 and age 40, the 30 column is used; if its cell has no
                // number, 18 is tried instead.
                int i = textbag.agelookup(master.title, "", age, c => textbag.hasvalue(textbag.cell(row, c)));
                double value = i < 0 ? double.NaN : textbag.number(textbag.cell(row, i), true);
                // A missing row, no matching column and a non-numeric cell all give err.
                return double.IsNaN(value) ? err : value;
            }
            //年齢の行を、見出しの列で引く
            static double age_column(textbag master, string title, int age)
            {
                int column = master.column(title);
                // rows and Keys both come from the sorted dictionary in key order, so the index
                // from agelookup points at the matching row.
                List<List<string>> rows = master.rows.Values.ToList();
                // Here the row keys serve as the age headings: the row with the largest key not
                // above age that has a value in the column is chosen.
                int i = textbag.agelookup(master.rows.Keys.Select(k => k.ToString()).ToList(), "", age
                    , r => textbag.hasvalue(textbag.cell(rows[r], column)));
                return i < 0 ? double.NaN : textbag.number(textbag.cell(rows[i], column), true);
            }

            public static class ZOKUSEI_TO_BMSdefault
            {
                public static double ZOKUSEItoBMSdefault(textbag master, string zokusei, int age, double err)
                {
                    return zokusei_age(master, zokusei, age, err);
                }
            }
            public static class ZOKUSEI_TO_WEIGHT_default
            {
                public static double ZOKUSEItoWEIGHTdefault(textbag master, string zokusei, int age, double err)
                {
                    return zokusei_age(master, zokusei, age, err);
                }
            }
            public static class ACCUMULATION_ENERGY
            {
                public static double AccumulationEnergy(textbag master, string zokusei, int age)
                {
                    return age_column(master, zokusei, age);
                }
            }
            public static class ACCUMULATION_LEVEL
            {
                public static double Accumulation_level(textbag master, int age, int level)
                {
                    // The level number is used as a column title, so the table needs columns named
                    // 1, 2 and 3.
                    return age_column(master, level.ToString(), age);
                }
            }
            public static class ADDITION_ENERGY
            {
                public static double ADDITION_energy(textbag master, Dictionary<string, List<string>> zokuseiTOaddition
                    , string zokusei, string addition, double err)
                {
                    // When the addition does not apply to the 属性, err is returned without reading
                    // the table; Estimation_energy makes the same check before adding.
                    if (!hasaddition(zokuseiTOaddition, zokusei, addition)) return err;
                    int a = master.column("加算属性"), d = master.column("デフォルト値");
                    List<string> row = master.rows.Values.FirstOrDefault(r => textbag.cell(r, a) == addition);
                    // Reads the lower side of a range cell in デフォルト値.
                    double value = row == null ? double.NaN : textbag.number(textbag.cell(row, d), true);
                    return double.IsNaN(value) ? err : value;
                }
            }
        }

        public static class THREE_EIYO
        {
            //エネルギー量 × 割合(%) ÷ 1単位あたりkcal
            public static Dictionary<eiyo, double> dicdiretary_reference_intakes(textbag master_percent, textbag master_tani, textbag master_eiyo
                , double kcal, string zokusei, int age, bool minTRUEmaxFALSE)
            {
                // The err dictionary passed here is empty, so a 属性 or age with no matching row
                // gives an empty result.
                Dictionary<eiyo, double> percent = PERCENT_ENERGY.percent_energy(master_percent, EIYO.three_eiyolist(master_eiyo)
                    , zokusei, age, minTRUEmaxFALSE, new Dictionary<eiyo, double>());
                Dictionary<eiyo, double> tani = SPECIFIED_TANI_ENERGY.specified_tani_energy(master_tani);
                Dictionary<eiyo, double> dic = new Dictionary<eiyo, double>();
                foreach (KeyValuePair<eiyo, double> p in percent)
                {
                    double kcal_per_tani;
                    // Nutrients without a kcal-per-unit entry are dropped. For example, 2000 kcal
                    // at 13 % with 4 kcal per gram gives 2000 × 13 / 100 / 4 = 65 g.
                    if (tani.TryGetValue(p.Key, out kcal_per_tani)) dic[p.Key] = kcal * p.Value / 100 / kcal_per_tani;
                }
                return dic;
            }

            public static class PROTEIN
            {
                //たんぱく質蓄積量(g/kg/日) = 体重増加量(kg/年) × 体たんぱく質(%) ÷ 365 ÷ 参照体重
                public static double protein_accumulation(string zokusei, int age, bool minTRUEMaxFALSE
                    , double weight, double weight_oneyearplus, double body_protein_percent, double err)
                {
                    // A zero or negative weight returns err instead of being divided by.
                    if (weight <= 0) return err;
                    // Weight gain is converted from kg to g. For example, 2 kg/year at 16 % for a
                    // 20 kg weight gives 2000 × 16 / 100 / 365 / 20 ≈ 0.044 g/kg/day.
                    return weight_oneyearplus * 1000 * body_protein_percent / 100 / 365 / weight;
                }
                //推定平均必要量(g/日)、falseは推奨量（×1.25）
                public static double protein_requied_gramme(string zokusei, int age, double weight, bool minTRUEmaxFALSE
                    , double accumulation, double accumulation_efficiencyPercent, double keep, double keep_efficiencyPercent, double err)
                {
                    if (weight <= 0 || accumulation_efficiencyPercent <= 0 || keep_efficiencyPercent <= 0) return err;
                    // Each need is divided by its efficiency as a fraction. Keep 0.66 at 90 % and
                    // accumulation 0.044 at 40 % give (0.733 + 0.11) × 20 kg ≈ 16.9 g, and the
                    // false branch gives about 21.1 g.
                    double gramme = (keep / (keep_efficiencyPercent / 100) + accumulation / (accumulation_efficiencyPercent / 100)) * weight;
                    return minTRUEmaxFALSE ? gramme : gramme * 1.25;
                }
            }

            public static class PERCENT_ENERGY
            {
                public static Dictionary<eiyo, double> percent_energy(textbag master, List<eiyo> three_eiyo
                    , string zokusei, int age, bool minTRUEmaxFALSE, Dictionary<eiyo, double> err)
                {
                    int za = master.column("属性と年代");
                    List<List<string>> rows = master.rows.Values.ToList();
                    // Row labels have the form 属性|age, and the predicate accepts every row. So the
                    // label with the largest age not above the given age wins: A|18 for age 25
                    // when A|18 and A|30 exist.
                    int r = textbag.agelookup(rows.Select(row => textbag.cell(row, za)).ToList(), zokusei + "|", age, i => true);
                    if (r < 0) return err;
                    Dictionary<eiyo, double> dic = new Dictionary<eiyo, double>();
                    foreach (eiyo e in three_eiyo)
                    {
                        // Each nutrient's column is found by its name. "20_30" gives 20 for the
                        // minimum and 30 for the maximum, and a missing or blank cell leaves the
                        // nutrient out.
                        double value = textbag.number(textbag.cell(rows[r], master.column(e.name)), minTRUEmaxFALSE);
                        if (!double.IsNaN(value)) dic[e] = value;
                    }
                    return dic;
                }
            }

            public static class SPECIFIED_TANI_ENERGY
            {
                public static Dictionary<eiyo, double> specified_tani_energy(textbag master)
                {
                    int name = master.column("栄養素名"), unit = master.column("単位"), kcal = master.column("１単位あたりkcal");
                    Dictionary<eiyo, double> dic = new Dictionary<eiyo, double>();
                    foreach (List<string> row in master.rows.Values)
                    {
                        double value = textbag.number(textbag.cell(row, kcal), true);
                        // A later row with the same name and unit replaces the earlier value.
                        if (!double.IsNaN(value)) dic[new eiyo(textbag.cell(row, name), textbag.cell(row, unit))] = value;
                    }
                    return dic;
                }
            }
        }

        public static class FIVE_EIYO//ビタミン　ミネラル
        {
            /// <summary>
            /// absolutely reads the rows without a 参照栄養素. relative reads the rows that have one and
            /// scales them by anothereiyo. Both go through read.
            /// </summary>
            public static Dictionary<eiyo, double> absolutely(textbag master, string zokusei, bool Fe_less, int age, bool minTRUEmaxFALSE
                , Dictionary<eiyo, double> err)
            {
                return read(master, zokusei, Fe_less, age, minTRUEmaxFALSE, null, err);
            }
            //参照栄養素1単位あたりの値 × anothereiyo
            public static Dictionary<eiyo, double> relative(textbag master, string zokusei, bool Fe_less, int age, bool minTRUEmaxFALSE
                , Dictionary<eiyo, double> anothereiyo, Dictionary<eiyo, double> err)
            {
                return read(master, zokusei, Fe_less, age, minTRUEmaxFALSE, anothereiyo, err);
            }

            //セル先頭の目印（だん性、女性|、加算属性、鉄少）を除く
            static string nomarker(string cell)
            {
                // Skips leading characters up to the first digit, '.', '_' or '-', so "x3.5_10"
                // becomes "3.5_10".
                int i = 0;
                while (i < cell.Length && (cell[i] < '0' || cell[i] > '9') && "._-".IndexOf(cell[i]) < 0) i++;
                return cell.Substring(i);
            }
            static Dictionary<eiyo, double> read(textbag master, string zokusei, bool Fe_less, int age, bool minTRUEmaxFALSE
                , Dictionary<eiyo, double> anothereiyo, Dictionary<eiyo, double> err)
            {
                // A column titled 加算属性|属性 marks an addition. In that case this single column is
                // read for every row instead of an age column.
                int addition = master.column("加算属性|" + zokusei);
                // With neither an addition column nor any 属性|age column, the 属性 is unknown and err
                // is returned.
                if (addition < 0 && !master.title.Any(t => t.StartsWith(zokusei + "|"))) return err;
                Dictionary<eiyo, double> dic = new Dictionary<eiyo, double>();
                if (addition >= 0 && anothereiyo != null) return dic;//付加量は参照栄養素によらない

                int name = master.column("栄養素名"), unit = master.column("単位");
                int refname = master.column("参照栄養素"), refunit = master.column("参照栄養素単位");
                foreach (List<string> row in master.rows.Values)
                {
                    eiyo reference = new eiyo(textbag.cell(row, refname), textbag.cell(row, refunit));
                    // Outside addition mode, rows with an empty reference are read only for
                    // absolute values, and rows with a reference only for relative values.
                    if (addition < 0 && (reference.name.Length == 0) != (anothereiyo == null)) continue;

                    int i = addition;
                    // With Fe_less, the iron-low columns are tried first, and the plain 属性 columns
                    // serve as the fallback when none of them has a value.
                    if (i < 0 && Fe_less) i = textbag.agelookup(master.title, zokusei + "(鉄分少な目)|", age, c => textbag.hasvalue(nomarker(textbag.cell(row, c))));
                    if (i < 0) i = textbag.agelookup(master.title, zokusei + "|", age, c => textbag.hasvalue(nomarker(textbag.cell(row, c))));
                    // When no column matched, i is -1, so cell returns an empty string, the value
                    // is NaN and the row is dropped.
                    double value = textbag.number(nomarker(textbag.cell(row, i)), minTRUEmaxFALSE);

                    double per;
                    // Relative values are scaled by the given amount of the reference nutrient:
                    // 0.5 per unit with 60 units gives 30. A reference absent from anothereiyo
                    // drops the row.
                    if (anothereiyo != null) value = anothereiyo.TryGetValue(reference, out per) ? value * per : double.NaN;
                    if (!double.IsNaN(value)) dic[new eiyo(textbag.cell(row, name), textbag.cell(row, unit))] = value;
                }
                return dic;
            }
        }
    }
}
