/*
 * Reads product data: details, list rows, properties, photos, sales ranking, purchase-limit and
 * pre-sale flags, and style reviews. Each method builds one parameterized SqlCommand, often a
 * batch of several statements, from shared SQL fragments: membership in a category or any of its
 * subcategories via w_CateSelect, the list and main photo, and units sold. It then runs the
 * command either through Fill, which returns every result set in a DataSet, or through
 * SqlConn.sqlExecute, which returns one DataTable. Paged queries run two statements: the first
 * stores the total in the output parameter @RecordCount, and the second numbers rows with
 * row_number() and keeps one page, so the total can be read only after execution. Lists of codes
 * or IDs are handed to ParameterList.In or AddIntParameters together with the command and a name
 * prefix, and only the fragment they return goes into the SQL text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.Proc
{
    /// <summary>
    /// 商品查询：详情、列表、属性、图片、限购、促销信息
    /// </summary>
    public static class w_Product
    {
        /// <summary>
        /// 商品属于分类 @PCID 或其下级分类（w_CateSelect 为分类树的闭包）
        /// </summary>
        private const string InCategory =
            "exists (select 1 from w_ProductsAndCategorys pc where pc.ProductCode=p.ProductCode"
            + " and (pc.PCID=@PCID or pc.PCID in (select w_P_PCID from w_CateSelect where PCID=@PCID)))";

        /// <summary>
        /// 商品的主列表图（PhotoType=1）
        /// </summary>
        private const string ListPhoto =
            "(select top 1 PhotoPath from w_ProductPhotos where ProductCode=p.ProductCode and PhotoType=1 order by IsMain desc,PhotoSort,PhotoID)";

        /// <summary>
        /// 商品的主图（PhotoType=0）
        /// </summary>
        private const string MainPhoto =
            "(select top 1 PhotoPath from w_ProductPhotos where ProductCode=p.ProductCode and PhotoType=0 order by IsMain desc,PhotoSort,PhotoID)";

        /// <summary>
        /// 商品的销量：订单明细的件数（明细的 ProductCode 为货号或商品编号）
        /// </summary>
        private const string SaleNum =
            "(select isnull(sum(od.OrderAmount),0) from OrderDetail od left join Clothes oc on oc.ClothesCode=od.ProductCode"
            + " where isnull(oc.ProductCode,od.ProductCode)=p.ProductCode)";

        /// <summary>
        /// 列表显示的商品列
        /// </summary>
        private const string ListColumns =
            "p.ProductCode,p.ProductName,p.Unit,p.VPrice,p.Price,isnull(p.SPrice,0) as SPrice,p.SalesFlag,p.IsDuanMa,p.IsClear,p.IsPoint,p.LatestIsOnTime,"
            + ListPhoto + " as PhotoPath," + MainPhoto + " as MainPath";

        /// <summary>
        /// 查询商品所有数据
        /// </summary>
        /// <param name="productCode">商品编号</param>
        /// <returns>
        /// [0] 商品（Product 全部列，及 RootName、CategoryName、Brand、PhotoPath 主图、StyleID）；
        /// [1] 在售货品（ClothesCode,ProductCode,Color,Size,ForOrder,Storage）；
        /// [2] 全部图片（w_ProductPhotos，按 PhotoType、IsMain desc、PhotoSort）
        /// </returns>
        public static DataSet getProductInfo(string productCode)
        {
            // Three statements, read back as tables 0, 1 and 2 in this order. The left joins keep
            // the product row when its dictionary, category or brand row is missing. When a
            // product sits in several styles, the one with the highest SortVal is reported as
            // StyleID. Only SKUs that are not off sale and are shown are listed.
            SqlCommand cmd = new SqlCommand(
                "select p.*,b.RootName,c.CategoryName,d.Brand," + MainPhoto + " as PhotoPath,"
                + "(select top 1 StyleID from N_Style_Product where ProductCode=p.ProductCode order by SortVal desc) as StyleID"
                + " from Product p left join DictProduct b on b.RootCode=p.RootCode"
                + " left join DictCategory c on c.RootCode=p.RootCode and c.CategoryCode=p.DirCode"
                + " left join Brand d on d.BrandID=p.BrandID"
                + " where p.ProductCode=@ProductCode;"
                + " select ClothesCode,ProductCode,Color,Size,ForOrder,Storage from Clothes"
                + " where ProductCode=@ProductCode and IsOff=0 and IsShow=1 order by ClothesCode;"
                + " select PhotoID,ProductCode,PhotoPath,PhotoType,IsMain,PhotoSort from w_ProductPhotos"
                + " where ProductCode=@ProductCode order by PhotoType,IsMain desc,PhotoSort,PhotoID");
            // A null code is sent as an empty string so the parameter always has a value.
            cmd.Parameters.Add("@ProductCode", SqlDbType.NVarChar, 15).Value = productCode ?? "";
            return Fill(cmd);
        }

        /// <summary>
        /// 获取商品信息，列表里显示
        /// </summary>
        /// <param name="productCode">商品编号</param>
        /// <returns>[0] 商品（列表列，PhotoPath 列表图、MainPath 主图）；[1] 在售货品（ClothesCode,Color,Size,ForOrder）</returns>
        public static DataSet getProInfoOnList(string productCode)
        {
            // Uses the same list columns as the paged queries; the SKU result set here leaves out
            // ProductCode and Storage.
            SqlCommand cmd = new SqlCommand(
                "select " + ListColumns + " from Product p where p.ProductCode=@ProductCode;"
                + " select ClothesCode,Color,Size,ForOrder from Clothes"
                + " where ProductCode=@ProductCode and IsOff=0 and IsShow=1 order by ClothesCode");
            cmd.Parameters.Add("@ProductCode", SqlDbType.NVarChar, 15).Value = productCode ?? "";
            return Fill(cmd);
        }

        /// <summary>
        /// 按编号取一组商品（浏览记录）
        /// </summary>
        /// <param name="productCodes">逗号分隔的商品编号，可带单引号，如 'A','B'</param>
        /// <returns>[0] 在售的这些商品（列表列）</returns>
        public static DataSet UserAlsoBuy(string productCodes)
        {
            SqlCommand cmd = new SqlCommand();
            // ParameterList.Split turns the comma-separated codes into items and In adds them to
            // cmd under the @pc prefix. The fragment it returns is appended right after
            // p.ProductCode, so it carries its own comparison. Only products not off sale are
            // returned.
            string inCodes = ParameterList.In(cmd, "@pc", ParameterList.Split(productCodes));
            cmd.CommandText = "select " + ListColumns + " from Product p where p.IsOff=0 and p.ProductCode" + inCodes;
            return Fill(cmd);
        }

        /// <summary>
        /// 购买该商品的用户还买了：与它同在订单中的其他在售商品，按同买的订单数多到少
        /// </summary>
        /// <param name="productCode">商品编号</param>
        /// <param name="listNum">最多条数</param>
        /// <returns>[0] 商品（列表列及 BuyCount 同买订单数）</returns>
        public static DataSet UserAlsoBuy_(string productCode, int listNum)
        {
            // Order lines store either a SKU or a product code, so each side maps a SKU through
            // Clothes to its product and keeps the raw code when no SKU matches. Lines are paired
            // by order number, the given product itself is excluded, and count(distinct FormCode)
            // counts each order once. If product B is in orders F1 and F2 together with the given
            // product, even in two sizes in F1, its BuyCount is 2.
            SqlCommand cmd = new SqlCommand(
                "select top (@ListNum) " + ListColumns + ",t.BuyCount from"
                + " (select isnull(c2.ProductCode,o2.ProductCode) as ProductCode,count(distinct o2.FormCode) as BuyCount"
                + " from OrderDetail o1 left join Clothes c1 on c1.ClothesCode=o1.ProductCode"
                + " inner join OrderDetail o2 on o2.FormCode=o1.FormCode"
                + " left join Clothes c2 on c2.ClothesCode=o2.ProductCode"
                + " where isnull(c1.ProductCode,o1.ProductCode)=@ProductCode and isnull(c2.ProductCode,o2.ProductCode)<>@ProductCode"
                + " group by isnull(c2.ProductCode,o2.ProductCode)) t"
                + " inner join Product p on p.ProductCode=t.ProductCode"
                + " where p.IsOff=0 order by t.BuyCount desc,p.LatestIsOnTime desc,p.ProductCode");
            // SQL Server rejects a negative TOP value, so negatives become 0, which returns no
            // rows.
            cmd.Parameters.Add("@ListNum", SqlDbType.Int).Value = Math.Max(listNum, 0);
            cmd.Parameters.Add("@ProductCode", SqlDbType.NVarChar, 15).Value = productCode ?? "";
            return Fill(cmd);
        }

        /// <summary>
        /// 依据类别ID查询商品：该分类及其下级分类的在售商品，新上架的在前
        /// </summary>
        /// <param name="cateID">分类 w_ProductCategorys.PCID</param>
        /// <returns>[0] 商品（列表列）</returns>
        public static DataSet getProductByCate(int cateID)
        {
            // @PCID feeds InCategory, so products in any subcategory of cateID are included; the
            // newest on-shelf time comes first and the product code breaks ties.
            SqlCommand cmd = new SqlCommand(
                "select " + ListColumns + " from Product p where p.IsOff=0 and " + InCategory
                + " order by p.LatestIsOnTime desc,p.ProductCode");
            cmd.Parameters.Add("@PCID", SqlDbType.Int).Value = cateID;
            return Fill(cmd);
        }

        /// <summary>
        /// 多条件分页查询商品
        /// </summary>
        /// <param name="paras">@PCID,@IndexPage,@PageSize,@RecordCount(输入输出),@OrderType,@SearchWord,@CateList,@MinPrice,@MaxPrice,@IsDuanMa,@IsClear,@IsPoint</param>
        /// <returns>[0] 当前页商品（RowNo 及列表列、SaleNum 销量）</returns>
        public static DataSet getProductsByCate(SqlParameter[] paras)
        {
            int recordCount;
            // The total is discarded here, but @RecordCount is still written back to the caller's
            // parameter object.
            return getProductsByCate(paras, out recordCount);
        }

        /// <summary>
        /// 多条件分页查询商品。
        /// @PCID 大于 0 时限于该分类及其下级分类；@SearchWord 匹配名称或编号开头；@CateList 为逗号分隔的属性值 CPVID，商品须全部具有；
        /// @MinPrice/@MaxPrice 大于 0 时限定销售价；@IsDuanMa/@IsClear/@IsPoint 为 1 时只要断码/甩卖/积分商品。
        /// @OrderType：0 新上架在前，1 价格从低到高，2 价格从高到低，3 销量从高到低。
        /// </summary>
        /// <param name="paras">参数同上</param>
        /// <param name="recordCount">符合条件的商品总数（同时写回 @RecordCount）</param>
        /// <returns>[0] 当前页商品（RowNo 及列表列、SaleNum 销量）</returns>
        public static DataSet getProductsByCate(SqlParameter[] paras, out int recordCount)
        {
            SqlCommand cmd = new SqlCommand();
            // Every name used in the SQL below must be in paras: @PCID, @OrderType, @SearchWord,
            // @MinPrice, @MaxPrice, @IsDuanMa, @IsClear, @IsPoint, @CateList, @IndexPage,
            // @PageSize and @RecordCount. A missing one fails either at the name lookups below or
            // when SQL Server runs the batch.
            foreach (SqlParameter p in paras)
            {
                // SqlClient does not send a parameter whose Value is null, and the query then
                // fails. DBNull.Value sends SQL NULL, which each filter below treats as switched
                // off.
                if (p.Value == null)
                    p.Value = DBNull.Value;
                cmd.Parameters.Add(p);
            }
            SqlParameter count = cmd.Parameters["@RecordCount"];
            // The caller's input value is ignored: the count is reset to 0 and the batch
            // overwrites it.
            count.Direction = ParameterDirection.InputOutput;
            count.Value = 0;
            // ToInt maps null and DBNull to 0, so a missing page number becomes page 1 and a
            // missing size becomes 40; a non-numeric string still makes Convert throw.
            if (ToInt(cmd.Parameters["@IndexPage"].Value) < 1)
                cmd.Parameters["@IndexPage"].Value = 1;
            if (ToInt(cmd.Parameters["@PageSize"].Value) < 1)
                cmd.Parameters["@PageSize"].Value = 40;

            // Each filter is written as (switch off or condition), so a NULL or non-positive value
            // disables it. The search word matches a name containing it anywhere or a code
            // starting with it.
            string where = "p.IsOff=0"
                + " and (isnull(@PCID,0)<=0 or " + InCategory + ")"
                + " and (isnull(@SearchWord,'')='' or p.ProductName like '%'+@SearchWord+'%' or p.ProductCode like @SearchWord+'%')"
                + " and (isnull(@MinPrice,0)<=0 or p.Price>=@MinPrice)"
                + " and (isnull(@MaxPrice,0)<=0 or p.Price<=@MaxPrice)"
                + " and (isnull(@IsDuanMa,0)<>1 or p.IsDuanMa=1)"
                + " and (isnull(@IsClear,0)<>1 or p.IsClear=1)"
                + " and (isnull(@IsPoint,0)<>1 or p.IsPoint=1)";
            List<string> cpvNames = new List<string>();
            object cateList = cmd.Parameters["@CateList"].Value;
            // Convert.ToString turns DBNull into an empty string, so a missing list adds no
            // filter. Items that are not positive integers are skipped: "12, x,0,15" gives
            // @cpv0=12 and @cpv1=15.
            foreach (string s in Convert.ToString(cateList).Split(','))
            {
                int cpvid;
                if (int.TryParse(s.Trim(), out cpvid) && cpvid > 0)
                {
                    string name = "@cpv" + cpvNames.Count;
                    cmd.Parameters.Add(name, SqlDbType.Int).Value = cpvid;
                    cpvNames.Add(name);
                }
            }
            // The product must have every listed value: the number of distinct matching CPVIDs it
            // has must equal the number of values. With 12 and 15, a product holding 12, 15 and 20
            // counts 2 and passes, while one holding only 12 counts 1 and is dropped.
            if (cpvNames.Count > 0)
            {
                where += " and (select count(distinct CPVID) from w_ProCatePro where ProductCode=p.ProductCode and CPVID in ("
                    + string.Join(",", cpvNames.ToArray()) + "))=" + cpvNames.Count;
            }

            // The first statement returns no rows and only sets @RecordCount, so table 0 is the
            // page. In row_number(), each CASE yields NULL for every row unless its @OrderType
            // matches, so only the chosen key sorts: 1 sorts by price ascending, 2 by price
            // descending and 3 by units sold descending. For 0 or any other value, on-shelf time
            // and code decide. Page 3 with size 40 keeps RowNo 81 to 120. SQL Server requires the
            // semicolon before WITH.
            cmd.CommandText = "select @RecordCount=count(*) from Product p where " + where + ";"
                + " with t as (select row_number() over (order by"
                + " case when @OrderType=1 then p.Price end,"
                + " case when @OrderType=2 then p.Price end desc,"
                + " case when @OrderType=3 then " + SaleNum + " end desc,"
                + " p.LatestIsOnTime desc,p.ProductCode) as RowNo,"
                + ListColumns + "," + SaleNum + " as SaleNum from Product p where " + where + ")"
                + " select * from t where RowNo between (@IndexPage-1)*@PageSize+1 and @IndexPage*@PageSize order by RowNo";
            DataSet ds = Fill(cmd);
            // This is read after execution, when the batch has set the output value.
            recordCount = ToInt(count.Value);
            // 放开调用方的参数，使其可再加入别的命令
            cmd.Parameters.Clear();
            return ds;
        }

        /// <summary>
        /// 查询商品属性
        /// </summary>
        /// <param name="productCode">商品编号</param>
        /// <returns>[0] 属性及取值（CPID,CPNameCN,CPVID,CPVname）</returns>
        public static DataSet getProperty(string productCode)
        {
            // Returns one row per property value the product has, ordered by property.
            SqlCommand cmd = new SqlCommand(
                "select cp.CPID,cp.CPNameCN,cv.CPVID,cv.CPVname from w_ProCatePro pp"
                + " inner join w_CateProValue cv on cv.CPVID=pp.CPVID"
                + " inner join w_CategoryProperty cp on cp.CPID=cv.CPID"
                + " where pp.ProductCode=@ProductCode order by cp.CPID,cv.CPVID");
            cmd.Parameters.Add("@ProductCode", SqlDbType.NVarChar, 15).Value = productCode ?? "";
            return Fill(cmd);
        }

        /// <summary>
        /// 商品的全部图片
        /// </summary>
        /// <param name="productCode">商品编号</param>
        /// <returns>[0] w_ProductPhotos 的行（PhotoID,ProductCode,PhotoPath,PhotoType,IsMain,PhotoSort），按类型、主图在前、PhotoSort</returns>
        public static DataSet GetProPhotos(string productCode)
        {
            // Uses the same query and order as the third result set of getProductInfo.
            SqlCommand cmd = new SqlCommand(
                "select PhotoID,ProductCode,PhotoPath,PhotoType,IsMain,PhotoSort from w_ProductPhotos"
                + " where ProductCode=@ProductCode order by PhotoType,IsMain desc,PhotoSort,PhotoID");
            cmd.Parameters.Add("@ProductCode", SqlDbType.NVarChar, 15).Value = productCode ?? "";
            return Fill(cmd);
        }

        /// <summary>
        /// 按商品编号得到商品的所有属性内容
        /// </summary>
        /// <param name="productCodes">逗号分隔的商品编号，可带单引号</param>
        /// <returns>[0] ProductCode,CPID,CPNameCN,CPVID,CPVname</returns>
        public static DataSet GetProductsProperty(string productCodes)
        {
            SqlCommand cmd = new SqlCommand();
            // Code lists are handled as in UserAlsoBuy, but there is no off-sale filter; rows are
            // ordered by product, then property and value.
            string inCodes = ParameterList.In(cmd, "@pc", ParameterList.Split(productCodes));
            cmd.CommandText = "select pp.ProductCode,cp.CPID,cp.CPNameCN,cv.CPVID,cv.CPVname from w_ProCatePro pp"
                + " inner join w_CateProValue cv on cv.CPVID=pp.CPVID"
                + " inner join w_CategoryProperty cp on cp.CPID=cv.CPID"
                + " where pp.ProductCode" + inCodes + " order by pp.ProductCode,cp.CPID,cv.CPVID";
            return Fill(cmd);
        }

        /// <summary>
        /// 按款式获取属性（新）：款式下各商品属性值的并集
        /// </summary>
        /// <param name="styleIDs">逗号分隔的款式 ID</param>
        /// <returns>[0] StyleID,CPID,CPNameCN,CPVID,CPVname</returns>
        public static DataSet GetProductsPropertyN(string styleIDs)
        {
            SqlCommand cmd = new SqlCommand();
            string names = AddIntParameters(cmd, styleIDs, "@st");
            // When no ID parses, names is null and the clause becomes in (null), which matches no
            // row because a comparison with NULL is never true. distinct collapses a value shared
            // by several products of the same style.
            cmd.CommandText = "select distinct sp.StyleID,cp.CPID,cp.CPNameCN,cv.CPVID,cv.CPVname from N_Style_Product sp"
                + " inner join w_ProCatePro pp on pp.ProductCode=sp.ProductCode"
                + " inner join w_CateProValue cv on cv.CPVID=pp.CPVID"
                + " inner join w_CategoryProperty cp on cp.CPID=cv.CPID"
                + " where sp.StyleID in (" + (names ?? "null") + ") order by sp.StyleID,cp.CPID,cv.CPVID";
            return Fill(cmd);
        }

        /// <summary>
        /// 热门商品：分类（及下级分类）中销量最高的 10 个在售商品
        /// </summary>
        /// <param name="categoryid">分类 PCID；空或非数字时不限分类</param>
        /// <returns>列表列及 SaleNum 销量</returns>
        public static DataTable GetHotProductList(string categoryid)
        {
            int pcid;
            // An empty or non-numeric category becomes 0, which switches the category filter off.
            if (!int.TryParse((categoryid ?? "").Trim(), out pcid))
                pcid = 0;
            // The ten best sellers by SaleNum are taken from the derived table; ties go to the
            // newest on-shelf product, then the code.
            SqlCommand cmd = new SqlCommand(
                "select top 10 * from (select " + ListColumns + "," + SaleNum + " as SaleNum from Product p"
                + " where p.IsOff=0 and (@PCID<=0 or " + InCategory + ")) t"
                + " order by SaleNum desc,LatestIsOnTime desc,ProductCode");
            cmd.Parameters.Add("@PCID", SqlDbType.Int).Value = pcid;
            return new SqlConn().sqlExecute(cmd);
        }

        /// <summary>
        /// 查询限购活动：按 ID（ID 不为 "0" 时）或按名称（名称不为空时）
        /// </summary>
        /// <param name="id">限购单据号 LimitSalesID，"0" 表示不按 ID</param>
        /// <param name="name">限购名称，空表示不按名称</param>
        /// <returns>w_LimitSales 的行（LimitSalesID,Name,BeginTime,EndTime）</returns>
        public static DataTable GetLimitSale(string id, string name)
        {
            int limitSalesID;
            // An unparsable id becomes 0 and an empty name stays empty, and each disables its
            // branch. With both disabled no row is returned. With both set, any row matching
            // either is returned, so id "5" and the name of another sale give two rows.
            if (!int.TryParse((id ?? "").Trim(), out limitSalesID))
                limitSalesID = 0;
            SqlCommand cmd = new SqlCommand(
                "select LimitSalesID,Name,BeginTime,EndTime from w_LimitSales"
                + " where (@LimitSalesID<>0 and LimitSalesID=@LimitSalesID) or (@Name<>'' and Name=@Name)"
                + " order by LimitSalesID");
            cmd.Parameters.Add("@LimitSalesID", SqlDbType.Int).Value = limitSalesID;
            cmd.Parameters.Add("@Name", SqlDbType.NVarChar, 50).Value = (name ?? "").Trim();
            return new SqlConn().sqlExecute(cmd);
        }

        /// <summary>
        /// 商品在某限购活动中的明细
        /// </summary>
        /// <param name="productCode">商品编号</param>
        /// <param name="limitSalesID">限购单据号</param>
        /// <returns>w_LimitSalesDetail 的行（AutoID,LimitSalesID,ProductCode,LimitNum）</returns>
        public static DataTable GetLimitSaleDetailID(string productCode, string limitSalesID)
        {
            int id;
            // An unparsable limitSalesID becomes 0 and is still compared, not treated as a
            // wildcard.
            if (!int.TryParse((limitSalesID ?? "").Trim(), out id))
                id = 0;
            SqlCommand cmd = new SqlCommand(
                "select AutoID,LimitSalesID,ProductCode,LimitNum from w_LimitSalesDetail"
                + " where ProductCode=@ProductCode and LimitSalesID=@LimitSalesID order by AutoID");
            cmd.Parameters.Add("@ProductCode", SqlDbType.NVarChar, 15).Value = productCode ?? "";
            cmd.Parameters.Add("@LimitSalesID", SqlDbType.Int).Value = id;
            return new SqlConn().sqlExecute(cmd);
        }

        /// <summary>
        /// 商品的价格与促销信息
        /// </summary>
        /// <param name="productCodes">逗号分隔的商品编号，可带单引号</param>
        /// <returns>
        /// ProductCode,ProductName,VPrice,Price,SPrice,SalesFlag,IsDuanMa,IsClear,IsPoint,
        /// Limit（1：在进行中的限购活动里）,LimitSalesID,IsPreSale（1：预售）
        /// </returns>
        public static DataTable GetProductsPrice(string productCodes)
        {
            SqlCommand cmd = new SqlCommand();
            string inCodes = ParameterList.In(cmd, "@pc", ParameterList.Split(productCodes));
            // Shared by two subqueries: detail rows of sales running now by the database server's
            // clock, with both ends included through between.
            string limit = "from w_LimitSalesDetail d inner join w_LimitSales l on l.LimitSalesID=d.LimitSalesID"
                + " where d.ProductCode=p.ProductCode and getdate() between l.BeginTime and l.EndTime";
            // Products outside the list are not returned, and off-sale products are kept. When a
            // product is in several running sales, Limit is 1 and LimitSalesID comes from the
            // detail row with the lowest AutoID; LimitSalesID is NULL when none is running.
            // IsPreSale only checks that w_PreSale has a row for the product.
            cmd.CommandText = "select p.ProductCode,p.ProductName,p.VPrice,p.Price,isnull(p.SPrice,0) as SPrice,p.SalesFlag,p.IsDuanMa,p.IsClear,p.IsPoint,"
                + " case when exists (select 1 " + limit + ") then 1 else 0 end as Limit,"
                + " (select top 1 d.LimitSalesID " + limit + " order by d.AutoID) as LimitSalesID,"
                + " case when exists (select 1 from w_PreSale where ProductCode=p.ProductCode) then 1 else 0 end as IsPreSale"
                + " from Product p where p.ProductCode" + inCodes + " order by p.ProductCode";
            return new SqlConn().sqlExecute(cmd);
        }

        /// <summary>
        /// 上新通知的商品：分类（及下级分类）的在售商品，按上架时间新到旧分页
        /// </summary>
        /// <param name="pcid">分类 PCID，小于等于 0 不限分类</param>
        /// <param name="pageIndex">页码，从 1 起</param>
        /// <param name="pageSize">页容量</param>
        /// <param name="recordCount">商品总数</param>
        /// <returns>当前页商品（RowNo 及列表列）</returns>
        public static DataTable GetProductForNotice(int pcid, int pageIndex, int pageSize, out int recordCount)
        {
            // Products never put on shelf (NULL LatestIsOnTime) are left out. The same where text
            // serves the count and the page, so both cover the same rows.
            string where = "p.IsOff=0 and p.LatestIsOnTime is not null and (@PCID<=0 or " + InCategory + ")";
            SqlCommand cmd = new SqlCommand(
                "select @RecordCount=count(*) from Product p where " + where + ";"
                + " with t as (select row_number() over (order by p.LatestIsOnTime desc,p.ProductCode) as RowNo," + ListColumns
                + " from Product p where " + where + ")"
                + " select * from t where RowNo between (@IndexPage-1)*@PageSize+1 and @IndexPage*@PageSize order by RowNo");
            cmd.Parameters.Add("@PCID", SqlDbType.Int).Value = pcid;
            // Page defaults to 1 and size to 20 when below 1.
            cmd.Parameters.Add("@IndexPage", SqlDbType.Int).Value = pageIndex < 1 ? 1 : pageIndex;
            cmd.Parameters.Add("@PageSize", SqlDbType.Int).Value = pageSize < 1 ? 20 : pageSize;
            SqlParameter count = cmd.Parameters.Add("@RecordCount", SqlDbType.Int);
            // Output only, since the batch assigns it and no input value is needed.
            count.Direction = ParameterDirection.Output;
            DataSet ds = Fill(cmd);
            recordCount = ToInt(count.Value);
            // Falls back to an empty table so callers never get null.
            return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
        }

        /// <summary>
        /// 款式的一页评论（新的在前）及评分统计
        /// </summary>
        /// <param name="styleID">款式编号</param>
        /// <param name="pl">分页参数；RecordCount 写回评论总数</param>
        /// <returns>[0] 当前页评论（列同 ProductComments_List.Select_ProductComments）；[1] AssessCount,Colligation,Appearance,Comfort（平均分）</returns>
        public static DataSet GetProductComment(string styleID, Parameter.ProductAssess pl)
        {
            // A null orderBy selects the default newest-first order.
            return GetProductCommentWithOrderBy(styleID, pl, null);
        }

        /// <summary>
        /// 款式的一页评论及评分统计，按指定的列排序
        /// </summary>
        /// <param name="styleID">款式编号</param>
        /// <param name="pl">分页参数；RecordCount 写回评论总数</param>
        /// <param name="orderBy">AddTime、Colligation、Appearance、Comfort 或 IsHot，可带 asc/desc；其他值按时间新到旧</param>
        /// <returns>同 GetProductComment</returns>
        public static DataSet GetProductCommentWithOrderBy(string styleID, Parameter.ProductAssess pl, string orderBy)
        {
            string order = "a.AddTime desc";
            string[] parts = (orderBy ?? "").Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Only an allowed column, optionally followed by asc or desc, gets into the SQL text;
            // anything else keeps the default. Matching ignores case, but the text is kept as
            // given: "Comfort asc" becomes a.Comfort asc, while "Comfort up", "Price" or three
            // words fall back to a.AddTime desc.
            if (parts.Length >= 1 && parts.Length <= 2
                && Array.IndexOf(new string[] { "addtime", "colligation", "appearance", "comfort", "ishot" }, parts[0].ToLower()) >= 0
                && (parts.Length == 1 || parts[1].ToLower() == "asc" || parts[1].ToLower() == "desc"))
            {
                order = "a." + parts[0] + (parts.Length == 2 ? " " + parts[1] : "");
            }
            int id;
            // A non-numeric style ID is sent as 0.
            if (!int.TryParse((styleID ?? "").Trim(), out id))
                id = 0;
            // The same from text feeds the page and the score statistics, so both cover the same
            // reviews. In the second statement it is appended right after the Comfort column, so
            // the text must supply the from keyword itself.
            string from = PageQuery.AssessFrom + " and sp.StyleID=@StyleID";
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@StyleID", SqlDbType.Int).Value = id;
            SqlParameter count = PageQuery.AddPaging(cmd, pl.PageIndex, pl.PageSize, 10);
            // a.ID desc breaks ties for every sort. Scores are cast to float because avg over
            // integers returns an integer in SQL Server: scores 4 and 5 average 4.5 instead of 4.
            // With no reviews, isnull turns the averages into 0 and AssessCount is 0.
            cmd.CommandText = PageQuery.PageSql(PageQuery.AssessColumns, from, order + ",a.ID desc") + ";"
                + " select count(*) as AssessCount,isnull(avg(cast(a.Colligation as float)),0) as Colligation,"
                + "isnull(avg(cast(a.Appearance as float)),0) as Appearance,isnull(avg(cast(a.Comfort as float)),0) as Comfort" + from;
            DataSet ds = Fill(cmd);
            // The page total comes from the paging count parameter and is read after Fill.
            pl.RecordCount = ToInt(count.Value);
            return ds;
        }

        /// <summary>
        /// 货号所属商品是否在分类（或其下级分类）中
        /// </summary>
        /// <param name="clothesCode">货号</param>
        /// <param name="pcid">分类 PCID</param>
        public static bool ClothesCodeIsInCate(string clothesCode, int pcid)
        {
            SqlCommand cmd = new SqlCommand(
                "select count(*) from Clothes c inner join Product p on p.ProductCode=c.ProductCode"
                + " where c.ClothesCode=@ClothesCode and " + InCategory);
            cmd.Parameters.Add("@ClothesCode", SqlDbType.NVarChar, 20).Value = clothesCode ?? "";
            cmd.Parameters.Add("@PCID", SqlDbType.Int).Value = pcid;
            DataTable dt = new SqlConn().sqlExecute(cmd);
            // True when the SKU exists and its product is in the category or one of its
            // subcategories; a null code is sent as an empty string.
            return dt.Rows.Count > 0 && Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// 返回单值或字符串数组的查询
        /// </summary>
        public static class ExecSqlString
        {
            /// <summary>
            /// 由货号查所属商品编号
            /// </summary>
            /// <param name="clothesCode">货号</param>
            /// <returns>商品编号；货号不存在时为空串</returns>
            public static string GetProductCodeByClothesCode(string clothesCode)
            {
                return DataLayer.DBOper.Clothes.GetProductCodeByClothesCode(clothesCode);
            }

            /// <summary>
            /// 正在进行的限购（当前时间在活动起止之间）的每个商品一条：
            /// "商品编号,限购件数,明细AutoID,限购单据号LimitSalesID"
            /// </summary>
            public static string[] SelectLimitSingleData()
            {
                // Only sales running now by the database clock are included. A product in several
                // running sales yields one string per detail row, in AutoID order.
                DataTable dt = new SqlConn().sqlExecute(new SqlCommand(
                    "select d.ProductCode,d.LimitNum,d.AutoID,d.LimitSalesID from w_LimitSalesDetail d"
                    + " inner join w_LimitSales l on l.LimitSalesID=d.LimitSalesID"
                    + " where getdate() between l.BeginTime and l.EndTime order by d.AutoID"));
                string[] result = new string[dt.Rows.Count];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow row = dt.Rows[i];
                    // Fields are joined with commas in this order; a NULL column turns into an
                    // empty field.
                    result[i] = row["ProductCode"] + "," + row["LimitNum"] + "," + row["AutoID"] + "," + row["LimitSalesID"];
                }
                return result;
            }
        }

        /// <summary>
        /// 执行一批查询，各结果集依次放入 DataSet
        /// </summary>
        private static DataSet Fill(SqlCommand cmd)
        {
            SqlConns conns = new SqlConns();
            // isReadOnly is set to 1 before ExecProcedures runs the command.
            conns.isReadOnly = 1;
            try
            {
                return (DataSet)conns.ExecProcedures(cmd)[0];
            }
            finally
            {
                // SqlClose runs in finally, so the connection is released even when the query
                // throws.
                conns.SqlClose();
            }
        }

        /// <summary>
        /// 把逗号分隔的整数逐个加为参数，返回 "@p0,@p1,..."；没有整数时返回 null
        /// </summary>
        internal static string AddIntParameters(SqlCommand cmd, string ids, string prefix)
        {
            List<string> names = new List<string>();
            // Spaces and single quotes around each item are trimmed and non-integers skipped, so
            // "'3', 7,x" adds @st0=3 and @st1=7 and returns "@st0,@st1". Numbering follows the
            // accepted items, so there are no gaps.
            foreach (string s in (ids ?? "").Split(','))
            {
                int id;
                if (!int.TryParse(s.Trim().Trim('\''), out id))
                    continue;
                string name = prefix + names.Count;
                cmd.Parameters.Add(name, SqlDbType.Int).Value = id;
                names.Add(name);
            }
            // Returns null rather than an empty string, so callers can substitute their own
            // clause, as GetProductsPropertyN does.
            return names.Count > 0 ? string.Join(",", names.ToArray()) : null;
        }

        private static int ToInt(object value)
        {
            // null and DBNull both become 0; other values go through Convert.ToInt32, which throws
            // on non-numeric text.
            return value == null || value == DBNull.Value ? 0 : Convert.ToInt32(value);
        }
    }
}
