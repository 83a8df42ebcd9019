/*
 * Holds SQL pieces and helpers shared by the comment, question and style queries. It supplies
 * column lists and from clauses that callers extend with their own and-conditions and order by, a
 * paging batch builder with its parameters, and runners that execute a command and close the
 * connection afterwards.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.Proc
{
    /// <summary>
    /// 分页查询与多结果集查询
    /// </summary>
    internal static class PageQuery
    {
        /// <summary>
        /// 款式评论的列（a 为 N_Style_Assess，p 为 Product，sp 为 N_Style_Product，u 为 Users）；
        /// 匿名评论（UserID=-9）显示评论里的用户名
        /// </summary>
        internal const string AssessColumns =
            "a.ID,a.ProductCode,p.ProductName,sp.StyleID,"
            + "case when a.UserID=-9 or u.UserName is null then a.UserName else u.UserName end as UserName,"
            + "a.UserID,a.Title,a.Content,a.Colligation,a.Appearance,a.Comfort,a.[Match],a.Size,"
            + "a.Thickness,a.Weight,a.Soft,a.Breathable,a.IsHot,a.ReText,a.AddTime";

        /// <summary>
        /// 款式评论的来源：显示中的评论，连同商品、款式和用户
        /// </summary>
        internal const string AssessFrom =
            " from N_Style_Assess a inner join Product p on p.ProductCode=a.ProductCode"
            + " inner join N_Style_Product sp on sp.ProductCode=a.ProductCode"
            + " left join Users u on u.UserID=a.UserID where a.IsShow=1";

        /// <summary>
        /// 款式提问的列（q 为 N_Question，sq 为 N_Style_Question，u 为 Users）；ReText 为最新一条回复
        /// </summary>
        internal const string QuestionColumns =
            "q.QID,sq.StyleID,q.Title,q.Content,q.UserID,isnull(u.UserName,'') as UserName,q.ReCount,q.AddTime";

        /// <summary>
        /// 问题的最新回复
        /// </summary>
        internal const string ReText =
            "(select top 1 r.ReContent from N_Question_Reply r where r.QID=q.QID order by r.AddTime desc,r.ID desc)";

        /// <summary>
        /// 款式提问的来源：显示中的问题
        /// </summary>
        internal const string QuestionFrom =
            " from N_Question q inner join N_Style_Question sq on sq.QID=q.QID"
            + " left join Users u on u.UserID=q.UserID where q.IsShow=1";

        /// <summary>
        /// 分页：先数出 @RecordCount，再取 @IndexPage 页（每页 @PageSize 条）
        /// </summary>
        /// <param name="columns">列</param>
        /// <param name="from">from 及 where 部分</param>
        /// <param name="orderBy">排序</param>
        internal static string PageSql(string columns, string from, string orderBy)
        {
            // The batch first counts matching rows into the output parameter, then numbers rows by
            // orderBy and keeps one page; for example, page 3 with size 10 keeps RowNo 21 to 30.
            // The semicolon is needed because a with clause must start a new statement, and from
            // appears in both so the count and the page use the same filter.
            return "select @RecordCount=count(*) " + from + ";"
                + " with t as (select row_number() over (order by " + orderBy + ") as RowNo," + columns + from + ")"
                + " select * from t where RowNo between (@IndexPage-1)*@PageSize+1 and @IndexPage*@PageSize order by RowNo";
        }

        /// <summary>
        /// 加入分页参数（页码小于 1 取 1，页容量小于 1 取 defaultSize），返回 @RecordCount 输出参数
        /// </summary>
        internal static SqlParameter AddPaging(SqlCommand cmd, int pageIndex, int pageSize, int defaultSize)
        {
            // For example, pageIndex 0 becomes 1, and pageSize 0 with defaultSize 10 becomes 10.
            cmd.Parameters.Add("@IndexPage", SqlDbType.Int).Value = pageIndex < 1 ? 1 : pageIndex;
            cmd.Parameters.Add("@PageSize", SqlDbType.Int).Value = pageSize < 1 ? defaultSize : pageSize;
            // The output parameter is returned so the caller can read its Value after executing;
            // reading it through ToInt turns a DBNull into 0.
            SqlParameter count = cmd.Parameters.Add("@RecordCount", SqlDbType.Int);
            count.Direction = ParameterDirection.Output;
            return count;
        }

        /// <summary>
        /// 执行一批查询，各结果集依次放入 DataSet
        /// </summary>
        internal static DataSet Fill(SqlCommand cmd)
        {
            SqlConns conns = new SqlConns();
            conns.isReadOnly = 1;
            try
            {
                // Only the first element of the ExecProcedures result is used, as a DataSet
                // holding the batch's result sets in order; the finally block closes the
                // connection even when the query throws.
                return (DataSet)conns.ExecProcedures(cmd)[0];
            }
            finally
            {
                conns.SqlClose();
            }
        }

        /// <summary>
        /// 执行一批查询，返回第一个结果集（没有时为空表）
        /// </summary>
        internal static DataTable FillTable(SqlCommand cmd)
        {
            DataSet ds = Fill(cmd);
            // A batch that yields no result set gives an empty table instead of failing on
            // Tables[0].
            return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
        }

        /// <summary>
        /// 输出参数的整数值，NULL 为 0
        /// </summary>
        internal static int ToInt(object value)
        {
            return value == null || value == DBNull.Value ? 0 : Convert.ToInt32(value);
        }

        /// <summary>
        /// 文本转为整数，不能识别时为 0
        /// </summary>
        internal static int ParseInt(string value)
        {
            int result;
            // For example, " 12 " gives 12, while null, "" or "abc" give 0.
            return int.TryParse((value ?? "").Trim(), out result) ? result : 0;
        }
    }
}
