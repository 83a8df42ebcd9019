/*
 * Wraps the GiftCard class and several SelnotecXml service clients behind static calls for the
 * shopping flow. Card methods turn the typed password into PassWord.EncryptPW(CardID, CardPass)
 * and build a fresh GiftCard on Config.constring(). They then run one of its Validate or Use
 * overloads, and only on Success set CardID and CardPass and call View before reading card
 * properties. Results come back in a CardInfo, where a failure fills ErroInfo from
 * GiftCard.GetResultDesc and leaves other fields at their defaults. The remaining methods forward
 * to remote service objects, most inside a catch-all returning the starting value.
 */
using System;
using System.Data;

using Selnotec.www.DatasInfo.DataLayer;
using Selnotec.www.DatasInfo.DataLayer.DataClasses;
using Selnotec.www.Rules.Active;
using Selnotec.Card.DTO;
using Selnotec.Card;
using System.Collections;
using System.Collections.Generic;
using Selnotec.PMethod;
using DBOper = Selnotec.www.DatasInfo.DataLayer.DBOper;

namespace Selnotec.www.Rules.Shopping
{
    /// <summary>
    /// ¿î¿îµ¥³¡ÇøÏà¹Ø
    /// </summary>
    public class GiftCards
    {
        /// <summary>
        /// ÅÐ¶Ï¸Ã¿¨ÊÇ·ñÔÊÐíÓÃÀ´×ªÔË
        /// <param name="CardID"></param>
        /// <param name="CardPass"></param>
        /// <returns></returns>
        /// </summary>
        public static bool AllowTrans(string CardID, string CardPass)
        {
            // The encrypted form replaces CardPass, so everything after this line, including the
            // value given to GiftCard, works with it rather than the typed password.
            CardPass = PassWord.EncryptPW(CardID, CardPass);
            GiftCard gc = new GiftCard(Config.constring());
            gc.CardID = CardID;
            gc.CardPass = CardPass;
            // View needs CardID and CardPass set first; AllowTrans is read only after it has
            // loaded the card.
            gc.View();
            return gc.AllowTrans;
        }

        /// <summary>
        /// ÅÐ¶Ï¿¨ÊÇ·ñÎªuc.ºÍync.ºÍ12´æ¶î¿¨µÄºÅ¶Î 
        /// </summary>
        /// <param name="cardId">¿¨ºÅ</param>
        /// <returns></returns>
        public static bool ValCard(string cardId)
        {
            GiftCard xl = new GiftCard(Config.constring());
            bool rl = false;
            // The result comes straight from GiftCard.ValidateCardIsProductCard; ValidateNew uses
            // it to choose between the full balance and a capped amount.
            rl = xl.ValidateCardIsProductCard(cardId);
            return rl;
        }
        /// <summary>
        /// ÑéÖ¤´ú½ðÈ¯
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="CardPass"></param>
        /// <returns></returns>
        public static CardInfo Validate(string CardID, string CardPass, int UserID, bool hasExp, bool hasSpe, double shoppingSum, bool hasLimit)
        {
            CardPass = PassWord.EncryptPW(CardID, CardPass);
            GiftCard gc = new GiftCard(Config.constring());
            CardInfo CI = new CardInfo();
            // shoppingSum is converted from double to decimal for GiftCard; the hasExp, hasSpe and
            // hasLimit flags are passed through unchanged.
            GiftCard.EnumResult result = gc.Validate(CardID, CardPass, UserID, hasExp, hasSpe, hasLimit,Convert.ToDecimal( shoppingSum));
            if (result == GiftCard.EnumResult.Success)
            {
                gc.CardID = CardID;
                gc.CardPass = CardPass;
                // View is called after setting the credentials so that CardTypeValue and Balance
                // are read from the loaded card.
                gc.View();
                CI.CardTypeValue = gc.CardTypeValue;
                CI.CardBalance = Convert.ToDouble(gc.Balance) ;
            }
            else
            {
                // On failure CardTypeValue stays -1 and CardBalance 0, so the error text is the
                // only result.
                CI.ErroInfo = GiftCard.GetResultDesc(result);
            }
            return CI;
        }


