/*
 * Exercises the food, dish and METs masters, through the folder-level WPF_ helpers on the shared
 * central folder and through FOOD, DISH and textbag on text held in memory. Dish tests that write
 * the file check the text written, the timestamped backup, and that a fresh application domain
 * reads the new dish back. The METs edit goes through Central.Edited, with a first read in this
 * domain before the file changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SOLRIDOR_NETstandard;
using Xunit;

namespace IXRETRA.Tests
{
    public class MasterTests
    {
        readonly string c = Central.Path;

        // 1. foods

        [Fact]
        public void A_food_gives_its_name_and_nutrients_per_100_g()
        {
            // An item food comes at 100 grams, its nutrients keyed by eiyo.
            food rice = WPF_FOOD.item_food(c, 1088);
            Assert.Equal("こめ　［水稲めし］　精白米　うるち米", rice.name);
            Assert.Equal(100, rice.grams);
            Assert.Equal(168, rice.eiyo[new eiyo("エネルギー", "kcal")]);
            Assert.Equal(2.5, rice.eiyo[new eiyo("たんぱく質", "g")]);
            Assert.Equal("鶏卵　全卵　生", WPF_FOOD.codeTOname(c)[12004]);
            Assert.Equal(12004, WPF_FOOD.nameTOcode(c)["鶏卵　全卵　生"]);
            // An unknown code gives null, not an error value.
            Assert.Null(WPF_FOOD.item_food(c, 99999));
        }

        // 2. dishes

        [Fact]
        public void An_added_dish_is_saved_with_a_backup_and_read_back_by_a_new_process()
        {
            string folder = c + "\\" + DISH.FOLDERNAME, file = folder + "\\" + DISH.FILENAME;
            // int.MinValue below asks for the next code, which is one past the largest.
            int next = WPF_DISH.codeTOname(c).Keys.Max() + 1;
            string old = File.ReadAllText(file);
            // The backup name is stamped to the second; before and after bracket the write so
            // either second matches.
            string before = DateTime.Now.ToString("yyyyMMddHHmmss");
            dish breakfast = new dish { name = "朝食 " + next, foods = { WPF_FOOD.item_food(c, 1088), WPF_FOOD.item_food(c, 12004) } };
            breakfast.foods[0].grams = 200;
            breakfast.foods[1].grams = 60;

            // true saves to the file at once.
            Assert.True(WPF_DISH.add_dish(c, int.MinValue, breakfast, true));
            Assert.Equal(next, breakfast.code);
            // A row is code, name, then foods as code=grams joined with '-'.
            Assert.EndsWith("\r\n" + next + ",朝食 " + next + ",1088=200-12004=60", File.ReadAllText(file));
            string after = DateTime.Now.ToString("yyyyMMddHHmmss");
            // The backup must hold the file as it was before the add.
            Assert.Contains(new[] { before, after }.Select(t => folder + "\\" + DISH.BACKUP_FOLDERNAME + "\\" + t + "_" + DISH.BACKUP_FILENAME),
                backup => File.Exists(backup) && File.ReadAllText(backup) == old);

            // The dish name goes in as the argument; the fresh domain finds it by name and sends
            // its foods back as strings.
            object read = Central.InNewProcess(() =>
            {
                int code = WPF_DISH.nameTOcode(Central.Path)[(string)AppDomain.CurrentDomain.GetData("argument")];
                dish d = WPF_DISH.item_dish(Central.Path, code, null);
                Central.Result(d.foods.Select(f => f.code + "=" + f.grams + " " + f.name).ToArray());
            }, breakfast.name);
            Assert.Equal(new[] { "1088=200 こめ　［水稲めし］　精白米　うるち米", "12004=60 鶏卵　全卵　生" }, read);
        }

        [Fact]
        public void A_dish_under_a_taken_code_writes_nothing_and_a_missing_dish_gives_err()
        {
            string file = c + "\\" + DISH.FOLDERNAME + "\\" + DISH.FILENAME;
            Assert.Equal("ごはん", WPF_DISH.codeTOname(c)[1]);
            string old = File.ReadAllText(file);
            // Code 1 is taken, so the add is refused and the file is left as it was.
            Assert.False(WPF_DISH.add_dish(c, 1, new dish { name = "二重" }, true));
            Assert.Equal(old, File.ReadAllText(file));
            dish err = new dish();
            // A missing dish gives the same err object.
            Assert.Same(err, WPF_DISH.item_dish(c, 99999, err));
        }

        [Fact]
        public void SAVE_PUBLIC_writes_a_dish_that_was_added_unsaved()
        {
            string file = c + "\\" + DISH.FOLDERNAME + "\\" + DISH.FILENAME;
            // This call loads the master before the file is read.
            WPF_DISH.codeTOname(c);
            string old = File.ReadAllText(file);
            dish snack = new dish { name = "間食 " + Guid.NewGuid().ToString("N") };
            // false keeps the new dish in memory only; the file is unchanged until SAVE_PUBLIC
            // writes it.
            Assert.True(WPF_DISH.add_dish(c, int.MinValue, snack, false));
            Assert.Equal(old, File.ReadAllText(file));
            Assert.True(WPF_DISH.SAVE_PUBLIC(c));
            Assert.Contains("\r\n" + snack.code + "," + snack.name + ",", File.ReadAllText(file));
        }

        [Fact]
        public void Add_dish_takes_the_next_or_the_given_code_and_refuses_a_taken_code_or_no_name()
        {
            textbag master = new textbag();
            master.set(",料理名,食品\r\n5,b,\r\n1,a,1088=150");
            dish next = new dish { name = "c" }, given = new dish { name = "d" };
            // The next code follows the largest, 5, so it is 6, not the row count.
            Assert.True(DISH.add_dish(ref master, int.MinValue, next));
            Assert.Equal(6, next.code);
            Assert.True(DISH.add_dish(ref master, 3, given));
            Assert.Equal(3, given.code);
            // A taken code and an empty name are each refused.
            Assert.False(DISH.add_dish(ref master, 5, new dish { name = "e" }));
            Assert.False(DISH.add_dish(ref master, int.MinValue, new dish { name = "" }));
            // save keeps the first line of the text it is given, replaces the rest, and writes
            // rows sorted by code: 1, 3, 5, 6.
            Assert.Equal(",料理名,食品\r\n1,a,1088=150\r\n3,d,\r\n5,b,\r\n6,c,", master.save(",料理名,食品\r\nold rows"));
        }

        [Fact]
        public void Item_dish_gives_err_where_one_of_its_foods_is_missing()
        {
            textbag master = new textbag(), foods = new textbag();
            master.set(DISH.DEFALULT + "\r\n9,x,1088=150-99999=10");
            foods.set(FOOD.DEFAULT(), 0, 2, 1);
            dish err = new dish();
            Assert.Equal(2, DISH.item_dish(master, foods, 2, err).foods.Count);
            // Food 99999 is not in the foods table, so dish 9 gives err, while dish 2 has both of
            // its foods.
            Assert.Same(err, DISH.item_dish(master, foods, 9, err));
        }

        [Fact]
        public void Textbag_keeps_the_header_reads_keys_with_leading_zeros_and_short_rows()
        {
            textbag master = new textbag();
            string text = "食品群,食品番号,食品名,エネルギー,たんぱく質\r\n,,,kcal,g\r\n12,12004,卵,151\r\n01,01088,めし,168,2.5\r\nx,y,not a row";
            master.set(text, 0, 2, 1);
            // The key 01088 is found as 1088, so keys are read as numbers.
            Assert.Equal("めし", FOOD.item_food(master, 1088).name);
            food egg = FOOD.item_food(master, 12004);
            // The short egg row has no protein cell, so only energy is kept.
            Assert.Equal(new[] { new eiyo("エネルギー", "kcal") }, egg.eiyo.Keys);
            // Both header lines survive, the row that is not a row is dropped and rows come out
            // sorted by key.
            Assert.Equal("食品群,食品番号,食品名,エネルギー,たんぱく質\r\n,,,kcal,g\r\n01,01088,めし,168,2.5\r\n12,12004,卵,151", master.save(text));
            // An empty textbag saves as the err text.
            Assert.Equal("err", new textbag().save(text, "err"));
        }

        // 3. METs

        [Fact]
        public void METs_of_the_default_table()
        {
            // Keys join big and small kinds with the separator given.
            Assert.Equal(2, WPF_SPORTS.METS.BIGSMLtoCODE(c, "/")["歩行/速歩（94m/分）"]);
            // true gives the big kind and false the small kind; an unknown code gives "".
            Assert.Equal("走行", WPF_SPORTS.METS.codeTOkind(c, 3, true));
            Assert.Equal("ジョギング", WPF_SPORTS.METS.codeTOkind(c, 3, false));
            Assert.Equal("", WPF_SPORTS.METS.codeTOkind(c, 99, true));
            Assert.Equal("自転車", WPF_SPORTS.METS.codeTOkind_dictionary(c, true)[5]);
            // An unknown code gives the err value.
            Assert.Equal(7.0, WPF_SPORTS.METS.codeTOmets(c, 3, -1));
            Assert.Equal(-1, WPF_SPORTS.METS.codeTOmets(c, 99, -1));
            Assert.Equal(8.3, WPF_SPORTS.METS.codeTOmets_dictionary(c)[4]);
            Assert.Equal(new[] { "ジョギング", "ランニング（134m/分）" }, WPF_SPORTS.METS.BIGKINDtoSMLKIND(c)["走行"]);
        }

        [Fact]
        public void An_edited_METS_file_is_what_a_new_process_reads()
        {
            // Loads the table in this domain first, so 7.5 can only come from the fresh domain.
            WPF_SPORTS.METS.codeTOmets(c, 3, -1);
            object read = Central.Edited(c + "\\METS\\METS.csv", "|ジョギング|7.0", "|ジョギング|7.5", () =>
                Central.Result(WPF_SPORTS.METS.codeTOmets(Central.Path, 3, -1)));
            Assert.Equal(7.5, read);
        }
    }
}
