/*
 * Stores and lists questions asked about a style. Insert checks that the style exists, then adds
 * the question and its link row to the style inside one transaction, writing the new QID back to
 * both objects only after the commit. The three list methods all go through Search, which pages
 * the shown questions of one style with PageQuery, newest first, and writes the total back into
 * the caller's parameter object. They differ only in whether the latest reply is added as ReText
 * and in who picks the page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.Proc
{
    /// <summary>
    /// 款式的提问
    /// </summary>
    public static class StyleQuestion
    {
        /// <summary>
        /// 插入一个问题及其所属款式（同一事务）；成功时 QID 写回两个参数
        /// </summary>
        /// <param name="question">问题；AddTime 未设置时取当前时间</param>
        /// <param name="styleQuestion">所属款式</param>
        /// <returns>插入成功为 true；标题和内容都为空、或款式不存在时为 false</returns>
        public static bool Insert(DataLayer.DataClasses.N_Question question, DataLayer.DataClasses.N_Style_Question styleQuestion)
        {
            // Null arguments return false instead of throwing, and a question needs only one of
            // title or content.
            if (question == null || styleQuestion == null || (string.IsNullOrEmpty(question.Title) && string.IsNullOrEmpty(question.Content)))
                return false;
            SqlConn conn = new SqlConn();
            using (SqlConnection connection = new SqlConnection(conn.getStringConnention()))
            {
                connection.Open();
                // The existence check and both inserts share this transaction, so a failure after
                // the first insert leaves no question without its style link.
                SqlTransaction tran = connection.BeginTransaction();
                try
                {
                    SqlCommand check = new SqlCommand("select count(*) from N_Style_Infomation where StyleID=@StyleID", connection, tran);
                    check.Parameters.Add("@StyleID", SqlDbType.Int).Value = styleQuestion.StyleID;
                    if (Convert.ToInt32(check.ExecuteScalar()) == 0)
                    {
                        // Rolled back before the early return; the using block then closes the
                        // connection.
                        tran.Rollback();
                        return false;
                    }
                    // scope_identity() returns the identity created by this insert in this scope,
                    // which becomes the QID of the link row; the reply count starts at 0.
                    SqlCommand insert = new SqlCommand(
                        "insert into N_Question (Title,Content,UserID,IsShow,ReCount,AddTime) values (@Title,@Content,@UserID,@IsShow,0,@AddTime);"
                        + " select cast(scope_identity() as int)", connection, tran);
                    insert.Parameters.Add("@Title", SqlDbType.NVarChar, 100).Value = question.Title ?? "";
                    insert.Parameters.Add("@Content", SqlDbType.NVarChar, 1000).Value = question.Content ?? "";
                    insert.Parameters.Add("@UserID", SqlDbType.Int).Value = question.UserID;
                    insert.Parameters.Add("@IsShow", SqlDbType.Bit).Value = question.IsShow;
                    // An unset AddTime (DateTime.MinValue, as on a newly created object) is
                    // replaced by the application's current local time.
                    insert.Parameters.Add("@AddTime", SqlDbType.DateTime).Value = question.AddTime == DateTime.MinValue ? DateTime.Now : question.AddTime;
                    int qid = Convert.ToInt32(insert.ExecuteScalar());
                    SqlCommand link = new SqlCommand("insert into N_Style_Question (QID,StyleID) values (@QID,@StyleID)", connection, tran);
                    link.Parameters.Add("@QID", SqlDbType.Int).Value = qid;
                    link.Parameters.Add("@StyleID", SqlDbType.Int).Value = styleQuestion.StyleID;
                    link.ExecuteNonQuery();
                    tran.Commit();
                    // QIDs are written back only after Commit, so on any failure the caller's
                    // objects keep their old values.
                    question.QID = qid;
                    styleQuestion.QID = qid;
                    return true;
                }
                catch
                {
                    // The bare throw rethrows the original exception after the rollback.
                    tran.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// 一页款式（StyleID）的显示中的问题，新的在前
        /// </summary>
        /// <param name="parameter">查询参数；RecordCount 写回问题总数</param>
        /// <returns>RowNo,QID,StyleID,Title,Content,UserID,UserName,ReCount,AddTime</returns>
        public static DataTable SearchCommentList(Parameter.ProductComments_List parameter)
        {
            return Search(parameter, PageQuery.QuestionColumns);
        }

        /// <summary>
        /// 同 SearchCommentList，另有 ReText（最新一条回复）
        /// </summary>
        public static DataTable SearchCommentListWithReText(Parameter.ProductComments_List parameter)
        {
            return Search(parameter, PageQuery.QuestionColumns + "," + PageQuery.ReText + " as ReText");
        }

        /// <summary>
        /// 一个款式最新的 10 个显示中的问题，带最新一条回复 ReText
        /// </summary>
        /// <param name="styleId">款式编号</param>
        /// <param name="recordCount">该款式显示中的问题总数</param>
        public static DataTable GetOneStyleQuestion(int styleId, out int recordCount)
        {
            Parameter.ProductComments_List parameter = new Parameter.ProductComments_List();
            // StyleID is held as a string here and is parsed back to an int by Search through
            // PageQuery.ParseInt.
            parameter.StyleID = styleId.ToString();
            parameter.PageIndex = 1;
            parameter.PageSize = 10;
            DataTable dt = SearchCommentListWithReText(parameter);
            recordCount = parameter.RecordCount;
            return dt;
        }

        private static DataTable Search(Parameter.ProductComments_List parameter, string columns)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@StyleID", SqlDbType.Int).Value = PageQuery.ParseInt(parameter.StyleID);
            SqlParameter count = PageQuery.AddPaging(cmd, parameter.PageIndex, parameter.PageSize, 10);
            cmd.CommandText = PageQuery.PageSql(columns, PageQuery.QuestionFrom + " and sq.StyleID=@StyleID", "q.AddTime desc,q.QID desc");
            DataTable dt = PageQuery.FillTable(cmd);
            parameter.RecordCount = PageQuery.ToInt(count.Value);
            return dt;
        }
    }
}
