/*
 * Groups the tables behind the three-macronutrient calculations: protein figures,
 * percent-of-energy ranges and kcal per unit. Each is a nested class with its own CSV under the
 * root folder and its own static cache. The shared MMASTER creates the folder, seeds the file when
 * it reads as null or empty, and parses it with an explicit layout. dicdiretary_reference_intakes
 * gathers the percent, per-unit and EIYO bags and hands all three to KIJUN.
 */
using System;
using System.Collections.Generic;
using SOLRIDOR_NETstandard;

namespace IXRETRA
{
    public static partial class WPF_KIJUN
    {
        public static partial class THREE_EIYO//たんぱく質　脂質　炭水化物
        {
            /// <summary>
            /// Same load sequence as EIYO's MMASTER: join central, folder and file, create the
            /// folder if missing, seed and reread the file when it is null or empty, then parse
            /// with the given layout. It returns a new bag on every call, so caching is left to the
            /// nested classes' static fields.
            /// </summary>
            static textbag MMASTER(string central, string folder, string file, string defaulttext, int titlerow, int startrow, int keycolumn, string rowkugiri, string columnkugiri, string outkugiri, string outkugiri2)
            {
                string dir = central + System.IO.Path.DirectorySeparatorChar.ToString() + folder;
                if (System.IO.Directory.Exists(dir) == false) System.IO.Directory.CreateDirectory(dir);
                string filepath = dir + System.IO.Path.DirectorySeparatorChar.ToString() + file;
                string text = WPF_GENERIC.STRING.fileTOtext(filepath);
                if (text == null || text.Equals(""))
                {
                    WPF_GENERIC.VOID.textTOfile(filepath, defaulttext);
                    text = WPF_GENERIC.STRING.fileTOtext(filepath);
                }
                textbag t = new textbag();
                t.set(text, titlerow, startrow, keycolumn, rowkugiri, columnkugiri, outkugiri, outkugiri2);
                return t;
            }
            /// <summary>
            /// Writes the current file to backupfolder/backupfile, then replaces the file with the
            /// bag's output. False means either empty output or a caught exception; if the backup
            /// step was reached, the backup is already on disk.
            /// </summary>
            static bool SSAVE(textbag HSbag, string central, string folder, string file
                , string backupfolder, string backupfile)
            {
                try
                {
                    string dir = central + System.IO.Path.DirectorySeparatorChar.ToString() + folder;
                    if (System.IO.Directory.Exists(dir) == false) System.IO.Directory.CreateDirectory(dir);
                    string filepath = dir + System.IO.Path.DirectorySeparatorChar.ToString() + file;

                    string originaltext = WPF_GENERIC.STRING.fileTOtext(filepath);
                    string backfolder = dir + System.IO.Path.DirectorySeparatorChar.ToString() + backupfolder;
                    if (System.IO.Directory.Exists(backfolder) == false) System.IO.Directory.CreateDirectory(backfolder);
                    WPF_GENERIC.VOID.textTOfile(backfolder + System.IO.Path.DirectorySeparatorChar.ToString() + backupfile, originaltext);
                    string save = HSbag.save(originaltext);
                    if (save == null || save.Equals("")) return false;
                    WPF_GENERIC.VOID.textTOfile(filepath, save);
                    return true;
                }
                catch
                {
                    return false;
                }
            }

            /// <summary>
            /// Each of the three bags loads and caches on first use, so the first call may create
            /// three folders and seed files. kcal, attribute, age and the min/max flag go to KIJUN
            /// with the bags.
            /// </summary>
            public static Dictionary<eiyo, double> dicdiretary_reference_intakes(string central
                                                                    , double kcal, string HSzokusei, int HSage, bool minTRUEmaxFALSE)
            {
                textbag HSpercent = PERCENT_ENERGY.MASTER_PUBLIC(central);
                textbag HStani = SPECIFIED_TANI_ENERGY.MASTER_PUBLIC(central);
                textbag HSeiyo = EIYO.MASTER_PUBLIC(central);
                return KIJUN.THREE_EIYO.dicdiretary_reference_intakes(HSpercent, HStani, HSeiyo, kcal, HSzokusei, HSage, minTRUEmaxFALSE);
            }

