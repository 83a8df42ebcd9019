/*
 * Reads and changes point-auction data in the database: auction rows in w_PointAuction,
 * per-product settings and remaining stock in w_PointAuctionConfig, user actions in
 * w_PointAuctionLog, and campaign links in w_CampaignAndOrderFormRelation.
 * InsertAuctionProductByPaid opens a new auction row and takes its quantity out of SurplusAmount.
 * CheapenOper and AuctionOper first check the user's points and then run a stored procedure that
 * acts on that row. CancelActiveByid puts the quantity back, and it can open a fresh row when
 * stock had run out. The class holds no fields, so all shared state lives in those tables, and
 * every method opens its own connection.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Selnotec.PMethod;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;
using System.Data.OleDb;
using Selnotec.www.Rules.Shopping;
using Selnotec.PMethod.Cache;
using Selnotec.www.DatasInfo;

namespace Selnotec.www.Rules.Activities.PointAuction
{
    /// <summary>
    /// 限时拍卖活动
    /// </summary>
    public class PointAuctionActivity
    {
        #region 限时拍卖 修改for5月 2010.04.24

        /// <summary>
        /// 通过限时拍卖id取限时拍卖商品信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static DataTable GetProductInfoByProductCode(string id)
        {
            DataTable dt = new DataTable();
            SqlConn sqlcon = new SqlConn();
            string strsql = string.Empty;

            // The id goes through StringOper.SqlSafeString and then Convert.ToInt32, so
            // non-numeric text throws a FormatException before any query runs.
            id = StringOper.SqlSafeString(id, false);

            // The Convert.ToInt32 result is what is placed in the SQL, so only a number reaches
            // the query. If no auction has that PAId, an empty table comes back.
            strsql = "select * from w_PointAuction(nolock) as pa where pa.PAId=" + Convert.ToInt32(id);

            dt = sqlcon.sqlExecute(strsql);
            return dt;
        }

        /// <summary>
        /// 通过用户id取最新一条操作记录信息
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static DataTable GetUserOperInfoByUserid(string userid, string id)
        {
            DataTable dt = new DataTable();
            SqlConn sqlcon = new SqlConn();
            string strsql = string.Empty;

            userid = StringOper.SqlSafeString(userid, false);
            id = StringOper.SqlSafeString(id, false);

            // If either value is empty, the query text stays empty and is still passed to
            // sqlExecute below.
            if (userid != "" && id != "")
                strsql = "select top 1 * from w_PointAuctionLog(nolock) as pal where pal.Userid=" + Convert.ToInt32(userid) + " and paid=" + Convert.ToInt32(id) + " order by pal.OperTime desc";

            dt = sqlcon.sqlExecute(strsql);
            return dt;
        }

        /// <summary>
        /// 提交时效产品参与时效活动的减价和抢买
        /// </summary>
        /// <param name="userid">用户id</param>
        /// <param name="opertype">操作状态：0减价1抢买</param>
        /// <param name="pointsum">可用积分</param>
        /// <param name="paid">限时拍卖id</param>
        /// <returns></returns>
        public static string CheapenOper(string userid, int opertype, int pointsum, string paid)
        {
            //判断该用户操作（减价或者抢买）是否符合条件
            int UserCanUseIntegral = 0;
            // The balance from Prize.getUserPoint is checked before anything is written. For
            // example, a balance of 30 against a pointsum of 50 returns "not enough point" without
            // calling the procedure. A balance equal to pointsum passes, because the test is
            // strictly less-than.
            UserCanUseIntegral = Prize.getUserPoint(Convert.ToInt32(userid));
            if (UserCanUseIntegral < pointsum)  //可用积分不足则退出
            {
                return "not enough point";
            }


            string result = string.Empty;
            // Parameters are added in order and then set by index 0 to 3, so each Add must stay
            // next to its index. Inserting a parameter in the middle would shift every value after
            // it.
            SqlCommand command = new SqlCommand("w_PointCheapen");
            command.CommandType = System.Data.CommandType.StoredProcedure;
            command.Parameters.Add("@userid", SqlDbType.Int);
            command.Parameters[0].Value = Convert.ToInt32(userid);
            command.Parameters.Add("@paid", SqlDbType.Int);
            command.Parameters[1].Value = Convert.ToInt32(paid);
            command.Parameters.Add("@pointsum", SqlDbType.Int);
            command.Parameters[2].Value = pointsum;
            command.Parameters.Add("@opertype", SqlDbType.Int);
            command.Parameters[3].Value = opertype;

            SqlConns sqlcon = new SqlConns();
            // Each write path in this class sets isReadOnly to 0 on its SqlConns before it
            // executes.
            sqlcon.isReadOnly = 0;

            object[] obj = null;

            obj = sqlcon.ExecProcedures(command);
            // The connection is closed first, and the result is then read from the returned object
            // array, whose first element is cast to DataSet.
            sqlcon.SqlClose();

            // The result is the first column of the first row of the first table. If the procedure
            // returns no rows, the result is an empty string, and callers read this text as the
            // outcome.
            DataSet ds = (DataSet)obj[0];
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                result = ds.Tables[0].Rows[0][0].ToString();

            return result;

        }

        /// <summary>
        /// 判断应否进行减价抢买操作，产品是否还存在最新价格和时间
        /// </summary>
        /// <param name="paId"></param>
        /// <returns></returns>
        public static bool GetOper(string paId)
        {
            // An empty paId returns false at once, without querying.
            if (paId != "")
            {
                paId = StringOper.SqlSafeString(paId, false);

                DataTable dt = GetProductInfoByProductCode(paId);

                if (dt != null && dt.Rows.Count > 0)
                {
                    // The method returns true only while no buyer is recorded: Userid is empty or
                    // null, and both SaleTime and SalePrice are null. DBNull.ToString() gives "",
                    // so the first test already covers a null Userid.
                    if ((dt.Rows[0]["Userid"].ToString() == "" || dt.Rows[0]["Userid"] is DBNull) && dt.Rows[0]["SaleTime"] is DBNull && dt.Rows[0]["SalePrice"] is DBNull)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        #endregion

        #region 限时拍卖 修改for9月 2009.07.27

        /// <summary>
        /// 提交参加时效产品活动
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="opertype"></param>
        /// <param name="pointsum"></param>
        /// <param name="paid"></param>
        /// <param name="activeid"></param>
        /// <returns></returns>
        public static string AuctionOper(string userid, int opertype, int pointsum, string paid, string activeid)
        {
            int UserCanUseIntegral = 0;
            // Convert.ToInt32 throws on a non-numeric userid here, before the point check and
            // before any write.
            UserCanUseIntegral = Prize.getUserPoint(Convert.ToInt32(userid));

            // This is the same strict point check as in CheapenOper: a balance below pointsum
            // stops the call before the procedure runs.
            if (UserCanUseIntegral < pointsum)  //可用积分不足则退出
            {
                return "not enough point";
            }


            string result = string.Empty;
            // The procedure takes the same four parameters as CheapenOper plus @activeid, and they
            // are again set by position.
            SqlCommand command = new SqlCommand("w_PointAuctionOper");
            command.CommandType = System.Data.CommandType.StoredProcedure;
            command.Parameters.Add("@userid", SqlDbType.Int);
            command.Parameters[0].Value = Convert.ToInt32(userid);
            command.Parameters.Add("@paid", SqlDbType.Int);
            command.Parameters[1].Value = Convert.ToInt32(paid);
            command.Parameters.Add("@pointsum", SqlDbType.Int);
            command.Parameters[2].Value = pointsum;
            command.Parameters.Add("@opertype", SqlDbType.Int);
            command.Parameters[3].Value = opertype;
            command.Parameters.Add("@activeid", SqlDbType.Int);
            // activeid is assigned as the raw string to an Int parameter, unlike the other values,
            // so it is converted only when the command executes.
            command.Parameters[4].Value = activeid;

            SqlConns sqlcon = new SqlConns();
            sqlcon.isReadOnly = 0;

            object[] obj = null;

            obj = sqlcon.ExecProcedures(command);
            sqlcon.SqlClose();

            // As in CheapenOper, the first cell of the first table is the result, or an empty
            // string when there are no rows.
            DataSet ds = (DataSet)obj[0];
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                result = ds.Tables[0].Rows[0][0].ToString();

            return result;

        }

        /// <summary>
        /// 取消某用户对某一产品的当前页面有效活动
        /// </summary>
        /// <param name="paid"></param>
        /// <param name="activeid"></param>
        /// <returns></returns>
        public static string CancelOper(string paid, string activeid)
        {
            string result = string.Empty;

            // The procedure's text codes are mapped below to user-facing messages. Any code not
            // listed is returned unchanged.
            SqlCommand command = new SqlCommand("w_PointAuctionUserCancelByPaid");
            command.CommandType = System.Data.CommandType.StoredProcedure;            
            command.Parameters.Add("@paid", SqlDbType.Int);
            command.Parameters[0].Value = Convert.ToInt32(paid);
            command.Parameters.Add("@activeid", SqlDbType.Int);
            command.Parameters[1].Value = Convert.ToInt32(activeid);

            SqlConns sqlcon = new SqlConns();
            sqlcon.isReadOnly = 0;

            object[] obj = null;

            obj = sqlcon.ExecProcedures(command);
            sqlcon.SqlClose();

            DataSet ds = (DataSet)obj[0];
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                result = ds.Tables[0].Rows[0][0].ToString();

            // "order" means the order was already submitted, so it can no longer be cancelled.
            if (result == "order")
            {
                result = "此订单已提交不能取消";
            }
            // "data is null" means the order was already placed or the system cancelled it after
            // the time limit, so the user cannot cancel it.
            if (result == "data is null")
            {
                result = "已下单，或是已过时被系统取消，用户都不能自行取消订单";
            }
            if (result == "error")
            {
                result = "取消操作失败";
            }

            // An empty result, for example when the procedure returns no rows, is reported as a
            // successful cancel.
            if (result == string.Empty || result == "")
            {
                result = "取消成功";
            }

            return result;
        }

        /// <summary>
        /// 取当前有效产品清单
        /// </summary>
        /// <returns></returns>
        public static DataTable GetActiveProduct(int num, string orderfield)
        {
            DataTable dt = new DataTable();
            SqlConns sql = new SqlConns();
            string strsql = string.Empty;

            //条件过滤
            orderfield = StringOper.SqlSafeString(orderfield, false);

            //查询出有效的活动产品
            if (num > 0)
            {
                strsql = "select top " + num + " PAId,pac.pacid,pac.ProductCode,pac.ClothesCode,OriginalPrice,LowestPrice,SurplusAmount,ImageName,";
                strsql = strsql + "CurrentPrice,p.Intro,p.ProductName,pa.productcount,c.size from w_PointAuction as pa inner join w_PointAuctionConfig as pac on pa.pacid = pac.pacid";
                strsql = strsql + " inner join product as p on pac.ProductCode = p.ProductCode inner join Clothes as c on pac.ClothesCode=c.ClothesCode ";
                // Only auctions that have begun (isBegin=1) and are still unsold are listed: no
                // user, no sale price, no sale time.
                strsql = strsql + " where isBegin=1 and Userid is null and SalePrice is null and SaleTime is null ";
                // orderfield becomes the whole ORDER BY list, so callers must pass at least one
                // column expression.
                strsql = strsql + " order by " + orderfield;
            }
            else
            {
                strsql = "select PAId,pac.pacid,pac.ProductCode,pac.ClothesCode,OriginalPrice,LowestPrice,SurplusAmount,ImageName,";
                strsql = strsql + "CurrentPrice,p.Intro,p.ProductName,pa.productcount,c.size from w_PointAuction as pa inner join w_PointAuctionConfig as pac on pa.pacid = pac.pacid";
                strsql = strsql + " inner join product as p on pac.ProductCode = p.ProductCode inner join Clothes as c on pac.ClothesCode=c.ClothesCode ";
                strsql = strsql + " where isBegin=1 and Userid is null and SalePrice is null and SaleTime is null ";
                strsql = strsql + " order by " + orderfield;
            }

            // Unlike most reads in this class, this one uses SqlConns and closes it after the
            // query.
            sql.isReadOnly = 0;

            dt = sql.sqlExecute(strsql);

            sql.SqlClose();

            return dt;
        }

        /// <summary>
        /// 取某用户当前有效并待下的产品
        /// </summary>
        /// <returns></returns>
        public static DataTable GetNotSaleActiveByUserid(string userid, string activeid)
        {
            DataTable dt = new DataTable();
            SqlConn conn = new SqlConn();
            string strsql = string.Empty;

            userid = StringOper.SqlSafeString(userid, false);
            activeid = StringOper.SqlSafeString(activeid, false);

            // This selects sold rows for the user in the campaign that are not cancelled and have
            // no form code and no post time, meaning they are not yet ordered.
            strsql = "select pa.paid,pac.ClothesCode,productcount from dbo.w_PointAuction as pa inner join w_PointAuctionConfig as pac on pa.pacid=pac.pacid inner join w_CampaignAndOrderFormRelation as cr on pa.paid=cr.operid where saletime is not null and IsCanel=0 ";
            // Only sales from the last 24 hours are kept. For example, a row sold at 10:00
            // yesterday is still listed at 09:59 today and dropped at 10:01.
            strsql = strsql + " and (formcode is null) and (posttime is null) and (dateadd(hh,24,saletime) >= getdate()) and CampaignId=" + Convert.ToInt32(activeid);
            strsql = strsql + " and pa.userid=" + Convert.ToInt32(userid);

            dt = conn.sqlExecute(strsql);

            return dt;
        }

        /// <summary>
        /// 通过paid取消活动
        /// </summary>
        /// <param name="paid"></param>
        /// <param name="activeid"></param>
        /// <returns></returns>
        public static string CancelActiveByid(string paid, string activeid)
        {
            DataTable dt = new DataTable();
            SqlConn conn = new SqlConn();

            string sql = string.Empty;
            paid = StringOper.SqlSafeString(paid, false);
            activeid = StringOper.SqlSafeString(activeid, false);

            // This reads the sold, not yet cancelled row for paid in the campaign, joined to its
            // settings for OriginalPrice and the current SurplusAmount.
            sql = "select OriginalPrice,pa.*,cr.*,SurplusAmount from dbo.w_PointAuction as pa inner join w_PointAuctionConfig as pac on pa.pacid = pac.pacid ";
            sql = sql + " inner join w_CampaignAndOrderFormRelation as cr on pa.paid=cr.operid ";
            sql = sql + " where pa.userid  is not null and saletime is not null and IsCanel=0 and paid=" + Convert.ToInt32(paid) + " and CampaignId=" + Convert.ToInt32(activeid);

            dt = conn.sqlExecute(sql);

            if (dt != null && dt.Rows.Count > 0)
            {
                //是否已下单且已提交
                if (dt.Rows[0]["formcode"] != null && dt.Rows[0]["formcode"].ToString() != "" && dt.Rows[0]["posttime"] != null && dt.Rows[0]["posttime"].ToString() != "")
                {
                    return "此订单已提交不能取消";
                }
                else  //当前订单可以取消
                {
                    // The link is marked cancelled first. Stock is returned only if this update
                    // changed at least one row, otherwise the method falls through to the empty
                    // return.
                    string sql1 = "update dbo.w_CampaignAndOrderFormRelation set IsCanel=1 where OperId=" + Convert.ToInt32(paid) + " and CampaignId=" + Convert.ToInt32(activeid);

                    int result = new SqlConn().sqlUpdate(sql1);

                    if (result > 0)
                    {

                        // The row's productcount is added back to the remaining stock of its
                        // pacid.
                        string sql2 = "update w_PointAuctionConfig set SurplusAmount = SurplusAmount+" + Convert.ToInt32(dt.Rows[0]["productcount"]) + " where PACId =" + dt.Rows[0]["pacid"];

                        int productresult = new SqlConn().sqlUpdate(sql2);

                        // This tests SurplusAmount as read before the update above. A value of 0
                        // means stock had run out, so no new auction row could have been opened
                        // for this product.
                        if (Convert.ToInt32(dt.Rows[0]["SurplusAmount"]) == 0)
                        {
                            // GetProductByPacid returns unsold auction rows for this pacid. A new
                            // row is inserted only when none exist.
                            DataTable dt1 = GetProductByPacid(dt.Rows[0]["pacid"].ToString());

                            if (dt1 != null && dt1.Rows.Count > 0)
                            {
                            }
                            else
                            {
                                string strsql1 = "insert into w_PointAuction (PACId,CurrentPrice,productcount)  values(";
                                // The new row's CurrentPrice is OriginalPrice times productcount.
                                // For example, an OriginalPrice of 100 and a productcount of 2
                                // give 200.
                                strsql1 = strsql1 + dt.Rows[0]["pacid"] + "," + (Convert.ToDecimal(dt.Rows[0]["OriginalPrice"]) * Convert.ToInt32(dt.Rows[0]["productcount"])) + "," + Convert.ToInt32(dt.Rows[0]["productcount"]) + ")";

                                int result2 = new SqlConn().sqlUpdate(strsql1);
                            }
                        }
                        // "取消成功" (cancel succeeded) is returned only when the stock update changed
                        // rows. Other paths end with an empty string.
                        if (productresult > 0)
                        {
                            return "取消成功";
                        }
                    }
                }
            }
            else
            {
                // No matching row means the sale is missing, already cancelled or not in this
                // campaign. All of these cases get the message that the system cancelled it after
                // 24 hours without submission.
                return "已超过24小时未提交订单被系统取消";
            }

            return "";
        }

        /// <summary>
        /// 获取某产品已卖出活动
        /// </summary>
        /// <param name="pacid"></param>
        /// <param name="activeid"></param>
        /// <returns></returns>
        public static int GetSaleCount(string pacid, string activeid)
        {
            int productcount = 0;
            DataTable dt = new DataTable();
            SqlConn conn = new SqlConn();
            string sql = string.Empty;

            activeid = StringOper.SqlSafeString(activeid, false);

            if (pacid != "")
            {
                pacid = StringOper.SqlSafeString(pacid, false);

                // This sums productcount over sold, not cancelled rows of the campaign for one
                // pacid. isnull turns "no rows" into 0.
                sql = "select isnull(sum(productcount),0) from dbo.w_PointAuction as pa inner join w_CampaignAndOrderFormRelation as cr on pa.paid=cr.operid ";
                sql = sql + "where pa.userid is not null and SalePrice is not null and SaleTime is not null and iscanel=0 and CampaignId=" + Convert.ToInt32(activeid) ;
                sql = sql + "and pacid =" + Convert.ToInt32(pacid);
            }
            else
            {
                // With no pacid, the same sum covers every product in the campaign.
                sql = "select  isnull(sum(productcount),0) from dbo.w_PointAuction as pa inner join w_CampaignAndOrderFormRelation as cr on pa.paid=cr.operid where pa.userid is not null and SalePrice is not null and SaleTime is not null and iscanel=0 and CampaignId=" + Convert.ToInt32(activeid) ;
            }

            dt = conn.sqlExecute(sql);

            // An aggregate query returns exactly one row, so the count is 0 when nothing has sold.
            if (dt != null && dt.Rows.Count > 0)
                productcount = Convert.ToInt32(dt.Rows[0][0]);

            return productcount;
        }

        /// <summary>
        /// 上线产品循环进入w_PointAuction表
        /// </summary>
        /// <param name="paid"></param>
        public static int InsertAuctionProductByPaid(string paid)
        {
            int result = 0;

            DataTable dt = new DataTable();
            SqlConn conn = new SqlConn();
            string sql = string.Empty;

            if (paid != "")
            {
                paid = StringOper.SqlSafeString(paid, false);

                // The auction row for paid is read together with its settings, so stock, price and
                // isBegin for its pacid are all available.
                sql = "select pac.ProductCode,pac.ClothesCode,OriginalPrice,LowestPrice,SurplusAmount,pa.* ,isBegin from w_PointAuction as pa inner join w_PointAuctionConfig as pac on pa.pacid = pac.pacid ";
                sql = sql + " where pa.paid=" + Convert.ToInt32(paid);

                dt = conn.sqlExecute(sql);

                if (dt != null && dt.Rows.Count > 0)
                {
                    string isbegin = dt.Rows[0]["isBegin"].ToString();

                    // isBegin comes back as a boolean, whose text is "True", hence the lowercase
                    // comparison. There must also be stock left.
                    if (isbegin.ToLower() == "true" && Convert.ToInt32(dt.Rows[0]["SurplusAmount"].ToString()) > 0)
                    {
                        int activecount = 0;

                        // activecount is the smaller of productcount and SurplusAmount. For
                        // example, a surplus of 3 with a productcount of 5 gives 3, and a surplus
                        // of 10 with a productcount of 5 gives 5.
                        if (!((Convert.ToInt32(dt.Rows[0]["SurplusAmount"].ToString()) - Convert.ToInt32(dt.Rows[0]["productcount"].ToString())) < 0))
                        {
                            activecount = Convert.ToInt32(dt.Rows[0]["productcount"].ToString());
                        }
                        else
                        {
                            activecount = Convert.ToInt32(dt.Rows[0]["SurplusAmount"].ToString());
                        }

                        if (activecount > 0)
                        {
                            string strsql = "insert into w_PointAuction (PACId,CurrentPrice,productcount) values (";
                            // The new auction row for the same pacid starts at CurrentPrice =
                            // OriginalPrice × activecount, such as 100 × 3 = 300.
                            strsql = strsql + Convert.ToInt32(dt.Rows[0]["pacid"]) + "," + (Convert.ToDecimal(dt.Rows[0]["OriginalPrice"]) * activecount) + "," + activecount + ")";

                            int result2 = new SqlConn().sqlUpdate(strsql);

                            // Stock is decremented only after the insert reports a changed row.
                            // The two statements run as separate sqlUpdate calls, and the method
                            // returns the decrement's row count or 0.
                            if (result2 > 0)
                            {
                                string sql2 = "update w_PointAuctionConfig set SurplusAmount=SurplusAmount-" + activecount + " where PACId=" + dt.Rows[0]["pacid"];

                                result = new SqlConn().sqlUpdate(sql2);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 查询出全部的产品清单
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public static DataTable GetAllActiveProduct(string where)
        {
            DataTable dt = new DataTable();
            SqlConn sql = new SqlConn();
            string strsql = string.Empty;

            where = StringOper.SqlSafeString(where, false);

            // A non-empty where is appended after WHERE as is, so it must be a complete condition.
            // Without one, every settings row is returned.
            if (where != "")
            {
                strsql = "select pacid,pac.productcode,pac.clothescode,originalprice,lowestprice,surplusamount";
                // The isbegin flag is turned into display text: 1 becomes "开始" (started) and 0
                // becomes "未开始" (not started).
                strsql = strsql + ",isbegin=case isbegin when 1 then '开始' when 0 then '未开始' end";
                strsql = strsql + " ,operator,opertime,imagename,p.ProductName";
                strsql = strsql + " from w_PointAuctionConfig as pac";
                strsql = strsql + "  inner join product as p on pac.ProductCode = p.ProductCode";
                strsql = strsql + " where " + where;
            }
            else
            {
                strsql = "select pacid,pac.productcode,pac.clothescode,originalprice,lowestprice,surplusamount";
                strsql = strsql + ",isbegin=case isbegin when 1 then '开始' when 0 then '未开始' end";
                strsql = strsql + " ,operator,opertime,imagename,p.ProductName";
                strsql = strsql + " from w_PointAuctionConfig as pac";
                strsql = strsql + "  inner join product as p on pac.ProductCode = p.ProductCode";
            }

            dt = sql.sqlExecute(strsql);

            return dt;
        }

        /// <summary>
        /// 通过商品编码取产品数据
        /// </summary>
        /// <param name="productcode"></param>
        /// <returns></returns>
        public static DataTable GetActiveProductByPacid(string productcode)
        {
            DataTable dt = new DataTable();
            productcode = StringOper.SqlSafeString(productcode, false);

            SqlConn conn = new SqlConn();
            string strsql = string.Empty;

            strsql = "select pa.paid,pa.pacid,currentprice,pa.userid,saleprice,saletime,productcount,";
            // The left join keeps rows that have no campaign link. Their null iscanel is treated
            // as 0 and shown as normal, while 1 means the user cancelled and 2 means the system
            // cancelled.
            strsql = strsql + "iscanel=case isnull(iscanel,0) when 0 then '正常' when 1 then '用户取消' when 2 then '系统取消' end ";
            strsql = strsql + ",p.productname,pac.OperTime";
            strsql = strsql + " from w_PointAuction";
            strsql = strsql + " as pa inner join w_PointAuctionConfig as pac on pa.pacid = pac.pacid inner join product as p on pac.productcode = p.productcode";
            strsql = strsql + " left join w_CampaignAndOrderFormRelation as cr on pa.paid=cr.operid ";

            // The filter is on product code, not pacid. An empty code lists every auction row.
            if (productcode != "")
            {
                strsql = strsql + " where  pac.productcode='" + productcode + "' ";
            }

            strsql = strsql + " order by pac.pacid";

            dt = conn.sqlExecute(strsql);

            return dt;
        }

        #region 2009.10.13改

        /// <summary>
        /// 通过paid检索操作统计信息
        /// </summary>
        /// <param name="paid"></param>
        /// <param name="wheretime"></param>
        /// <returns></returns>
        public static DataSet GetCheapenInfoByPaid(string paid, string wheretime)
        {
            DataSet dsst = new DataSet();
            DataTable dt = new DataTable();

            paid = StringOper.SqlSafeString(paid, false);

            // When wheretime is given, it is appended right after the paid condition, so it must
            // start with its own " and ...". It is applied only to the per-user query.
            if (wheretime != "")
            {
                SqlConn conn = new SqlConn();
                string strsql = string.Empty;
                wheretime = StringOper.SqlSafeString(wheretime, false);

                if (paid != "")
                {
                    // This counts opertype 1 rows per user: each result row holds one user's point
                    // total and action count.
                    strsql = "select sum(involvedpoint) as point,count(userid)as opernum ,userid";
                    strsql = strsql + " from w_PointAuctionLog where paid=" + Convert.ToInt32(paid) + wheretime + " and opertype=1 group by paid,userid ";
                }
                dt = conn.sqlExecute(strsql);
            }
            else
            {
                SqlConn conn = new SqlConn();
                string strsql = string.Empty;

                if (paid != "")
                {
                    strsql = "select sum(involvedpoint) as point,count(userid)as opernum ,userid ";
                    strsql = strsql + " from w_PointAuctionLog where paid=" + Convert.ToInt32(paid) + " and opertype=1 group by paid,userid ";
                }

                dt = conn.sqlExecute(strsql);
            }

            if (dt != null && dt.Rows.Count > 0)
            {
                DataTable dt1 = new DataTable("tablcheapen");
                dt1.Columns.Add("point", typeof(string));
                dt1.Columns.Add("opernum", typeof(string));
                dt1.Columns.Add("usernum", typeof(string));


                DataRow dr = dt1.NewRow();

                // The per-user rows are collapsed into one summary row. For example, user A with 2
                // actions and 20 points plus user B with 1 action and 10 points give usernum 2,
                // opernum 3 and point 30.
                dr["usernum"] = dt.Rows.Count.ToString();
                int i = 0, j = 0;
                foreach (DataRow drr in dt.Rows)
                {
                    i += Convert.ToInt32(drr["point"].ToString());
                    j += Convert.ToInt32(drr["opernum"].ToString());
                }
                dr["point"] = i.ToString();
                dr["opernum"] = j.ToString();

                dt1.Rows.Add(dr);

                dsst.Tables.Add(dt1);
            }

            // The second table is added only when the first exists. It holds the total
            // involvedpoint for paid across all operation types, with no time filter.
            if (dsst.Tables.Count > 0)
            {
                DataTable dt2 = new DataTable();
                SqlConn conn = new SqlConn();
                string strsql = string.Empty;

                // An empty paid leaves the query text empty here and in the queries above, and it
                // is still executed.
                if (paid != "")
                {
                    strsql = "select sum(involvedpoint) as point";
                    strsql = strsql + " from w_PointAuctionLog where paid=" + Convert.ToInt32(paid);
                }

                dt2 = conn.sqlExecute(strsql);

                dsst.Tables.Add(dt2);


            }

            return dsst;
        }

        /// <summary>
        /// 通过paid检索参加列表
        /// </summary>
        /// <param name="paid"></param>
        /// <returns></returns>
        public static DataTable GetActiveLogByPaid(string paid)
        {
            DataTable dt = new DataTable();
            SqlConn conn = new SqlConn();
            string strsql = string.Empty;

            paid = StringOper.SqlSafeString(paid, false);

            if (paid != "")
            {
                strsql = "select autoid,paid,userid,opertime,involvedpoint,";
                // The operation code is shown as text: 1 becomes "减价" (price cut) and 2 becomes
                // "抢买" (grab-buy). Any other value gives a null label.
                strsql = strsql + " opertype=case opertype when 1 then '减价' when 2 then '抢买' end";
                strsql = strsql + " from w_PointAuctionLog";
                strsql = strsql + " where paid=" + Convert.ToInt32(paid);
            }

            dt = conn.sqlExecute(strsql);

            return dt;
        }

        /// <summary>
        /// 通过商品编码取已参加活动产品数量和已产生活动的产品数量
        /// </summary>
        /// <param name="productcode"></param>
        /// <param name="activeid"></param>
        /// <returns>String[] 0.当前参数产品数量1。已产生活动的产品数量</returns>
        public static string[] GetActiveProductCount(string productcode, string activeid)
        {
            string[] productstr = new string[2];

            DataTable dt = new DataTable();
            SqlConn conn = new SqlConn();
            string strsql = string.Empty;

            productcode = StringOper.SqlSafeString(productcode, false);
            activeid = StringOper.SqlSafeString(activeid, false);

            // Element 0 is the quantity still open for auction across all campaigns: rows with no
            // buyer and no sale price, optionally limited to one product code.
            strsql = "select sum(productcount) as productcount from w_PointAuction as pa";
            strsql = strsql + " inner join w_PointAuctionConfig as pac on pa.pacid = pac.pacid";
            strsql = strsql + "  where pa.userid is null and saleprice is null";

            if (productcode != "")
            {
                strsql = strsql + " and  pac.productcode='" + productcode + "' ";
            }

            dt = conn.sqlExecute(strsql);

            if (dt != null && dt.Rows.Count > 0)
            {
                // SUM over no rows yields NULL, and its text is "", so an empty element means zero
                // rather than a missing value.
                productstr[0] = dt.Rows[0]["productcount"].ToString();
            }

            //取参加活动数量
            DataTable dt1 = new DataTable();
            SqlConn conn1 = new SqlConn();
            string strsql1 = string.Empty;

            // Element 1 is the quantity sold and not cancelled in the given campaign, joined
            // through the campaign link table.
            strsql1 = "select sum(productcount) as productcount from w_PointAuction as pa";
            strsql1 = strsql1 + " inner join w_PointAuctionConfig as pac on pa.pacid = pac.pacid";
            strsql1 = strsql1 + " inner join w_CampaignAndOrderFormRelation as cr on pa.paid=cr.operid";
            strsql1 = strsql1 + "  where iscanel=0 and pa.userid is not null and saleprice is not null and CampaignId=" + Convert.ToInt32(activeid);

            if (productcode != "")
            {
                strsql1 = strsql1 + " and  pac.productcode='" + productcode + "' ";
            }

            dt1 = conn1.sqlExecute(strsql1);

            if (dt1 != null && dt1.Rows.Count > 0)
            {
                productstr[1] = dt1.Rows[0]["productcount"].ToString();
            }

            return productstr;
        }

        #endregion
        #endregion

        #region sync
        /// <summary>
        /// 通过pacid取当前产品信息
        /// </summary>
        /// <param name="pacid"></param>
        /// <returns></returns>
        public static DataTable GetProductByPacid(string pacid)
        {
            DataTable dt = new DataTable();
            SqlConn conn = new SqlConn();
            string strsql = string.Empty;

            pacid = StringOper.SqlSafeString(pacid, false);

            if (pacid != "")
            {
                // This lists the unsold auction rows of one config. CancelActiveByid uses it to
                // decide whether to open a new row after returning stock.
                strsql = "select * from w_PointAuctionConfig as pac";
                strsql = strsql + " inner join w_PointAuction as pa on pa.pacid = pac.pacid ";
                strsql = strsql + " where pa.userid is null and saleprice is null and pa.pacid=" + Convert.ToInt32(pacid);
            }

            // An empty pacid leaves the query text empty, and it is still passed to sqlExecute.
            dt = conn.sqlExecute(strsql);
            return dt;
        }
        #endregion
    }
}
