/*
 * Loads active promotions from the database with one query per table, then attaches the child rows
 * to their parents in memory. GetActive reads the Promotion rows first and indexes them by trimmed
 * id, ignoring case. Tiers, presents, criteria and products are then read through a subquery that
 * repeats the same active filter, and each child row is attached by its PromotionID. Criteria rows
 * register a product set under their CriteriaID, and product rows fill those sets later, so
 * criteria must be read before products. Query binds the current time, and the promotion id when
 * one is given, to every statement.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;
using Selnotec.Services.Promotions.DTO;

namespace Selnotec.Services.Promotions
{
    /// <summary>
    /// 从数据库读进行中的促销（表 Promotion、PromotionTier、PromotionPresent、PromotionCriteria、PromotionProduct）
    /// </summary>
    internal static class PromotionRepository
    {
        /// <summary>
        /// 进行中的促销：启用，且当前时间在 BeginTime 与 EndTime 之间
        /// </summary>
        private const string ActiveWhere = "IsEnabled = 1 and BeginTime <= @Now and EndTime >= @Now";

        /// <summary>
        /// 进行中的促销；promotionId 不为 null 时只取该促销
        /// </summary>
        public static List<Promotion> GetActive(string promotionId)
        {
            // With a null promotionId no id filter is added, so all active promotions are read.
            // Query then binds no @PromotionID either, which keeps the SQL text and its parameters
            // in step.
            string where = ActiveWhere + (promotionId == null ? "" : " and PromotionID = @PromotionID");
            // Child tables are limited to rows whose promotion passes the same filter, so they
            // need no date columns of their own.
            string ofActive = " where PromotionID in (select PromotionID from Promotion where " + where + ")";

            // Keys are trimmed ids compared without case, and child rows trim their PromotionID
            // the same way before the lookup. For a repeated id, the dictionary keeps the last row
            // while the list keeps both.
            Dictionary<string, Promotion> byId = new Dictionary<string, Promotion>(StringComparer.OrdinalIgnoreCase);
            List<Promotion> promotions = new List<Promotion>();
            foreach (DataRow row in Query("select * from Promotion where " + where + " order by PromotionID", promotionId).Rows)
            {
                Promotion promotion = new Promotion
                {
                    Id = row["PromotionID"].ToString().Trim(),
                    Name = row["Name"].ToString(),
                    PromotionType = row["PromotionType"].ToString().Trim(),
                    AllowedSpecialOfferType = row["AllowedSpecialOfferType"].ToString(),
                    CustomerLevel = row.IsNull("CustomerLevel") ? null : row["CustomerLevel"].ToString(),
                    MediumId = row.IsNull("MediumId") ? null : row["MediumId"].ToString(),
                    Rate = Convert.ToDecimal(row["Rate"]),
                    Price = Convert.ToDecimal(row["Price"]),
                    Amount = Convert.ToInt32(row["Amount"]),
                    PromotionUrl = row["PromotionUrl"].ToString(),
                    PromoteeUrl = row["PromoteeUrl"].ToString(),
                    SuggestUrl = row["SuggestUrl"].ToString()
                };
                byId[promotion.Id] = promotion;
                promotions.Add(promotion);
            }
            // With no active promotion, none of the child queries would return a row, so they are
            // skipped.
            if (promotions.Count == 0)
                return promotions;

            // Ordered by MinAmount, then MinMoney, then ID, so each promotion's Tiers list grows
            // from the lowest threshold to the highest.
            foreach (DataRow row in Query("select * from PromotionTier" + ofActive + " order by MinAmount, MinMoney, ID", promotionId).Rows)
            {
                byId[row["PromotionID"].ToString().Trim()].Tiers.Add(new PromotionTier
                {
                    MinAmount = Convert.ToInt32(row["MinAmount"]),
                    MinMoney = Convert.ToDecimal(row["MinMoney"]),
                    Discount = Convert.ToDecimal(row["Discount"])
                });
            }

            // Presents are indexed by PresentID so that criteria rows below can add their
            // selection options to the present they name.
            Dictionary<int, PresentDTO> presents = new Dictionary<int, PresentDTO>();
            foreach (DataRow row in Query("select * from PromotionPresent" + ofActive + " order by PresentID", promotionId).Rows)
            {
                int presentId = Convert.ToInt32(row["PresentID"]);
                PresentDTO present = new PresentDTO
                {
                    Id = presentId.ToString(),
                    Index = presentId,
                    IsOptional = Convert.ToBoolean(row["IsOptional"])
                };
                presents[presentId] = present;
                byId[row["PromotionID"].ToString().Trim()].Presents.Add(present);
            }

            Dictionary<int, ProductSetDTO> sets = new Dictionary<int, ProductSetDTO>();
            foreach (DataRow row in Query("select * from PromotionCriteria" + ofActive + " order by CriteriaID", promotionId).Rows)
            {
                Promotion promotion = byId[row["PromotionID"].ToString().Trim()];
                // A row with a PresentID is one selection option of that present and carries its
                // own price. A row without one is a custom-suit criterion with a minimum and
                // maximum count.
                if (!row.IsNull("PresentID"))
                {
                    PresentCriteriaDTO option = new PresentCriteriaDTO { Price = Convert.ToDecimal(row["Price"]) };
                    PresentDTO present;
                    if (presents.TryGetValue(Convert.ToInt32(row["PresentID"]), out present))
                        present.SelectionOptions.Add(option);
                    // The option's product set is registered under its CriteriaID whether or not
                    // its present was found.
                    sets[Convert.ToInt32(row["CriteriaID"])] = option.CriteriaSet;
                }
                else
                {
                    CustomSuitPromotionCriteriaDTO criteria = new CustomSuitPromotionCriteriaDTO
                    {
                        Name = row["Name"].ToString(),
                        Min = Convert.ToInt32(row["MinCount"]),
                        Max = Convert.ToInt32(row["MaxCount"])
                    };
                    promotion.Criterias.Add(criteria);
                    sets[Convert.ToInt32(row["CriteriaID"])] = criteria.CriteriaSet;
                }
            }

            // A product row with a null CriteriaID goes to the promotion's own product set, and
            // otherwise to the set registered for that criteria. Rows naming an unregistered
            // criteria are skipped.
            foreach (DataRow row in Query("select * from PromotionProduct" + ofActive + " order by ID", promotionId).Rows)
            {
                ProductSetDTO set;
                if (row.IsNull("CriteriaID"))
                    set = byId[row["PromotionID"].ToString().Trim()].Products;
                else if (!sets.TryGetValue(Convert.ToInt32(row["CriteriaID"]), out set))
                    continue;
                // One row can add both a product code and a category id. Blank product codes are
                // not added.
                if (!row.IsNull("ProductCode") && row["ProductCode"].ToString().Trim() != "")
                    set.ProductIds.Add(row["ProductCode"].ToString().Trim());
                if (!row.IsNull("PCID"))
                    set.CategoryIds.Add(row["PCID"].ToString());
            }
            return promotions;
        }

        /// <summary>
        /// 给出的促销中不能与礼品卡同用的编号
        /// </summary>
        public static List<string> GetConflictionsWithGiftcard(IList<string> promotionIds)
        {
            List<string> conflicting = new List<string>();
            // A null or empty list returns an empty result without touching the database.
            if (promotionIds == null || promotionIds.Count == 0)
                return conflicting;
            SqlCommand cmd = new SqlCommand();
            // Each id gets its own parameter, so for two ids the SQL ends in "in (@p0,@p1)". A
            // null id is sent as an empty string.
            string[] names = new string[promotionIds.Count];
            for (int i = 0; i < promotionIds.Count; i++)
            {
                names[i] = "@p" + i;
                cmd.Parameters.Add(names[i], SqlDbType.NVarChar, 15).Value = promotionIds[i] ?? "";
            }
            cmd.CommandText = "select PromotionID from Promotion where ConflictsWithGiftcard = 1 and PromotionID in (" + string.Join(",", names) + ") order by PromotionID";
            foreach (DataRow row in new SqlConn().sqlExecute(cmd).Rows)
                conflicting.Add(row["PromotionID"].ToString().Trim());
            return conflicting;
        }

        private static DataTable Query(string sql, string promotionId)
        {
            SqlCommand cmd = new SqlCommand(sql);
            cmd.Parameters.Add("@Now", SqlDbType.DateTime).Value = DateTime.Now;
            if (promotionId != null)
                cmd.Parameters.Add("@PromotionID", SqlDbType.NVarChar, 15).Value = promotionId.Trim();
            return new SqlConn().sqlExecute(cmd);
        }
    }
}
