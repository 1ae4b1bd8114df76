/*
 * Keeps one lazily loaded textbag of METS data, read from METS.csv in a METS folder under the
 * given root path, and seeds that file with default content when it is missing or empty. The
 * public methods hand this cached bag to the matching SOLRIDOR_NETstandard.SPORTS.METS lookup, so
 * the first call loads the file and later calls reuse it. SAVE keeps a timestamped copy of the
 * file, then writes back the text produced by the cached bag.
 */
using System;
using System.IO;
using System.Collections.Generic;
namespace IXRETRA
{
    public static class WPF_SPORTS
    {
        public static class METS
        {
            /// <summary>
            /// Shared cache, set once by MASTER and never reset here, so the HScentral given on
            /// later calls does not change which file is used.
            /// </summary>
            static SOLRIDOR_NETstandard.textbag obj;
            static SOLRIDOR_NETstandard.textbag MASTER(string HScentral)
            {
                if (obj == null)
                {
                    string pathHScentral = HScentral + @"\" + @"METS";
                    // The folder is created first so the default file can be written into it.
                    if (!Directory.Exists(pathHScentral)) { Directory.CreateDirectory(pathHScentral); }
                    string pathMETS = pathHScentral + @"\" + "METS.csv";
                    string fileMETS = WPF_GENERIC.STRING.fileTOtext(pathMETS, "");
                    // Null and empty text both lead to writing the defaults; the file is then read
                    // again so the bag parses what is actually on disk.
                    if (fileMETS == null || fileMETS.Equals(""))
                    {
                        WPF_GENERIC.VOID.textTOfile(pathMETS, SOLRIDOR_NETstandard.SPORTS.METS.DEFAULT());
                        fileMETS = WPF_GENERIC.STRING.fileTOtext(pathMETS, "");
                    }
                    obj = new SOLRIDOR_NETstandard.textbag();
                    obj.set(fileMETS, 0, 1, 0, "\r\n", "|", "=", "-");
                }
                return obj;
            }
            static bool SAVE(string HScentral)
            {
                // Any exception ends the save with false instead of reaching the caller.
                try
                {
                    string pathHScentral = HScentral + @"\" + @"METS";
                    string pathMETS = pathHScentral + @"\" + "METS.csv";
                    // The stamp has one-second resolution, so two saves within the same second
                    // produce the same backup name.
                    string pathMETSbackup = pathHScentral + @"\" + "Backup" + @"\" + DateTime.Now.ToString("yyyyMMddHHmmss") + "_METS.csv";

                    string fileMETS_original = WPF_GENERIC.STRING.fileTOtext(pathMETS, "");
                    WPF_GENERIC.VOID.textTOfile(pathMETSbackup, fileMETS_original);

                    string fileMETS_OBJ = WPF_GENERIC.STRING.fileTOtext(pathMETS, "");
                    string fileMETS_BAG = MASTER(HScentral).save(fileMETS_OBJ, "");
                    // An empty result from the bag returns false and leaves METS.csv as it was.
                    if (fileMETS_BAG == null || fileMETS_BAG.Equals("")) { return false; }
                    WPF_GENERIC.VOID.textTOfile(pathMETS, fileMETS_BAG);

                    return true;
                }
                catch { return false; }
            }
            /// <summary>
            /// Each wrapper goes through MASTER, so whichever is called first may create the folder
            /// and the file on disk.
            /// </summary>
            public static Dictionary<string, int> BIGSMLtoCODE(string HScentral, string HSkugiri)
            {
                return SOLRIDOR_NETstandard.SPORTS.METS.BIGSMLtoCODE(MASTER(HScentral), HSkugiri);
            }
            public static string codeTOkind(string HScentral, int code, bool bigTRUEsmlFALSE)
            {
                return SOLRIDOR_NETstandard.SPORTS.METS.codeTOkind(MASTER(HScentral), code, bigTRUEsmlFALSE);
            }
            public static Dictionary<int, string> codeTOkind_dictionary(string HScentral, bool bigTRUEsmlFALSE)
            {
                return SOLRIDOR_NETstandard.SPORTS.METS.codeTOkind_dictionary(MASTER(HScentral), bigTRUEsmlFALSE);
            }
            public static double codeTOmets(string HScentral, int code, double err)
            {
                return SOLRIDOR_NETstandard.SPORTS.METS.codeTOmets(MASTER(HScentral), code, err);
            }
            public static Dictionary<int, double> codeTOmets_dictionary(string HScentral)
            {
                return SOLRIDOR_NETstandard.SPORTS.METS.codeTOmets_dictionary(MASTER(HScentral));
            }
            public static Dictionary<string, List<string>> BIGKINDtoSMLKIND(string HScentral)
            {
                return SOLRIDOR_NETstandard.SPORTS.METS.BIGKINDtoSMLKIND(MASTER(HScentral));
            }
        }
    }
}
