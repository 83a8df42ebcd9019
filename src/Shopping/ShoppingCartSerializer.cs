/*
 * Converts cart contents to and from compact strings. Plain rows become ProductID|OrderAmount
 * entries joined by $, and suits become SuitCode|intRow@item,item entries joined by $, where each
 * item is ProductID|OrderAmount with an optional |TypeCode. The Deserialize methods read the same
 * layouts back and drop any entry whose amount is missing, non-numeric or negative.
 */
using System;
using System.Collections.Generic;
using Selnotec.www.Rules.Struct;
using Selnotec.PMethod;

namespace Selnotec.www.Rules.Shopping
{
    /// <summary>
    /// ShoppingCartSerializer ҵ²ã
    /// </summary>
    public class ShoppingCartSerializer
    {
        /// <summary>
        /// 将购物车转化为字符串，同时去掉其中未选中的项目
        /// </summary>
        /// <param name="rowList">购物车清单</param>
        /// <returns>Cookie存储字符串</returns>
        public static string SerializeShoppingRows(List<ShoppingRow> rowList)
        {
            string cartInfo = "";
            if (rowList != null)
            {
                // Every row in the list is written; RefVaule and TypeCode are not included, so a
                // round trip gives RefVaule "". Example: rows (A1, 2) and (B7, 1) become
                // "A1|2$B7|1".
                Converter<ShoppingRow, string> rowConverter = delegate(ShoppingRow row)
                {
                    return string.Format("{0}|{1}", row.ProductID, row.OrderAmount);//单品返回值(15020200101|2)
                };
                cartInfo = string.Join("$", rowList.ConvertAll<string>(rowConverter).ToArray());//string.Join实现连接
            }
            return cartInfo;
        }

        public static List<ShoppingRow> DeserializeShoppingRows(string data)
        {
            List<ShoppingRow> rowList = new List<ShoppingRow>();
            // Only the empty string short-circuits; an input with no valid entry still yields an
            // empty list.
            if (data != "")
            {
                string[] rows = StringOper.SplitMulti(data, "[$]");
                foreach (string row in rows)
                {
                    string[] oneRow = StringOper.SplitMulti(row, "[|]");
                    int orderAmount;
                    // An entry needs at least two fields and a non-negative integer amount; zero
                    // is kept. Example: "A1|x" and "A1|-1" are skipped, "A1|0" is read.
                    if (oneRow == null || oneRow.Length < 2 || !int.TryParse(oneRow[1], out orderAmount) || orderAmount < 0)
                    {
                        continue;
                    }

                    ShoppingRow oneRowData = new ShoppingRow();
                    oneRowData.ProductID = oneRow[0];
                    oneRowData.OrderAmount = orderAmount;
                    // A third field, if present, becomes RefVaule; any further fields are ignored.
                    if (oneRow.Length > 2)
                    {
                        oneRowData.RefVaule = oneRow[2];
                    }
                    else
                    {
                        oneRowData.RefVaule = "";
                    }
                    rowList.Add(oneRowData);
                }
            }
            return rowList;
        }
        public static string SerializeSuit(List<Suits> suits)
        { 
            string cartInfo = "";
            if (suits != null)
            {
                var rowConverterNew = new Converter<ShoppingRow, string>(delegate(ShoppingRow row)
                {
                     var list = new List<string>();
                     list.Add(row.ProductID);
                     list.Add(row.OrderAmount.ToString());
                    // TypeCode is appended only when non-empty, giving two or three fields per
                    // item.
                    if(!string.IsNullOrEmpty(row.TypeCode))
                        list.Add(row.TypeCode);
                  
                    return string.Join("|", list.ToArray());
                });
                Converter<Suits, string> suitConverter = delegate(Suits suit)
                {
                    // Example: suit S1 with intRow 2 holding (P1, 1, type T) and (P2, 3) becomes
                    // "S1|2@P1|1|T,P2|3". The format relies on codes containing none of $, @, | or
                    // a comma.
                    return string.Format("{0}|{1}@{2}", suit.SuitCode, suit.intRow, string.Join(",", suit.Items.ConvertAll<string>(rowConverterNew).ToArray()));
                };
                cartInfo = string.Join("$", suits.ConvertAll<string>(suitConverter).ToArray());
            }
            return cartInfo;
        }


        public static List<Suits> DeserializeSuit(string data)
        {
            List<Suits> rowList = new List<Suits>();
            if (data != "")
            {
                string[] items = data.Split('$');//$符号
                foreach (string row in items)
                {
                    string[] suitSplits = row.Split('@');
                    // An entry without '@' or with a non-integer intRow is dropped as a whole;
                    // parts after a second '@' are ignored.
                    if (suitSplits.Length < 2)
                        continue;
                    string[] msplits = suitSplits[0].Split('|');
                    int suitRow;
                    if (msplits.Length < 2 || !int.TryParse(msplits[1], out suitRow))
                        continue;
                    Suits suit = new Suits();
                    suit.Items = new List<ShoppingRow>();
                    suit.SuitCode = msplits[0];
                    suit.intRow = suitRow;
                    string[] rows = suitSplits[1].Split(',');
                    foreach (string r in rows)
                    {
                        string[] srs = r.Split('|');
                        int amount;
                        if (srs.Length < 2 || !int.TryParse(srs[1], out amount) || amount < 0)
                            continue;
                        ShoppingRow s = new ShoppingRow();                   
                        s.ProductID = srs[0];
                        s.OrderAmount = amount;
                        // TypeCode is taken only when there are exactly three fields, so an item
                        // with four or more fields keeps its default TypeCode.
                        if (srs.Length == 3)
                            s.TypeCode = srs[2];
                        suit.Items.Add(s);
                    }  
                    // The suit is added even when none of its items were valid, leaving an empty
                    // Items list.
                    rowList.Add(suit);
                }
            }
            return rowList;
        }	
    }
}
