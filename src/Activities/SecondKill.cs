/*
 * Runs a member flash-sale campaign: signing a member up, reporting campaign and product timing,
 * listing winners, and making a purchase attempt that ends in an order. Sign-up, campaign, product
 * and purchase calls go through stored procedures. The first cell of the first result table is
 * handed back as a status string, with "error" in most methods when the result is empty or an
 * exception occurs. Page data comes back as JavaScript object-literal text with unquoted keys
 * rather than strict JSON. Sign-up runs on the main database and then copies the entry into
 * w_SecondKill_bmd on the activity database reached through GetConn and GetConns. A MarketCampaign
 * cookie is written once an order exists.
 */
using System;
using System.Web;
using Selnotec.PMethod.Sql;
using System.Data.SqlClient;
using System.Data;
using Common.Logging;
using Selnotec.www.Rules.Shopping;
using Selnotec.PMethod;
using Selnotec.www.DatasInfo.DataLayer.DataClasses;
using Selnotec.www.DatasInfo.DataLayer.DBOper;
using System.IO;
using System.Linq;

namespace Selnotec.www.Rules.Activities
{
    /// <summary>
    /// Every member is static and opens its own connections, so the methods share no state; callers
    /// tell outcomes apart only by the returned strings.
    /// </summary>
    public class SecondKill
    {
        /// <summary>
        /// 会员报名秒杀 2014/07/20
        /// </summary>
        /// <param name="UserId">会员登录ＩＤ</param>
        /// <param name="UserName">会员登录名</param>
        /// <param name="ActiveCode">活动编号</param>

