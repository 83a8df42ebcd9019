/*
 * Data access for the w_CategoryProperty category property table. The Columns list drives the
 * insert text, and AddValues binds one parameter for each of its fourteen entries, so Insert and
 * Update bind the same values. Update adds @CPID for its where clause, and Insert reads the new
 * identity back into CPID.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 类目属性表 w_CategoryProperty
    /// </summary>
    public static class w_CategoryProperty
    {
        /// <summary>
        /// The insert's column and parameter lists are both built from this string, so each entry
        /// needs a matching parameter in AddValues. Update spells out its own set list and has to
        /// be kept in step by hand.
        /// </summary>
        private const string Columns = "PCID,CPNameCN,CPNameEN,CPDefaultValue,CPDescription,CPUnit,CPSort,CPIsMust,CPShowType,CPAddTime,CPIsValid,CPUpdateTime,CPOperator,CPIsQuery";

        /// <summary>
        /// select * from w_CategoryProperty where ...
        /// </summary>
        public static DataTable Select(string where)
        {
            return new SqlConn().sqlExecute("select * from w_CategoryProperty where " + where);
        }

        /// <summary>
        /// 新增属性，成功后把新的 CPID 写回 property
        /// </summary>
        public static bool Insert(DataClasses.w_CategoryProperty property)
        {
            // Replace turns "PCID,CPNameCN,…" into "PCID,@CPNameCN,…", and the leading "@"
            // completes the first name, giving "@PCID,@CPNameCN,…,@CPIsQuery". The trailing select
            // returns this insert's identity as int in the same batch.
            SqlCommand cmd = new SqlCommand("insert into w_CategoryProperty (" + Columns + ") values (@" + Columns.Replace(",", ",@") + ");"
                + " select cast(scope_identity() as int)");
            AddValues(cmd, property);
            DataTable dt = new SqlConn().sqlExecute(cmd);
            // If no row comes back, or the id is NULL, property.CPID stays unchanged and the
            // method returns false.
            if (dt.Rows.Count == 0 || dt.Rows[0].IsNull(0))
                return false;
            property.CPID = (int)dt.Rows[0][0];
            return true;
        }

        /// <summary>
        /// 按 CPID 更新属性的各列，返回更新的行数
        /// </summary>
        public static int Update(DataClasses.w_CategoryProperty property)
        {
            SqlCommand cmd = new SqlCommand("update w_CategoryProperty set PCID=@PCID,CPNameCN=@CPNameCN,CPNameEN=@CPNameEN,CPDefaultValue=@CPDefaultValue,CPDescription=@CPDescription,CPUnit=@CPUnit,CPSort=@CPSort,"
                + "CPIsMust=@CPIsMust,CPShowType=@CPShowType,CPAddTime=@CPAddTime,CPIsValid=@CPIsValid,CPUpdateTime=@CPUpdateTime,CPOperator=@CPOperator,CPIsQuery=@CPIsQuery where CPID=@CPID");
            AddValues(cmd, property);
            // @CPID is added here rather than in AddValues because the insert does not write CPID;
            // it takes the id from scope_identity instead.
            cmd.Parameters.AddWithValue("@CPID", property.CPID);
            return new SqlConn().sqlUpdate(cmd);
        }

        /// <summary>
        /// Integer and flag fields are bound directly, and text and date fields go through
        /// DbValue.Of.
        /// </summary>
        private static void AddValues(SqlCommand cmd, DataClasses.w_CategoryProperty property)
        {
            cmd.Parameters.AddWithValue("@PCID", property.PCID);
            cmd.Parameters.AddWithValue("@CPNameCN", DbValue.Of(property.CPNameCN));
            cmd.Parameters.AddWithValue("@CPNameEN", DbValue.Of(property.CPNameEN));
            cmd.Parameters.AddWithValue("@CPDefaultValue", DbValue.Of(property.CPDefaultValue));
            cmd.Parameters.AddWithValue("@CPDescription", DbValue.Of(property.CPDescription));
            cmd.Parameters.AddWithValue("@CPUnit", DbValue.Of(property.CPUnit));
            cmd.Parameters.AddWithValue("@CPSort", property.CPSort);
            cmd.Parameters.AddWithValue("@CPIsMust", property.CPIsMust);
            cmd.Parameters.AddWithValue("@CPShowType", property.CPShowType);
            cmd.Parameters.AddWithValue("@CPAddTime", DbValue.Of(property.CPAddTime));
            cmd.Parameters.AddWithValue("@CPIsValid", property.CPIsValid);
            cmd.Parameters.AddWithValue("@CPUpdateTime", DbValue.Of(property.CPUpdateTime));
            cmd.Parameters.AddWithValue("@CPOperator", DbValue.Of(property.CPOperator));
            cmd.Parameters.AddWithValue("@CPIsQuery", property.CPIsQuery);
        }
    }
}
