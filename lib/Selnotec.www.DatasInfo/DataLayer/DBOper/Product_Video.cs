using System.Data;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 商品视频表 Product_Video：表的操作，及其一行
    /// </summary>
    public class Product_Video
    {
        /// <summary>
        /// 由 Product_Video 表（select *）的一行构造；行中没有的列取默认值
        /// </summary>
        public Product_Video(DataRow row)
        {
            ID = DbValue.Get<int>(row, "ID");
            ProductCode = DbValue.Get<string>(row, "ProductCode");
            VideoFileName = DbValue.Get<string>(row, "VideoFileName");
            VideoNote = DbValue.Get<string>(row, "VideoNote");
        }

        /// <summary>视频编号</summary>
        public int ID { get; set; }
        /// <summary>商品编号</summary>
        public string ProductCode { get; set; }
        /// <summary>文件名</summary>
        public string VideoFileName { get; set; }
        /// <summary>视频备注</summary>
        public string VideoNote { get; set; }

        /// <summary>
        /// select * from Product_Video where ... order by ...
        /// </summary>
        public static DataTable Select(string where, string orderBy)
        {
            return new SqlConn().sqlExecute("select * from Product_Video where " + where + " order by " + orderBy);
        }

        /// <summary>
        /// select * from Product_Video where ...
        /// </summary>
        public static DataTable Select(string where)
        {
            return new SqlConn().sqlExecute("select * from Product_Video where " + where);
        }

        /// <summary>
        /// delete from Product_Video where ...
        /// </summary>
        public static void Delete(string where)
        {
            new SqlConn().sqlUpdate("delete from Product_Video where " + where);
        }

        /// <summary>
        /// update Product_Video set {set} where {where}
        /// </summary>
        /// <param name="set">赋值部分，如 VideoNote='...'</param>
        /// <param name="where">条件</param>
        /// <param name="isWhere">false 时不带条件，更新全表</param>
        public static void Update_Row(string set, string where, bool isWhere)
        {
            new SqlConn().sqlUpdate("update Product_Video set " + set + (isWhere ? " where " + where : ""));
        }
    }
}
