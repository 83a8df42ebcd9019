namespace Selnotec.www.DatasInfo.Proc.Parameter
{
    /// <summary>
    /// DIY 套装可选货号的查询参数（w_SeftSuit_Clothes_List_V3.SeftSuit_Clothes_List）
    /// </summary>
    public class w_SeftSuit_Clothes_List
    {
        /// <summary>
        /// 商品编号或其开头（SP_SelfDetail.ProductCode）
        /// </summary>
        public string ProductID { get; set; }

        /// <summary>
        /// 排序列：pro.AddTime、pro.Price、pro.ProductCode 或 c.ClothesCode，其余按 c.ClothesCode
        /// </summary>
        public string OrderField { get; set; }

        /// <summary>
        /// 1：倒序
        /// </summary>
        public int IsDesc { get; set; }

        /// <summary>
        /// '1'：只要可订（未下架且可订数大于 0）的货号；其余为全部货号
        /// </summary>
        public char Cate { get; set; }
    }
}
