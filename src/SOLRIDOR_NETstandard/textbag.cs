/*
 * In-memory table parsed from delimited text: a title row, the header lines before the data start,
 * and data rows keyed by the integer in the key column. set must be called first because it fixes
 * the delimiters and start row that save and the lookups rely on. The static helpers read cells
 * without throwing, split range cells, and pick columns or rows by age heading.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SOLRIDOR_NETstandard
{
    /// <summary>
    /// マスタファイルの表：見出し行と、キー列の整数で引くデータ行
    /// </summary>
    public class textbag
    {
        internal List<string> title = new List<string>();
        internal List<List<string>> head = new List<List<string>>();//startrowより前の行
        /// <summary>
        /// Sorted by key, so enumeration and save follow ascending codes whatever the order in the
        /// text.
        /// </summary>
        internal SortedDictionary<int, List<string>> rows = new SortedDictionary<int, List<string>>();
        internal int keycolumn;
        internal string outkugiri, outkugiri2;
        string rowkugiri, columnkugiri;
        /// <summary>
        /// Stays -1 until set runs, and save returns err while it is -1.
        /// </summary>
        int startrow = -1;

        public void set(string text, int titlerow = 0, int startrow = 1, int keycolumn = 0
            , string rowkugiri = "\r\n", string columnkugiri = ",", string outkugiri = "=", string outkugiri2 = "-")
        {
            this.startrow = startrow;
            this.keycolumn = keycolumn;
            this.rowkugiri = rowkugiri;
            this.columnkugiri = columnkugiri;
            this.outkugiri = outkugiri;
            this.outkugiri2 = outkugiri2;
            title = new List<string>();
            head = new List<List<string>>();
            rows = new SortedDictionary<int, List<string>>();

            // A null text gives a single empty line.
            string[] lines = (text ?? "").Split(new string[] { rowkugiri }, StringSplitOptions.None);
            for (int i = 0; i < lines.Length; i++)
            {
                List<string> cells = lines[i].Split(new string[] { columnkugiri }, StringSplitOptions.None).ToList();
                // The title row is also kept in head when titlerow is below startrow.
                if (i == titlerow) title = cells;
                int key;
                // Data lines whose key cell is not an integer, such as blank lines, are dropped,
                // and a repeated key keeps the last line. "01088" is stored under 1088.
                if (i < startrow) head.Add(cells);
                else if (int.TryParse(cell(cells, keycolumn), NumberStyles.Integer, CultureInfo.InvariantCulture, out key)) rows[key] = cells;
            }
        }

        public string save(string text, string err = "")
        {
            if (startrow < 0) return err;
            // The header lines come from the text passed in, not from head. The stored rows follow
            // them in key order.
            List<string> lines = (text ?? "").Split(new string[] { rowkugiri }, StringSplitOptions.None).Take(startrow).ToList();
            lines.AddRange(rows.Values.Select(row => string.Join(columnkugiri, row)));
            return string.Join(rowkugiri, lines);
        }

        internal int column(string name)
        {
            // Returns -1 when no title matches, and cell reads that column as an empty string.
            return title.IndexOf(name);
        }
        /// <summary>キー → 見出しtitleの列のセル</summary>
        internal Dictionary<int, string> keyTOcell(string title)
        {
            int c = column(title);
            return rows.ToDictionary(p => p.Key, p => cell(p.Value, c));
        }
        internal static string cell(List<string> row, int column)
        {
            // Out-of-range columns, including -1, read as empty, so short rows never throw.
            return 0 <= column && column < row.Count ? row[column] : "";
        }
        /// <summary>"a_b"はminTRUEmaxFALSEでaかb、数値でない側は値なし(NaN)</summary>
        internal static double number(string cell, bool minTRUEmaxFALSE)
        {
            string[] side = cell.Split('_');
            // "20_30" gives 20 for the minimum and 30 for the maximum, "25" gives 25 for both, and
            // "_30" gives NaN for the minimum.
            return GENERIC.DOUBLE.strTOdbl(side.Length == 1 || minTRUEmaxFALSE ? side[0] : side[1], double.NaN);
        }
        internal static bool hasvalue(string cell)
        {
            // True when either side of the cell is a number.
            return !double.IsNaN(number(cell, true)) || !double.IsNaN(number(cell, false));
        }
        /// <summary>見出し prefix+年齢 のうち、年齢がage以下で値のある最大のものの位置（なければ-1）</summary>
        internal static int agelookup(IList<string> titles, string prefix, int age, Func<int, bool> hasvalue)
        {
            int found = -1, best = int.MinValue, a;
            for (int i = 0; i < titles.Count; i++)
            {
                // NumberStyles.None accepts only digits, so "18" qualifies while "-1", " 18" and
                // "18歳" do not. With headings 1, 3 and 6 and age 5, the 3 column wins, and among
                // equal ages the first one found is kept.
                if (titles[i].StartsWith(prefix, StringComparison.Ordinal)
                    && int.TryParse(titles[i].Substring(prefix.Length), NumberStyles.None, CultureInfo.InvariantCulture, out a)
                    && a <= age && a > best && hasvalue(i))
                {
                    best = a;
                    found = i;
                }
            }
            return found;
        }
    }
}
