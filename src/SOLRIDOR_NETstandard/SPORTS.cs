/*
 * Lookups in a METs table of physical activities keyed by integer code. Each row has a big
 * category, a small category and a METs value. The helpers build a dictionary from the table on
 * every call, so each single-code lookup rebuilds the whole map.
 */
using System.Collections.Generic;
using System.Linq;

namespace SOLRIDOR_NETstandard
{
    public static class SPORTS
    {
        public static class METS
        {
            //厚生労働省「健康づくりのための身体活動基準2013」参考資料（改訂版 身体活動のメッツ表）より
            public static string DEFAULT()
            {
                // Columns are separated by '|' and the first heading is empty, so this text must
                // be loaded with '|' as the column delimiter and the key in column 0.
                return "|大分類|小分類|メッツ\r\n" +
                       "1|歩行|普通歩行（67m/分）|3.0\r\n" +
                       "2|歩行|速歩（94m/分）|4.3\r\n" +
                       "3|走行|ジョギング|7.0\r\n" +
                       "4|走行|ランニング（134m/分）|8.3\r\n" +
                       "5|自転車|自転車に乗る（16km/時未満、通勤）|4.0\r\n" +
                       "6|家事|掃除機をかける|3.3";
            }

            //大分類 + kugiri + 小分類 → code
            public static Dictionary<string, int> BIGSMLtoCODE(textbag master, string kugiri)
            {
                Dictionary<int, string> big = master.keyTOcell("大分類"), sml = master.keyTOcell("小分類");
                Dictionary<string, int> dic = new Dictionary<string, int>();
                // Joins both categories with kugiri into one key. When two codes share the same
                // pair, the one enumerated last overwrites the other. With kugiri ":",
                // "歩行:速歩（94m/分）" maps to 2.
                foreach (int code in big.Keys) dic[big[code] + kugiri + sml[code]] = code;
                return dic;
            }
            public static string codeTOkind(textbag master, int code, bool bigTRUEsmlFALSE)
            {
                string value;
                // An unknown code gives an empty string.
                return codeTOkind_dictionary(master, bigTRUEsmlFALSE).TryGetValue(code, out value) ? value : "";
            }
            public static Dictionary<int, string> codeTOkind_dictionary(textbag master, bool bigTRUEsmlFALSE)
            {
                return master.keyTOcell(bigTRUEsmlFALSE ? "大分類" : "小分類");
            }
            public static double codeTOmets(textbag master, int code, double err)
            {
                double value;
                return codeTOmets_dictionary(master).TryGetValue(code, out value) ? value : err;
            }
            public static Dictionary<int, double> codeTOmets_dictionary(textbag master)
            {
                Dictionary<int, double> dic = new Dictionary<int, double>();
                foreach (KeyValuePair<int, string> p in master.keyTOcell("メッツ"))
                {
                    // Codes whose METs cell is not a number are left out, so codeTOmets returns
                    // err for them.
                    double mets = GENERIC.DOUBLE.strTOdbl(p.Value, double.NaN);
                    if (!double.IsNaN(mets)) dic[p.Key] = mets;
                }
                return dic;
            }
            public static Dictionary<string, List<string>> BIGKINDtoSMLKIND(textbag master)
            {
                Dictionary<int, string> sml = master.keyTOcell("小分類");
                // Small categories are listed under their big category in the order the codes are
                // enumerated, for example 走行 → ジョギング, ランニング（134m/分）.
                return master.keyTOcell("大分類").GroupBy(p => p.Value)
                    .ToDictionary(g => g.Key, g => g.Select(p => sml[p.Key]).ToList());
            }
        }
    }
}
