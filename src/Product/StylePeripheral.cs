/*
 * Loads a style's peripheral data with one query and splits it into three paged lists: questions,
 * assessments and user uploads. The DataSet is read by position. Each list table is followed by a
 * table that holds its total record count, and GetRecordCount turns that count into an int for
 * paging.
 */
using Selnotec.Services;
using Selnotec.www.DatasInfo.DataLayer;
using Selnotec.Services.Products.ForSale.DTO;
using Selnotec.www.DatasInfo.Proc;
using System.Data;

namespace Selnotec.www.Rules.Product
{
    /// <summary>
    /// 款外周操作项
    /// </summary>
    public class StylePeripheral
    {
        StyleQuestion styleQuestion = new StyleQuestion();
        w_ProductComments productComments = new w_ProductComments();
        w_UserUpfile userUpFile = new w_UserUpfile();


        public StylePeripheralDTO Search(int styleId)
        {
            StylePeripheralDTO ret = new StylePeripheralDTO();
            DataSet ds = N_StylePeripheral.Search(styleId);
            // Tables come in pairs by position: 0 and 1, 2 and 3, 4 and 5. The cast throws
            // InvalidCastException if a helper's result is not an IPagedList of that DTO.
            ret.StyleQuestions = (IPagedList<StyleQuestionDTO>)styleQuestion.GetStyleQuestionList(ds.Tables[0], GetRecordCount(ds.Tables[1]));
            ret.StyleAssesses = (IPagedList<StyleAssessDTO>)productComments.GetStyleAssessList(ds.Tables[2], GetRecordCount(ds.Tables[3]));
            ret.MySelnotecList = (IPagedList<MySelnotecDTO>)userUpFile.GetOneStyleMySelnotecList(ds.Tables[4], GetRecordCount(ds.Tables[5]));

            return ret;
        }

        /// <summary>
        /// 获取记录条数
        /// </summary>
        /// <param name="recordCountTable"></param>
        /// <returns></returns>
        private int GetRecordCount(DataTable recordCountTable)
        {
            // Only the first cell of the first row is read. A null table, a table with no rows or
            // a non-integer value all yield 0.
            int recordCount = 0;
            if (recordCountTable != null)
            {
                if (recordCountTable.Rows.Count > 0)
                {
                    if (!int.TryParse(recordCountTable.Rows[0][0].ToString(), out recordCount))
                    {
                        recordCount = 0;
                    }
                }
            }
            return recordCount;
        }

    }
}
