/*
 * Business-layer product lookups that mostly pass codes through StringOper.SqlSafeString and on to
 * DatasInfo.Proc.w_Product and related data classes. The file also builds the parameter arrays and
 * commands for category searches and multi-dimension searches, and it hands the total row count
 * back to the caller. It formats product and style page URLs as well. The cart helpers read the
 * current Shopping_Car table and return a ClothesCode-to-quantity map; getSingleProductCart keeps
 * only the items that share the target's limited-sale ID, which GetLimitSalesId finds.
 * IsHaveLimitPurchase and the GetLimit methods answer limited-sale questions for lists and for
 * single products.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Selnotec.PMethod;
using Selnotec.www.DatasInfo.Proc;
using System.Data;
using Selnotec.PMethod.HttpOper;
using System.Web;
using System.Collections;
using Selnotec.PMethod.Sql;
using System.Web.Security;
using System.Text.RegularExpressions;
using Selnotec.www.Rules.Shopping;
using Selnotec.www.Rules.User;
using Selnotec.www.DatasInfo;
using System.Data.SqlClient;

namespace Selnotec.www.Rules.Product
{
    public class w_Product
    {
        /// <summary>
        /// 查询商品所有数据
        /// </summary>
        /// <param name="ProductCode">商品编号</param>
        /// <returns>商品基本数据集</returns>
        public static System.Data.DataSet Select_ProductInfo(string ProductCode)
        {
            // The code goes through SqlSafeString before reaching the data layer;
            // getProInfoOnList, UserAlsoBuy, getProperty and GetProPhotos do the same.
            ProductCode = StringOper.SqlSafeString(ProductCode, true);
            return DatasInfo.Proc.w_Product.getProductInfo(ProductCode);
        }

        /// <summary>
        /// 获取商品信息,List里面显示
        /// </summary>
        /// <param name="ProductCode"></param>
        /// <returns></returns>
        public static System.Data.DataSet getProInfoOnList(string ProductCode)
        {
            ProductCode = StringOper.SqlSafeString(ProductCode,true);
            return DatasInfo.Proc.w_Product.getProInfoOnList(ProductCode);
        }

        /// <summary>
        /// 查看该产品的用户还买了
        /// </summary>
        /// <param name="ProductCode"></param>
        /// <returns></returns>
        public static System.Data.DataTable UserAlsoBuy(string ProductCode, int ListNum)
        {
            // Starts as an empty table, so callers get zero rows rather than null when the data
            // layer returns no table.
            DataTable dt = new DataTable();
            DataSet ds = DatasInfo.Proc.w_Product.UserAlsoBuy_(StringOper.SqlSafeString(ProductCode, true), ListNum);
            if (ds != null && ds.Tables.Count > 0)
            {
                dt = ds.Tables[0];
            }
            return dt;
        }

        /// <summary>
        /// 查询商品浏览记录
        /// </summary>
        /// <param name="ProductCode"></param>
        /// <param name="ListNum"></param>
        /// <returns></returns>
        public static System.Data.DataTable VisitedProList(string ProductCode, int ListNum)
        {
            // dtRe only holds the query result. The method returns dt, which stays null when
            // ProductCode is empty or the query yields no table.
            System.Data.DataTable dtRe = new DataTable();
            System.Data.DataTable dt = null;
            if (ProductCode.Length > 0)
            {
                string _pcodes = "";
                string[] proarr = ProductCode.Split(',');

                string _pcode = "";
                int count = proarr.Length;
                // At most ListNum codes are used, taken from the front of the list. For example,
                // "A1, B2,C3" with ListNum 2 becomes 'A1','B2' after trimming and quoting.
                if (count > ListNum)
                    count = ListNum;
                for (int i = 0; i < count; i++)
                {
                    _pcode = StringOper.SqlSafeString(proarr[i].Trim(), true);
                    _pcodes += "'" + _pcode + "'" + ",";


                }

                if (_pcodes.Length > 0)
                {
                    // Drops the trailing comma that the loop leaves.
                    _pcodes = _pcodes.Substring(0, _pcodes.Length - 1);

                    System.Data.DataSet dsProcode = DatasInfo.Proc.w_Product.UserAlsoBuy(_pcodes);
                    if (dsProcode != null && dsProcode.Tables.Count > 0)
                    {
                        dtRe = dsProcode.Tables[0];
                        // Clone copies only the columns, so rows can be added back in the order
                        // the codes were given rather than the order the query returned them.
                        dt = dtRe.Clone();
                        string[] s = StringOper.SplitMulti(_pcodes, ",");
                        foreach (string p in s)
                        {
                            // Each p still carries its quotes, so the filter reads
                            // ProductCode='A1'. Only the first matching row is kept and codes with
                            // no match are skipped, while a code listed twice is added twice.
                            DataRow[] rows = dsProcode.Tables[0].Select("ProductCode=" + p);
                            if (rows.Length > 0)
                            {
                                DataRow dr = dt.NewRow();
                                dr.ItemArray = rows[0].ItemArray;
                                dt.Rows.Add(dr);
                            }
                        }
                    }
                }
            }
            return dt;

        }
        /// <summary>
        /// 依据类别ID查询查询商品
        /// </summary>
        /// <param name="CateID">类别ID</param>
        /// <returns>商品数据集</returns>
        public static System.Data.DataSet getProductByCate(int CateID)
        {
            // A category of zero or less returns an empty DataSet without touching the database.
            if (CateID <= 0)
                return new DataSet();
            else
                return DatasInfo.Proc.w_Product.getProductByCate(CateID);
        }

        /// <summary>
        /// 依据类别ID查询查询商品
        /// </summary>
        /// <param name="mc">查询条件</param>
        /// <returns>商品数据集</returns>
        public static System.Data.DataSet getProductByCate(MultiClass mc)
        {
            // Uses the getParas overload that sends an empty @CateList; this overload does not
            // hand the total count back to the caller.
            return DatasInfo.Proc.w_Product.getProductsByCate(getParas(mc));
        }

        /// <summary>
        /// 依据类别ID查询查询商品
        /// </summary>
        /// <param name="mc">查询条件</param>
        /// <param name="RecordCount">作为输出参数的商品总数</param>
        /// <returns>商品数据集</returns>
        public static System.Data.DataSet getProductByCate(MultiClass mc, string CateList, out int RecordCount)
        {
            // Only this overload fills @CateList from an argument; the other overloads send an
            // empty string.
            return DatasInfo.Proc.w_Product.getProductsByCate(getParas(mc,CateList), out RecordCount);
        }

        /// <summary>
        /// 依据类别ID查询查询商品
        /// </summary>
        /// <param name="mc">查询条件</param>
        /// <param name="RecordCount">作为输出参数的商品总数</param>
        /// <returns>商品数据集</returns>
        public static System.Data.DataSet getProductByCate(MultiClass mc, out int RecordCount)
        {
            return DatasInfo.Proc.w_Product.getProductsByCate(getParas(mc), out RecordCount);
        }

        private static System.Data.SqlClient.SqlParameter[] getParas(MultiClass mc, string CateList)
        {
            System.Data.SqlClient.SqlParameter[] paras = { new System.Data.SqlClient.SqlParameter("@PCID", System.Data.SqlDbType.Int,4),
                                                      new System.Data.SqlClient.SqlParameter("@IndexPage", System.Data.SqlDbType.Int,4),
                                                      new System.Data.SqlClient.SqlParameter("@PageSize", System.Data.SqlDbType.Int,4),
                                                      new System.Data.SqlClient.SqlParameter("@RecordCount", System.Data.SqlDbType.Int,4),
                                                      new System.Data.SqlClient.SqlParameter("@OrderType", System.Data.SqlDbType.Int,4),
                                                      new System.Data.SqlClient.SqlParameter("@SearchWord", System.Data.SqlDbType.NVarChar,20),
                                                      new System.Data.SqlClient.SqlParameter("@CateList", System.Data.SqlDbType.NVarChar,300),
                                                      new System.Data.SqlClient.SqlParameter("@MinPrice", System.Data.SqlDbType.Decimal,18),
                                                      new System.Data.SqlClient.SqlParameter("@MaxPrice", System.Data.SqlDbType.Decimal,18),
                                                      new System.Data.SqlClient.SqlParameter("@IsDuanMa", System.Data.SqlDbType.Int,4),
                                                      new System.Data.SqlClient.SqlParameter("@IsClear", System.Data.SqlDbType.Int,4),
                                                      new System.Data.SqlClient.SqlParameter("@IsPoint", System.Data.SqlDbType.Int,4)};
            paras[0].Value = mc.PCID;
            paras[1].Value = mc.IndexPage;
            paras[2].Value = mc.PageSize;
            paras[3].Value = mc.RecordCount;
            paras[3].Direction = ParameterDirection.InputOutput;
            paras[4].Value = mc.OrderType;
            paras[5].Value = mc.KeyWord;
            paras[6].Value = CateList;
            paras[7].Value = mc.MinPrice;
            paras[8].Value = mc.MaxPrice;
            paras[9].Value = mc.IsDuanMa;
            paras[10].Value = mc.IsClear;
            paras[11].Value = mc.IsPoint;
            return paras;
        }

        private static System.Data.SqlClient.SqlParameter[] getParas(MultiClass mc)
        {
            System.Data.SqlClient.SqlParameter[] paras = { new System.Data.SqlClient.SqlParameter("@PCID", System.Data.SqlDbType.Int,4),
                                                      new System.Data.SqlClient.SqlParameter("@IndexPage", System.Data.SqlDbType.Int,4),
                                                      new System.Data.SqlClient.SqlParameter("@PageSize", System.Data.SqlDbType.Int,4),
                                                      new System.Data.SqlClient.SqlParameter("@RecordCount", System.Data.SqlDbType.Int,4),
                                                      new System.Data.SqlClient.SqlParameter("@OrderType", System.Data.SqlDbType.Int,4),
                                                      new System.Data.SqlClient.SqlParameter("@SearchWord", System.Data.SqlDbType.NVarChar,20),
                                                      new System.Data.SqlClient.SqlParameter("@CateList", System.Data.SqlDbType.NVarChar,300),
                                                      new System.Data.SqlClient.SqlParameter("@MinPrice", System.Data.SqlDbType.Decimal,18),
                                                      new System.Data.SqlClient.SqlParameter("@MaxPrice", System.Data.SqlDbType.Decimal,18),
                                                      new System.Data.SqlClient.SqlParameter("@IsDuanMa", System.Data.SqlDbType.Int,4),
                                                      new System.Data.SqlClient.SqlParameter("@IsClear", System.Data.SqlDbType.Int,4),
                                                      new System.Data.SqlClient.SqlParameter("@IsPoint", System.Data.SqlDbType.Int,4)};
            paras[0].Value = mc.PCID;
            paras[1].Value = mc.IndexPage;
            paras[2].Value = mc.PageSize;
            paras[3].Value = mc.RecordCount;
            paras[3].Direction = ParameterDirection.InputOutput;
            paras[4].Value = mc.OrderType;
            paras[5].Value = mc.KeyWord;
            // Matches the other overload except that @CateList is always the empty string.
            paras[6].Value = "";
            paras[7].Value = mc.MinPrice;
            paras[8].Value = mc.MaxPrice;
            paras[9].Value = mc.IsDuanMa;
            paras[10].Value = mc.IsClear;
            paras[11].Value = mc.IsPoint;
            return paras;
        }
        /// <summary>
        /// 查询商品属性表
        /// </summary>
        /// <param name="ProductCode">产品编号</param>
        /// <returns></returns>
        public static DataSet getProperty(string ProductCode)
        {
            return DatasInfo.Proc.w_Product.getProperty(StringOper.SqlSafeString(ProductCode, true));
        }

        public static DataSet GetProPhotos(string ProductCode)
        {
            return DatasInfo.Proc.w_Product.GetProPhotos(StringOper.SqlSafeString(ProductCode, true));
        }
        /// <summary>
        /// 按款式编号得到款式的所有属性内容
        /// </summary>
        /// <param name="productCodes"></param>
        /// <returns></returns>
        public static DataSet GetProductsProperty(string productCodes)
        {
            return DatasInfo.Proc.w_Product.GetProductsProperty(productCodes);
        }
        /// <summary>
        /// 按款式获取产品属性(新)
        /// </summary>
        /// <param name="styleIDs"></param>
        /// <returns></returns>
        public static DataSet GetProductsPropertyN(string styleIDs)
        {
            return DatasInfo.Proc.w_Product.GetProductsPropertyN(styleIDs);
        }
        /// <summary>
        /// 按照款式编号得到商品颜色图片(新)
        /// </summary>
        /// <param name="styleIDs"></param>
        /// <param name="dataType"></param>
        /// <returns></returns>
        public static DataTable GetProductCorlorByStyleIDs(string styleIDs, int dataType)
        {
            return DatasInfo.Proc.w_SearchColorByStyleID.Search(styleIDs, dataType);
        }

        /// <summary>
        /// 多维度查询返回款式信息集
        /// </summary>
        /// <param name="multiClass"></param>
        /// <returns></returns>
        public static DataTable SearchStyleList(MultiClass multiClass)
        {
            DataTable dt = null;
            SqlCommand cmd=new SqlCommand("w_SearchStyleList_v2");
            cmd.CommandType=CommandType.StoredProcedure;
            // SearchStyleList_Parameter adds the parameters to the command and returns the same
            // command object it was given.
            cmd=SearchStyleList_Parameter(multiClass,cmd);
            SqlConns Conns = new SqlConns();
            object[] Rs = null;
            try
            {
                Conns.isReadOnly = 1;
                Rs = Conns.ExecProcedures(cmd);
            }
            catch
            {

            }
            Conns.SqlClose();
            try
            {
                DataSet ds = (DataSet)Rs[0];
                dt = ds.Tables[0];
                ArrayList al = (ArrayList)Rs[1];
                // The total is written into multiClass.RecordCount, so the caller reads it from
                // the object it passed in. On any failure dt stays null and the count keeps its
                // old value.
                if (al[0] != null) multiClass.RecordCount = Convert.ToInt32(al[0]);
                
            }
            catch {
            }
            return dt;
        }
        /// <summary>
        /// SearchStyleList设置多维度参数方法
        /// </summary>
        /// <param name="multiClass"></param>
        /// <param name="cmd"></param>
        private static SqlCommand SearchStyleList_Parameter(MultiClass multiClass, SqlCommand cmd)
        {
            // Only PCID, paging, order type, the two sale-type flags and @RecordCount come from
            // multiClass. KeyWord, the price range and IsPoint are not sent, and @Sort is always
            // 0.
            cmd.Parameters.Add("@PCID", SqlDbType.Int);
            cmd.Parameters["@PCID"].Value = multiClass.PCID;
            cmd.Parameters.Add("@PageIndex", SqlDbType.Int);
            cmd.Parameters["@PageIndex"].Value = multiClass.IndexPage;
            cmd.Parameters.Add("@PageSize", SqlDbType.Int);
            cmd.Parameters["@PageSize"].Value = multiClass.PageSize;
            cmd.Parameters.Add("@RecordCount",SqlDbType.Int);
            cmd.Parameters["@RecordCount"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters["@RecordCount"].Value = multiClass.RecordCount;
            cmd.Parameters.Add("@OrderType", SqlDbType.Int);
            cmd.Parameters["@OrderType"].Value = multiClass.OrderType;
            cmd.Parameters.Add("@Sort", SqlDbType.Int);
            cmd.Parameters["@Sort"].Value = 0;
            cmd.Parameters.Add("@IsDuanMa", SqlDbType.Int);
            cmd.Parameters["@IsDuanMa"].Value = multiClass.IsDuanMa;
            cmd.Parameters.Add("@IsClear", SqlDbType.Int);
            cmd.Parameters["@IsClear"].Value = multiClass.IsClear;
            
            return cmd;
        }
        /// <summary>
        /// 取得商品信息(w_ProductInfo)
        /// </summary>
        /// <param name="productCode"></param>
        /// <returns></returns>
        public static DataTable GetProductInfoByProductCode(string productCode)
        {
            return DatasInfo.Proc.w_ProductInfo.Search(productCode);
        }
        /// <summary>
        /// 取得热门商品列表
        /// </summary>
        /// <returns></returns>
        public static DataTable GetHotProductList(string categoryid)
        {
            return DatasInfo.Proc.w_Product.GetHotProductList(categoryid);
        }
        /// <summary>
        /// 获得汇尚断码区入口分类集合
        /// </summary>
        /// <returns></returns>
        public static DataTable GetDuanMaCateList(int duanmaType)
        {
            return DuanMaCate.DuanMaCateList(duanmaType);
        }
        /// <summary>
        /// 获得限时抢购入口分类集合
        /// </summary>
        /// <returns></returns>
        public static DataTable GetClearCateList(int clearType)
        {
            return ClearCate.ClearCateList(clearType);

        }

        /// <summary>
        /// 获得积分商品入口分类集合
        /// </summary>
        /// <returns></returns>
        public static DataTable GetPointCateList()
        {
            return PointCate.PointCateList();

        }

        /// <summary>
        /// 得到商品信息URL
        /// </summary>
        /// <param name="productCode"></param>
        /// <param name="productName"></param>
        /// <returns></returns>
        public static string GetProductInfoUrl(string productCode, string productName)
        {
            // Sets isPoint to false, which gives "/Product_{code}/{name}.html" with no "_1"
            // suffix.
            return GetProductInfoUrl(productCode, productName, false);
        }
        /// <summary>
        /// 得到商品信息URL
        /// </summary>
        /// <param name="productCode"></param>
        /// <param name="productName"></param>
        /// <param name="isPoint"></param>
        /// <returns></returns>
        public static string GetProductInfoUrl(string productCode, string productName, bool isPoint)
        {
            // An empty name is replaced by a fixed word so the name segment has text to convert.
            if (string.IsNullOrEmpty(productName))
            {
                productName = "pinyin";
            }
            string vProName = HttpContext.Current.Server.UrlEncode(PinYin.Convert(productName));
            // UrlEncode turns spaces into '+' and other characters into %XX escapes. Removing
            // every non-word character then drops the '+' and '%' signs and leaves letters, digits
            // and underscores. For example, an encoded "ab+c%2F" becomes "abc2F".
            vProName = Regex.Replace(vProName, @"\W", string.Empty);
            // With productCode "A1" and isPoint true the result is "/Product_A1_1/{name}.html";
            // without isPoint the "_1" is left out.
            return string.Format("/Product_{0}{1}/{2}.html", productCode, isPoint ? "_1" : string.Empty, vProName);
        }

        /// <summary>
        /// 得到款式详情URL
        /// </summary>
        /// <param name="styleId"></param>
        /// <param name="productCode"></param>
        /// <param name="styleName"></param>
        /// <param name="isPoint"></param>
        /// <returns></returns>
        public static string GetStyleDetailUrl(int styleId,string productCode,string styleName,bool isPoint)
        {
            if (string.IsNullOrEmpty(styleName))
            {
                styleName = "pinyin";
            }

            string vsName = HttpContext.Current.Server.UrlEncode(PinYin.Convert(styleName));
            vsName = Regex.Replace(vsName, @"\W", string.Empty);
            // Unlike GetProductInfoUrl, the point flag is always present as "1" or "0". For
            // example, styleId 12, code "A1" and isPoint false give
            // "/StyleDetail_12_A1_0/{name}.html".
            return string.Format("/StyleDetail_{0}_{1}_{2}/{3}.html", styleId,productCode, isPoint?"1":"0",vsName);
        }
        
        /// <summary>
        /// 根据ID查询限购名称
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static string GetLimitName(string ID)
        {
            // Only the first row is read, and the result is an empty string when there are no
            // rows. GetLimitId calls the same query with "0" and a name instead of an ID and an
            // empty name.
            DataTable dt = DatasInfo.Proc.w_Product.GetLimitSale(ID, "");
            string Name = "";
            if (dt.Rows.Count > 0)
            {
                Name = dt.Rows[0]["Name"].ToString();
            }
            return Name;
        }

        /// <summary>
        /// 根据名称查询限购ID
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetLimitId(string name)
        {
            DataTable dt = DatasInfo.Proc.w_Product.GetLimitSale("0", name);
            string Id = "";
            if (dt.Rows.Count > 0)
            {
                Id = dt.Rows[0]["LimitSalesID"].ToString();
            }
            return Id;
        }


        public static string GetLimitDetailId(string ProductCode, string LimitSalesID)
        {
            DataTable dt = DatasInfo.Proc.w_Product.GetLimitSaleDetailID(ProductCode, LimitSalesID);
            string Id = "";
            if (dt.Rows.Count > 0)
            {
                // Returns the AutoID of the first matching detail row, or an empty string when
                // there is none.
                Id = dt.Rows[0]["AutoID"].ToString();
            }
            return Id;
        }


        /// <summary>
        /// 判断当前商品列表中是否有限购商品
        /// </summary>
        /// <param name="table">datatable商品列表</param>
        /// <returns></returns>
        public static bool IsHaveLimitPurchase(DataTable table)
        {
            bool IsHave = false;//默认为不存在
            if (table != null && table.Rows.Count > 0)
            {
                // Any row with SalesFlag 2 is enough. Otherwise the rows with Limit 1 decide.
                DataRow[] rows = table.Select("SalesFlag=2");
                if (rows.Length > 0)
                {
                    IsHave = true;
                }
                else
                {
                    DataRow[] rows2 = table.Select("Limit=1");
                    if (rows2.Length > 0)
                    {
                        // A single Limit=1 row counts only when its trimmed, upper-cased
                        // ProductCode differs from this one literal code; two or more Limit=1 rows
                        // always count.
                        if (rows2.Length == 1)
                        {
                            if (Convert.ToString(rows2[0]["ProductCode"]).Trim().ToUpper() != "0001364")
                            {
                                IsHave=true;
                            }
                        }
                        else
                        {
                            IsHave = true;
                        }
                    }
                }
            }
            return IsHave;
        }

        /// <summary>
        /// 取得购物车中的商品集合
        /// </summary>
        /// <param name="clothesCode">货号</param>
        /// <param name="num">数量</param>
        /// <param name="flag">add 添加</param>
        /// <returns></returns>
        public static Dictionary<string, int> getSingleProductCart(string clothesCode, int num, string flag)
        {
            Dictionary<string, int> lst_productsNum = new Dictionary<string, int>();
            var car = new Shopping_Car();
            DataTable dtCarData = car.getTableData();
            string sLimitSalesID = "";
            string tLimitSalesID = "";
            // Each cart item's limited-sale ID is compared with the target's, and items outside
            // that group are left out. Items in no limited sale all share the empty ID, so they
            // group together. For cart A:2 and B:1 in one sale and C:5 in none, a call for A with
            // num 3 and flag "add" returns A:5 and B:1.
            sLimitSalesID = GetLimitSalesId(clothesCode);
            if (dtCarData != null && dtCarData.Rows.Count > 0)
            {
                for (int i = 0; i < dtCarData.Rows.Count; i++)
                {
                    string _clothesCode = dtCarData.Rows[i]["ClothesCode"].ToString();
                    tLimitSalesID = GetLimitSalesId(_clothesCode);
                    if (sLimitSalesID == tLimitSalesID)
                    {
                        if (_clothesCode == clothesCode)
                        {
                            // Any flag other than "add" replaces the cart quantity with num
                            // instead of adding num to it.
                            if (flag != "add")
                            {
                                lst_productsNum.Add(clothesCode, num);
                            }
                            else
                            {
                                lst_productsNum.Add(clothesCode, int.Parse(dtCarData.Rows[i]["OrderAmount"].ToString()) + num);
                            }
                        }
                        else
                        {
                            // Dictionary.Add throws on a repeated key, so each ClothesCode must
                            // appear only once in the cart table. OrderAmount must also parse as
                            // an int.
                            lst_productsNum.Add(_clothesCode, int.Parse(dtCarData.Rows[i]["OrderAmount"].ToString()));
                        }
                    }
                }
            }
            // An item not yet in the cart is added with num; an empty clothesCode adds nothing.
            if (clothesCode != "")
            {
                if (!lst_productsNum.ContainsKey(clothesCode))
                {
                    lst_productsNum.Add(clothesCode, num);
                }
            }
            return lst_productsNum;
        }
        //获取限购的关联id
        public static string GetLimitSalesId(string clothesCode)
        {
            // Each _LimitData entry is a comma-separated record. Field 0 is compared with the
            // product code, field 1 is parsed as an int and field 3 is returned as the
            // limited-sale ID.
            string _productCode = DatasInfo.Proc.w_Product.ExecSqlString.GetProductCodeByClothesCode(clothesCode);
            string[] _LimitData = DatasInfo.Proc.w_Product.ExecSqlString.SelectLimitSingleData();
            // Putting field 0 of every entry between bars, as in "|P1|P2|", lets one Contains test
            // with "|P1|" match whole codes only, so P1 does not match P10.
            string _productArr2 = "|";
            foreach (string _item in _LimitData)
            {
                _productArr2 += _item.Split(',')[0] + "|";
            }
            int _canUseCount = 0;
            string _LimitSalesID = "";
            if (_productArr2.Contains("|" + _productCode + "|"))//判断该商品是否为限购商品
            {
                // All entries are scanned and the last match wins. A matching entry needs at least
                // four fields and an integer field 1, or the parsing throws. Without a match the
                // result is the empty string.
                for (int j = 0; j < _LimitData.Length; j++)
                {
                    if (_LimitData[j].Split(',')[0] == _productCode)
                    {
                        _canUseCount = int.Parse(_LimitData[j].Split(',')[1]);
                        _LimitSalesID = _LimitData[j].Split(',')[3];//限购单据号
                    }
                }
            }
            return _LimitSalesID;
        }

        public static Dictionary<string, int> getSingleProductCartWithCheck()
        {
            // Copies every cart row into the map unchanged; as in getSingleProductCart, a repeated
            // ClothesCode makes Add throw.
            Dictionary<string, int> lst_productsNum = new Dictionary<string, int>();
            var car = new Shopping_Car();
            DataTable dtCarData = car.getTableData();
            if (dtCarData != null && dtCarData.Rows.Count > 0)
            {
                for (int i = 0; i < dtCarData.Rows.Count; i++)
                {
                    string _clothesCode = dtCarData.Rows[i]["ClothesCode"].ToString();
                    lst_productsNum.Add(_clothesCode, int.Parse(dtCarData.Rows[i]["OrderAmount"].ToString()));
                }
            }
            return lst_productsNum;
        }

        /// <summary>
        /// 购物车有则更新
        /// </summary>
        /// <param name="clothesCode"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        public static Dictionary<string, int> getSingleProductCartWithUpdate(string clothesCode, int num)
        {
            Dictionary<string, int> lst_productsNum = new Dictionary<string, int>();
            var car = new Shopping_Car();
            DataTable dtCarData = car.getTableData();
            if (dtCarData != null && dtCarData.Rows.Count > 0)
            {
                for (int i = 0; i < dtCarData.Rows.Count; i++)
                {
                    string _clothesCode = dtCarData.Rows[i]["ClothesCode"].ToString();
                    // Only an item already in the cart gets num. Unlike getSingleProductCart, a
                    // code that is not in the cart is not added.
                    if (_clothesCode == clothesCode)
                    {
                        lst_productsNum.Add(clothesCode, num);
                    }
                    else
                    {
                        lst_productsNum.Add(_clothesCode, int.Parse(dtCarData.Rows[i]["OrderAmount"].ToString()));
                    }
                }
            }
            return lst_productsNum;
        }

        /// <summary>
        /// 获得商品的促销信息
        /// </summary>
        /// <param name="productCodes"></param>
        /// <returns></returns>
        public static DataTable GetProductsPrice(string productCodes)
        {
            return DatasInfo.Proc.w_Product.GetProductsPrice(productCodes);
        }
    }
}
