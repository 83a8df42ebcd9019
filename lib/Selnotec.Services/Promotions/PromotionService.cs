/*
 * Prices a cart against the active promotions its buyer qualifies for and returns a new cart built
 * from copies of the input's products. ProcessCart first copies the items at list price. It then
 * runs the per-item discounts, suits, reach discounts, presents and points in a fixed order, and
 * each step reads the DiscountedSubtotal left by the steps before it. Totals are summed at the
 * end, and freight is decided last from the discounted total. GetPromotion and
 * NextCustomSuitItemChoices each load one active promotion by id instead of the full list.
 */
using System;
using System.Collections.Generic;
using Selnotec.Domain.Model.Promotions;
using Selnotec.Services.Promotions.DTO;

namespace Selnotec.Services.Promotions
{
    /// <summary>
    /// 促销服务：按数据库里进行中的促销计算购物车
    /// </summary>
    public class PromotionService : IPromotionService
    {
        /// <summary>
        /// 计算顺序：多买多折、会员折扣（单品），DIY 套装，满减，赠品，赠送积分，合计，免运费。
        /// 满减和赠品按条件商品优惠后的小计判断；免运费按整单优惠后的商品总额判断。
        /// </summary>
        public CartDTO ProcessCart(CartDTO cart)
        {
            CartDTO result = new CartDTO();
            result.UpdateTime = cart.UpdateTime;
            // A missing buyer becomes an empty customer, so the IsFor filter still runs and the
            // result always has a Buyer.
            result.Buyer = cart.Buyer ?? new CustomerDTO();
            // The promotions are loaded once per call. Each step below picks its own promotions
            // from this list by PromotionType.
            List<Promotion> promotions = PromotionRepository.GetActive(null).FindAll(p => p.IsFor(result.Buyer));

            decimal listTotal = 0;
            int count = 0;
            // Each item starts with a DiscountedSubtotal of price times amount, so 3 at 20.00
            // gives 60.00. That amount goes into listTotal, from which all discounts are
            // subtracted later.
            foreach (CartItemDTO input in cart.Items)
            {
                CartItemDTO item = new CartItemDTO { Product = Copy(input.Product) };
                item.DiscountedSubtotal = item.Product.Price * item.Product.Amount;
                listTotal += item.DiscountedSubtotal;
                count += item.Product.Amount;
                result.Items.Add(item);
            }

            // More-buy-more runs before VIP, so the VIP rate applies to the already reduced
            // subtotal. A subtotal of 100 at 10% off becomes 90, and VIP then works on 90.
            decimal itemDiscount = ApplyMoreBuyMoreDiscount(promotions, result.Items);
            result.VIPDiscount = ApplyVIP(promotions, result.Items);

            decimal suitDiscount = 0;
            // Suits are priced on their own. Their list price goes into listTotal and their
            // reduction into suitDiscount, but their products never enter result.Items, so reach
            // discounts and presents do not see them.
            foreach (CustomSuitDTO input in cart.Suits)
            {
                CustomSuitDTO suit = ProcessSuit(promotions, input);
                listTotal += suit.Price;
                suitDiscount += suit.Price - suit.DiscountedSubtotalWithoutReachDiscount;
                foreach (ProductDTO product in suit.SuitItems)
                    count += product.Amount;
                result.Suits.Add(suit);
            }

            // Reach and presents must come after the item discounts, because both measure the
            // members' DiscountedSubtotal.
            result.ReachDiscount = ApplyReach(promotions, result);
            ApplyPresents(promotions, cart.Presents, result);

            // The unit price becomes the discounted subtotal divided by the amount, rounded to
            // cents, so 3 items with a 50.00 subtotal become 16.67 each. Items with a zero amount
            // keep their price. Points are computed from this price, so this step must come before
            // ApplyGivenPoints.
            foreach (CartItemDTO item in result.Items)
            {
                if (item.Product.Amount > 0)
                    item.Product.Price = Math.Round(item.DiscountedSubtotal / item.Product.Amount, 2);
            }

            decimal presentTotal = 0;
            // Each present with a selected SKU adds its present price to the total and counts as
            // one product. Presents without a selection add nothing.
            foreach (PresentDTO present in result.Presents)
            {
                if (!string.IsNullOrEmpty(present.Selected.SKU))
                {
                    presentTotal += present.Selected.SelectedProduct.Price;
                    count += 1;
                }
            }
            result.GivenPoint = ApplyGivenPoints(promotions, result);

            // The reach discount is subtracted only here at cart level, because ApplyReach leaves
            // item subtotals unchanged.
            result.Discount = itemDiscount + result.VIPDiscount + suitDiscount + result.ReachDiscount;
            // For a listTotal of 200, one present at 5 and discounts totalling 30, the result is
            // 175.
            result.DiscountedProductTotal = listTotal + presentTotal - result.Discount;
            result.ProductCount = count;
            // Freight comes last because it tests the final DiscountedProductTotal and
            // ProductCount.
            ApplyFreeFreight(promotions, cart.Freight, result);
            return result;
        }