        public static string SignUp2(int UserId, string UserName, int ActiveCode)
        {
            // Returns the procedure's first cell, or "error" when the procedure gives no row, the
            // copy into w_SecondKill_bmd fails or anything throws. Unlike SignUp, the procedure
            // runs in a transaction on the main connection that is committed only after the copy
            // succeeds, so a failed copy undoes the sign-up instead of needing a DELETE.
            string resultStr = "error";
            SqlCommand cmd = new SqlCommand("[w_SecondKill_SignUp]");
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@UserId", SqlDbType.Int));
            cmd.Parameters.Add(new SqlParameter("@CampaignId", SqlDbType.Int));
            cmd.Parameters.Add(new SqlParameter("@UserName", SqlDbType.VarChar));

            cmd.Parameters[0].Value = UserId;
            cmd.Parameters[1].Value = ActiveCode;
            cmd.Parameters[2].Value = UserName;

            SqlConns sqlconns = new SqlConns("DBCONNSTR", true);
            // ADO.NET requires an open connection for BeginTransaction, so the SqlConns built just
            // above must already be connected; binding the command to the transaction makes the
            // procedure run inside it.
            SqlTransaction tran = sqlconns.po_objConn.BeginTransaction();
            cmd.Transaction = tran;
            object[] objResultValue = null;
            try
            {
                objResultValue = sqlconns.ExecProcedures(cmd);
                DataSet ResultDS = (DataSet)objResultValue[0];
                if (ResultDS != null && ResultDS.Tables.Count > 0 && ResultDS.Tables[0].Rows.Count > 0)
                {
                    resultStr = ResultDS.Tables[0].Rows[0][0].ToString();
                    // Only "signupok" leads to the copy; any other status is committed and
                    // returned unchanged, and an empty result is committed and returns "error".
                    if (resultStr == "signupok")
                    {
                        // With no column list, the values must follow the table's column order:
                        // user id, name, campaign id, the server's current time, then 0 and two
                        // nulls. Only the name is quoted, with single quotes doubled, so O'Neil is
                        // written as 'O''Neil', and a null name is stored as an empty string.
                        string sql = "insert into w_SecondKill_bmd values(" + UserId + ",'" + (UserName ?? "").Replace("'", "''") + "'," + ActiveCode + ",getdate(),0,null,null)";
                        try
                        {
                            // GetConn opens a separate connection to the activity database, so
                            // this insert is outside tran; the Commit placed after it keeps the
                            // sign-up only when the copy went through.
                            GetConn().sqlUpdate(sql);
                            tran.Commit();
                        }
                        catch (Exception exsql)
                        {
                            tran.Rollback();
                            // MapPath needs HttpContext.Current, so outside a web request this
                            // line throws and control reaches the outer catch with the transaction
                            // already rolled back.
                            System.IO.File.AppendAllText(HttpContext.Current.Server.MapPath("/log/secondkill.txt"), DateTime.Now.ToString() + "报名同步失败:" + sql + Environment.NewLine + exsql.Message + Environment.NewLine);
                            resultStr = "error";
                        }
                    }
                    else tran.Commit();
                }
                else tran.Commit();
            }
            catch (Exception ex)
            {
                ILog logger = global::Common.Logging.LogManager.GetLogger(typeof(SecondKill));
                logger.Error("秒杀报名出错，", ex);
                resultStr = "error";
                // The inner catch may have rolled back already; a second Rollback would throw.
                if (tran.Connection != null)
                    tran.Rollback();
            }

            sqlconns.SqlClose();
            return resultStr;
        }
        //会员报名
        public static string SignUp(int UserId, string UserName, int ActiveCode)
        {
            // Same sign-up without a transaction: the procedure's effects stand at once. If the
            // copy into w_SecondKill_bmd throws, a DELETE for this campaign and user runs through
            // a default SqlConn before "error" is returned. An exception inside that recovery
            // reaches the outer catch, which also returns "error".
            string resultStr = "error";
            SqlCommand cmd = new SqlCommand("[w_SecondKill_SignUp]");
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@UserId", SqlDbType.Int));
            cmd.Parameters.Add(new SqlParameter("@CampaignId", SqlDbType.Int));
            cmd.Parameters.Add(new SqlParameter("@UserName", SqlDbType.VarChar));

            cmd.Parameters[0].Value = UserId;
            cmd.Parameters[1].Value = ActiveCode;
            cmd.Parameters[2].Value = UserName;

            SqlConns sqlconns = new SqlConns("DBCONNSTR", true);
            object[] objResultValue = null;
            try
            {
                objResultValue = sqlconns.ExecProcedures(cmd);
                DataSet ResultDS = (DataSet)objResultValue[0];
                if (ResultDS != null && ResultDS.Tables.Count > 0 && ResultDS.Tables[0].Rows.Count > 0)
                {
                    resultStr = ResultDS.Tables[0].Rows[0][0].ToString();
                    if (resultStr == "signupok")
                    {
                        string sql = "insert into w_SecondKill_bmd values(" + UserId + ",'" + (UserName ?? "").Replace("'", "''") + "'," + ActiveCode + ",getdate(),0,null,null)";
                        try
                        {
                            GetConn().sqlUpdate(sql);
                        }
                        catch (Exception exsql)
                        {
                            // Reusing sql means the log line below records this DELETE text, while
                            // the message after it is still the insert's exception.
                            sql = "DELETE FROM w_SecondKill_bmd WHERE CampaignId=" + ActiveCode + " AND UserId=" + UserId;
                            new  SqlConn().sqlUpdate(sql);//从表删除
                            System.IO.File.AppendAllText(HttpContext.Current.Server.MapPath("/log/secondkill.txt"), DateTime.Now.ToString() + "报名同步失败:" + sql + Environment.NewLine + exsql.Message + Environment.NewLine);
                            resultStr = "error";
                        }
                    }
                }
            } catch (Exception ex)
            {
                ILog logger = global::Common.Logging.LogManager.GetLogger(typeof(SecondKill));
                logger.Error("秒杀报名出错，", ex);
                resultStr = "error";
            }

            sqlconns.SqlClose();
            return resultStr;
        }
        //初始化秒杀活动信息
        public static string InitCampaign(int ActiveCode)
        {
            // Returns "error" when the procedure yields no row or throws. Otherwise it returns
            // text shaped like {CStartTime:"…",CEndTime:"…",CampaignState:"…",Data:…} from the
            // first row, with values copied between the quotes as they are.
            string resultStr = "error";
            SqlCommand cmd = new SqlCommand("[w_SecondKill_InitCampaign]");
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@CampaignId", SqlDbType.Int));
            cmd.Parameters[0].Value = ActiveCode;
            SqlConns sqlconns = new SqlConns();
            sqlconns.isReadOnly = 1;
            object[] objResultValue = null;
            try
            {
                objResultValue = sqlconns.ExecProcedures(cmd);
                DataSet ResultDS = (DataSet)objResultValue[0];
                if (ResultDS != null && ResultDS.Tables.Count > 0 && ResultDS.Tables[0].Rows.Count > 0)
                {
                    DataRow dr = ResultDS.Tables[0].Rows[0];
                    resultStr = "{CStartTime:\"" + dr["StartTime"] + "\",CEndTime:\"" + dr["EndTime"] + "\",CampaignState:\"" + dr["CampaignState"] + "\"";
                    string Data = ProductInfo(ActiveCode);
                    // ProductInfo starts from "null" rather than "error", so this test passes even
                    // when no product row was found, and the text then ends with Data:null.
                    if (Data != "error")
                    {
                        resultStr += ",Data:" + Data;
                    }
                    resultStr += "}";
                }
            }
            catch (Exception ex)
            {
                ILog logger = global::Common.Logging.LogManager.GetLogger(typeof(SecondKill));
                logger.Error("初始化活动信息出错了，", ex);
            }
            sqlconns.SqlClose();
            return resultStr;
        }
        //获取活动商品信息
        public static string ProductInfo(int ActiveCode)
        {
            // Returns the text "null" when the campaign has no product row or the call throws.
            // Otherwise it returns one object literal built from the first row only.
            string resultStr = "null";
            SqlCommand cmd = new SqlCommand("[w_SecondKill_GetProduct]");
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@CampaignId", SqlDbType.Int));
            cmd.Parameters[0].Value = ActiveCode;

            SqlConns sqlconns = GetConns();
            sqlconns.isReadOnly = 1;
            object[] objResultValue = null;
            try
            {
                objResultValue = sqlconns.ExecProcedures(cmd);
                DataSet ResultDS = (DataSet)objResultValue[0];
                if (ResultDS != null && ResultDS.Tables.Count > 0 && ResultDS.Tables[0].Rows.Count > 0)
                {
                    DataRow dr = ResultDS.Tables[0].Rows[0];

                    // MS is StartTime minus the now column in milliseconds, both read from the
                    // database, so the countdown does not depend on the web server's clock.
                    // Example: StartTime 10:00:00 and now 09:59:30 give "30000"; once the start
                    // has passed, the value is negative. Both values go through ToString and
                    // DateTime.Parse under the current culture.
                    resultStr = "{PID:\"" + dr["PID"] + "\",MS:\"" + DateTime.Parse(dr["StartTime"].ToString()).Subtract(DateTime.Parse(dr["now"].ToString())).TotalMilliseconds.ToString() + "\",ProductDescribe:\"" + dr["ProductDescribe"] + "\",ProductState:\"" + dr["ProductState"] + "\",Xuhao:\"" + dr["Xuhao"] + "\"}";
                }
            }
            catch (Exception ex)
            {
                ILog logger = global::Common.Logging.LogManager.GetLogger(typeof(SecondKill));
                logger.Error("初始化活动信息出错了，", ex);
            }
            sqlconns.SqlClose();
            return resultStr;
        }
        //获取秒杀时间
        public static string GetTime(int Pid)
        {
            // Gives the same millisecond countdown as ProductInfo's MS for one product id, with
            // the current time read in the same query; "0" is returned when no product row
            // matches.
            string resultStr = "0";
            string sql = "select StartTime,getdate() now from w_SecondKill_Product where pid=" + Pid;
            DataTable dt = GetConn().sqlExecute(sql);
            if (dt.Rows.Count > 0)
            {
                DateTime seckilltime = DateTime.Parse(dt.Rows[0][0].ToString());
                DateTime nowtime = DateTime.Parse(dt.Rows[0][1].ToString());
                resultStr = seckilltime.Subtract(nowtime).TotalMilliseconds.ToString();
            }
            return resultStr;
        }
        //获取秒杀用户
        /// <summary>
        /// 获取秒杀用户
        /// </summary>
        /// <param name="ActiveCode">活动编号</param>
        /// <param name="Start">游标的起始</param>
        /// <returns></returns>
        public static string GetUser(int ActiveCode, int Start)
        {
            // Returns an empty string when the campaign has no successful entries, otherwise a
            // JavaScript array in SKTime order. Every call reads all successful rows and only
            // skips the first Start of them, so Start must be zero or more; a Start at or past the
            // row count gives "[]".
            string resultStr = "";
            string sql = "select UserName,(select top 1 ProductDescribe from w_SecondKill_product where PID=w_SecondKill_bmd.pid and CampaignId=" + ActiveCode + ") from w_SecondKill_bmd where IsSucceed=1 and CampaignId=" + ActiveCode + " order by SKTime";
            DataTable dt = GetConn().sqlExecute(sql);
            if (dt.Rows.Count > 0)
            {
                resultStr = "[";
                for (int i = Start; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    // A comma goes before every element except the first, because the text is
                    // exactly "[" only until the first element is added.
                    if (resultStr != "[") resultStr += ",";
                    // The name is passed through Config.HideImportantStr before display, and each
                    // "|" in the product description becomes a full-width space.
                    resultStr += "{UserName:\"" + Config.HideImportantStr(dr[0].ToString()) + "\",Product:\"" + dr[1].ToString().Replace("|","　") + "\"}";
                }
                resultStr += "]";
            }
            return resultStr;
        }
        //执行秒杀服务
        public static string DoSecondKill(int UserId, int ActiveCode, int Pid)
        {
            // Returns "error" on an empty result, an exception or a failed order, otherwise the
            // procedure's first cell. An "ok" status is turned into an order for one unit of the
            // row's productcode for the user, who is also recorded as operator.
            string resultStr = "error";
            SqlCommand cmd = new SqlCommand("[w_SecondKill_DoSKill]");
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@UserId", SqlDbType.Int));
            cmd.Parameters[0].Value = UserId;
            cmd.Parameters.Add(new SqlParameter("@CampaignId", SqlDbType.Int));
            cmd.Parameters[1].Value = ActiveCode;
            cmd.Parameters.Add(new SqlParameter("@Pid", SqlDbType.Int));
            cmd.Parameters[2].Value = Pid;

            SqlConns sqlconns = GetConns();
            sqlconns.isReadOnly = 1;
            object[] objResultValue = null;
            try
            {
                objResultValue = sqlconns.ExecProcedures(cmd);
                DataSet ResultDS = (DataSet)objResultValue[0];
                if (ResultDS != null && ResultDS.Tables.Count > 0 && ResultDS.Tables[0].Rows.Count > 0)
                {
                    DataRow dr = ResultDS.Tables[0].Rows[0];

                    resultStr = dr[0].ToString();
                    if (resultStr == "ok")
                    {
                        var comm = new DatasInfo.DataLayer.DataClasses.ActivitiesComm();
                        comm.AddTime = DateTime.Now;
                        comm.Amount = 1;
                        comm.CampaignId = ActiveCode;
                        comm.ClothesCode = dr["productcode"].ToString();
                        comm.ExpireDays = 1;
                        comm.IsNormal = true;
                        comm.OperId = UserId;
                        comm.UserId = UserId;
                        // When CreateOrderForm reports false, the status becomes "error" even
                        // though the procedure returned "ok", and the user id and product code are
                        // logged.
                        if (!ActivitiesComm.CreateOrderForm(comm))
                        {
                            System.IO.File.AppendAllText(HttpContext.Current.Server.MapPath("/log/secondkill.txt"), DateTime.Now.ToString() + "秒杀成功下单失败。Userid:" + comm.UserId + "   产品号：" + comm.ClothesCode + Environment.NewLine);
                            resultStr = "error";
                        }
                        else
                        {
                            // The cookie value joins campaign and user with "|" and lasts one day;
                            // for example, campaign 12 and user 3456 give "12|3456".
                            // IsCreateOrderForm writes the same cookie.
                            CookieHelper.WriteCookie("MarketCampaign", ActiveCode + "|" + UserId, DateTime.Now.AddDays(1));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ILog logger = global::Common.Logging.LogManager.GetLogger(typeof(SecondKill));
                logger.Error("初始化活动信息出错了，", ex);
            }

            sqlconns.SqlClose();
            return resultStr;
        }
        //判断用户是否已经下单
        /// <summary>
        /// 判断用户是否已经生成了特定活动订单
        /// </summary>
        /// <param name="actionId">活动ID</param>
        /// <param name="UserId">用户ID</param>
        /// <returns></returns>
        public static string IsCreateOrderForm(int actionId, int UserId)
        {
            // Returns "have" and refreshes the MarketCampaign cookie when
            // ActivitiesComm.IsCreateOrderForm gives any row, and "no" for a null or empty table.
            string resultStr = "no";
            DataTable dt = ActivitiesComm.IsCreateOrderForm(actionId, UserId);
            if (dt != null && dt.Rows.Count > 0)
            {
                resultStr = "have";
                CookieHelper.WriteCookie("MarketCampaign", actionId + "|" + UserId, DateTime.Now.AddDays(1));
            }
            return resultStr;
        }

        /// <summary>
        /// 连接秒杀活动库
        /// </summary>
        /// <returns></returns>
        static SqlConns GetConns()
        {
            // Both helpers build a new object for the activity database on each call; this one is
            // the SqlConns type used with ExecProcedures and SqlClose, and GetConn below gives the
            // SqlConn type used with sqlExecute and sqlUpdate.
            return new SqlConns("DBCONNSTR_SecondActivity", true);
        }

        /// <summary>
        /// 连接秒杀活动库
        /// </summary>
        /// <returns></returns>
        static SqlConn GetConn()
        {
            return new SqlConn("DBCONNSTR_SecondActivity", true);
        }
    }
}