            /// <summary>
            /// Protein table, loaded with the explicit layout shared by the other nested tables.
            /// </summary>
            public static class PROTEIN//たんぱく質
            {
                static textbag obj = null;
                static textbag MASTER(string central)
                {
                    if (obj == null)
                    {
                        // Second-column keys take the form age|attribute, e.g. 10| followed by the
                        // attribute. The header lists reference weight, weight gain, body protein
                        // percent, protein accumulation, accumulation efficiency, maintenance need
                        // and use efficiency, then a source column.
                        string text = ",年代と属性,参照体重,体重増加量,体たんぱく質％,たんぱく質蓄積量,蓄積効率％,たんぱく質維持必要量,利用効率％,出典\r\n" +
                                        "01,1|だん性,11.5,2.1,13.2,0.064,40,0.67,70,厚生労働省「日本人の食事摂取基準（２０１５年版）の概要　９４ページ\r\n" +
                                        "02,3|だん性,16.5,2.1,14.7,0.05,40,0.67,70,厚生労働省「日本人の食事摂取基準（２０１５年版）の概要　９４ページ\r\n" +
                                        "03,6|だん性,22.2,2.7,15.5,0.051,40,0.67,70,厚生労働省「日本人の食事摂取基準（２０１５年版）の概要　９４ページ\r\n" +
                                        "04,8|だん性,28,3.2,14.5,0.046,40,0.67,70,厚生労働省「日本人の食事摂取基準（２０１５年版）の概要　９４ページ\r\n" +
                                        "05,10|だん性,35.6,4.7,13.9,0.05,40,0.67,75,厚生労働省「日本人の食事摂取基準（２０１５年版）の概要　９４ページ\r\n" +
                                        "06,12|だん性,49,5.1,13.9,0.039,40,0.67,80,厚生労働省「日本人の食事摂取基準（２０１５年版）の概要　９４ページ\r\n" +
                                        "07,15|だん性,59.7,2,15,0.014,40,0.67,85,厚生労働省「日本人の食事摂取基準（２０１５年版）の概要　９４ページ\r\n" +
                                        "08,1|女性,0,2.2,13,0.07,40,0.67,70,厚生労働省「日本人の食事摂取基準（２０１５年版）の概要　９４ページ\r\n" +
                                        "09,3|女性,1,2.1,14.1,0.051,40,0.67,70,厚生労働省「日本人の食事摂取基準（２０１５年版）の概要　９４ページ\r\n" +
                                        "10,6|女性,9,2.5,14.1,0.045,40,0.67,70,厚生労働省「日本人の食事摂取基準（２０１５年版）の概要　９４ページ\r\n" +
                                        "11,8|女性,4,3.4,13.7,0.046,40,0.67,70,厚生労働省「日本人の食事摂取基準（２０１５年版）の概要　９４ページ\r\n" +
                                        "12,10|女性,36.3,5.1,14.6,0.057,40,0.67,75,厚生労働省「日本人の食事摂取基準（２０１５年版）の概要　９４ページ\r\n" +
                                        "13,12|女性,47.5,3,14.8,0.026,40,0.67,80,厚生労働省「日本人の食事摂取基準（２０１５年版）の概要　９４ページ\r\n" +
                                        "14,15|女性,51.9,0.7,11.9,0.004,40,0.67,85,厚生労働省「日本人の食事摂取基準（２０１５年版）の概要　９４ページ";
                        obj = WPF_KIJUN.THREE_EIYO.MMASTER(central, "THREE_EIYO_Protein", "THREE_EIYO_Protein.csv", text, 0, 1, 0, "\r\n", ",", "=", "-");
                    }
                    return obj;
                }
                public static double protein_accumulation(string central
                                                            , string zokusei, int age, bool minTRUEMaxFALSE
                                                            , double HSweight, double weight_oneyearplus, double body_protein_percent, double err)
                {
                    // The bag returned here is discarded and none goes to KIJUN, so this call only
                    // makes sure the protein CSV exists and is cached; every figure comes from the
                    // arguments.
                    MASTER(central);
                    return KIJUN.THREE_EIYO.PROTEIN.protein_accumulation(zokusei, age, minTRUEMaxFALSE, HSweight, weight_oneyearplus, body_protein_percent, err);
                }
                public static double protein_requied(string central
                                                        , string zokusei, int age, bool minTRUEmaxFALSE, double protein_accumulation, double protein_accumulation_efficiencyPercent, double protein_keep, double protein_keep_efficencyPercent, double HSweight, double err)
                {
                    // As above, the load has only a file side effect. The callee is
                    // protein_requied_gramme, and HSweight moves to fourth place in its argument
                    // list.
                    MASTER(central);
                    return KIJUN.THREE_EIYO.PROTEIN.protein_requied_gramme(zokusei, age, HSweight, minTRUEmaxFALSE, protein_accumulation, protein_accumulation_efficiencyPercent, protein_keep, protein_keep_efficencyPercent, err);
                }
            }

