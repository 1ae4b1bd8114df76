/*
 * Supplies the default per-weight value table by attribute and age, read once from
 * KCAL_ZOKUSEI_TO_BMSdefault/KCAL_ZOKUSEI_TO_BMSdefault.csv under a root folder and cached in a
 * static field. The loader seeds the file when it reads as null or empty and parses it with
 * textbag's default layout. ZOKUSEItoBMSdefault passes the cached bag, attribute, age and err to
 * KIJUN. SAVE keeps one backup and rewrites the file from the bag.
 */
using System;
using SOLRIDOR_NETstandard;

namespace IXRETRA
{
    public static partial class WPF_KIJUN
    {
        public static partial class KCAL
        {
            public static class ZOKUSEI_TO_BMSdefault
            {
                //厚生労働省「日本人の食事摂取基準（２０１５年版）の概要　１０ページ
                static textbag obj = null;
                /// <summary>
                /// Loads at most once, so later central values and later file edits are ignored.
                /// </summary>
                static textbag MASTER(string central)
                {
                    if (obj == null)
                    {
                        string folder = "KCAL_ZOKUSEI_TO_BMSdefault";
                        string file = "KCAL_ZOKUSEI_TO_BMSdefault.csv";
                        // One row per attribute, keyed 1 and 2, with the header's numeric columns
                        // being ages 1 to 70; e.g. the row keyed 1 holds 54.8 under age 3.
                        string defaulttext = ",属性,1,3,6,8,10,12,15,18,30,50,70\r\n" +
                                            "1,だん性,61,54.8,44.3,40.8,37.4,31,27,24,22.3,21.5,21.5\r\n" +
                                            "2,女性,59.7,52.2,41.9,38.3,34.8,29.6,25.3,22.1,21.7,20.7,20.7";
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
                /// Writes the backup before asking the bag for output, and returns false without
                /// touching the main file when that output is null or empty.
                /// </summary>
                static bool SAVE(string central)
                {
                    string folder = "KCAL_ZOKUSEI_TO_BMSdefault";
                    string file = "KCAL_ZOKUSEI_TO_BMSdefault.csv";
                    string backupfolder = "Backup";
                    string backupfile = "KCAL_ZOKUSEI_TO_BMSdefault.csv";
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
                /// Loading the bag here also creates the folder and seed file on first use.
                /// </summary>
                public static double ZOKUSEItoBMSdefault(string central, string zokusei, int age, double err)
                {
                    return KIJUN.KCAL.ZOKUSEI_TO_BMSdefault.ZOKUSEItoBMSdefault(MASTER(central), zokusei, age, err);
                }
            }
        }
    }
}
