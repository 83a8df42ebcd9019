/*
 * Static helpers for self-assembled suits (套装). They read and write suit cookies, query suit
 * limits, detail rows and photos by suit code, and check a cart suit against its promotion
 * criteria. Self_Ru_Suit_V3_1 is the entry check: it fetches the promotion through the service
 * locator, compares the total ordered amount with the suit Amount, then runs Self_D_Rulse_V3_1,
 * which queries matching products for each criterion and applies that criterion's Min or Max.
 * GetProductDTOlist turns a "code|amount,..." string into ProductDTOs for the service's
 * next-choice lookup. The cart-count methods read suits from the cart cookie through Shopping_Car.
 */
using DBOper = Selnotec.www.DatasInfo.DataLayer.DBOper;using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;

using System.Web;

using Selnotec.PMethod.Sql;
using Selnotec.PMethod;
using Selnotec.www.DatasInfo.DataLayer;
using Selnotec.www.Rules;
using Selnotec.www.Rules.Struct;
using Selnotec.Services.Promotions.DTO;
using Selnotec.Common;
using Selnotec.Services.Promotions;
using Selnotec.www.DatasInfo.Proc.Parameter;
using Selnotec.www.DatasInfo.Proc;
using Selnotec.Domain.Model.Promotions;
using Selnotec.Util.Extensions.Collections;

namespace Selnotec.www.Rules.Shopping
{
    /// <summary>
    /// 套装操作类
    /// </summary>
    public class SelfSuit
    {
        #region 变量与属性
        //套装购物车中cookie存在时间，默认7天
        private static double Expires_Day = 7;
        #endregion

