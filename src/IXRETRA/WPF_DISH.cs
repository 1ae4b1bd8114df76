/*
 * Keeps one in-memory textbag of the dish master, loaded lazily from a text file under a central
 * folder, and offers lookups and additions over it. MASTER builds the bag on first use through
 * MMASTER, which creates the folder and seeds the file with default text when it is missing or
 * empty. Later calls return the cached bag whatever central is passed. SAVE and SSAVE first copy
 * the current file into a timestamped backup and then overwrite the file with the bag's serialized
 * text. Dish lookup also loads the food master from WPF_FOOD.
 */
using System;
using System.Collections.Generic;
using System.Web;
using SOLRIDOR_NETstandard;

namespace IXRETRA
{
    public static class WPF_DISH
    {
        #region Private
        #region construct
        /// <summary>
        /// Cached dish bag shared by every method here; it stays null until the first MASTER call.
        /// </summary>
        private static textbag obj;
        private static textbag MMASTER(string central
            , string folder, string file, string defaulttext
            , int titlerow, int startrow, int keycolumn, string rowkugiri, string columnkugiri, string outkugiri, string outkugiri2)
        {
            //フォルダ作成
            string foldername = central + @"\" + folder;
            if (!System.IO.Directory.Exists(foldername))
            {
                System.IO.Directory.CreateDirectory(foldername);
            }
            //ファイル作成
            string filename = foldername + @"\" + file;
            // A read that yields null or empty text is treated as a missing file: the default text
            // is written and read back, so the bag is always built from what is on disk.
            string HS = WPF_GENERIC.STRING.fileTOtext(filename, "");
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

                // The bag serializes itself against the current on-disk text; a null or empty
                // result leaves the main file untouched and reports false.
                string HS2 = MASTER(central).save(HS, "");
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
        private static textbag MASTER(string central)
        {
            if (obj == null)
            {
                // Only the first call's central decides which folder is read; every layout value
                // comes from DISH in the shared library.
                obj = MMASTER(central, DISH.FOLDERNAME, DISH.FILENAME, SOLRIDOR_NETstandard.DISH.DEFALULT,
                    DISH.TITLEROW/*+1*/, DISH.STARTROW/*+1*/, DISH.KEYCOLUMN/*+1*/, DISH.ROWKUGIRI, DISH.COLUMNKUGIRI, DISH.OUTKUGIRI, DISH.OUTKUGIRI2);//子子親構造
            }
            return obj;
        }
        private static bool SAVE(string central)
        {
            try
            {
                //バックアップ用のファイルをコピー
                return SSAVE(central
                    , DISH.FOLDERNAME
                    , DISH.FILENAME
                    , DISH.BACKUP_FOLDERNAME
                    , System.DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + DISH.BACKUP_FILENAME);
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #endregion

        #region Public
        public static bool SAVE_PUBLIC(string central)
        {
            return SAVE(central);
        }
      
        public static bool add_dish(string central, int code_newINTMIN, dish HSdish, bool issave)
        {
            try
            {
                //master
                textbag master_dish = MASTER(central);
                //add
                if (SOLRIDOR_NETstandard.DISH.add_dish(ref master_dish, code_newINTMIN, HSdish) == false)
                {
                    return false;
                }
                //save
                if (issave == true)
                {
                    return SAVE(central);
                }
                else
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// key+namelist（nulldefaultは空文字）できる限りこれを使う
        /// </summary>
        /// <param name="central"></param>
        /// <returns></returns>
        public static Dictionary<int, string> codeTOname(string central)
        {
            return DISH.codeTOname(MASTER(central));
        }
        public static Dictionary<string, int> nameTOcode(string central)
        {
            return DISH.nameTOcode(MASTER(central));
        }
        public static dish item_dish(string central,int key,dish err)
        {
            textbag master = MASTER(central);
            //food
            textbag master_food = WPF_FOOD.MASTER_PUBLIC(central);
            return SOLRIDOR_NETstandard.DISH.item_dish(master, master_food, key, err);
        }

        #endregion
    }
}
