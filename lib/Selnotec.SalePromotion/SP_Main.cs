/*
 * Evaluates buy-and-get promotion rules for one site against a cart and validates the customer's
 * gift choices. Each public check reloads the active rules and product codes through LoadRules and
 * matches the cart with RuleDef.IsMetBy. It then reads each rule's gifts with getSelect_Largess.
 * Check walks the chosen rule IDs in order, pairing each with the next fitting gift array from
 * prolaList, and CheckLargess validates those gifts. Outcomes go into a caller's ErrorInfo, and
 * the first failure stops the walk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using Selnotec.PMethod.Sql;
using Selnotec.SalePromotion.StaticClass;

namespace Selnotec.SalePromotion
{
    /// <summary>
    /// 通用优惠规则（买赠）：
    /// 规则在 SP_Rules（站点、活动时间、条件件数和金额、可选赠品件数），
    /// 条件商品在 SP_Rules_Product（商品编号或其开头，没有行时全部商品都算），
    /// 赠品在 SP_Rules_Largess（货号、赠品价、赠品组）。
    /// 购物车里符合条件的商品（赠品除外）件数达到 MinQty、金额（单价×数量）达到 MinMoney，规则即适用；
    /// 顾客可在它的赠品里选，合计不超过 SelectedCount 件（至少 1 件），且都在同一赠品组。
    /// </summary>
    public class SP_Main
    {
        /// <summary>
        /// Product.ProductAtt 的赠品值
        /// </summary>
        private const int LargessAtt = 3;

        /// <summary>
        /// Fixed at construction; both queries in LoadRules filter by it.
        /// </summary>
        private readonly int siteID;

        /// <summary>
        /// 规则引擎
        /// </summary>
        /// <param name="SiteID">站点，只用 SP_Rules.SiteID 为此值的规则</param>
        public SP_Main(int SiteID)
        {
            siteID = SiteID;
        }

        #region 赠品

        /// <summary>
        /// 规则的赠品，按 SP_Rules_Largess.ID 排序；没有时为空数组
        /// </summary>
        public Product_Largess_Row[] getSelect_Largess(int RulesID)
        {
            // Ordering by ID keeps the gift order the same between calls.
            SqlCommand cmd = new SqlCommand("select * from SP_Rules_Largess where RulesID = @RulesID order by ID");
            cmd.Parameters.Add("@RulesID", SqlDbType.Int).Value = RulesID;
            // Each call opens its own connection, so Check runs one gift query per selected rule.
            DataTable dt = new SqlConn().sqlExecute(cmd);
            Product_Largess_Row[] rows = new Product_Largess_Row[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                rows[i] = new Product_Largess_Row(dt.Rows[i]);
            }
            return rows;
        }

        /// <summary>
        /// 规则的赠品；规则编号不是整数时为空数组
        /// </summary>
        public Product_Largess_Row[] getSelect_Largess(string RulesID)
        {
            int id;
            // Surrounding spaces are ignored, so " 12 " means rule 12. Null or "12a" returns an
            // empty array without querying.
            if (RulesID == null || !int.TryParse(RulesID.Trim(), out id))
            {
                return new Product_Largess_Row[0];
            }
            return getSelect_Largess(id);
        }

        #endregion

        #region 规则

        /// <summary>
        /// 购物车商品适用的规则（本站点、在活动时间内、条件已满足），按规则编号排序；没有时为空数组
        /// </summary>
        public Rules[] getRulesList(Product[] ProductList, LoginInfo Login)
        {
            List<Rules> list = new List<Rules>();
            // Rules are loaded fresh on every call, so edits to rule rows or times apply to the
            // next check.
            foreach (RuleDef rule in LoadRules())
            {
                if (rule.IsMetBy(ProductList))
                {
                    list.Add(rule.Rule);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// 检测一个规则所选的赠品：规则须适用于购物车商品，赠品须是该规则的、在同一组、合计不超过可选件数。
        /// 通过时 StrErrorInfo 为规则编号
        /// </summary>
        public ErrorInfo CheckSelect_Largess(int RulesID, Product_Largess[] prolalist, Product[] prolist, LoginInfo Login)
        {
            ErrorInfo err = new ErrorInfo();
            // Rule IDs are compared as text, so the int is converted to the same ToString form
            // that LoadRules stores.
            RuleDef rule = FindRule(LoadRules(), RulesID.ToString(), prolist, err);
            if (rule != null)
            {
                // Unlike Check, this skips BelongsTo, so a foreign gift produces a per-gift error
                // from CheckLargess. A null prolalist passes with no gifts.
                CheckLargess(rule, prolalist, getSelect_Largess(RulesID), err);
            }
            if (!err.IsError)
            {
                err.StrErrorInfo = RulesID.ToString();
            }
            return err;
        }

        /// <summary>
        /// 检测所选的规则和赠品。RulesIDs 为逗号分隔的规则编号；prolaList 的每一项为一个规则所选的赠品（Product_Largess[]，
        /// 末尾可有 null），次序同 RulesIDs，没有选赠品的规则没有项（API.RetArrayList 的结果）。
        /// 每个规则须适用于购物车商品，每项赠品须属于它对应的规则；通过时 StrErrorInfo 为这些规则编号
        /// </summary>
        public ErrorInfo CheckSelected(Product[] prolist, LoginInfo Login, string RulesIDs, ArrayList prolaList)
        {
            ErrorInfo err = new ErrorInfo();
            Check(prolist, RulesIDs, prolaList, err);
            return err;
        }

        /// <summary>
        /// 检测所选的规则和赠品（同 CheckSelected），返回检测结果、采用的规则和加上赠品后的商品
        /// </summary>
        public ReturnObject getRetruns(Product[] prolist, LoginInfo Login, string SelectRulesIDs, ArrayList prolaList)
        {
            ReturnObject ro = new ReturnObject();
            ErrorInfo err = new ErrorInfo();
            // Check can return a partial list on error, so the list is used only when err holds no
            // error.
            List<Selected> selected = Check(prolist, SelectRulesIDs, prolaList, err);
            List<Rules> rules = new List<Rules>();
            List<Product> products = new List<Product>();
            if (prolist != null)
            {
                foreach (Product p in prolist)
                {
                    // Null cart entries are dropped; the rest keep their order and come before any
                    // gift.
                    if (p != null) products.Add(p);
                }
            }
            if (!err.IsError)
            {
                foreach (Selected one in selected)
                {
                    rules.Add(one.Rule.Rule);
                    for (int i = 0; i < one.Rows.Count; i++)
                    {
                        // Each selected gift row becomes a product with its merged quantity and
                        // the rule's gift price. It also gets ProductAtt 3, so IsMetBy never
                        // counts it toward a condition.
                        Product gift = new Product();
                        gift.ProductID = one.Rows[i].ProductID;
                        gift.Qty = one.Qtys[i];
                        gift.Price = one.Rows[i].Price;
                        gift.ProductAtt = LargessAtt;
                        products.Add(gift);
                    }
                }
            }
            ro.Error = err;
            ro.RulesList = rules.ToArray();
            ro.ProductList = products.ToArray();
            return ro;
        }

        #endregion

        #region 检测

        /// <summary>
        /// 通过检测的一个规则和它所选的赠品行、件数
        /// </summary>
        private class Selected
        {
            public RuleDef Rule;
            /// <summary>
            /// Rows and Qtys are parallel lists: Qtys[i] is the total chosen for Rows[i], with
            /// repeats of one gift merged.
            /// </summary>
            public List<Product_Largess_Row> Rows = new List<Product_Largess_Row>();
            public List<int> Qtys = new List<int>();
        }

        /// <summary>
        /// Shared by CheckSelected and getRetruns. It validates rules in RulesIDs order and returns
        /// those that passed, stopping at the first error with its reason left in err.
        /// </summary>
        private List<Selected> Check(Product[] prolist, string RulesIDs, ArrayList prolaList, ErrorInfo err)
        {
            List<Selected> selected = new List<Selected>();
            List<string> ids = new List<string>();
            if (RulesIDs != null)
            {
                foreach (string s in RulesIDs.Split(','))
                {
                    string id = s.Trim();
                    // Blank entries and repeats are dropped, so "5, ,5,7" checks rules 5 and 7
                    // once each.
                    if (id != "" && !ids.Contains(id)) ids.Add(id);
                }
            }

            // With no IDs the database is not read, and only leftover gift arrays can cause an
            // error.
            List<RuleDef> all = ids.Count > 0 ? LoadRules() : new List<RuleDef>();
            // Index of the first array in prolaList not yet given to a rule; it only moves
            // forward.
            int next = 0;
            for (int i = 0; i < ids.Count; i++)
            {
                RuleDef rule = FindRule(all, ids[i], prolist, err);
                // FindRule has already written the reason into err.
                if (rule == null) return selected;
                Product_Largess_Row[] rows = getSelect_Largess(rule.Rule.RuelsID);

                // 下一项赠品若都是这个规则的，就是这个规则所选的；否则这个规则没有选赠品
                Product_Largess[] chosen = null;
                // For example, take RulesIDs "5,7" with one array whose gifts all belong to rule
                // 7. Rule 5 fails BelongsTo and gets no gifts, while rule 7 takes the array and
                // next becomes 1. An empty array, or one holding only nulls, fits any rule and
                // goes to the first rule reached.
                if (prolaList != null && next < prolaList.Count && BelongsTo(prolaList[next] as Product_Largess[], rows))
                {
                    chosen = (Product_Largess[])prolaList[next];
                    next++;
                }
                Selected one = CheckLargess(rule, chosen, rows, err);
                if (err.IsError) return selected;
                selected.Add(one);
            }
            // Any arrays left over matched no chosen rule in the given order, so the whole
            // selection fails.
            if (prolaList != null && next < prolaList.Count)
            {
                err.IsError = true;
                err.StrErrorInfo = "有赠品不属于所选的优惠规则";
                return selected;
            }
            // Passing IDs are rejoined without spaces or duplicates, for example "5,7".
            err.StrErrorInfo = string.Join(",", ids.ToArray());
            return selected;
        }

        /// <summary>
        /// 规则须在本站点的进行中规则里，且适用于购物车商品；否则在 err 里记下原因，返回 null
        /// </summary>
        private static RuleDef FindRule(List<RuleDef> all, string RulesID, Product[] prolist, ErrorInfo err)
        {
            foreach (RuleDef rule in all)
            {
                // Exact string equality on the ID text from the database, so "05" does not find
                // rule 5.
                if (rule.Rule.RuelsID == RulesID)
                {
                    if (rule.IsMetBy(prolist)) return rule;
                    err.IsError = true;
                    err.StrErrorInfo = "购物车里的商品不满足优惠规则“" + rule.Rule.RulesName + "”";
                    return null;
                }
            }
            // Reached when the ID is not among this site's rules that are inside their active
            // time.
            err.IsError = true;
            err.StrErrorInfo = "优惠规则" + RulesID + "不存在或不在活动时间内";
            return null;
        }

        /// <summary>
        /// 所选赠品（null 项跳过）都是 rows 里的
        /// </summary>
        private static bool BelongsTo(Product_Largess[] chosen, Product_Largess_Row[] rows)
        {
            // A null entry, or an item that is not a Product_Largess array, counts as no
            // selection.
            if (chosen == null) return false;
            foreach (Product_Largess pl in chosen)
            {
                if (pl != null && FindRow(rows, pl.ProductID) == null) return false;
            }
            return true;
        }

        private static Product_Largess_Row FindRow(Product_Largess_Row[] rows, string ProductID)
        {
            // The chosen ID is trimmed and compared without case. Row IDs were already trimmed
            // when each row was built.
            string id = (ProductID ?? "").Trim();
            foreach (Product_Largess_Row row in rows)
            {
                if (string.Equals(row.ProductID, id, StringComparison.OrdinalIgnoreCase)) return row;
            }
            return null;
        }

        /// <summary>
        /// 检测一个规则所选的赠品（null 项跳过）：都是该规则的、数量大于 0、在同一组、合计不超过可选件数
        /// </summary>
        private static Selected CheckLargess(RuleDef rule, Product_Largess[] chosen, Product_Largess_Row[] rows, ErrorInfo err)
        {
            Selected one = new Selected();
            one.Rule = rule;
            // Choosing no gifts is valid; the rule passes with empty Rows.
            if (chosen == null) return one;
            string name = rule.Rule.RulesName;
            string group = null;
            int total = 0;
            foreach (Product_Largess pl in chosen)
            {
                if (pl == null) continue;
                Product_Largess_Row row = FindRow(rows, pl.ProductID);
                if (row == null)
                {
                    err.IsError = true;
                    err.StrErrorInfo = "赠品" + pl.ProductID + "不属于优惠规则“" + name + "”";
                    return one;
                }
                if (pl.Qty < 1)
                {
                    err.IsError = true;
                    err.StrErrorInfo = "赠品" + pl.ProductID + "的数量须大于0";
                    return one;
                }
                // The first gift fixes the group, and groups compare as stored strings, so rows
                // with an empty GroupInt form one group together.
                if (group != null && group != row.GroupInt)
                {
                    err.IsError = true;
                    err.StrErrorInfo = "优惠规则“" + name + "”的赠品只能在同一组里选";
                    return one;
                }
                group = row.GroupInt;
                total += pl.Qty;
                // Rows all come from the same rows array, so IndexOf finds a repeated gift by
                // reference.
                int index = one.Rows.IndexOf(row);
                if (index < 0)
                {
                    one.Rows.Add(row);
                    one.Qtys.Add(pl.Qty);
                }
                else
                {
                    one.Qtys[index] += pl.Qty;
                }
            }
            // A SelectedCount of 0 or less allows one gift. For example, SelectedCount 3 with
            // quantities 2 and 2 totals 4 and fails, while 2 and 1 pass.
            int count = rule.Rule.SelectedCount > 1 ? rule.Rule.SelectedCount : 1;
            if (total > count)
            {
                err.IsError = true;
                err.StrErrorInfo = "优惠规则“" + name + "”最多可选" + count + "件赠品";
            }
            return one;
        }

        #endregion

        #region 读规则

        /// <summary>
        /// 一个规则和它的条件
        /// </summary>
        private class RuleDef
        {
            public Rules Rule;
            public int MinQty;
            public decimal MinMoney;
            public List<string> ProductCodes = new List<string>();

            /// <summary>
            /// 购物车里符合条件的商品（赠品除外）件数和金额是否达到规则的要求
            /// </summary>
            public bool IsMetBy(Product[] prolist)
            {
                // A null cart never meets a rule.
                if (prolist == null) return false;
                int qty = 0;
                decimal money = 0;
                foreach (Product p in prolist)
                {
                    // Gifts, zero-quantity lines and products outside the rule's codes add neither
                    // quantity nor money.
                    if (p == null || p.ProductAtt == LargessAtt || p.Qty < 1 || !IsCondition(p.ProductID)) continue;
                    qty += p.Qty;
                    decimal price;
                    // A price that fails to parse still adds its quantity but no money. The
                    // invariant culture reads "12.50" as twelve and a half.
                    if (decimal.TryParse(p.Price, NumberStyles.Number, CultureInfo.InvariantCulture, out price))
                    {
                        money += price * p.Qty;
                    }
                }
                // For example, MinQty 2 and MinMoney 100 with items priced 60.00 and 50 give
                // quantity 2 and money 110, so the rule applies. Because qty must be above 0, even
                // a rule with both minimums at 0 needs one condition item.
                return qty > 0 && qty >= MinQty && money >= MinMoney;
            }

            private bool IsCondition(string ProductID)
            {
                // A rule without product codes accepts every product.
                if (ProductCodes.Count == 0) return true;
                string id = (ProductID ?? "").Trim();
                foreach (string code in ProductCodes)
                {
                    // Codes are case-insensitive prefixes, so code "ab1" accepts "AB123".
                    if (id.StartsWith(code, StringComparison.OrdinalIgnoreCase)) return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 本站点在活动时间内的规则和它们的条件商品
        /// </summary>
        private List<RuleDef> LoadRules()
        {
            // The time window uses the database clock, and a null BeginTime or EndTime leaves that
            // side open.
            SqlCommand cmd = new SqlCommand("select RulesID, RulesName, IsOptional, SelectedCount, MinQty, MinMoney from SP_Rules"
                + " where SiteID = @SiteID and (BeginTime is null or BeginTime <= getdate()) and (EndTime is null or EndTime >= getdate())"
                + " order by RulesID");
            cmd.Parameters.Add("@SiteID", SqlDbType.Int).Value = siteID;
            DataTable rules = new SqlConn().sqlExecute(cmd);

            // Codes are read for all of the site's rules, active or not. Ordering by ID keeps each
            // rule's codes in table order.
            cmd = new SqlCommand("select p.RulesID, p.ProductCode from SP_Rules_Product as p inner join SP_Rules as r on r.RulesID = p.RulesID"
                + " where r.SiteID = @SiteID order by p.ID");
            cmd.Parameters.Add("@SiteID", SqlDbType.Int).Value = siteID;
            DataTable codes = new SqlConn().sqlExecute(cmd);

            List<RuleDef> list = new List<RuleDef>();
            foreach (DataRow dr in rules.Rows)
            {
                RuleDef rule = new RuleDef();
                rule.Rule = new Rules();
                rule.Rule.RuelsID = dr["RulesID"].ToString();
                rule.Rule.RulesName = dr["RulesName"].ToString();
                // These columns must not be NULL, since Convert throws on DBNull.
                rule.Rule.IsOptional = Convert.ToBoolean(dr["IsOptional"]);
                rule.Rule.SelectedCount = Convert.ToInt32(dr["SelectedCount"]);
                rule.MinQty = Convert.ToInt32(dr["MinQty"]);
                rule.MinMoney = Convert.ToDecimal(dr["MinMoney"]);
                foreach (DataRow c in codes.Rows)
                {
                    string code = c["ProductCode"].ToString().Trim();
                    // Codes attach to rules by matching ID text, and blank codes are skipped, so a
                    // rule whose only codes are blank accepts every product.
                    if (c["RulesID"].ToString() == rule.Rule.RuelsID && code != "") rule.ProductCodes.Add(code);
                }
                list.Add(rule);
            }
            return list;
        }

        #endregion
    }
}
