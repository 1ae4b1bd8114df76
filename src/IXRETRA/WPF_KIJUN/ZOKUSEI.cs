/*
 * Loads the attribute table, which pairs each attribute with its addition names, from
 * ISO_5218/ISO_5218.csv under a root folder. The file is seeded when it reads as null or empty,
 * and the parsed bag is cached in a static field. zokuseiANDaddition passes the bag to KIJUN to
 * build a name-to-list map. SAVE writes a timestamped backup, then rewrites the file from the bag.
 */
using System;
using System.Collections.Generic;
using SOLRIDOR_NETstandard;

namespace IXRETRA
{
    public static partial class WPF_KIJUN
    {
        public static class ZOKUSEI
        {
            static textbag obj = null;
            /// <summary>
            /// Loads at most once; after that, central is ignored.
            /// </summary>
            static textbag MASTER(string central)
            {
                if (obj == null)
                {
                    string folder = central + System.IO.Path.DirectorySeparatorChar.ToString() + "ISO_5218";
                    if (System.IO.Directory.Exists(folder) == false) System.IO.Directory.CreateDirectory(folder);
                    string filePath = folder + System.IO.Path.DirectorySeparatorChar.ToString() + "ISO_5218.csv";

                    string text = WPF_GENERIC.STRING.fileTOtext(filePath);
                    if (text == null || text.Equals(""))
                    {
                        // The third column lists additions separated by '|' and starting with a
                        // '|'; it is empty for the row keyed 1.
                        WPF_GENERIC.VOID.textTOfile(filePath, ",属性,加算属性（配列変換）\r\n" +
                                                                    "1,だん性,\r\n" +
                                                                    "2,女性,|妊娠初期|妊娠中期|妊娠後期|授乳");
                        text = WPF_GENERIC.STRING.fileTOtext(filePath);
                    }
                    obj = new textbag();
                    obj.set(text);
                }
                return obj;
            }

            /// <summary>
            /// Any exception on the way is caught and returned as false; null or empty output from
            /// the bag also returns false after the backup is written.
            /// </summary>
            static bool SAVE(string central)
            {
                try
                {
                    string folder = central + System.IO.Path.DirectorySeparatorChar.ToString() + "ISO_5218";
                    string filePath = folder + System.IO.Path.DirectorySeparatorChar.ToString() + "ISO_5218.csv";
                    string originaltext = WPF_GENERIC.STRING.fileTOtext(filePath);
                    string backfolder = folder + System.IO.Path.DirectorySeparatorChar.ToString() + "Backup";
                    if (System.IO.Directory.Exists(backfolder) == false) System.IO.Directory.CreateDirectory(backfolder);
                    // The backup name is a 14-digit local timestamp, year through second, followed
                    // by ZOKUSEI.csv, so successive saves keep separate backups unless two fall in
                    // the same second.
                    string backpath = backfolder + System.IO.Path.DirectorySeparatorChar.ToString() + DateTime.Now.ToString("yyyyMMddHHmmss") + "ZOKUSEI.csv";
                    WPF_GENERIC.VOID.textTOfile(backpath, originaltext);
                    string text = WPF_GENERIC.STRING.fileTOtext(filePath);
                    string save = MASTER(central).save(text);
                    if (save == null || save.Equals("")) return false;
                    WPF_GENERIC.VOID.textTOfile(filePath, save);
                    return true;
                }
                catch
                {
                    return false;
                }
            }

            /// <summary>
            /// The boolean goes to KIJUN with the cached bag, and KIJUN builds the returned map.
            /// </summary>
            public static Dictionary<string, List<string>> zokuseiANDaddition(string central, bool zokuseiTOaddition)
            {
                return KIJUN.ZOKUSEI.zokuseiANDaddition(MASTER(central), zokuseiTOaddition);
            }
        }
    }
}
