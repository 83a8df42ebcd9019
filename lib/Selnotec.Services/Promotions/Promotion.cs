/*
 * Holds one promotion with its tiers, product set, present templates and suit criteria, and
 * answers the questions a cart calculation asks of it: whether a buyer qualifies, whether a
 * product takes part, which tier a piece count and sum reach, what is still missing for the next
 * tier, and whether a DIY suit fits its criteria. Buyer matching compares trimmed strings
 * case-insensitively and treats an empty requirement as a match. Product eligibility combines set
 * membership with the special-offer type check, and the same check also gates suit items. Reached
 * and Next depend on Tiers being ordered from lowest to highest.
 */
using System;
using System.Collections.Generic;
using Selnotec.Domain.Model.Promotions;
using Selnotec.Services.Promotions.DTO;

namespace Selnotec.Services.Promotions
{
    /// <summary>
    /// 数据库里的一个促销（表 Promotion 及其档次、赠品、准则和商品）
    /// </summary>
    internal class Promotion
    {
        /// <summary>
        /// These are the PromotionType values; TypeName maps three of them to DTO type names.
        /// </summary>
        public const string MoreBuyMoreDiscount = "MoreBuyMoreDiscount";
        public const string Reach = "Reach";
        public const string Present = "Present";
        public const string FreeFreight = "FreeFreight";
        public const string VIP = "VIP";
        public const string GivenPoint = "GivenPoint";
        public const string CustomSuit = "CustomSuit";

        /// <summary>
        /// 销售状态，不限制参加促销
        /// </summary>
        private static readonly string[] Unrestricted =
        {
            SpecialOfferType.None.ToString(), SpecialOfferType.预售.ToString(), SpecialOfferType.可折价.ToString(),
            SpecialOfferType.全额预定.ToString(), SpecialOfferType.拍下支付.ToString()
        };

        public string Id { get; set; }
        public string Name { get; set; }
        public string PromotionType { get; set; }
        public string AllowedSpecialOfferType { get; set; }
        /// <summary>
        /// An empty or null level or medium means any buyer matches; see Matches.
        /// </summary>
        public string CustomerLevel { get; set; }
        public string MediumId { get; set; }
        public decimal Rate { get; set; }
        /// <summary>
        /// For a DIY suit these are the suit price and the pieces per suit; an Amount of 0 leaves
        /// the total unchecked in FitsSuit.
        /// </summary>
        public decimal Price { get; set; }
        public int Amount { get; set; }
        public string PromotionUrl { get; set; }
        public string PromoteeUrl { get; set; }
        public string SuggestUrl { get; set; }

        /// <summary>
        /// 档次，按件数、金额从低到高
        /// </summary>
        public List<PromotionTier> Tiers { get; } = new List<PromotionTier>();

        /// <summary>
        /// 参加促销的商品；为空时为全部商品
        /// </summary>
        public ProductSetDTO Products { get; } = new ProductSetDTO();

        /// <summary>
        /// 赠品（只有 Selected 为空的模板）
        /// </summary>
        public List<PresentDTO> Presents { get; } = new List<PresentDTO>();

        /// <summary>
        /// DIY 套装的准则
        /// </summary>
        public List<CustomSuitPromotionCriteriaDTO> Criterias { get; } = new List<CustomSuitPromotionCriteriaDTO>();

        /// <summary>
        /// 促销信息里的种类名称
        /// </summary>
        public string TypeName
        {
            get
            {
                // Only three types are renamed; any other type, such as Reach or Present, is
                // reported as the raw PromotionType string.
                switch (PromotionType)
                {
                    case MoreBuyMoreDiscount:
                        return typeof(MoreBuyMoreDiscountPromotionDTO).Name;
                    case VIP:
                        return typeof(VIPCustomerPromotion).Name;
                    case CustomSuit:
                        return typeof(CustomSuitPromotionDTO).Name;
                    default:
                        return PromotionType;
                }
            }
        }

        /// <summary>
        /// 买家能否享受：会员等级和推广来源相符（促销没有限定时都可以）
        /// </summary>
        public bool IsFor(CustomerDTO buyer)
        {
            // A null buyer is treated as having no level and no medium, so only promotions without
            // those restrictions match.
            return Matches(CustomerLevel, buyer == null ? null : buyer.Level)
                && Matches(MediumId, buyer == null ? null : buyer.MediumId);
        }

