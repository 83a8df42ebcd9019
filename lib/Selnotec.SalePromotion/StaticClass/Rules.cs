/*
 * Carries one promotion rule row as LoadRules reads it; SP_Main returns these from getRulesList
 * and getRetruns.
 */
namespace Selnotec.SalePromotion.StaticClass
{
    /// <summary>
    /// 一个买赠规则（SP_Rules 的一行）
    /// </summary>
    public class Rules
    {
        /// <summary>
        /// Holds the database ID as text. Lookups compare it by exact string equality with the
        /// trimmed IDs a caller passes in.
        /// </summary>
        private string ruelsID = "";
        private string rulesName = "";
        private bool isOptional = false;
        /// <summary>
        /// Defaults to 0, which CheckLargess treats as a limit of one gift.
        /// </summary>
        private int selectedCount = 0;

        /// <summary>
        /// 规则编号
        /// </summary>
        public string RuelsID
        {
            get { return ruelsID; }
            set { ruelsID = value; }
        }

        /// <summary>
        /// 规则名称
        /// </summary>
        public string RulesName
        {
            get { return rulesName; }
            set { rulesName = value; }
        }

        /// <summary>
        /// 假：赠品随购物车列出（MustHasSKU）；真：下单时再选（NotMustHasSKU）
        /// </summary>
        public bool IsOptional
        {
            get { return isOptional; }
            set { isOptional = value; }
        }

        /// <summary>
        /// 最多可选的赠品件数（小于 1 时按 1 件）
        /// </summary>
        public int SelectedCount
        {
            get { return selectedCount; }
            set { selectedCount = value; }
        }
    }
}