        #region 静态方法
        /// <summary>
        /// 向套装购物车中添加Cookie
        /// </summary>
        /// <param name="value">套装中商品Code＋数量构成的字符串(如:8250000104|1,8250000105|1)</param>
        public static void SelfSuitDel_Cookie(string value)
        {
            // The given string becomes the whole cookie value, and the cookie expires after the
            // Expires_Day days. A null value throws at ToString.
            HttpCookie cookie = new HttpCookie("SelfCookie");

            // When the request host contains the site's domain, the cookie gets a leading-dot
            // domain so it is sent to every subdomain. On any other host it stays host-only.
            if (HttpContext.Current.Request.Url.Host.IndexOf("selnotec.com") > -1)
            {
                cookie.Domain = ".selnotec.com";
            }
            cookie.Expires = DateTime.Now.AddDays(Expires_Day);
            cookie.Value = value.ToString();
            HttpContext.Current.Response.Cookies.Add(cookie);
        }
        /// <summary>
        /// 读取购物车中套装Cookie
        /// </summary>
        /// <param name="value">套装Code</param>
        /// <returns></returns>
        public static string Red_Self_Cookies(string value)
        {
            string strCookie = "";
            // The cookie name is "SelfSuit_" plus the suit code, so each suit has its own cookie.
            // A missing or value-less cookie gives an empty string, never null.
            HttpCookie cookie = HttpContext.Current.Request.Cookies["SelfSuit_" + value];

            if (cookie != null && cookie.Values.Count > 0)
            {
                strCookie = Convert.ToString(cookie.Value);
            }
            return strCookie;
        }
        /// <summary>
        /// 读取Cookie
        /// </summary>
        /// <param name="Name">Cookie名称</param>
        /// <returns></returns>
        public static string Red_Self_Cookie(string Name)
        {
            string strCookie = "";
            // A null name is replaced by an empty one before the lookup, and a missing cookie
            // returns an empty string.
            HttpCookie cookie = HttpContext.Current.Request.Cookies[Name ?? ""];

            if (cookie != null && cookie.Values.Count > 0)
            {
                strCookie = Convert.ToString(cookie.Value);
            }
            return strCookie;
        }
        /// <summary>
        /// 查询套装 列表
        /// </summary>
        /// <param name="SuitID">套装Code</param>
        /// <returns></returns>
        public static System.Data.DataTable Select_SelfSuit(string SuitID)
        {
            // The code is passed through SqlSafeString and then quoted into the filter. All detail
            // rows of the suit are returned, with no time or status filter.
            string WhereStr = "SelfCode='" + StringOper.SqlSafeString(SuitID, true) + "'";
            DataTable dt = DBOper.SP_SelfDetail.Select(WhereStr);
            return dt;
        }
        /// <summary>
        /// 查询套装里商品的购买数量
        /// </summary>
        /// <param name="SuitID">套装Code</param>
        /// <param name="ProductID">商品Code</param>
        /// <returns></returns>
        public static int Select_SP_SelfDetail(string SuitID, string ProductID)
        {
            int Num = 0;
            // Unlike Select_SelfSuit, this filter matches only detail rows whose BeginTime to
            // EndTime window contains the current server time. An expired or future suit therefore
            // yields 0.
            string WhereStr = "SelfCode='" + StringOper.SqlSafeString(SuitID, true) + "' and ProductCode='" + StringOper.SqlSafeString(ProductID, true) + "' and BeginTime<'" + DateTime.Now + "' and EndTime>'" + DateTime.Now + "'";
            DataTable dt = DBOper.SP_SelfDetail.Select(WhereStr);
            // Only the first matching row's MustNum is used; with no such row the count is 0.
            if (dt.Rows.Count > 0) Num = Convert.ToInt32(dt.Rows[0]["MustNum"]);
            return Num;
        }
        /// <summary>
        /// 根据套装Code 查询 完整套装信息
        /// </summary>
        /// <param name="SuitID">套装Code</param>
        /// <returns></returns>
        public static System.Data.DataTable Select_SelfSuit_Info(string SuitID)
        {
            DataTable dt = null;
            // An empty code returns null rather than an empty table, so callers must check for
            // null.
            if (SuitID != "")
            {
                // The suit row is returned only while IsTrue=1 and the current time is inside its
                // window. An extra ImgPath column holds the first photo after sorting IsMain
                // descending, so a main photo is chosen over the others.
                string strSql = "select *,(select top 1 ImgPath from w_SelfSuitPhotos(nolock) where SuitCode=a.SelfCode Order By IsMain desc) as ImgPath from SP_SelfSuit(nolock) as a where a.SelfCode='" + StringOper.SqlSafeString(SuitID, true) + "' and IsTrue=1  and a.BeginTime<'" + DateTime.Now + "' and a.EndTime>'" + DateTime.Now + "'";
                dt = new SqlConn().sqlExecute(strSql);
            }
            return dt;
        }
        /// <summary>
        /// 根据套装Code 查询 主推 套装信息
        /// </summary>
        /// <param name="SuitID">套装Code</param>
        /// <returns></returns>
        public static System.Data.DataTable Select_SelfSuit_PhotoMain(string SuitID)
        {
            DataTable dt = null;
            if (SuitID != "")
            {
                // Uses the same photo choice as the ImgPath subquery in Select_SelfSuit_Info, but
                // without the suit's enabled or time checks.
                string strSql = "select top 1 ImgPath from w_SelfSuitPhotos(nolock) where SuitCode='" + StringOper.SqlSafeString(SuitID, true) + "' Order By IsMain desc";
                dt = new SqlConn().sqlExecute(strSql);
            }
            return dt;
        }
        /// <summary>
        /// 根据套装Code 查询 套装图片
        /// </summary>
        /// <param name="SuitID">套装Code</param>
        /// <returns></returns>
        public static System.Data.DataTable Select_SelfSuit_Photos(string SuitID)
        {
            DataTable dt = null;
            if (SuitID != "")
            {
                // Reads the suggested-photo table instead of w_SelfSuitPhotos and returns every
                // photo, main ones first.
                string strSql = "select Url as ImgPath  from w_Suit_Suggest_Photo(nolock) where SuitCode='" + StringOper.SqlSafeString(SuitID, true) + "'  Order By IsMain desc";
                dt = new SqlConn().sqlExecute(strSql);
            }
            return dt;
        }
        /// <summary>
        /// 根据套装Code 查询 套装上限
        /// </summary>
        /// <param name="SuitID">套装Code</param>
        /// <returns></returns>
        public static int Select_SelfSuit_Acount(string SuitID)
        {
            int Num = 0;
            // Only an enabled suit inside its time window counts; otherwise the limit is 0.
            // Select_SelfSuit_EAmount reads the same Amount with no such filter.
            string WhereStr = "SelfCode='" + StringOper.SqlSafeString(SuitID, true) + "' and IsTrue=1 and BeginTime<'" + DateTime.Now + "' and EndTime>'" + DateTime.Now + "'";
            DataTable dt = DBOper.SP_SelfSuit.Select(WhereStr);
            if (dt != null && dt.Rows.Count > 0)
            {
                Num = Convert.ToInt32(dt.Rows[0]["Amount"]);
            }
            return Num;
        }
        /// <summary>
        /// 根据套装Code 查询 套装上限-已选数量-单品最多参加数量之和
        /// </summary>
        /// <param name="SuitID">套装Code</param>
        /// <returns></returns>
        public static int Select_SelfSuit_ElseAcount(string SuitID)
        {
            int Num = 0;
            // Computes the free remainder: the suit's Amount minus the MustNum of every detail
            // row, read unfiltered through Select_SelfSuit. Example: Amount 5 with MustNum 1 and 2
            // gives 2. The result can be negative.
            string WhereStr = "SelfCode='" + StringOper.SqlSafeString(SuitID, true) + "'";
            DataTable dt = DBOper.SP_SelfSuit.Select(WhereStr);
            if (dt != null && dt.Rows.Count > 0)
            {
                Num = Convert.ToInt32(dt.Rows[0]["Amount"]);
                DataTable detail = Select_SelfSuit(SuitID);
                if (dt != null && dt.Rows.Count > 0)
                {
                    for (int i = 0; i < detail.Rows.Count; i++)
                    {
                        Num = Num - Convert.ToInt32(detail.Rows[i]["MustNum"].ToString());
                    }
                }
            }
            return Num;
        }
        /// <summary>
        /// 根据套装Code 查询 套装上限
        /// </summary>
        /// <param name="SuitID">套装Code</param>
        /// <returns></returns>
        public static int Select_SelfSuit_EAmount(string SuitID)
        {
            int Num = 0;
            // Reads the same Amount as Select_SelfSuit_Acount, but for any suit row with this
            // code, whether enabled or not and in or out of its time window.
            string WhereStr = "SelfCode='" + StringOper.SqlSafeString(SuitID, true) + "'";
            DataTable dt = DBOper.SP_SelfSuit.Select(WhereStr);
            if (dt != null && dt.Rows.Count > 0)
            {
                Num = Convert.ToInt32(dt.Rows[0]["Amount"]);
            }
            return Num;
        }
        /// <summary>
        /// 套装中商品数量
        /// </summary>
        /// <param name="ProductID">商品Code</param>
        /// <param name="SuitID">套装Code</param>
        /// <returns></returns>
        public static int SelfSuit_Amount(string ProductID, string SuitID)
        {
            int Num = 0;
            // The suit cookie holds comma-separated entries. Each matching entry adds 1, whatever
            // quantity it carries.
            string OrlCookie = Red_Self_Cookies(SuitID);
            if (OrlCookie != "")
            {
                string[] Orl_Arry_Cookie = StringOper.SplitMulti(OrlCookie, ",");
                for (int iOrl = 0; iOrl < Orl_Arry_Cookie.Length; iOrl++)
                {
                    // An entry counts when its first two characters equal ProductID. An entry
                    // shorter than two characters makes Substring throw.
                    if (Orl_Arry_Cookie[iOrl].Substring(0, 2) == ProductID)
                    {
                        Num++;
                    }
                }
            }
            return Num;
        }
        /// <summary>
        /// 计算套装中商品个数
        /// </summary>
        /// <param name="String_SuitID"></param>
        /// <returns></returns>
        public static int SelfSuit_Orl_Amount(string String_SuitID)
        {
            int Num = 0;
            // The input is a list of parts separated by "[$]". Each part is split again on "[|]",
            // its second field is the quantity, and the quantities are summed.
            string[] Arry_SuitID = StringOper.SplitMulti(String_SuitID, "[$]");
            if (Arry_SuitID.Length > 0)
            {
                for (int iSuitID = 0; iSuitID < Arry_SuitID.Length; iSuitID++)
                {
                    string SuitCode = Arry_SuitID[iSuitID];
                    string[] Arry_Orl = StringOper.SplitMulti(Arry_SuitID[iSuitID], "[|]");
                    // A part without a second field throws IndexOutOfRangeException, and a
                    // non-numeric quantity throws FormatException.
                    Num = Num + Convert.ToInt32(Arry_Orl[1]);
                }
            }
            return Num;
        }
        /// <summary>
        /// 检测套装是否符合规则
        /// </summary>
        /// <param name="String_Rulse"></param>
        /// <param name="SuitID"></param>
        /// <returns></returns>
        public static bool SelfSuit_Rulse(string String_Rulse, string SuitID)
        {
            bool result = true;
            int Num = 0;
            // Uses the same part format as SelfSuit_Orl_Amount and sums the quantities across all
            // parts.
            string[] Arry_Class = StringOper.SplitMulti(String_Rulse, "[$]");
            if (Arry_Class.Length > 0)
            {
                for (int i = 0; i < Arry_Class.Length; i++)
                {
                    string[] iClass = StringOper.SplitMulti(Arry_Class[i], "[|]");
                    Num = Num + Convert.ToInt32(iClass[1]);
                }
                // The suit passes when the chosen total reaches the suit limit. Example: limit 3
                // with parts of 1 and 1 gives 2, so the result is false. For a disabled or
                // out-of-window suit the limit is 0, so any total passes.
                if (Num < Select_SelfSuit_Acount(SuitID))
                {
                    result = false;
                }
            }
            else
            {
                // An empty split result fails the check outright.
                result = false;
            }
            return result;
        }
        /// <summary>
        /// 检测商品是否符合套装规则
        /// </summary>
        /// <param name="suit"></param>
        /// <returns></returns>
        public static string Self_Ru_Suit_V3_1(Suits suit)
        {
            // Both lookups use the same code. When iPro.Id is null no check runs and an empty
            // string is returned.
            IPromotionDTO iPro = SelfSuit.RTIPromotion(suit.SuitCode);
            CustomSuitPromotionDTO suit1 = SelfSuit.RTCustomSuitPromotion(suit.SuitCode);
            string info = "";
            int Count = 0;
            if (iPro.Id != null)
            {
                /******************************套装必须是N件************************/
                if (suit1 != null && suit1.Amount > 0)
                {
                    // The count check applies only when the suit has a positive Amount, and the
                    // OrderAmount of all items must add up to exactly that Amount. Example: Amount
                    // 3 with items of 1 and 1 gives 2, so the count message is set.
                    for (int iSuitID = 0; iSuitID < suit.Items.Count; iSuitID++)
                    {
                        Count = Count + suit.Items[iSuitID].OrderAmount;
                    }
                    if (Count != suit1.Amount)
                    {
                        info = "你们选择的套装数量错误，请重新选择";
                    }
                }
                /****************************套装必须满足规则***********************/
                string strD = Self_D_Rulse_V3_1(suit);
                if (strD != "")
                {
                    info = strD;
                }
                // The last validation runs only when both earlier checks left no message.
                if (info == "")
                {
                    if (ValidateSuitSuccess(suit))
                    {
                        info = "套装的产品不符合套装规则";
                    }
                }
            }
            // An empty string means the suit passed; any other value is a message for the user.
            return info;

        }
        /// <summary>
        /// /检测商品是否符合套装规则
        /// </summary>
        /// <param name="suit"></param>
        /// <returns></returns>
        public static string Self_D_Rulse_V3_1(Suits suit)
        {
            // Walks the suit's criteria in order. For each one it builds quoted product and
            // category ID lists, queries the matching products under the promotion's allowed
            // special-offer flags, and checks the items tagged with that criterion's position
            // against its Min or Max.
            string info = "";
            Selnotec.www.DatasInfo.Proc.Parameter.SelfSuit_Product_List parmenter = new Selnotec.www.DatasInfo.Proc.Parameter.SelfSuit_Product_List();
            string strProduc = parmenter.ProductID;
            string strCate = parmenter.CatecoryID;
            DataSet ProductTable = Selnotec.www.DatasInfo.Proc.SelfSuit_Product_List.SelfSuit_ProductCategoryList(parmenter);
            IPromotionDTO iPro = SelfSuit.RTIPromotion(suit.SuitCode);
            string SpeButInfor = iPro.AllowedSpecialOfferType;
            CustomSuitPromotionDTO suit1 = SelfSuit.RTCustomSuitPromotion(suit.SuitCode);
            IList<CustomSuitPromotionCriteriaDTO> criterlist = suit1.Criterias;
            int Min = 0;
            int Max = 0;
            string strInfo = "";
            string CritName = suit1.Name;
            ProductSetDTO critSet = null;
            IList<string> CategoryIds;
            // index1 is the criterion's position in Criterias. An item belongs to the criterion
            // whose position, written as a string, equals the item's TypeCode.
            int index1 = 0;
            foreach (CustomSuitPromotionCriteriaDTO temp in criterlist)
            {
                Min = temp.Min;
                Max = temp.Max;
                strInfo = temp.Name;
                critSet = temp.CriteriaSet;
                IList<string> Products = critSet.ProductIds;
                string strProductId = "";
                string strcategoryId = "";
                ProductSetDTO gg = temp.CriteriaSet;
                CategoryIds = gg.CategoryIds;
                // Builds a quoted list: IDs A and B give 'A','B'. An empty ID list leaves an empty
                // string.
                foreach (var k1 in CategoryIds)
                {
                    var p1 = k1;
                    if (strcategoryId == "")
                    {
                        strcategoryId = "'" + p1 + "'";
                    }
                    else
                    {
                        strcategoryId = strcategoryId + ",'" + p1 + "'";
                    }
                }
                IList<string> Productlit = gg.ProductIds;
                foreach (var k2 in Productlit)
                {
                    var p1 = k2;
                    if (strProductId == "")
                    {
                        strProductId = "'" + p1 + "'";
                    }
                    else
                    {
                        strProductId = strProductId + ",'" + p1 + "'";
                    }
                }
                Selnotec.www.DatasInfo.Proc.Parameter.SelfSuit_Product_List pare = new Selnotec.www.DatasInfo.Proc.Parameter.SelfSuit_Product_List();
                pare.ProductID = strProductId;
                pare.CatecoryID = strcategoryId;
                // An empty AllowedSpecialOfferType leaves the parameter flags at their defaults,
                // while "None" sets all four to 0.
                if (SpeButInfor != "")
                {
                    if (SpeButInfor.Trim() == SpecialOfferType.None.ToString())
                    {
                        pare.IsSpe = 0;
                        pare.SalesFlag = 0;
                        pare.IsDuanMa = 0;
                        pare.SalesFlag1 = 0;
                    }
                    else
                    {
                        // The stored string may name several comma-separated flags, which
                        // Enum.Parse combines into one value. An unknown name throws
                        // ArgumentException.
                        SpecialOfferType offertype = (SpecialOfferType)Enum.Parse(typeof(SpecialOfferType), SpeButInfor);
                        // offertype | X equals offertype exactly when every bit of X is already
                        // set, so each test asks whether that flag is allowed. Example:
                        // "SpecialPrice,TimeLimited" sets IsSpe to 1 and SalesFlag1 to 2, and
                        // leaves IsDuanMa and SalesFlag at their defaults.
                        if (offertype == (offertype | (SpecialOfferType)Enum.Parse(typeof(SpecialOfferType), "SpecialPrice")))
                        {
                            pare.IsSpe = 1;
                        }
                        if (offertype == (offertype | (SpecialOfferType)Enum.Parse(typeof(SpecialOfferType), "ShotInSize")))
                        {
                            pare.IsDuanMa = 1;
                        }
                        if (offertype == (offertype | (SpecialOfferType)Enum.Parse(typeof(SpecialOfferType), "SpecialPromotion")))
                        {
                            pare.SalesFlag = 1;
                        }
                        if (offertype == (offertype | (SpecialOfferType)Enum.Parse(typeof(SpecialOfferType), "TimeLimited")))
                        {
                            pare.SalesFlag1 = 2;
                        }
                    }
                }
                // Runs one product query per criterion. Only whether its first table has rows is
                // used, deciding if the Min or Max check applies.
                DataSet NewT = Selnotec.www.DatasInfo.Proc.SelfSuit_Product_List.SelfSuit_ProductCategoryList(pare);
                /***************************************************************************/

                if (temp != null)
                {
                    if (suit1 != null && suit1.Amount > 0)
                    {
                        for (int p = 0; p < suit1.Amount; p++)
                        {
                            bool Ishave = false;
                            int iNum = 0;
                            for (int iSuitID = 0; iSuitID < suit.Items.Count; iSuitID++)
                            {
                                // Sums only items with a positive OrderAmount whose TypeCode
                                // equals this criterion's index. Example: items (TypeCode "0", 2)
                                // and (TypeCode "1", 1) give iNum 2 for the first criterion.
                                if (suit.Items[iSuitID].TypeCode == (Convert.ToString(index1)) && suit.Items[iSuitID].OrderAmount > 0)
                                {
                                    iNum = iNum + suit.Items[iSuitID].OrderAmount;
                                }
                            }
                            // With no matching products the criterion counts as met and no message
                            // is set.
                            if (NewT != null && NewT.Tables[0].Rows.Count > 0)
                            {
                                // Min takes precedence: when Min is positive, Max is not checked
                                // for this criterion. Example: Min 2 with iNum 1 gives the "not
                                // fewer than 2" message. Min 0, Max 5 and iNum 6 gives the "not
                                // more than 5" message.
                                if (Min > 0)
                                {
                                    if (Min > iNum)
                                    {
                                        info = "您选择的" + strInfo + "不能少于" + Min + "件";
                                        Ishave = true;
                                        break;
                                    }
                                    else
                                    {
                                        Ishave = true;
                                        // A passing criterion sets info back to an empty string
                                        // before the next criterion is checked.
                                        info = "";
                                        break;
                                    }
                                }
                                else if (Max > 0)
                                {
                                    if (Max < iNum)
                                    {
                                        info = "您选择的" + strInfo + "不能大于" + Max + "件";
                                        Ishave = true;
                                        break;
                                    }
                                    else
                                    {
                                        Ishave = true;
                                        info = "";
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                Ishave = true;
                                info = "";
                                break;
                            }
                        }
                    }
                }
                // The index advances even when a criterion's checks were skipped, so positions
                // stay aligned with TypeCode values.
                index1++;
                // The first criterion that fails gives the message; later ones cannot clear it.
                if (info != "") break;
            }
            return info;
        }

        /// <summary>
        /// 获得当前商品在套装的数量
        /// </summary>
        /// <param name="suit"></param>
        /// <param name="ProductCode"></param>
        /// <returns></returns>
        public static int GetCount_V3_1(Suits suit, string ProductCode)
        {
            int Num = 0;
            if (suit != null)
            {
                if (!string.IsNullOrEmpty(ProductCode))
                {
                    // Sums OrderAmount over Srs entries whose TypeCode equals ProductCode exactly.
                    // A null suit or an empty code gives 0.
                    for (int iNum = 0; iNum < suit.Srs.Length; iNum++)
                    {
                        if (ProductCode == suit.Srs[iNum].TypeCode)
                        {
                            Num = Num + suit.Srs[iNum].OrderAmount;
                        }
                    }
                }
            }
            return Num;
        }
        /// <summary>
        /// 获得当前商品在套装的数量V3
        /// </summary>
        /// <param name="suit"></param>
        /// <param name="ProductCode"></param>
        /// <returns></returns>
        public static int GetCount(Suits suit, string ProductCode)
        {
            int Num = 0;
            if (suit != null)
            {
                if (!string.IsNullOrEmpty(ProductCode))
                {
                    for (int iNum = 0; iNum < suit.Srs.Length; iNum++)
                    {
                        // Matches by prefix: the first ProductCode.Length characters of each
                        // ProductID must equal ProductCode. A ProductID shorter than ProductCode
                        // makes Substring throw.
                        if (ProductCode == suit.Srs[iNum].ProductID.Substring(0, ProductCode.Length))
                        {
                            Num = Num + suit.Srs[iNum].OrderAmount;
                        }
                    }
                }
            }
            return Num;
        }
        /// <summary>
        /// 根据商品Code 查询 套装可选商品列表
        /// </summary>
        /// <param name="productID">商品Code</param>
        /// <returns></returns>
        public static System.Data.DataTable GetSuitClothesList(string productID)
        {
            Selnotec.www.DatasInfo.Proc.Parameter.w_SeftSuit_Clothes_List parameter = new Selnotec.www.DatasInfo.Proc.Parameter.w_SeftSuit_Clothes_List();
            // The listing options are fixed: newest first by pro.AddTime, with Cate set to '1'.
            parameter.ProductID = productID;
            parameter.OrderField = "pro.AddTime";
            parameter.IsDesc = 1;
            parameter.Cate = '1';
            return w_SeftSuit_Clothes_List_V3.SeftSuit_Clothes_List(parameter);
        }
        /// <summary>
        /// 根据套装 Code 输出 套装内可选择大类
        /// </summary>
        /// <param name="SuitID"></param>
        /// <returns></returns>
        public static string SelfSuit_Root(string SuitID)
        {
            string str = "";
            string WhereStr = "SelfCode='" + StringOper.SqlSafeString(SuitID, true) + "'";
            DataTable dt = DBOper.SP_SelfDetail.Select(WhereStr);
            // The limit is the active-only one from Select_SelfSuit_Acount, while the detail rows
            // above are read with no time filter.
            int num = Select_SelfSuit_Acount(SuitID);        //得到套装上限
            if (dt != null && dt.Rows.Count > 0)
            {
                // With several detail rows, each row's maximum is its own MustNum plus what
                // remains after all MustNum values are taken from the limit. Example: limit 5 with
                // MustNum 1 and 2 leaves 2, so the rows show 3 and 4.
                if (dt.Rows.Count > 1)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        num = num - Convert.ToInt32(dt.Rows[i]["MustNum"].ToString());
                    }
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Each row is appended as raw HTML table markup for the page to embed.
                        str += "<tr><td align='right'>" + dt.Rows[i]["ProductName"] + "最多：</td><td align='left'>" + (Convert.ToInt32(dt.Rows[i]["MustNum"].ToString()) + num) + "件</td>";
                        str += "</tr>";
                    }
                }
                else
                {
                    // With a single detail row, one "any product" row shows the suit Amount. If
                    // Select_SelfSuit_Info returns null or no rows, the exception is swallowed and
                    // an empty string is returned.
                    try
                    {
                        DataTable dt_Suit1 = Select_SelfSuit_Info(SuitID);
                        str = "<tr><td align='right'>全场任意商品：</td><td align='left'>" + dt_Suit1.Rows[0]["Amount"] + "件</td>";
                        str += "</tr>";
                    }
                    catch { }
                }
            }
            return str;
        }
        /// <summary>
        /// 套装内折扣处理
        /// </summary>
        /// <param name="Discount"></param>
        /// <param name="price"></param>
        /// <returns></returns>
        public static string SelfSuit_Z(double Discount, double price)
        {
            string result = "";
            // A positive discount is shown as a 折 figure; zero or a negative value falls back to
            // the formatted price in 元.
            if (Discount > 0)
            {
                result = Discount + "折";
            }
            else
            {
                result = Config.getPriceFormat_2(price) + "元";
            }
            return result;
        }
        /// <summary>
        /// 获取商品的基本信息
        /// </summary>
        /// <param name="ClothesCode"></param>
        /// <returns></returns>
        public static IList<ProductDTO> GetProductDTOlist(string ClothesCode)
        {
            IList<ProductDTO> NewIlist = new List<ProductDTO>();
            // Input entries are "code|amount" pairs separated by commas, such as "A|1,B|2". The
            // codes are first joined as "A,B" for one batch query.
            string[] ArryClothers = StringOper.SplitMulti(ClothesCode, ",");
            string ClothCodes = "";
            if (ArryClothers != null && ArryClothers.Length > 0)
            {
                for (int i = 0; i < ArryClothers.Length; i++)
                {
                    string[] iCookie = StringOper.SplitMulti(ArryClothers[i], "[|]");
                    if (ClothCodes == "")
                    {
                        ClothCodes = ClothCodes + iCookie[0].ToString();
                    }
                    else
                    {
                        ClothCodes = ClothCodes + "," + iCookie[0].ToString();
                    }
                }
            }
            // The check is on the raw input, so a non-empty input that yields no codes still runs
            // the query with an empty list.
            if (ClothesCode != "")
            {
                DataTable dt = Selnotec.www.DatasInfo.Proc.SelfSuit_Product_List.w_select_SeftSuit_ProductNew(ClothCodes);
                if (dt != null && dt.Rows.Count > 0)
                {
                    for (int iCookie = 0; iCookie < ArryClothers.Length; iCookie++)
                    {
                        string[] ArryCookie = StringOper.SplitMulti(ArryClothers[iCookie], "[|]");
                        // The code goes into the DataTable filter unquoted. Entries whose code
                        // finds no row are left out, so the result can be shorter than the input.
                        DataRow[] Rows = dt.Select("ClothesCode=" + ArryCookie[0].ToString());

                        string strIDs = "";
                        if (Rows.Length > 0)
                        {
                            // When one code matches several rows, their non-empty pcid values are
                            // joined with commas. Example: pcid 10 and 12 give "10,12". A single
                            // row contributes its own pcid.
                            if (Rows.Length > 1)
                            {
                                for (int iRows = 0; iRows < Rows.Length; iRows++)
                                {
                                    if (Rows[iRows]["pcid"].ToString() != "")
                                    {
                                        if (strIDs == "")
                                        {
                                            strIDs = strIDs + Rows[iRows]["pcid"].ToString();
                                        }
                                        else
                                        {
                                            strIDs = strIDs + "," + Rows[iRows]["pcid"].ToString();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (Rows[0]["pcid"].ToString() != "")
                                {
                                    strIDs = Rows[0]["pcid"].ToString();
                                }
                            }
                            ProductDTO prodtoP = new ProductDTO();
                            // Amount comes from the entry and throws on a non-numeric value. Every
                            // other field, including both prices, comes from the first matching
                            // row, so OriginalPrice equals Price.
                            prodtoP.Amount = Convert.ToInt32(ArryCookie[1]);
                            prodtoP.Categories = SplitCategories(strIDs);
                            prodtoP.Id = Rows[0]["ProductCode"].ToString();
                            prodtoP.OriginalPrice = Convert.ToDecimal(Rows[0]["price"].ToString());
                            prodtoP.Price = Convert.ToDecimal(Rows[0]["price"].ToString());
                            prodtoP.SKU = Rows[0]["ClothesCode"].ToString();
                            prodtoP.SpecialOfferType = GetProductSaleFlagString(Rows[0]["IsDuanMa"].ToString(), Rows[0]["IsSpe"].ToString(), Rows[0]["SalesFlag"].ToString());
                            NewIlist.Add(prodtoP);
                        }
                    }
                }
            }
            return NewIlist;
        }
        /// <summary>
        /// 拆分类别标识处理
        /// </summary>
        /// <param name="cateIds"></param>
        /// <returns></returns>
        public static List<string> SplitCategories(string cateIds)
        {
            List<string> cateIdsList = new List<string>();
            if (!string.IsNullOrEmpty(cateIds))
            {
                // Null or empty input gives an empty list; otherwise the parts from SplitMulti are
                // copied as they are.
                string[] cates = StringOper.SplitMulti(cateIds, ",");
                foreach (var cate in cates)
                {
                    cateIdsList.Add(cate);
                }
            }
            return cateIdsList;
        }
        /// <summary>
        /// 秒杀标识 拆封处理
        /// </summary>
        /// <param name="isDuanMa"></param>
        /// <param name="isSpe"></param>
        /// <param name="salesFlag"></param>
        /// <returns></returns>
        public static string GetProductSaleFlagString(string isDuanMa, string isSpe, string salesFlag)
        {
            string strFlag = string.Empty;
            // salesFlag 0, 1 and 2 map to None, TimeLimited and SpecialPromotion, and any other
            // value adds nothing. ShotInSize and SpecialPrice are then appended comma-separated,
            // the form Enum.Parse reads back as combined flags. Example: salesFlag "1", isDuanMa
            // "1" and isSpe "0" give "TimeLimited,ShotInSize".
            switch (salesFlag)
            {
                case "0":
                    strFlag += SpecialOfferType.None;
                    break;
                case "1":
                    strFlag += SpecialOfferType.TimeLimited;
                    break;
                case "2":
                    strFlag += SpecialOfferType.SpecialPromotion;
                    break;
            }
            if (isDuanMa == "1")
            {
                if (strFlag != "") strFlag += ",";
                strFlag += SpecialOfferType.ShotInSize;
            }
            if (isSpe == "1")
            {
                if (strFlag != "") strFlag += ",";
                strFlag += SpecialOfferType.SpecialPrice;
            }
            return strFlag;
        }
        //检测商品是否符合准则
        public static bool ValidateSuitSuccess(Suits suit)
        {
            bool ok = false;
            CustomSuitPromotionDTO suit1 = SelfSuit.RTCustomSuitPromotion(suit.SuitCode);
            IList<CustomSuitPromotionCriteriaDTO> criterlist = suit1.Criterias;
            int Min = 0;
            int Max = 0;
            string Name = "";
            string CritName = suit1.Name;
            ProductSetDTO critSet = null;
            foreach (CustomSuitPromotionCriteriaDTO temp in criterlist)
            {
                Min = temp.Min;
                Max = temp.Max;
                Name = temp.Name;
                critSet = temp.CriteriaSet;
            }
            return ok;
        }
        /// <summary>
        /// 获得套装里面相关的商品
        /// </summary>
        /// <param name="customsuitid">套装id</param>
        /// <param name="productid">商品id</param>
        /// <returns>返回对应套装里面与productid商品相关的商品List</returns>
        public static List<CustomSuitPromotionCriteriaDTO> getSuitProduct(string customsuitid, string productid)
        {
            List<CustomSuitPromotionCriteriaDTO> tempNew = new List<CustomSuitPromotionCriteriaDTO>();
            // An empty product string returns an empty list without calling the service.
            if (productid != "")
            {
                // productid uses the "code|amount,..." format of GetProductDTOlist, which turns it
                // into ProductDTOs with categories and special-offer flags.
                IList<ProductDTO> ProductIlist = GetProductDTOlist(productid);
                IList<CustomSuitPromotionCriteriaDTO> suiteC = new List<CustomSuitPromotionCriteriaDTO>();
                IPromotionService proSer = Selnotec.Common.ServiceLocator.GetService<IPromotionService>();
                // The promotion service works out which criteria can still be chosen given these
                // products. Its result is copied into a List for the caller.
                suiteC = proSer.NextCustomSuitItemChoices(customsuitid, ProductIlist);
                if (suiteC.Count > 0)
                {
                    tempNew = suiteC.ToList();
                }
            }
            return tempNew;
        }
        /// <summary>
        /// 获得PromotionManagement的服务
        /// </summary>
        /// <returns></returns>
        public static IPromotionService PromotionManagementService()
        {
            return Selnotec.Common.ServiceLocator.GetService<IPromotionService>();
        }
        /// <summary>
        /// 根据suitid获取套装信息
        /// </summary>
        /// <param name="suitId">suitid</param>
        /// <returns>suit对象</returns>
        //根据suitid获取IPromotionDTO对象
        public static IPromotionDTO RTIPromotion(string suitId)
        {
            // Each call resolves the service again and fetches the promotion anew.
            // Self_Ru_Suit_V3_1 and Self_D_Rulse_V3_1 call this method and RTCustomSuitPromotion
            // for the same code several times.
            IPromotionDTO tempP = PromotionManagementService().GetPromotion<IPromotionDTO>(suitId);
            return tempP;
        }
        //根据suitid获取CustomSuitPromotion对象
        public static CustomSuitPromotionDTO RTCustomSuitPromotion(string suitId)
        {
            // Does the same lookup, typed as CustomSuitPromotionDTO, which carries the Amount,
            // Name and Criterias used by the rule checks.
            CustomSuitPromotionDTO tempN = PromotionManagementService().GetPromotion<CustomSuitPromotionDTO>(suitId);
            return tempN;
        }
        //判断购物车中是否有限量的套装 * 考虑·到套装和单品相互混合的情况
        public static bool IsLimitSalesSuit(string suitId, string[] productDetail, string[] num, ref string write)
        {
            // Checks each productDetail entry in order against the limit in the num entry at the
            // same index, so num must be at least as long as productDetail.
            bool HasLimitSlaes = false;
            int j = 0;
            int minCount = 0;
            string ss = "";
            Shopping_Car orlcookie = new Shopping_Car();
            List<Suits> susuit = orlcookie.DeserializeSelfSuitFromCookie();
            for (int i = 0; i < productDetail.Length; i++)
            {
                string productInfo = productDetail[i].ToString();
                if (susuit != null)
                {
                    // Counts cart suits whose code appears between pipes in this entry. ss keeps
                    // the last such code for the message when no suitId was given.
                    foreach (Suits sus in susuit)
                    {
                        //判断限购重复数量
                        if (productInfo.Contains("|" + sus.SuitCode + "|"))
                        {
                            j++;//此套装的数量
                            ss = sus.SuitCode;//此套装的Id
                        }
                    }
                }
                if (num[i].ToString() != "")
                {
                    // An empty num entry keeps the previous entry's limit, and a limit of 0 means
                    // no limit. A non-numeric entry makes int.Parse throw.
                    minCount = int.Parse(num[i]);
                }
                //多件购买时判断限购重复数量
                if (suitId != "")
                {
                    // The suit being added counts once more when its code appears between pipes in
                    // this entry.
                    if (productInfo.Contains("|" + suitId + "|"))
                    {
                        j++;
                    }
                }

                // Example: with limit 2, two matching cart suits plus the suit being added give j
                // = 3, so the message is written and the loop stops.
                if (j > minCount && minCount != 0)
                {
                    HasLimitSlaes = true;
                    string write1 = "套，不能继续添加！";//多件购买时限购提示信息
                    if (suitId == "")
                    {
                        // With no suitId, the name comes from the last matching cart suit, and the
                        // message asks for fewer sets instead of saying none can be added.
                        suitId = ss;
                        write1 = "套，请小于限购套数！";//购物车添加限购数量时提示
                    }
                    IPromotionDTO tempP = RTIPromotion(suitId);
                    string SuitName = tempP.Name;
                    write = SuitName + "此套装限购" + minCount + write1;
                    break;
                }
                // The count restarts for each entry, so matches are never summed across entries.
                j = 0;
            }
            return HasLimitSlaes;
        }
        ///指定的套装id对应的套装商品在购物车中的数量
        public static Dictionary<string, int> getSuitProductCart(string suitcode)
        {
            Dictionary<string, int> orl = new Dictionary<string, int>();
            Shopping_Car orlcookie = new Shopping_Car();
            List<Suits> susuit = orlcookie.DeserializeSelfSuitFromCookie();
            // i starts at 1, and each match stores 1 + i before i is incremented. The stored value
            // is therefore one more than the number of matching cart suits: one match gives 2, two
            // matches give 3.
            int i = 1;
            if (susuit != null)
            {
                foreach (Suits sus in susuit)
                {
                    string suitid = sus.SuitCode;
                    if (suitid == suitcode)
                    {
                        if (orl.ContainsKey(suitid))
                        {
                            orl[suitcode] = 1 + i++;
                        }
                        else
                        {
                            orl.Add(suitcode, 1 + i++);
                        }
                    }
                }
            }
            else
            {
                // A null cart gives 1 for the code, while a cart that holds no such suit leaves
                // the dictionary empty.
                orl.Add(suitcode, 1);
            }
            return orl;
        }
        ///每个套装商品在购物车中的数量
        public static Dictionary<string, int> getSuitProductCartCheck()
        {
            Dictionary<string, int> orl = new Dictionary<string, int>();
            Shopping_Car orlcookie = new Shopping_Car();
            //读取套装
            List<Suits> susuit = orlcookie.DeserializeSelfSuitFromCookie();
            if (susuit != null)
            {
                // Counts cart suits per SuitCode; a null cart gives an empty dictionary. Example:
                // codes A, B, A give A=2 and B=1.
                foreach (Suits sus in susuit)
                {
                    string suitid = sus.SuitCode;
                    if (orl.ContainsKey(suitid))
                    {
                        orl[suitid] = orl[suitid] + 1;
                    }
                    else
                    {
                        orl.Add(suitid, 1);
                    }
                }
            }
            return orl;
        }
        #endregion
    }
}
