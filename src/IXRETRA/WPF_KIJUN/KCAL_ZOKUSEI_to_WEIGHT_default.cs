/*
 * Supplies the default body weight table by attribute and age, read once from
 * KCAL_ZOKUSEItoWEIGHTdefault/KCAL_ZOKUSEItoWEIGHTdefault.csv under a root folder and cached in a
 * static field. The loader seeds the file when it reads as null or empty and parses it with
 * textbag's default layout. ZOKUSEItoWEIGHTdefault hands the cached bag, attribute, age and err to
 * KIJUN. SAVE keeps one backup copy and rewrites the file from the bag.
 */
using System;
using SOLRIDOR_NETstandard;

namespace IXRETRA
{
    public static partial class WPF_KIJUN
    {
        public static partial class KCAL
        {
            public static class ZOKUSEI_TO_WEIGHT_default
            {
                //厚生労働省「日本人の食事摂取基準（２０１５年版）の概要　９ページ
                static textbag obj = null;
                /// <summary>
                /// The folder name differs in spelling from the BMS table's folder, so the two
                /// tables never share a directory.
                /// </summary>
                static textbag MASTER(string central)
                {
                    if (obj == null)
                    {
                        string folder = "KCAL_ZOKUSEItoWEIGHTdefault";
                        string file = "KCAL_ZOKUSEItoWEIGHTdefault.csv";
                        // Same shape as the BMS table: attribute rows keyed 1 and 2 under age
                        // columns 1 to 70, e.g. the row keyed 2 holds 50 under age 18.
                        string defaulttext = ",属性,1,3,6,8,10,12,15,18,30,50,70\r\n" +
                                            "1,だん性,11.5,16.5,22.2,28,35.6,49,59.7,63.2,68.5,65.3,60.6\r\n" +
                                            "2,女性,11,16.1,21.9,27.4,36.3,47.5,51.9,50,53.1,53,49.5";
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
                /// Each call overwrites Backup/KCAL_ZOKUSEItoWEIGHTdefault.csv; exceptions are not
                /// caught.
                /// </summary>
                static bool SAVE(string central)
                {
                    string folder = "KCAL_ZOKUSEItoWEIGHTdefault";
                    string file = "KCAL_ZOKUSEItoWEIGHTdefault.csv";
                    string backupfolder = "Backup";
                    string backupfile = "KCAL_ZOKUSEItoWEIGHTdefault.csv";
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
                /// The bag loads first and then passes to KIJUN together with the attribute, age
                /// and err.
                /// </summary>
                public static double ZOKUSEItoWEIGHTdefault(string central, string zokusei, int age, double err)
                {
                    return KIJUN.KCAL.ZOKUSEI_TO_WEIGHT_default.ZOKUSEItoWEIGHTdefault(MASTER(central), zokusei, age, err);
                }
            }
        }
    }
}
