/*
 * Supplies the per-age energy accumulation table, read once from
 * KCAL_AccumulationEnergy/KCAL_AccumulationEnergy.csv under a root folder and cached in a static
 * field. MASTER creates the folder, seeds the file with a built-in table when it reads as null or
 * empty, and parses it. AccumulationEnergy hands the cached bag to KIJUN for the lookup. SAVE
 * backs up the file and rewrites it from the cached bag.
 */
using System;
using SOLRIDOR_NETstandard;

namespace IXRETRA
{
    public static partial class WPF_KIJUN
    {
        public static partial class KCAL
        {
            public static class ACCUMULATION_ENERGY
            {
                static textbag obj = null;
                /// <summary>
                /// Unlike the EIYO loader, this calls set with the text alone, so parsing uses
                /// textbag's own defaults. After the first call the central argument is ignored.
                /// </summary>
                static textbag MASTER(string central)
                {
                    if (obj == null)
                    {
                        string folder = "KCAL_AccumulationEnergy";
                        string file = "KCAL_AccumulationEnergy.csv";
                        // Header row with an empty first cell, then one row per age from 1 to 18
                        // in ascending order. Each row has one value under each of two attribute
                        // columns plus a source column, e.g. the age-10 row gives 40 and 30.
                        string defaulttext = ",だん性,女性,出典\r\n" +
                                            "1,20,15,厚生労働省「日本人の食事摂取基準（２０１５年版）策定検討会報告書」７０ページ\r\n" +
                                            "3,10,10,厚生労働省「日本人の食事摂取基準（２０１５年版）策定検討会報告書」７０ページ\r\n" +
                                            "6,15,20,厚生労働省「日本人の食事摂取基準（２０１５年版）策定検討会報告書」７０ページ\r\n" +
                                            "8,25,30,厚生労働省「日本人の食事摂取基準（２０１５年版）策定検討会報告書」７０ページ\r\n" +
                                            "10,40,30,厚生労働省「日本人の食事摂取基準（２０１５年版）策定検討会報告書」７０ページ\r\n" +
                                            "12,20,25,厚生労働省「日本人の食事摂取基準（２０１５年版）策定検討会報告書」７０ページ\r\n" +
                                            "15,10,10,厚生労働省「日本人の食事摂取基準（２０１５年版）策定検討会報告書」７０ページ\r\n" +
                                            "18,0,0,厚生労働省「日本人の食事摂取基準（２０１５年版）策定検討会報告書」７０ページ";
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
                /// Has no try/catch, so file errors propagate to the caller. The backup name is
                /// fixed, so each call replaces the previous backup.
                /// </summary>
                static bool SAVE(string central)
                {
                    string folder = "KCAL_AccumulationEnergy";
                    string file = "KCAL_AccumulationEnergy.csv";
                    string backupfolder = "Backup";
                    string backupfile = "KCAL_AccumulationEnergy.csv";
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
                    // The file is read again after the backup, so save receives the same text that
                    // was just copied.
                    string text = WPF_GENERIC.STRING.fileTOtext(filepath);
                    save = t.save(text);
                    // Null or empty output returns false before the main file is overwritten; the
                    // backup written above stays.
                    if (save == null || save.Equals("")) return false;
                    WPF_GENERIC.VOID.textTOfile(filepath, save);
                    return true;
                }

                /// <summary>
                /// The bag loads before KIJUN runs, so the first call also creates the folder and
                /// seed file.
                /// </summary>
                public static double AccumulationEnergy(string central, string zokusei, int age)
                {
                    return KIJUN.KCAL.ACCUMULATION_ENERGY.AccumulationEnergy(MASTER(central), zokusei, age);
                }
            }
        }
    }
}