        public T GetPromotion<T>(string promotionId) where T : class
        {
            // A null or empty id skips the database.
            List<Promotion> promotions = string.IsNullOrEmpty(promotionId) ? new List<Promotion>() : PromotionRepository.GetActive(promotionId);
            IPromotionDTO found = promotions.Count == 0 ? null : promotions[0].ToDTO();
            // When nothing matches, only a request for IPromotionDTO itself gets a placeholder
            // suit promotion without an id. Any other T yields null, and so does a DTO that is not
            // a T.
            if (found == null && typeof(T) == typeof(IPromotionDTO))
                found = new CustomSuitPromotionDTO();   // 没有该促销：一个没有编号的促销
            return found as T;
        }

        public IList<CustomSuitPromotionCriteriaDTO> NextCustomSuitItemChoices(string customSuitId, IList<ProductDTO> chosen)
        {
            List<CustomSuitPromotionCriteriaDTO> choices = new List<CustomSuitPromotionCriteriaDTO>();
            // Only the given id is loaded, and it must also be a custom suit.
            Promotion suit = FindSuit(string.IsNullOrEmpty(customSuitId) ? new List<Promotion>() : PromotionRepository.GetActive(customSuitId), customSuitId);
            if (suit == null)
                return choices;
            int total = 0;
            foreach (ProductDTO product in chosen)
                total += product.Amount;
            // A suit with a positive Amount offers no more choices once the chosen amounts reach
            // it. An Amount of 0 sets no overall limit.
            if (suit.Amount > 0 && total >= suit.Amount)
                return choices;
            bool allPlaced;
            // counts holds the chosen quantity for each criterion, in the same order as
            // suit.Criterias.
            int[] counts = suit.CountByCriteria(chosen, out allPlaced);
            for (int i = 0; i < suit.Criterias.Count; i++)
            {
                // A criterion stays open while its count is below Max, and a Max of 0 means no
                // limit. For Max 2 with 2 already chosen, the criterion is left out.
                if (suit.Criterias[i].Max == 0 || counts[i] < suit.Criterias[i].Max)
                    choices.Add(suit.Criterias[i]);
            }
            return choices;
        }

