/*
 * Supplies the extra-energy table for addition attributes, read once from
 * KCAL_AdditionEnergy/KCAL_AdditionEnergy.csv under a root folder and cached in a static field.
 * The loader seeds the file when it reads as null or empty and parses it with textbag's default
 * layout. ADDITION_energy hands the bag, the attribute-to-addition map, both names and err to
 * KIJUN. SAVE backs up and rewrites the file from the cached bag.
 */
using System;
using System.Collections.Generic;
using SOLRIDOR_NETstandard;

namespace IXRETRA
{
    public static partial class WPF_KIJUN
    {
        public static partial class KCAL
        {
            public static class ADDITION_ENERGY
            {
                static textbag obj = null;
                /// <summary>
                /// Returns the cached bag; after the first call, neither the file nor a different
                /// central is consulted again.
                /// </summary>
                static textbag MASTER(string central)
                {
                    if (obj == null)
                    {
                        string folder = "KCAL_AdditionEnergy";
                        string file = "KCAL_AdditionEnergy.csv";
                        // Rows are keyed 1 to 4, each with an addition name, a source, a default
                        // value and columns 1 to 3. In the seed, each row repeats one number
                        // across those four value cells, e.g. 250 for row 2.
                        string defaulttext = ",加算属性,出典,デフォルト値,1,2,3\r\n" +
                                            "1,妊娠初期,厚生労働省「日本人の食事摂取基準（２０１５年版）の概要　７３ページ,50,50,50,50\r\n" +
                                            "2,妊娠中期,厚生労働省「日本人の食事摂取基準（２０１５年版）の概要　７３ページ,250,250,250,250\r\n" +
                                            "3,妊娠後期,厚生労働省「日本人の食事摂取基準（２０１５年版）の概要　７３ページ,450,450,450,450\r\n" +
                                            "4,授乳,厚生労働省「日本人の食事摂取基準（２０１５年版）の概要　７３ページ,350,350,350,350";
                        string dir = central + System.IO.Path.DirectorySeparatorChar.ToString() + folder;
                        if (System.IO.Directory.Exists(dir) == false) System.IO.Directory.CreateDirectory(dir);
                        string filepath = dir + System.IO.Path.DirectorySeparatorChar.ToString() + file;
                        string text = WPF_GENERIC.STRING.fileTOtext(filepath);
                        if (text == null || text.Equals(""))
                        {
                            WPF_GENERIC.VOID.textTOfile(filepath, defaulttext);
                            text = WPF_GENERIC.STRING.fileTOtext(filepath);
                        }
                        obj = new textbag();
                        obj.set(text);
                    }
                    return obj;
                }

                /// <summary>
                /// Copies the file to Backup/KCAL_AdditionEnergy.csv, overwriting any earlier copy,
                /// then rewrites the file from the bag. Null or empty output returns false;
                /// exceptions propagate.
                /// </summary>
                static bool SAVE(string central)
                {
                    string folder = "KCAL_AdditionEnergy";
                    string file = "KCAL_AdditionEnergy.csv";
                    string backupfolder = "Backup";
                    string backupfile = "KCAL_AdditionEnergy.csv";
                    string dir = central + System.IO.Path.DirectorySeparatorChar.ToString() + folder;
                    if (System.IO.Directory.Exists(dir) == false) System.IO.Directory.CreateDirectory(dir);
                    string filepath = dir + System.IO.Path.DirectorySeparatorChar.ToString() + file;
                    string save;
                    string backfolder = dir + System.IO.Path.DirectorySeparatorChar.ToString() + backupfolder;
                    if (System.IO.Directory.Exists(backfolder) == false) System.IO.Directory.CreateDirectory(backfolder);
                    string backpath = backfolder + System.IO.Path.DirectorySeparatorChar.ToString() + backupfile;
                    string originaltext = WPF_GENERIC.STRING.fileTOtext(filepath);
                    WPF_GENERIC.VOID.textTOfile(backpath, originaltext);
                    textbag t = MASTER(central);
                    string text = WPF_GENERIC.STRING.fileTOtext(filepath);
                    save = t.save(text);
                    if (save == null || save.Equals("")) return false;
                    WPF_GENERIC.VOID.textTOfile(filepath, save);
                    return true;
                }

                /// <summary>
                /// The map, both names and err go to KIJUN unchanged, along with the bag loaded
                /// first.
                /// </summary>
                public static double ADDITION_energy(string central, Dictionary<string, List<string>> zokuseiTOaddition, string zokusei, string addition, double err)
                {
                    return KIJUN.KCAL.ADDITION_ENERGY.ADDITION_energy(MASTER(central), zokuseiTOaddition
                 , zokusei, addition, err);
                }
            }
        }
    }
}
