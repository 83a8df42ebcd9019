/*
 * Holds one style-college category row (CID, CName, PCID and CInfo) plus the table operations.
 * Insert is parameterized, while Update and Delete splice caller SQL after set and where.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 搭配学院分类表 w_ClothsCollege：行的字段与表的操作在同一个类中（DataClasses 中没有同名类）
    /// </summary>
    public class w_ClothsCollege
    {
        public int CID { get; set; }
        public string CName { get; set; }
        /// <summary>
        /// 上级分类（CID），0 为一级分类
        /// </summary>
        public int PCID { get; set; }
        /// <summary>
        /// 分类说明
        /// </summary>
        public string CInfo { get; set; }

        /// <summary>
        /// 新增分类
        /// </summary>
        public static bool Insert(w_ClothsCollege type)
        {
            // CID is not in the column list, so the table supplies it, and the new id is not read
            // back.
            SqlCommand cmd = new SqlCommand("insert into w_ClothsCollege (CName,PCID,CInfo) values (@CName,@PCID,@CInfo)");
            // CName is bound as NVarChar(50) and CInfo as NVarChar(500), so longer strings are
            // truncated when sent.
            cmd.Parameters.Add("@CName", SqlDbType.NVarChar, 50).Value = DbValue.Of(type.CName);
            cmd.Parameters.Add("@PCID", SqlDbType.Int).Value = type.PCID;
            cmd.Parameters.Add("@CInfo", SqlDbType.NVarChar, 500).Value = DbValue.Of(type.CInfo);
            // Any positive result from sqlUpdate counts as success.
            return new SqlConn().sqlUpdate(cmd) > 0;
        }

        /// <summary>
        /// update w_ClothsCollege set 值 where 条件
        /// </summary>
        public static int Update(string value, string where)
        {
            return new SqlConn().sqlUpdate("update w_ClothsCollege set " + value + " where " + where);
        }

        /// <summary>
        /// delete from w_ClothsCollege where 条件
        /// </summary>
        public static int Delete(string where)
        {
            // The where text is appended as is, and callers build the full condition.
            return new SqlConn().sqlUpdate("delete from w_ClothsCollege where " + where);
        }
    }
}
