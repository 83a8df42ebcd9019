/*
 * Keeps a shopper's cart in browser cookies and turns it into product data for checkout. Four
 * carts sit side by side, each in its own cookie: regular items and point-exchange items as
 * "ID|amount" entries joined by $, and fixed suits and DIY suits as "CODE|row@ID|amount,..."
 * entries. Each cart has older ArrayList-based read, edit and write methods and newer List-based
 * ones that go through ShoppingCartSerializer. Readers join the IDs for a stored-procedure query
 * and copy the cookie amounts into the returned DataTable. Promotion methods then lower Price or
 * split off single discounted rows, tagging each change with a negative SuitRowNo marker, and
 * order helpers add gift lines and spread leftover cents over line discounts.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using Selnotec.PMethod;
using Selnotec.www.DatasInfo;
using Selnotec.www.DatasInfo.Proc;
using Selnotec.www.DatasInfo.Proc.Parameter;
using Selnotec.www.DatasInfo.DataLayer;
using Selnotec.www.Rules.Struct;
using Selnotec.www.Rules.Users;
using Selnotec.www.Rules.Product;
using Selnotec.www.DatasInfo.DataLayer.DataClasses;
using Selnotec.www.Rules.SelnotecXml.Awards;
using Common.Logging;
using Selnotec.Card.DTO;
using DBOper = Selnotec.www.DatasInfo.DataLayer.DBOper;

/// <summary>
///收货单身信息Cookie值，字母尽量大写
/// </summary>
namespace Selnotec.www.Rules.Shopping
{
    /// <summary>
    /// An instance caches parsed cart lists in two fields, so it should not outlive the request
    /// whose cookies it read; otherwise the cache would hold cookie contents that no longer match.
    /// </summary>
    public class Shopping_Car
    {
        /// <summary>
        /// Used by the two amount setters to report ID and amount lists of different length.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(Shopping_Car));

        /// <summary>
        /// Cookie lifetime in days for the newer CookieHelper writers. The older writers use the
        /// separate Shopping_Cat_Expires_Day field, so both must change together to keep one
        /// lifetime for all cart cookies.
        /// </summary>
        public const double SHOPPING_CART_EXPIRES_DAY = 15.0;
        /// <summary>
        /// Parsed regular-cart rows. Filled on the first call to DeserializeShoppingRowsFromCookie
        /// and reused for the life of this instance. DeleteProduct and SetProductAmount edit this
        /// same list before writing it back, while the ArrayList-based writers work on their own
        /// copies and leave it as it was.
        /// </summary>
        private List<ShoppingRow> deserializedShoppingRows;
        /// <summary>
        /// Parsed point-cart rows, cached the same way as deserializedShoppingRows and edited in
        /// place by DeletePointProduct and SetPointProductAmount.
        /// </summary>
        private List<ShoppingRow> deserializedShoppingPointRows;

        /// <summary>
        /// Raw regular-cart cookie text, "ID|amount|ref" entries joined by $. It is parsed both by
        /// getShoppingCar_Object and, through DeserializeShoppingRowsFromCookie, by
        /// ShoppingCartSerializer.
        /// </summary>
        public string getData()
        {
            return CookieHelper.ReadCookie("ShoppingCar");
        }

        /// <summary>
        /// Lifetime in days for the cart and checkout cookies written by the older methods. It
        /// holds the same 15 as SHOPPING_CART_EXPIRES_DAY, but as a separate static field.
        /// </summary>
        static double Shopping_Cat_Expires_Day = 15;
        /// <summary>
        /// Price given to the one discounted unit in Sales_Promotion_68. CheckFor68 writes the
        /// literal 68 instead, so changing this field does not change that method.
        /// </summary>
        private double Check68price = 68;
        private double Check88price = 88;

        /// <summary>
        /// Overwrites the whole regular-cart cookie. Every edit rewrites the full string, so
        /// callers pass the complete cart, not a change. Empty text leaves no cart for
        /// getShoppingCar_Object to parse.
        /// </summary>
        private void setData(string data)
        {
            CookieHelper.WriteCookie("ShoppingCar", data, DateTime.Now.AddDays(Shopping_Cat_Expires_Day), false);
        }
        /// <summary>
        /// 设置ShoppingCar
        /// </summary>
        public void setShoppingCat(ArrayList al)
        {
            // Writes each row as ProductID|OrderAmount|RefVaule and joins rows with $. E.g. rows
            // (A1,2,"x") and (B2,1,"") give "A1|2|x$B2|1|". A null or empty list writes empty
            // text, which clears the cart.
            string strCarAll = "";
            if (al != null && al.Count > 0)
            {
                ShoppingRow sr = new ShoppingRow();
                for (int i = 0; i < al.Count; i++)
                {
                    // Every element must be a ShoppingRow or the cast throws; the instance created
                    // above is replaced on the first pass.
                    sr = (ShoppingRow)al[i];
                    string fl = sr.ProductID + "|" + sr.OrderAmount + "|" + sr.RefVaule;

                    //设置Cookie
                    if (strCarAll != "")
                    {
                        strCarAll = strCarAll + "$" + fl;
                    }
                    else
                    {
                        strCarAll = fl;
                    }
                }
            }
            //保存cookie
            setData(strCarAll);
        }
        /// <summary>
        /// 返回ArrayList购物车
        /// </summary>
        /// <returns></returns>
        public ArrayList getShoppingCar()
        {
            // Returns a new ArrayList of the parsed rows. An empty cookie gives an empty list
            // rather than null, so the edit methods can loop and append without a null check.
            ArrayList als = ConvertObject_Array(getShoppingCar_Object());
            return als;
        }

        public string getProductData()
        {
            // Comma-joins the regular-cart IDs in cookie order, e.g. "A1,B2", or gives empty text
            // for an empty cart. Sales_Promotion_68 splits this back to walk the cart in order.
            ShoppingRow[] srs = getShoppingCar_Object();
            string idList = "";
            if (srs != null)
            {
                for (int i = 0; i < srs.Length; i++)
                {
                    if (idList != "")
                    {
                        idList = idList + "," + srs[i].ProductID;
                    }
                    else
                    {
                        idList = srs[i].ProductID;
                    }
                }
            }
            return idList;
        }

        /// <summary>
        /// 获取商品ID列表
        /// </summary>
        /// <returns></returns>
        public List<string> getProductIds()
        {
            // Built from the cached list, so the IDs reflect the cookie as this instance first
            // read it.
            return DeserializeShoppingRowsFromCookie().ConvertAll<string>(row => row.ProductID);
        }

        /// <summary>
        /// 获取友情换购商品ID列表
        /// </summary>
        /// <returns></returns>
        public List<string> getPointProductIds()
        {
            // Same as getProductIds, over the cached point-cart list.
            return DeserializeShoppingRowsFromPointCookie().ConvertAll<string>(row => row.ProductID);
        }

        public DataTable getTableData()
        {
            // Passes the house-code cookie as is. Unlike GetPointTableData, an empty code gets no
            // default here.
            return getTableData(Product.Product.HouseCode_GetCookie());
        }

        /// <summary>
        /// 读取Cookies写入临时DataTable
        /// </summary>
        /// <returns></returns>
        public DataTable getTableData(string HouseCode)
        {
            // Returns null for an empty cart, so callers must test for null before reading rows.
            List<ShoppingRow> shoppingRows = DeserializeShoppingRowsFromCookie();
            if (shoppingRows.Count == 0)
            {
                return null;
            }

            // The IDs come from the same cached rows as shoppingRows, which keeps the query list
            // and the merge loop below in step.
            string clothesCode = string.Join(",", getProductIds().ToArray());

            //调用存储过程
            DataTable table = GetProductTable(clothesCode, HouseCode, "");

            // GetProductTable returns null unless the procedure yields exactly two tables. The
            // merge only runs on a non-empty product table.
            if (table != null && table.Rows.Count > 0)
            {
                // new DataColumn(name) has type string, so OrderAmount is stored as text and
                // readers convert it with Convert.ToInt32. SuitRowNo starts empty and is later
                // filled by the promotion methods with their markers.
                DataColumn colnum = new DataColumn("OrderAmount");
                DataColumn colsuitno = new DataColumn("SuitRowNo");
                table.Columns.Add(colnum);
                table.Columns.Add(colsuitno);
                // For each cart row, the first table row with the same ClothesCode (trimmed,
                // upper-cased) gets the cookie amount. A cart ID the query did not return is
                // absent from the result. A table row that no cart ID matches keeps OrderAmount
                // empty.
                for (int i = 0; i < shoppingRows.Count; i++)
                {
                    for (int j = 0; j < table.Rows.Count; j++)
                    {
                        if (shoppingRows[i].ProductID.ToUpper() == table.Rows[j]["ClothesCode"].ToString().Trim().ToUpper())
                        {
                            table.Rows[j]["OrderAmount"] = shoppingRows[i].OrderAmount;
                            break;
                        }
                    }
                }
            }


            return table;
        }

        /// <summary>
        /// 读取Cookies写入临时DataTable
        /// </summary>
        /// <returns></returns>
        public DataTable GetPointTableData()
        {
            // Passes the house-code cookie; the overload replaces an empty value with "0101".
            return GetPointTableData(Product.Product.HouseCode_GetCookie());
        }

        /// <summary>
        /// 读取Cookies写入临时DataTable
        /// </summary>
        /// <returns></returns>
        public DataTable GetPointTableData(string HouseCode)
        {
            // Uses the cached point rows. An empty point cart returns null before any query is
            // made.
            List<ShoppingRow> shoppingRows = DeserializeShoppingRowsFromPointCookie();
            if (shoppingRows.Count == 0)
            {
                return null;
            }

            // Defaults the house code to "0101" when none is given, so the point query gets a
            // house code even when the cookie is missing.
            if (string.IsNullOrEmpty(HouseCode))
                HouseCode = "0101";
            string clothesCode = string.Join(",", getPointProductIds().ToArray());
            //调用存储过程
            DataTable table = GetPointProductTable(clothesCode, HouseCode, "");
            // Same merge as getTableData: the first row with a matching trimmed, upper-cased
            // ClothesCode gets the cookie amount, and string-typed OrderAmount and SuitRowNo
            // columns are added first.
            if (table != null && table.Rows.Count > 0)
            {
                DataColumn colnum = new DataColumn("OrderAmount");
                DataColumn colsuitno = new DataColumn("SuitRowNo");
                table.Columns.Add(colnum);
                table.Columns.Add(colsuitno);

                for (int i = 0; i < shoppingRows.Count; i++)
                {
                    for (int j = 0; j < table.Rows.Count; j++)
                    {
                        if (shoppingRows[i].ProductID.ToUpper() == table.Rows[j]["ClothesCode"].ToString().Trim().ToUpper())
                        {
                            table.Rows[j]["OrderAmount"] = shoppingRows[i].OrderAmount;
                            break;
                        }
                    }
                }
            }

            return table;
        }

        /// <summary>
        /// 返回ShoppingRow[] 类型
        /// </summary>
        /// <returns></returns>
        public ShoppingRow[] getShoppingCar_Object()
        {
            // Returns null, not an empty array, when the cookie text is empty; getShoppingCount,
            // GetProductstring and ConvertObject_Array each test for null.
            ShoppingRow[] srs = null;
            string all = getData();
            if (all != "")
            {
                // Splits on $ into entries, then each entry on | into ID, amount and optional ref.
                // E.g. "A1|2|x$B2|1" gives (A1,2,"x") and (B2,1,""). An entry without an amount
                // fails at fl[1], and a non-numeric amount makes Convert.ToInt32 throw, so one bad
                // entry fails the whole parse.
                string[] alls = StringOper.SplitMulti(all, "[$]");
                srs = new ShoppingRow[alls.Length];
                for (int i = 0; i < alls.Length; i++)
                {
                    string[] fl = StringOper.SplitMulti(alls[i], "[|]");
                    srs[i] = new ShoppingRow();
                    srs[i].ProductID = fl[0];
                    srs[i].OrderAmount = Convert.ToInt32(fl[1]);
                    // A missing third field is stored as empty text, so serializing again writes a
                    // trailing | rather than a null.
                    if (fl.Length > 2)
                    {
                        srs[i].RefVaule = fl[2];
                    }
                    else
                    {
                        srs[i].RefVaule = "";
                    }
                }
            }
            return srs;
        }
        /// <summary>
        /// 添加购物车
        /// </summary>
        /// <param name="ProductID">商品ID</param>
        /// <param name="OrderAmount">数量</param>
        public void AddCat(string ProductID, int OrderAmount, string refValue)
        {
            // ProductID may hold several comma-separated IDs; each is trimmed and added with the
            // same OrderAmount and refValue. E.g. cart A1|2 with AddCat("a1, B2", 1, "") gives
            // A1|3 and B2|1, all in one cookie write at the end.
            ArrayList al = getShoppingCar();
            string[] productids = StringOper.SplitMulti(ProductID, ",");
            for (int m = 0; m < productids.Length; m++)
            {
                ShoppingRow sr = new ShoppingRow();
                bool bln = false;
                ProductID = productids[m].Trim();
                // The scan does not stop at the first match, so if the cart already holds the same
                // ID twice, each copy gets the amount added. Comparison ignores case.
                for (int i = 0; i < al.Count; i++)
                {
                    sr = (ShoppingRow)al[i];

                    if (sr.ProductID.ToUpper() == ProductID.ToUpper())
                    {
                        bln = true;
                        sr.OrderAmount = sr.OrderAmount + OrderAmount;
                        // An empty refValue keeps the stored ref, so adding again without a ref
                        // does not erase it.
                        if (!string.IsNullOrEmpty(refValue))
                        {
                            sr.RefVaule = refValue;
                        }
                        al[i] = sr;
                    }
                }

                // New IDs are stored upper-cased, which is why the lookups in this class compare
                // through ToUpper.
                if (!bln)
                {
                    ShoppingRow sr2 = new ShoppingRow();
                    sr2.ProductID = ProductID.ToUpper();
                    sr2.OrderAmount = OrderAmount;
                    if (!string.IsNullOrEmpty(refValue))
                    {
                        sr2.RefVaule = refValue;
                    }
                    al.Add(sr2);
                }
            }
            // All new rows and changed amounts are written back together here.
            setShoppingCat(al);
        }
        /// <summary>
        /// 修改购物车
        /// </summary>
        /// <param name="ProductID">商品ID</param>
        /// <param name="OrderAmount">数量</param>
        public void EditCatQty(string ProductID, string OrderAmount)
        {
            // ProductID and OrderAmount are parallel comma lists: the j-th amount is set on the
            // cart row whose ID matches the j-th ID. E.g. ("A1,B2", "3,1") sets A1 to 3 and B2 to
            // 1. Amounts replace rather than add, IDs not in the cart are ignored, and the amount
            // list must have an entry at every matched index.
            if (ProductID != "" && OrderAmount != "")
            {
                ArrayList al = getShoppingCar();
                string[] ids = StringOper.SplitMulti(ProductID, ",");
                string[] qtys = StringOper.SplitMulti(OrderAmount, ",");
                ShoppingRow sr = new ShoppingRow();
                for (int i = 0; i < al.Count; i++)
                {
                    sr = (ShoppingRow)al[i];
                    for (int j = 0; j < ids.Length; j++)
                    {
                        if (sr.ProductID.ToUpper() == ids[j].ToUpper())
                        {
                            // A zero amount is stored as zero rather than removing the row;
                            // removal goes through DeleteCat or DeleteProduct.
                            int qty = Convert.ToInt32(qtys[j]);
                            sr.OrderAmount = qty;
                            al[i] = sr;
                            break;
                        }
                    }
                }
                setShoppingCat(al);
            }
        }
        /// <summary>
        /// 修改购物车中换购商品
        /// </summary>
        /// <param name="ProductID"></param>
        /// <param name="OrderAmount"></param>
        public void EditCatPointQty(string ProductID, string OrderAmount)
        {
            // Same parallel-list update as EditCatQty, applied to the point cart and written
            // through Point_SetShoppingCat, which keeps only ID and amount.
            if (ProductID != "" && OrderAmount != "")
            {
                ArrayList al = Point_GetShoppingCar();
                string[] ids = StringOper.SplitMulti(ProductID, ",");
                string[] qtys = StringOper.SplitMulti(OrderAmount, ",");
                ShoppingRow sr = new ShoppingRow();
                for (int i = 0; i < al.Count; i++)
                {
                    sr = (ShoppingRow)al[i];
                    for (int j = 0; j < ids.Length; j++)
                    {
                        if (sr.ProductID.ToUpper() == ids[j].ToUpper())
                        {
                            int qty = Convert.ToInt32(qtys[j]);
                            sr.OrderAmount = qty;
                            al[i] = sr;
                            break;
                        }
                    }
                }
                Point_SetShoppingCat(al);
            }
        }

        /// <summary>
        /// 删除购物车商品ID
        /// </summary>
        /// <param name="ProductID">商品ID</param>
        public void DeleteCat(string ProductID)
        {
            // Removes only the first row whose ID matches after trimming and lower-casing, then
            // rewrites the cookie even when nothing matched. DeleteProduct removes every match
            // instead.
            ArrayList al = getShoppingCar();
            ShoppingRow sr = new ShoppingRow();
            for (int i = 0; i < al.Count; i++)
            {
                sr = ((ShoppingRow)al[i]);
                if (sr.ProductID.Trim().ToLower() == ProductID.Trim().ToLower())
                {
                    al.RemoveAt(i);
                    break;
                }
            }
            setShoppingCat(al);
        }
        /// <summary>
        /// 删除购物车
        /// </summary>
        /// <returns></returns>
        public void DeleteAll()
        {
            // Clears only the regular cart. DelShopping clears the other carts and the gift
            // cookies as well.
            setData("");
        }

        /// <summary>
        /// 删除友情换购车
        /// </summary>
        public void DeletePointAll()
        {
            // Clears only the point-cart cookie, the same effect as Point_DeleteAll.
            Point_SetData("");
        }


        /// <summary>
        /// 将购物车由Object[]转换为ArrayList
        /// </summary>
        /// <param name="scs"></param>
        /// <returns></returns>

        private ArrayList ConvertObject_Array(ShoppingRow[] scs)
        {
            // Wraps the parsed array in an ArrayList. A null array yields an empty list, never
            // null.
            ArrayList al = new ArrayList();
            if (scs != null)
            {
                for (int i = 0; i < scs.Length; i++)
                {
                    al.Add((object)scs[i]);
                }
            }
            return al;
        }

        #region 友情兑换的购物车内容
        #region 保存Cookie
        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns></returns>
        public string Point_GetData()
        {
            // Raw point-cart cookie text, "ID|amount" entries joined by $ with no ref field.
            return CookieHelper.ReadCookie("ShoppingCar_Point");
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="data"></param>
        public void Point_SetData(string data)
        {
            // Overwrites the whole point cart, using the same 15-day lifetime field as the regular
            // cart.
            CookieHelper.WriteCookie("ShoppingCar_Point", data, DateTime.Now.AddDays(Shopping_Cat_Expires_Day), false);
        }

        #endregion

        /// <summary>
        /// 设置ShoppingCar
        /// </summary>
        public void Point_SetShoppingCat(ArrayList al)
        {
            // Writes each row as ID|amount joined by $, e.g. "P1|1$P2|2". RefVaule is not written,
            // so a ref set by Point_AddCat is not there on the next read.
            string strCarAll = "";
            if (al != null && al.Count > 0)
            {
                ShoppingRow sr = new ShoppingRow();
                for (int i = 0; i < al.Count; i++)
                {
                    sr = (ShoppingRow)al[i];
                    string fl = sr.ProductID + "|" + sr.OrderAmount;//拼接

                    //设置Cookie
                    if (strCarAll != "")
                    {
                        strCarAll = strCarAll + "$" + fl;
                    }
                    else
                    {
                        strCarAll = fl;
                    }
                }
            }
            //保存cookie
            Point_SetData(strCarAll);
        }
        /// <summary>
        /// 返回ArrayList购物车
        /// </summary>
        /// <returns></returns>
        public ArrayList Point_GetShoppingCar()
        {
            // An empty or missing point cookie gives an empty ArrayList.
            ArrayList als = Point_ConvertObject_Array(Point_GetShoppingCar_Object());
            return als;
        }

        public string Point_GetProductData()
        {
            // Comma-joins the point-cart IDs in cookie order; empty text for an empty cart.
            ShoppingRow[] srs = Point_GetShoppingCar_Object();
            string idList = "";
            if (srs != null)
            {
                for (int i = 0; i < srs.Length; i++)
                {
                    if (idList != "")
                    {
                        idList = idList + "," + srs[i].ProductID;
                    }
                    else
                    {
                        idList = srs[i].ProductID;
                    }
                }
            }
            return idList;
        }

        /// <summary>
        /// 读取Cookies写入临时DataTable
        /// </summary>
        /// <returns></returns>
        public DataTable Point_GetTableData()
        {
            // Uses the Select_ProductChangePoint_Shopping query with the house-code cookie, a
            // different query from the one behind GetPointTableData. Returns null when the point
            // cookie is empty.
            DataTable table = null;
            ShoppingRow[] srs = Point_GetShoppingCar_Object();
            string idList = "";
            if (srs != null)
            {
                for (int i = 0; i < srs.Length; i++)
                {
                    if (idList != "")
                    {
                        idList = idList + "," + srs[i].ProductID;
                    }
                    else
                    {
                        idList = srs[i].ProductID;
                    }
                }
                //调用存储过程
                Select_Product_Shopping sel_product = new Select_Product_Shopping();
                // The joined IDs are upper-cased together before the query, matching the
                // upper-cased form stored by Point_AddCat.
                sel_product.ProductIDs = idList.ToUpper();
                sel_product.HouseCode = Product.Product.HouseCode_GetCookie();
                table = Select.Select_ProductChangePoint_Shopping(sel_product);
                // Adds string OrderAmount and empty SuitRowNo columns, then copies each cookie
                // amount onto the first row with the same trimmed, upper-cased ClothesCode.
                if (table != null && table.Rows.Count > 0)
                {
                    DataColumn colnum = new DataColumn("OrderAmount");
                    DataColumn colsuitno = new DataColumn("SuitRowNo");
                    table.Columns.Add(colnum);
                    table.Columns.Add(colsuitno);
                    for (int i = 0; i < srs.Length; i++)
                    {
                        for (int j = 0; j < table.Rows.Count; j++)
                        {
                            if (srs[i].ProductID.ToUpper() == table.Rows[j]["ClothesCode"].ToString().Trim().ToUpper())
                            {
                                table.Rows[j]["OrderAmount"] = srs[i].OrderAmount;
                                break;
                            }
                        }
                    }
                }
            }

            return table;
        }
        /// <summary>
        /// 读取Cookies写入临时DataTable
        /// </summary>
        /// <returns></returns>
        public DataTable Point_GetTableData(string HouseCode)
        {
            // Same as the parameterless overload but uses the given house code, with no default
            // when it is empty.
            DataTable table = null;
            ShoppingRow[] srs = Point_GetShoppingCar_Object();
            string idList = "";
            if (srs != null)
            {
                for (int i = 0; i < srs.Length; i++)
                {
                    if (idList != "")
                    {
                        idList = idList + "," + srs[i].ProductID;
                    }
                    else
                    {
                        idList = srs[i].ProductID;
                    }
                }
                //调用存储过程
                Select_Product_Shopping sel_product = new Select_Product_Shopping();
                sel_product.ProductIDs = idList.ToUpper();
                sel_product.HouseCode = HouseCode;
                table = Select.Select_ProductChangePoint_Shopping(sel_product);
                if (table != null && table.Rows.Count > 0)
                {
                    DataColumn colnum = new DataColumn("OrderAmount");
                    DataColumn colsuitno = new DataColumn("SuitRowNo");
                    table.Columns.Add(colnum);
                    table.Columns.Add(colsuitno);
                    for (int i = 0; i < srs.Length; i++)
                    {
                        for (int j = 0; j < table.Rows.Count; j++)
                        {
                            if (srs[i].ProductID.ToUpper() == table.Rows[j]["ClothesCode"].ToString().Trim().ToUpper())
                            {
                                table.Rows[j]["OrderAmount"] = srs[i].OrderAmount;
                                break;
                            }
                        }
                    }
                }
            }

            return table;
        }

        /// <summary>
        /// 返回ShoppingRow[] 类型
        /// </summary>
        /// <returns></returns>
        public ShoppingRow[] Point_GetShoppingCar_Object()
        {
            // Returns null for an empty cookie. Each "ID|amount" entry becomes a row with RefVaule
            // left unset, since the point format has no ref field.
            ShoppingRow[] srs = null;
            string all = Point_GetData();
            if (all != "")
            {
                string[] alls = StringOper.SplitMulti(all, "[$]");
                srs = new ShoppingRow[alls.Length];
                for (int i = 0; i < alls.Length; i++)
                {
                    string[] fl = StringOper.SplitMulti(alls[i], "[|]");
                    srs[i] = new ShoppingRow();
                    srs[i].ProductID = fl[0];
                    // A missing or non-numeric amount fails at the index or at Convert.ToInt32,
                    // which fails the whole parse.
                    srs[i].OrderAmount = Convert.ToInt32(fl[1]);
                }
            }
            return srs;
        }
        /// <summary>
        /// 添加购物车
        /// </summary>
        /// <param name="ProductID">商品ID</param>
        /// <param name="OrderAmount">数量</param>
        public void Point_AddCat(string ProductID, int OrderAmount, string refValue)
        {
            // Same merge as AddCat: amounts for IDs already in the cart are summed, so P1|1 plus 2
            // gives P1|3, and new IDs are upper-cased. Here refValue is assigned even when empty.
            ArrayList al = Point_GetShoppingCar();
            string[] productids = StringOper.SplitMulti(ProductID, ",");
            for (int m = 0; m < productids.Length; m++)
            {
                ShoppingRow sr = new ShoppingRow();
                bool bln = false;
                ProductID = productids[m].Trim();
                for (int i = 0; i < al.Count; i++)
                {
                    sr = (ShoppingRow)al[i];

                    if (sr.ProductID.ToUpper() == ProductID.ToUpper())
                    {
                        bln = true;
                        sr.RefVaule = refValue;
                        sr.OrderAmount = sr.OrderAmount + OrderAmount;
                        al[i] = sr;
                    }
                }

                if (!bln)
                {
                    ShoppingRow sr2 = new ShoppingRow();
                    sr2.ProductID = ProductID.ToUpper();
                    sr2.OrderAmount = OrderAmount;
                    sr2.RefVaule = refValue;
                    al.Add(sr2);
                }
            }
            Point_SetShoppingCat(al);
        }
        /// <summary>
        /// 修改购物车
        /// </summary>
        /// <param name="ProductID">商品ID</param>
        /// <param name="OrderAmount">数量</param>
        public void Point_EditCatQty(string ProductID, string OrderAmount)
        {
            // Identical to EditCatPointQty: parallel ID and amount lists, amounts replaced,
            // unmatched IDs ignored, one write at the end.
            if (ProductID != "" && OrderAmount != "")
            {
                ArrayList al = Point_GetShoppingCar();
                string[] ids = StringOper.SplitMulti(ProductID, ",");
                string[] qtys = StringOper.SplitMulti(OrderAmount, ",");
                ShoppingRow sr = new ShoppingRow();
                for (int i = 0; i < al.Count; i++)
                {
                    sr = (ShoppingRow)al[i];
                    for (int j = 0; j < ids.Length; j++)
                    {
                        if (sr.ProductID.ToUpper() == ids[j].ToUpper())
                        {
                            int qty = Convert.ToInt32(qtys[j]);
                            sr.OrderAmount = qty;
                            al[i] = sr;
                            break;
                        }
                    }
                }
                Point_SetShoppingCat(al);
            }
        }
        /// <summary>
        /// 删除购物车商品ID
        /// </summary>
        /// <param name="ProductID">商品ID</param>
        public void Point_DeleteCat(string ProductID)
        {
            // Removes the first point row whose trimmed, lower-cased ID matches, and rewrites the
            // point cookie even when nothing matched.
            ArrayList al = Point_GetShoppingCar();
            ShoppingRow sr = new ShoppingRow();
            for (int i = 0; i < al.Count; i++)
            {
                sr = ((ShoppingRow)al[i]);
                if (sr.ProductID.Trim().ToLower() == ProductID.Trim().ToLower())
                {
                    al.RemoveAt(i);
                    break;
                }
            }
            Point_SetShoppingCat(al);
        }
        /// <summary>
        /// 删除购物车
        /// </summary>
        /// <returns></returns>
        public void Point_DeleteAll()
        {
            // Same effect as DeletePointAll.
            Point_SetData("");

        }


        /// <summary>
        /// 将购物车由Object[]转换为ArrayList
        /// </summary>
        /// <param name="scs"></param>
        /// <returns></returns>

        private ArrayList Point_ConvertObject_Array(ShoppingRow[] scs)
        {
            // Same wrapping as ConvertObject_Array: a null array gives an empty list.
            ArrayList al = new ArrayList();
            if (scs != null)
            {
                for (int i = 0; i < scs.Length; i++)
                {
                    al.Add((object)scs[i]);
                }
            }
            return al;
        }
        #endregion

        #region 套装
        #region 保存Cookie

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns></returns>
        private string Suit_getData()
        {
            // Raw fixed-suit cookie text: "CODE|row@ID|amount,ID|amount" entries joined by $.
            return CookieHelper.ReadCookie("ShoppingCar_Suit");
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="data"></param>
        private void Suit_setData(string data)
        {
            // Overwrites the whole fixed-suit cookie with the 15-day lifetime.
            CookieHelper.WriteCookie("ShoppingCar_Suit", data, DateTime.Now.AddDays(Shopping_Cat_Expires_Day), false);
        }
        #endregion

        /// <summary>
        /// Clears the DIY-suit cookie through SelfSuit_setData, which writes with HttpCookie
        /// directly. SelfSuit_DeleteAll and DeleteAllSelfSuit clear the same cookie name through
        /// CookieHelper.
        /// </summary>
        public void DeleteSelfSuitAll()
        {
            SelfSuit_setData("");
        }

        /// <summary>
        /// 读取Cookies写入临时DataTable
        /// </summary>
        /// <returns></returns>
        public DataSet Suit_getTableData()
        {
            // Builds a DataSet with one table named "Table_Suit", holding a row per cart suit,
            // plus one product table per suit named "Table_SuitProduct_{code}_{row}". The
            // promotion and VIP methods find the product tables by those names. An empty cookie or
            // an empty suit query gives an empty DataSet.
            DataSet ds = new DataSet();
            Suits[] suit = Suit_getShoppingCar_Object();
            string idList = "";
            if (suit != null)
            {
                DataTable tab = null;

                for (int i = 0; i < suit.Length; i++)
                {
                    if (idList != "")
                    {
                        idList = idList + "," + suit[i].SuitCode;
                    }
                    else
                    {
                        idList = suit[i].SuitCode;
                    }
                }
                //调用存储过程
                Select_Suit_Shopping sel_suit = new Select_Suit_Shopping();
                sel_suit.SuitIDs = idList;
                // One query fetches every suit code in the cart. The result is then reordered and
                // repeated to follow the cookie, since the same suit code can sit on several rows.
                DataTable table = Select.Select_Suit_Shopping(sel_suit);
                if (table != null && table.Rows.Count > 0)
                {
                    // intRow is added before copying so the cloned table carries the column; Copy
                    // followed by Clear keeps the schema without rows.
                    DataColumn suitcol = new DataColumn("intRow");
                    table.Columns.Add(suitcol);
                    tab = table.Copy();
                    tab.Clear();
                    for (int i = 0; i < suit.Length; i++)
                    {
                        for (int j = 0; j < table.Rows.Count; j++)
                        {
                            // Codes compare case-sensitively against the trimmed table value; the
                            // cookie parser has already upper-cased the cart codes.
                            if (suit[i].SuitCode == table.Rows[j]["SuitCode"].ToString().Trim())
                            {

                                // Copies column by column into a new row of tab, then stamps
                                // intRow so two rows of the same suit stay apart. E.g. S1 on rows
                                // 1 and 2 gives two Table_Suit rows.
                                DataRow myrow = tab.NewRow();
                                for (int k = 0; k < table.Columns.Count; k++)
                                {
                                    myrow[k] = table.Rows[j][k];
                                }
                                myrow["intRow"] = suit[i].intRow;
                                tab.Rows.Add(myrow);
                                break;
                            }
                        }
                        // The product lookup runs for every cart suit, including one with no row
                        // in the suit query.
                        DataTable suitP = Suit_getSuitProduct(suit[i].SuitCode, suit[i].Srs);
                        if (suitP != null)
                        {
                            // The name includes intRow, and Suit_getRowNo keeps intRow values
                            // apart. DataSet.Tables.Add would throw on a repeated name.
                            suitP.TableName = "Table_SuitProduct_" + suit[i].SuitCode + "_" + suit[i].intRow;
                            ds.Tables.Add(suitP.Copy());
                        }
                    }
                    tab.TableName = "Table_Suit";
                    ds.Tables.Add(tab);
                }
            }
            return ds;
        }
        /// <summary>
        /// 读取Cookies写入临时DataTable
        /// </summary>
        /// <returns></returns>
        public DataSet Suit_getTableData(string HouseCode)
        {
            // Same as the parameterless overload but passes HouseCode to each per-suit product
            // query; the suit query itself takes no house code.
            DataSet ds = new DataSet();
            Suits[] suit = Suit_getShoppingCar_Object();
            string idList = "";
            if (suit != null)
            {
                DataTable tab = null;

                for (int i = 0; i < suit.Length; i++)
                {
                    if (idList != "")
                    {
                        idList = idList + "," + suit[i].SuitCode;
                    }
                    else
                    {
                        idList = suit[i].SuitCode;
                    }
                }
                //调用存储过程
                Select_Suit_Shopping sel_suit = new Select_Suit_Shopping();
                sel_suit.SuitIDs = idList;
                DataTable table = Select.Select_Suit_Shopping(sel_suit);
                if (table != null && table.Rows.Count > 0)
                {
                    DataColumn suitcol = new DataColumn("intRow");
                    table.Columns.Add(suitcol);
                    tab = table.Copy();
                    tab.Clear();
                    for (int i = 0; i < suit.Length; i++)
                    {
                        for (int j = 0; j < table.Rows.Count; j++)
                        {
                            if (suit[i].SuitCode == table.Rows[j]["SuitCode"].ToString().Trim())
                            {

                                DataRow myrow = tab.NewRow();
                                for (int k = 0; k < table.Columns.Count; k++)
                                {
                                    myrow[k] = table.Rows[j][k];
                                }
                                myrow["intRow"] = suit[i].intRow;
                                tab.Rows.Add(myrow);
                                break;
                            }
                        }
                        DataTable suitP = Suit_getSuitProduct(suit[i].SuitCode, suit[i].Srs, HouseCode);
                        if (suitP != null)
                        {
                            suitP.TableName = "Table_SuitProduct_" + suit[i].SuitCode + "_" + suit[i].intRow;
                            ds.Tables.Add(suitP.Copy());
                        }
                    }
                    tab.TableName = "Table_Suit";
                    ds.Tables.Add(tab);
                }
            }
            return ds;
        }
        /// <summary>
        /// 读取Cookies写入临时DataTable
        /// </summary>
        /// <returns></returns>
        public static DataTable Suit_getSuitProduct(string SuitID, ShoppingRow[] srs)
        {
            // Comma-joins the suit's product IDs and queries with the house-code cookie; srs must
            // not be null.
            string idList = "";
            for (int i = 0; i < srs.Length; i++)
            {
                if (idList != "")
                {
                    idList = idList + "," + srs[i].ProductID;
                }
                else
                {
                    idList = srs[i].ProductID;
                }
            }
            return Suit_getSuitProduct(SuitID.ToUpper(), idList);
        }
        /// <summary>
        /// Same join as the overload above, passing an explicit house code instead of the cookie.
        /// </summary>
        public static DataTable Suit_getSuitProduct(string SuitID, ShoppingRow[] srs, string HouseCode)
        {
            string idList = "";
            for (int i = 0; i < srs.Length; i++)
            {
                if (idList != "")
                {
                    idList = idList + "," + srs[i].ProductID;
                }
                else
                {
                    idList = srs[i].ProductID;
                }
            }
            return Suit_getSuitProduct(SuitID.ToUpper(), idList, HouseCode);
        }
        /// <summary>
        /// 读取Cookies写入临时DataTable
        /// </summary>
        /// <returns></returns>
        public static DataTable Suit_getSuitProduct(string SuitID, string ProductIDs)
        {
            // The suit code is upper-cased here as well as by the caller; ProductIDs is passed
            // exactly as given.
            DataTable table = null;

            Select_SuitProduct_Shopping sel_Suit = new Select_SuitProduct_Shopping();
            sel_Suit.SuitID = SuitID.ToUpper();
            sel_Suit.ProductIDs = ProductIDs;
            sel_Suit.HouseCode = Product.Product.HouseCode_GetCookie();
            table = Select.Select_SuitProduct_Shopping(sel_Suit);

            return table;
        }
        public static DataTable Suit_getSuitProduct(string SuitID, string ProductIDs, string HouseCode)
        {
            DataTable table = null;

            // Same query as the overload above, with the house code supplied by the caller.
            Select_SuitProduct_Shopping sel_Suit = new Select_SuitProduct_Shopping();
            sel_Suit.SuitID = SuitID.ToUpper();
            sel_Suit.ProductIDs = ProductIDs;
            sel_Suit.HouseCode = HouseCode;
            table = Select.Select_SuitProduct_Shopping(sel_Suit);

            return table;
        }

        /// <summary>
        /// 设置ShoppingCar
        /// </summary>
        public void Suit_setShoppingCat(Suits[] suits)
        {
            // Wraps the array in an ArrayList so both overloads share one serializer. A null or
            // empty array clears the suit cookie.
            ArrayList al = new ArrayList();
            if (suits != null && suits.Length > 0)
            {
                for (int i = 0; i < suits.Length; i++)
                {
                    al.Add((object)suits[i]);
                }
            }
            Suit_setShoppingCat(al);
        }

        /// <summary>
        /// 设置ShoppingCar
        /// </summary>
        public void Suit_setShoppingCat(ArrayList al)
        {
            // Writes each suit as CODE|row@ID|amount,ID|amount and joins suits with $. E.g. suit
            // S1 on row 2 with A1×1 and B2×2 gives "S1|2@A1|1,B2|2". Every suit needs a non-null
            // Srs array.
            string strCarAll = "";
            if (al != null && al.Count > 0)
            {
                Suits suit = new global::Selnotec.www.Rules.Struct.Suits();
                for (int i = 0; i < al.Count; i++)
                {
                    suit = (Suits)al[i];
                    string strSuit = suit.SuitCode + "|" + suit.intRow;
                    string strCarOne = "";
                    for (int j = 0; j < suit.Srs.Length; j++)
                    {
                        string strTmp = suit.Srs[j].ProductID + "|" + suit.Srs[j].OrderAmount;
                        if (strCarOne != "")
                        {
                            strCarOne = strCarOne + "," + strTmp;
                        }
                        else
                        {
                            strCarOne = strTmp;
                        }
                    }
                    strSuit = strSuit + "@" + strCarOne;
                    //设置Cookie
                    if (strCarAll != "")
                    {
                        strCarAll = strCarAll + "$" + strSuit;
                    }
                    else
                    {
                        strCarAll = strSuit;
                    }

                }
            }
            //保存cookie
            Suit_setData(strCarAll);
        }

        /// <summary>
        /// 返回ArrayList购物车
        /// </summary>
        /// <returns></returns>
        public ArrayList Suit_getShoppingCar()
        {
            // An empty or missing suit cookie gives an empty ArrayList.
            ArrayList als = Suit_ConvertObject_Array(Suit_getShoppingCar_Object());
            return als;
        }

        /// <summary>
        /// 返回Suit[] 类型
        /// </summary>
        /// <returns></returns>
        public Suits[] Suit_getShoppingCar_Object()
        {
            // Reverses Suit_setShoppingCat: "S1|2@A1|1,B2|2" becomes suit S1, intRow 2, with two
            // product rows. Returns null for an empty cookie.
            Suits[] suits = null;
            string all = Suit_getData();
            if (all != "")
            {
                string[] allsuits;
                // Splits on $ only when a $ appears after position 0; otherwise the whole text is
                // taken as one suit entry.
                if (all.IndexOf("$") > 0)
                {
                    allsuits = StringOper.SplitMulti(all, "[$]");
                }
                else
                {
                    allsuits = new string[1];
                    allsuits[0] = all;
                }
                suits = new Suits[allsuits.Length];
                for (int i = 0; i < allsuits.Length; i++)
                {
                    // Each entry needs a header and a product part around @, and a numeric row
                    // after |; otherwise the indexing or Convert.ToInt32 throws.
                    string[] allparts = StringOper.SplitMulti(allsuits[i], "[@]");
                    string[] suitcode = StringOper.SplitMulti(allparts[0], "[|]");
                    string[] allproducts = StringOper.SplitMulti(allparts[1], ",");
                    suits[i] = new Suits();
                    // Codes are upper-cased when read, so Table_Suit values are compared against
                    // upper-case text.
                    suits[i].SuitCode = suitcode[0].ToUpper();
                    suits[i].intRow = Convert.ToInt32(suitcode[1]);
                    suits[i].Srs = new ShoppingRow[allproducts.Length];
                    for (int j = 0; j < allproducts.Length; j++)
                    {
                        string[] productstrs = StringOper.SplitMulti(allproducts[j], "[|]");
                        suits[i].Srs[j] = new ShoppingRow();
                        suits[i].Srs[j].ProductID = productstrs[0];
                        suits[i].Srs[j].OrderAmount = Convert.ToInt32(productstrs[1]);
                    }
                }
            }
            return suits;
        }

        /// <summary>
        /// 添加购物车
        /// </summary>
        public void Suit_AddCat(Suits suit)
        {
            // Gives the new suit the next free row number, overwriting the caller's intRow, and
            // then appends it. E.g. rows 1 and 3 in the cart give 4.
            ArrayList al = Suit_getShoppingCar();
            int rowno = Suit_getRowNo(al);
            suit.intRow = rowno;
            al.Add(suit);
            Suit_setShoppingCat(al);
        }
        /// <summary>
        /// 修改购物车
        /// </summary>
        public void Suit_EditCat(Suits suit)
        {
            // Replaces the product rows of the suit with the same code (ignoring case) and the
            // same row. If the cart has suits but none matches, it is rewritten unchanged. Only an
            // empty cart leads to Suit_AddCat, which assigns a new row number.
            Suits[] suits = Suit_getShoppingCar_Object();
            if (suits != null && suits.Length > 0)
            {
                for (int i = 0; i < suits.Length; i++)
                {
                    if (suits[i].SuitCode.ToUpper() == suit.SuitCode.ToUpper() && suits[i].intRow == suit.intRow)
                    {
                        suits[i].Srs = suit.Srs;
                        break;
                    }
                }
                Suit_setShoppingCat(suits);
            }
            else
            {
                Suit_AddCat(suit);
            }
        }
        /// <summary>
        /// Returns one more than the highest intRow, or 1 for a null or empty list. Gaps are not
        /// reused, e.g. rows 1 and 3 give 4.
        /// </summary>
        public int Suit_getRowNo(ArrayList al)
        {
            int no = 1;
            if (al != null && al.Count > 0)
            {
                Suits suit = new global::Selnotec.www.Rules.Struct.Suits();
                for (int i = 0; i < al.Count; i++)
                {
                    suit = (Suits)al[i];
                    if (suit.intRow >= no)
                        no = suit.intRow + 1;
                }
            }
            return no;
        }
        /// <summary>
        /// 删除购物车商品ID
        /// </summary>
        public void Suit_DeleteCat(string SuitCode, int SuitRowNo)
        {
            // Removes the first suit with the given code (ignoring case) and row number, then
            // rewrites the cookie.
            ArrayList al = Suit_getShoppingCar();
            Suits suit = new Suits();
            for (int i = 0; i < al.Count; i++)
            {
                suit = (Suits)al[i];
                if (suit.SuitCode.ToUpper() == SuitCode.ToUpper() && suit.intRow == SuitRowNo)
                {
                    al.RemoveAt(i);
                    break;
                }
            }
            Suit_setShoppingCat(al);
        }
        /// <summary>
        /// 删除购物车
        /// </summary>
        /// <returns></returns>
        public void Suit_DeleteAll()
        {
            // Clears only the fixed-suit cookie.
            Suit_setData("");
        }

        /// <summary>
        /// 将购物车由Object[]转换为ArrayList
        /// </summary>
        /// <param name="suits"></param>
        /// <returns></returns>

        private ArrayList Suit_ConvertObject_Array(Suits[] suits)
        {
            // Same wrapping as the other converters: a null array gives an empty list.
            ArrayList als = new ArrayList();
            if (suits != null)
            {
                for (int i = 0; i < suits.Length; i++)
                {
                    als.Add((object)suits[i]);
                }
            }
            return als;
        }
        #endregion

        #region DIY
        #region DIY保存cookies


        /// <summary>
        /// 清空DIY购物车
        /// </summary>
        /// <returns></returns>
        public void SelfSuit_DeleteAll()
        {
            // Clears the DIY cookie through CookieHelper. DeleteSelfSuitAll clears the same cookie
            // name through SelfSuit_setData.
            setSelfSuitCookieData("");
        }

        #region 第二版

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="data"></param>
        private void SelfSuit_setData(string data)
        {
            // Writes the DIY cookie with HttpCookie directly rather than CookieHelper.
            HttpCookie cookie_SelfSuit = new HttpCookie("ShoppingCar_SelfSuit");
            // When the request host contains the site's own domain, Domain is widened to that
            // parent domain so sibling subdomains read the same cookie. On any other host, such as
            // a local one, the cookie stays host-only.
            if (HttpContext.Current.Request.Url.Host.IndexOf("selnotec.com") > -1)
            {
                cookie_SelfSuit.Domain = ".selnotec.com";
            }
            cookie_SelfSuit.Expires = DateTime.Now.AddDays(Shopping_Cat_Expires_Day);
            cookie_SelfSuit.Value = data;
            HttpContext.Current.Response.Cookies.Add(cookie_SelfSuit);
        }

        /// <summary>
        /// 设置ShoppingCar
        /// </summary>
        public void SelfSuit_setShoppingCat(Suits[] suits)
        {
            // Wraps the array so both overloads share one serializer. A null or empty array clears
            // the DIY cookie.
            ArrayList al = new ArrayList();
            if (suits != null && suits.Length > 0)
            {
                for (int i = 0; i < suits.Length; i++)
                {
                    al.Add((object)suits[i]);
                }
            }
            SelfSuit_setShoppingCat(al);
        }

        /// <summary>
        /// 设置ShoppingCar
        /// </summary>
        public void SelfSuit_setShoppingCat(ArrayList al)
        {
            // Like Suit_setShoppingCat, but suit and product codes are upper-cased and TypeCode is
            // added as a third product field. E.g. S1 row 1 with A1×1 of type T and B2×2 gives
            // "S1|1@A1|1|T,B2|2|". A null TypeCode leaves the trailing | with nothing after it.
            string strCarAll = "";
            if (al != null && al.Count > 0)
            {
                Suits suit = new global::Selnotec.www.Rules.Struct.Suits();
                for (int i = 0; i < al.Count; i++)
                {
                    suit = (Suits)al[i];

                    string strSuit = suit.SuitCode.ToUpper() + "|" + suit.intRow;
                    string strCarOne = "";
                    for (int j = 0; j < suit.Srs.Length; j++)
                    {
                        string strTmp = suit.Srs[j].ProductID.ToUpper() + "|" + suit.Srs[j].OrderAmount+"|"+suit.Srs[j].TypeCode;
                        if (strCarOne != "")
                        {
                            strCarOne = strCarOne + "," + strTmp;
                        }
                        else
                        {
                            strCarOne = strTmp;
                        }
                    }
                    strSuit = strSuit + "@" + strCarOne;
                    //设置Cookie
                    if (strCarAll != "")
                    {
                        strCarAll = strCarAll + "$" + strSuit;
                    }
                    else
                    {
                        strCarAll = strSuit;
                    }

                }
            }
            //保存cookie
            SelfSuit_setData(strCarAll);
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns></returns>
        public string SelfSuit_getData()
        {
            // Returns empty text when the request lacks the cookie or it has no values, so callers
            // can compare with "" or use string.IsNullOrEmpty.
            string all = "";

            HttpCookie cookie_Car = HttpContext.Current.Request.Cookies["ShoppingCar_SelfSuit"];
            if (cookie_Car != null)
            {
                if (cookie_Car.Values.Count > 0)
                {
                    all = cookie_Car.Value;
                }
            }
            return all;
        }

        /// <summary>
        /// 添加购物车
        /// </summary>
        public void SelfSuit_AddCat(Suits suit)
        {
            // Same row numbering as Suit_AddCat, but reading and writing the DIY cookie.
            ArrayList al = SelfSuit_getShoppingCar();
            int rowno = SelfSuit_getRowNo(al);
            suit.intRow = rowno;
            al.Add(suit);
            SelfSuit_setShoppingCat(al);
        }

        /// <summary>
        /// Same wrapping as Suit_ConvertObject_Array.
        /// </summary>
        private ArrayList SelfSuit_ConvertObject_Array(Suits[] suits)
        {
            ArrayList als = new ArrayList();
            if (suits != null)
            {
                for (int i = 0; i < suits.Length; i++)
                {
                    als.Add((object)suits[i]);
                }
            }
            return als;
        }
        /// <summary>
        /// Same max-plus-one rule as Suit_getRowNo.
        /// </summary>
        public int SelfSuit_getRowNo(ArrayList al)
        {
            int no = 1;
            if (al != null && al.Count > 0)
            {
                Suits suit = new global::Selnotec.www.Rules.Struct.Suits();
                for (int i = 0; i < al.Count; i++)
                {
                    suit = (Suits)al[i];
                    if (suit.intRow >= no)
                        no = suit.intRow + 1;
                }
            }
            return no;
        }
        /// <summary>
        /// 删除购物车商品ID
        /// </summary>
        public void SelfSuit_DeleteCat(string SuitCode, int SuitRowNo)
        {
            // Removes the first DIY suit with the given code (ignoring case) and row, then
            // rewrites the DIY cookie.
            ArrayList al = SelfSuit_getShoppingCar();
            Suits suit = new Suits();
            for (int i = 0; i < al.Count; i++)
            {
                suit = (Suits)al[i];
                if (suit.SuitCode.ToUpper() == SuitCode.ToUpper() && suit.intRow == SuitRowNo)
                {
                    al.RemoveAt(i);
                    break;
                }
            }
            SelfSuit_setShoppingCat(al);
        }
        /// <summary>
        /// 返回Suit[] 类型
        /// </summary>
        /// <returns></returns>
        public Suits[] SelfSuit_getShoppingCar_Object()
        {
            // Parses the DIY format written by SelfSuit_setShoppingCat. Unlike the fixed-suit
            // reader it keeps the suit code as written, and it reads TypeCode when a third product
            // field exists. Returns null for an empty cookie.
            Suits[] suits = null;
            string all = SelfSuit_getData();
            if (all != "")
            {

                string[] allsuits;
                if (all.IndexOf("$") > 0)
                {
                    allsuits = StringOper.SplitMulti(all, "[$]");
                }
                else
                {
                    allsuits = new string[1];
                    allsuits[0] = all;
                }
                suits = new Suits[allsuits.Length];
                for (int i = 0; i < allsuits.Length; i++)
                {
                    string[] allparts = StringOper.SplitMulti(allsuits[i], "[@]");
                    string[] suitcode = StringOper.SplitMulti(allparts[0], "[|]");
                    string[] allproducts = StringOper.SplitMulti(allparts[1], ",");
                    suits[i] = new Suits();
                    suits[i].SuitCode = suitcode[0];
                    suits[i].intRow = Convert.ToInt32(suitcode[1]);
                    suits[i].Srs = new ShoppingRow[allproducts.Length];
                    for (int j = 0; j < allproducts.Length; j++)
                    {
                        string[] productstrs = StringOper.SplitMulti(allproducts[j], "[|]");
                        suits[i].Srs[j] = new ShoppingRow();
                        suits[i].Srs[j].ProductID = productstrs[0];
                        suits[i].Srs[j].OrderAmount = Convert.ToInt32(productstrs[1]);
                        // Product entries with only two fields leave TypeCode unset.
                        if (productstrs.Length >= 3)
                        {
                            suits[i].Srs[j].TypeCode = productstrs[2];
                        }
                    }
                }
            }
            return suits;
        }
        /// <summary>
        /// 修改购物车
        /// </summary>
        public void SelfSuit_EditCat(Suits suit)
        {
            // Same rule as Suit_EditCat: a matching code and row gets the new product rows, a
            // non-empty cart without a match is rewritten unchanged, and an empty cart adds the
            // suit.
            Suits[] suits = SelfSuit_getShoppingCar_Object();
            if (suits != null && suits.Length > 0)
            {
                for (int i = 0; i < suits.Length; i++)
                {
                    if (suits[i].SuitCode.ToUpper() == suit.SuitCode.ToUpper() && suits[i].intRow == suit.intRow)
                    {
                        suits[i].Srs = suit.Srs;
                        break;
                    }
                }
                SelfSuit_setShoppingCat(suits);
            }
            else
            {
                SelfSuit_AddCat(suit);
            }
        }
        /// <summary>
        /// 返回ArrayList购物车
        /// </summary>
        /// <returns></returns>
        public ArrayList SelfSuit_getShoppingCar()
        {
            // Reuses Suit_ConvertObject_Array, which does the same wrapping as the DIY converter.
            ArrayList als = Suit_ConvertObject_Array(SelfSuit_getShoppingCar_Object());
            return als;
        }
        #endregion
        #endregion
        #endregion

        #region 购物车信息相关
        #region 商品包设置
        /// <summary>
        /// 新建包装信息
        /// </summary>
        /// <param name="intPack"></param>
        /// <param name="Words"></param>
        public void Shopping_setPack(int intPack, string Words)
        {
            // Stores the pack choice and greeting text as "intPack$Words". Shopping_getPack splits
            // on $, so Words containing a $ comes back cut at that $.
            string PackCar = intPack + "$" + Words;
            CookieHelper.WriteCookie("ShoppingCar_Pack", PackCar, DateTime.Now.AddDays(Shopping_Cat_Expires_Day), false);
        }

        /// <summary>
        /// 获取商品包装信息
        /// </summary>
        /// <returns></returns>
        public int Shopping_getPack(ref string Words)
        {
            // Returns 0 and leaves Words unchanged when the cookie is empty; otherwise the text
            // before the first $ must be an integer.
            int PackNO = 0;
            string PackCar = "";
            PackCar = CookieHelper.ReadCookie("ShoppingCar_Pack");
            if (!String.IsNullOrEmpty(PackCar))
            {
                string[] PackCars = StringOper.SplitMulti(PackCar, "[$]");
                PackNO = Convert.ToInt32(PackCars[0]);
                Words = PackCars[1].ToString();
            }
            return PackNO;
        }
        #endregion
        #region 记录地址信息
        /// <summary>
        /// 记录地址信息
        /// </summary>
        /// <param name="AddressID"></param>
        public void Shopping_setAddress(int AddressID, int UserID)
        {
            // Stores "AddressID$UserID", written with HttpCookie directly.
            string address = AddressID.ToString() + "$" + UserID.ToString();
            HttpCookie cookie_address = new HttpCookie("ShoppingCar_Address");
            // This host test looks for the domain with a leading dot, so a host without a
            // subdomain part keeps a host-only cookie.
            if (HttpContext.Current.Request.Url.Host.IndexOf(".selnotec.com") > -1)
            {
                cookie_address.Domain = ".selnotec.com";
            }

            cookie_address.Expires = DateTime.Now.AddDays(Shopping_Cat_Expires_Day);
            cookie_address.Value = address;
            HttpContext.Current.Response.Cookies.Add(cookie_address);
        }

        /// <summary>
        /// 获取地址信息
        /// </summary>
        /// <returns></returns>
        public int Shopping_getAddress()
        {
            // Returns the part before the first $ as the address ID, or 0 when the cookie is
            // absent or empty. The user-ID part is not compared with anything here.
            int AddressID = 0;
            string address = "";
            HttpCookie cookie_address = HttpContext.Current.Request.Cookies["ShoppingCar_Address"];
            if (cookie_address != null)
            {
                if (cookie_address.Values.Count > 0)
                {
                    address = cookie_address.Value;
                }
            }
            if (address != "")
            {
                string[] addressA = StringOper.SplitMulti(address, "[$]");
                AddressID = Convert.ToInt32(addressA[0]);
            }
            return AddressID;
        }

        /// <summary>
        /// 获取地址信息
        /// </summary>
        /// <returns></returns>
        public string Shopping_getAddressobj()
        {
            // Returns the raw "AddressID$UserID" text, or empty text when the cookie is absent.
            string obj = "";
            string address = "";
            HttpCookie cookie_address = HttpContext.Current.Request.Cookies["ShoppingCar_Address"];
            if (cookie_address != null)
            {
                if (cookie_address.Values.Count > 0)
                {
                    address = cookie_address.Value;
                }
            }
            if (address != "")
            {
                obj = address;
            }
            return obj;
        }


        #endregion
        #region 支付方式
        /// <summary>
        /// 写入送货方式
        /// </summary>
        /// <param name="TransferID"></param>
        public void Shopping_setTransfer(string TransferID)
        {
            // Stores the delivery option text as given, with the same domain rule as the address
            // cookie.
            string Transfer = TransferID;
            HttpCookie cookie_Transfer = new HttpCookie("Transfercookie");

            if (HttpContext.Current.Request.Url.Host.IndexOf(".selnotec.com") > -1)
            {
                cookie_Transfer.Domain = ".selnotec.com";
            }
            //保存15天
            cookie_Transfer.Expires = DateTime.Now.AddDays(Shopping_Cat_Expires_Day);
            cookie_Transfer.Value = Transfer;
            HttpContext.Current.Response.Cookies.Add(cookie_Transfer);
        }
        /// <summary>
        /// 获取送货方式
        /// </summary>
        /// <returns></returns>
        public string Shopping_getTransfer()
        {
            // Empty text when the cookie is absent or has no values.
            string TransferID = "";
            HttpCookie cookie_Transfer = HttpContext.Current.Request.Cookies["Transfercookie"];
            if (cookie_Transfer != null)
            {
                if (cookie_Transfer.Values.Count > 0)
                {
                    TransferID = cookie_Transfer.Value;
                }
            }
            return TransferID;
        }

        /// <summary>
        /// 写入账号
        /// </summary>
        /// <param name="UserBankPayID"></param>
        public void Shopping_setUserBankPay(string UserBankPayID)
        {
            // Same cookie pattern as Shopping_setTransfer, under a different cookie name.
            string Transfer = UserBankPayID;
            HttpCookie cookie_Transfer = new HttpCookie("UserBankPay");

            if (HttpContext.Current.Request.Url.Host.IndexOf(".selnotec.com") > -1)
            {
                cookie_Transfer.Domain = ".selnotec.com";
            }
            //保存15天
            cookie_Transfer.Expires = DateTime.Now.AddDays(Shopping_Cat_Expires_Day);
            cookie_Transfer.Value = Transfer;
            HttpContext.Current.Response.Cookies.Add(cookie_Transfer);
        }
        /// <summary>
        /// 获取账号
        /// </summary>
        /// <returns></returns>
        public string Shopping_getUserBankPay()
        {
            // Empty text when the cookie is absent.
            string TransferID = "";
            HttpCookie cookie_Transfer = HttpContext.Current.Request.Cookies["UserBankPay"];
            if (cookie_Transfer != null)
            {
                if (cookie_Transfer.Values.Count > 0)
                {
                    TransferID = cookie_Transfer.Value;
                }
            }
            return TransferID;
        }

        /// <summary>
        /// 写入支付方式
        /// </summary>
        /// <param name="PaymentID"></param>
        public void Shopping_setPayment(string PaymentID)
        {
            // Stores the payment choice text; Sales_TenPay_60 compares the stored value with "14".
            string Transfer = PaymentID;
            HttpCookie cookie_Transfer = new HttpCookie("Paymentcookie");

            if (HttpContext.Current.Request.Url.Host.IndexOf(".selnotec.com") > -1)
            {
                cookie_Transfer.Domain = ".selnotec.com";
            }
            //保存15天
            cookie_Transfer.Expires = DateTime.Now.AddDays(Shopping_Cat_Expires_Day);
            cookie_Transfer.Value = Transfer;
            HttpContext.Current.Response.Cookies.Add(cookie_Transfer);
        }
        /// <summary>
        /// 获取支付方式
        /// </summary>
        /// <returns></returns>
        public string Shopping_getPayment()
        {
            // Empty text when the cookie is absent, which Sales_TenPay_60 treats as not matching.
            string TransferID = "";
            HttpCookie cookie_Transfer = HttpContext.Current.Request.Cookies["Paymentcookie"];
            if (cookie_Transfer != null)
            {
                if (cookie_Transfer.Values.Count > 0)
                {
                    TransferID = cookie_Transfer.Value;
                }
            }
            return TransferID;
        }

        /// <summary>
        /// 设置货到付款方式
        /// </summary>
        /// <param name="CashonDeliveryType">1-地址不符合送货上门;2-站点已妥投或留易通知单;3-站点缺货或不通知下单出库;4-已下单出库,快递员缺货</param>
        public void Shopping_setCashonDeliveryType(string CashonDeliveryType)
        {
            // Stores the value as text. Here the host test has no leading dot, unlike the other
            // checkout cookies.
            string Transfer = CashonDeliveryType;
            HttpCookie cookie_Transfer = new HttpCookie("CashonDeliveryTypeCookie");

            if (HttpContext.Current.Request.Url.Host.IndexOf("selnotec.com") > -1)
            {
                cookie_Transfer.Domain = ".selnotec.com";
            }
            //保存15天
            cookie_Transfer.Expires = DateTime.Now.AddDays(Shopping_Cat_Expires_Day);
            cookie_Transfer.Value = Transfer;
            HttpContext.Current.Response.Cookies.Add(cookie_Transfer);
        }

        /// <summary>
        /// 获取货到付款方式
        /// </summary>
        /// <returns>1-地址不符合送货上门;2-站点已妥投或留易通知单;3-站点缺货或不通知下单出库;4-已下单出库,快递员缺货</returns>
        public int Shopping_getCashonDeliveryType()
        {
            // TryParse leaves 0 for missing or non-integer text, so 0 also means not set.
            int TransferID = 0;
            HttpCookie cookie_Transfer = HttpContext.Current.Request.Cookies["CashonDeliveryTypeCookie"];
            if (cookie_Transfer != null)
            {
                if (cookie_Transfer.Values.Count > 0)
                {
                    int.TryParse(cookie_Transfer.Value, out TransferID);
                }
            }
            return TransferID;
        }


        /// <summary>
        /// 送货时间
        /// </summary>
        /// <param name="Transfer_Time"></param>
        public void Shopping_setTransfer_Time(string Transfer_Time)
        {
            // Stores an index rather than text; Shopping_getTransfer_Time maps it to one of four
            // fixed descriptions.
            string Transfer = Transfer_Time;
            HttpCookie cookie_Transfer = new HttpCookie("Transfer_Timecookie");

            if (HttpContext.Current.Request.Url.Host.IndexOf(".selnotec.com") > -1)
            {
                cookie_Transfer.Domain = ".selnotec.com";
            }
            //保存15天
            cookie_Transfer.Expires = DateTime.Now.AddDays(Shopping_Cat_Expires_Day);
            cookie_Transfer.Value = Transfer;
            HttpContext.Current.Response.Cookies.Add(cookie_Transfer);
        }

        public string Shopping_getTransfer_Time()
        {
            // The stored value must be 0 to 3, since it indexes the four-entry TransferIDS array;
            // e.g. "1" returns the second description. Returns empty text when the cookie is
            // absent.
            string TransferID = "";
            int i = 0;
            string[] TransferIDS = { "工作日、双休日与假日均可送货", "只双休日、假日送货（工作日不用送）", "只工作日送货（双休日、假日不用送）（注：写字楼 / 商用地址客户请选择）", "学校地址 / 地址白天没人，请尽量安排其他时间送货（注：特别安排可能超出预计送货天数）" };
            HttpCookie cookie_Transfer = HttpContext.Current.Request.Cookies["Transfer_Timecookie"];
            if (cookie_Transfer != null)
            {
                if (cookie_Transfer.Values.Count > 0)
                {
                    TransferID = cookie_Transfer.Value;
                    i = Convert.ToInt32(TransferID);
                    TransferID = TransferIDS[i];
                }
            }
            return TransferID;
        }

        /// <summary>
        /// 写入网银ID
        /// </summary>
        /// <param name="BankID"></param>
        public void Shopping_setBankID(string BankID)
        {
            // Unlike the other checkout cookies, no Domain is set, so the bank-ID cookie stays
            // with the current host.
            string bankid = BankID;
            HttpCookie cookie_bankid = new HttpCookie("BankIDcookie");

            cookie_bankid.Expires = DateTime.Now.AddDays(Shopping_Cat_Expires_Day);
            cookie_bankid.Value = bankid;
            HttpContext.Current.Response.Cookies.Add(cookie_bankid);
        }
        /// <summary>
        /// 获取网银ID
        /// </summary>
        /// <returns></returns>
        public string Shopping_getBankID()
        {
            // Empty text when the cookie is absent or has no values.
            string bankid = "";
            HttpCookie cookie_bankid = HttpContext.Current.Request.Cookies["BankIDcookie"];
            if (cookie_bankid != null)
            {
                if (cookie_bankid.Values.Count > 0)
                {
                    bankid = cookie_bankid.Value;
                }
            }
            return bankid;
        }
        #endregion

        #region 购物车Count
        public bool IsShopping()
        {
            // True when any of the regular, point or DIY cookies has text. The fixed-suit cookie
            // is not checked.
            bool IsShopping = false;
            string productshopping = getData();
            string pointproductshopping = Point_GetData();
            string diyproductshopping = SelfSuit_getData();
            if (!string.IsNullOrEmpty(productshopping) || !string.IsNullOrEmpty(pointproductshopping) || !string.IsNullOrEmpty(diyproductshopping))
            {
                IsShopping = true;
            }
            return IsShopping;
        }
        public int getShoppingCount()
        {
            // Sums units, not lines: regular and point amounts plus every DIY suit product amount.
            // E.g. A1×2, point P1×1 and one DIY suit of two single items give 5. Fixed suits are
            // not counted.
            int count = 0;
            ShoppingRow[] all = getShoppingCar_Object();
            if (all != null)
            {
                foreach (ShoppingRow item in all)
                {
                    count += item.OrderAmount;
                }
            }
            ShoppingRow[] allpoint = Point_GetShoppingCar_Object();
            if (allpoint != null)
            {
                foreach (ShoppingRow item in allpoint)
                {
                    count += item.OrderAmount;
                }
            }
            Suits[] suits = SelfSuit_getShoppingCar_Object();
            if (suits != null)
            {
                foreach (Suits suit in suits)
                {
                    // Reuses the all variable for the suit's rows; the regular rows were already
                    // counted above.
                    all = suit.Srs;
                    foreach (ShoppingRow item in all)
                    {
                        count += item.OrderAmount;
                    }
                }
            }
            return count;
        }
        #endregion
        #endregion

        #region 生成一个商品总的字符串
        /// <summary>
        /// 生成一个商品总的字符串
        /// </summary>
        /// <returns></returns>
        public string GetProductCodes(int UserID)
        {
            // Builds "ID,amount" pairs joined by |, in this order: regular cart, point cart, DIY
            // suit items, promotion-API gifts, selected gifts, then the user's awards. Gift
            // entries carry amount 1, e.g. cart A1×2 plus gift G1 gives "A1,2|G1,1".
            string ProductCodes = "";

            //得到shoppingcart购物车中的商品
            List<ShoppingRow> shoppingRows = DeserializeShoppingRowsFromCookie();
            if (shoppingRows.Count > 0)
            {
                foreach (ShoppingRow row in shoppingRows)
                {
                    if (ProductCodes != "")
                    {
                        ProductCodes = ProductCodes + "|" + row.ProductID + "," + row.OrderAmount;
                    }
                    else
                    {
                        ProductCodes = row.ProductID + "," + row.OrderAmount;
                    }
                }
            }

            List<ShoppingRow> shoppingPointRows = DeserializeShoppingRowsFromPointCookie();
            if (shoppingPointRows.Count > 0)
            {
                foreach (ShoppingRow row in shoppingPointRows)
                {
                    if (ProductCodes != "")
                    {
                        ProductCodes = ProductCodes + "|" + row.ProductID + "," + row.OrderAmount;
                    }
                    else
                    {
                        ProductCodes = row.ProductID + "," + row.OrderAmount;
                    }
                }
            }

            //套装
            List<Suits> diysuits = DeserializeSelfSuitFromCookie();
            if (diysuits.Count > 0)
            {
                foreach (Suits suit in diysuits)
                {
                    // Reads Items from the serializer-based parse, not Srs.
                    foreach (ShoppingRow row in suit.Items)
                    {
                        if (ProductCodes != "")
                        {
                            ProductCodes = ProductCodes + "|" + row.ProductID + "," + row.OrderAmount;
                        }
                        else
                        {
                            ProductCodes = row.ProductID + "," + row.OrderAmount;
                        }
                    }
                }
            }

            // MustHasSKU holds comma-separated gift entries in the underscore format read by
            // DeserializePresentDataAndFillProductInfo.
            string cookies_NotMustSKU = getAPIData();
            //得到促销系统API选赠品
            List<ShoppingPresentInfo> listPresent = DeserializePresentDataAndFillProductInfo(cookies_NotMustSKU);
            if (listPresent.Count > 0)
            {
                foreach (ShoppingPresentInfo spf in listPresent)
                {
                    ShoppingPresentInfo obj = spf;
                    if (ProductCodes != "")
                    {
                        ProductCodes = ProductCodes + "|" + obj.ClothesCode + ",1";
                    }
                    else
                    {
                        ProductCodes = obj.ClothesCode + ",1";
                    }
                }
            }

            //得到当前选赠品
            string cookies_Not_new = get_non_new_Data();
            // The selected-gift cookie is read with the same parser, and each entry is also added
            // with amount 1.
            List<ShoppingPresentInfo> listPresent2 = DeserializePresentDataAndFillProductInfo(cookies_Not_new);
            if (listPresent2.Count > 0)
            {
                foreach (ShoppingPresentInfo spf in listPresent2)
                {
                    ShoppingPresentInfo obj = spf;
                    if (ProductCodes != "")
                    {
                        ProductCodes = ProductCodes + "|" + obj.ClothesCode + ",1";
                    }
                    else
                    {
                        ProductCodes = obj.ClothesCode + ",1";
                    }
                }
            }
            //奖品里面选 
            ChangedAward[] awards = Prize.GetNoForm(UserID);
            // Awards not yet placed on an order are added with their own amounts, which is the
            // only part of this overload that uses UserID.
            if (awards != null && awards.Length > 0)
            {
                for (int i = 0; i < awards.Length; i++)
                {
                    if (ProductCodes != "")
                    {
                        ProductCodes = ProductCodes + "|" + awards[i].ProductCode + "," + awards[i].Amount;
                    }
                    else
                    {
                        ProductCodes = awards[i].ProductCode + "," + awards[i].Amount;
                    }
                }
            }
            return ProductCodes;
        }


        public string GetProductCodes()
        {
            // Same sequence as the overload above, without awards, and each pair gets a third
            // field 0, e.g. "A1,2,0|G1,1,0".
            string ProductCodes = "";
            List<ShoppingRow> shoppingRows = DeserializeShoppingRowsFromCookie();
            if (shoppingRows.Count > 0)
            {
                foreach (ShoppingRow row in shoppingRows)
                {
                    if (ProductCodes != "")
                    {
                        ProductCodes = ProductCodes + "|" + row.ProductID + "," + row.OrderAmount + ",0";
                    }
                    else
                    {
                        ProductCodes = row.ProductID + "," + row.OrderAmount + ",0";
                    }
                }
            }
            List<ShoppingRow> shoppingPointRows = DeserializeShoppingRowsFromPointCookie();
            if (shoppingPointRows.Count > 0)
            {
                foreach (ShoppingRow row in shoppingPointRows)
                {
                    if (ProductCodes != "")
                    {
                        ProductCodes = ProductCodes + "|" + row.ProductID + "," + row.OrderAmount + ",0";
                    }
                    else
                    {
                        ProductCodes = row.ProductID + "," + row.OrderAmount + ",0";
                    }
                }
            }

            // DIY items come from the serializer parse and are added with a third field 0, like
            // the cart rows above.
            List<Suits> diysuits = DeserializeSelfSuitFromCookie(); //得到自定义套装
            if (diysuits.Count > 0)
            {
                foreach (Suits suit in diysuits)
                {
                    foreach (ShoppingRow row in suit.Items)
                    {
                        if (ProductCodes != "")
                        {
                            ProductCodes = ProductCodes + "|" + row.ProductID + "," + row.OrderAmount + ",0";
                        }
                        else
                        {
                            ProductCodes = row.ProductID + "," + row.OrderAmount + ",0";
                        }
                    }
                }
            }

            //得到促销API cookie,
            string cookies_MustSKU = getAPIData();
            List<ShoppingPresentInfo> listPresent = DeserializePresentDataAndFillProductInfo(cookies_MustSKU);
            if (listPresent.Count > 0)
            {
                foreach (ShoppingPresentInfo spf in listPresent)
                {
                    ShoppingPresentInfo obj = spf;
                    if (ProductCodes != "")
                    {
                        ProductCodes = ProductCodes + "|" + obj.ClothesCode + ",1,0";
                    }
                    else
                    {
                        ProductCodes = obj.ClothesCode + ",1,0";
                    }
                }
            }

            //.得到当前选赠品
            string cookies_Not_new = get_non_new_Data();
            List<ShoppingPresentInfo> listPresent2 = DeserializePresentDataAndFillProductInfo(cookies_Not_new);
            if (listPresent2.Count > 0)
            {
                foreach (ShoppingPresentInfo spf in listPresent2)
                {
                    ShoppingPresentInfo obj = spf;
                    if (ProductCodes != "")
                    {
                        ProductCodes = ProductCodes + "|" + obj.ClothesCode + ",1,0";
                    }
                    else
                    {
                        ProductCodes = obj.ClothesCode + ",1,0";
                    }
                }
            }
            return ProductCodes;
        }

        private List<ShoppingPresentInfo> DeserializePresentDataAndFillProductInfo(string strPresent)
        {
            // Parses comma-separated gift entries made of underscore-separated fields:
            // code_promotee, an optional _index, and, with exactly six fields, also present ID,
            // product code and state. E.g. "C1_P9_2" gives ClothesCode C1, PresentPromoteeID P9
            // and Index 2. Entries with fewer than two fields are skipped.
            string ClotheCodes = string.Empty;
            string ProductCodes = string.Empty;
            List<ShoppingPresentInfo> listPresent = new List<ShoppingPresentInfo>();
            string[] presentArray = StringOper.SplitMulti(strPresent, ",");
            // A null split result gives an empty list, so callers can rely on Count.
            if (presentArray == null)
            {
                return listPresent;
            }
            string[] custom;
            foreach (string item in presentArray)
            {
                custom = StringOper.SplitMulti(item, "_");
                if (custom.Length < 2)
                {
                    continue;
                }
                if (!string.IsNullOrEmpty(custom[0]))
                {
                    ClotheCodes += custom[0] + ",";
                }
                ShoppingPresentInfo objPresent = new ShoppingPresentInfo();
                objPresent.ClothesCode = custom[0];
                objPresent.PresentPromoteeID = custom[1];
                if (custom.Length >= 3)
                {
                    // An empty index field leaves Index unset; any other text must be an integer
                    // or int.Parse throws.
                    if (custom[2] != "")
                    {
                        objPresent.Index = int.Parse(custom[2]);
                    }
                    if (custom.Length == 6)
                    {
                        objPresent.PresentId = custom[3];
                        objPresent.ProductCode = custom[4];
                        ProductCodes += custom[4] + ",";
                        objPresent.State = custom[5];
                    }
                }
                listPresent.Add(objPresent);
            }
            return listPresent;
        }


        public IList<string> GetProductCodeToList()
        {
            // Splits GetProductstring after removing single quotes. An empty cart gives a list
            // with one empty string, since String.Split on empty text returns one element.
            IList<string> ProductCodeList = new List<string>();
            string[] ProductIds = GetProductstring().Replace("'", "").Split(',');
            foreach (string productid in ProductIds)
            {
                ProductCodeList.Add(productid);
            }
            return ProductCodeList;
        }
        public string GetProductstring()
        {
            // Repeats each regular ID once per unit, then appends each fixed suit code and each
            // DIY suit code once. E.g. A1×2, B2×1 and suit S1 give "A1,A1,B2,S1". Point items are
            // left out.
            string ProductCodes = "";
            ShoppingRow[] srs = getShoppingCar_Object();
            if (srs != null && srs.Length > 0)
            {
                for (int i = 0; i < srs.Length; i++)
                {
                    for (int j = 0; j < srs[i].OrderAmount; j++)
                    {
                        if (ProductCodes != "")
                        {
                            ProductCodes = ProductCodes + "," + srs[i].ProductID;
                        }
                        else
                        {
                            ProductCodes = srs[i].ProductID;
                        }
                    }
                }
            }
            Suits[] suits = Suit_getShoppingCar_Object();
            if (suits != null && suits.Length > 0)
            {
                for (int i = 0; i < suits.Length; i++)
                {
                    if (ProductCodes != "")
                    {
                        ProductCodes = ProductCodes + "," + suits[i].SuitCode;
                    }
                    else
                    {
                        ProductCodes = suits[i].SuitCode;
                    }
                }
            }
            Suits[] suits2 = SelfSuit_getShoppingCar_Object();
            if (suits2 != null && suits2.Length > 0)
            {
                for (int i = 0; i < suits2.Length; i++)
                {
                    if (ProductCodes != "")
                    {
                        ProductCodes = ProductCodes + "," + suits2[i].SuitCode;
                    }
                    else
                    {
                        ProductCodes = suits2[i].SuitCode;
                    }
                }
            }
            return ProductCodes;
        }
        /// <summary>
        /// 得到选赠品金额
        /// </summary>
        /// <returns></returns>
        public double getLargessPrice()
        {
            // Adds up the value of two gift selections: the URL-decoded noLargessSelected cookie
            // and the MustHasSKU cookie. Each is parsed into rules by Product_Largess, priced with
            // house code "0101", narrowed to rows matching both product and rule, and summed as
            // Price × amount.
            double price = 0;
            
            //得到当前选赠品
            string cookies_Not_new = HttpContext.Current.Server.UrlDecode(getnoLargess());
            string cookies_Not_new2 = getAPIData();
            Product_Largess big = new Product_Largess(cookies_Not_new);
            Product_Largess big2 = new Product_Largess(cookies_Not_new2);

            string code_s = GetNonDataClothesCodes(big);
            DataTable table = Select.get_non_data_fororder(code_s, "0101");
            table = TogetherRulesIDAndTable(big.ThisLargess, table);
            // TogetherRulesIDAndTable returns null when there are no rules, and getLagessPrice
            // counts null as 0.
            price += getLagessPrice(table);

            string code_s2 = GetNonDataClothesCodes(big2);
            DataTable table2 = Select.get_non_data_fororder(code_s2, "0101");
            table2 = TogetherRulesIDAndTable(big2.ThisLargess, table2);
            price += getLagessPrice(table2);

            return price;
        }


        public double getLagessPrice(DataTable table)
        {
            // Sums Price × amount over all rows, e.g. rows (30, 2) and (15, 1) give 75. A null or
            // empty table gives 0.
            double price = 0;
            if (table != null && table.Rows.Count > 0)
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {

                    DataRow row = table.Rows[i];
                    double Price = Convert.ToDouble(row["Price"]);
                    int amount = Convert.ToInt32(row["amount"]);
                    price += Price * amount;
                }
            }
            return price;
        }


        /// <summary>
        /// 删除购物车
        /// </summary>
        /// <returns></returns>
        public void DelShopping()
        {
            // Resets the cart after an order: the regular, point and DIY carts are cleared,
            // packing is set to 0 with no text, the gift and option cookies are emptied, and "0$0"
            // goes into ShoppingCarInfo. The fixed-suit cookie and the address, delivery and
            // payment cookies are left alone.
            DeleteAll();
            Point_DeleteAll();
            DeleteSelfSuitAll();
            // Writes pack number 0 with empty text rather than deleting the pack cookie.
            Shopping_setPack(0, "");
            setAPIData("");
            CookieHelper.WriteCookie("OptSelection", "", DateTime.Now.AddDays(SHOPPING_CART_EXPIRES_DAY), false);
            CookieHelper.WriteCookie("PresentSelection", "", DateTime.Now.AddDays(SHOPPING_CART_EXPIRES_DAY), false);

            set_non_new_Data("");
            CookieHelper.WriteCookie("ShoppingCarInfo", "0$0", DateTime.Now.AddDays(SHOPPING_CART_EXPIRES_DAY), false);

        }
        #endregion

        #region  判断各种情况能否购买
        public void Shopping_Sales(ref DataSet ds, ref DataTable sp_table, ref DataSet sds, DataTable pointTable)
        {
            // The dress rule runs before the shoe rule. Both subtract from Price and write
            // SuitRowNo on sp_table, so a row hit by both keeps both reductions and the shoe
            // rule's marker.
            Sales_frock_90(ds, ref sp_table, sds, pointTable);
            Sales_shoes_100(ref sp_table, pointTable);
        }

        /// <summary>
        /// 加鞋
        /// </summary>
        /// <param name="sp_table"></param>
        /// <param name="pointTable"></param>
        public void Sales_shoes_100(ref DataTable sp_table, DataTable pointTable) //.加鞋活动
        {
            // Settings come from GetCodes_0727. Row 0 of table 0 gives the active flag (column 1),
            // the amount off (column 2) and the marker (column 3), and table 1 lists the
            // qualifying ClothesCodes. When at least two qualifying units are found, every
            // qualifying regular line gets the amount off.
            int SKUQTY = 0;
            DataSet ds = Select.GetCodes_0727();
            // With no settings the method returns without changing anything.
            if (ds == null || ds.Tables.Count <= 0) return;
            DataTable table = ds.Tables[0];
            DataTable CategotyProduct = ds.Tables[1];
            double price = 0.0;
            string SuitRowNo = "";
            bool IsDisCount = false;
            if (table != null && table.Rows.Count > 0)
            {
                DataRow row = table.Rows[0];
                price = Convert.ToDouble(row[2]);
                SuitRowNo = row[3].ToString();
                IsDisCount = Convert.ToBoolean(row[1]);
            }
            // Nothing is done unless the flag is set and the qualifying list has rows.
            if (IsDisCount && CategotyProduct != null && CategotyProduct.Rows.Count > 0)
            {
                if (sp_table != null && sp_table.Rows.Count > 0)
                {
                    // Counts qualifying units in the regular cart and stops once two are found.
                    for (int i = 0; i < sp_table.Rows.Count; i++)
                    {
                        string ProductCode = sp_table.Rows[i]["ClothesCode"].ToString();
                        int ordercount = Convert.ToInt32(sp_table.Rows[i]["OrderAmount"]);
                        if (CheckIsshoes(ProductCode,CategotyProduct))
                        {
                            SKUQTY += ordercount;
                            if (SKUQTY >= 2)
                            {
                                break;
                            }
                        }
                    }
                }
                // Point-cart units are counted only when the regular cart had none. E.g. one
                // regular pair plus one point pair gives a count of 1 and no discount, while two
                // point pairs alone give 2.
                if (pointTable != null && pointTable.Rows.Count > 0 && SKUQTY<1)
                {
                    for (int i = 0; i < pointTable.Rows.Count; i++)
                    {
                        string ProductCode = pointTable.Rows[i]["ClothesCode"].ToString();
                        int ordercount = Convert.ToInt32(pointTable.Rows[i]["OrderAmount"]);
                        if (CheckIsshoes(ProductCode, CategotyProduct))
                        {
                            SKUQTY += ordercount;
                            if (SKUQTY >= 2)
                            {
                                break;
                            }
                        }
                    }
                }
                // The amount comes off the unit price of every qualifying regular line, whatever
                // its quantity. Point lines are never changed here.
                if (SKUQTY >= 2 && sp_table != null && sp_table.Rows.Count > 0)
                {
                    for (int i = 0; i < sp_table.Rows.Count; i++)
                    {
                        string ProductCode = sp_table.Rows[i]["ClothesCode"].ToString();
                        if (CheckIsshoes(ProductCode, CategotyProduct))
                        {
                            sp_table.Rows[i]["Price"] = Convert.ToDouble(sp_table.Rows[i]["Price"]) - price;
                            sp_table.Rows[i]["SuitRowNo"] = SuitRowNo;
                        }
                    }
                }
            }
        }
        public bool CheckIsshoesAsCate(string ProductCode, string[] productobj)
        {
            // Treats each entry as a category number, skips entries that are not integers, and
            // returns true at the first category that ClothesCodeIsInCate says holds the code.
            // Null or empty input gives false.
            bool IsShoes = false;
            if (productobj != null && productobj.Length > 0 && !string.IsNullOrEmpty(ProductCode))
            {
                int productcode = -1;
                for (int i = 0; i < productobj.Length; i++)
                {
                    if (int.TryParse(productobj[i],out productcode))
                    {
                        IsShoes = Selnotec.www.DatasInfo.Proc.w_Product.ClothesCodeIsInCate(ProductCode, productcode);
                        if (IsShoes)
                        {
                            break;
                        }
                    }
                }
            }
            return IsShoes;
        }
        /// <summary>
        /// 查看是否鞋
        /// </summary>
        /// <param name="ProductCode"></param>
        /// <param name="CategotyProduct"></param>
        /// <returns></returns>
        public bool CheckIsshoes(string ProductCode,DataTable CategotyProduct)
        {
            // Looks for an exact match of the code in the clothescode column through a
            // DataTable.Select filter. A null or empty table, or an empty code, gives false.
            bool IsShoes = false;
            if (CategotyProduct != null && CategotyProduct.Rows.Count > 0 && !string.IsNullOrEmpty(ProductCode))
            {             
                DataRow[] drs = CategotyProduct.Select("clothescode='" + ProductCode + "'");
                if (drs.Length > 0)
                return true;
            }
            return IsShoes;
        }
        
       /// <summary>
       /// 套装不减,公账不减,
       /// </summary>
       /// <param name="ds"></param>
       /// <param name="sp_table"></param>
       /// <param name="sds"></param>
       /// <param name="pointTable"></param>
        public void Sales_frock_90(DataSet ds, ref DataTable sp_table, DataSet sds, DataTable pointTable) //加裙子
        {
            // Settings come from row 0 of GetCodes_0408: trigger prefixes, target prefixes, active
            // flag, amount off and marker. If any fixed-suit product, regular line, point line or
            // DIY product starts with a trigger prefix, every regular line starting with a target
            // prefix gets the amount off and the marker. ds and sds must not be null, and every
            // suit row needs its product table.
            bool IsSuit = false;
            string[] FrockCodes = null;
            string[] SuitCode = null;
            bool IsPromotion = false;
            double Price = 0.0;
            int RowNo = -1;
            DataTable table = Select.GetCodes_0408();
            if (table != null && table.Rows.Count > 0)
            {
                DataRow row = table.Rows[0];
                // Splitting an empty setting gives one empty prefix, which check_2009_4_7 matches
                // against any non-empty code.
                FrockCodes = (row[0].ToString()).Split(',');
                SuitCode = (row[1].ToString()).Split(',');
                IsPromotion = Convert.ToBoolean(row[2]);
                Price = Convert.ToDouble(row[3]);
                RowNo = Convert.ToInt32(row[4]);
            }
            // Without settings IsPromotion stays false and nothing changes.
            if (IsPromotion)//促销方式
            {
                if (ds.Tables.Count > 0 && ds.Tables["Table_Suit"] != null && ds.Tables["Table_Suit"].Rows.Count > 0)
                {
                    DataTable suit = ds.Tables["Table_Suit"];
                    for (int i = 0; i < suit.Rows.Count; i++)
                    {
                        if (!IsSuit)
                        {
                            string SuitID = suit.Rows[i]["SuitCode"].ToString();
                            // Product tables are found by the names Suit_getTableData gives them.
                            DataTable suitpdt = ds.Tables["Table_SuitProduct_" + SuitID + "_" + suit.Rows[i]["intRow"]];
                            for (int j = 0; j < suitpdt.Rows.Count; j++)
                            {
                                string ClothesCode = suitpdt.Rows[j]["ClothesCode"].ToString();
                                if(check_2009_4_7(ClothesCode,FrockCodes))
                                {
                                    IsSuit = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (!IsSuit && sp_table != null && sp_table.Rows.Count > 0)//判断产分货品
                {
                    for (int i = 0; i < sp_table.Rows.Count; i++)
                    {
                        string ClothesCode = sp_table.Rows[i]["ClothesCode"].ToString();
                        if(check_2009_4_7(ClothesCode,FrockCodes))
                        {
                            IsSuit = true;
                            break;
                        }
                    }
                }
                if (!IsSuit && pointTable != null && pointTable.Rows.Count > 0)//判断产分货品
                {
                    for (int i = 0; i < pointTable.Rows.Count; i++)
                    {
                        string ClothesCode = pointTable.Rows[i]["ClothesCode"].ToString();
                        if(check_2009_4_7(ClothesCode,FrockCodes))
                        {
                            IsSuit = true;
                            break;
                        }
                    }
                }
                // DIY data is read from the tables named Table_SelfSuit and
                // Table_SelfSuitProduct_{SelfCode}_{intRow}.
                if (!IsSuit && sds.Tables.Count > 0 && sds.Tables["Table_SelfSuit"] != null && sds.Tables["Table_SelfSuit"].Rows.Count > 0)
                {
                    DataTable suit = sds.Tables["Table_SelfSuit"];
                    for (int i = 0; i < suit.Rows.Count; i++)
                    {
                        DataRow row = suit.Rows[i];
                        string SuitID = row["SelfCode"].ToString();
                        DataTable suitpdt = sds.Tables["Table_SelfSuitProduct_" + SuitID + "_" + row["intRow"]];
                        for (int j = 0; j < suitpdt.Rows.Count; j++)
                        {
                            DataRow row2 = suitpdt.Rows[j];
                            string ClothesCode = row2["ClothesCode"].ToString();
                            if(check_2009_4_7(ClothesCode,FrockCodes))
                            {
                                IsSuit = true;
                                break;
                            }
                        }
                    }
                }
                // Targets are tested with IsCodes, which needs the code to be longer than the
                // prefix, unlike the trigger test.
                if (IsSuit && sp_table != null && sp_table.Rows.Count > 0)
                {
                    for (int i = 0; i < sp_table.Rows.Count; i++)//第二次输出＝＝＝》前台
                    {
                        string ClothesCode = sp_table.Rows[i]["ClothesCode"].ToString();
                        int ordercount = Convert.ToInt32(sp_table.Rows[i]["OrderAmount"]);
                        if (IsCodes(ClothesCode, SuitCode))
                        {
                            sp_table.Rows[i]["Price"] = Convert.ToDouble(sp_table.Rows[i]["Price"]) - Price;
                            sp_table.Rows[i]["SuitRowNo"] = RowNo;
                        }
                    }
                }
            }
        }
        

        /// <summary>
        /// 此处是11*12,17*,15*18*前七位都不相同，与渠道订单不接受此活动特殊处理
        /// </summary>
        /// <param name="ClothesCode">货号</param>
        /// <param name="Productobj">比较货号</param>
        /// <returns></returns>
        public bool check_2009_4_7(string ClothesCode, string[] Productobj)
        {
            // True when the code starts with any listed prefix, equal length included; e.g. "1234"
            // matches both "1234" and "12". Null or empty input gives false.
            bool IsP = false;
            if(!string.IsNullOrEmpty(ClothesCode)&&Productobj!=null&&Productobj.Length>0)
            {
                for (int i = 0; i < Productobj.Length; i++)
                {
                    string s = Productobj[i].ToString();
                    if(ClothesCode.Length>=s.Length&&ClothesCode.Substring(0,s.Length)==s)
                    {
                        IsP = true;
                        break;
                    }
                }
            }
            return IsP;
        }


        public bool IsCodes(string ClothesCode, string[] Productobj)
        {
            // True when the code starts with a listed prefix and is strictly longer: "12345"
            // matches "1234", but "1234" does not.
            bool IsP = false;
            if (!string.IsNullOrEmpty(ClothesCode) && Productobj != null)
            {
                for (int i = 0; i < Productobj.Length; i++)
                {
                    string CodeStr = Productobj[i];
                    if (ClothesCode.Length > CodeStr.Length && CodeStr == ClothesCode.Substring(0, CodeStr.Length))
                    {
                        IsP = true;
                        break;
                    }
                }
            }
            return IsP;
        }


        public void Sales_TenPay_60(ref DataTable sp_table) //.财付通狂减60
        {
            // Applies only when the trimmed payment cookie equals "14". Every regular line whose
            // product code is in the TenPay_SalesProductID list then loses 60 from its unit price;
            // no marker is written.
            string PaymentID = Shopping_getPayment();
            if (PaymentID.Trim() == "14" && sp_table != null && sp_table.Rows.Count > 0)
            {
                string ProductCode = Select.TenPay_SalesProductID;
                if (!string.IsNullOrEmpty(ProductCode))
                {
                    for (int j = 0; j < sp_table.Rows.Count; j++)
                    {
                        string ClothesCode = sp_table.Rows[j]["ClothesCode"].ToString();
                        if (Sales_TenPay_CheckProduct(ClothesCode, ProductCode))
                        {
                            sp_table.Rows[j]["Price"] = Convert.ToDouble(sp_table.Rows[j]["Price"]) - 60;
                        }
                    }
                }

            }
        }
        /// <summary>
        /// 查看购物车中的商品有乜有要财付通支付的
        /// </summary>
        /// <returns></returns>
        public bool Select_TenPay_Product()
        {
            // Loads the regular cart through getTableData and reports whether any line's product
            // code is in the configured list. Gives false when either the list or the cart is
            // empty.
            bool ispay = false;
            DataTable sp_table = getTableData();
            string ProductCode = Select.TenPay_SalesProductID;
            if (!string.IsNullOrEmpty(ProductCode) && sp_table != null && sp_table.Rows.Count > 0)
            {
                for (int i = 0; i < sp_table.Rows.Count; i++)
                {
                    string ClothesCode = sp_table.Rows[i]["ClothesCode"].ToString();
                    if (Sales_TenPay_CheckProduct(ClothesCode, ProductCode))
                    {
                        ispay = true;
                        break;
                    }
                }
            }
            return ispay;
        }

        public bool Select_TenPay_Product(DataTable sp_table)
        {
            // Same test on a table the caller already holds, which avoids a second cart query.
            bool ispay = false;
            string ProductCode = Select.TenPay_SalesProductID;
            if (!string.IsNullOrEmpty(ProductCode) && sp_table != null && sp_table.Rows.Count > 0)
            {
                for (int i = 0; i < sp_table.Rows.Count; i++)
                {
                    string ClothesCode = sp_table.Rows[i]["ClothesCode"].ToString();
                    if (Sales_TenPay_CheckProduct(ClothesCode, ProductCode))
                    {
                        ispay = true;
                        break;
                    }
                }
            }
            return ispay;
        }

        public bool Sales_TenPay_CheckProduct(string ProductID, string GetProductCode)
        {
            // Maps the clothes code to its product code with a database lookup, then compares it
            // with each trimmed entry of the comma list. An empty ID gives false without a lookup.
            bool iskey = false;
            if (!string.IsNullOrEmpty(ProductID))
            {
                string ClothesCode = DBOper.Clothes.GetProductCodeByClothesCode(ProductID);
                string[] ProductCodes = Selnotec.PMethod.StringOper.SplitMulti(GetProductCode, "[,]");
                for (int i = 0; i < ProductCodes.Length; i++)
                {
                    if (ProductCodes[i].Trim() == ClothesCode)
                    {
                        iskey = true;
                        break;
                    }
                }
            }
            return iskey;
        }


        public void Sales_Vip_Users(ref DataSet ds,ref DataSet sds)
        {
            #region 套装
            // Adds a VipPrice column at 95% of the price to Table_Suit, to each suit product table
            // and to each DIY product table; e.g. 200 gives 190. Adding the same column twice
            // throws, so this runs once per DataSet, and every suit row needs its product table.
            if (ds.Tables.Count > 0 && ds.Tables["Table_Suit"] != null && ds.Tables["Table_Suit"].Rows.Count > 0)
            {
                DataTable suit = ds.Tables["Table_Suit"];
                DataColumn VipPriceCol = new DataColumn("VipPrice");
                suit.Columns.Add(VipPriceCol);
                for (int i = 0; i < suit.Rows.Count; i++)
                {
                    // Suit rows read Price while product rows read price. DataTable column lookup
                    // ignores case when only one casing exists, so both reach the same column.
                    suit.Rows[i]["VipPrice"] = Convert.ToDouble(suit.Rows[i]["Price"]) * 0.95;
                    string suitcode=suit.Rows[i]["SuitCode"].ToString();
                    DataTable suitproduct = ds.Tables["Table_SuitProduct_" + suitcode + "_" + suit.Rows[i]["intRow"]];
                    DataColumn VipPriceCol2 = new DataColumn("VipPrice");
                    suitproduct.Columns.Add(VipPriceCol2);
                    for (int j = 0; j < suitproduct.Rows.Count; j++)
                    {
                        suitproduct.Rows[j]["VipPrice"] = Convert.ToDouble(suitproduct.Rows[j]["price"]) * 0.95;
                    }
                }
            }
            #endregion
            #region DIY
            if (sds.Tables.Count > 0 && sds.Tables["Table_SelfSuit"] != null && sds.Tables["Table_SelfSuit"].Rows.Count > 0)
            {
                DataTable suit = sds.Tables["Table_SelfSuit"];
                for (int i = 0; i < suit.Rows.Count; i++)
                {
                    string selfcode = suit.Rows[i]["SelfCode"].ToString();
                    DataTable suitproduct = sds.Tables["Table_SelfSuitProduct_" + selfcode + "_" + suit.Rows[i]["intRow"]];
                    DataColumn VipPriceCol = new DataColumn("VipPrice");
                    suitproduct.Columns.Add(VipPriceCol);
                    for (int j = 0; j < suitproduct.Rows.Count; j++)
                    {
                        suitproduct.Rows[j]["VipPrice"] = Convert.ToDouble(suitproduct.Rows[j]["price"]) * 0.95;
                    }
                }
            }
            #endregion

        }
        #region 时间活动限制0514
        /// <summary>
        /// 老用户活动0514
        /// </summary>
        /// <param name="sp_table"></param>
        /// <param name="UserID"></param>
        public void Sales_OldUser_99(ref DataTable sp_table,int UserID)
        {

            // Inside a fixed date window, for a user for whom Check_User_first returns false, the
            // first regular line starting with "512111" gets one unit at 99 marked "-2011". Codes
            // checked here need at least six characters for Substring.
            if (DateTime.Now > new DateTime(2008, 5, 14) && DateTime.Now < new DateTime(2008, 5, 21))//有时间限制
            {                
                if (sp_table != null && sp_table.Rows.Count > 0)
                {
                    if (!Users.Users.Check_User_first(UserID))
                    {
                        for (int i = 0; i < sp_table.Rows.Count; i++)
                        {
                            string productcode = sp_table.Rows[i]["ClothesCode"].ToString();
                            if (productcode.Substring(0, 6) == "512111")
                            {
                                int amount = Convert.ToInt32(sp_table.Rows[i]["OrderAmount"]);
                                // A single-unit line is repriced in place. A line of n units drops
                                // to n-1 and a one-unit copy at 99 is inserted at the top; e.g. 3
                                // units become 2 at the old price plus 1 at 99.
                                if (amount <= 1)
                                {
                                    sp_table.Rows[i]["Price"] = 99;
                                    sp_table.Rows[i]["SuitRowNo"] = "-2011";
                                }
                                else
                                {
                                    sp_table.Rows[i]["OrderAmount"] = Convert.ToInt32(sp_table.Rows[i]["OrderAmount"]) - 1;
                                    DataRow row= sp_table.NewRow();
                                    for (int j = 0; j < sp_table.Columns.Count; j++)
                                    {
                                        row[j] = sp_table.Rows[i][j];
                                    }
                                    row["Price"] = 99;
                                    row["OrderAmount"] = 1;
                                    row["SuitRowNo"] = "-2011";
                                    // Inserting at index 0 shifts the rows, but the loop ends
                                    // right after, so the iteration is not disturbed.
                                    sp_table.Rows.InsertAt(row, 0);
                                }
                                break;
                            }
                        }
                    }
                }
            }
            
        }
        #endregion
        private bool check68_88Conditions(string productcode)
        {
            // True for codes that start with any of five fixed prefixes. The || stops at the first
            // match, and each Substring needs the code to be at least as long as the prefix it is
            // tested against.
            bool IsKey = false;
            if (productcode.Substring(0, 4) == "1111" || productcode.Substring(0, 4) == "1120" || productcode.Substring(0, 6) == "194141" || productcode.Substring(0, 5) == "11612" || productcode.Substring(0, 4) == "1911")
            {
                IsKey = true;
            }
            return IsKey;
        }

        private bool check68Conditions(string productcode)
        {
            // Same list without the "1120" prefix. CheckFor68 uses it to choose 68, and codes that
            // pass only the wider test get 88.
            bool IsKey = false;
            if (productcode.Substring(0, 4) == "1111" || productcode.Substring(0, 4) == "1911" || productcode.Substring(0, 6) == "194141" || productcode.Substring(0, 5) == "11612")
            {
                IsKey = true;
            }
            return IsKey;
        }


        public void Sales_Promotion_68(ref DataTable table,int UserID)
        {
            // For a user for whom Check_User_first returns true, and before a fixed cutoff, walks
            // the cart IDs in cookie order. One unit of the first qualifying line gets
            // Check68price and marker -4, either by repricing a single-unit line or by splitting
            // one unit off to a new row at the top.
            if (table != null && table.Rows.Count > 0)
            {
                if (Selnotec.www.Rules.Users.Users.Check_User_first(UserID))
                {
                    if (DateTime.Now < new DateTime(2008, 11, 16))
                    {
                        string[] ShoppingArray = StringOper.SplitMulti(getProductData(), ",");
                        bool isCheck68 = false;
                        if (ShoppingArray != null && ShoppingArray.Length > 0)
                        {
                            for (int i = 0; i < ShoppingArray.Length; i++)
                            {
                                for (int j = 0; j < table.Rows.Count; j++)
                                {
                                    string productcode = table.Rows[j]["ClothesCode"].ToString();
                                    double price = Convert.ToDouble(table.Rows[j]["Price"]);//若能促销直接设为68
                                    // Cookie ID and ClothesCode are compared exactly, case
                                    // included, unlike the trimmed, upper-cased match in
                                    // getTableData.
                                    if (productcode == ShoppingArray[i])
                                    {
                                        if (check68_88Conditions(productcode))
                                        {
                                            if (Convert.ToInt32(table.Rows[j]["OrderAmount"])<=1)
                                            {
                                                table.Rows[j]["Price"] = Check68price;
                                                isCheck68 = true;
                                                table.Rows[j]["SuitRowNo"] = -4;
                                            }
                                            else
                                            {
                                                DataRow myrow = table.NewRow();
                                                for (int m = 0; m < table.Columns.Count; m++)
                                                {
                                                    myrow[m] = table.Rows[j][m];
                                                }
                                                table.Rows[j]["OrderAmount"] = Convert.ToInt32(table.Rows[j]["OrderAmount"]) - 1;
                                                myrow["Price"] = Check68price;
                                                isCheck68 = true;
                                                myrow["OrderAmount"] = 1;
                                                myrow["SuitRowNo"] = -4;
                                                table.Rows.InsertAt(myrow, 0);
                                                
                                            }
                                            // Stops the table scan for this ID after the first
                                            // qualifying row. isCheck68 then ends the outer walk,
                                            // so only one unit is discounted.
                                            break;
                                        }
                                    }
                                }
                                if (isCheck68)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        public void Sales_Promotion_60(DataSet ds, ref DataTable sp_table, DataSet sds) //90
        {
            // After a fixed start date: if any fixed-suit product, regular line or DIY product
            // passes CheckIsClothes, every regular line starting with "513101" loses 90 from its
            // price, with no marker written.
            if (System.DateTime.Now > new System.DateTime(2008, 7, 1)) //有时间限制
            {
                bool HasPriceProduct = false; //是否是渠道产品
                if (ds.Tables.Count > 0 && ds.Tables["Table_Suit"] != null && ds.Tables["Table_Suit"].Rows.Count > 0)
                {
                    DataTable suit = ds.Tables["Table_Suit"];
                    for (int i = 0; i < suit.Rows.Count; i++)
                    {
                        if (HasPriceProduct == false)
                        {
                            string SuitID = suit.Rows[i]["SuitCode"].ToString();
                            DataTable suitpdt = ds.Tables["Table_SuitProduct_" + SuitID + "_" + suit.Rows[i]["intRow"]];
                            for (int j = 0; j < suitpdt.Rows.Count; j++)
                            {
                                string ClothesCode = suitpdt.Rows[j]["ClothesCode"].ToString();
                                if (CheckIsClothes(ClothesCode))
                                {
                                    HasPriceProduct = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                // The regular scan runs even when a suit already qualified; the flag only ever
                // changes from false to true.
                if (sp_table != null && sp_table.Rows.Count > 0)
                {
                    for (int i = 0; i < sp_table.Rows.Count; i++) //.判断产分货品
                    {
                        string ClothesCode = sp_table.Rows[i]["ClothesCode"].ToString();
                        if (CheckIsClothes(ClothesCode))
                        {
                            HasPriceProduct = true;
                            break;
                        }
                    }
                }
                if (sds.Tables.Count > 0 && sds.Tables["Table_SelfSuit"] != null && sds.Tables["Table_SelfSuit"].Rows.Count > 0)
                {
                    DataTable suit = sds.Tables["Table_SelfSuit"];
                    for (int i = 0; i < suit.Rows.Count; i++) //.判断diy货品
                    {
                        if (HasPriceProduct == false)
                        {
                            DataRow row = suit.Rows[i];
                            string SuitID = row["SelfCode"].ToString();
                            DataTable suitpdt = sds.Tables["Table_SelfSuitProduct_" + SuitID + "_" + row["intRow"]];
                            for (int j = 0; j < suitpdt.Rows.Count; j++)
                            {
                                DataRow row2 = suitpdt.Rows[j];
                                string ClothesCode = row2["ClothesCode"].ToString();
                                if (CheckIsClothes(ClothesCode))
                                {
                                    HasPriceProduct = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (HasPriceProduct)
                {
                    if (sp_table != null && sp_table.Rows.Count > 0)
                    {
                        for (int i = 0; i < sp_table.Rows.Count; i++) //第二次输出＝＝＝》前台
                        {
                            string ClothesCode = sp_table.Rows[i]["ClothesCode"].ToString();
                            if (ClothesCode.Substring(0, 6) == "513101")
                            {
                                sp_table.Rows[i]["Price"] = Convert.ToDouble(sp_table.Rows[i]["Price"]) - 90;
                            }
                        }
                    }
                }
            }
        }

        public void Sales_Promotion_90(DataSet ds, ref DataTable sp_table, DataSet sds) //90
        {
            // Same trigger test as Sales_Promotion_60. The target here is lines starting with
            // "1C11", which lose 90 and get marker -2010.
            if (System.DateTime.Now > new System.DateTime(2008, 3, 2)) //有时间限制
            {
                bool HasPriceProduct = false; //是否是渠道产品
                if (ds.Tables.Count > 0 && ds.Tables["Table_Suit"] != null && ds.Tables["Table_Suit"].Rows.Count > 0)
                {
                    DataTable suit = ds.Tables["Table_Suit"];
                    for (int i = 0; i < suit.Rows.Count; i++)
                    {
                        if (HasPriceProduct == false)
                        {
                            string SuitID = suit.Rows[i]["SuitCode"].ToString();
                            DataTable suitpdt = ds.Tables["Table_SuitProduct_" + SuitID + "_" + suit.Rows[i]["intRow"]];
                            for (int j = 0; j < suitpdt.Rows.Count; j++)
                            {
                                string ClothesCode = suitpdt.Rows[j]["ClothesCode"].ToString();
                                if (CheckIsClothes(ClothesCode))
                                {
                                    HasPriceProduct = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (sp_table != null && sp_table.Rows.Count > 0)
                {
                    for (int i = 0; i < sp_table.Rows.Count; i++) //.判断产分货品
                    {
                        string ClothesCode = sp_table.Rows[i]["ClothesCode"].ToString();
                        if (CheckIsClothes(ClothesCode))
                        {
                            HasPriceProduct = true;
                            break;
                        }
                    }
                }
                if (sds.Tables.Count > 0 && sds.Tables["Table_SelfSuit"] != null && sds.Tables["Table_SelfSuit"].Rows.Count > 0)
                {
                    DataTable suit = sds.Tables["Table_SelfSuit"];
                    for (int i = 0; i < suit.Rows.Count; i++) //.判断diy货品
                    {
                        if (HasPriceProduct == false)
                        {
                            DataRow row = suit.Rows[i];
                            string SuitID = row["SelfCode"].ToString();
                            DataTable suitpdt = sds.Tables["Table_SelfSuitProduct_" + SuitID + "_" + row["intRow"]];
                            for (int j = 0; j < suitpdt.Rows.Count; j++)
                            {
                                DataRow row2 = suitpdt.Rows[j];
                                string ClothesCode = row2["ClothesCode"].ToString();
                                if (CheckIsClothes(ClothesCode))
                                {
                                    HasPriceProduct = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (sp_table != null && sp_table.Rows.Count > 0)
                {
                    for (int i = 0; i < sp_table.Rows.Count; i++) //第二次输出＝＝＝》前台
                    {
                        string ClothesCode = sp_table.Rows[i]["ClothesCode"].ToString();
                        int ordercount = Convert.ToInt32(sp_table.Rows[i]["OrderAmount"]);
                        // Every regular line is tested against a four-character prefix, so each
                        // code needs at least four characters.
                        if (ClothesCode.Substring(0, 4) == "1C11")
                        {
                            if (HasPriceProduct)
                            {
                                sp_table.Rows[i]["Price"] = Convert.ToDouble(sp_table.Rows[i]["Price"]) - 90;
                                sp_table.Rows[i]["SuitRowNo"] = -2010;
                            }
                        }

                    }
                }
            }
        }

        public void Sales_T_shirt_60(DataSet ds, ref DataTable sp_table, DataSet sds) //60
        {
            // Before a fixed cutoff: if any suit, regular or DIY product passes CheckIsT_shirt,
            // every regular line passing CheckIs_60_Product loses 60 and gets marker -2014. Each
            // check makes its own database lookups.
            if (System.DateTime.Now < new System.DateTime(2009, 2, 28, 23, 59, 59)) //有时间限制   2009,2,28 23:59:59
            {
                bool HasPriceProduct = false; //是否有T恤
                if (ds.Tables.Count > 0 && ds.Tables["Table_Suit"] != null && ds.Tables["Table_Suit"].Rows.Count > 0)
                {
                    DataTable suit = ds.Tables["Table_Suit"];
                    for (int i = 0; i < suit.Rows.Count; i++)
                    {
                        if (HasPriceProduct == false)
                        {
                            string SuitID = suit.Rows[i]["SuitCode"].ToString();
                            DataTable suitpdt = ds.Tables["Table_SuitProduct_" + SuitID + "_" + suit.Rows[i]["intRow"]];
                            for (int j = 0; j < suitpdt.Rows.Count; j++)
                            {
                                string ClothesCode = suitpdt.Rows[j]["ClothesCode"].ToString();
                                if (CheckIsT_shirt(ClothesCode))
                                {
                                    HasPriceProduct = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (sp_table != null && sp_table.Rows.Count > 0)
                {
                    for (int i = 0; i < sp_table.Rows.Count; i++) //.判断产分货品
                    {
                        string ClothesCode = sp_table.Rows[i]["ClothesCode"].ToString();
                        if (CheckIsT_shirt(ClothesCode))
                        {
                            HasPriceProduct = true;
                            break;
                        }
                    }
                }
                if (sds.Tables.Count > 0 && sds.Tables["Table_SelfSuit"] != null && sds.Tables["Table_SelfSuit"].Rows.Count > 0)
                {
                    DataTable suit = sds.Tables["Table_SelfSuit"];
                    for (int i = 0; i < suit.Rows.Count; i++) //.判断diy货品
                    {
                        if (HasPriceProduct == false)
                        {
                            DataRow row = suit.Rows[i];
                            string SuitID = row["SelfCode"].ToString();
                            DataTable suitpdt = sds.Tables["Table_SelfSuitProduct_" + SuitID + "_" + row["intRow"]];
                            for (int j = 0; j < suitpdt.Rows.Count; j++)
                            {
                                DataRow row2 = suitpdt.Rows[j];
                                string ClothesCode = row2["ClothesCode"].ToString();
                                if (CheckIsT_shirt(ClothesCode))
                                {
                                    HasPriceProduct = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (HasPriceProduct && sp_table != null && sp_table.Rows.Count > 0)
                {
                    for (int i = 0; i < sp_table.Rows.Count; i++) //第二次输出＝＝＝》前台
                    {
                        string ClothesCode = sp_table.Rows[i]["ClothesCode"].ToString();
                        int ordercount = Convert.ToInt32(sp_table.Rows[i]["OrderAmount"]);
                        if (CheckIs_60_Product(ClothesCode))
                        {

                            sp_table.Rows[i]["Price"] = Convert.ToDouble(sp_table.Rows[i]["Price"]) - 60;
                            sp_table.Rows[i]["SuitRowNo"] = -2014;
                        }
                    }
                }
            }
        }


        public static bool CheckSuitRowNo(DataTable sp_table, string RowNo)
        {
            // Reports whether any row carries the given SuitRowNo marker, compared as trimmed
            // text; e.g. "-4" after Sales_Promotion_68. Callers use it to see whether a promotion
            // changed the table.
            bool iscomoute = false;
            if (sp_table != null && sp_table.Rows.Count > 0)
            {
                for (int i = 0; i < sp_table.Rows.Count; i++)
                {
                    string SuitRowNo = sp_table.Rows[i]["SuitRowNo"].ToString().Trim();
                    if (SuitRowNo == RowNo)
                    {
                        iscomoute = true;
                        break;
                    }
                }
            }
            return iscomoute;
        }
        public static bool Check_adetail(System.Collections.ArrayList adetail, string RowNo)
        {
            // Same marker test over an ArrayList of order lines, every element of which must be an
            // OrderDetail.
            bool iscomoute = false;
            if (adetail != null && adetail.Count > 0)
            {
                for (int i = 0; i < adetail.Count; i++)
                {
                    OrderDetail od = (OrderDetail)adetail[i];
                    string SuitRowNo = od.SuitRowNo.ToString().Trim();
                    if (SuitRowNo == RowNo)
                    {
                        iscomoute = true;
                        break;
                    }
                }
            }
            return iscomoute;
        }

        public static bool CheckIsClothes(string productID)
        {
            // True when the first two characters are one of six fixed values. The code needs at
            // least two characters for Substring.
            bool flag = false;

            string ClothesCode = productID.Substring(0, 2);
            if (ClothesCode == "11" || ClothesCode == "17" || ClothesCode == "14" || ClothesCode == "15" || ClothesCode == "19" || ClothesCode == "1A")
            {
                flag = true;
            }
            return flag;

        }
        /// <summary>
        /// 验证是否满足2010-1-9号特价活动条件
        /// </summary>
        /// <param name="ProductCode"></param>
        /// <returns></returns>
        public static bool CheckIsT_shirt(string ProductCode)
        {
            // Takes the product-code list from getSalesProductID(1), falling back to
            // Config.ProductCode_60 when that is empty. Each trimmed entry is compared with the
            // product code mapped from the clothes code; the mapping call sits inside the loop, so
            // it runs once per entry until a match.
            bool iscomoute = false;

            string salesProductIDs = Select.getSalesProductID(1);
            if (salesProductIDs == "") salesProductIDs = Config.ProductCode_60;
            string[] Productobj = Selnotec.PMethod.StringOper.SplitMulti(salesProductIDs, "[,]");

            for (int i = 0; i < Productobj.Length; i++)
            {
                string CodeStr = Productobj[i].Trim();
                if (CodeStr == DBOper.Clothes.GetProductCodeByClothesCode(ProductCode))
                {
                    iscomoute = true;
                    break;
                }

            }
            return iscomoute;
        }
        /// <summary>
        /// 验证是否满足2010-3-1号特价活动条件
        /// </summary>
        /// <param name="ProductCode"></param>
        /// <returns></returns>
        public static bool CheckIs_60_Product(string ProductCode)
        {
            // Same test as CheckIsT_shirt with list 2 and the Config.ProductCode_60_1 fallback,
            // split on a plain comma.
            bool iscomoute = false;
            string salesProductIDs = Select.getSalesProductID(2);
            if (salesProductIDs == "") salesProductIDs = Config.ProductCode_60_1;
            string[] Productobj = Selnotec.PMethod.StringOper.SplitMulti(salesProductIDs, ",");

            for (int i = 0; i < Productobj.Length; i++)
            {
                string CodeStr = Productobj[i].Trim();
                if (CodeStr == DBOper.Clothes.GetProductCodeByClothesCode(ProductCode))
                {
                    iscomoute = true;
                    break;
                }
            }
            return iscomoute;
        }
        public void CheckFor68(ref DataTable table)
        {
            // Finds the first row marked -4 whose PForOrder is below its OrderAmount. One unit of
            // the first row that passes check68_88Conditions with PForOrder above its OrderAmount
            // then gets a fixed price: 68 when check68Conditions holds, 88 otherwise, marked -4.
            // Single-unit rows are repriced; larger rows are split as in Sales_Promotion_68.
            if (table != null && table.Rows.Count > 0)
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    if (table.Rows[i]["SuitRowNo"].ToString() == "-4" && Convert.ToInt32(table.Rows[i]["PForOrder"]) < Convert.ToInt32(table.Rows[i]["OrderAmount"]))
                    {
                        for (int j = 0; j < table.Rows.Count; j++)
                        {
                            string productcode = table.Rows[j]["ClothesCode"].ToString();
                            int PForOrder = Convert.ToInt32(table.Rows[j]["PForOrder"]);
                            int Ordercount = Convert.ToInt32(table.Rows[j]["OrderAmount"]);
                            if (check68_88Conditions(productcode) && PForOrder > Ordercount)
                            {
                                if (Convert.ToInt32(table.Rows[j]["OrderAmount"])<=1)
                                {
                                    if (check68Conditions(productcode))
                                    {
                                        table.Rows[j]["Price"] = 68d;
                                    }
                                    else
                                    {
                                        table.Rows[j]["Price"] = 88d;
                                    }
                                    table.Rows[j]["SuitRowNo"] = -4;
                                }
                                else
                                {
                                    table.Rows[j]["OrderAmount"] = Convert.ToInt32(table.Rows[j]["OrderAmount"]) - 1;
                                    DataRow myrow = table.NewRow();
                                    for (int k = 0; k < table.Columns.Count; k++)
                                    {
                                        myrow[k] = table.Rows[j][k];
                                    }
                                    if (check68Conditions(productcode))
                                    {
                                        myrow["Price"] = 68d;
                                    }
                                    else
                                    {
                                        myrow["Price"] = 88d;
                                    }
                                    myrow["OrderAmount"] = 1;
                                    myrow["SuitRowNo"] = -4;
                                    table.Rows.InsertAt(myrow, 0);
                                }
                                break;
                            }
                        }
                        // Ends after handling the first qualifying -4 row, even when no target row
                        // was found, so at most one unit changes per call.
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 满300的价格处理
        /// </summary>
        /// <param name="NewMoney">组合后的价格</param>
        public void Product_Price_Control(ref double NewMoney)
        {
            // The threshold includes 300 itself. With Config.Product_300_Price at 20, a total of
            // 350 becomes 330.
            if (NewMoney >= 300)
            {
                NewMoney = NewMoney + -Config.Product_300_Price;
            }
        }

        public bool Selse_NoLogin_68(DataTable table)
        {
            // True when any row's code meets check68_88Conditions; a null or empty table gives
            // false.
            bool IsKey = false;
            if (table != null && table.Rows.Count > 0)
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    string productcode = table.Rows[i]["ClothesCode"].ToString();
                    if (check68_88Conditions(productcode))
                    {
                        IsKey = true;
                        break;
                    }
                }
            }
            return IsKey;
        }

        public bool CheckIsfirst68(DataTable table)
        {
            // False when any row carries marker -4, has a product code starting "6510", or starts
            // "512101" at exactly price 99. True otherwise, including for a null or empty table.
            bool IsFirst = true;
            if (table != null && table.Rows.Count > 0)
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    if (table.Rows[i]["SuitRowNo"].ToString() == "-4"
                        || table.Rows[i]["ProductCode"].ToString().Substring(0, 4) == "6510"
                        || (table.Rows[i]["ProductCode"].ToString().Substring(0, 6) == "512101" && Convert.ToDouble(table.Rows[i]["Price"]) == 99d))
                    {
                        IsFirst = false;
                        break;
                    }
                }
            }
            return IsFirst;
        }

        /// <summary>
        /// 把每张分单金额的小数部分分摊到单身折扣中
        /// </summary>
        public static void Shopping_Step6_Price(ref OrderForm oform, ref List<OrderFormList> OL, int UserID, ref double allPrice, double SuitRowNoPrice, double LargessMoney)
        {
            // For each sub-order, takes the cents of its price plus an equal share of the transfer
            // fee; e.g. price 100.37 with a fee of 10 over 2 sub-orders gives 105.37 and a
            // fraction of 0.37. The fraction is added to PremiumPartPrice, taken off the price,
            // and spread as extra per-unit discount over the detail lines by value, skipping gift
            // and special-offer lines recognized by name.
            if (OL.Count > 0)
            {
                foreach (OrderFormList formList in OL)
                {
                    // Rounds half away from zero here, while the share rounding below uses
                    // Math.Round's default, which rounds halves to even.
                    double fraction = Math.Round(formList.price + oform.TransferPrice / OL.Count - Math.Floor(formList.price + oform.TransferPrice / OL.Count), 2, MidpointRounding.AwayFromZero);
                    if (fraction > 0) formList.PremiumPartPrice += fraction;
                    // Without detail lines, the fraction is still recorded in PremiumPartPrice but
                    // the price is left as it was.
                    if (fraction > 0 && formList.adetail != null && formList.adetail.Count > 0)
                    {
                        formList.price -= fraction;
                        double shared = 0;
                        double total = 0;
                        // total is the value of the eligible lines, the sum of (SellPrice -
                        // Discount) × OrderAmount.
                        foreach (OrderDetail od in formList.adetail)
                        {
                            string name = od.ProductName;
                            if (name.IndexOf("（赠品）") == -1 && name.IndexOf("（特惠品）") == -1 && name.IndexOf("( 特惠品 )") == -1)
                                total += (od.SellPrice - od.Discount) * od.OrderAmount;
                        }
                        foreach (OrderDetail od in formList.adetail)
                        {
                            string name = od.ProductName;
                            if (name.IndexOf("（赠品）") == -1 && name.IndexOf("（特惠品）") == -1 && name.IndexOf("( 特惠品 )") == -1)
                            {
                                double price = od.SellPrice - od.Discount;
                                // Each eligible line gets a per-unit share of fraction × unit
                                // value / total, rounded to cents. E.g. lines worth 60 and 40 with
                                // a fraction of 0.37 get 0.22 and 0.15.
                                double part = Math.Round(fraction * (price / total), 2);
                                od.Discount += part;
                                // shared adds up each per-unit part times its units. For three
                                // single lines of equal value, 0.37 gives 0.12 each and shared is
                                // 0.36.
                                shared += part * od.OrderAmount;
                            }
                        }
                        // The rounding gap, 0.01 in the example above, goes to the first eligible
                        // single-unit line. When there is no such line, the gap is not assigned.
                        if (shared != fraction)
                        {
                            double rest = Math.Round(fraction - shared, 2);
                            foreach (OrderDetail od in formList.adetail)
                            {
                                string name = od.ProductName;
                                if (od.OrderAmount == 1 && name.IndexOf("（赠品）") == -1 && name.IndexOf("（特惠品）") == -1 && name.IndexOf("( 特惠品 )") == -1)
                                {
                                    od.Discount = Math.Round(od.Discount + rest, 2);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        public bool Check_Suit(DataSet ds)
        {
            // True when Table_Suit has a row for the fixed code "P1A10002"; ds must not be null.
            bool IsSuit = false;
            if (ds.Tables.Count > 0 && ds.Tables["Table_Suit"] != null && ds.Tables["Table_Suit"].Rows.Count > 0)
            {
                DataTable suit = ds.Tables["Table_Suit"];
                for (int i = 0; i < suit.Rows.Count; i++)
                {
                    string SuitCode = suit.Rows[i]["SuitCode"].ToString();
                    if (SuitCode == "P1A10002")
                    {
                        IsSuit = true;
                        break;
                    }
                }
            }
            return IsSuit;
        }

        /// <summary>
        /// 添加礼品包和礼品袋
        /// </summary>
        public static void Shopping_Step6_Pack(ref System.Collections.ArrayList adetail, int ThQty, int intPack, long FormCode)
        {
            // Runs only when packing is chosen (intPack 1) and ThQty is positive. It adds a
            // zero-price gift-pack line with ThQty units and a gift-bag line with half as many,
            // rounded up, both marked -6.
            if (ThQty > 0 && intPack == 1)
            {
                OrderDetail od = new OrderDetail();
                od.FormCode = FormCode;
                od.OrderAmount = ThQty;
                od.PremiumID = 0;
                od.ProductCode = "00000004";
                od.ProductName = "礼品包";
                od.SellPrice = 0;
                od.Size = "";
                od.SuitCode = "0";
                od.SuitRowNo = -6;
                od.Unit = "个";
                adetail.Add(od);
                int bagQty = 0;
                // Integer division floors, so odd counts get one more bag: for 5, 5/2 = 2 and 2×2
                // < 5, giving 3 bags; for 4 it gives 2.
                if (Convert.ToInt32(ThQty / 2) * 2 < ThQty)
                {
                    bagQty = ThQty / 2 + 1;
                }
                else
                {
                    bagQty = ThQty / 2;
                }
                od = new OrderDetail();
                od.FormCode = FormCode;
                od.OrderAmount = bagQty;
                od.PremiumID = 0;
                od.ProductCode = "00000003";
                od.ProductName = "礼品袋";
                od.SellPrice = 0;
                od.Size = "";
                od.SuitCode = "0";
                od.SuitRowNo = -6;
                od.Unit = "个";
                adetail.Add(od);
            }
        }

        public static bool CheckedIsCardPay(DataSet ds, DataSet sds, DataTable sp_table)
        {
            // False only before a fixed cutoff and when CheckProduct_12 finds a qualifying item;
            // true otherwise.
            bool IsCardPay = true;
            if (CheckProduct_12(ds, sds, sp_table) && DateTime.Now < new DateTime(2008, 3, 27, 14, 0, 0))
            {
                IsCardPay = false;
            }
            return IsCardPay;
        }

        public static bool CheckProduct_12(DataSet ds, DataSet sds, DataTable sp_table)
        {
            // True when a regular line's code has "2" as its second character and a price under
            // 80, or a DIY product meets the same test on DiscountPrice. sds must not be null.
            bool IsKey = false;
            if (sp_table != null && sp_table.Rows.Count > 0)
            {
                for (int i = 0; i < sp_table.Rows.Count; i++)
                {
                    string ClothesCode = sp_table.Rows[i]["ClothesCode"].ToString();
                    double price = Convert.ToDouble(sp_table.Rows[i]["price"]);
                    if (ClothesCode.Substring(1, 1) == "2" && price < 80)
                    {
                        IsKey = true;
                        break;
                    }
                }
            }
            if (sds.Tables.Count > 0 && sds.Tables["Table_SelfSuit"] != null && sds.Tables["Table_SelfSuit"].Rows.Count > 0)
            {
                DataTable suit = sds.Tables["Table_SelfSuit"];
                for (int i = 0; i < suit.Rows.Count; i++)
                {
                    if (!IsKey)
                    {
                        DataRow row = suit.Rows[i];
                        int intRow = Convert.ToInt32(row["intRow"]);
                        string SuitID = row["SelfCode"].ToString();
                        DataTable suitpdt = sds.Tables["Table_SelfSuitProduct_" + SuitID + "_" + row["intRow"]];
                        for (int j = 0; j < suitpdt.Rows.Count; j++)
                        {
                            DataRow row2 = suitpdt.Rows[j];
                            string ClothesCode = row2["ClothesCode"].ToString();
                            double price = Convert.ToDouble(row2["DiscountPrice"]);
                            if (ClothesCode.Substring(1, 1) == "2" && price < 80)
                            {
                                IsKey = true;
                                break;
                            }
                        }
                    }
                }
            }
            return IsKey;
        }

        #endregion

        #region 选赠品Cookie
        public void set_non_new_Data(string data)
        {
            // Holds the selected gifts (NotMustHasSKU). GetProductCodes parses it with
            // DeserializePresentDataAndFillProductInfo, and get_non_data_fororder parses it with
            // Product_Largess.
            CookieHelper.WriteCookie("NotMustHasSKU", data, DateTime.Now.AddDays(Shopping_Cat_Expires_Day), false);
        }

        public string get_non_new_Data()
        {
            return CookieHelper.ReadCookie("NotMustHasSKU");
        }

        public void del_non_new_Data()
        {
            // Writes empty text first, then moves the response cookie's expiry to yesterday so the
            // browser discards it instead of keeping an empty value.
            set_non_new_Data("");
            HttpContext.Current.Response.Cookies["NotMustHasSKU"].Expires = DateTime.Now.AddDays(-1);
        }

        public void set_non_Data(string data)
        {
            // Host-only cookie written directly with HttpCookie, with the 15-day lifetime.
            HttpCookie cookie_non = new HttpCookie("non_Data");
            cookie_non.Expires = DateTime.Now.AddDays(Shopping_Cat_Expires_Day);
            cookie_non.Value = data;
            HttpContext.Current.Response.Cookies.Add(cookie_non);
        }

        public string get_non_Data()
        {
            // Empty text when the cookie is absent or has no values.
            string data = "";
            HttpCookie cookie_non = HttpContext.Current.Request.Cookies["non_Data"];
            if (cookie_non != null && cookie_non.Values.Count > 0)
            {
                data = cookie_non.Value;
            }
            return data;
        }

        public string getnoLargess()
        {
            // Reads noLargessSelected, which getLargessPrice URL-decodes before parsing; empty
            // text when the cookie is absent.
            string data = "";
            HttpCookie cookie_noLargess = HttpContext.Current.Request.Cookies["noLargessSelected"];
            if (cookie_noLargess != null && cookie_noLargess.Values.Count > 0)
            {
                data = cookie_noLargess.Value;
            }
            return data;
        }

        public void del_non_Data()
        {
            // Same empty-then-expire sequence as del_non_new_Data, for the non_Data cookie.
            set_non_Data("");
            HttpContext.Current.Response.Cookies["non_Data"].Expires = DateTime.Now.AddDays(-1);
        }

        public void setAPIData(string data)
        {
            // MustHasSKU holds gifts from the promotion API. It is read by both GetProductCodes
            // overloads and by getLargessPrice, and emptied by DelShopping.
            CookieHelper.WriteCookie("MustHasSKU", data, DateTime.Now.AddDays(Shopping_Cat_Expires_Day), false);
        }

        public string getAPIData()
        {
            return CookieHelper.ReadCookie("MustHasSKU");
        }

        public void setAPIProductsDates(string data)
        {
            // Host-only cookie for API product data, written with HttpCookie.
            HttpCookie cookie_api = new HttpCookie("APIProductDates");
            cookie_api.Expires = DateTime.Now.AddDays(Shopping_Cat_Expires_Day);
            cookie_api.Value = data;
            HttpContext.Current.Response.Cookies.Add(cookie_api);
        }

        public string getAPIProductsDates()
        {
            // Empty text when the cookie is absent.
            string data = "";
            HttpCookie cookie_api = HttpContext.Current.Request.Cookies["APIProductDates"];
            if (cookie_api != null && cookie_api.Values.Count > 0)
            {
                data = cookie_api.Value;
            }
            return data;
        }

        /// <summary>
        /// 得到选赠品的商品信息
        /// </summary>
        /// <param name="houseCode"></param>
        /// <returns></returns>
        public DataTable get_non_data_fororder(string houseCode)
        {
            // Parses the selected-gift cookie into rules, queries their product rows for the house
            // code, and keeps only rows matching both product and rule, with amount taken from the
            // selection. Returns null when nothing is selected or the query returns no table.
            string codes = get_non_new_Data();
            Product_Largess largess = new Product_Largess(codes);
            codes = GetNonDataClothesCodes(largess);
            DataTable table = Select.get_non_data_fororder(codes, houseCode);
            table = TogetherRulesIDAndTable(largess.ThisLargess, table);
            return table;
        }

        private DataTable TogetherRulesIDAndTable(List<Product_Largess.Largess> largessList, DataTable table)
        {
            // For each rule and each product in it, copies the first table row whose ProductCode
            // and RulesID both match and overwrites amount with the selected quantity. Unmatched
            // selections add nothing, and a product chosen under two rules gives two rows. Null or
            // empty rules, or a null table, return null.
            if (largessList == null || largessList.Count < 1 || table == null)
            {
                return null;
            }
            // Copy followed by Clear keeps the columns, so rows filled through ItemArray line up
            // with the source.
            DataTable result = table.Copy();
            result.Clear();
            foreach (Product_Largess.Largess largess in largessList)
            {
                foreach (Product_Largess.LargessProduct product in largess.Product)
                {
                    foreach (DataRow row in table.Rows)
                    {
                        if (row["ProductCode"].ToString() == product.ProductID && row["RulesID"].ToString() == largess.RulesID.ToString())
                        {
                            DataRow newRow = result.NewRow();
                            newRow.ItemArray = row.ItemArray;
                            newRow["amount"] = product.Qty;
                            result.Rows.Add(newRow);
                            break;
                        }
                    }
                }
            }
            return result;
        }

        private int GetNonDataClothesCodeAmount(Product_Largess product_Largess, string clothesCode)
        {
            int amount = 0;
            foreach (Product_Largess.Largess largess in product_Largess.ThisLargess)
            {
                foreach (Product_Largess.LargessProduct product in largess.Product)
                {
                    if (product.ProductID == clothesCode)
                    {
                        amount += product.Qty;
                    }
                }
            }
            return amount;
        }

        public string GetNonDataClothesCodes(Product_Largess product_Largess)
        {
            // Joins the product IDs of all rules, leaving a trailing comma, e.g. "A1,B2,". No
            // rules give empty text.
            string codes = string.Empty;
            foreach (Product_Largess.Largess largess in product_Largess.ThisLargess)
            {
                foreach (Product_Largess.LargessProduct product in largess.Product)
                {
                    codes = codes + product.ProductID + ",";
                }
            }
            return codes;
        }

        public bool check_non_Product(double money, int qty)
        {
            // Hands the raw selected-gift cookie, with the money and quantity, to
            // Select.check_non_Product.
            string data = get_non_new_Data();
            return Select.check_non_Product(data, money, qty);
        }
        #endregion

        #region 分单
        
        public void Addodetail(ref System.Collections.ArrayList adetail, OrderForm oform, ref double NewMoney, ref double LargessMoney)  
        {
            // Turns each selected gift row with a positive ForOrder into an order line: amount
            // from the selection, name suffixed "( 特惠品 )", and RulesID kept in SuitRowNo. Each
            // line's SellPrice × amount is added to both NewMoney and LargessMoney; e.g. 2 at 15
            // adds 30 to each.
            DataTable table = get_non_data_fororder(oform.HouseCode);
            if (table != null && table.Rows.Count > 0)
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    DataRow row = table.Rows[i];
                    if (row["ForOrder"] != System.DBNull.Value && Convert.ToInt32(row["ForOrder"]) > 0)
                    {
                        OrderDetail od = new OrderDetail();
                        od.FormCode = oform.FormCode;
                        int amount = Convert.ToInt32(row["amount"]);
                        od.OrderAmount = amount;
                        od.PremiumID = 0;
                        od.ProductCode = row["ProductCode"].ToString();
                        od.Size = row["Size"].ToString();
                        // This suffix is one of the names Shopping_Step6_Price skips when
                        // spreading cents.
                        od.ProductName = row["ProductName"].ToString() + "( 特惠品 )";
                        od.SellPrice = Convert.ToDouble(row["Price"]);
                        od.SuitRowNo = Convert.ToInt32(row["RulesID"]);
                        od.SuitCode = "0";
                        NewMoney = NewMoney + (od.SellPrice * amount);
                        LargessMoney = LargessMoney + (od.SellPrice * amount);
                        adetail.Add(od);
                    }
                }
            }
        }
        #endregion

        public int getcount(string productstring, string Product)
        {
            // Counts comma entries that start with Product; e.g. "A12,A13,B1" with "A1" gives 2.
            // Every entry must be at least as long as Product for Substring.
            int count = 0;
            string[] ProductArray = Selnotec.PMethod.StringOper.SplitMulti(productstring, "[,]");
            if (ProductArray != null && ProductArray.Length > 0)
            {
                for (int i = 0; i < ProductArray.Length; i++)
                {
                    if (ProductArray[i].ToString().Substring(0, Product.Length) == Product)
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// /得到单身的奖品
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="houseCode"></param>
        public ChangedAward[] get_prize_ForOrder(int UserID, string houseCode)
        {
            // Fetches the user's unredeemed awards and queries stock for their product codes in
            // the house. Each award's Status is set to the stock of the first row with the same
            // code in column 1. Awards with no stock row keep their Status.
            ChangedAward[] ProductList = Prize.GetNoForm(UserID);
            if (ProductList != null && ProductList.Length > 0)
            {
                string ProductForOrder = "";
                for (int j = 0; j < ProductList.Length; j++)
                {
                    if (ProductForOrder != "")
                    {
                        ProductForOrder = ProductForOrder + "," + ProductList[j].ProductCode;
                    }
                    else
                    {
                        ProductForOrder = ProductList[j].ProductCode;
                    }
                }
                DataTable table = Select.Prize_Product_fororder(ProductForOrder, houseCode);
                if (table != null && table.Rows.Count > 0)
                {
                    for (int i = 0; i < ProductList.Length; i++)
                    {
                        for (int j = 0; j < table.Rows.Count; j++)
                        {
                            string ProductCode = table.Rows[j][1].ToString();
                            // Stock in column 0 is clamped: DBNull or any value of 0 or less gives
                            // 0, e.g. -3 becomes 0.
                            int stock = table.Rows[j][0] is DBNull || Convert.ToInt32(table.Rows[j][0]) <= 0 ? 0 : Convert.ToInt32(table.Rows[j][0]);
                            if (ProductCode == ProductList[i].ProductCode)
                            {
                                ProductList[i].Status = stock;
                                break;
                            }
                        }
                    }
                }
            }
            return ProductList;
        }
        /// <summary>
        /// 得到购物车商品
        /// </summary>
        /// <returns></returns>
        public IList<ProductOrPCIDDTO> GetCardProductDTOlist()
        {

            // Builds one DTO per regular line and then one per point line, with ProductTotalMoney
            // = amount × unit price as a decimal and PCID holding the category IDs of the product
            // code. The category table comes from one query over the quoted regular-cart product
            // codes, and point lines look up in that same table.
            DataTable cartProductLst = getTableData();
            IList<ProductOrPCIDDTO> productList = new List<ProductOrPCIDDTO>();
            string productCodes = "";
            if (cartProductLst != null && cartProductLst.Rows.Count > 0)
            {
                foreach (DataRow item in cartProductLst.Rows)
                {
                    if (item["productCode"].ToString() != "")
                    {
                        if (productCodes != "")
                        {
                            // Codes are quoted and comma-joined for the category query, e.g.
                            // 'P1','P2'.
                            productCodes += ",'" + item["productCode"].ToString() + "'";
                        }
                        else
                        {
                            productCodes = "'" + item["productCode"].ToString() + "'";
                        }
                    }
                }
            }

            DataTable dtblCode = GetTypeCodeBYProductID(productCodes);

            if (cartProductLst != null)
            {
                if (cartProductLst.Rows.Count > 0)
                {
                    for (int i = 0; i < cartProductLst.Rows.Count; i++)
                    {
                        ProductOrPCIDDTO productTemp = new ProductOrPCIDDTO();
                        productTemp.ProductCode = cartProductLst.Rows[i]["ClothesCode"].ToString();
                        // int.Parse and decimal.Parse need the amount and price text to be numeric
                        // in the current culture.
                        productTemp.ProductTotalMoney = int.Parse(cartProductLst.Rows[i]["OrderAmount"].ToString()) * decimal.Parse(cartProductLst.Rows[i]["price"].ToString());
                        productTemp.PCID = SplitPCID(cartProductLst.Rows[i]["productCode"].ToString(), dtblCode);
                        productList.Add(productTemp);
                    }
                }
            }
            DataTable pointCartProductLst = GetPointTableData();
            if (pointCartProductLst != null && pointCartProductLst.Rows.Count > 0)
            {
                for (int i = 0; i < pointCartProductLst.Rows.Count; i++)
                {
                    ProductOrPCIDDTO checkTemp = new ProductOrPCIDDTO();
                    checkTemp.ProductCode = pointCartProductLst.Rows[i]["ClothesCode"].ToString();
                    checkTemp.ProductTotalMoney = int.Parse(pointCartProductLst.Rows[i]["OrderAmount"].ToString()) * decimal.Parse(pointCartProductLst.Rows[i]["price"].ToString());
                    checkTemp.PCID = SplitPCID(pointCartProductLst.Rows[i]["productCode"].ToString(), dtblCode);
                    productList.Add(checkTemp);
                }
            }
            return productList;
        }
        private List<string> SplitPCID(string productIds, DataTable dtblCode)
        {
            // Collects PCID from every category row whose ProductCode equals the given code. A
            // null or empty table gives an empty list.
            List<string> productPCIDs = new List<string>();
            if (dtblCode != null)
            {
                if (dtblCode.Rows.Count > 0)
                {
                    DataRow[] rows = dtblCode.Select("ProductCode='" + productIds + "'");
                    if (rows.Length > 0)
                    {
                        foreach (DataRow r in rows)
                        {
                            productPCIDs.Add(r["PCID"].ToString());
                        }
                    }
                }
            }

            return productPCIDs;
        }


        public DataTable GetTypeCodeBYProductID(string strProductCode)
        {
            DataTable Table = Selnotec.www.DatasInfo.Proc.Select.Select_ProductCategoryCodeBYProductID(strProductCode);
            return Table;
        }

        /// <summary>
        /// 从购物车中删除套装商品
        /// </summary>
        /// <param name="deleteSuitList"></param>
        public void DeleteSelfSuits(List<Suits> deleteSuitList)
        {
            // For each suit to delete, removes the first DIY suit with the same code (ignoring
            // case) and row, then writes the rest back in one cookie write.
            List<Suits> suits = DeserializeSelfSuitFromCookie();
            foreach (Suits suitToDelete in deleteSuitList)
            {
                for (int i = 0; i < suits.Count; i++)
                {
                    Suits suit = suits[i];

                    if (suit.SuitCode.ToUpper() == suitToDelete.SuitCode.ToUpper() && suit.intRow == suitToDelete.intRow)
                    {
                        suits.RemoveAt(i);
                        break;
                    }
                }
            }

            SerializeSelfSuitToCookie(suits);
        }

        /// <summary>
        /// 序列化套装对象成字符串并保存到Cookie中
        /// </summary>
        /// <param name="suits"></param>
        public void SerializeSelfSuitToCookie(List<Suits> suits)
        {
            // The cookie is replaced with the text ShoppingCartSerializer produces for the list.
            setSelfSuitCookieData(ShoppingCartSerializer.SerializeSuit(suits));
        }

        /// <summary>
        /// 增加套装
        /// </summary>
        /// <param name="suit"></param>
        public void AddSelfSuit(Suits suit)
        {
            // Numbers the new suit with getNextSuitNumber, overwriting the caller's intRow, then
            // appends it and rewrites the DIY cookie.
            List<Suits> suits = DeserializeSelfSuitFromCookie();
            int rowno = getNextSuitNumber(suits);
            suit.intRow = rowno;
            suits.Add(suit);
            SerializeSelfSuitToCookie(suits);
        }

        /// <summary>
        /// 获取下一套装对象的序列号
        /// </summary>
        /// <param name="suits"></param>
        /// <returns></returns>
        public int getNextSuitNumber(List<Suits> suits)
        {
            // Highest intRow plus one, or 1 for a null or empty list; e.g. rows 2 and 5 give 6.
            int sequenceNumber = 1;
            if (suits != null && suits.Count > 0)
            {
                for (int i = 0; i < suits.Count; i++)
                {
                    Suits suit = suits[i];
                    if (suit.intRow >= sequenceNumber)
                    {
                        sequenceNumber = suit.intRow + 1;
                    }
                }
            }
            return sequenceNumber;
        }

        /// <summary>
        /// 从Cookie中反序列化普通商品对象
        /// </summary>
        /// <returns></returns>
        public List<ShoppingRow> DeserializeShoppingRowsFromCookie()
        {
            // Parsed once per instance. Later calls return the same list object, so edits made
            // through it by DeleteProduct or SetProductAmount are seen by every later reader on
            // this instance.
            if (deserializedShoppingRows == null)
            {
                deserializedShoppingRows = ShoppingCartSerializer.DeserializeShoppingRows(getData());
            }
            return deserializedShoppingRows;
        }

        /// <summary>
        /// 从Cookie中反序列化换购商品对象
        /// </summary>
        /// <returns></returns>
        public List<ShoppingRow> DeserializeShoppingRowsFromPointCookie()
        {
            // Same once-per-instance caching as the regular-cart reader, for the point cookie.
            if (deserializedShoppingPointRows == null)
            {
                deserializedShoppingPointRows = ShoppingCartSerializer.DeserializeShoppingRows(Point_GetData());
            }
            return deserializedShoppingPointRows;
        }

        /// <summary>
        /// 调用存储过程读取商品信息
        /// </summary>
        /// <param name="SKUs">int SKUs</param>
        /// <param name="houseCode">仓库码</param>
        /// <returns></returns>
        public DataTable GetProductTable(string SKUs, string houseCode, string productcodes)
        {
            // Queries product rows for the comma-separated SKUs, upper-cased after SqlSafeString,
            // plus optional product codes, and expects two tables: products and their category
            // links. Returns a copy of the product table with cateIds filled from each product's
            // links (e.g. "3,7") and an empty HouseCode column. Any other table count gives null.
            DataSet ds = null;
            DataTable table = null;
            DataTable resultTable = null;
            SKUs = StringOper.SqlSafeString(SKUs, true);

            Select_Product_Shopping sel_product = new Select_Product_Shopping();
            sel_product.ProductIDs = SKUs.ToUpper();
            sel_product.HouseCode = houseCode;
            // An empty productcodes leaves the parameter unset, so the query filters by SKU only.
            if (productcodes != "")
            {
                sel_product.ProductCodes = productcodes;
            }
            ds = Select.Select_Product_Shopping(sel_product);
            if (ds != null && ds.Tables.Count == 2)
            {
                table = ds.Tables[0].Copy();
                resultTable = ds.Tables[1].Copy();
                table.Columns.Add("cateIds");
                table.Columns.Add("HouseCode");
                foreach (DataRow row in table.Rows)
                {
                    // Category rows are found by productCode through a DataTable.Select filter on
                    // the copied link table.
                    DataRow[] crows = resultTable.Select(string.Format("productCode='{0}'", row["productCode"]));
                    row["cateIds"] = UniteCate(crows);
                }
            }
            return table;
        }

        public DataTable GetPointProductTable(string SKUs, string houseCode, string productcodes)
        {
            // Same as GetProductTable with the point-exchange query, but an empty SKU list returns
            // null without querying.
            DataSet ds = null;
            DataTable table = null;
            DataTable resultTable = null;
            if (!string.IsNullOrEmpty(SKUs))
            {
                SKUs = StringOper.SqlSafeString(SKUs, true);

                Select_PointProduct_Shopping sel_product = new Select_PointProduct_Shopping();
                sel_product.ProductIDs = SKUs.ToUpper();
                sel_product.HouseCode = houseCode;
                if (productcodes != "")
                {
                    sel_product.ProductCodes = productcodes;
                }
                ds = Select.Select_PointProduct_Shopping(sel_product);
                if (ds != null && ds.Tables.Count == 2)
                {
                    table = ds.Tables[0].Copy();
                    resultTable = ds.Tables[1].Copy();
                    table.Columns.Add("cateIds");
                    table.Columns.Add("HouseCode");
                    foreach (DataRow row in table.Rows)
                    {
                        DataRow[] crows = resultTable.Select(string.Format("productCode='{0}'", row["productCode"]));
                        row["cateIds"] = UniteCate(crows);
                    }
                }
            }
            return table;
        }

        //把每个商品的DataRow中的类别ID合併为一个logic string
        private static string UniteCate(params DataRow[] drs)
        {
            // Joins the cateid value of each row with commas. An empty array or null gives empty
            // text.
            if (drs != null)
            {
                string[] ss = new string[drs.Length];
                for (int i = 0; i < drs.Length; i++)
                {
                    ss[i] = drs[i]["cateid"].ToString();
                }
                return string.Join(",", ss);
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// 根据productCode查询商品，因此只能查询出主商品信息
        /// 用在ProductCardShow_control展示商品信息
        /// </summary>
        /// <param name="productCodes">int productCodes</param>
        /// <param name="houseCode">仓库码</param>
        /// <returns></returns>
        public DataTable GetProductTableByCode(string productCodes, string houseCode)
        {
            // Queries by product codes alone, with an empty SKU list and house code "0101".
            DataTable table = GetProductTable("", "0101", productCodes);
            return table;
        }

        /// <summary>
        /// 删除指定的普通商品
        /// </summary>
        /// <param name="productId"></param>
        public void DeleteProduct(string productId)
        {
            // Removes every row whose ID matches ignoring case, not just the first, and writes the
            // cached list back to the cookie.
            List<ShoppingRow> rows = DeserializeShoppingRowsFromCookie();
            rows.RemoveAll(row => row.ProductID.ToUpper() == productId.ToUpper());
            SerializeShoppingRowsToCookie(rows);
        }

        /// <summary>
        /// 删除指定的换购商品
        /// </summary>
        /// <param name="productId"></param>
        public void DeletePointProduct(string productId)
        {
            // Same as DeleteProduct, on the cached point list and the point cookie.
            List<ShoppingRow> rows = DeserializeShoppingRowsFromPointCookie();
            rows.RemoveAll(row => row.ProductID.ToUpper() == productId.ToUpper());
            SerializeShoppingPointRowsToCookie(rows);
        }

        /// <summary>
        /// 序列化普通购物商品到Cookie中
        /// </summary>
        /// <param name="rowList"></param>
        public void SerializeShoppingRowsToCookie(List<ShoppingRow> rowList)
        {
            // Replaces the regular-cart cookie with the serializer's text for the list.
            setData(ShoppingCartSerializer.SerializeShoppingRows(rowList));
        }

        /// <summary>
        /// 序列化换购商品到Cookie中
        /// </summary>
        /// <param name="rowList"></param>
        public void SerializeShoppingPointRowsToCookie(List<ShoppingRow> rowList)
        {
            // Replaces the point-cart cookie with the serializer's text for the list.
            Point_SetData(ShoppingCartSerializer.SerializeShoppingRows(rowList));
        }

        /// <summary>
        /// 设置购物车中商品的数量
        /// </summary>
        /// <param name="commaSeparateProductIds"></param>
        /// <param name="commaSeparateAmounts"></param>
        public void SetProductAmount(string commaSeparateProductIds, string commaSeparateAmounts)
        {
            // Parallel comma lists: the j-th amount is set on the cart row with the j-th ID,
            // matched ignoring case, e.g. ("A1,B2", "3,1"). Lists of different length are logged
            // and nothing is written, and IDs not in the cart are skipped.
            if (commaSeparateProductIds != "" && commaSeparateAmounts != "")
            {
                List<ShoppingRow> rowList = DeserializeShoppingRowsFromCookie();
                string[] ids = StringOper.SplitMulti(commaSeparateProductIds, ",");
                string[] qtys = StringOper.SplitMulti(commaSeparateAmounts, ",");
                if (qtys.Length != ids.Length)
                {
                    logger.Error(m => m("SetProductAmount params(ids:{0},amounts:{1}) not aligned!", commaSeparateProductIds, commaSeparateAmounts));
                    return;
                }

                for (int j = 0; j < ids.Length; j++)
                {
                    string productId = ids[j];
                    ShoppingRow found = rowList.Find(row => row.ProductID.ToUpper() == productId.ToUpper());
                    // Convert.ToInt32 throws on a non-numeric amount before anything is written.
                    if (found != null) found.OrderAmount = Convert.ToInt32(qtys[j]);
                }
                SerializeShoppingRowsToCookie(rowList);
            }
        }

        /// <summary>
        /// 设置购物车中换购商品的数量
        /// </summary>
        /// <param name="commaSeparateProductIds"></param>
        /// <param name="commaSeparateAmounts"></param>
        public void SetPointProductAmount(string commaSeparateProductIds, string commaSeparateAmounts)
        {
            // Same parallel-list update as SetProductAmount, on the point cart; the log text names
            // SetProductAmount as well.
            if (commaSeparateProductIds != "" && commaSeparateAmounts != "")
            {
                List<ShoppingRow> rowList = DeserializeShoppingRowsFromPointCookie();
                string[] ids = StringOper.SplitMulti(commaSeparateProductIds, ",");
                string[] qtys = StringOper.SplitMulti(commaSeparateAmounts, ",");
                if (qtys.Length != ids.Length)
                {
                    logger.Error(m => m("SetProductAmount params(ids:{0},amounts:{1}) not aligned!", commaSeparateProductIds, commaSeparateAmounts));
                    return;
                }
                for (int j = 0; j < ids.Length; j++)
                {
                    string productId = ids[j];
                    ShoppingRow found = rowList.Find(row => row.ProductID.ToUpper() == productId.ToUpper());
                    if (found != null) found.OrderAmount = Convert.ToInt32(qtys[j]);
                }
                SerializeShoppingPointRowsToCookie(rowList);
            }
        }

        //DIY

        /// <summary>
        /// 反序列化套装商品字符串数据到套装对象
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static List<Suits> DeserializeSuit(string data)
        {
            // Parses "CODE|row@ID|amount[|type],..." entries joined by $ into Suits with Items.
            // E.g. "S1|1@A1|1|T,B2|2" gives suit S1, row 1, with A1 of type T and B2 with no type.
            // Empty text gives an empty list; data must not be null.
            List<Suits> suits = new List<Suits>();
            if (data != "")
            {
                string all = data;
                string[] allsuits = all.Split('$');

                foreach (string s in allsuits)
                {
                    Suits suit = new Suits();
                    suit.Items = new List<ShoppingRow>();

                    string[] allparts = s.Split('@');

                    string[] suitCode = allparts[0].Split('|');
                    string[] allproducts = allparts[1].Split(',');


                    suit.SuitCode = suitCode[0];
                    suit.intRow = Int32.Parse(suitCode[1]);

                    foreach (string row in allproducts)
                    {
                        ShoppingRow sr = new ShoppingRow();
                        string[] productstrs = row.Split('|');
                        sr.ProductID = productstrs[0];
                        sr.OrderAmount = Int32.Parse(productstrs[1]);
                        //普通衣服为空，其它衣服为1
                        if (productstrs.Length == 3)
                            sr.TypeCode = productstrs[2];

                        suit.Items.Add(sr);
                    }

                    suits.Add(suit);

                }
            }
            return suits;
        }

        /// <summary>
        /// 从Cookie中反序列化DIY套装对象字符串
        /// </summary>
        /// <returns></returns>
        public List<Suits> DeserializeSelfSuitFromCookie()
        {
            // Uses the serializer rather than SelfSuit_getShoppingCar_Object, so product rows come
            // back in Items rather than Srs.
            return ShoppingCartSerializer.DeserializeSuit(getSelfSuitCookieData());
        }

        private static string getSelfSuitCookieData()
        {
            // Same cookie name as SelfSuit_getData reads, here read through CookieHelper.
            return CookieHelper.ReadCookie("ShoppingCar_SelfSuit");
        }

        private static void setSelfSuitCookieData(string data)
        {
            // Same cookie name as SelfSuit_setData writes, here written through CookieHelper with
            // SHOPPING_CART_EXPIRES_DAY.
            CookieHelper.WriteCookie("ShoppingCar_SelfSuit", data, DateTime.Now.AddDays(SHOPPING_CART_EXPIRES_DAY), false);
        }

        /// <summary>
        /// 查询DIY套装商品并返回表数据
        /// </summary>
        /// <param name="suit"></param>
        /// <returns></returns>
        public static DataTable GetSelfSuitTable(Suits suit)
        {
            // Uses the house code from the house-code cookie.
            return GetSelfSuitTable(suit, Product.Product.HouseCode_GetCookie());
        }

        private static string getSuitCookieData()
        {
            // Reads the fixed-suit cookie that Suit_getData also reads.
            return CookieHelper.ReadCookie("ShoppingCar_Suit");
        }

        private static void setSuitCookieData(string data)
        {
            CookieHelper.WriteCookie("ShoppingCar_Suit", data, DateTime.Now.AddDays(SHOPPING_CART_EXPIRES_DAY), false);
        }

        /// <summary>
        /// 清空套装购物车
        /// </summary>
        public void DeleteAllSelfSuit()
        {
            // Clears the DIY cookie, the same as SelfSuit_DeleteAll.
            setSelfSuitCookieData("");
        }

        /// <summary>
        /// 查询DIY套装商品并返回表数据
        /// </summary>
        /// <param name="suit"></param>
        /// <param name="houseCode"></param>
        /// <returns></returns>
        public static DataTable GetSelfSuitTable(Suits suit, string houseCode)
        {
            // Queries the suit's products by its upper-cased code and its item IDs, then adds
            // cateIds as GetProductTable does. Returns null unless exactly two tables come back,
            // and unlike GetProductTable it edits the returned table itself rather than a copy.
            DataTable table = null;
            //调用存储过程
            DataSet ds = Select.Select_SelfSuitProduct_Shopping(
                new Select_SelfSuitProduct_Shopping()
                {
                    SuitID = suit.SuitCode.ToUpper(),
                    HouseCode = houseCode,
                    ProductIDs = StringOper.SqlSafeString(string.Join(",", suit.Items.ConvertAll<string>(row => row.ProductID).ToArray()), true)
                });
            if (ds != null)
            {
                if (ds.Tables.Count == 2)
                {
                    table = ds.Tables[0]; //第一张表为套装内的颗粒信息
                    DataTable constitute = ds.Tables[1]; //第二张表为构成套装构件类型表
                    table.Columns.Add("cateIds");
                    foreach (DataRow row in table.Rows)
                    {
                        DataRow[] crows = constitute.Select("productCode='" + row["productCode"] + "'");
                        row["cateIds"] = UniteCate(crows);
                    }
                }
            }
            return table;
        }

        /// <summary>
        /// 序列化套装商品
        /// </summary>
        /// <param name="suits"></param>
        public void SerializeSuitToCookie(List<Suits> suits)
        {
            // Replaces the fixed-suit cookie with the serializer's text.
            setSuitCookieData(ShoppingCartSerializer.SerializeSuit(suits));
        }

        /// <summary>
        /// 反序列化套装商品
        /// </summary>
        /// <returns></returns>
        public List<Suits> DeserializeSuitFromCookie()
        {
            // Reads the fixed-suit cookie through the serializer; Suit_getShoppingCar_Object reads
            // the same cookie with its own parser.
            return ShoppingCartSerializer.DeserializeSuit(getSuitCookieData());
        }

        /// <summary>
        /// 删除套装
        /// </summary>
        /// <param name="suitCode">套装编号</param>
        /// <param name="suitRowNo">次数</param>
        public void DeleteSuit(string suitCode, int suitRowNo)
        {
            // Removes the first fixed suit with the given code (ignoring case) and row, then
            // rewrites the cookie.
            List<Suits> suits = DeserializeSuitFromCookie();
            for (int i = 0; i < suits.Count; i++)
            {
                Suits suit = suits[i];
                if (suit.SuitCode.ToUpper() == suitCode.ToUpper() && suit.intRow == suitRowNo)
                {
                    suits.RemoveAt(i);
                    break;
                }
            }
            SerializeSuitToCookie(suits);
        }

        /// <summary>
        /// 删除购物车套装商品
        /// </summary>
        /// <param name="suitCode"></param>
        /// <param name="suitRowNo"></param>
        public void DeleteSelfSuit(string suitCode, int suitRowNo)
        {
            // Removes the first DIY suit with the given code (ignoring case) and row, then
            // rewrites the DIY cookie.
            List<Suits> suits = DeserializeSelfSuitFromCookie();
            for (int i = 0; i < suits.Count; i++)
            {
                Suits suit = suits[i];
                if (suit.SuitCode.ToUpper() == suitCode.ToUpper() && suit.intRow == suitRowNo)
                {
                    suits.RemoveAt(i);
                    break;
                }
            }
            SerializeSelfSuitToCookie(suits);
        }

        /// <summary>
        /// 修改套装
        /// </summary>
        /// <param name="suit"></param>
        public void EditSelfSuit(Suits suit)
        {
            // Replaces Items of the DIY suit with a matching code and row. A non-empty cart
            // without a match is rewritten unchanged, and only an empty cart adds the suit with a
            // new row number.
            List<Suits> suits = DeserializeSelfSuitFromCookie();
            if (suits != null && suits.Count > 0)
            {
                for (int i = 0; i < suits.Count; i++)
                {
                    if (suits[i].SuitCode.ToUpper() == suit.SuitCode.ToUpper() && suits[i].intRow == suit.intRow)
                    {
                        suits[i].Items = suit.Items;
                        break;
                    }
                }

                SerializeSelfSuitToCookie(suits);
            }
            else
            {
                AddSelfSuit(suit);
            }
        }
    }
}
