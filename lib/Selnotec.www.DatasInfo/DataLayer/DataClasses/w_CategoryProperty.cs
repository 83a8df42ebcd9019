/*
 * Describes one filter property of a product category. The parameterless constructor sets
 * CPShowType to 1 and CPIsQuery to 1 and leaves every other field at its default. The DataRow
 * constructor overwrites all fields from a select result, so those two defaults apply only to
 * objects built in code. Each column read goes through DbValue.Get, which gives 0, null or
 * DateTime.MinValue for absent or NULL columns.
 */
using System;
using System.Data;

namespace Selnotec.www.DatasInfo.DataLayer.DataClasses
{
    /// <summary>
    /// 表 w_CategoryProperty 的一行：类目属性（列表页的筛选项）
    /// </summary>
    public class w_CategoryProperty
    {
        /// <summary>属性编号</summary>
        public int CPID { get; set; }
        /// <summary>所属类目 w_ProductCategorys.PCID</summary>
        public int PCID { get; set; }
        /// <summary>中文名（显示）</summary>
        public string CPNameCN { get; set; }
        /// <summary>英文名（键名），如 IsShowOnTheLeftListTree</summary>
        public string CPNameEN { get; set; }
        /// <summary>默认值</summary>
        public string CPDefaultValue { get; set; }
        /// <summary>说明</summary>
        public string CPDescription { get; set; }
        /// <summary>属性值的单位</summary>
        public string CPUnit { get; set; }
        /// <summary>排序值，小的在前</summary>
        public int CPSort { get; set; }
        /// <summary>1：商品必须选一个值</summary>
        public int CPIsMust { get; set; }
        /// <summary>显示方式：1 下拉框，3 复选框</summary>
        public int CPShowType { get; set; }
        /// <summary>添加时间</summary>
        public DateTime CPAddTime { get; set; }
        /// <summary>0 有效（后台表格按此显示），其他为无效</summary>
        public int CPIsValid { get; set; }
        /// <summary>修改时间</summary>
        public DateTime CPUpdateTime { get; set; }
        /// <summary>最后修改的管理员</summary>
        public string CPOperator { get; set; }
        /// <summary>1：用于搜索筛选，0：不用</summary>
        public int CPIsQuery { get; set; }

        public w_CategoryProperty()
        {
            // A new property starts as a dropdown (1) that is used in search filtering. CPIsValid
            // stays at 0, which by its comment means valid.
            CPShowType = 1;
            CPIsQuery = 1;
        }

        /// <summary>
        /// 由 w_CategoryProperty 表（select *）的一行构造；行中没有的列取默认值
        /// </summary>
        public w_CategoryProperty(DataRow row)
        {
            CPID = DbValue.Get<int>(row, "CPID");
            PCID = DbValue.Get<int>(row, "PCID");
            CPNameCN = DbValue.Get<string>(row, "CPNameCN");
            CPNameEN = DbValue.Get<string>(row, "CPNameEN");
            CPDefaultValue = DbValue.Get<string>(row, "CPDefaultValue");
            CPDescription = DbValue.Get<string>(row, "CPDescription");
            CPUnit = DbValue.Get<string>(row, "CPUnit");
            CPSort = DbValue.Get<int>(row, "CPSort");
            CPIsMust = DbValue.Get<int>(row, "CPIsMust");
            // Unlike in the empty constructor, a missing or NULL CPShowType or CPIsQuery reads as
            // 0 here, not 1.
            CPShowType = DbValue.Get<int>(row, "CPShowType");
            CPAddTime = DbValue.Get<DateTime>(row, "CPAddTime");
            // Because 0 means valid, a NULL or missing CPIsValid makes the property read as valid.
            CPIsValid = DbValue.Get<int>(row, "CPIsValid");
            CPUpdateTime = DbValue.Get<DateTime>(row, "CPUpdateTime");
            CPOperator = DbValue.Get<string>(row, "CPOperator");
            CPIsQuery = DbValue.Get<int>(row, "CPIsQuery");
        }
    }
}
