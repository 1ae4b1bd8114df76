/*
 * Supplies the activity-level multiplier table by age, read once from
 * KCAL_AccumulationLevel/KCAL_AccumulationLevel.csv under a root folder and cached in a static
 * field. MASTER creates the folder, seeds the file when it reads as null or empty, and parses it
 * with textbag's default layout. Accumulation_level passes the cached bag, age and level to KIJUN.
 * SAVE backs up the file under a fixed name and then rewrites it from the bag.
 */
using System;
using SOLRIDOR_NETstandard;

namespace IXRETRA
{
    public static partial class WPF_KIJUN
    {
        public static partial class KCAL
        {
            public static class ACCUMULATION_LEVEL
            {
                static textbag obj = null;
                /// <summary>
                /// Once obj is set, this returns it as is, so the file is read at most once and
                /// later central values are not used.
                /// </summary>
                static textbag MASTER(string central)
                {
                    if (obj == null)
                    {
                        string folder = "KCAL_AccumulationLevel";
                        string file = "KCAL_AccumulationLevel.csv";
                        // The header names a source column, then value columns 1, 2 and 3. The
                        // age-1 and age-3 rows hold a number only in column 2 and -.-- in the
                        // others. The rows from age 6 up fill all three columns, e.g. age 8 gives
                        // 1.4, 1.6 and 1.8.
                        string defaulttext = ",出典,1,2,3\r\n" +
                                            "1,厚生労働省「日本人の食事摂取基準（２０１５年版）策定検討会報告書」６９ページ,-.--,1.35,-.--\r\n" +
                                            "3,厚生労働省「日本人の食事摂取基準（２０１５年版）策定検討会報告書」６９ページ,-.--,1.45,-.--\r\n" +
                                            "6,厚生労働省「日本人の食事摂取基準（２０１５年版）策定検討会報告書」６９ページ,1.35,1.55,1.75\r\n" +
                                            "8,厚生労働省「日本人の食事摂取基準（２０１５年版）策定検討会報告書」６９ページ,1.4,1.6,1.8\r\n" +
                                            "10,厚生労働省「日本人の食事摂取基準（２０１５年版）策定検討会報告書」６９ページ,1.45,1.65,1.85\r\n" +
                                            "12,厚生労働省「日本人の食事摂取基準（２０１５年版）策定検討会報告書」６９ページ,1.5,1.7,1.9\r\n" +
                                            "15,厚生労働省「日本人の食事摂取基準（２０１５年版）策定検討会報告書」６９ページ,1.55,1.75,1.95\r\n" +
                                            "18,コトバンク,1.50,1.75,2.00\r\n" +
                                            "70,コトバンク,1.45,1.70,1.95";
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
                /// Backs up the current file, then writes the bag's output over it. Returns false
                /// only for null or empty output; exceptions are not caught here.
                /// </summary>
                static bool SAVE(string central)
                {
                    string folder = "KCAL_AccumulationLevel";
                    string file = "KCAL_AccumulationLevel.csv";
                    string backupfolder = "Backup";
                    string backupfile = "KCAL_AccumulationLevel.csv";
                    string dir = central + System.IO.Path.DirectorySeparatorChar.ToString() + folder;
                    if (System.IO.Directory.Exists(dir) == false) System.IO.Directory.CreateDirectory(dir);
                    string filepath = dir + System.IO.Path.DirectorySeparatorChar.ToString() + file;
                    string save;
                    string backfolder = dir + System.IO.Path.DirectorySeparatorChar.ToString() + backupfolder;
                    if (System.IO.Directory.Exists(backfolder) == false) System.IO.Directory.CreateDirectory(backfolder);
                    string backpath = backfolder + System.IO.Path.DirectorySeparatorChar.ToString() + backupfile;
                    // The backup is written before the bag produces output, so it survives a
                    // refused save; the fixed name means only the latest copy is kept.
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
                /// age and level are passed unchanged; the table's value columns are headed 1, 2
                /// and 3.
                /// </summary>
                public static double Accumulation_level(string central, int age, int level)
                {
                    return KIJUN.KCAL.ACCUMULATION_LEVEL.Accumulation_level(MASTER(central), age, level);
                }
            }
        }
    }
}
