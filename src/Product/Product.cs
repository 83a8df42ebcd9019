/*
 * Static data-access helpers for a shop's products, clothes items, suits, photos, pre-sale marks
 * and stock counts. Each database method builds one SQL statement and returns a DataTable, a count
 * or a flag from SqlConn, SqlConns or the DBOper layer. Most statements embed their inputs by
 * string concatenation after passing them through StringOper.SqlSafeString; some bind SqlCommand
 * parameters instead. The database methods keep no shared state and each creates its own
 * connection object, so they can be called in any order. A few helpers work on the current web
 * request or on caller-owned tables: the warehouse code is kept in a cookie, and the
 * ControlForOrder methods fill rows whose columns ForOrder_Log reads back when it inserts log
 * entries.
 */
namespace Selnotec.www.Rules.Product
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web;
    using Selnotec.PMethod;
    using Selnotec.PMethod.Sql;
    using Selnotec.Util.Extensions;

    /// <summary>
    /// Has only static members and no fields, so callers never create an instance.
    /// </summary>
    public class Product
    {
        /// <summary>
        /// Lists the colour photos of a six-character product code, with each colour's property
        /// name, ordered by PropCode. The join on Product keeps a colour only if some product is
        /// not off whose first six characters equal the code and whose seventh character equals
        /// PropCode. For example, code ABC123 with PropCode 5 needs a live product such as
        /// ABC1235….
        /// </summary>
        public static DataTable Select_ColorList(string ProductCo)
        {
            string str = "Select a.Prodcutcode,a.PropCode,a.Url,b.PropName From w_Product_Color_Photo as a(nolock) ";
            str = str + " inner join DictProp as b(nolock) on(a.RootCode=b.RootCode and a.CategoryCode=b.CategoryCode and a.ParaNo=b.ParaNo and a.PropCode=b.PropCode)";
            str = str + " inner join Product as c(nolock) on(substring(c.ProductCode,1,6)=a.Prodcutcode and substring(c.ProductCode,7,1)=a.PropCode and c.isoff=0)";
            str = str + " Where Prodcutcode = '" + StringOper.SqlSafeString(ProductCo, true) + "'";
            // ParaNo 7 limits the DictProp join to one property group, so PropName is the name
            // from that group.
            str = str + " and a.ParaNo=7";
            str = str + " Order by PropCode";
            return new SqlConn().sqlExecute(str);
        }

        public static DataTable Select_ClothesInfo(string ClothesCode)
        {
            // Returns the clothes row and its parent product for one clothes code. Image is the
            // first type-0 photo of the parent product, or NULL when it has none.
            string sql = "select a.ProductCode,a.ProductName,a.Vprice,a.Unit,b.size,(Select top 1 PhotoPath From w_ProductPhotos(nolock) where PhotoType=0 and ProductCode=a.ProductCode) as Image,b.ClothesCode from Product as a(nolock) inner join Clothes as b (nolock) on(a.ProductCode=b.ProductCode) where b.ClothesCode='" + StringOper.SqlSafeString(ClothesCode, true) + "'";
            return new SqlConn().sqlExecute(sql);
        }

        public static DataTable Select_ProductInfo(string ProductCode)
        {
            // SPrice is rewritten so that a NULL becomes 0. PhotoPath is the main type-0 photo and
            // img is any type-1 photo. PCID comes from a top-level category (parentid 0) reached
            // through w_CateSelect. The category joins are left joins, so a product linked to
            // several categories can return several rows, and an unlinked product still returns
            // one row with a NULL PCID.
            string str = "Select a.ProductCode,a.RootCode,a.DirCode,a.Intro,a.ProductName,a.Unit,a.VPrice,a.Price,SPrice=case when Sprice is null then 0 else sprice end,a.IsDuanMa,a.SalesFlag,(Select top 1 PhotoPath From w_ProductPhotos(nolock)  where PhotoType = 0 and ProductCode=a.ProductCode and IsMain=1) as PhotoPath,(Select top 1 PhotoPath From w_ProductPhotos(nolock) where PhotoType = 1 and ProductCode=a.ProductCode) as img,d.PCID from Product as a(nolock) left join w_ProductsAndCategorys as c(nolock) on (c.ProductCode=a.ProductCode  ) left join w_CateSelect(nolock) as e on(e.w_P_PCID=c.pcid) left join w_ProductCategorys as d(nolock) on (e.pcid=d.pcid and d.parentid=0 ) where a.ProductCode='" + StringOper.SqlSafeString(ProductCode, true) + "'";
            return new SqlConn().sqlExecute(str);
        }

        public static DataTable Select_DefaultProductInfo(string styleID)
        {
            // The inner subquery picks the style's default product by sorting on isDuanma
            // ascending and then on SortVal descending. The outer query returns that product's
            // details in the same columns as Select_ProductInfo, plus the style name and ID.
            string str = "Select top 1 a.ProductCode,a.RootCode,a.DirCode,a.Intro,a.ProductName,a.Unit,a.VPrice,a.Price,SPrice=case when Sprice is null then 0 else sprice end,a.IsDuanMa,a.SalesFlag,(Select top 1 PhotoPath From w_ProductPhotos(nolock)  where PhotoType = 0 and ProductCode=a.ProductCode and IsMain=1) as PhotoPath,(Select top 1 PhotoPath From w_ProductPhotos(nolock) where PhotoType = 1 and ProductCode=a.ProductCode) as img,d.PCID,g.Name as StyleName,f.StyleID from Product as a(nolock) inner join N_Style_Product(nolock) f on f.ProductCode=a.ProductCode inner join N_Style_Infomation(nolock) g on g.StyleID=f.StyleID left join w_ProductsAndCategorys as c(nolock) on (c.ProductCode=a.ProductCode  ) left join w_CateSelect(nolock) as e on(e.w_P_PCID=c.pcid) left join w_ProductCategorys as d(nolock) on (e.pcid=d.pcid and d.parentid=0 ) where a.ProductCode=(select top 1 nsp.ProductCode from N_Style_Product(nolock) nsp inner join product(nolock) p on nsp.ProductCode=p.ProductCode  where  nsp.StyleID=@styleid order by p.isDuanma,nsp.SortVal desc ) ";
            SqlCommand sqlInfo = new SqlCommand(str);
            // The style ID is the only input, and it is bound as an Int parameter rather than
            // concatenated into the text.
            sqlInfo.Parameters.Add(new SqlParameter("@styleid", SqlDbType.Int) { Value = styleID });
            return new SqlConn().sqlExecute(sqlInfo);
        }

        public static DataTable CheckSelectProduct(string ProductName)
        {
            // Substring search over live products (IsOFF 0) outside root 0. The search text is
            // matched against both the product name and the product code. The photo comes from
            // Product_Photo, not from w_ProductPhotos.
            string sql = "Select ProductCode,RootCode,DirCode,Intro,ProductName,Unit,VPrice,Price,(Select top 1 Image From Product_Photo(nolock) where ProductCode=a.ProductCode) as PhotoPath,(select top 1 CateGoryName from DictCategory where RootCode=a.RootCode) as CateGoryName from Product as a(nolock) where RootCode!=0 and (ProductName like '%" + StringOper.SqlSafeString(ProductName, true) + "%' or ProductCode like '%" + StringOper.SqlSafeString(ProductName, true) + "%') and IsOFF=0 ";
            return new SqlConn().sqlExecute(sql);
        }

        /// <summary>
        /// Returns per-group product counts for a name search, grouped by the first three
        /// characters of ProductCode and by category name. When ProductName is empty, it returns
        /// null without running any query.
        /// </summary>
        public static DataTable CheckSelectCateGoryName(string ProductName, string ProductID)
        {
            DataTable table = null;
            if (ProductName != "")
            {
                // A comma-separated name becomes several terms, and every term must occur in the
                // name. For example, "red,coat" builds " (ProductName like '%red%'  and
                // ProductName like '%coat%' ) ". A single term keeps the whole-string clause built
                // on the next line.
                string[] strArray = StringOper.SplitMulti(StringOper.SqlSafeString(ProductName, true), ",");
                string str = "(ProductName like '%" + StringOper.SqlSafeString(ProductName, true) + "%')";
                if (strArray.Length > 1)
                {
                    str = "";
                    for (int i = 0; i < strArray.Length; i++)
                    {
                        if (str != "")
                        {
                            str = str + " and ProductName like '%" + strArray[i] + "%' ";
                        }
                        else
                        {
                            str = " (ProductName like '%" + strArray[i] + "%' ";
                        }
                    }
                    str = str + ") ";
                }
                // A non-empty ProductID adds a prefix match on the product code, narrowing the
                // groups to codes that start with it.
                if (ProductID != "")
                {
                    str = str + " and ProductCode like '" + StringOper.SqlSafeString(ProductID, true) + "%' ";
                }
                string sql = "select ProductCode,CateGoryName,Count(*) as ProductCount from (select substring(ProductCode,1,3) as ProductCode,RootCode,DirCode,(select top 1 CateGoryName from DictCategory where RootCode=a.RootCode and CateGoryCode=a.DirCode) as CateGoryName from Product as a(nolock) where RootCode!=0 and  " + str + " and IsOFF=0 ) as t group by t.CateGoryName,ProductCode";
                table = new SqlConn().sqlExecute(sql);
            }
            return table;
        }

        /// <summary>
        /// Same grouping and counting as CheckSelectCateGoryName, limited to live products with
        /// IsDuanma 1 whose code does not start with 0. An empty ProductCode applies no prefix
        /// filter, so every such product is counted.
        /// </summary>
        public static DataTable SelectDuanMaCateGoryName(string ProductCode)
        {
            string str = "";
            if (ProductCode != "")
            {
                str = "  and ProductCode like '" + StringOper.SqlSafeString(ProductCode, true) + "%' ";
            }
            string sql = "select ProductCode,CateGoryName,Count(*) as ProductCount from (select substring(ProductCode,1,3) as ProductCode,RootCode";
            sql = sql + ",DirCode,(select top 1 CateGoryName from DictCategory where RootCode=a.RootCode and CateGoryCode=a.DirCode) as CateGoryName from ";
            sql = sql + " Product as a(nolock) where  IsOFF=0 and IsDuanma=1 and substring(ProductCode,1,1)!=0 " + str + ") as t group by t.CateGoryName,ProductCode";
            return new SqlConn().sqlExecute(sql);
        }

        /// <summary>
        /// Returns page `page` of four live products whose code starts with any of the
        /// comma-separated prefixes. Returns null when ProductCode is empty.
        /// </summary>
        public static DataTable Select_APIProduct(string ProductCode, int page)
        {
            DataTable table = null;
            if (ProductCode != "")
            {
                string[] strArray = StringOper.SplitMulti(StringOper.SqlSafeString(ProductCode, true), ",");
                string str = "(";
                for (int i = 0; i < strArray.Length; i++)
                {
                    // The clause starts as "(", so only the first term is appended without " or ".
                    // After it, the length exceeds 3 and every later term is joined with " or ".
                    if (str.Length > 3)
                    {
                        str = str + " or ProductCode like '" + StringOper.SqlSafeString(strArray[i], true) + "%' ";
                    }
                    else
                    {
                        str = str + "ProductCode like '" + StringOper.SqlSafeString(strArray[i], true) + "%' ";
                    }
                }
                str = str + ")";
                // Number of rows to skip. Page 1 takes the first four rows directly; page 3 gives
                // 4*3-4 = 8, so the query excludes the first eight matching codes and takes the
                // next four.
                int num2 = (4 * page) - 4;
                string sql = "";
                if (page == 1)
                {
                    sql = "Select top 4 ProductCode,RootCode,DirCode,Intro,ProductName,Unit,VPrice,Price,(Select top 1 PhotoPath From w_ProductPhotos(nolock) where PhotoType=0 and  ProductCode=a.ProductCode) as Image from Product as a(nolock) where a.Isoff=0 and " + str;
                    table = new SqlConn().sqlExecute(sql);
                    return table;
                }
                sql = "Select top 4 ProductCode,RootCode,DirCode,Intro,ProductName,Unit,VPrice,Price,(Select top 1 PhotoPath From w_ProductPhotos(nolock) where PhotoType=0 and ProductCode=a.ProductCode) as Image from Product as a(nolock) where a.Isoff=0 and  " + str + "  and ProductCode not in (select top " + num2 + " ProductCode from Product(nolock) where Isoff=0 and  " + str + ")";
                table = new SqlConn().sqlExecute(sql);
            }
            return table;
        }

        /// <summary>
        /// Fetches several clothes items at once with their product name, price and main type-0
        /// photo. The comma list is turned into a quoted IN list, so "A1,B2" becomes in('A1','B2').
        /// Returns null for an empty input.
        /// </summary>
        public static DataTable Select_ProductElse(string ProductCode)
        {
            DataTable table = null;
            if (ProductCode != "")
            {
                string sql = "select a.ClothesCode,b.ProductCode,b.ProductName,b.Vprice,a.size,(Select top 1 PhotoPath From w_ProductPhotos(nolock) where  PhotoType=0 and  ProductCode=a.ProductCode ) as Image from Clothes as a(nolock)";
                sql = sql + " inner join product as b(nolock) on a.ProductCode=b.ProductCode";
                sql = sql + " where a.ClothesCode in('" + StringOper.SqlSafeString(ProductCode, true).Replace(",", "','") + "')";
                table = new SqlConn().sqlExecute(sql);
            }
            return table;
        }

        /// <summary>
        /// Counts live products whose code starts with any of the comma-separated prefixes,
        /// building the same OR clause as Select_APIProduct. It returns the number of fetched rows
        /// rather than running a SQL COUNT.
        /// </summary>
        public static int Select_ReCount(string ProductCode)
        {
            string[] strArray = StringOper.SplitMulti(ProductCode, ",");
            string str = "(";
            for (int i = 0; i < strArray.Length; i++)
            {
                if (str.Length > 3)
                {
                    str = str + " or ProductCode like '" + StringOper.SqlSafeString(strArray[i], true) + "%' ";
                }
                else
                {
                    str = str + "ProductCode like '" + StringOper.SqlSafeString(strArray[i], true) + "%' ";
                }
            }
            str = str + ")";
            string sql = "Select ProductCode from Product  where Isoff=0 and " + str;
            DataTable table = new SqlConn().sqlExecute(sql);
            return table.Rows.Count;
        }

        /// <summary>
        /// sqlwhere is a complete WHERE condition supplied by the caller and appended after
        /// "where", so an empty value leaves the statement incomplete. CategoryName is the newest
        /// matching category row by AddTime.
        /// </summary>
        public static DataTable Select_Category(string sqlwhere)
        {
            string sql = "Select a.*,(Select top 1 CategoryName From WebSource_Category(nolock) where CategoryID=a.CategoryID order by AddTime desc) as CategoryName from WebSource as a(nolock) where " + StringOper.SqlSafeString(sqlwhere, true);
            return new SqlConn().sqlExecute(sql);
        }

        public static DataTable Select_SameProduct(string DirCode, string ProductCode, int Rows)
        {
            // Lists up to Rows live products that share the first two characters of ProductCode,
            // excluding the product itself and any code that starts with '0'. Results are sorted
            // by Storage descending. ProductCode needs at least two characters, or Substring
            // throws ArgumentOutOfRangeException before any query runs.
            string sql = "Select Top " + Rows + " ProductCode,Intro,ProductName,VPrice,Price,(Select top 1 Image From Product_Photo(nolock) where ProductCode=a.ProductCode order by IsMain desc) as Image from Product as a(nolock) where IsOff=0 and substring(ProductCode,1,1)!='0'  and  ProductCode like '" + StringOper.SqlSafeString(ProductCode.Substring(0, 2), true) + "%' and ProductCode<>'" + StringOper.SqlSafeString(ProductCode, true) + "' order by Storage desc";
            return new SqlConn().sqlExecute(sql);
        }

        /// <summary>
        /// Loads one product through the DBOper layer and wraps the first row in a
        /// DataClasses.Product. Returns null when no row matches.
        /// </summary>
        public static Selnotec.www.DatasInfo.DataLayer.DataClasses.Product Select(string ProductCode)
        {
            Selnotec.www.DatasInfo.DataLayer.DataClasses.Product product = null;
            string str = "ProductCode='" + StringOper.SqlSafeString(ProductCode, true) + "'";
            DataTable table = Selnotec.www.DatasInfo.DataLayer.DBOper.Product.Select(str);
            if ((table != null) && (table.Rows.Count > 0))
            {
                product = new Selnotec.www.DatasInfo.DataLayer.DataClasses.Product(table.Rows[0]);
            }
            return product;
        }

        public static string Select_Product_Pic(string ProductID)
        {
            string str = "";
            // The incoming ID is first mapped through GetProductCodeByClothesCode, so the photo
            // lookup runs on the code that call returns.
            ProductID = Selnotec.www.DatasInfo.DataLayer.DBOper.Clothes.GetProductCodeByClothesCode(ProductID);
            DataTable table = Select_Photos(ProductID);
            if ((table != null) && (table.Rows.Count > 0))
            {
                // Select_Photos orders by IsMain descending and then by PhotoID, so the first row
                // is the main photo when one exists. The result is "" when there are no photos.
                str = table.Rows[0]["PhotoPath"].ToString();
            }
            return str;
        }

        public static DataTable Select_ProductCode(string ProductID)
        {
            // Matches products by code prefix and returns only non-main photos. Because the WHERE
            // clause filters on b, products with no such photo are dropped even though the join is
            // written as a left outer join.
            string sql = "Select a.*,b.Image From Product as a(nolock) left outer join Product_Photo as b(nolock) on(a.ProductCode=b.ProductCode) Where b.IsMain='False' and a.ProductCode=b.ProductCode and  a.ProductCode like '" + StringOper.SqlSafeString(ProductID, true) + "%'";
            return new SqlConn().sqlExecute(sql);
        }

        public static DataTable Select_(string ProductID)
        {
            // Returns all product columns plus the root name, category name and brand. The lookups
            // are left joins, so missing dictionary rows give NULL columns instead of dropping the
            // product.
            string sql = "Select a.*,b.RootName,c.CategoryName,d.Brand From Product as a(nolock) left outer join DictProduct as b(nolock) on(a.RootCode=b.RootCode) left outer join DictCategory as c(nolock) on(a.DirCode=c.CategoryCode) left outer join Brand as d(nolock) on (a.BrandID=d.BrandID) Where a.ProductCode='" + StringOper.SqlSafeString(ProductID, true) + "'";
            return new SqlConn().sqlExecute(sql);
        }

        public static DataTable Select_SingleAll(string ProductCode)
        {
            // Product price and alarm fields are combined with each of its clothes rows (stock,
            // off/show flags, colour, size). The WHERE equality keeps only products that have
            // clothes rows.
            string sql = "select a.ProductName,a.VPrice,a.Price,a.AlarmNum,b.ForOrder,b.Storage,b.IsOff,b.IsShow,b.Color,b.Size from product a left outer join clothes b on a.productcode=b.productcode where a.ProductCode=b.ProductCode and b.productcode='" + StringOper.SqlSafeString(ProductCode, true) + "'";
            return new SqlConn().sqlExecute(sql);
        }

        /// <summary>
        /// A product counts as pre-sale when at least one w_PreSale row carries its code.
        /// </summary>
        public static bool IsPrepareProduct(string ProductCode)
        {
            string sql = "SELECT * FROM w_PreSale WHERE ProductCode='" + StringOper.SqlSafeString(ProductCode, true) + "'";
            if (new SqlConn().sqlExecute(sql).Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the pre-sale state on every w_PreSale row for the code and returns sqlUpdate's
        /// result. Mark is bound with a length of 128 (0x80) and the code with 20.
        /// </summary>
        public static int UpdatePrepareMark(string mark, string ProductCode)
        {
            string sql = "UPDATE  w_PreSale SET PrepareState=@Mark WHERE productcode=@PCode";
            SqlCommand sqlInfo = new SqlCommand(sql);
            sqlInfo.Parameters.Add("@Mark", SqlDbType.NVarChar, 0x80).Value = mark;
            sqlInfo.Parameters.Add("@PCode", SqlDbType.NVarChar, 20).Value = ProductCode;
            return new SqlConn().sqlUpdate(sqlInfo);
        }

        public static DataTable Select_Suit_(string SuitCode)
        {
            string sql = "Select * from Suit Where SuitCode='" + StringOper.SqlSafeString(SuitCode, true) + "'";
            return new SqlConn().sqlExecute(sql);
        }

        public static DataTable Select_Suit_Suggest_photo(string suitcode)
        {
            // Main photos come first, then the rest in creation order.
            SqlCommand sqlInfo = new SqlCommand("select ID,SuitCode,Note,Url,Ismain,Selectvalue from w_Suit_Suggest_Photo(nolock) where SuitCode=@suitcode order by Ismain desc,Createtime asc");
            sqlInfo.Parameters.Add("@suitcode", SqlDbType.NVarChar, 15).Value = StringOper.SqlSafeString(suitcode, true);
            return new SqlConn().sqlExecute(sqlInfo);
        }

        /// <summary>
        /// Name substring search that returns only rows that have a main photo, because the filter
        /// on b.IsMain removes products without one.
        /// </summary>
        public static DataTable Search(string Name)
        {
            string sql = "select a.*, b.[Image] from Product as a left outer join Product_Photo as b on(a.ProductCode=b.ProductCode)  where ProductName like '%" + StringOper.SqlSafeString(Name, true) + "%' and b.IsMain='true'";
            return new SqlConn().sqlExecute(sql);
        }

        /// <summary>
        /// Returns every photo of a product through DBOper.w_ProductPhotos, main photos first and
        /// then by PhotoID. Select_Product_Pic depends on this order.
        /// </summary>
        public static DataTable Select_Photos(string ProductID)
        {
            string strWhere = "ProductCode='" + StringOper.SqlSafeString(ProductID, true) + "'";
            string orderBy = "IsMain desc,PhotoID asc";
            return Selnotec.www.DatasInfo.DataLayer.DBOper.w_ProductPhotos.Select(strWhere, orderBy);
        }

        /// <summary>
        /// Returns self-suit photos by suit code, with the main photo first and then by SPID.
        /// </summary>
        public static DataTable Select_SiutID_Photos(string SiutID)
        {
            string strWhere = "SuitCode='" + StringOper.SqlSafeString(SiutID, true) + "'";
            string orderBy = "IsMain desc,SPID asc";
            return Selnotec.www.DatasInfo.DataLayer.DBOper.w_SelfSuitPhotos.Select(strWhere, orderBy);
        }

        /// <summary>
        /// Same ordering as Select_Photos, limited to list photos (PhotoType 1).
        /// </summary>
        public static DataTable Select_List_Photos(string ProductID)
        {
            string strWhere = "ProductCode='" + StringOper.SqlSafeString(ProductID, true) + "' and PhotoType=1";
            string orderBy = "IsMain desc,PhotoID asc";
            return Selnotec.www.DatasInfo.DataLayer.DBOper.w_ProductPhotos.Select(strWhere, orderBy);
        }

        /// <summary>
        /// Runs the same query and ordering as Select_Photos.
        /// </summary>
        public static DataTable Select_w_Photos(string ProductID)
        {
            string strWhere = "ProductCode='" + StringOper.SqlSafeString(ProductID, true) + "'";
            string orderBy = "IsMain desc,PhotoID asc";
            return Selnotec.www.DatasInfo.DataLayer.DBOper.w_ProductPhotos.Select(strWhere, orderBy);
        }

        /// <summary>
        /// Selects photo paths by a named kind. STAND means main type-0 photos, LIST means main
        /// type-1 photos, DETAIL means non-main type-0 photos, and MORE means every type-2 row
        /// ordered by PhotoSort. The checks are separate ifs on exact, case-sensitive strings.
        /// </summary>
        public static DataTable Select_w_Photos(string ProductID, string PhotoType)
        {
            string strQuery = "";
            DataTable dataTable = new DataTable();
            if (PhotoType == "STAND")
            {
                strQuery = "select photopath from w_productphotos where phototype=0 and ismain=1 and ProductCode=@ProductCode";
            }
            if (PhotoType == "LIST")
            {
                strQuery = "select photopath from w_productphotos where phototype=1 and ismain=1 and ProductCode=@ProductCode";
            }
            if (PhotoType == "DETAIL")
            {
                strQuery = "select photopath from w_productphotos where phototype=0 and ismain=0 and ProductCode=@ProductCode";
            }
            if (PhotoType == "MORE")
            {
                strQuery = "select * from w_productphotos where phototype=2 and ProductCode='" + StringOper.SqlSafeString(ProductID, true) + "' ORDER BY PhotoSort";
            }
            SqlCommand sqlInfo = new SqlCommand();
            sqlInfo.CommandType = CommandType.Text;
            sqlInfo.CommandText = strQuery;
            // The parameter is always added. The MORE query embeds the code in its text, so there
            // the parameter goes unused.
            sqlInfo.Parameters.Add("@ProductCode", SqlDbType.NVarChar, 20).Value = ProductID;
            return (dataTable = new SqlConn().sqlExecute(sqlInfo));
        }

        /// <summary>
        /// Reads suit rows through DBOper.Suit, newest AddTime first.
        /// </summary>
        public static DataTable Select_Suit_Photos(string SuitCode)
        {
            string strWhere = "SuitCode='" + StringOper.SqlSafeString(SuitCode, true) + "'";
            string orderBy = "AddTime desc";
            return Selnotec.www.DatasInfo.DataLayer.DBOper.Suit.Select(strWhere, orderBy);
        }

        public static DataTable Select_RootCode(string ProductID)
        {
            // Returns the category names under the root code of the given product. The subquery
            // must return at most one RootCode, so ProductCode is treated as unique.
            string sql = "Select b.CategoryName From DictProduct as a(nolock) left outer join DictCategory as b(nolock) on(a.RootCode=b.RootCode) Where a.RootCode=b.RootCode and  a.RootCode=(select RootCode from Product where ProductCode='" + StringOper.SqlSafeString(ProductID, true) + "')";
            return new SqlConn().sqlExecute(sql);
        }

        public static DataTable Select_DictProp(string ProductID)
        {
            // The first two characters of the ID are used as the root and category codes and
            // embedded without quotes. The ID therefore needs at least two characters, and the
            // database compares them as numbers.
            string rootCode = ProductID.Substring(0, 1);
            string str2 = ProductID.Substring(1, 1);
            string sql = "Select a.PropName From DictProp as a(nolock)   Where a.RootCode=" + StringOper.SqlSafeString(rootCode, true) + " and  a.CategoryCode=" + StringOper.SqlSafeString(str2, true) + " and ParaNo<5 ";
            return new SqlConn().sqlExecute(sql);
        }

        public static DataTable Select_Videos(string ProductID)
        {
            string strWhere = "ProductCode='" + StringOper.SqlSafeString(ProductID, true) + "'";
            string orderBy = "ID asc";
            // Videos are returned in ascending ID order.
            return Selnotec.www.DatasInfo.DataLayer.DBOper.Product_Video.Select(strWhere, orderBy);
        }

        /// <summary>
        /// Replaces a product's Intro through DBOper.Product.Update, passing the SET text, a
        /// command that carries the NText value and the WHERE text. Returns true only when at least
        /// one row changed.
        /// </summary>
        public static bool Update_Intro(string ProductID, string Intro)
        {
            bool flag = false;
            string str = "Intro=@Intro";
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@Intro", SqlDbType.NText);
            cmd.Parameters["@Intro"].Value = Intro;
            string str2 = "ProductCode='" + StringOper.SqlSafeString(ProductID, true) + "'";
            if (Selnotec.www.DatasInfo.DataLayer.DBOper.Product.Update(str, cmd, str2) > 0)
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Same pattern as Update_Intro, applied to the Suit table and keyed by SuitCode.
        /// </summary>
        public static bool Update_Suit_Intro(string SuitCode, string Intro)
        {
            bool flag = false;
            string str = "Intro=@Intro";
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@Intro", SqlDbType.NText);
            cmd.Parameters["@Intro"].Value = Intro;
            string str2 = "SuitCode='" + StringOper.SqlSafeString(SuitCode, true) + "'";
            if (Selnotec.www.DatasInfo.DataLayer.DBOper.Suit.Update(str, cmd, str2) > 0)
            {
                flag = true;
            }
            return flag;
        }

        public static DataTable Select_Clothes(string ProductCode)
        {
            // Lists the sizes of a product that are not off, with each item's ForOrder stock read
            // from Storage for house code 0101. When no Storage row exists for that house,
            // ForOrder is NULL.
            string sql = "Select ClothesCode,Size, (select top 1 ForOrder from Storage(nolock) where ProductCode=ClothesCode and HouseCode='0101') as ForOrder From Clothes(nolock)  where ProductCode='" + StringOper.SqlSafeString(ProductCode, true) + "' and  isOff=0 ";
            return new SqlConn().sqlExecute(sql);
        }

        /// <summary>
        /// Builds the site-relative page path for a commented item. IDs starting with "P" map to
        /// /SuitInfo/, and all others map to /ProductInfo/; for example, P123 gives
        /// /SuitInfo/P123.html. An empty ID gives "".
        /// </summary>
        public static string ProductComments_List(string ProductID)
        {
            string str = "";
            if ((ProductID != "") && (ProductID.Length > 0))
            {
                if (ProductID.Substring(0, 1) == "P")
                {
                    return (str = "/SuitInfo/" + ProductID + ".html");
                }
                str = "/ProductInfo/" + ProductID + ".html";
            }
            return str;
        }

        /// <summary>
        /// Returns one fixed display label for 0 and another for every other value.
        /// </summary>
        public static string ProductComment_IsOff(int IsOff)
        {
            string str = "";
            if (IsOff == 0)
            {
                return (str = "显示");
            }
            return (str = "屏蔽");
        }

        /// <summary>
        /// Returns the first label only for 0 and the second for every other value.
        /// </summary>
        public static string ProductComment_IsRe(int IsRe)
        {
            string str = "";
            if (IsRe == 0)
            {
                return (str = "否");
            }
            return (str = "是");
        }

        /// <summary>
        /// Unlike ProductComment_IsRe, this takes a string and returns the first label only for
        /// exactly "1". Any other text, including "0" or "true", gets the second label.
        /// </summary>
        public static string ProductComment_IsHot(string IsHot)
        {
            string str = "";
            if (IsHot == "1")
            {
                return (str = "是");
            }
            return (str = "否");
        }

        public static bool Update_SelfSuit_Intro(string SuitCode, string Intro)
        {
            bool flag = false;
            // The SET text is built directly, with a null Intro treated as empty and each single
            // quote doubled so the value stays inside the quoted literal.
            string text = "Text ='" + (Intro ?? "").Replace("'", "''") + "'";
            string strWhere = "SelfCode='" + StringOper.SqlSafeString(SuitCode, true) + "'";
            if (Selnotec.www.DatasInfo.DataLayer.DBOper.SP_SelfSuit.Update(text, strWhere) > 0)
            {
                flag = true;
            }
            return flag;
        }

        public static DataTable Select_SelfSuit_(string SuitCode)
        {
            string sql = "Select * from SP_SelfSuit Where SelfCode='" + StringOper.SqlSafeString(SuitCode, true) + "'";
            return new SqlConn().sqlExecute(sql);
        }

        /// <summary>
        /// Returns ForOrder from the first Clothes row with the product code. Returns 0 when the
        /// code is empty or no row matches; a DBNull in that column would make Convert.ToInt32
        /// throw.
        /// </summary>
        public static int Check_ForOrder(string ProductCode)
        {
            int num = 0;
            if (ProductCode != "")
            {
                string strWhere = "ProductCode='" + StringOper.SqlSafeString(ProductCode, true) + "'";
                DataTable table = Selnotec.www.DatasInfo.DataLayer.DBOper.Clothes.Select(strWhere);
                if ((table != null) && (table.Rows.Count > 0))
                {
                    num = Convert.ToInt32(table.Rows[0]["ForOrder"]);
                }
            }
            return num;
        }

        /// <summary>
        /// Appends one order row to the caller's table, copying the item's fields from a suit row.
        /// The target table must already define ClothesCode, ProductName, OrderAmount, VPrice,
        /// Unit, Price, PForOrder and Size. Here OrderAmount is read from the source column Amount,
        /// and any DBNull in the converted columns throws.
        /// </summary>
        public static void ControlForOrder_Suit(ref DataTable table, DataRow dr)
        {
            DataRow row = table.NewRow();
            row["ClothesCode"] = dr["ClothesCode"].ToString();
            row["ProductName"] = dr["ProductName"].ToString();
            row["OrderAmount"] = Convert.ToInt32(dr["Amount"]);
            row["VPrice"] = Convert.ToDouble(dr["VPrice"]);
            row["Unit"] = dr["Unit"].ToString();
            row["Price"] = Convert.ToDouble(dr["Price"]);
            row["PForOrder"] = Convert.ToInt32(dr["PForOrder"]);
            row["Size"] = dr["Size"].ToString();
            table.Rows.Add(row);
        }

        /// <summary>
        /// Same as ControlForOrder_Suit for a self-made suit row, with three differences.
        /// OrderAmount is read directly, Price takes DiscountPrice, and a DBNull PForOrder becomes
        /// 0. The target table also needs a ProductCode column.
        /// </summary>
        public static void ControlForOrder_SelfSuit(ref DataTable table, DataRow dr)
        {
            DataRow row = table.NewRow();
            row["ClothesCode"] = dr["ClothesCode"].ToString();
            row["ProductName"] = dr["ProductName"].ToString();
            row["OrderAmount"] = Convert.ToInt32(dr["OrderAmount"]);
            row["VPrice"] = Convert.ToDouble(dr["VPrice"]);
            row["Unit"] = dr["Unit"].ToString();
            row["Price"] = Convert.ToDouble(dr["DiscountPrice"]);
            row["PForOrder"] = dr["PForOrder"] is DBNull ? 0 : Convert.ToInt32(dr["PForOrder"]);
            row["Size"] = dr["Size"].ToString();
            // If the product-code lookup throws, the row is still added, with ProductCode left at
            // its default.
            try
            {
                row["ProductCode"] = Selnotec.www.DatasInfo.DataLayer.DBOper.Clothes.GetProductCodeByClothesCode(dr["ClothesCode"].ToString());
            }
            catch { }
            table.Rows.Add(row);
        }

        /// <summary>
        /// Stores the chosen warehouse code in a 30-day cookie. When the request host contains the
        /// configured substring, the cookie domain is widened so that subdomains share it. Requires
        /// HttpContext.Current.
        /// </summary>
        public static void HouseCode_setCookie(string HouseCode)
        {
            HttpCookie cookie = new HttpCookie("HouseCode");
            if (HttpContext.Current.Request.Url.Host.IndexOf("shop.example") > -1)
            {
                cookie.Domain = ".shop.example";
            }
            cookie.Expires = DateTime.Now.AddDays(30.0);
            cookie.Value = HouseCode;
            HttpContext.Current.Response.Cookies.Add(cookie);
        }

        /// <summary>
        /// Returns the warehouse code from the HouseCode cookie, or "0101" when the cookie is
        /// missing or has no values.
        /// </summary>
        public static string HouseCode_GetCookie()
        {
            string str = "0101";
            HttpCookie cookie = HttpContext.Current.Request.Cookies["HouseCode"];
            if ((cookie != null) && (cookie.Values.Count > 0))
            {
                str = Convert.ToString(cookie.Value);
            }
            return str;
        }

        public static void Update_ForOrder_Log(long FormCode, int UserID)
        {
            // Stamps FormCode on the user's log rows added since midnight today. The date is
            // embedded through DateTime's default string conversion, so the database must parse
            // that format.
            string sql = "update ForOrder_log set FormCode=" + FormCode + " where UserID=" + UserID + " and AddTime>'" + DateTime.Now.Date + "'";
            new SqlConn().sqlUpdate(sql);
        }

        /// <summary>
        /// Inserts one ForOrder_Log per row, reading Price, ClothesCode and OrderAmount, which are
        /// the columns the ControlForOrder methods fill. Every entry gets the same HouseCode,
        /// UserID and current time. A null or empty table inserts nothing.
        /// </summary>
        public static void ForOrder_Log(DataTable table, string HouseCode, int UserID)
        {
            if ((table != null) && (table.Rows.Count > 0))
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    Selnotec.www.DatasInfo.DataLayer.DataClasses.ForOrder_Log log = new Selnotec.www.DatasInfo.DataLayer.DataClasses.ForOrder_Log();
                    log.HouseCode = StringOper.SqlSafeString(HouseCode, true);
                    log.Price = Convert.ToDouble(table.Rows[i]["Price"]);
                    log.ProductCode = table.Rows[i]["ClothesCode"].ToString();
                    log.UserID = UserID;
                    // A DBNull amount converts to "" through ToString, so both missing and empty
                    // amounts are logged as 1.
                    if ((table.Rows[i]["OrderAmount"] != null) && (table.Rows[i]["OrderAmount"].ToString() != ""))
                    {
                        log.Amount = Convert.ToInt32(table.Rows[i]["OrderAmount"]);
                    }
                    else
                    {
                        log.Amount = 1;
                    }
                    log.AddTime = DateTime.Now;
                    Selnotec.www.DatasInfo.DataLayer.DBOper.ForOrder_Log.Insert(log);
                }
            }
        }

        /// <summary>
        /// Returns the stock count of one clothes item in one warehouse from Storage. Returns 0
        /// when either input is empty or no row exists.
        /// </summary>
        public static int select_api_ForOrder(string Clothes, string HouseCode)
        {
            int num = 0;
            if ((Clothes != "") && (HouseCode != ""))
            {
                string sql = "select ForOrder from Storage where ProductCode='" + StringOper.SqlSafeString(Clothes, true) + "' and HouseCode='" + StringOper.SqlSafeString(HouseCode, true) + "'";
                DataTable table = new SqlConn().sqlExecute(sql);
                if ((table != null) && (table.Rows.Count > 0))
                {
                    num = Convert.ToInt32(table.Rows[0]["ForOrder"]);
                }
            }
            return num;
        }

        public static DataTable GetAttributeData(string str_ProductCode)
        {
            // The right outer join keeps property rows even when no product link matches, but the
            // WHERE on ProductCode then keeps only the linked ones.
            string str = "SELECT w_ProductsAndCategorys.PCID, w_CategoryProperty.CPNameCN, w_CategoryProperty.CPID";
            str = str + " FROM w_ProductsAndCategorys RIGHT OUTER JOIN w_CategoryProperty ON w_ProductsAndCategorys.PCID = w_CategoryProperty.PCID ";
            str = str + " WHERE ProductCode='" + StringOper.SqlSafeString(str_ProductCode, true) + "'";
            return new SqlConn().sqlExecute(str);
        }

        public static DataTable GetCatgoryNameByID(string str_CategoryID)
        {
            string str = "SELECT CategoryName FROM w_ProductCategorys";
            str = str + " WHERE PCID='" + StringOper.SqlSafeString(str_CategoryID, true) + "'";
            return new SqlConn().sqlExecute(str);
        }

        public static DataTable GetProductName(string str_ProductID)
        {
            string str = "SELECT ProductName FROM Product";
            str = str + " WHERE ProductCode='" + StringOper.SqlSafeString(str_ProductID, true) + "'";
            return new SqlConn().sqlExecute(str);
        }

        public static DataTable GetAttributeValueByID(string str_AttributeID)
        {
            string str = "SELECT CPVID,CPVname FROM w_CateProValue";
            str = str + " WHERE CPID='" + StringOper.SqlSafeString(str_AttributeID, true) + "'";
            return new SqlConn().sqlExecute(str);
        }

        public static DataTable GetAttributeByProID(string str_ProductCode)
        {
            string str = "SELECT CPVID FROM w_ProCatePro";
            str = str + " WHERE ProductCode='" + StringOper.SqlSafeString(str_ProductCode, true) + "'";
            return new SqlConn().sqlExecute(str);
        }

        /// <summary>
        /// Adds a pre-sale mark stamped with the current time. Returns true only when exactly one
        /// row is inserted; any exception from sqlUpdate is caught and reported as false.
        /// </summary>
        public static bool SetPreSale(string ProductCode)
        {
            string commandText = "INSERT INTO w_PreSale (ProductCode,AddTime) VALUES (@ProductCode,@AddTime)";
            SqlCommand sqlInfo = new SqlCommand(commandText);
            sqlInfo.Parameters.Add("@ProductCode", SqlDbType.NVarChar, 20).Value = ProductCode;
            sqlInfo.Parameters.Add("@AddTime", SqlDbType.DateTime).Value = DateTime.Now;
            try
            {
                return (new SqlConn().sqlUpdate(sqlInfo) == 1);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true only when exactly one row is deleted. Deleting none or several rows, or an
        /// exception, gives false, even though the delete itself still runs.
        /// </summary>
        public static bool DelPreSale(string ProductCode)
        {
            SqlCommand sqlInfo = new SqlCommand("DELETE FROM w_PreSale WHERE ProductCode=@ProductCode");
            sqlInfo.Parameters.Add("@ProductCode", SqlDbType.NVarChar, 20).Value = ProductCode;
            try
            {
                return (new SqlConn().sqlUpdate(sqlInfo) == 1);
            }
            catch
            {
                return false;
            }
        }

        public static DataTable getsuitproduct(string productcode)
        {
            // Returns the sizes of one non-duanma, live product with price, main type-0 photo and
            // ForOrder taken from the first Storage row for each item. The code is bound with a
            // length of 15.
            SqlCommand sqlInfo = new SqlCommand("select a.ProductCode,b.ProductName,a.ClothesCode,a.color,b.vprice,b.price,a.size,(Select top 1 PhotoPath From w_ProductPhotos(nolock) where PhotoType=0 and ProductCode=a.ProductCode) as image,(select top 1 ForOrder from Storage(nolock) where ProductCode=a.ClothesCode) as ForOrder from clothes(nolock) as a inner join Product(nolock) as b on(a.ProductCode=b.ProductCode) where b.ProductCode=@ProductCode and isduanma=0 and b.isoff=0");
            sqlInfo.Parameters.Add("@ProductCode", SqlDbType.NVarChar, 15).Value = StringOper.SqlSafeString(productcode, true);
            return new SqlConn().sqlExecute(sqlInfo);
        }

        public static DataTable getsuitcolorphoto(string SuitCode, string ProductCode)
        {
            // The first join condition keeps photos whose ProductID starts with the suit detail's
            // product code. The substring test then keeps only details whose code is a prefix of
            // the given ProductCode. At most 18 rows are returned, in no set order.
            SqlCommand sqlInfo = new SqlCommand("select top 18 a.Url,a.ProductID from w_Product_Color_Photo(nolock) as a inner join SP_SelfDetail(nolock) as b on(a.ProductID like cast(b.ProductCode as nvarchar)+'%') where b.SelfCode=@SuitCode and substring(@ProductCode,1,len(b.ProductCode))=b.ProductCode");
            sqlInfo.Parameters.Add("@SuitCode", SqlDbType.NVarChar, 15).Value = StringOper.SqlSafeString(SuitCode, true);
            sqlInfo.Parameters.Add("@ProductCode", SqlDbType.NVarChar, 15).Value = StringOper.SqlSafeString(ProductCode, true);
            return new SqlConn().sqlExecute(sqlInfo);
        }

        public static DataTable getsuitcolorphoto_V3_1(string SuitCode, string ProductCode)
        {
            DataTable table = null;
            // The command text is the name of a stored procedure. ExecProcedures on a read-only
            // SqlConns runs it.
            SqlCommand command = new SqlCommand("w_getsuitcolorphoto_V3_1");
            command.Parameters.Add("@SuitCode", SqlDbType.NVarChar, 15).Value = StringOper.SqlSafeString(SuitCode, true);
            command.Parameters.Add("@ProductCode", SqlDbType.NVarChar, 15).Value = StringOper.SqlSafeString(ProductCode, true);
            SqlConns conns = new SqlConns();
            conns.isReadOnly = 1;
            object[] objArray = null;
            // Errors from the call are swallowed so that SqlClose always runs. A failed call
            // leaves objArray null, and the next block then yields null.
            try
            {
                objArray = conns.ExecProcedures(command);
            }
            catch
            {
            }
            conns.SqlClose();
            // The first result object must be a DataSet. Any failure here, including a null or
            // empty result, makes the method return null.
            try
            {
                DataSet set = (DataSet)objArray[0];
                table = set.Tables[0];
            }
            catch { }
            return table;
        }

        /// <summary>
        /// Paging wrapper that hands all arguments to Proc.w_Product.GetProductForNotice and passes
        /// its record count back through recordCount.
        /// </summary>
        public static DataTable GetProductForNotice(int pcid, int pageIndex, int pageSize, out int recordCount)
        {
            return Selnotec.www.DatasInfo.Proc.w_Product.GetProductForNotice(pcid, pageIndex, pageSize, out recordCount);
        }

        /// <summary>
        /// Runs one query per category group and returns a DataSet with one table per pcids entry,
        /// in the same order. Each query takes up to `top` live, shown styles' products in those
        /// categories that have a live clothes item matching the size condition, newest
        /// LatestIsOnTime first. The rows carry photos, a rating summary and a count of shown
        /// assessments.
        /// </summary>
        public static System.Data.DataSet GetTopNByPCIDAndSize(string[] pcids, int top, string[] sizeFilters)
        {
            System.Data.DataSet ds = new DataSet();
            // Placeholders: {0} is the row limit, {1} a ready-made PCID list for the IN clause,
            // and {2} a complete boolean condition on Clothes columns. All three are inserted as
            // raw text.
            string sql = @"SELECT DISTINCT TOP {0} Style.StyleID,p.ProductCode,ProductName,Price,p.sprice,VPrice,SalesFlag,f.PhotoPath,LatestIsOnTime,s.PhotoPath AS mainpath,nsas.Colligation,y.acount FROM 
dbo.Product(NOLOCK) p
INNER JOIN 
(
	SELECT dbo.N_Style_Infomation.StyleID,ProductCode FROM dbo.N_Style_Product(NOLOCK)
	INNER JOIN dbo.N_Style_Infomation(NOLOCK)
	ON dbo.N_Style_Product.StyleID = dbo.N_Style_Infomation.StyleID AND IsOff=0 AND IsShow=1
)Style ON Style.ProductCode = p.ProductCode AND p.IsOff=0 AND LatestIsOnTime IS NOT NULL
inner join
(
	SELECT StyleID FROM dbo.N_Style_Category(NOLOCK)
	INNER JOIN
	(
		SELECT w_P_PCID pcid FROM dbo.w_CateSelect 
		WHERE PCID in ({1})
	)PCIDS ON PCIDS.pcid = dbo.N_Style_Category.PCID
)nsc ON nsc.StyleID = Style.StyleID
INNER JOIN
(
	SELECT DISTINCT ProductCode FROM dbo.Clothes
	WHERE dbo.Clothes.IsOff = 0
	AND ({2})
)c ON p.ProductCode = c.ProductCode
left join w_ProductPhotos(nolock) as f on(p.ProductCode=f.ProductCode and f.PhotoType=1 and f.ismain=1)
LEFT JOIN w_ProductPhotos (NOLOCK) AS s ON ( p.ProductCode = s.ProductCode
                                                              AND s.PhotoType = 0
                                                              AND s.ismain = 1
                                                              )
LEFT JOIN N_Style_Assess_Statistics (NOLOCK) nsas ON Style.styleid = nsas.styleid
LEFT JOIN ( SELECT  COUNT(*) AS acount ,
                                                        styleid
                                                FROM    N_Style_Assess (NOLOCK) t
                                                        INNER JOIN N_style_product (NOLOCK) l ON ( t.productCode = l.productCode
                                                              AND t.IsShow = 1
                                                              )
                                                GROUP BY styleid
                                              ) y ON y.styleid = Style.styleid
ORDER BY LatestIsOnTime DESC
";
            // One SqlConns serves every query in the loop and is closed once after the last one.
            SqlConns conns=new SqlConns();
            for(int i=0;i<pcids.Length;i++)
            {
                System.Data.DataTable dt = new DataTable();
                try
                {
                    // sizeFilters is indexed in parallel with pcids, so it must have at least as
                    // many entries. If a query fails, an empty table is still added so that table
                    // i keeps matching pcids[i].
                    dt = conns.sqlExecute(string.Format(sql, top, pcids[i], sizeFilters[i]));
                }
                catch { }
                ds.Tables.Add(dt);
            }
            conns.SqlClose();
            return ds;
        }

        /// <summary>
        /// 获取单品弹出框的信息
        /// </summary>
        /// <param name="productCodes">产品代码带引号分开</param>
        /// <returns></returns>
        public static System.Data.DataTable GetProductPopInfo(string productCodes)
        {
            DataTable dt = new System.Data.DataTable();
            string sql = @"SELECT p.ProductCode,ProductName,Price,p.sprice,VPrice,SalesFlag,f.PhotoPath,s.PhotoPath AS mainpath,nsas.Colligation,y.acount,nsp.StyleID FROM 
dbo.Product(NOLOCK) p
INNER JOIN N_style_product nsp ON p.ProductCode = nsp.ProductCode AND p.ProductCode IN ({0})
left join w_ProductPhotos(nolock) as f on(p.ProductCode=f.ProductCode and f.PhotoType=1 and f.ismain=1)
LEFT JOIN w_ProductPhotos (NOLOCK) AS s ON ( p.ProductCode = s.ProductCode
                                                              AND s.PhotoType = 0
                                                              AND s.ismain = 1
                                                              )
LEFT JOIN N_Style_Assess_Statistics (NOLOCK) nsas ON nsp.styleid = nsas.styleid
LEFT JOIN ( SELECT  COUNT(*) AS acount ,
                                                        styleid
                                                FROM    N_Style_Assess (NOLOCK) t
                                                        INNER JOIN N_style_product (NOLOCK) l ON ( t.productCode = l.productCode
                                                              AND t.IsShow = 1
                                                              )
                                                GROUP BY styleid
                                              ) y ON y.styleid = nsp.styleid";
            // A null input is treated as empty. Each comma-separated code is trimmed, and blank
            // entries are skipped.
            string[] codes = (productCodes ?? "").Split(',');
            string[] names = new string[codes.Length];
            int count = 0;
            SqlCommand sqlInfo = new SqlCommand();
            for (int i = 0; i < codes.Length; i++)
            {
                string code = codes[i].Trim();
                if (code == "")
                {
                    continue;
                }
                // When a code is wrapped in single quotes, the quotes are removed and doubled
                // inner quotes are reduced to one. This lets the method accept the quoted list the
                // summary describes and still bind the plain value.
                if (code.Length >= 2 && code.StartsWith("'") && code.EndsWith("'"))
                {
                    code = code.Substring(1, code.Length - 2).Replace("''", "'");
                }
                // The parameter name uses the original index i, so skipped blanks leave gaps. For
                // example, "'A',,'B'" binds @pc0 and @pc2, and count keeps the names array
                // compact.
                string name = "@pc" + i;
                sqlInfo.Parameters.AddWithValue(name, code);
                names[count++] = name;
            }
            // With no usable code, an empty table is returned without querying, because an empty
            // IN () list would not be valid SQL.
            if (count == 0)
            {
                return dt;
            }
            // Only the parameter names go into the SQL text; the code values are bound through the
            // parameters. If the query throws, the empty table created at the start is returned.
            sqlInfo.CommandText = string.Format(sql, string.Join(",", names, 0, count));
            try
            {
                dt = new Selnotec.PMethod.Sql.SqlConn().sqlExecute(sqlInfo);
            }
            catch { }
            return dt;
        }

    }
}
