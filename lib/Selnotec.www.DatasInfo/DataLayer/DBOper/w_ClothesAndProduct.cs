/*
 * Holds one link between an article and a product (CTLID and ProductCode), plus the static methods
 * that insert a link or delete links matching a caller SQL condition.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 搭配学院文章与商品的关联表 w_ClothesAndProduct：行的字段与表的操作在同一个类中（DataClasses 中没有同名类）
    /// </summary>
    public class w_ClothesAndProduct
    {
        /// <summary>
        /// 文章（w_ClothesTopicList.CTLID）
        /// </summary>
        public int CTLID { get; set; }
        /// <summary>
        /// Bound as NVarChar(15) on insert, so a longer code is truncated when sent.
        /// </summary>
        public string ProductCode { get; set; }

        /// <summary>
        /// 新增一条关联
        /// </summary>
        public static bool Insert(w_ClothesAndProduct link)
        {
            SqlCommand cmd = new SqlCommand("insert into w_ClothesAndProduct (CTLID,ProductCode) values (@CTLID,@ProductCode)");
            cmd.Parameters.Add("@CTLID", SqlDbType.Int).Value = link.CTLID;
            cmd.Parameters.Add("@ProductCode", SqlDbType.NVarChar, 15).Value = DbValue.Of(link.ProductCode);
            // Any positive result from sqlUpdate counts as success.
            return new SqlConn().sqlUpdate(cmd) > 0;
        }

        /// <summary>
        /// delete from w_ClothesAndProduct where 条件
        /// </summary>
        public static int Delete(string where)
        {
            // Returns sqlUpdate's result. The where text is appended as is and must be a full
            // condition.
            return new SqlConn().sqlUpdate("delete from w_ClothesAndProduct where " + where);
        }
    }
}