        private static Promotion FindSuit(List<Promotion> promotions, string suitId)
        {
            // The requested id is trimmed and compared without case, which matches how the
            // repository stores ids.
            return promotions.Find(p => p.PromotionType == Promotion.CustomSuit && string.Equals(p.Id, (suitId ?? "").Trim(), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Builds a new product with its own category list, so later price changes do not reach the
        /// caller's product. An OriginalPrice of 0 is replaced by Price.
        /// </summary>
        private static ProductDTO Copy(ProductDTO product)
        {
            return new ProductDTO
            {
                Id = product.Id,
                SKU = product.SKU,
                Categories = new List<string>(product.Categories),
                Price = product.Price,
                OriginalPrice = product.OriginalPrice != 0 ? product.OriginalPrice : product.Price,
                Amount = product.Amount,
                SpecialOfferType = product.SpecialOfferType
            };
        }

        /// <summary>
        /// Sums the members' quantities and their current DiscountedSubtotal; the tier tests take
        /// these two numbers.
        /// </summary>
        private static void Measure(List<CartItemDTO> members, out int amount, out decimal money)
        {
            amount = 0;
            money = 0;
            foreach (CartItemDTO member in members)
            {
                amount += member.Product.Amount;
                money += member.DiscountedSubtotal;
            }
        }

        /// <summary>
        /// 多买多折：每件商品只参加一个；达到的最高一档按比例打折，还没到最高一档时给建议
        /// </summary>
        private static decimal ApplyMoreBuyMoreDiscount(List<Promotion> promotions, List<CartItemDTO> items)
        {
            decimal total = 0;
            string type = typeof(MoreBuyMoreDiscountPromotionDTO).Name;
            foreach (Promotion promotion in promotions.FindAll(p => p.PromotionType == Promotion.MoreBuyMoreDiscount))
            {
                // Items that already have a promotee whose Type is this DTO's type name are
                // skipped, so two promotions of this kind never stack on one item.
                List<CartItemDTO> members = items.FindAll(i => promotion.Contains(i.Product) && !i.Promotees.Exists(x => x.Type == type));
                if (members.Count == 0)
                    continue;
                int amount;
                decimal money;
                Measure(members, out amount, out money);
                // Reached and Next are computed once from the group's totals, so every member gets
                // the same rate, while each member's discount is rounded on its own. At a Discount
                // of 0.8, a 59.99 subtotal loses 12.00.
                PromotionTier reached = promotion.Reached(amount, money);
                PromotionTier next = promotion.Next(amount, money);
                foreach (CartItemDTO member in members)
                {
                    if (reached != null)
                    {
                        decimal discount = Math.Round(member.DiscountedSubtotal * (1 - reached.Discount), 2);
                        member.DiscountedSubtotal -= discount;
                        member.Promotees.Add(promotion.Info(discount));
                        total += discount;
                    }
                    // The suggestion shows the rate in tenths, so 0.85 becomes "8.5". It is added
                    // whether or not a tier was already reached.
                    if (next != null)
                        member.Suggestions.Add(promotion.Suggest(next, amount, money, "可享" + (next.Discount * 10).ToString("0.##") + "折"));
                }
            }
            return total;
        }

        /// <summary>
        /// 会员折扣：每件商品按第一个包含它的会员促销
        /// </summary>
        private static decimal ApplyVIP(List<Promotion> promotions, List<CartItemDTO> items)
        {
            decimal total = 0;
            foreach (CartItemDTO item in items)
            {
                // Only the first VIP promotion in load order that contains the item applies.
                // GetDiscount receives the subtotal left after more-buy-more.
                Promotion promotion = promotions.Find(p => p.PromotionType == Promotion.VIP && p.Contains(item.Product));
                if (promotion == null)
                    continue;
                VIPCustomerPromotion vip = new VIPCustomerPromotion { Id = promotion.Id, Level = promotion.CustomerLevel, Rate = promotion.Rate };
                decimal discount = vip.GetDiscount(item.DiscountedSubtotal);
                item.DiscountedSubtotal -= discount;
                item.Promotees.Add(promotion.Info(discount));
                total += discount;
            }
            return total;
        }

        /// <summary>
        /// DIY 套装：符合规则时整套按套装价，套装价按原价比例分到各件商品上
        /// </summary>
        private static CustomSuitDTO ProcessSuit(List<Promotion> promotions, CustomSuitDTO input)
        {
            // The suit price starts as the sum of list prices. Without a matching suit promotion,
            // that sum is both the price and the discounted subtotal.
            CustomSuitDTO suit = new CustomSuitDTO { Id = input.Id, IdInCart = input.IdInCart, DefinedAmount = input.DefinedAmount };
            foreach (ProductDTO product in input.SuitItems)
            {
                ProductDTO item = Copy(product);
                suit.Price += item.Price * item.Amount;
                suit.SuitItems.Add(item);
            }
            suit.DiscountedSubtotalWithoutReachDiscount = suit.Price;
            Promotion promotion = FindSuit(promotions, input.Id);
            if (promotion == null)
                return suit;
            suit.DefinedPrice = promotion.Price;
            suit.Promotee = promotion.Info(0);
            // A suit that breaks the promotion's rules still carries the promotion info, with its
            // Id cleared, and keeps its list price.
            if (!promotion.FitsSuit(suit.SuitItems))
            {
                suit.Promotee.Id = null;
                return suit;
            }
            suit.Promotee.Discount = suit.Price - promotion.Price;
            if (suit.Price > 0)
            {
                // The suit price is spread by each item's share of the list price, so items at 60
                // and 40 with a suit price of 80 become 48 and 32. After rounding, the prices need
                // not add up exactly to the suit price. The step is skipped at a zero list price
                // to avoid dividing by zero.
                foreach (ProductDTO item in suit.SuitItems)
                    item.Price = Math.Round(item.Price * promotion.Price / suit.Price, 2);
            }
            suit.DiscountedSubtotalWithoutReachDiscount = promotion.Price;
            return suit;
        }

        /// <summary>
        /// 满减：条件商品达到的最高一档减钱（不超过它们的小计，记在整单上，商品的促销信息里优惠为 0），
        /// 一档也没达到时给整单建议
        /// </summary>
        private static decimal ApplyReach(List<Promotion> promotions, CartDTO result)
        {
            decimal total = 0;
            foreach (Promotion promotion in promotions.FindAll(p => p.PromotionType == Promotion.Reach))
            {
                // Suit products are not counted here.
                List<CartItemDTO> members = result.Items.FindAll(i => promotion.Contains(i.Product));
                if (members.Count == 0)
                    continue;
                int amount;
                decimal money;
                Measure(members, out amount, out money);
                PromotionTier reached = promotion.Reached(amount, money);
                if (reached != null)
                {
                    // The reduction is capped at the members' subtotal, so a 50 tier on a 30
                    // subtotal gives 30. Reductions from several reach promotions add up, and one
                    // item can count toward more than one of them.
                    total += Math.Min(reached.Discount, money);
                    foreach (CartItemDTO member in members)
                        member.Promotees.Add(promotion.Info(0));
                }
                else
                {
                    PromotionTier next = promotion.Next(amount, money);
                    result.Suggestions.Add(promotion.Suggest(next, amount, money, "可减" + next.Discount.ToString("0.##") + "元"));
                }
            }
            return total;
        }

        /// <summary>
        /// 赠品：条件商品达到第一档（没有档次时有条件商品即可）就列出赠品，保留顾客在购物车里选的、
        /// 属于某个选项的商品（按赠品价）；没达到时给整单建议，附上可得的赠品
        /// </summary>
        private static void ApplyPresents(List<Promotion> promotions, List<PresentDTO> chosen, CartDTO result)
        {
            foreach (Promotion promotion in promotions.FindAll(p => p.PromotionType == Promotion.Present))
            {
                List<CartItemDTO> members = result.Items.FindAll(i => promotion.Contains(i.Product));
                if (members.Count == 0)
                    continue;
                int amount;
                decimal money;
                Measure(members, out amount, out money);
                // With no tiers, having any member is enough. Otherwise the presents are granted
                // only when Reached finds a tier.
                if (promotion.Tiers.Count > 0 && promotion.Reached(amount, money) == null)
                {
                    // The suggestion's first promotion info is reused as the promotee of every
                    // present it lists.
                    SuggestionDTO suggestion = promotion.Suggest(promotion.Tiers[0], amount, money, "可获赠品");
                    PreferentialDTO preferential = new PreferentialDTO();
                    foreach (PresentDTO template in promotion.Presents)
                        preferential.Presents.Add(NewPresent(template, suggestion.Promotions[0]));
                    suggestion.Preferentials.Add(preferential);
                    result.Suggestions.Add(suggestion);
                    continue;
                }
                foreach (CartItemDTO member in members)
                    member.Promoters.Add(promotion.Info(0));
                foreach (PresentDTO template in promotion.Presents)
                {
                    PresentDTO present = NewPresent(template, promotion.Info(0));
                    // A customer's choice is matched by present Index, and it must be in the cart
                    // with a selected SKU.
                    PresentDTO choice = chosen.Find(p => p.Index == template.Index && p.IsInCart && p.Selected != null
                                                         && !string.IsNullOrEmpty(p.Selected.SelectedProduct.SKU));
                    if (choice != null)
                    {
                        PresentCriteriaDTO option = null;
                        // The first option whose product set contains the chosen product sets the
                        // present price, and the amount is forced to 1. A choice outside every
                        // option is dropped, and the present stays unselected.
                        foreach (PresentCriteriaDTO o in template.SelectionOptions)
                        {
                            if (Promotion.InSet(o.CriteriaSet, choice.Selected.SelectedProduct))
                            {
                                option = o;
                                break;
                            }
                        }
                        if (option != null)
                        {
                            present.Selected.SKU = choice.Selected.SelectedProduct.SKU;
                            present.Selected.SelectedProduct = Copy(choice.Selected.SelectedProduct);
                            present.Selected.SelectedProduct.Price = option.Price;
                            present.Selected.SelectedProduct.Amount = 1;
                        }
                    }
                    result.Presents.Add(present);
                }
            }
        }

        private static PresentDTO NewPresent(PresentDTO template, PromotionInfoDTO promotee)
        {
            // The SelectionOptions list is shared with the template rather than copied.
            return new PresentDTO
            {
                Id = template.Id,
                Index = template.Index,
                IsOptional = template.IsOptional,
                Promotee = promotee,
                SelectionOptions = template.SelectionOptions
            };
        }

        /// <summary>
        /// 赠送积分：商品（单品、套装内商品、已选赠品）按第一个包含它的积分促销，每付一元送 Rate 分，每件取整
        /// </summary>
        private static decimal ApplyGivenPoints(List<Promotion> promotions, CartDTO result)
        {
            // This runs after unit prices are replaced by discounted ones, so points follow what
            // is paid. Suit items use their apportioned price, and presents use their present
            // price.
            decimal total = 0;
            foreach (CartItemDTO item in result.Items)
                total += GivePoints(promotions, item.Product);
            foreach (CustomSuitDTO suit in result.Suits)
            {
                foreach (ProductDTO product in suit.SuitItems)
                    total += GivePoints(promotions, product);
            }
            foreach (PresentDTO present in result.Presents)
            {
                if (string.IsNullOrEmpty(present.Selected.SKU))
                    continue;
                total += GivePoints(promotions, present.Selected.SelectedProduct);
                // The present's points are also copied onto its selection.
                present.Selected.GivenPoint = present.Selected.SelectedProduct.GivenPoint;
                present.Selected.GivenPointSubtotal = present.Selected.SelectedProduct.GivenPointSubtotal;
            }
            return total;
        }

        private static decimal GivePoints(List<Promotion> promotions, ProductDTO product)
        {
            Promotion promotion = promotions.Find(p => p.PromotionType == Promotion.GivenPoint && p.Contains(product));
            if (promotion == null)
                return 0;
            // Points per unit are rounded down and then multiplied by the amount. A price of 16.67
            // at Rate 3 gives 50 per unit, so 150 for 3 units.
            product.GivenPoint = Math.Floor(product.Price * promotion.Rate);
            product.GivenPointSubtotal = product.GivenPoint * product.Amount;
            return product.GivenPointSubtotal;
        }

        /// <summary>
        /// 免运费：整单优惠后的商品总额达到某个免运费促销的第一档（没有档次时总是）就免运费；
        /// 否则运费照算，FreeFreightBalance 为离最近一个的差额
        /// </summary>
        private static void ApplyFreeFreight(List<Promotion> promotions, decimal freight, CartDTO result)
        {
            result.Freight = freight;
            decimal balance = 0;
            foreach (Promotion promotion in promotions.FindAll(p => p.PromotionType == Promotion.FreeFreight))
            {
                // The first free-freight promotion that has no tiers, or has a reached tier, sets
                // freight to zero and ends the loop.
                if (promotion.Tiers.Count == 0 || promotion.Reached((int)result.ProductCount, result.DiscountedProductTotal) != null)
                {
                    result.Freight = 0;
                    result.FreeFreightBalance = 0;
                    return;
                }
                // Otherwise the gap to each promotion's first MinMoney is kept at no less than 0,
                // and the smallest gap is kept. A total of 80 against thresholds of 99 and 120
                // gives a balance of 19. A gap of 0 is treated as unset, so a later gap can
                // replace it.
                decimal gap = Math.Max(0, promotion.Tiers[0].MinMoney - result.DiscountedProductTotal);
                if (balance == 0 || gap < balance)
                    balance = gap;
            }
            result.FreeFreightBalance = balance;
        }
    }
}
