namespace Selnotec.www.DatasInfo.DataLayer.DataClasses
{
    /// <summary>
    /// 表 N_Style_Question 的一行：问题所属的款式
    /// </summary>
    public class N_Style_Question
    {
        /// <summary>问题编号 N_Question.QID（插入后写回）</summary>
        public int QID { get; set; }
        /// <summary>款式编号 N_Style_Infomation.StyleID</summary>
        public int StyleID { get; set; }
    }
}
