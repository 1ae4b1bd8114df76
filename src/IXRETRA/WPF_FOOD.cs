/*
 * Follows the dish wrapper's lazily cached master pattern for the food master, stored as FOOD.csv
 * in a FOOD folder under central. MASTER loads it once through MMASTER, seeding the file from
 * FOOD.DEFAULT() when it is missing or empty. The public lookups hand that cached bag to the FOOD
 * routines in the shared library. MASTER_PUBLIC exposes the bag itself so WPF_DISH can build
 * dishes against food data. SSAVE backs up the current file before overwriting it with the
 * serialized bag.
 */
using System;
using System.Collections.Generic;
using SOLRIDOR_NETstandard;

namespace IXRETRA
{
    public static class WPF_FOOD
    {
        #region メンバー変数
        /// <summary>
        /// Cached food bag, built on the first MASTER call and reused for every later central
        /// value.
        /// </summary>
        private static textbag obj;
        #endregion
        #region private
        private static textbag MMASTER(string central
            ,string folder,string file,string defaulttext
            ,int titlerow,int startrow,int keycolumn,string rowkugiri,string columnkugiri,string outkugiri,string outkugiri2)
        {
            //フォルダ作成
            string foldername = central + @"\" + folder;
            if (!System.IO.Directory.Exists(foldername))
            {
                System.IO.Directory.CreateDirectory(foldername);
            }
            //ファイル作成
            string filename = foldername + @"\" + file;
            string HS = WPF_GENERIC.STRING.fileTOtext(filename, "");
            // Null or empty text counts as no file, so the default text is written and read back.
            if (HS == null || HS.Equals(""))
            {
                WPF_GENERIC.VOID.textTOfile(filename, defaulttext);
                HS = WPF_GENERIC.STRING.fileTOtext(filename, "");
            }

            textbag obj = new textbag();
            obj.set(HS, titlerow, startrow, keycolumn, rowkugiri, columnkugiri, outkugiri, outkugiri2);

            return obj;

        }
        private static bool SSAVE(string central, string folder, string file, string backupfolder, string backupfile)
        {
            try
            {
                //フォルダ作成
                string foldername = central + @"\" + folder;
                if (!System.IO.Directory.Exists(foldername))
                {
                    System.IO.Directory.CreateDirectory(foldername);
                }
                //ファイル作成
                string filename = foldername + @"\" + file;
                string HS = WPF_GENERIC.STRING.fileTOtext(filename, "");

                //バックアップ用フォルダ作成
                string foldername2 = foldername + @"\" + backupfolder;
                if (!System.IO.Directory.Exists(foldername2))
                {
                    System.IO.Directory.CreateDirectory(foldername2);
                }
                //既存ファイルのバックアップ取得
                WPF_GENERIC.VOID.textTOfile(foldername2 + @"\" + backupfile, HS);

                string HS2 = MASTER(central).save(HS, "");
                // A null or empty serialization leaves FOOD.csv unchanged and returns false.
                if (HS2 == null || HS2.Equals(""))
                {
                    return false;
                }
                WPF_GENERIC.VOID.textTOfile(filename, HS2);

                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion
        #region Private
        private static textbag MASTER(string central)
        {
            if (obj == null)
            {
                // File layout: title row 0, data from row 2, key in column 1, rows split on CRLF
                // and columns on commas; the last two separators go to textbag.set as they stand.
                obj = MMASTER(central, "FOOD", "FOOD.csv", FOOD.DEFAULT(),
                    0 /*+1*/, 2 /*+1*/, 1 /*+1*/, "\r\n", ",", "=", "-");//子子親構造
            }
            return obj;
        }
        private static bool SAVE(string central)
        {
            return SSAVE(central
                , "FOOD"
                , "FOOD.csv"
                , DISH.BACKUP_FOLDERNAME
                , System.DateTime.Now.ToString("yyyyMMddHHmmss") + "_FOOD.csv");
        }

        #endregion
        #region public
        /// <summary>
        /// Returns the cached bag, loading it first if no call has built it yet.
        /// </summary>
        public static textbag MASTER_PUBLIC(string central)
        {
            return MASTER(central);
        }
        public static food item_food(string central,int key)
        {
            return FOOD.item_food(MASTER(central), key);
        }
        public static Dictionary<string, int> nameTOcode(string central)
        {
            return FOOD.nameTOcode(MASTER(central));
        }
        public static Dictionary<int, string> codeTOname(string central)
        {
            return FOOD.codeTOname(MASTER(central));
        }
        #endregion


    }
}
