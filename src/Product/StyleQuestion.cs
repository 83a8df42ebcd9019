/*
 * Handles product questions and comments. Inserts and paged searches go to the data-procedure
 * layer, and the style or question ID on the parameter object is first run through
 * StringOper.SqlSafeString. Single-question and count lookups run parameterized SQL through a new
 * SqlConn. Two instance overloads turn question rows into StyleQuestionDTO items, each with one
 * reply built from the row's ReText column, and wrap them in a PagedList. Two string helpers build
 * relative page paths for a style or a question.
 */
namespace Selnotec.www.Rules.Product
{
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using Selnotec.PMethod;
    using Selnotec.PMethod.Sql;
    using Selnotec.www.DatasInfo.DataLayer.DataClasses;
    using Selnotec.www.DatasInfo.Proc;
    using Selnotec.www.DatasInfo.Proc.Parameter;
    using Selnotec.Services;
    using Selnotec.Services.Products.ForSale.DTO;
    using Selnotec.www.DatasInfo.DataLayer.DBOper;

    /// <summary>
    /// Most members are static; the DTO-building GetStyleQuestionList overloads need an instance.
    /// </summary>
    public class StyleQuestion
    {
        /// <summary>
        /// 插入一条问题和列表到库中
        /// </summary>
        public static bool Insert(N_Question question, N_Style_Question styleQuestion)
        {
            return Selnotec.www.DatasInfo.Proc.StyleQuestion.Insert(question, styleQuestion);
        }

        /// <summary>
        /// 商品评论留言 
        /// </summary>
        public static int InsertQuestionReply(int id, int userId, string reContent)
        {
            return Selnotec.www.DatasInfo.DataLayer.DBOper.N_Question_Reply.InsertQuestionReply(id, userId, reContent);
        }

        /// <summary>
        /// 查询商品评论
        /// </summary>
        public static DataTable SearchQuestionListByPage(DatasInfo.Proc.Parameter.ProductComments_List asp)
        {
            // StyleID is replaced with its SqlSafeString result before asp is handed to the
            // search.
            asp.StyleID =StringOper.SqlSafeString(asp.StyleID, true);

            return Selnotec.www.DatasInfo.Proc.StyleQuestion.SearchCommentList(asp);
        }

        public static DataTable SearchQuestionListByPageWithReText(DatasInfo.Proc.Parameter.ProductComments_List asp)
        {

            asp.StyleID = StringOper.SqlSafeString(asp.StyleID, true);

            return Selnotec.www.DatasInfo.Proc.StyleQuestion.SearchCommentListWithReText(asp);
        }


        /// <summary>
        /// Returns the question row joined to its style link and style name for one QID. Any
        /// exception from the query is swallowed, so callers receive null on failure and must check
        /// for it.
        /// </summary>
        public static DataTable GetOneQuestionData(string commentID) 
        {
            DataTable dttable = null;

            string commentSql = " select q.*,sq.StyleID,sim.name as StyleName from N_Question(nolock) q " +
                                " inner join N_Style_Question(nolock) sq on q.QID=sq.QID " +
                                " inner join N_Style_Infomation(nolock) sim on sim.StyleID=sq.StyleID " +
                                " where q.QID=@QID";

            SqlCommand sqlCmd = new SqlCommand(commentSql);
            sqlCmd.CommandType = CommandType.Text;
            // A null commentID is sent as an empty string, so the parameter never carries null.
            sqlCmd.Parameters.Add("@QID", SqlDbType.NVarChar).Value = commentID ?? string.Empty;

            try
            {
                dttable = new SqlConn().sqlExecute(sqlCmd);
            }
            catch
            {
            }

            return dttable;
        }


        /// <summary>
        /// 获得某个商品评论数量
        /// </summary>
        public static string GetQuestionCountByStyleID(string styleID)
        {
            // "0" is returned when the query yields no table or no rows. Otherwise the count cell
            // is returned as text, for example 5 becomes "5".
            string CtStr = "0";
            string sql = "select Count(*) from N_Question(nolock) q inner join N_Style_Question(nolock) sq on q.QID=sq.QID where  q.IsShow=1 and  sq.StyleID=@StyleID";
            SqlCommand sqlCmd = new SqlCommand(sql);
            sqlCmd.CommandType = CommandType.Text;
            sqlCmd.Parameters.Add("@StyleID", SqlDbType.NVarChar).Value = styleID ?? string.Empty;
            // Unlike GetOneQuestionData, this call is not wrapped in a try, so database errors
            // reach the caller.
            DataTable dt = new SqlConn().sqlExecute(sqlCmd);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    CtStr = dt.Rows[0][0].ToString();
                }
            }

