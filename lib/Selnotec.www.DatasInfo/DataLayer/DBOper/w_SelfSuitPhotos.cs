using System.Data;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 自选套装图片表 w_SelfSuitPhotos：表的操作，及其一行
    /// </summary>
    public class w_SelfSuitPhotos
    {
        /// <summary>
        /// 由 w_SelfSuitPhotos 表（select *）的一行构造；行中没有的列取默认值
        /// </summary>
        public w_SelfSuitPhotos(DataRow row)
        {
            SPID = DbValue.Get<int>(row, "SPID");
            SuitCode = DbValue.Get<string>(row, "SuitCode");
            ImgPath = DbValue.Get<string>(row, "ImgPath");
            IsMain = DbValue.Get<bool>(row, "IsMain");
            ImgNote = DbValue.Get<string>(row, "ImgNote");
        }

        /// <summary>图片编号</summary>
        public int SPID { get; set; }
        /// <summary>套装编号 SP_SelfSuit.SelfCode</summary>
        public string SuitCode { get; set; }
        /// <summary>文件名</summary>
        public string ImgPath { get; set; }
        /// <summary>是否主图</summary>
        public bool IsMain { get; set; }
        /// <summary>图片备注</summary>
        public string ImgNote { get; set; }

        /// <summary>
        /// select * from w_SelfSuitPhotos where ... order by ...
        /// </summary>
        public static DataTable Select(string where, string orderBy)
        {
            return new SqlConn().sqlExecute("select * from w_SelfSuitPhotos where " + where + " order by " + orderBy);
        }

        /// <summary>
        /// select * from w_SelfSuitPhotos where ...
        /// </summary>
        public static DataTable Select(string where)
        {
            return new SqlConn().sqlExecute("select * from w_SelfSuitPhotos where " + where);
        }

        /// <summary>
        /// delete from w_SelfSuitPhotos where ...
        /// </summary>
        public static void Delete(string where)
        {
            new SqlConn().sqlUpdate("delete from w_SelfSuitPhotos where " + where);
        }

        /// <summary>
        /// update w_SelfSuitPhotos set {set} where {where}
        /// </summary>
        /// <param name="set">赋值部分，如 IsMain=1</param>
        /// <param name="where">条件</param>
        /// <param name="isWhere">false 时不带条件，更新全表</param>
        public static void Update_Row(string set, string where, bool isWhere)
        {
            new SqlConn().sqlUpdate("update w_SelfSuitPhotos set " + set + (isWhere ? " where " + where : ""));
        }
    }
}
