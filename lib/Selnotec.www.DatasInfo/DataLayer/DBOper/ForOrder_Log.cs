/*
 * Inserts one row into ForOrder_log from a DataClasses.ForOrder_Log object using typed parameters.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 缺货登记表 ForOrder_log
    /// </summary>
    public static class ForOrder_Log
    {
        /// <summary>
        /// 插入一条缺货登记
        /// </summary>
        public static void Insert(DataClasses.ForOrder_Log log)
        {
            SqlCommand cmd = new SqlCommand("insert into ForOrder_log (ProductCode,HouseCode,Price,UserID,Amount,AddTime) values (@ProductCode,@HouseCode,@Price,@UserID,@Amount,@AddTime)");
            // Null product or warehouse codes are stored as empty strings, not NULL.
            cmd.Parameters.Add("@ProductCode", SqlDbType.NVarChar, 20).Value = log.ProductCode ?? "";
            cmd.Parameters.Add("@HouseCode", SqlDbType.VarChar, 10).Value = log.HouseCode ?? "";
            // Convert.ToDecimal turns Price into the decimal a Money parameter carries, whatever
            // its declared type.
            cmd.Parameters.Add("@Price", SqlDbType.Money).Value = System.Convert.ToDecimal(log.Price);
            cmd.Parameters.Add("@UserID", SqlDbType.Int).Value = log.UserID;
            cmd.Parameters.Add("@Amount", SqlDbType.Int).Value = log.Amount;
            // AddTime is the caller's time, not the server's getdate().
            cmd.Parameters.Add("@AddTime", SqlDbType.DateTime).Value = log.AddTime;
            new SqlConn().sqlUpdate(cmd);
        }
    }
}