        /// <summary>
        /// ÑéÖ¤´ú½ðÈ¯
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="CardPass"></param>
        /// <param name="transferPrice">½ðÈ¯×ªÔË·Ñ</param>
        /// <returns></returns>
        public static CardInfo ValidateNew(string cardID, string cardPass, int userID
                  , bool hasExp, bool hasSpe, double shoppingSum, IList<ProductOrPCIDDTO> cardlist
                    ,bool hasLimit
                  , double transferPrice)
        {
            cardPass = PassWord.EncryptPW(cardID, cardPass);
            GiftCard gc = new GiftCard(Config.constring());
            CardInfo CI = new CardInfo();
            
            decimal newProSum=0;
            // This overload also takes the product list and returns newProSum through an out
            // parameter; newProSum is used below only when ValCard is true.
            GiftCard.EnumResult result = gc.Validate(cardID, cardPass, userID, hasExp, hasSpe,hasLimit,Convert.ToDecimal(shoppingSum), cardlist,out newProSum);
            if (result == GiftCard.EnumResult.Success)
            {
                gc.CardID = cardID;
                gc.CardPass = cardPass;
                gc.View();

                CI.CardTypeValue = gc.CardTypeValue;

                // For cards ValCard rejects, the whole balance is offered; for cards it accepts,
                // the amount is capped by the products and the transfer fee.
                if (!ValCard(cardID))
                    CI.CardBalance = Convert.ToDouble(gc.Balance);
                else
                {
                    // Example: newProSum 80, transferPrice 10 and AllowTrans true give 90; with
                    // Balance 50 the next line lowers it to 50, with Balance 200 it stays 90. If
                    // AllowTrans is false the transfer fee is not added.
                    decimal num = newProSum + (gc.AllowTrans ? Convert.ToDecimal(transferPrice) : 0);
                    num = (num > gc.Balance ? gc.Balance : num);
                    CI.CardBalance = Convert.ToDouble(num);
                }
            }
            else
            {
                CI.ErroInfo = GiftCard.GetResultDesc(result);
            }
            return CI;
        }



        /// <summary>
        /// ¸ü¿î¿¨ÖÐµÄ½ðÑ¡Ïî²¿·Ö¸üÐÂ ¾À·Ö NEW 
        /// <param name="CardID"></param>
        /// <param name="CardPass"></param>
        /// <returns></returns>
        /// </summary>
        public static CardInfo Check_Card(string CardID, string CardPass)
        {
            CardPass = PassWord.EncryptPW(CardID, CardPass);
            GiftCard gc = new GiftCard(Config.constring());
            // This two-argument overload is given only the card ID and the encrypted password.
            GiftCard.EnumResult result = gc.Validate(CardID, CardPass);
            CardInfo CI = new CardInfo();
            if (result == GiftCard.EnumResult.Success)
            {
                gc.CardID = CardID;
                gc.CardPass = CardPass;
                gc.View();
                CI.CardTypeValue = gc.CardTypeValue;
                CI.CardBalance = Convert.ToDouble(gc.Balance);
                CI.NeedCommission = gc.NeedCommission;
                // Of the methods here, only this one sets Endtime; elsewhere it keeps the default
                // DateTime value.
                CI.Endtime = gc.EndTime;
            }
            else
            {
                CI.ErroInfo = GiftCard.GetResultDesc(result);
            }
            return CI;
        }

