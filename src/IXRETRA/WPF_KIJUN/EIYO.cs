/*
 * Serves the nutrient master table as a textbag held in a static field. It is read from
 * EIYO/EIYO.csv under a caller-given root folder, and the file is seeded with a built-in nutrient
 * list when it is missing or empty. MMASTER creates the folder, reads the file, seeds and rereads
 * it when needed, and parses it. MASTER wraps MMASTER with the cache. The public methods hand the
 * cached bag to the matching KIJUN.EIYO list builders. SSAVE copies the current file to a backup
 * before replacing it with text produced by a bag.
 */
using System;
using System.Collections.Generic;
using SOLRIDOR_NETstandard;

namespace IXRETRA
{
    public static partial class WPF_KIJUN
    {
        /// <summary>
        /// Every caller shares one parsed table, because all state lives in the single static field
        /// below.
        /// </summary>
        public static class EIYO
        {
            /// <summary>
            /// Holds the parsed nutrient CSV; it stays null until the first MASTER call and is
            /// never reset here, so once it is filled, the central argument of later calls has no
            /// effect and later edits to the file are not reread.
            /// </summary>
            static textbag obj = null;
            /// <summary>
            /// Builds a new textbag from folder/file under central. Path parts are joined with the
            /// platform separator, so central "root", folder "EIYO" and file "EIYO.csv" give
            /// root/EIYO/EIYO.csv where the separator is '/'. The folder is created when absent,
            /// and the layout arguments go to textbag.set unchanged.
            /// </summary>
            static textbag MMASTER(string central, string folder, string file, string defaulttext, int titlerow, int startrow, int keycolumn, string rowkugiri, string columnkugiri, string outkugiri, string outkugiri2)
            {
                string dir = central + System.IO.Path.DirectorySeparatorChar.ToString() + folder;
                if (System.IO.Directory.Exists(dir) == false) System.IO.Directory.CreateDirectory(dir);
                string filepath = dir + System.IO.Path.DirectorySeparatorChar.ToString() + file;
                string text = WPF_GENERIC.STRING.fileTOtext(filepath);
                // A null or empty read counts as no data: the default text is written and then
                // read back, so the bag is always built from what the file actually holds, not
                // from defaulttext directly.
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
            /// Saves a bag back to folder/file and first keeps the previous contents in
            /// backupfolder/backupfile inside the same folder. The caller fixes the backup name, so
            /// each save overwrites the last backup. Returns true only when new text was written;
            /// any exception is swallowed and reported as false.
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
                    // The backup is written before the bag is asked for new text, so it exists
                    // even when the save below is refused.
                    WPF_GENERIC.VOID.textTOfile(backfolder + System.IO.Path.DirectorySeparatorChar.ToString() + backupfile, originaltext);
                    // The bag builds its output from the file's current text; null or empty output
                    // returns false and leaves the main file untouched.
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
            /// Loads the shared nutrient bag on first use with these settings: row 0 as the title
            /// row, data from row 1, the key in column 0, CRLF between rows, commas between
            /// columns, and "=" and "-" as the two output separators.
            /// </summary>
            static textbag MASTER(string central)
            {
                if (obj == null)
                {
                    // Seed table, written only when EIYO.csv is missing or empty. It has a header
                    // row keyed 00, then rows 01 to 72 with name, unit and category; the category
                    // is blank for some rows, and every row ends in a comma, leaving an empty last
                    // column.
                    string text = "00,栄養素名,単位,栄養素種類,\r\n" +
                                    "01,野菜等グラム数(0以外副菜扱い),g,,\r\n" +
                                    "02,エネルギー,kcal,エネルギー,\r\n" +
                                    "03,エネルギー,kJ,エネルギー,\r\n" +
                                    "04,水分,g,,\r\n" +
                                    "05,たんぱく質,g,タンパク質,\r\n" +
                                    "06,アミノ酸組成によるたんぱく質,g,タンパク質,\r\n" +
                                    "07,イソロイシン,mg,アミノ酸,\r\n" +
                                    "08,ロイシン,mg,アミノ酸,\r\n" +
                                    "09,リシン,mg,アミノ酸,\r\n" +
                                    "10,(含硫)メチオニン,mg,アミノ酸,\r\n" +
                                    "11,(含硫)シスチン,mg,アミノ酸,\r\n" +
                                    "12,(芳香族)フェニルアラニン,mg,アミノ酸,\r\n" +
                                    "13,(芳香族)チロシン,mg,アミノ酸,\r\n" +
                                    "14,トレオニン（スレオニン）,mg,アミノ酸,\r\n" +
                                    "15,トリプトファン,mg,アミノ酸,\r\n" +
                                    "16,バリン,mg,アミノ酸,\r\n" +
                                    "17,ヒスチジン,mg,アミノ酸,\r\n" +
                                    "18,アルギニン,mg,アミノ酸,\r\n" +
                                    "19,アラニン,mg,アミノ酸,\r\n" +
                                    "20,アスパラギン酸,mg,アミノ酸,\r\n" +
                                    "21,グルタミン酸,mg,アミノ酸,\r\n" +
                                    "22,グリシン,mg,アミノ酸,\r\n" +
                                    "23,プロリン,mg,アミノ酸,\r\n" +
                                    "24,セリン,mg,アミノ酸,\r\n" +
                                    "25,脂質,g,脂質,\r\n" +
                                    "26,脂質のトリアシルグリセロール当量,g,脂質,\r\n" +
                                    "27,炭水化物,g,糖質,\r\n" +
                                    "28,灰分,g,,\r\n" +
                                    "29,ナトリウム,mg,ミネラル,\r\n" +
                                    "30,カリウム,mg,ミネラル,\r\n" +
                                    "31,カルシウム,mg,ミネラル,\r\n" +
                                    "32,マグネシウム,mg,ミネラル,\r\n" +
                                    "33,リン,mg,ミネラル,\r\n" +
                                    "34,鉄,mg,ミネラル,\r\n" +
                                    "35,亜鉛,mg,ミネラル,\r\n" +
                                    "36,銅,mg,ミネラル,\r\n" +
                                    "37,マンガン,mg,ミネラル,\r\n" +
                                    "38,ヨウ素,μg,ミネラル,\r\n" +
                                    "39,セレン,μg,ミネラル,\r\n" +
                                    "40,クロム,μg,ミネラル,\r\n" +
                                    "41,モリブデン,μg,ミネラル,\r\n" +
                                    "42,ビタミンＡ（レチノール）,μg,ビタミン,\r\n" +
                                    "43,ビタミンＡ（αカロテン）,μg,ビタミン,\r\n" +
                                    "44,ビタミンＡ（βカロテン）,μg,ビタミン,\r\n" +
                                    "45,ビタミンＡ（β－クリプトキサンチン）,μg,ビタミン,\r\n" +
                                    "46,ビタミンＡ（β－カロテン当量）,μg,ビタミン,\r\n" +
                                    "47,ビタミンＡ（レチノール当量）,μg,ビタミン,\r\n" +
                                    "48,ビタミンＤ,μg,ビタミン,\r\n" +
                                    "49,ビタミンＥ（α－トコフェノール）,mg,ビタミン,\r\n" +
                                    "50,ビタミンＥ（β－トコフェノール）,mg,ビタミン,\r\n" +
                                    "51,ビタミンＥ（γ－トコフェノール）,mg,ビタミン,\r\n" +
                                    "52,ビタミンＥ（δ－トコフェノール）,mg,ビタミン,\r\n" +
                                    "53,ビタミンＫ,μg,ビタミン,\r\n" +
                                    "54,ビタミンＢ１,mg,ビタミン,\r\n" +
                                    "55,ビタミンＢ２,mg,ビタミン,\r\n" +
                                    "56,ナイアシン,mg,ビタミン,\r\n" +
                                    "57,ビタミンＢ６,mg,ビタミン,\r\n" +
                                    "58,ビタミンＢ１２,μg,ビタミン,\r\n" +
                                    "59,葉酸,μg,ビタミン,\r\n" +
                                    "60,パントテン酸,mg,ビタミン,\r\n" +
                                    "61,ビオチン,μg,ビタミン,\r\n" +
                                    "62,ビタミンＣ,mg,ビタミン,\r\n" +
                                    "63,飽和脂肪酸,g,脂質,\r\n" +
                                    "64,一価不飽和脂肪酸,g,脂質,\r\n" +
                                    "65,多価不飽和脂肪酸,g,脂質,\r\n" +
                                    "66,コレステロール,mg,脂質,\r\n" +
                                    "67,食物繊維（水溶性）,g,,\r\n" +
                                    "68,食物繊維（不溶性）,g,,\r\n" +
                                    "69,食物繊維（総量）,g,,\r\n" +
                                    "70,食塩相当量,g,ミネラル,\r\n" +
                                    "71,n-6系脂肪酸,g,脂質,\r\n" +
                                    "72,n-3系脂肪酸,g,脂質,";
                    obj = MMASTER(central, "EIYO", "EIYO.csv", text, 0, 1, 0, "\r\n", ",", "=", "-");
                }
                return obj;
            }

            /// <summary>
            /// Exposes the cached bag itself so code such as
            /// THREE_EIYO.dicdiretary_reference_intakes can pass it on; all callers receive the
            /// same instance.
            /// </summary>
            public static textbag MASTER_PUBLIC(string central) { return MASTER(central); }

            /// <summary>
            /// The three list methods differ only in which KIJUN.EIYO routine they call, and each
            /// first forces the master to load.
            /// </summary>
            public static List<eiyo> three_eiyolist(string central)
            {
                return KIJUN.EIYO.three_eiyolist(MASTER(central));
            }
            public static List<eiyo> vitaminlist(string central)
            {
                return KIJUN.EIYO.vitaminlist(MASTER(central));
            }
            public static List<eiyo> minerallist(string central)
            {
                return KIJUN.EIYO.minerallist(MASTER(central));
            }
        }
    }
}