            return CtStr;
        }



        /// <summary>
        /// 商评留言
        /// </summary>
        public static DataTable SelectQuertionReByPage(Selnotec.www.DatasInfo.Proc.Parameter.w_ProductComment_Re_list asp)
        {
            // QID is sanitized the same way before the reply search receives asp.
            asp.QID = StringOper.SqlSafeString(asp.QID, true);

            return Selnotec.www.DatasInfo.Proc.w_ProductComment_Re_list.Select_ProductComments(asp);
        }


         
        /// <summary>
        /// 获取详情页商品问题列表
        /// </summary>
        public PagedList<StyleQuestionDTO> GetStyleQuestionList(int styleId)
        {
            int recordCount;
            List<StyleQuestionDTO> style = new List<StyleQuestionDTO>();
            StyleQuestionDTO styleDto = null;
            QuestionReplyDTO replyDto = null;

            // recordCount comes from the data layer through the out parameter. It is not the
            // number of rows in the table.
            DataTable dtStyleQa = Selnotec.www.DatasInfo.Proc.StyleQuestion.GetOneStyleQuestion(styleId, out recordCount);

            if (dtStyleQa != null)
            {
                foreach (DataRow row in dtStyleQa.Rows)
                {
                    styleDto = new StyleQuestionDTO();
                    // QID, UserID and ReCount are parsed strictly. A DBNull cell turns into "" and
                    // makes int.Parse throw, which aborts the whole list.
                    styleDto.Id = int.Parse(row["QID"].ToString());
                    styleDto.Title = row["Title"].ToString();
                    styleDto.Content = row["Content"].ToString();
                    styleDto.UserId = int.Parse(row["UserID"].ToString());
                    styleDto.ReplyCount = int.Parse(row["ReCount"].ToString());
                    // The stored UserName is the output of Config.HideImportantStr, not the raw
                    // column value.
                    styleDto.UserName = Config.HideImportantStr(row["UserName"].ToString());
                    styleDto.AddTime = DateTimeUtil.Parse(row["AddTime"].ToString());

                    // Every question gets exactly one reply entry holding ReText. A DBNull ReText
                    // becomes an empty string, not an absent reply.
                    replyDto = new QuestionReplyDTO();
                    replyDto.Content = row["ReText"].ToString();

                    styleDto.QuestionReplys = new List<QuestionReplyDTO>();
                    styleDto.QuestionReplys.Add(replyDto);

                    style.Add(styleDto);

                }

            }
            // The list pairs the rows built here with the data layer's recordCount and a constant
            // 0 third argument.
            PagedList<StyleQuestionDTO> return2 = new PagedList<StyleQuestionDTO>(style, recordCount, 0);
            return return2;
        }
        /// <summary>
        /// 载入列表数据dt转换成列表
        /// </summary>
		public PagedList<StyleQuestionDTO> GetStyleQuestionList(DataTable styleQuestionTable,int recordCount)
        {
            
            List<StyleQuestionDTO> style = new List<StyleQuestionDTO>();
            StyleQuestionDTO styleDto = null;
            QuestionReplyDTO replyDto = null;

            

            if (styleQuestionTable != null)
            {
                foreach (DataRow row in styleQuestionTable.Rows)
                {
                    styleDto = new StyleQuestionDTO();
                    styleDto.Id = int.Parse(row["QID"].ToString());
                    styleDto.Title = row["Title"].ToString();
                    styleDto.Content = row["Content"].ToString();
                    // Example: a DBNull UserID becomes "", is replaced by "0", and parses to 0.
                    // QID and ReCount still parse strictly.
                    styleDto.UserId = int.Parse(row["UserID"].ToString() == "" ? "0" : row["UserID"].ToString());
                    styleDto.ReplyCount = int.Parse(row["ReCount"].ToString());
                    styleDto.UserName = Config.HideImportantStr(row["UserName"].ToString());
                    styleDto.AddTime = DateTimeUtil.Parse(row["AddTime"].ToString());

                    replyDto = new QuestionReplyDTO();
                    replyDto.Content = row["ReText"].ToString();

                    styleDto.QuestionReplys = new List<QuestionReplyDTO>();
                    styleDto.QuestionReplys.Add(replyDto);

                    style.Add(styleDto);

                }

            }
			PagedList<StyleQuestionDTO> return2 = new PagedList<StyleQuestionDTO>(style, recordCount, 0);
            return return2;
        }


        public static string GetQuestionUrl(string styleID)
        {
            // Example: styleID "123" gives "/ProductCommentList-123---.html".
            return string.Format("/ProductCommentList-{0}---.html", styleID);
        }


        public static string GetQuestionReUrl(string id)
        {
            // id is joined into the format text itself. For id "7" the result is
            // "ProductCommentDetail-7-1-.html", with no leading slash, unlike GetQuestionUrl.
            return string.Format("ProductCommentDetail-" + id + "-1-.html", id);
        }

    }
}