        public static CardInfo Check_CardNew(string CardID, string CardPass, IList<ProductOrPCIDDTO> Cardlist)
        {
            // Filled by ValidateGiftCardForProduct and, on the success path, reported as
            // CardBalance instead of the card's own balance.
            decimal avalibilty = 0; //½ðÑ¡Ïî½ðÑ¡Ïî·Ö¸É¶îÒÔºóµÄ¸ö½éÖØ
            CardPass = PassWord.EncryptPW(CardID, CardPass);
            GiftCard gc = new GiftCard(Config.constring());

            CardInfo CI = new CardInfo();
            // The product check runs before the password check; both branches still call Validate
            // so that a bad card reports its own error.
            if (gc.ValidateGiftCardForProduct(CardID, Cardlist, out avalibilty))
            {
                GiftCard.EnumResult result = gc.Validate(CardID, CardPass);

                if (result == GiftCard.EnumResult.Success)
                {
                    gc.CardID = CardID;
                    gc.CardPass = CardPass;
                    gc.View();
                    CI.CardTypeValue = gc.CardTypeValue;
                    CI.CardBalance = Convert.ToDouble(avalibilty);
                    CI.NeedCommission = gc.NeedCommission;
                }
                else
                {
                    CI.ErroInfo = GiftCard.GetResultDesc(result);
                }

            }
            else
            {
                // If the card itself is valid but the product check failed, no field is set: the
                // caller gets an empty ErroInfo, CardBalance 0 and CardTypeValue -1.
                GiftCard.EnumResult result = gc.Validate(CardID, CardPass);
                if (result != GiftCard.EnumResult.Success)
                {
                    CI.ErroInfo = GiftCard.GetResultDesc(result);
                }
            }
             return CI;
        }

        //±£´æÖ§¸¶µÄ½ð¶îºÍ»ù±¾ÐÅÏ¢
        public static CardInfo Pay_Card(string CardID, string CardPass, double Nab, double paySum, int UserID, long FormCode, bool hasExp, bool hasSpe, GiftCardLogInfo Log)
        {
            CardPass = PassWord.EncryptPW(CardID, CardPass);
            GiftCard gc = new GiftCard(Config.constring());
            // Nab and paySum are converted to decimal; Use receives the Log object together with
            // the order's FormCode and the user.
            GiftCard.EnumResult result = gc.Use(CardID, CardPass, Convert.ToDecimal(Nab), Convert.ToDecimal(paySum), UserID, FormCode, Log, hasExp, hasSpe);

            CardInfo CI = new CardInfo();
            // On success the paid amount is read from Log.MoneySum after Use returns, not from
            // paySum.
            if (result == GiftCard.EnumResult.Success)
                CI.PayMoney = Convert.ToDouble(Log.MoneySum);
            else
                CI.ErroInfo = GiftCard.GetResultDesc(result);
            return CI;
        }

        public static CardInfo Pay_CardNew(string CardID, string CardPass, double Nab, double paySum, int UserID, long FormCode, bool hasExp, bool hasSpe, GiftCardLogInfo Log, IList<ProductOrPCIDDTO> Cardlist)
        {
            // The encrypted password is kept in a separate variable because Pay_Card below
            // encrypts again; passing the raw CardPass on avoids encrypting twice.
            string CardPassw = PassWord.EncryptPW(CardID, CardPass);   //ÐÞ¸Ä½çÃæÖÐµÄ¹«¹²·½·¨   
            GiftCard gc = new GiftCard(Config.constring());
            decimal avalibilty = 0;
            GiftCard.EnumResult result = gc.Validate(CardID, CardPassw, Cardlist, out avalibilty);
            if (result == GiftCard.EnumResult.Success)
            {
                // After the product-aware check succeeds, the charge runs through Pay_Card, which
                // builds a second GiftCard and calls Use.
                return Pay_Card(CardID, CardPass, Nab, paySum, UserID, FormCode, hasExp, hasSpe, Log);
            }
            else
            {
                return new CardInfo() { ErroInfo = GiftCard.GetResultDesc(result) };
            }
        }

