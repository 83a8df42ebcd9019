/*
 * Handles point exchanges for gift cards. It lists the items currently on offer, runs an exchange
 * through P_Exchange_Process and then tries to queue a card mail, reads back an exchanged card,
 * and pages a user's exchange history. DoExchangeMain does the exchange, while IsSucceed and
 * DoExchange only interpret or serialize its table. Two plain field classes at the end hold
 * address data sent to and returned from logistics.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;
using Selnotec.www.DatasInfo.Proc.Parameter;
using Selnotec.www.DatasInfo.Proc;
using Selnotec.www.Rules.SelnotecXml.CommonMail;
using System;
namespace Selnotec.www.Rules.Cooperate
{
    public class tigerjifen
    {
        public tigerjifen()
        { }
    #region 积分兑换
        /// <summary>
        /// 获取当前兑换信息列表
        /// </summary>
        /// <returns>兑换信息</returns>
        public static DataTable GetList()
        {
            // An item is listed only if it is enabled, has stock left, falls inside its start and
            // end times, is not deleted (a null IsDel counts as 0) and is shown.
            string sql = "select PEIID,Name,Point from P_Exchange_Infomation where IsEnable=1 and AvailableNum>0 and StartTime <getdate() and EndTime>getdate() and isnull(IsDel,0)=0 and IsShow=1";
            SqlConn sc = new SqlConn();
            DataTable dt = sc.sqlExecute(sql);
            return dt;

        }
        /// <summary>
        /// 兑换是否成功
        /// </summary>
        /// <returns>兑换是否成功</returns>
        public static bool IsSucceed(int Userid, int PEIID)
        {
            DataTable dt = DoExchangeMain(Userid, PEIID);
            bool rs = false;
            if (dt != null && dt.Rows.Count > 0)
            {
                // Success means the first cell of the first row is exactly ok; a null or empty
                // table, or any other text, gives false.
                if (dt.Rows[0][0].ToString() == "ok")
                    rs = true;
            }
            return rs;
        }
        /// <summary>
        /// 兑换是否成功
        /// </summary>
        /// <returns>兑换是否成功</returns>
        public static string DoExchange(int Userid, int PEIID)
        {
            // A null table is replaced by an empty DataTable, so the JSON conversion always
            // receives a table.
            return Json.ToJson(DoExchangeMain(Userid, PEIID) ?? new DataTable());
        }
        /// <summary>
        /// 处理兑换
        /// </summary>
        /// <param name="Userid">用户ID</param>
        /// <param name="PEIID">兑换ID</param>
        /// <returns>兑换记录</returns>
        public static DataTable DoExchangeMain(int Userid,int PEIID)
        {
            SqlCommand cmd = new SqlCommand("[P_Exchange_Process]");
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@Userid", SqlDbType.Int));
            cmd.Parameters.Add(new SqlParameter("@PEIID", SqlDbType.Int));
            cmd.Parameters["@Userid"].Value = Userid;
            cmd.Parameters["@PEIID"].Value = PEIID;
            SqlConns sqlconn = new SqlConns();
            sqlconn.isReadOnly = 0;
            object[] objs = null;
            // pedid stays 0 if the call, the table access or the PEDID parse fails; dt is still
            // returned when only the parse fails.
            int pedid = 0;
            DataTable dt=null;
            try
            {
                objs = sqlconn.ExecProcedures(cmd);
                DataSet ds = (DataSet)objs[0];
                dt = ds.Tables[0];
                pedid = int.Parse(dt.Rows[0]["PEDID"].ToString());
            }
            catch
            {
            }
            // The connection is closed before the mail step runs, whether or not the exchange
            // succeeded.
            sqlconn.SqlClose();
            try
            {
                CommonMail cm = new CommonMail();
                MailModel mm = new MailModel();
                string cardInfo = "";
                string content = "";
                string subject = "";
                string aimAddr = "";
                string mailSource = "";
                // The mail step runs even when pedid is 0. A mail is queued as HTML only when
                // SendCardMail returns true, using the address, subject, body and source it hands
                // back. Any failure here is ignored and does not change the returned table.
                if (P_Exchange_Card.SendCardMail(pedid, out cardInfo, out content, out subject, out aimAddr, out mailSource))
                {
                    mm.AimAddr = aimAddr;
                    mm.Content = content;
                    mm.IsHtml = true;
                    mm.Subject = subject;
                    cm.AddMail(mm, mailSource);
                }
            }
            catch
            {
            }
            return dt;
        }
        /// <summary>
        /// 得到已兑换礼品卡信息
        /// </summary>
        /// <param name="PECID">兑换记录ID</param>
        /// <returns>卡号，密码</returns>
        public static string GetCard(int Userid, int PECID)
        {
            string returnstr = "error";
            // The batch returns card data only when this user has a P_Exchange_Detail row for the
            // PECID. pic is the item's img, or no when that is null.
            string sql = "if(exists(select top 1 1 from P_Exchange_Detail where UserID=" + Userid + " and PECID=" + PECID + "))select CardNO,Password,(select isnull(img,'no') from P_Exchange_Infomation where PEIID=P_Exchange_Card.PEIID) pic  from P_Exchange_Card where PECID=" + PECID;
            SqlConns sqlconn = new SqlConns();
            sqlconn.isReadOnly = 0;
            DataTable dt = sqlconn.sqlExecute(sql);
            sqlconn.SqlClose();
            if (dt != null && dt.Rows.Count > 0)
            {
                // The values are joined as CardNO|Password|pic, for example A1|B2|no; error is
                // returned when no row comes back.
                returnstr = dt.Rows[0][0].ToString() + "|" + dt.Rows[0][1].ToString() + "|" + dt.Rows[0][2].ToString();
            }
            return returnstr;
        }
        /// <summary>
        /// 获取兑换卡信息
        /// </summary>
        /// <param name="PEIID">兑换ID</param>
        /// <returns>兑换信息</returns>
        public static DataTable GetCardInfo(int PEIID)
        {
            // The inner join with one card row of the same PEIID adds that card's start and end
            // times as cstarttime and cendtime, so an item with no cards gives no row.
            string sql = "select * from (select * from P_Exchange_Infomation where PEIID="+PEIID+") a inner join (select top 1 PEIID cPEIID,starttime cstarttime,endtime cendtime from P_Exchange_Card where PEIID="+PEIID+") b on a.PEIID=b.cPEIID";
            SqlConn sc = new SqlConn();
            DataTable dt = sc.sqlExecute(sql);
            return dt;
        }
        /// <summary>
        /// 获取兑换记录
        /// </summary>
        /// <param name="asp">兑换记录列表参数</param>
        /// <returns>兑换信息</returns>
        public static DataTable GetExchangeList(UserExchangeList asp)
        {
            // asp must not be null: IndexPage, PageSize and UserID pick the page, and RecordCount
            // is sent in and read back.
            DataTable dt = null;
            SqlCommand cmd = new SqlCommand("w_User_Exchage_List");
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@IndexPage", SqlDbType.Int);
            cmd.Parameters["@IndexPage"].Value = asp.IndexPage;
            cmd.Parameters.Add("@PageSize", SqlDbType.Int);
            cmd.Parameters["@PageSize"].Value = asp.PageSize;
            cmd.Parameters.Add("@RecordCount", SqlDbType.Int);
            cmd.Parameters["@RecordCount"].Value = asp.RecordCount;
            cmd.Parameters["@RecordCount"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.Add("@UserID", SqlDbType.Int);
            cmd.Parameters["@UserID"].Value = asp.UserID;
            SqlConns sqlconn = new SqlConns();
            sqlconn.isReadOnly = 1;
            object[] objs = null;
            try
            {
                objs = sqlconn.ExecProcedures(cmd);
            }
            catch
            {
            }
            // Results are handled as in ModelActivity.SelectList: if the call fails, objs is null,
            // the second catch absorbs the error, and null is returned with RecordCount unchanged.
            sqlconn.SqlClose();
            try
            {
                DataSet ds = (DataSet)objs[0];
                dt = ds.Tables[0];
                System.Collections.ArrayList al = (System.Collections.ArrayList)objs[1];
                if (al[0] != null)
                    asp.RecordCount = System.Convert.ToInt32(al[0]);
            }
            catch
            {
            }
            return dt;
        }
        #endregion
    }
    /// <summary>
    /// 物流返回的地址信息类
    /// </summary>
    public class BackTenpayAddress
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public BackTenpayAddress()
        { }
        /// <summary>
        /// Every field starts as an empty string, so unset values read as empty rather than null.
        /// </summary>
        public string SignType = "";
        public string Charset = "";
        public string Chnid = "";
        public string Area = "";
        public string FRegionId = "";
        public string FRegionName2 = "";
        public string FRegionName3 = "";
        public string Faddrstreet = "";
        public string Ftel = "";
        public string Fzipcode = "";
        public string Total = "";
        public string Retcode = "";
        public string Retmsg = "";
        public string Sign = "";
    }
    #region 派物流发货类
    /// <summary>
    /// 向物流提交的地址信息类
    /// </summary>
    public class TenpayAddress
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public TenpayAddress()
        { }
        /// <summary>
        /// As in BackTenpayAddress, every field starts as an empty string rather than null.
        /// </summary>
        public string Username = "";
        public string Province = "";
        public string City = "";
        public string Area = "";
        public string Useraddress = "";
        public string Postcode = "";
        public string Usertel = "";
        public string Usermobile = "";     
    }
    #endregion
}
