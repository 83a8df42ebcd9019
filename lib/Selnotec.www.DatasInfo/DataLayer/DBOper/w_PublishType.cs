/*
 * Writes rows of the w_PublishType table, using a new SqlConn for each call. Insert binds PubName
 * and PubEnName as parameters, while Update and Delete paste caller-written SET and WHERE text
 * into the statement.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 静态发布类型表 w_PublishType
    /// </summary>
    public static class w_PublishType
    {
        /// <summary>
        /// 新增发布类型
        /// </summary>
        public static bool Insert(DataClasses.w_PublishType type)
        {
            // PublID is not in the column list, so the object's PublID is ignored and nothing is
            // written back to it.
            SqlCommand cmd = new SqlCommand("insert into w_PublishType (PubName,PubEnName) values (@PubName,@PubEnName)");
            // A null name is stored as NULL via DbValue.Of.
            cmd.Parameters.Add("@PubName", SqlDbType.NVarChar, 50).Value = DbValue.Of(type.PubName);
            cmd.Parameters.Add("@PubEnName", SqlDbType.NVarChar, 50).Value = DbValue.Of(type.PubEnName);
            // True only when sqlUpdate returns a positive value.
            return new SqlConn().sqlUpdate(cmd) > 0;
        }

        /// <summary>
        /// update w_PublishType set 值 where 条件
        /// </summary>
        public static int Update(string value, string where)
        {
            return new SqlConn().sqlUpdate("update w_PublishType set " + value + " where " + where);
        }

        /// <summary>
        /// delete from w_PublishType where 条件
        /// </summary>
        public static int Delete(string where)
        {
            return new SqlConn().sqlUpdate("delete from w_PublishType where " + where);
        }
    }
}