        /// <summary>
        /// WEB¶©µ¥ÒÑ¾­¹º²»µ½»õ´Ó¶©µ¥ÖÐ¹éÔ­¶îÈ¥
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="sum"></param>
        /// <param name="log"></param>
        /// <returns></returns>
        public static bool ReturnBack(string CardID, double sum, GiftCardLogInfo log)
        {
            GiftCard gc = new GiftCard(Config.constring());
            // The card ID, the amount as decimal and the log go straight to GiftCard.ReturnBack,
            // with no password step.
            return gc.ReturnBack(CardID, Convert.ToDecimal(sum), log);
        }
        public static double Check_Pay_Card(string CardID, string CardPass, double Nab)
        {
                double newPr = 0;
            // Any exception from the service is swallowed and 0 is returned, the same value as the
            // starting one.
            try
            {
                Selnotec.www.Rules.SelnotecXml.Cards.Card card = new Selnotec.www.Rules.SelnotecXml.Cards.Card();
                newPr = card.Check_Paid_Card(CardID, CardPass, Nab);
            }
            catch
            {
            }
            return newPr;
        }

        public static double Select_Bank(int UserID)
        {

            double newPr = 0;
            try
            {
                // Same pattern: a fresh Bank client per call, with any exception ending in 0.
                Selnotec.www.Rules.SelnotecXml.Banks.Bank card = new Selnotec.www.Rules.SelnotecXml.Banks.Bank();
                newPr = card.select_Bank(UserID);
            }
            catch
            {
            }
            return newPr;
        }

        /// <summary>
        /// ´ÓXml½ÓwebService²éÑ¯´ú½ðÈ¯µÄÀ´Ô´
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        public static string SelectXmlWebSource(string CardID)
        {
            string newPr = "";
            // Exceptions end in an empty string, which is also the starting value.
            try
            {
                Selnotec.www.Rules.SelnotecXml.Cards.Card card = new Selnotec.www.Rules.SelnotecXml.Cards.Card();
                newPr = card.Select_Card_WebSource(CardID);
            }
            catch
            {
            }
            return newPr;
        }
        public static string Select_BankIO(int UserID)
        {
            string newPr = "";
            try
            {
                Selnotec.www.Rules.SelnotecXml.Banks.Bank card = new Selnotec.www.Rules.SelnotecXml.Banks.Bank();
                newPr = card.Select_BankIO(UserID);
            }
            catch
            {
            }
            return newPr;
        }