        private static bool Matches(string required, string value)
        {
            // For example, required " Gold " matches value "gold", but a required "Gold" against a
            // null value compares with "" and fails.
            return string.IsNullOrEmpty(required) || string.Equals(required.Trim(), (value ?? "").Trim(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 商品是否参加：在促销的商品里，且它的特殊销售类型都被允许
        /// </summary>
        public bool Contains(ProductDTO product)
        {
            // An empty Products set passes the first check for any product, leaving only the
            // special-offer type check.
            return InSet(Products, product) && IsAllowed(product.SpecialOfferType);
        }

        /// <summary>
        /// 特殊销售类型（名称的逗号列表）是否都被允许
        /// </summary>
        public bool IsAllowed(string specialOfferTypes)
        {
            // Each listed type must be unrestricted or named in AllowedSpecialOfferType; a null or
            // blank list of types yields no names and returns true, and a product typed 预售 passes
            // even when nothing is allowed.
            List<string> allowed = SplitNames(AllowedSpecialOfferType);
            foreach (string type in SplitNames(specialOfferTypes))
            {
                if (Array.IndexOf(Unrestricted, type) < 0 && !allowed.Contains(type))
                    return false;
            }
            return true;
        }

        private static List<string> SplitNames(string names)
        {
            List<string> list = new List<string>();
            // Null becomes empty, names are trimmed and blank entries dropped, so "a, ,b " gives a
            // and b.
            foreach (string name in (names ?? "").Split(','))
            {
                if (name.Trim() != "")
                    list.Add(name.Trim());
            }
            return list;
        }

        /// <summary>
        /// 商品是否在一组商品里：商品编号列在其中，或它的类别之一列在其中；空的一组包含全部商品
        /// </summary>
        public static bool InSet(ProductSetDTO set, ProductDTO product)
        {
            if (set.ProductIds.Count == 0 && set.CategoryIds.Count == 0)
                return true;
            foreach (string id in set.ProductIds)
            {
                // Product ids compare case-insensitively, whereas categories below use the list's
                // default, case-sensitive Contains.
                if (string.Equals(id, product.Id, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            foreach (string category in product.Categories)
            {
                if (set.CategoryIds.Contains(category))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 达到的最高一档；一档也没达到时为 null
        /// </summary>
        public PromotionTier Reached(int amount, decimal money)
        {
            // FindLast returns the highest tier that reports reached, so the result is only right
            // while Tiers stay sorted ascending.
            return Tiers.FindLast(t => t.IsReached(amount, money));
        }

        /// <summary>
        /// 还没达到的最低一档；都达到了时为 null
        /// </summary>
        public PromotionTier Next(int amount, decimal money)
        {
            // Paired with Suggest: the first tier not yet reached is the one the buyer is told
            // about.
            return Tiers.Find(t => !t.IsReached(amount, money));
        }

        /// <summary>
        /// 本促销的促销信息，discount 为优惠金额
        /// </summary>
        public PromotionInfoDTO Info(decimal discount)
        {
            return new PromotionInfoDTO
            {
                Id = Id,
                Name = Name,
                Type = TypeName,
                Discount = discount,
                PromotionUrl = PromotionUrl,
                PromoteeUrl = PromoteeUrl,
                SuggestUrl = SuggestUrl
            };
        }

        /// <summary>
        /// 离 next 这一档还差多少的建议，提示语为 "再购x元" 或 "再买n件" 加上 preferential
        /// </summary>
        public SuggestionDTO Suggest(PromotionTier next, int amount, decimal money, string preferential)
        {
            // Shortfalls are clamped at zero; with MinMoney 200 and money 150, Money is 50, and
            // Amount is 0 once MinAmount is met.
            DiscrepancyDTO discrepancy = new DiscrepancyDTO
            {
                Money = Math.Max(0, next.MinMoney - money),
                Amount = Math.Max(0, next.MinAmount - amount)
            };
            // A money shortfall takes precedence over pieces; "0.##" drops trailing zeros, so
            // 50.00 prints as 50 and 49.50 as 49.5.
            string message = (discrepancy.Money > 0 ? "再购" + discrepancy.Money.ToString("0.##") + "元" : "再买" + discrepancy.Amount + "件") + preferential;
            // The discount is 0 because the tier is not reached yet; the same message goes on both
            // the info and the suggestion.
            PromotionInfoDTO info = Info(0);
            info.PreferentialMessage = message;
            SuggestionDTO suggestion = new SuggestionDTO { SuggestMessage = message };
            suggestion.Discrepancies.Add(discrepancy);
            suggestion.Promotions.Add(info);
            return suggestion;
        }

        /// <summary>
        /// DIY 套装的商品按准则计数：每件放进第一个包含它且还没满的准则（都满了时放进第一个包含它的）。
        /// 有不属于任何准则、或特殊销售类型不被允许的商品时 allPlaced 为假。
        /// </summary>
        public int[] CountByCriteria(IList<ProductDTO> items, out bool allPlaced)
        {
            // Counts run parallel to Criterias, one slot per criterion.
            int[] counts = new int[Criterias.Count];
            allPlaced = true;
            foreach (ProductDTO item in items)
            {
                // A disallowed item clears allPlaced but the loop continues, so the other items
                // are still counted.
                if (!IsAllowed(item.SpecialOfferType))
                {
                    allPlaced = false;
                    continue;
                }
                // With no criteria, allowed items are left uncounted and do not clear allPlaced,
                // so any allowed items pass here.
                if (Criterias.Count == 0)
                    continue;
                int index = -1;
                // The first criterion with room wins; if criteria A (Max 1) and B (Max 2) both
                // hold shirts, the first shirt goes to A and the second to B. When all are full,
                // index stays at the first match and the overflow is left for FitsSuit to reject.
                for (int i = 0; i < Criterias.Count; i++)
                {
                    if (!InSet(Criterias[i].CriteriaSet, item))
                        continue;
                    if (index < 0)
                        index = i;
                    // Max 0 means no limit; the whole line Amount is placed in one criterion,
                    // never split.
                    if (Criterias[i].Max == 0 || counts[i] + item.Amount <= Criterias[i].Max)
                    {
                        index = i;
                        break;
                    }
                }
                // The item belongs to no criterion.
                if (index < 0)
                    allPlaced = false;
                else
                    counts[index] += item.Amount;
            }
            return counts;
        }

        /// <summary>
        /// DIY 套装是否符合规则：件数等于 Amount（为 0 时不限），商品都属于准则，每个准则的件数在 Min、Max 之间
        /// </summary>
        public bool FitsSuit(IList<ProductDTO> items)
        {
            int total = 0;
            foreach (ProductDTO item in items)
                total += item.Amount;
            // For example, Amount 3 with items totalling 4 fails here before the criteria are
            // examined.
            if (Amount > 0 && total != Amount)
                return false;
            bool allPlaced;
            int[] counts = CountByCriteria(items, out allPlaced);
            if (!allPlaced)
                return false;
            for (int i = 0; i < Criterias.Count; i++)
            {
                // A Min or Max of 0 skips that bound; overfull criteria produced by the fallback
                // in CountByCriteria are rejected here.
                if ((Criterias[i].Min > 0 && counts[i] < Criterias[i].Min) || (Criterias[i].Max > 0 && counts[i] > Criterias[i].Max))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 对外的促销 DTO：DIY 套装和多买多折有，其余为 null
        /// </summary>
        public IPromotionDTO ToDTO()
        {
            // The criteria list is copied, but the criterion objects in it are the same instances
            // this promotion holds.
            if (PromotionType == CustomSuit)
                return new CustomSuitPromotionDTO
                {
                    Id = Id,
                    Name = Name,
                    AllowedSpecialOfferType = AllowedSpecialOfferType,
                    Price = Price,
                    Amount = Amount,
                    Criterias = new List<CustomSuitPromotionCriteriaDTO>(Criterias)
                };
            if (PromotionType == MoreBuyMoreDiscount)
                return new MoreBuyMoreDiscountPromotionDTO { Id = Id, Name = Name, AllowedSpecialOfferType = AllowedSpecialOfferType };
            // Every other type, such as Reach, Present, VIP or FreeFreight, has no outward DTO.
            return null;
        }
    }
}