            /// <summary>
            /// Table of each macronutrient's share of total energy by attribute and age.
            /// </summary>
            public static class PERCENT_ENERGY//総エネルギー量に対する栄養素割合
            {
                static textbag obj = null;
                static textbag MASTER(string central)
                {
                    if (obj == null)
                    {
                        // Keys are attribute|age, the reverse order of the protein table's keys,
                        // with ages 1 and 18. Each value cell holds two numbers joined by an
                        // underscore, e.g. 13_20 for protein, and the saturated fat cell is empty
                        // for the age-1 rows.
                        string text = ",属性と年代,たんぱく質,脂質,炭水化物,飽和脂肪酸\r\n" +
                                        "1,だん性|1,13_20,20_30,50_65,\r\n" +
                                        "2,だん性|18,13_20,20_30,50_65,0_7\r\n" +
                                        "3,女性|1,13_20,20_30,50_65,\r\n" +
                                        "4,女性|18,13_20,20_30,50_65,0_7";
                        obj = WPF_KIJUN.THREE_EIYO.MMASTER(central, "THREE_EIYO_PercentEnergy", "THREE_EIYO_PercentEnergy.csv", text, 0, 1, 0, "\r\n", ",", "=", "-");
                    }
                    return obj;
                }

                /// <summary>
                /// Returns the same cached instance that percent_energy uses.
                /// </summary>
                public static textbag MASTER_PUBLIC(string central) { return MASTER(central); }

                public static Dictionary<eiyo, double> percent_energy(string central
                                            , List<eiyo> three_eiyo, string zokusei, int age, bool minTRUEmaxFALSE, Dictionary<eiyo, double> err)
                {
                    // The nutrient list, attribute, age, flag and err dictionary go to KIJUN
                    // unchanged with the cached bag.
                    return KIJUN.THREE_EIYO.PERCENT_ENERGY.percent_energy(MASTER(central), three_eiyo, zokusei, age, minTRUEmaxFALSE, err);
                }
            }//属性, 成人年齢, 最小 or 最大, 3栄養素群(4定数)
            
            /// <summary>
            /// Table of energy per unit amount for the macronutrients.
            /// </summary>
            public static class SPECIFIED_TANI_ENERGY//1単位あたりのエネルギー量指定
            {
                static textbag obj = null;
                static textbag MASTER(string central)
                {
                    if (obj == null)
                    {
                        // Values are kcal per gram, e.g. 9 for fat and 4 for carbohydrate.
                        string text = ",栄養素名,単位,１単位あたりkcal\r\n" +
                                        "1,たんぱく質,g,4\r\n" +
                                        "2,脂質,g,9\r\n" +
                                        "3,飽和脂肪酸,g,9\r\n" +
                                        "4,炭水化物,g,4";
                        obj = WPF_KIJUN.THREE_EIYO.MMASTER(central, "THREE_EIYO_SpecifiedTaniEnergy", "THREE_EIYO_SpecifiedTaniEnergy.csv", text, 0, 1, 0, "\r\n", ",", "=", "-");
                    }
                    return obj;
                }

                public static textbag MASTER_PUBLIC(string central) { return MASTER(central); }

                /// <summary>
                /// Loads the cached bag and lets KIJUN turn it into a nutrient-to-kcal dictionary.
                /// </summary>
                public static Dictionary<eiyo, double> specified_tani_energy(string central)
                {
                    return KIJUN.THREE_EIYO.SPECIFIED_TANI_ENERGY.specified_tani_energy(MASTER(central));
                }
            }//たんぱく質 脂質 飽和脂肪酸 炭水化物 1単位あたり
        }
    }
}
