/*
 * Exchanges a member's points for one gift card from a batch inside a single transaction.
 * ExchangeGiftCard opens the connection and transaction, DoExchange runs every check and write on
 * one command, and the outer method commits only when DoExchange returns 0, rolling back
 * otherwise.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.Proc
{
    /// <summary>
    /// 积分兑换礼品卡
    /// </summary>
    public static class Exchange
    {
        /// <summary>
        /// 用会员积分（表 UserPoint）兑换一张礼品卡：从批次 CardNoBatch（表 GiftCardExchange；卡为 GiftCard.Batch 相同者）
        /// 取一张未归属会员、未过期、有余额的卡归到此会员名下，扣去该批次一张卡所需的积分，并记入 GiftCardExchangeLog。
        /// 扣积分、归卡与记录在同一事务中
        /// </summary>
        /// <returns>
        /// -1 批次不支持兑换；0 兑换成功；1 批次的卡已兑换完；2 积分不足；3 数据库出错；4 此会员今日已兑换过此批次的卡
        /// </returns>
        public static int ExchangeGiftCard(int userID, string CardNoBatch)
        {
            string batch = (CardNoBatch ?? "").Trim();
            using (SqlConnection conn = new SqlConnection(new SqlConn().getStringConnention()))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    // A nonzero result can come after the points were already deducted, so the
                    // rollback is what undoes that deduction.
                    int result = DoExchange(conn, tran, userID, batch);
                    if (result == 0)
                        tran.Commit();
                    else
                        tran.Rollback();
                    return result;
                }
                catch (SqlException)
                {
                    // Only SqlException is mapped to 3; any other exception leaves the method, and
                    // the using block disposes the connection.
                    tran.Rollback();
                    return 3;
                }
            }
        }

        private static int DoExchange(SqlConnection conn, SqlTransaction tran, int userID, string batch)
        {
            SqlCommand cmd = new SqlCommand("select Points from GiftCardExchange where CardNoBatch=@CardNoBatch", conn, tran);
            cmd.Parameters.Add("@CardNoBatch", SqlDbType.NVarChar, 20).Value = batch;
            // All parameters stay on this one command and are reused by each following statement,
            // so later texts can refer to @UserID and @CardNoBatch.
            cmd.Parameters.Add("@UserID", SqlDbType.Int).Value = userID;
            object points = cmd.ExecuteScalar();
            if (points == null || points == DBNull.Value)
                return -1;
            cmd.Parameters.Add("@Points", SqlDbType.Int).Value = Convert.ToInt32(points);

            cmd.CommandText = "select count(*) from GiftCardExchangeLog where UserID=@UserID and CardNoBatch=@CardNoBatch and AddTime>=@Today";
            // DateTime.Today is midnight on the application machine, so the check covers exchanges
            // logged since then.
            cmd.Parameters.Add("@Today", SqlDbType.DateTime).Value = DateTime.Today;
            if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                return 4;

            cmd.CommandText = "select top 1 CardID from GiftCard where Batch=@CardNoBatch and UserID=0 and EndTime>=getdate() and Balance>0 order by CardID";
            object cardID = cmd.ExecuteScalar();
            if (cardID == null || cardID == DBNull.Value)
                return 1;
            cmd.Parameters.Add("@CardID", SqlDbType.NVarChar, 30).Value = cardID;

            // Points>=@Points makes the update touch no row when the balance is short, which
            // becomes result 2.
            cmd.CommandText = "update UserPoint set Points=Points-@Points where UserID=@UserID and Points>=@Points";
            if (cmd.ExecuteNonQuery() != 1)
                return 2;

            // UserID=0 is checked again, so a card claimed by another exchange between the select
            // and this update returns 1 instead of being taken over.
            cmd.CommandText = "update GiftCard set UserID=@UserID where CardID=@CardID and UserID=0";
            if (cmd.ExecuteNonQuery() != 1)
                return 1;

            cmd.CommandText = "insert into GiftCardExchangeLog (UserID,CardNoBatch,CardID,Points,AddTime) values (@UserID,@CardNoBatch,@CardID,@Points,getdate())";
            cmd.ExecuteNonQuery();
            return 0;
        }
    }
}
