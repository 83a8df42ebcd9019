/*
 * Manages the style-college recommendation list. Select returns all rows ordered by ID, Insert
 * adds an article by CTLID with its add time, and Delete removes rows that match a caller SQL
 * condition.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 搭配学院推荐列表 w_ClothsCollegeCommend
    /// </summary>
    public static class w_ClothsCollegeCommend
    {
        /// <summary>
        /// 推荐列表的全部行，按加入的先后
        /// </summary>
        public static DataTable Select()
        {
            // ID is the only sort key; AddTime plays no part in the order.
            return new SqlConn().sqlExecute("select * from w_ClothsCollegeCommend order by ID");
        }

        /// <summary>
        /// 把一篇文章加入推荐列表
        /// </summary>
        public static bool Insert(DataClasses.w_ClothsCollegeCommend commend)
        {
            // ID is not supplied here, so the table assigns it.
            SqlCommand cmd = new SqlCommand("insert into w_ClothsCollegeCommend (CTLID,AddTime) values (@CTLID,@AddTime)");
            cmd.Parameters.Add("@CTLID", SqlDbType.Int).Value = commend.CTLID;
            cmd.Parameters.Add("@AddTime", SqlDbType.DateTime).Value = DbValue.Of(commend.AddTime);
            // Any positive result from sqlUpdate counts as success.
            return new SqlConn().sqlUpdate(cmd) > 0;
        }

        /// <summary>
        /// delete from w_ClothsCollegeCommend where 条件
        /// </summary>
        public static int Delete(string where)
        {
            return new SqlConn().sqlUpdate("delete from w_ClothsCollegeCommend where " + where);
        }
    }
}
