/*
 * Holds one style-college article row and its table operations. Insert_page runs the insert and a
 * scope_identity select in one batch, writes the new id back to CTLID and returns it as text;
 * Insert just turns that text into a bool. Select_ pages the table in one batch that counts the
 * matching rows into an output parameter and numbers them with row_number() in a CTE, so the page
 * rows and the total come back in one round trip.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 搭配学院文章表 w_ClothesTopicList：行的字段与表的操作在同一个类中（DataClasses 中没有同名类）。
    /// 分页文章的各页在 w_ClothesTopicPageList（TopicID 为本表 CTLID）。
    /// </summary>
    public class w_ClothesTopicList
    {
        public int CTLID { get; set; }
        /// <summary>
        /// 分类（w_ClothsCollege.CID）
        /// </summary>
        public int CID { get; set; }
        public string w_CTLNameEn { get; set; }
        public string CTLName { get; set; }
        public string CTLContent { get; set; }
        public DateTime CTLAddDate { get; set; }
        public DateTime CTLUpdateDate { get; set; }

        /// <summary>
        /// The insert and the select run as one batch, and the select returns this insert's
        /// identity cast to int.
        /// </summary>
        private const string InsertSql = "insert into w_ClothesTopicList (CID,w_CTLNameEn,CTLName,CTLContent,CTLAddDate,CTLUpdateDate)"
            + " values (@CID,@w_CTLNameEn,@CTLName,@CTLContent,@CTLAddDate,@CTLUpdateDate);"
            + " select cast(scope_identity() as int)";

        /// <summary>
        /// 新增文章，成功后把新的 CTLID 写回 topic
        /// </summary>
        public static bool Insert(w_ClothesTopicList topic)
        {
            // The empty string is Insert_page's failure value, so any returned id counts as
            // success.
            return Insert_page(topic) != "";
        }

        /// <summary>
        /// 新增文章（分页文章的主表行），返回新的 CTLID；失败时返回空串
        /// </summary>
        public static string Insert_page(w_ClothesTopicList topic)
        {
            SqlCommand cmd = new SqlCommand(InsertSql);
            cmd.Parameters.Add("@CID", SqlDbType.Int).Value = topic.CID;
            cmd.Parameters.Add("@w_CTLNameEn", SqlDbType.NVarChar, 200).Value = DbValue.Of(topic.w_CTLNameEn);
            cmd.Parameters.Add("@CTLName", SqlDbType.NVarChar, 200).Value = DbValue.Of(topic.CTLName);
            cmd.Parameters.Add("@CTLContent", SqlDbType.NText).Value = DbValue.Of(topic.CTLContent);
            cmd.Parameters.Add("@CTLAddDate", SqlDbType.DateTime).Value = DbValue.Of(topic.CTLAddDate);
            cmd.Parameters.Add("@CTLUpdateDate", SqlDbType.DateTime).Value = DbValue.Of(topic.CTLUpdateDate);
            DataTable dt = new SqlConn().sqlExecute(cmd);
            // If no row comes back, or the id is NULL, CTLID stays unchanged and the empty string
            // signals failure.
            if (dt.Rows.Count == 0 || dt.Rows[0].IsNull(0))
                return "";
            // The id is returned as decimal text; for example, a new id of 42 becomes "42".
            topic.CTLID = Convert.ToInt32(dt.Rows[0][0]);
            return topic.CTLID.ToString();
        }

        /// <summary>
        /// update w_ClothesTopicList set 值 where 条件
        /// </summary>
        public static int Update(string value, string where)
        {
            return new SqlConn().sqlUpdate("update w_ClothesTopicList set " + value + " where " + where);
        }

        /// <summary>
        /// delete from w_ClothesTopicList where 条件
        /// </summary>
        public static int Delete(string where)
        {
            return new SqlConn().sqlUpdate("delete from w_ClothesTopicList where " + where);
        }

        /// <summary>
        /// 分页取文章：按 orderField 从新到旧（同值按 CTLID 从大到小）
        /// </summary>
        /// <param name="where">条件（SQL 文本）</param>
        /// <param name="orderField">排序列名</param>
        /// <param name="pageIndex">页码，从 1 起</param>
        /// <param name="pageSize">页容量</param>
        /// <param name="recordCount">符合条件的文章总数</param>
        /// <returns>当前页的文章（RowNo 及表的各列）</returns>
        public static DataTable Select_(string where, string orderField, int pageIndex, int pageSize, ref int recordCount)
        {
            // The where text appears twice, in the count and in the CTE, so it must stand on its
            // own in both places. orderField is spliced into ORDER BY as a column name. Ties on it
            // fall back to CTLID desc, which keeps the order stable from page to page. For
            // example, page 3 with a page size of 10 returns RowNo 21 to 30.
            SqlCommand cmd = new SqlCommand(
                "select @RecordCount=count(*) from w_ClothesTopicList where " + where + ";"
                + " with t as (select row_number() over (order by " + orderField + " desc,CTLID desc) as RowNo,* from w_ClothesTopicList where " + where + ")"
                + " select * from t where RowNo between (@IndexPage-1)*@PageSize+1 and @IndexPage*@PageSize order by RowNo");
            // A page index below 1 is treated as 1 and a page size below 1 as 10, so the between
            // range always starts at RowNo 1 or later.
            cmd.Parameters.Add("@IndexPage", SqlDbType.Int).Value = pageIndex < 1 ? 1 : pageIndex;
            cmd.Parameters.Add("@PageSize", SqlDbType.Int).Value = pageSize < 1 ? 10 : pageSize;
            // The first statement of the batch fills this output parameter, so its Value is only
            // read after execution.
            SqlParameter count = cmd.Parameters.Add("@RecordCount", SqlDbType.Int);
            count.Direction = ParameterDirection.Output;
            DataTable dt = new SqlConn().sqlExecute(cmd);
            // Falls back to 0 when the output value is missing or NULL.
            recordCount = count.Value == null || count.Value == DBNull.Value ? 0 : (int)count.Value;
            return dt;
        }
    }
}
