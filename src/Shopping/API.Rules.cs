/*
 * Builds one gift rule's XML fragment. It first totals how many of each gift the shopper chose
 * from the rule's selection string, then asks CheckSelectRules whether the rule is among all
 * selections, and finally writes a Rules element with one Largess child per non-null gift. Every
 * text attribute passes through XmlValue before it is joined into the markup.
 */
using System;
using System.Text;
using System.Security;
using Selnotec.PMethod;
using Selnotec.SalePromotion.StaticClass;

/// <summary>
/// API 优惠规则调用类：规则赠品的XML
/// </summary>
namespace Selnotec.www.Rules.Shopping
{
    using Rules = Selnotec.SalePromotion.StaticClass.Rules;

    /// <summary>
    /// 用于前台显示数据的调用类
    /// </summary>
    public partial class API
    {
        /// <summary>
        /// 生成一个买赠规则和它的赠品的XML节点（WebRulesList 放在 root 下）：
        /// &lt;Rules RulesID RulesName IsOptional Count（可选件数） SelectedCount（已选件数） Selected（规则已被选中 1/0）&gt;
        /// 下面每个赠品一个 &lt;Largess ProductID Price GroupInt Pic（赠品图片） Qty（已选件数）/&gt;
        /// </summary>
        /// <param name="PL_Row">规则的赠品</param>
        /// <param name="Rule">规则</param>
        /// <param name="GetSelectCount">这个规则已选的赠品"货号|数量,货号|数量"，没有时为空串</param>
        /// <param name="getAPIData">全部已选的赠品"规则号$货号|数量,...@规则号$..."</param>
        /// <returns></returns>
        public static string get_Rules_Row(Product_Largess_Row[] PL_Row, Rules Rule, string GetSelectCount, string getAPIData)
        {
            StringBuilder sbl = new StringBuilder();
            // 最多可选件数：0 或 1 都按 1 件
            int Count = Rule.SelectedCount > 1 ? Rule.SelectedCount : 1;

            // 每个赠品已选的件数，同一货号出现多次时相加；没写数量的按 1 件
            int[] SelectQty = new int[PL_Row.Length];
            // SelectedCount adds only entries whose product ID matches a gift in PL_Row, and other
            // entries are dropped. For example, "A|2,B,A|x" with gifts A and B gives A 3 (2, plus
            // 1 for the unreadable x), B 1 and SelectedCount 4.
            int SelectedCount = 0;
            if (GetSelectCount != null && GetSelectCount != "")
            {
                string[] aSelect = StringOper.SplitMulti(GetSelectCount, "[,]");
                for (int j = 0; j < aSelect.Length; j++)
                {
                    string[] nownumber = StringOper.SplitMulti(aSelect[j], "[|]");
                    int counter = 1;
                    // A failed TryParse leaves counter at 0, so it is set back to 1; a readable
                    // zero or negative count is added as it stands.
                    if (nownumber.Length > 1 && !int.TryParse(nownumber[1].Trim(), out counter))
                    {
                        counter = 1;
                    }
                    for (int i = 0; i < PL_Row.Length; i++)
                    {
                        // The entry is trimmed and compared without case. The break gives the
                        // count to the first matching gift only.
                        if (PL_Row[i] != null && string.Equals(PL_Row[i].ProductID, nownumber[0].Trim(), StringComparison.OrdinalIgnoreCase))
                        {
                            SelectQty[i] = SelectQty[i] + counter;
                            SelectedCount = SelectedCount + counter;
                            break;
                        }
                    }
                }
            }

            // 规则是否已在选中的赠品里
            bool Selected = CheckSelectRules(RulseSelect(getAPIData ?? ""), Rule.RuelsID);

            sbl.Append("<Rules RulesID=\"" + XmlValue(Rule.RuelsID) + "\" RulesName=\"" + XmlValue(Rule.RulesName) + "\" IsOptional=\"" + (Rule.IsOptional ? "1" : "0") + "\"");
            sbl.Append(" Count=\"" + Count + "\" SelectedCount=\"" + SelectedCount + "\" Selected=\"" + (Selected ? "1" : "0") + "\">\n");
            for (int i = 0; i < PL_Row.Length; i++)
            {
                // A null gift writes no element, but SelectQty is indexed by position in PL_Row,
                // so Qty still lines up with the right gift.
                if (PL_Row[i] == null) continue;
                string Pic = Config.IsNull(Selnotec.www.Rules.Product.Product.Select_Product_Pic(PL_Row[i].ProductID));
                sbl.Append("<Largess ProductID=\"" + XmlValue(PL_Row[i].ProductID) + "\" Price=\"" + XmlValue(PL_Row[i].Price) + "\" GroupInt=\"" + XmlValue(PL_Row[i].GroupInt) + "\"");
                sbl.Append(" Pic=\"" + XmlValue(Pic) + "\" Qty=\"" + SelectQty[i] + "\" />\n");
            }
            sbl.Append("</Rules>\n");

            return sbl.ToString();
        }

        /// <summary>
        /// XML属性值转义
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        private static string XmlValue(string Value)
        {
            // Escape turns <, >, &, quotes and apostrophes into entities, and null becomes an
            // empty value.
            return SecurityElement.Escape(Value ?? "");
        }
    }
}
