/*
 * Validates gift cards and moves money on and off them, using the GiftCard, GiftCardScope and
 * GiftCardLog tables reached through one connection string. Every public check loads the card row
 * with Load and applies Check (existence, password, expiry, balance). The order variants add
 * CheckOrder (owner, minimum sum, special and limited items), and the overloads that take a cart
 * list add ForProduct (which items the card's prefix scope allows). Use and ReturnBack run their
 * checks and then hand over to Book, which changes the balance and writes the log row in one
 * transaction. View is the only public method that sets the card properties, from CardID and
 * CardPass assigned beforehand.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Selnotec.Card.DTO;

namespace Selnotec.Card
{
    /// <summary>
    /// 礼品卡（代金券）：表 GiftCard 里的卡。各方法收到的密码都是 PassWord.EncryptPW 的密文。
    /// 卡可支付订单（Use）、把订单支付的钱退回卡内（ReturnBack），每笔记入 GiftCardLog。
    /// 卡号以 GiftCardScope.CardPrefix 开头的卡为商品卡，只能买该号段所列的商品；其他卡可买所有商品
    /// </summary>
    public class GiftCard
    {
        /// <summary>
        /// 验证和支付的结果
        /// </summary>
        public enum EnumResult
        {
            /// <summary>成功</summary>
            Success = 0,
            /// <summary>卡号不存在</summary>
            CardNotExist = 1,
            /// <summary>密码错误</summary>
            PassWordError = 2,
            /// <summary>已过有效期</summary>
            Expired = 3,
            /// <summary>余额已用完</summary>
            NoBalance = 4,
            /// <summary>卡属于别的会员</summary>
            UserError = 5,
            /// <summary>订单金额未达到卡的使用金额</summary>
            SumTooLow = 6,
            /// <summary>卡不能买特价商品</summary>
            SpecialNotAllowed = 7,
            /// <summary>卡不能买限购商品</summary>
            LimitNotAllowed = 8,
            /// <summary>购物车里没有此卡能买的商品</summary>
            ProductNotAllowed = 9,
            /// <summary>支付金额超过余额</summary>
            BalanceNotEnough = 10,
            /// <summary>支付金额不大于 0 或超过订单金额</summary>
            MoneyError = 11
        }

        /// <summary>
        /// Every query and transaction opens its own connection from this string; the instance
        /// keeps no open connection.
        /// </summary>
        private readonly string connectionString;

        /// <summary>
        /// 礼品卡
        /// </summary>
        /// <param name="ConnectionString">GiftCard 等表所在数据库的连接串</param>
        public GiftCard(string ConnectionString)
        {
            connectionString = ConnectionString;
            // Puts the properties into the not-found state, so CardTypeValue reads -1 until View
            // finds a card.
            Clear();
        }

        #region 属性

        /// <summary>
        /// 卡号，View 前设置
        /// </summary>
        public string CardID { get; set; }

        /// <summary>
        /// 密码密文，View 前设置
        /// </summary>
        public string CardPass { get; set; }

        /// <summary>
        /// 卡的种类（GiftCard.CardType）；View 未找到卡时为 -1
        /// </summary>
        public int CardTypeValue { get; private set; }

        /// <summary>
        /// 余额
        /// </summary>
        public decimal Balance { get; private set; }

        /// <summary>
        /// 有效期至
        /// </summary>
        public DateTime EndTime { get; private set; }

        /// <summary>
        /// 是否也可支付运费
        /// </summary>
        public bool AllowTrans { get; private set; }

        /// <summary>
        /// 用此卡支付的订单是否仍收服务费
        /// </summary>
        public bool NeedCommission { get; private set; }

        #endregion

        #region 查看、验证

        /// <summary>
        /// 按 CardID 和 CardPass 读出卡的种类、余额、有效期等；卡号或密码不对时各属性为空值（CardTypeValue 为 -1）
        /// </summary>
        public void View()
        {
            // Unlike Validate, View checks only that the card exists and the password matches, so
            // an expired or empty card still fills the properties.
            CardRow card = Load(CardID);
            if (card == null || !card.PassIs(CardPass))
            {
                Clear();
                return;
            }
            CardTypeValue = card.CardType;
            Balance = card.Balance;
            EndTime = card.EndTime;
            AllowTrans = card.AllowTrans;
            NeedCommission = card.NeedCommission;
        }

        /// <summary>
        /// 验证卡号、密码、有效期和余额
        /// </summary>
        public EnumResult Validate(string CardID, string CardPass)
        {
            // Expiry is always checked here; owner, minimum order sum and product scope are not.
            return Check(Load(CardID), CardPass, true);
        }

        /// <summary>
        /// 验证卡号、密码、有效期和余额，并且购物车里有此卡能买的商品
        /// </summary>
        /// <param name="avalibilty">此卡能支付的金额：可买商品的金额合计，至多为余额</param>
        public EnumResult Validate(string CardID, string CardPass, IList<ProductOrPCIDDTO> Cardlist, out decimal avalibilty)
        {
            avalibilty = 0;
            CardRow card = Load(CardID);
            EnumResult result = Check(card, CardPass, true);
            // The product scope is consulted only when the basic checks pass, so avalibilty stays
            // 0 for any other result.
            if (result == EnumResult.Success && !ForProduct(card, Cardlist, out avalibilty))
            {
                result = EnumResult.ProductNotAllowed;
            }
            return result;
        }

        /// <summary>
        /// 下单时验证：卡号、密码、余额，有效期（hasExp 为真时），卡属于此会员或不属于任何会员，
        /// 订单金额达到卡的使用金额，购物车有特价商品（hasSpe）或限购商品（hasLimit）时卡允许买它们
        /// </summary>
        public EnumResult Validate(string CardID, string CardPass, int UserID, bool hasExp, bool hasSpe, bool hasLimit, decimal shoppingSum)
        {
            CardRow card = Load(CardID);
            // hasExp lets the caller skip the expiry test; the balance must still be above zero.
            EnumResult result = Check(card, CardPass, hasExp);
            if (result == EnumResult.Success)
            {
                result = CheckOrder(card, UserID, hasSpe, hasLimit, shoppingSum);
            }
            return result;
        }

        /// <summary>
        /// 同上面的下单验证，并且购物车里有此卡能买的商品
        /// </summary>
        /// <param name="newProSum">此卡能支付的金额：可买商品的金额合计，至多为余额</param>
        public EnumResult Validate(string CardID, string CardPass, int UserID, bool hasExp, bool hasSpe, bool hasLimit, decimal shoppingSum, IList<ProductOrPCIDDTO> Cardlist, out decimal newProSum)
        {
            newProSum = 0;
            CardRow card = Load(CardID);
            EnumResult result = Check(card, CardPass, hasExp);
            if (result == EnumResult.Success)
            {
                result = CheckOrder(card, UserID, hasSpe, hasLimit, shoppingSum);
            }
            // ForProduct runs only after both Check and CheckOrder succeed; a card without scope
            // rows passes whenever the listed items add up to more than zero.
            if (result == EnumResult.Success && !ForProduct(card, Cardlist, out newProSum))
            {
                result = EnumResult.ProductNotAllowed;
            }
            return result;
        }

        /// <summary>
        /// 卡号是否在商品卡的号段里（GiftCardScope.CardPrefix）
        /// </summary>
        public bool ValidateCardIsProductCard(string cardId)
        {
            // Any GiftCardScope row whose prefix begins the card number makes it a product card;
            // the card itself need not exist in GiftCard.
            return LoadScope(cardId).Rows.Count > 0;
        }

        /// <summary>
        /// 购物车里有没有此卡能买的商品（不验证密码）。商品卡只能买号段所列的商品（货号以 ProductCode 开头，或属于分类 PCID），其他卡可买所有商品
        /// </summary>
        /// <param name="avalibilty">此卡能支付的金额：可买商品的金额合计，至多为余额</param>
        public bool ValidateGiftCardForProduct(string cardId, IList<ProductOrPCIDDTO> Cardlist, out decimal avalibilty)
        {
            avalibilty = 0;
            CardRow card = Load(cardId);
            // Password, expiry and a positive balance are not checked; a missing card gives false
            // with avalibilty 0.
            return card != null && ForProduct(card, Cardlist, out avalibilty);
        }

        /// <summary>
        /// 结果的说明
        /// </summary>
        public static string GetResultDesc(EnumResult result)
        {
            switch (result)
            {
                case EnumResult.Success: return "验证成功";
                case EnumResult.CardNotExist: return "卡号不存在";
                case EnumResult.PassWordError: return "卡密码错误";
                case EnumResult.Expired: return "此卡已过有效期";
                case EnumResult.NoBalance: return "此卡余额已用完";
                case EnumResult.UserError: return "此卡不属于您的账户";
                case EnumResult.SumTooLow: return "订单金额未达到此卡的使用金额";
                case EnumResult.SpecialNotAllowed: return "此卡不能用于购买特价商品";
                case EnumResult.LimitNotAllowed: return "此卡不能用于购买限购商品";
                case EnumResult.ProductNotAllowed: return "此卡不能用于购买购物车里的商品";
                case EnumResult.BalanceNotEnough: return "支付金额超过卡内余额";
                case EnumResult.MoneyError: return "支付金额有误";
                default: return "未知错误";
            }
        }

        #endregion

        #region 支付、退回

        /// <summary>
        /// 用卡支付订单：先按下单验证（不查限购），再从余额扣 Nab，记入日志。
        /// 成功时 Log 的 CardID、UserID、FormCode、LogType（0）、MoneySum（扣的金额）、Balance（扣后余额）、AddTime、ID 已填好
        /// </summary>
        /// <param name="Nab">要用此卡支付的金额，不能超过余额和订单金额</param>
        /// <param name="paySum">订单金额</param>
        public EnumResult Use(string CardID, string CardPass, decimal Nab, decimal paySum, int UserID, long FormCode, GiftCardLogInfo Log, bool hasExp, bool hasSpe)
        {
            CardRow card = Load(CardID);
            EnumResult result = Check(card, CardPass, hasExp);
            if (result == EnumResult.Success)
            {
                // Limited items are never rejected here, because false is passed for hasLimit; the
                // minimum sum is compared with paySum.
                result = CheckOrder(card, UserID, hasSpe, false, paySum);
            }
            if (result != EnumResult.Success)
            {
                return result;
            }
            // Example: paySum 80 and Nab 90 gives MoneyError; Nab 60 with a balance of 50 passes
            // this test but gets BalanceNotEnough below.
            if (Nab <= 0 || Nab > paySum)
            {
                return EnumResult.MoneyError;
            }
            // This uses the balance read at load time; Book tests it again inside its UPDATE, so a
            // payment made in between cannot push the balance below zero.
            if (Nab > card.Balance)
            {
                return EnumResult.BalanceNotEnough;
            }

            if (Log == null)
            {
                Log = new GiftCardLogInfo();
            }
            // Only UserID and FormCode come from the arguments; Book fills the other log fields
            // after it commits.
            Log.UserID = UserID;
            Log.FormCode = FormCode;
            // 余额不足（并发扣款）时不扣
            if (!Book(card.CardID, -Nab, 0, Log))
            {
                return EnumResult.BalanceNotEnough;
            }
            return EnumResult.Success;
        }

        /// <summary>
        /// 把订单（log.FormCode）用此卡支付的钱退回卡内，记入日志（LogType 1）。
        /// 退回的合计不能超过该订单用此卡支付的金额；卡不存在、金额不大于 0 或超过可退金额时为 false
        /// </summary>
        public bool ReturnBack(string CardID, decimal sum, GiftCardLogInfo log)
        {
            CardRow card = Load(CardID);
            // Unlike Use, this makes no password, expiry or owner check; it needs only an existing
            // card, a log object and a positive sum.
            if (card == null || log == null || sum <= 0)
            {
                return false;
            }
            // The sum is passed positive, so Book adds it to the balance, after first limiting it
            // to what this order still has paid from the card.
            return Book(card.CardID, sum, 1, log);
        }

        /// <summary>
        /// 在一个事务里改余额（money 为负时扣款，余额须足够）并写日志。
        /// 退回（logType 1）时，money 不能超过订单 log.FormCode 用此卡支付而尚未退回的金额
        /// </summary>
        private bool Book(string cardId, decimal money, int logType, GiftCardLogInfo log)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                conn.Open();
                // The refund limit query, the balance update, the balance read-back and the log
                // insert share this transaction, so either all of them take effect or none does.
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    SqlCommand cmd = new SqlCommand("", conn, tran);
                    cmd.Parameters.Add("@CardID", SqlDbType.NVarChar, 30).Value = cardId;
                    cmd.Parameters.Add("@Money", SqlDbType.Money).Value = money;
                    cmd.Parameters.Add("@FormCode", SqlDbType.BigInt).Value = log.FormCode;

                    if (logType == 1)
                    {
                        // Net amount this card has paid for this order: payments (LogType 0) add
                        // and earlier refunds subtract. Example: paid 100 and refunded 30 earlier
                        // leaves 70, so a refund of 80 is rolled back and Book returns false.
                        cmd.CommandText = "select isnull(sum(case when LogType = 0 then MoneySum else -MoneySum end), 0) from GiftCardLog"
                            + " where CardID = @CardID and FormCode = @FormCode";
                        decimal paid = Math.Round(Convert.ToDecimal(cmd.ExecuteScalar()), 2);
                        if (money > paid)
                        {
                            tran.Rollback();
                            return false;
                        }
                    }

                    // The condition in the WHERE clause makes a debit that would go negative
                    // update no row, and a count other than 1 then means failure. Example: balance
                    // 50 and @Money -60 updates nothing.
                    cmd.CommandText = "update GiftCard set Balance = Balance + @Money where CardID = @CardID and Balance + @Money >= 0";
                    if (cmd.ExecuteNonQuery() != 1)
                    {
                        tran.Rollback();
                        return false;
                    }
                    // Read inside the same transaction, so this is the balance just written, and
                    // it becomes the log row's Balance.
                    cmd.CommandText = "select Balance from GiftCard where CardID = @CardID";
                    decimal balance = Math.Round(Convert.ToDecimal(cmd.ExecuteScalar()), 2);

                    DateTime now = DateTime.Now;
                    // scope_identity returns the identity created by this insert, which becomes
                    // log.ID.
                    cmd.CommandText = "insert into GiftCardLog (CardID, UserID, FormCode, LogType, MoneySum, Balance, Remark, AddTime)"
                        + " values (@CardID, @UserID, @FormCode, @LogType, @MoneySum, @Balance, @Remark, @AddTime);"
                        + " select cast(scope_identity() as int)";
                    // Added only here because the earlier statements do not use them; the first
                    // three parameters stay on the reused command.
                    cmd.Parameters.Add("@UserID", SqlDbType.Int).Value = log.UserID;
                    cmd.Parameters.Add("@LogType", SqlDbType.Int).Value = logType;
                    // MoneySum is always stored positive; only LogType tells a payment from a
                    // refund.
                    cmd.Parameters.Add("@MoneySum", SqlDbType.Money).Value = Math.Abs(money);
                    cmd.Parameters.Add("@Balance", SqlDbType.Money).Value = balance;
                    // A null Remark is passed as DBNull so that the column is written as NULL.
                    cmd.Parameters.Add("@Remark", SqlDbType.NVarChar, 200).Value = (object)log.Remark ?? DBNull.Value;
                    cmd.Parameters.Add("@AddTime", SqlDbType.DateTime).Value = now;
                    int id = Convert.ToInt32(cmd.ExecuteScalar());
                    tran.Commit();

                    // The log object is filled only after the commit, so after a false return or
                    // an exception these fields keep whatever the caller set.
                    log.ID = id;
                    log.CardID = cardId;
                    log.LogType = logType;
                    log.MoneySum = Math.Abs(money);
                    log.Balance = balance;
                    log.AddTime = now;
                    return true;
                }
                catch
                {
                    // Any database error undoes every statement of this call and is rethrown to
                    // the caller.
                    tran.Rollback();
                    throw;
                }
            }
        }

        #endregion

        #region 读卡、检查

        /// <summary>
        /// 表 GiftCard 的一行
        /// </summary>
        private class CardRow
        {
            public string CardID;
            public string CardPass;
            public int CardType;
            public decimal Balance;
            public DateTime EndTime;
            public decimal MinSum;
            public int UserID;
            public bool AllowTrans;
            public bool AllowSpecial;
            public bool AllowLimit;
            public bool NeedCommission;

            public bool PassIs(string pass)
            {
                // The input is trimmed and compared ignoring case, so upper- and lower-case hex
                // digests both match the stored one.
                return string.Equals(CardPass, (pass ?? "").Trim(), StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Not-found state, shared by the constructor and View.
        /// </summary>
        private void Clear()
        {
            CardTypeValue = -1;
            Balance = 0;
            EndTime = DateTime.MinValue;
            AllowTrans = false;
            NeedCommission = false;
        }

        private DataTable Query(SqlCommand cmd)
        {
            DataTable dt = new DataTable();
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                cmd.Connection = conn;
                // Fill opens and closes the connection itself, and the using block disposes it;
                // the command's connection is set here, so callers build commands without one.
                new SqlDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }

        /// <summary>
        /// 按卡号读卡；没有时为 null
        /// </summary>
        private CardRow Load(string cardId)
        {
            // A null, empty or whitespace card number returns null without a query, and Check
            // turns that into CardNotExist.
            if (string.IsNullOrEmpty(cardId) || cardId.Trim() == "")
            {
                return null;
            }
            SqlCommand cmd = new SqlCommand("select * from GiftCard where CardID = @CardID");
            // The number is trimmed before the lookup, so spaces around the input do not matter.
            cmd.Parameters.Add("@CardID", SqlDbType.NVarChar, 30).Value = cardId.Trim();
            DataTable dt = Query(cmd);
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            CardRow card = new CardRow();
            card.CardID = row["CardID"].ToString();
            // The stored digest is trimmed so that it can equal the trimmed input in PassIs.
            card.CardPass = row["CardPass"].ToString().Trim();
            card.CardType = Convert.ToInt32(row["CardType"]);
            // Rounded to two decimals, the same scale as the amounts it is compared with.
            card.Balance = Math.Round(Convert.ToDecimal(row["Balance"]), 2);
            card.EndTime = Convert.ToDateTime(row["EndTime"]);
            card.MinSum = Convert.ToDecimal(row["MinSum"]);
            // A UserID of 0 is read by CheckOrder as a card bound to no member.
            card.UserID = Convert.ToInt32(row["UserID"]);
            card.AllowTrans = Convert.ToBoolean(row["AllowTrans"]);
            card.AllowSpecial = Convert.ToBoolean(row["AllowSpecial"]);
            card.AllowLimit = Convert.ToBoolean(row["AllowLimit"]);
            card.NeedCommission = Convert.ToBoolean(row["NeedCommission"]);
            return card;
        }

        /// <summary>
        /// 卡号所在号段的可买商品（ProductCode, PCID）；不是商品卡时没有行
        /// </summary>
        private DataTable LoadScope(string cardId)
        {
            // Prefix match done in SQL: a row applies when the card number begins with its
            // CardPrefix. Rows with an empty prefix are excluded, because left with length 0
            // equals an empty prefix and would make every card a product card.
            SqlCommand cmd = new SqlCommand("select ProductCode, PCID from GiftCardScope"
                + " where CardPrefix <> '' and left(@CardID, len(CardPrefix)) = CardPrefix");
            cmd.Parameters.Add("@CardID", SqlDbType.NVarChar, 30).Value = (cardId ?? "").Trim();
            return Query(cmd);
        }

        /// <summary>
        /// 卡号、密码、有效期（checkExp 为真时）、余额
        /// </summary>
        private static EnumResult Check(CardRow card, string cardPass, bool checkExp)
        {
            // The order of the tests decides which single result is reported: a wrong password on
            // an expired card gives PassWordError, not Expired.
            if (card == null) return EnumResult.CardNotExist;
            if (!card.PassIs(cardPass)) return EnumResult.PassWordError;
            // The card fails when EndTime is earlier than now, with the time of day included in
            // the comparison.
            if (checkExp && card.EndTime < DateTime.Now) return EnumResult.Expired;
            // A balance of exactly zero counts as used up.
            if (card.Balance <= 0) return EnumResult.NoBalance;
            return EnumResult.Success;
        }

        /// <summary>
        /// 会员、订单金额、特价和限购商品
        /// </summary>
        private static EnumResult CheckOrder(CardRow card, int userId, bool hasSpe, bool hasLimit, decimal sum)
        {
            // UserID 0 means the card is bound to no member, and anyone may use it.
            if (card.UserID != 0 && card.UserID != userId) return EnumResult.UserError;
            // Example: MinSum 200 and an order of 199.99 gives SumTooLow.
            if (sum < card.MinSum) return EnumResult.SumTooLow;
            if (hasSpe && !card.AllowSpecial) return EnumResult.SpecialNotAllowed;
            if (hasLimit && !card.AllowLimit) return EnumResult.LimitNotAllowed;
            return EnumResult.Success;
        }

        /// <summary>
        /// 此卡能买的商品的金额合计，至多为余额；大于 0 时为 true
        /// </summary>
        private bool ForProduct(CardRow card, IList<ProductOrPCIDDTO> list, out decimal avalibilty)
        {
            avalibilty = 0;
            // A null cart list means nothing can be paid.
            if (list == null) return false;
            // Loaded once per call; an empty table means the card is not a product card, and every
            // item counts.
            DataTable scope = LoadScope(card.CardID);
            decimal sum = 0;
            foreach (ProductOrPCIDDTO p in list)
            {
                // Null entries are skipped.
                if (p != null && (scope.Rows.Count == 0 || InScope(p, scope)))
                {
                    sum += p.ProductTotalMoney;
                }
            }
            // Example: allowed items of 120 and 80 with a balance of 150 add up to 200, so
            // avalibilty is 150 and the result is true.
            avalibilty = sum > card.Balance ? card.Balance : sum;
            return avalibilty > 0;
        }

        /// <summary>
        /// An item is in scope when it matches any single row, either by code prefix (ignoring
        /// case) or by exact category id.
        /// </summary>
        private static bool InScope(ProductOrPCIDDTO p, DataTable scope)
        {
            string code = (p.ProductCode ?? "").Trim();
            foreach (DataRow row in scope.Rows)
            {
                // A null or blank ProductCode in a row turns off the prefix test for that row, so
                // the row can match only by PCID.
                string prefix = row["ProductCode"] == DBNull.Value ? "" : row["ProductCode"].ToString().Trim();
                if (prefix != "" && code.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) return true;
                // PCID is compared by exact, case-sensitive string equality with the entries of
                // the item's category list.
                if (row["PCID"] != DBNull.Value && p.PCID != null && p.PCID.Contains(row["PCID"].ToString())) return true;
            }
            return false;
        }

        #endregion
    }
}
