/*
 * Food and dish records read from textbag tables, with built-in default CSV text for each. FOOD
 * turns one food row into a food whose nutrient values are per 100 g. DISH parses the ingredient
 * list of a dish row into such foods with their gram amounts, or writes a dish back as a new row.
 * The code-to-name maps are rebuilt from the table on every call.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SOLRIDOR_NETstandard
{
    public class food
    {
        public int code;//食品番号
        public string name;//食品名
        public double grams;
        /// <summary>
        /// The keys combine the nutrient name from the title row with the unit from the second
        /// header row.
        /// </summary>
        public Dictionary<eiyo, double> eiyo = new Dictionary<eiyo, double>();//100gあたり
    }

    public static class FOOD
    {
        //日本食品標準成分表2015年版（七訂）より（可食部100gあたり）
        public static string DEFAULT()
        {
            // The second line holds the unit of each column, and item_food reads it as the second
            // head row, so this text must be loaded with a startrow of at least 2. Codes such as
            // "01088" are stored as the integer key 1088.
            return "食品群,食品番号,食品名,エネルギー,たんぱく質,脂質,炭水化物,食塩相当量\r\n" +
                   ",,,kcal,g,g,g,g\r\n" +
                   "01,01088,こめ　［水稲めし］　精白米　うるち米,168,2.5,0.3,37.1,0\r\n" +
                   "04,04032,だいず　［豆腐・油揚げ類］　木綿豆腐,72,6.6,4.2,1.6,0\r\n" +
                   "06,06061,キャベツ　結球葉　生,23,1.3,0.2,5.2,0\r\n" +
                   "12,12004,鶏卵　全卵　生,151,12.3,10.3,0.3,0.4\r\n" +
                   "17,17045,米みそ　淡色辛みそ,192,12.5,6.0,21.9,12.4";
        }

        /// <summary>
        /// Returns null for an unknown code. For example, the rice row yields エネルギー 168 kcal and
        /// 食塩相当量 0 g, with grams set to 100.
        /// </summary>
        public static food item_food(textbag master, int key)
        {
            List<string> row;
            if (!master.rows.TryGetValue(key, out row)) return null;
            int name = master.column("食品名");
            // Without a second header row, every unit is an empty string.
            List<string> unit = master.head.Count > 1 ? master.head[1] : new List<string>();
            food item = new food { code = key, name = textbag.cell(row, name), grams = 100 };
            // Every column after 食品名 that parses as a number becomes a nutrient entry. Blank or
            // text cells are skipped, so a food lists only the values it has.
            for (int i = name + 1; i < master.title.Count; i++)
            {
                double value = GENERIC.DOUBLE.strTOdbl(textbag.cell(row, i), double.NaN);
                if (!double.IsNaN(value)) item.eiyo[new eiyo(master.title[i], textbag.cell(unit, i))] = value;
            }
            return item;
        }
        public static Dictionary<int, string> codeTOname(textbag master)
        {
            return master.keyTOcell("食品名");
        }
        public static Dictionary<string, int> nameTOcode(textbag master)
        {
            // A name shared by several codes keeps only the first code met in its group, so each
            // name maps to exactly one code.
            return codeTOname(master).GroupBy(p => p.Value).ToDictionary(g => g.Key, g => g.First().Key);
        }
    }

    public class dish
    {
        public int code;
        public string name;//料理名
        public List<food> foods = new List<food>();//gramsは料理中の量
    }

    public static class DISH
    {
        public const string FOLDERNAME = "DISH";
        public const string FILENAME = "DISH.csv";
        public const string BACKUP_FOLDERNAME = "Backup";
        public const string BACKUP_FILENAME = "DISH.csv";
        public const int TITLEROW = 0;
        public const int STARTROW = 1;
        public const int KEYCOLUMN = 0;
        public const string ROWKUGIRI = "\r\n";
        public const string COLUMNKUGIRI = ",";
        public const string OUTKUGIRI = "=";
        public const string OUTKUGIRI2 = "-";
        //食品は「食品番号=グラム数」を「-」でつなぐ
        public const string DEFALULT = ",料理名,食品\r\n" +
                                       "1,ごはん,1088=150\r\n" +
                                       "2,卵かけごはん,1088=150-12004=50\r\n" +
                                       "3,豆腐のみそ汁,4032=30-17045=12";

        /// <summary>
        /// Returns err instead of a partial dish when the key is missing or any ingredient fails:
        /// an unknown food code, a pair without '=', or a gram amount that is not a number. An
        /// empty ingredient cell gives a dish with no foods. For example, "1088=150-12004=50" gives
        /// rice at 150 g and egg at 50 g, and code 1088 matches the key parsed from "01088".
        /// </summary>
        public static dish item_dish(textbag master, textbag master_food, int key, dish err)
        {
            List<string> row;
            if (!master.rows.TryGetValue(key, out row)) return err;
            dish item = new dish { code = key, name = textbag.cell(row, master.column("料理名")) };
            string foods = textbag.cell(row, master.column("食品"));
            if (foods.Length == 0) return item;
            foreach (string pair in foods.Split(new string[] { master.outkugiri2 }, System.StringSplitOptions.None))
            {
                string[] code_grams = pair.Split(new string[] { master.outkugiri }, System.StringSplitOptions.None);
                food f = FOOD.item_food(master_food, GENERIC.INTEGER.strTOint(code_grams[0], int.MinValue));
                if (f == null || code_grams.Length < 2) return err;
                // Overwrites the 100 g default set by item_food, while the nutrient values stay
                // per 100 g.
                f.grams = GENERIC.DOUBLE.strTOdbl(code_grams[1], double.NaN);
                if (double.IsNaN(f.grams)) return err;
                item.foods.Add(f);
            }
            return item;
        }
        //int.MinValueなら次の番号、ほかはその番号で追加（番号が使用済み、料理名なしはfalse）
        public static bool add_dish(ref textbag master, int code_newINTMIN, dish HSdish)
        {
            // Only the in-memory rows change; textbag.save must be called to keep the dish.
            if (HSdish == null || string.IsNullOrEmpty(HSdish.name)) return false;
            textbag bag = master;//ラムダ式ではrefを使えない
            // rows is sorted by key, so Keys.Last() is the largest code. With codes 1, 2 and 3 the
            // new dish gets 4, and an empty table starts at 1.
            int code = code_newINTMIN != int.MinValue ? code_newINTMIN : bag.rows.Count == 0 ? 1 : bag.rows.Keys.Last() + 1;
            if (bag.rows.ContainsKey(code)) return false;

            // The row gets one empty cell per title column, so the title must contain the 料理名 and
            // 食品 columns.
            List<string> row = bag.title.Select(t => "").ToList();
            row[bag.keycolumn] = code.ToString();
            row[bag.column("料理名")] = HSdish.name;
            // Grams are written in the invariant culture so that item_dish can parse them back
            // with strTOdbl.
            row[bag.column("食品")] = string.Join(bag.outkugiri2
                , HSdish.foods.Select(f => f.code + bag.outkugiri + f.grams.ToString(CultureInfo.InvariantCulture)));
            bag.rows[code] = row;
            HSdish.code = code;
            return true;
        }
        public static Dictionary<int, string> codeTOname(textbag master)
        {
            return master.keyTOcell("料理名");
        }
        public static Dictionary<string, int> nameTOcode(textbag master)
        {
            return codeTOname(master).GroupBy(p => p.Value).ToDictionary(g => g.Key, g => g.First().Key);
        }
    }
}