        /// <summary>
        /// ¸ù¾Ý¶¥¼¶ÒýÓÃ¿¨ºÅ ²éÑ¯Õ¾µãÀ´Ô´
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        public static string Select_WebCard_WebSource(string CardID)
        {
            string WebSourceNew = "";

            // Unlike the neighbouring methods this reads the UnionCardSource table directly; only
            // the first matching row's Source is used, and no match yields an empty string.
            string strWhere = "CardID='" + StringOper.SqlSafeString(CardID, true) + "'";
            DataTable dt = DBOper.UnionCardSource.Select(strWhere);
            if (dt != null && dt.Rows.Count > 0)
            {
                WebSourceNew = dt.Rows[0]["Source"].ToString();
            }
            return WebSourceNew;
        }
        /// <summary>
        /// ¸ù¾Ý¶¥¼¶ÒýÓÃ¿¨ºÅ ²éÑ¯´æÈë´æ³ö
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        public static string Select_CardIO(string CardID,string PassWord)
        {
            string newPr = "";
            // The password is passed to the service as given, without PassWord.EncryptPW.
            try
            {
                Selnotec.www.Rules.SelnotecXml.Cards.Card card = new Selnotec.www.Rules.SelnotecXml.Cards.Card();
                newPr = card.Select_CardIO(CardID, PassWord);
            }
            catch
            {
            }
            return newPr;
        }
        /// <summary>
        /// ¸ù¾Ý¶¥¼¶ÒýÓÃ¿¨ºÅ ²éÑ¯´æÈë´æ³ö
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        public static bool Insert_CardIO(string CardID, int UserID, long FormCode, double Money, int Types, DateTime Times)
        {
            bool newPr = false;
            // Any exception leaves the result false, the same as a refused insert.
            try
            {
                Selnotec.www.Rules.SelnotecXml.Cards.Card card = new Selnotec.www.Rules.SelnotecXml.Cards.Card();
                newPr = card.Insert_CardIO(CardID, UserID, FormCode, Money, Types, Times);
            }
            catch
            {
            }
            return newPr;
        }
        /// <summary>
        /// Ö§¸¶¿î£ºÏûºÄÄÜµç¿î¡¢ÏûºÄµç×Ó´ú½ðÈ¯ÑéÖ¤½Ó¿Ú(ÏûºÄÓÅ»ÝÈ¯)
        /// </summary>
        /// <returns>1Ê§°Ü 0³É¹¦ -1²»ÔÊÐíÊ¹ÓÃ</returns>
        /// 
        public static int WebCNCVIPCard(string CardID)
        {
            int newPr = -1;
                // There is no try/catch here, so service exceptions reach the caller; the -1 start
                // value is always overwritten when the call returns.
                Selnotec.www.Rules.SelnotecXml.CNCVIPCard.CNCVIPCard card = new Selnotec.www.Rules.SelnotecXml.CNCVIPCard.CNCVIPCard();
                newPr = card.CheckCNCVIPCard(CardID);
            return newPr;
        }
        /// <summary>
        /// ÏûºÄÓÅ»ÝÈ¯
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public static bool UseredCNCVIPCard(string CardID, int UserID)
        {
            // As in WebCNCVIPCard, exceptions from the service are not caught.
            Selnotec.www.Rules.SelnotecXml.CNCVIPCard.CNCVIPCard card = new Selnotec.www.Rules.SelnotecXml.CNCVIPCard.CNCVIPCard();
            bool bvalue = card.UserCNCVIPCard(CardID, UserID);
            return bvalue;
        }
        public static string GetGiftCard(int MarkNum)
        {
            //·ÖÅä½±ÉÌ¿¨ºÅ1ºÅÎªÎ¯Íß½±
            string key = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile("YOUR_GIFT_SERVICE_KEY", "md5");
            // GetCardAndPwd receives MarkNum and the key after it is hashed with MD5 by
            // FormsAuthentication.HashPasswordForStoringInConfigFile, which yields an uppercase
            // hex string.
            Selnotec.www.Rules.SelnotecXml.GiveGift.GiveGift newWeb = new Selnotec.www.Rules.SelnotecXml.GiveGift.GiveGift();
            Selnotec.www.Rules.SelnotecXml.GiveGift.GCardPwd gp = newWeb.GetCardAndPwd(MarkNum, key);
            // Card number and password are joined with a pipe, so a caller splits on '|' to get
            // them back.
            return gp.CardNo + "|" + gp.CardPwd;
        }

        /// <summary>
        /// Result holder shared by the validation and payment methods above; each method fills only
        /// some fields, so unfilled ones keep these defaults.
        /// </summary>
        public class CardInfo
        {
            /// <summary>
            /// ´íÎóÐÅÏ¢
            /// </summary>
            public string ErroInfo;
            /// <summary>
            /// ´ú½ðÈ¯ÈÝÐí×î´óÖ§¸¶½ð¶î
            /// </summary>
            public double CardBalance;
            /// <summary>
            /// ÒÑÖ§¸¶½ð¶î
            /// </summary>
            public double PayMoney;
            /// <summary>
            /// Ö§¸¶¿¨ÖÖÀà: -1Î´Ö§¸¶¡¢0½ðÑ¡Ïî¿¨¡¢1ÅååþÙú¿ú¡¢2¸óú×Ó¿ú
            /// </summary>
            public int CardTypeValue;
            /// <summary>
            /// ÊÇ·ñÊÕ¸öÈË·þÎñ·Ñ
            /// </summary>
            public bool NeedCommission;
            /// <summary>
            /// ¿¨ÓÐÐ§ÆÚ
            /// </summary>
            public DateTime Endtime;

            public CardInfo()
            {
                CardBalance = 0;
                ErroInfo = "";
                PayMoney = 0;
                // -1 marks that no card was loaded; it changes only after a successful validation
                // reads CardTypeValue.
                CardTypeValue = -1;
                // NeedCommission defaults to true and is overwritten only by Check_Card and
                // Check_CardNew on success.
                NeedCommission = true;
            }
        }
    }
}
