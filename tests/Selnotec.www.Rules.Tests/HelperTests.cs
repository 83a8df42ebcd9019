/*
 * Tests static helpers that run on in-memory input: MD5 hex digests taken in a chosen text
 * encoding, a JSON reader and writer, money totals summed over an order DataTable by its Status
 * column, and formatting of timestamps and review labels. Each test builds its own input, calls
 * the helper and compares the result with a literal. The JSON tests cover reading into plain
 * dictionaries and lists, reading into typed classes through property names, and writing out
 * DataTables and objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Selnotec.www.Rules.Admins;
using Selnotec.www.Rules.Cooperate;
using Selnotec.www.Rules.Else;
using Selnotec.www.Rules.Product;
using Xunit;

namespace Selnotec.www.Rules.Tests
{
    public class HelperTests
    {
        [Fact]
        public void Md5HexLowerInTheGivenCharset()
        {
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Md5Util.GetMd5("abc", "utf-8"));
            // GB2312 bytes of 中 are D6 D0; UTF-8 gives another hash, and an unknown charset falls back to GB2312.
            Assert.Equal(Md5Util.GetMd5("中", "GB2312"), Md5Util.GetMd5("中", "no-such-charset"));
            Assert.NotEqual(Md5Util.GetMd5("中", "GB2312"), Md5Util.GetMd5("中", "utf-8"));
            // GetQqFanliMd5 chains two digests. It appends the third argument ("f") to the text
            // and hashes "abcf". It then appends the fourth argument ("s") to that hex string and
            // hashes the result again.
            Assert.Equal(Md5Util.GetMd5(Md5Util.GetMd5("abcf", "utf-8") + "s", "utf-8"), Md5Util.GetQqFanliMd5("abc", "utf-8", "f", "s"));
        }

        [Fact]
        public void JsonParsesAndWrites()
        {
            // The input holds an escaped quote, a small integer, a number above Int32.MaxValue and
            // a list with a fraction and a null. The checks below show how evalJSON types numbers:
            // 3 comes back as a boxed int, 3000000000 as a long and 2.5 as a double.
            var parsed = (Dictionary<string, object>)Json.evalJSON("{\"name\":\"a\\\"b\",\"n\":3,\"big\":3000000000,\"list\":[1,2.5,null]}");
            Assert.Equal("a\"b", parsed["name"]);
            Assert.Equal(3, parsed["n"]);
            Assert.Equal(3000000000L, parsed["big"]);
            var list = (List<object>)parsed["list"];
            Assert.Equal(2.5, list[1]);
            Assert.Null(list[2]);
            // A leading minus is kept for both integers and fractions, and the escaped slash "\/"
            // is read as a plain "/".
            var signed = (Dictionary<string, object>)Json.evalJSON("{\"n\":-3,\"d\":-2.5,\"url\":\"http:\\/\\/a\"}");
            Assert.Equal(-3, signed["n"]);
            Assert.Equal(-2.5, signed["d"]);
            Assert.Equal("http://a", signed["url"]);
            // Into typed lists and numbers.
            var order = (JsonOrder)Json.evalJSON("{\"Lines\":[{\"Sku\":\"A1\",\"Price\":100}],\"Notes\":[\"x\"]}", typeof(JsonOrder));
            Assert.Equal("A1", order.Lines[0].Sku);
            Assert.Equal(100.0, order.Lines[0].Price);
            Assert.Equal("x", order.Notes[0]);

            DataTable table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("On", typeof(bool));
            table.Rows.Add(1, "x", true);
            table.Rows.Add(null, "a\"b", false);
            // A table is written as an array with one object per row, keyed by column name. Ints
            // and bools are unquoted, a DBNull cell becomes null and an embedded quote is escaped
            // with a backslash.
            Assert.Equal("[{\"ID\":1,\"Name\":\"x\",\"On\":true},{\"ID\":null,\"Name\":\"a\\\"b\",\"On\":false}]", Json.ToJson(table));
            Assert.Equal("[]", Json.ToJson(new DataTable()));
            Assert.Equal("{\"Lines\":null,\"Notes\":['it\\u0027s']}", Json.ToJson(new JsonOrder { Notes = new List<string> { "it's" } }));
        }

        public class JsonOrder
        {
            public List<JsonLine> Lines { get; set; }
            public List<string> Notes { get; set; }
            /// <summary>
            /// The expected ToJson output lists only Lines and Notes, so this indexer is not
            /// written as a member.
            /// </summary>
            public string this[int i] { get { return Notes[i]; } }
        }

        public class JsonLine
        {
            public string Sku { get; set; }
            public double Price { get; set; }
        }

        [Fact]
        public void JsonRejectsWhatItCannotParse()
        {
            // Whitespace-only input yields null instead of throwing, while a leading plus sign is
            // not accepted as a number and throws.
            Assert.Null(Json.evalJSON("  "));
            Assert.ThrowsAny<Exception>(() => Json.evalJSON("+1"));
        }

        [Fact]
        public void OrderTotalsByStatus()
        {
            DataTable orders = new DataTable();
            orders.Columns.Add("Price", typeof(double));
            orders.Columns.Add("Status", typeof(int));
            orders.Rows.Add(10, -6);
            orders.Rows.Add(20, -1);
            orders.Rows.Add(5, -5);
            orders.Rows.Add(30, 0);
            orders.Rows.Add(40, 2);
            // Worked totals for Status values -6, -1, -5, 0 and 2 with prices 10, 20, 5, 30 and
            // 40. Every row gives 105. Statuses 0 and 2 give 30+40=70. Statuses -1 and -5 give
            // 20+5=25. Status -6 alone gives 10. Admins_Order_Status_Sum counts the two rows with
            // status 0 or 2. A null table and an empty table both give 0.
            Assert.Equal(105, Admins_WebSource.Admins_Order_Money(orders));
            Assert.Equal(70, Admins_WebSource.Admins_Order_Status_Money(orders));
            Assert.Equal(25, Admins_WebSource.Admins_Order_Status1_Money(orders));
            Assert.Equal(10, Admins_WebSource.Admins_Order_Status2_Money(orders));
            Assert.Equal(2, Admins_WebSource.Admins_Order_Status_Sum(orders));
            Assert.Equal(0, Admins_WebSource.Admins_Order_Money(null));
            Assert.Equal(0, Admins_WebSource.Admins_Order_Status_Sum(new DataTable()));
        }

        [Fact]
        public void TimeStampAndAssessLabels()
        {
            // The stamp is yyyyMMddHHmmss with zero padding, so 7 March 04:05:06 becomes
            // 0307040506.
            Assert.Equal("20090307040506", ChangeTime.ChangeTime_Data(new DateTime(2009, 3, 7, 4, 5, 6)));
            Assert.Equal("20121231235958", ChangeTime.ChangeTime_Data(new DateTime(2012, 12, 31, 23, 59, 58)));
            Assert.Equal("显示", w_Assess.w_Assess_IsDisplay(1));
            Assert.Equal("隐藏", w_Assess.w_Assess_IsDisplay(0));
            Assert.Equal("否", w_Assess.w_Assess_IsGood(0));
            Assert.Equal("合适", w_Assess.w_Assess_SizeStr(2));
            // A size code with no label, such as 9, gets the fallback text instead of an
            // exception.
            Assert.Equal("未设置", w_Assess.w_Assess_SizeStr(9));
        }
    }
}
