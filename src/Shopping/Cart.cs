/*
 * Assembles a shopping cart from stored cart data, point products, custom suits and present
 * selections into a CartDTO, has the promotion service process it, and exposes the result through
 * getters and DataTables shaped for display. The constructor fixes the order: split-order stock is
 * loaded first when isDealOOS is set, because loading then diverts pre-order products to an
 * out-of-stock table; LoadCart fills cartDTO, DealCart replaces newCartDTO, and
 * CreatePresentTables reads the processed presents. The display builders share mutable state:
 * intRow numbers rows across GetProductData, GetPointProductData, suit rows and selected presents,
 * and warehouse allocation keeps lowering the amounts in splitorder, so results depend on the
 * order in which callers use them.
 */
#region
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Common.Logging;
using CookieHelper = Selnotec.Util.Extensions.CookieHelper;
using Selnotec.www.Rules.Struct;
using Selnotec.PMethod;
using Selnotec.Services.Promotions;
using Selnotec.Services.Promotions.DTO;
using Selnotec.Domain.Model.Promotions;
using Selnotec.Common.Cache;

using Selnotec.www.DatasInfo.Proc;
using Selnotec.www.Rules.Users;


#endregion

namespace Selnotec.www.Rules.Shopping
{
    /// <summary>
    /// 购物车
    /// </summary>
    public class Cart
    {
        /// <summary>
        /// Name of the cookie that GetCookieNotSelectNotMustPresentInfoList parses; LoadCart adds
        /// those entries as optional presents. The next constant feeds
        /// GetCookieNotSelectMustPresentInfoList, whose entries are added as non-optional presents.
        /// </summary>
        public const string COOKIE_OPTSELECTION = "OptSelection";
        public const string COOKIE_PRESENTSELECTION = "PresentSelection";

        private static readonly ILog logger = LogManager.GetLogger(typeof(Cart));
        /// <summary>
        /// Resolved once when the type is first used and shared by every Cart instance; DealCart
        /// sends the assembled cart through it and InsertSuitRow reads suit promotions from it.
        /// </summary>
        private static readonly Selnotec.Services.Promotions.IPromotionService promotionService = Selnotec.Common.ServiceLocator.GetService<Selnotec.Services.Promotions.IPromotionService>();

        public enum PresentType
        {
            ALL = 0,
            SELECTED = 1
        };

        /// <summary>
        /// Passes a null code, so the warehouse code keeps its default, and the chained constructor
        /// passes -1 points, which IsUsePoint treats as "do not check the balance".
        /// </summary>
        public Cart(bool isDealOOS, decimal freight, string userLevel)
            : this(null, isDealOOS, freight, userLevel)
        {
        }

        /// <summary>
        /// Chains to the main constructor with -1 user points, so IsUsePoint returns true and every
        /// point product reaches the cart.
        /// </summary>
        public Cart(string code, bool isDealOOS, decimal freight, string userLevel)
            : this(code, isDealOOS, freight, -1, userLevel)
        {
        }

        /// <summary>
        /// Wraps a PresentDTO with three display values read by GetSelectProductTable: State
        /// ("opt", "sel" or empty, chosen in CreatePresentTables), SKU (the chosen size captured
        /// before any clearing) and WillPresents ("0" for presents in the processed cart, otherwise
        /// the shortfall text taken from a suggestion).
        /// </summary>
        private class PresentState : PresentDTO
        {
            private string state;
            private string sku;
            private string willPresents;
            public PresentState(PresentDTO dto, string state,string willPresent)
            {
                this.state = state;
                this.Id = dto.Id;
                this.Index = dto.Index;
                this.IsOptional = dto.IsOptional;
                this.Promotee = dto.Promotee;
                this.Selected = dto.Selected;
                this.SelectionOptions = dto.SelectionOptions;
                // Captured before the clearing below so the SKU property still reports the size
                // the shopper picked, letting GetSelectProductTable mark it, while Selected.SKU is
                // emptied for presents in the "opt" state.
                this.sku = this.Selected.SKU;
                if (state == "opt" && !string.IsNullOrEmpty(this.Selected.SKU))
                {
                    this.Selected.SKU = "";
                }
                this.willPresents = willPresent;
            }

            public string WillPresents
            {
                get
                {
                    return this.willPresents;
                }
                set
                {
                    this.willPresents = value;
                }
            }

            public string State
            {
                get
                {
                    return state;
                }
                set
                {
                    state = value;
                }
            }

            public string SKU
            {
                get
                {
                    return sku;
                }
                set
                {
                    sku = value;
                }
            }
        }

        /// <summary>
        /// cartDTO is the input that LoadCart assembles; newCartDTO is replaced by the promotion
        /// service result in DealCart, and every getter reads newCartDTO, so before DealCart they
        /// would see an empty cart.
        /// </summary>
        private CartDTO cartDTO = new CartDTO();
        private CartDTO newCartDTO = new CartDTO();
        private DataSet suitDs = null;
        /// <summary>
        /// Collects rows diverted from the cart because SplitorderIsForoder found them in the
        /// pre-order stock; its schema comes from CreateOOSTable and its rows from InsertOOSRow.
        /// </summary>
        private DataTable dtOOS = new DataTable();
        /// <summary>
        /// Running row number shared by GetProductData, GetPointProductData, EditSuitProductRow and
        /// TogetherPresentTable; each stamps the current value and then increments it, so numbers
        /// continue across calls and depend on call order.
        /// </summary>
        private int intRow = 1;
        /// <summary>
        /// Warehouse code used when the constructor receives a null or empty code.
        /// </summary>
        private string houseCode = "0101";
        /// <summary>
        /// -1 means the balance is not checked; otherwise IsUsePoint deducts point costs from it,
        /// so after construction it holds what remains.
        /// </summary>
        private int UserPoints = -1;
        /// <summary>
        /// Set by CartAddPointProduct; false means the point balance could not cover the point
        /// products, and then none of them were added to the cart.
        /// </summary>
        public bool IsCanUsePoints = true;
        public decimal PresentTotalPrice = 0;
        /// <summary>
        /// Starts with the schema from CreateShortPointsTable, but CartAddPointProduct replaces it
        /// with the whole point product table when the balance check fails.
        /// </summary>
        private DataTable shortPointTable = new DataTable();

        /// <summary>
        /// Present tables built by CreatePresentTables: non-optional presents, optional presents
        /// the shopper selected ("sel"), and the rest, including suggested presents the cart has
        /// not reached yet.
        /// </summary>
        List<DataTable> inCartNormalTableses;
        List<DataTable> inCartOptTables;
        List<DataTable> notInCartTables;

        /// <summary>
        /// Filled by splitorderform only when isDealOOS is set, and left null otherwise, in which
        /// case both SelectHousecode overloads change nothing.
        /// </summary>
        public DataTable splitorder = null;//分单库存
        public DataTable splitorderforoder = null;//预订库存
        /// <summary>
        /// Receives, for each suit with short products, a table of just those rows, plus the
        /// summary table added at the end of CreateSuit; only filled when IsDealOOS.
        /// </summary>
        private DataSet suitOOS = new DataSet();

        /// <summary>
        /// Kept from LoadCart so GetPromotee can put the level into the VIP discount text.
        /// </summary>
        private string userLevelID = "";

        /// <summary>
        /// Accumulates every entry parsed by DeserializePresentDataAndFillProductInfo across all
        /// four present sources; CreatePresentTables looks entries up by Index to recover the state
        /// and size the shopper chose.
        /// </summary>
        private readonly List<ShoppingPresentInfo> shoppingPresentInfoList = new List<ShoppingPresentInfo>();

        /// <summary>
        /// Order matters: split-order stock must be loaded before LoadCart because
        /// SplitorderIsForoder diverts items while they load; DealCart needs the filled cartDTO;
        /// CreatePresentTables needs the processed newCartDTO and the present entries gathered by
        /// LoadCart.
        /// </summary>
        public Cart(string code, bool isDealOOS, decimal freight, int userPoints, string userLevel)
        {
            this.IsDealOOS = isDealOOS;
            this.UserPoints = userPoints;
            if (!string.IsNullOrEmpty(code))
                this.houseCode = code;
            shopping_Car = new Shopping_Car();

            // Without this call splitorder and splitorderforoder stay null, so no item is diverted
            // to the out-of-stock table and no warehouse is assigned.
            if (isDealOOS)
                splitorderform();

            LoadCart(this.houseCode, freight, userLevel);

            DealCart();

            CreatePresentTables();

            SaveCookie();
        }

        private void SaveCookie()
        {
        }

        /// <summary>
        /// Sorts the processed presents into three groups and turns each into display tables.
        /// Example: an optional present whose parsed entry has state "sel" goes to the in-cart
        /// optional list; the same present with state "del", or with no entry (so "opt"), goes to
        /// the not-in-cart list; a non-optional present always goes to the normal list, with "opt"
        /// reset to empty.
        /// </summary>
        private void CreatePresentTables()
        {
            List<PresentState> inCartNormalTableDtOs = new List<PresentState>();
            List<PresentState> inCartOptTableDtOs = new List<PresentState>();
            List<PresentState> notInCartTableDtOs = new List<PresentState>();

            // Stays "0" for the whole loop below; it only changes in the suggestion loop
            // afterwards, so presents already in the processed cart all get the promotion text
            // rather than the hint text.
            string willPresent = "0";
            foreach (PresentDTO present in newCartDTO.Presents)
            {
                // Matching is by Index; when several parsed entries share an Index (for example
                // entries whose index field was missing and kept the default), the first one added
                // wins.
                ShoppingPresentInfo preInfo = shoppingPresentInfoList.Find(presentInfo => presentInfo.Index == present.Index);
                //新促销
                string state = string.Empty;
                if (preInfo != null)
                {
                    state = preInfo.State;
                    // Puts the size remembered in the parsed entry back onto the processed
                    // present; PresentState then stores it in SKU and clears Selected.SKU because
                    // the state is "opt".
                    if (state == "opt" && preInfo.ClothesCode != "")
                    {
                        present.Selected.SKU = preInfo.ClothesCode;
                    }
                }
                else
                {
                    // With no parsed entry, optional presents default to "opt", which places them
                    // in the not-in-cart group below.
                    state = present.IsOptional ? "opt" : "";
                }

                if (willPresent == "0")
                {
                    if (!present.IsOptional)
                    {
                        if (state == "opt")
                            state = "";
                        inCartNormalTableDtOs.Add(new PresentState(present, state, willPresent));
                    }
                    else
                    {
                        if (state == "sel")
                        {
                            inCartOptTableDtOs.Add(new PresentState(present, state, willPresent));
                        }
                        else
                        {

                            notInCartTableDtOs.Add(new PresentState(present, state, willPresent));
                        }

                    }
                }
            }

            inCartNormalTableses = GetTableByPresentDtOs(inCartNormalTableDtOs);
            inCartOptTables = GetTableByPresentDtOs(inCartOptTableDtOs);

            // Suggestions describe presents the cart has not reached yet. willPresent becomes the
            // first discrepancy's Money when positive, otherwise its Amount, e.g. Money 0 and
            // Amount 2 give "2". A suggestion with no discrepancies keeps the value from the
            // previous suggestion. Every present of every preferential is shown in the "opt" state
            // in the not-in-cart group.
            foreach (SuggestionDTO suggetion in this.newCartDTO.Suggestions)
            {
                List<PreferentialDTO> presents = new List<PreferentialDTO>();
                presents = suggetion.Preferentials;
                if (suggetion.Discrepancies.Count > 0)
                {
                    decimal presentprice = suggetion.Discrepancies[0].Money;
                    if (presentprice > 0)
                    {
                        willPresent = presentprice.ToString();
                    }
                    else
                    {
                        willPresent = suggetion.Discrepancies[0].Amount.ToString();
                    }
                }
                foreach (var preDto in presents)
                {
                    foreach (var presentDTO in preDto.Presents)
                    {
                        notInCartTableDtOs.Add(new PresentState(presentDTO, "opt", willPresent));
                    }
                }
            }
            notInCartTables = GetTableByPresentDtOs(notInCartTableDtOs);
        }

        /// <summary>
        /// One table per present; presents whose options match no products (null or empty table)
        /// are dropped, so the list can be shorter than the input.
        /// </summary>
        private List<DataTable> GetTableByPresentDtOs(List<PresentState> presentDtos)
        {
            List<DataTable> tables = new List<DataTable>();
            DataTable resultTable;
            foreach (var preDto in presentDtos)
            {
                resultTable = GetSelectProductTable(preDto);
                if (resultTable != null && resultTable.Rows.Count > 0)
                {
                    tables.Add(resultTable);
                }
            }
            return tables;
        }

        public List<DataTable> InCartNormalTables
        {
            get
            {
                return inCartNormalTableses;
            }
            set
            {
                this.inCartNormalTableses = value;
            }
        }
        public List<DataTable> InCartOptTables
        {
            get { return inCartOptTables; }
            set { inCartOptTables = value; }
        }
        public List<DataTable> NotInCartTables
        {
            get { return notInCartTables; }
            set { notInCartTables = value; }
        }
        public List<ShoppingPresentInfo> ShoppingPresentInfoList
        {
            get { return shoppingPresentInfoList; }
        }
        private Shopping_Car shopping_Car;
        #region 加载购物车

        /// <summary>
        /// 把cookie数据转换成CartDTO
        /// </summary>
        private void LoadCart(string code, decimal freight, string userLevel)
        {
            // Builds the request for the promotion service in a fixed order: buyer, then the
            // out-of-stock and short-points schemas, then normal items, point items, suits and
            // finally presents. Freight is set last.
            cartDTO.UpdateTime = DateTime.Now;
            Selnotec.Services.Promotions.DTO.CustomerDTO customerDTO = new Selnotec.Services.Promotions.DTO.CustomerDTO();
            userLevelID = userLevel;
            customerDTO.Level = userLevel;
            customerDTO.MediumId = WebSourceCookie.Cookie_SplitMulti_Name().Trim();
            cartDTO.Buyer = customerDTO;
            // Both schemas must exist before the product loading below, because diverted or
            // rejected rows are copied into them.
            CreateOOSTable();
            CreateShortPointsTable();
            CartAddProduct(code);
            CartAddPointProduct(code);
            CartAddSuit(code);
            //Cart加载促销
            List<ShoppingPresentInfo> mutPresentInfos = GetCookieMustPresentInfoList();
            mutPresentInfos.AddRange(GetCookieNotSelectMustPresentInfoList());
            CartAddPresentDTOAndProcessUserAction(mutPresentInfos, false);

            List<ShoppingPresentInfo> optPresentInfos = GetCookieNotMustPresentInfoList();
            optPresentInfos.AddRange(GetCookieNotSelectNotMustPresentInfoList());
            CartAddPresentDTOAndProcessUserAction(optPresentInfos, true);
            this.cartDTO.Freight = freight;
        }

        private void DealCart()
        {
            // Replaces the output cart wholesale; nothing from the previous newCartDTO is kept.
            newCartDTO = promotionService.ProcessCart(cartDTO);
        }

        /// <summary>
        /// 取得已经处理促销优惠的购物车
        /// </summary>
        /// <returns></returns>
        public CartDTO GetCart()
        {
            return newCartDTO;
        }

        public decimal GetFreight()
        {
            return newCartDTO.Freight;
        }

        /// <summary>
        /// 免运费余额
        /// </summary>
        /// <returns></returns>
        public decimal GetFreeFreightBalance()
        {
            return newCartDTO.FreeFreightBalance;
        }

        /// <summary>
        /// 取得购物车优惠(含促销涉及到的商品的优惠总和)
        /// </summary>
        /// <returns></returns>
        public decimal GetCartDiscount()
        {
            return newCartDTO.Discount;
        }

        public decimal GetCartGiftPoint()
        {
            return newCartDTO.GivenPoint;
        }


       public decimal GetCartReachDiscount()
       {  
            return newCartDTO.ReachDiscount;
        }
        /// <summary>
        /// Vip折扣
        /// </summary>
        /// <returns></returns>
        public decimal GetVipCartDiscount()
        {
            return newCartDTO.VIPDiscount;
        }
        /// <summary>
        /// 返回 总金额,总数量,以及商品总金额
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, decimal> GetShoppingCarMoneyAndCount()
        {
            // The first and third keys both receive DiscountedProductTotal and the second receives
            // ProductCount as a decimal; the zero assignments are overwritten right away.
            Dictionary<string, decimal> dictionary = new Dictionary<string, decimal>();
            dictionary["总金额"] = 0;
            dictionary["总数量"] = 0;
            dictionary["商品总金额"] = 0;
            dictionary["总金额"] = newCartDTO.DiscountedProductTotal;
            dictionary["总数量"] = newCartDTO.ProductCount;
            dictionary["商品总金额"] = newCartDTO.DiscountedProductTotal;

            return dictionary;
        }

        /// <summary>
        /// Gathers promotion ids from item promotees, suit promotees and presents that have a
        /// selected SKU, then asks the arbitrator which of them conflict with gift cards. Returns
        /// true without a service call when no ids are found, and false when the arbitrator returns
        /// any id. Ids are not de-duplicated before the call.
        /// </summary>
        public bool CanGiftCard()
        {
            bool canGiftCard = true;
            IPromotionArbitratorService promotionArbitratorService = Selnotec.Common.ServiceLocator.GetService<IPromotionArbitratorService>();

            List<string> promotionIdList = new List<string>();
            foreach (CartItemDTO cartItem in newCartDTO.Items)
            {

                foreach (PromotionInfoDTO infoDTO in cartItem.Promotees)
                {
                    if (!string.IsNullOrEmpty(infoDTO.Id))
                    {
                        promotionIdList.Add(infoDTO.Id);
                    }
                }
            }
            foreach (CustomSuitDTO suitDto in newCartDTO.Suits)
            {
                if (!string.IsNullOrEmpty(suitDto.Promotee.Id))
                {
                    promotionIdList.Add(suitDto.Promotee.Id);
                }
            }
            foreach (PresentDTO presentDto in newCartDTO.Presents)
            {
                if (!string.IsNullOrEmpty(presentDto.Selected.SKU))
                {
                    if (!string.IsNullOrEmpty(presentDto.Promotee.Id))
                    {
                        promotionIdList.Add(presentDto.Promotee.Id);
                    }
                }
            }
            if (promotionIdList.Count > 0)
            {
                List<string> identifyIdList = (List<string>)promotionArbitratorService.GetConflictionsWithGiftcard(promotionIdList);
                if (identifyIdList.Count > 0)
                    canGiftCard = false;
            }
            return canGiftCard;
        }
        #endregion

        #region 购物车单品项的转换


        /// <summary>
        /// 把购物车商品行转换成 CartItemDTO(包含shopcart的cookie和商品表数据)
        /// </summary>
        /// <param name="productRow"></param>
        /// <returns></returns>
        private CartItemDTO GetCartItem(DataRow productRow)
        {
            // Builds an item from a product row; price and OrderAmount go through decimal.Parse
            // and int.Parse, so an empty or non-numeric value throws FormatException. The sale
            // status combines the four flag columns via GetProductSaleFlagString.
            CartItemDTO cartItemDto = new CartItemDTO();
            string cateIds = productRow["cateIds"].ToString();
            string productCode = productRow["productCode"].ToString();
            string clothesCode = productRow["ClothesCode"].ToString();
            decimal price = decimal.Parse(productRow["price"].ToString());
            int orderAmount = int.Parse(productRow["OrderAmount"].ToString());
            string saleStatus = GetProductSaleFlagString(productRow["IsDuanMa"].ToString(), productRow["isSpe"].ToString(), productRow["salesFlag"].ToString(), productRow["Limit"].ToString());

            cartItemDto.Product = GetProductDTO(cateIds, productCode, clothesCode, price, orderAmount, saleStatus);
            return cartItemDto;
        }

        /// <summary>
        /// Unlike GetCartItem, an empty OrderAmount becomes 0 and the flag columns are ignored:
        /// every point item is tagged only SpecialOfferType.积分专享, which is how GetProductData and
        /// GetPointProductData later tell the two kinds apart.
        /// </summary>
        private CartItemDTO GetCartPointItem(DataRow productRow)
        {
            CartItemDTO cartItemDto = new CartItemDTO();
            string cateIds = productRow["cateIds"].ToString();
            string productCode = productRow["productCode"].ToString();
            string clothesCode = productRow["ClothesCode"].ToString();
            decimal price = decimal.Parse(productRow["Price"].ToString());
            int orderAmount = int.Parse(productRow["OrderAmount"].ToString() == "" ? "0" : productRow["OrderAmount"].ToString());
            string saleStatus = SpecialOfferType.积分专享.ToString();

            cartItemDto.Product = GetProductDTO(cateIds, productCode, clothesCode, price, orderAmount, saleStatus);
            return cartItemDto;
        }

        /// <summary>
        /// Builds a comma-separated list of offer tags. salesFlag "0" to "3" each adds one tag and
        /// any other value adds none; then "True" for isDuanMa, "True" for isSpe and "1" for
        /// isLimit each add one more. Example: salesFlag "1", isDuanMa "True", isSpe "False",
        /// isLimit "1" gives the 可折价, 断码清货 and 限量 tags joined by commas. Comparisons are exact, so
        /// "true" in lower case does not count.
        /// </summary>
        private static string GetProductSaleFlagString(string isDuanMa, string isSpe, string salesFlag, string isLimit)
        {
            // A comma is added only when a tag already precedes, so the result never starts with
            // one and is empty when no flag applies.
            string retrunString = string.Empty;

            switch (salesFlag)
            {
                case "0":
                    retrunString += SpecialOfferType.预售;
                    break;
                case "1":
                    retrunString += SpecialOfferType.可折价;
                    break;
                case "2":
                    retrunString += SpecialOfferType.全额预定;
                    break;
                case "3":
                    retrunString += SpecialOfferType.拍下支付;
                    break;
            }
            if (isDuanMa == "True")
            {
                if (retrunString != "")
                    retrunString += ",";
                retrunString += SpecialOfferType.断码清货;
            }
            if (isSpe == "True")
            {
                if (retrunString != "")
                    retrunString += ",";
                retrunString += SpecialOfferType.特价;
            }
            if (isLimit == "1")
            {
                if (retrunString != "")
                    retrunString += ",";
                retrunString += SpecialOfferType.限量;
            }
            return retrunString;
        }

        private static ProductDTO GetProductDTO(string cateIds, string productCode, string clothesCode, decimal price, int amount,
                                                string specialOfferType)
        {
            // Categories come from the comma-separated cateIds; an empty string gives an empty
            // list.
            return new ProductDTO()
                       {
                           Id = productCode,
                           SKU = clothesCode,
                           Categories = SplitCategories(cateIds),
                           Price = price,
                           Amount = amount,
                           SpecialOfferType = specialOfferType
                       };
        }

        /// <summary>
        /// Returns an empty list for null or empty input without calling SplitMulti.
        /// </summary>
        private static List<string> SplitCategories(string cateIds)
        {
            List<string> categories = new List<string>();
            if (!string.IsNullOrEmpty(cateIds))
            {
                string[] cids = StringOper.SplitMulti(cateIds, ",");
                foreach (string c in cids)
                {
                    categories.Add(c);
                }
            }
            return categories;
        }
        #endregion

        #region 购物车套装的转换

        /// <summary>
        /// Turns the suits read from the cookie into a DataSet: one product table per suit named
        /// "Table_SelfSuitProduct_{code upper-cased}_{intRow}" plus a summary table
        /// "Table_SelfSuit" with one row per suit. When IsDealOOS is set, a suit with any short
        /// product is left out entirely: its short rows go to suitOOS and its summary row to the
        /// copy added there. When no suits are read, the returned DataSet has no tables.
        /// </summary>
        private DataSet CreateSuit()
        {
            DataSet suitDs = new DataSet();
            List<Suits> suits = shopping_Car.DeserializeSelfSuitFromCookie(); //反序列化Cookie
            if (suits != null)
            {
                DataTable selftSuitTable = CreateSuitTable();
                selftSuitTable.TableName = "Table_SelfSuit";
                DataTable selectSuitAll = selftSuitTable.Copy();
                for (int index = 0; index < suits.Count; index++)
                {
                    // A null table means the suit is skipped, with no row in either summary table.
                    DataTable table
                        = Shopping_Car.GetSelfSuitTable(suits[index], houseCode);
                    if (table != null)
                    {
                        // OrderAmount and Cate are filled from the matching suit items below;
                        // DiscountPrice, GivenPoint and GivenPointSubtotal are written later by
                        // EditSuitProductRow.
                        DataColumn orderAmountCol = new DataColumn("OrderAmount");
                        DataColumn discountPriceCol = new DataColumn("DiscountPrice");
                        DataColumn cateCol = new DataColumn("Cate");
                        DataColumn givenPoint = new DataColumn("GivenPoint");
                        DataColumn givenPointSubtotal = new DataColumn("GivenPointSubtotal");
                        table.Columns.Add(orderAmountCol);
                        table.Columns.Add(discountPriceCol);
                        table.Columns.Add(cateCol);
                        table.Columns.Add(givenPoint);
                        table.Columns.Add(givenPointSubtotal);
                        // Matches each product row to a suit item by ClothesCode against
                        // ProductID; a row with no match keeps an empty OrderAmount, which makes
                        // int.Parse in GetSuitProductDTO throw.
                        for (int i = 0; i < table.Rows.Count; i++)
                        {
                            for (int j = 0; j < suits[index].Items.Count; j++)
                            {
                                if (table.Rows[i]["ClothesCode"].ToString() == suits[index].Items[j].ProductID)
                                {
                                    table.Rows[i]["OrderAmount"] = suits[index].Items[j].OrderAmount;
                                    table.Rows[i]["Cate"] = suits[index].Items[j].TypeCode;
                                }
                            }
                        }
                        // GetCustomSuitDTO and EditSuitProductTable rebuild this name from
                        // SelfCode without upper-casing; DataSet lookup by name ignores case when
                        // only one table matches, so they still find it.
                        table.TableName = "Table_SelfSuitProduct_" + suits[index].SuitCode.ToUpper() + "_" + suits[index].intRow + "";
                        if (IsDealOOS)
                        {
                            bool bhasOOS = false;
                            DataTable resultTempTable = InsertOOSuitProductDatable(table, out bhasOOS);
                            if (bhasOOS)
                            {
                                suitOOS.Tables.Add(resultTempTable);
                                InsertSuitRow(selectSuitAll, suits[index].SuitCode, suits[index].intRow);
                            }
                            else
                            {
                                suitDs.Tables.Add(table.Copy());
                                InsertSuitRow(selftSuitTable, suits[index].SuitCode, suits[index].intRow);
                            }
                        }
                        else
                        {
                            suitDs.Tables.Add(table.Copy());
                            InsertSuitRow(selftSuitTable, suits[index].SuitCode, suits[index].intRow);
                        }
                    }
                }
                // Added once after the loop, so suitOOS holds the short-product tables followed by
                // this summary, which is also named "Table_SelfSuit" because it was copied from
                // selftSuitTable.
                if (IsDealOOS)
                    suitOOS.Tables.Add(selectSuitAll);
                suitDs.Tables.Add(selftSuitTable);
            }
            return suitDs;
        }

        /// <summary>
        /// Every suit counts as one unit here; EditSuitRow later overwrites Amount with the
        /// processed suit's DefinedAmount. When no suit promotion is found for the code, SelfName
        /// stays empty and DefinedPrice keeps its default 0.
        /// </summary>
        private void InsertSuitRow(DataTable suitTable, string suitCode, int suitIntRow)
        {
            DataRow dr = suitTable.NewRow();
            dr["SelfCode"] = suitCode;
            dr["intRow"] = suitIntRow;
            dr["Amount"] = 1;
            CustomSuitPromotionDTO suitPromotionDTO = promotionService.GetPromotion<CustomSuitPromotionDTO>(suitCode);
            if (suitPromotionDTO != null)
            {
                dr["SelfName"] = suitPromotionDTO.Name;
                dr["DefinedPrice"] = suitPromotionDTO.Price;
            }
            suitTable.Rows.Add(dr);
        }

        /// <summary>
        /// 筛选出库存不足的套装商品
        /// </summary>
        /// <param name="suitProductTable"></param>
        /// <param name="isOOS"></param>
        /// <returns></returns>
        private DataTable InsertOOSuitProductDatable(DataTable suitProductTable, out bool isOOS)
        {
            // Copy followed by Clear keeps the schema but no rows, so a source row's ItemArray
            // fits the new rows exactly.
            DataTable suitproducttable = suitProductTable.Copy();
            suitproducttable.Clear();
            isOOS = false;
            if (suitProductTable != null)
            {
                foreach (DataRow dr in suitProductTable.Rows)
                {
                    int oderamount = 0;
                    int storage = 1;
                    if (!int.TryParse(dr["PForOrder"].ToString(), out oderamount))
                        oderamount = 0;
                    if (!int.TryParse(dr["OrderAmount"].ToString(), out storage))
                        storage = 1;
                    oderamount -= storage;
                    if (oderamount < 0)
                    {
                        isOOS = true;
                        DataRow ndr = suitproducttable.NewRow();
                        ndr.ItemArray = dr.ItemArray;
                        suitproducttable.Rows.Add(ndr);

                    }
                }
            }
            return suitproducttable;
        }

        /// <summary>
        /// 转换套装单条到DataTable
        /// </summary>
        /// <returns></returns>
        private DataTable CreateSuitTable()
        {
            DataTable suitTable = new DataTable();
            suitTable.Columns.Add("SelfCode", typeof(string));
            suitTable.Columns.Add("SelfName", typeof(string));
            suitTable.Columns.Add("Amount", typeof(int)).DefaultValue = 0;
            suitTable.Columns.Add("Discount", typeof(double)).DefaultValue = 0.00;
            suitTable.Columns.Add("IsTrue", typeof(string)).DefaultValue = "true";
            suitTable.Columns.Add("QuotaPrice", typeof(double)).DefaultValue = 0.00;
            suitTable.Columns.Add("DefinedPrice", typeof(decimal)).DefaultValue = 0;
            suitTable.Columns.Add("rechPrice", typeof(decimal)).DefaultValue = 0;
            suitTable.Columns.Add("intRow", typeof(string));
            return suitTable;
        }

        /// <summary>
        /// 转换套装到CustomSuitDTO
        /// </summary>
        /// <param name="suitId"></param>
        /// <param name="nRow"></param>
        /// <param name="suitDs"></param>
        /// <returns></returns>
        private CustomSuitDTO GetCustomSuitDTO(string suitId, string nRow, DataSet suitDs)
        {
            int orderAmount = 0;

            CustomSuitDTO dto = new CustomSuitDTO();
            dto.Id = suitId;
            dto.IdInCart = Convert.ToInt32(nRow);
            DataTable suitProductTable = suitDs.Tables["Table_SelfSuitProduct_" + suitId + "_" + nRow];
            dto.SuitItems = GetSuitProductDTOlist(suitProductTable, ref orderAmount);
      

            dto.DefinedAmount = orderAmount;
            return dto;
        }

        private List<ProductDTO> GetSuitProductDTOlist(DataTable productTable, ref int orderAmount)
        {
            List<ProductDTO> productDTOList = new List<ProductDTO>();
            if (productTable != null)
            {
                if (productTable.Rows.Count > 0)
                {
                    for (int i = 0; i < productTable.Rows.Count; i++)
                    {
                        ProductDTO productDTO = GetSuitProductDTO(productTable.Rows[i]);
                        orderAmount = orderAmount + productDTO.Amount;
                        productDTOList.Add(productDTO);
                    }
                }
            }
            return productDTOList;

        }

        #endregion

        //以下处理购物车数据

        /// <summary>
        /// 根据单商品的productCode获取单商品信息
        /// </summary>
        /// <param name="productCode"></param>
        /// <param name="productType">非积分商品请传null</param>
        /// <returns></returns>
        public static ProductDTO GetProductDTOByProductCode(string productCode, string productType)
        {
            Shopping_Car shopping_Car = new Shopping_Car();
            DataTable productTable = shopping_Car.GetProductTableByCode(productCode, "");
            if (productTable != null)
            {
                if (productTable.Rows.Count > 0)
                {
                    ProductDTO productDTO = new ProductDTO();
                    DataRow dataRow = productTable.Rows[0];
                    string cateIds = dataRow["cateIds"].ToString();
                    string clothesCode = dataRow["ClothesCode"].ToString();
                    decimal price = decimal.Parse(dataRow["price"].ToString());
                    string saleStatus = GetProductSaleFlagString(dataRow["IsDuanMa"].ToString(), dataRow["isSpe"].ToString(), dataRow["salesFlag"].ToString(), dataRow["Limit"].ToString());
                    if (productType == "Point")
                    {
                        if (saleStatus != "")
                            saleStatus += ",";
                        saleStatus += SpecialOfferType.积分专享;
                    }
                    productDTO = GetProductDTO(cateIds, productCode, clothesCode, price, 1, saleStatus);
                    return productDTO;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取套装商品行
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        private ProductDTO GetSuitProductDTO(DataRow dr)
        {
            decimal price = 0;
            int orderAmount = 0;
            string cateIds = "";
            string productCode = "";
            string clothesCode = "";
            string saleStatus = string.Empty;
            ProductDTO productDTO = new ProductDTO();
            price = decimal.Parse(dr["price"].ToString());
            orderAmount = int.Parse(dr["OrderAmount"].ToString());
            cateIds = dr["cateIds"].ToString();
            productCode = dr["productCode"].ToString();
            clothesCode = dr["ClothesCode"].ToString();
            saleStatus = GetProductSaleFlagString(dr["IsDuanMa"].ToString(), dr["isSpe"].ToString(), dr["salesFlag"].ToString(), dr["Limit"].ToString());
            productDTO = GetProductDTO(cateIds, productCode, clothesCode, price, orderAmount, saleStatus);
            return productDTO;
        }
        /// <summary>
        /// 初始化分单信息
        /// </summary>
        private void splitorderform()
        {
            int address = shopping_Car.Shopping_getAddress();
            Selnotec.www.DatasInfo.DataLayer.DataClasses.Addressee addressee = Addressee.Select(address);
            if (addressee != null)
            {
                int areaid = Select.GetAreaId(addressee.Area, addressee.City, addressee.Province);
                string procode = shopping_Car.GetProductCodes();
                DataSet ds = Select.CheckSplitOrder(areaid, procode);
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        this.splitorder = ds.Tables[0];//分单库存
                        if (ds.Tables.Count > 1)
                            this.splitorderforoder = ds.Tables[1];//预订库存
                    }
                }
            }
        }
        /// <summary>
        /// 从库存表中分配仓库ID(分单库存)
        /// </summary>
        /// <param name="ProductCode"></param>
        /// <returns></returns>
        private string SelectHousecode(string ProductCode)
        {
            string houseCode = "";
            if (this.splitorder != null)
            {
                DataRow[] drs = splitorder.Select("ProductCode='" + EscapeFilterValue(ProductCode) + "'  and amount>=1");
                if (drs.Length > 0)
                {
                    int indexCode = this.splitorder.Rows.IndexOf(drs[0]);
                    this.splitorder.Rows[indexCode]["amount"] = int.Parse(splitorder.Rows[indexCode]["amount"].ToString()) - 1;
                    houseCode = drs[0]["WarehouseId"].ToString();
                }
            }
            return houseCode;
        }

        /// <summary>
        /// Assigns a display row to warehouses and, when no single warehouse holds the whole
        /// quantity, splits it over several rows. Example: OrderAmount 5, Subtotal 100, warehouse A
        /// holds 2 and B holds 4. No row has 5, so A drops to 0 and the original row becomes 2
        /// units with Subtotal 40; B drops to 1 and a new row with 3 units and Subtotal 60 is
        /// added. Each piece's discount text and points are prorated.
        /// </summary>
        private void SelectHousecode(DataRow dr, DataTable productTable, List<Selnotec.Services.Promotions.DTO.PromotionInfoDTO> Promotees)
        {
            if (this.splitorder != null)
            {
                double subtotal = double.Parse(dr["Subtotal"].ToString());
                string code = dr["ClothesCode"].ToString();
                int rownum = int.Parse(dr["OrderAmount"].ToString());
                int rownum2 = int.Parse(dr["OrderAmount"].ToString());
                // An empty GivenPointSubtotal counts as 0. Per-unit points below use integer
                // division, e.g. 7 points over 5 units gives 1 per unit.
                int scope = dr["GivenPointSubtotal"] is System.DBNull ? 0 : System.Convert.ToInt32(dr["GivenPointSubtotal"]);
                // Unit price used to prorate Subtotal; rownum shrinks as warehouses are consumed,
                // while rownum2 keeps the original quantity for prorating.
                double signle = subtotal / rownum;
                DataRow[] dream = splitorder.Select("ProductCode='" + EscapeFilterValue(code) + "' and amount>=" + rownum.ToString());
                int rownums;
                // One warehouse covers the whole quantity: only its stock and the row's HouseCode
                // change.
                if (dream.Length > 0)
                {
                    rownums = this.splitorder.Rows.IndexOf(dream[0]);
                    this.splitorder.Rows[rownums]["amount"] = int.Parse(splitorder.Rows[rownums]["amount"].ToString()) - rownum;
                    dr["HouseCode"] = splitorder.Rows[rownums]["warehouseid"];


                }
                else
                {
                    DataRow[] drs = splitorder.Select("ProductCode='" + EscapeFilterValue(code) + "'");
                    for (int i = 0; i < drs.Length; i++)
                    {
                        DataRow sdr = drs[i];
                        int rows = int.Parse(sdr["amount"].ToString());
                        if (rownum - rows > 0)
                        {
                            sdr["amount"] = 0;
                            // The first warehouse reuses the original row; later ones get a copy
                            // so the original keeps its own share. EditRow stops enumerating the
                            // table right after calling this method, so adding rows here does not
                            // disturb its foreach.
                            if (i != 0)
                            {
                                DataRow dr1 = productTable.NewRow();
                                dr1.ItemArray = dr.ItemArray.Clone() as object[];
                                dr1["OrderAmount"] = rows;
                                dr1["Subtotal"] = signle * (double)rows;
                                dr1["HouseCode"] = sdr["warehouseid"];
                                dr1["VIPdiscount"] = GetPromotee(Promotees, rownum2, rows);
                                dr1["GivenPointSubtotal"] = (scope / rownum2) * rows;
                                productTable.Rows.Add(dr1);
                            }
                            else
                            {
                                dr["OrderAmount"] = rows;
                                dr["HouseCode"] = sdr["warehouseid"];
                                dr["VIPdiscount"] = GetPromotee(Promotees, rownum2, rows);
                                dr["GivenPointSubtotal"] = (scope / rownum2) * rows;
                                dr["Subtotal"] = signle * (double)rows;

                            }
                            rownum -= rows;
                        }
                        else
                        {
                            sdr["amount"] = rows - rownum;
                            DataRow dr1 = productTable.NewRow();
                            dr1.ItemArray = dr.ItemArray.Clone() as object[];
                            dr1["OrderAmount"] = rownum;
                            if (i != 0)
                            {
                                dr1["HouseCode"] = sdr["warehouseid"];
                                dr1["VIPdiscount"] = GetPromotee(Promotees, rownum2, rownum);
                                dr1["GivenPointSubtotal"] = (scope / rownum2) * rownum;
                                dr1["Subtotal"] = signle * (double)rownum;
                                productTable.Rows.Add(dr1);
                            }
                            rownum -= rows;
                            break;
                        }

                    }

                }
            }
        }

        /// <summary>
        /// 是否为预订商品
        /// </summary>
        /// <param name="ProductCode"></param>
        /// <returns></returns>
        private bool SplitorderIsForoder(string ProductCode)
        {
            if (splitorderforoder != null)
            {
                DataRow[] drs = splitorderforoder.Select("ProductCode='" + EscapeFilterValue(ProductCode) + "'");
                if (drs.Length > 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted DataTable.Select literal,
        /// e.g. a'b becomes a''b; null becomes an empty string.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        #region 下面都是购物车数据操作

       
        /// <summary>
        /// 加入购物车
        /// </summary>
        /// <param name="code"></param>
        private void CartAddProduct(string code)
        {
            CartItemDTO item;
            DataTable productTable = null;
            productTable = shopping_Car.getTableData();
            if (productTable != null)
            {
                foreach (DataRow DR in productTable.Rows)
                {
                    if (IsDealOOS)
                    {
                        string clothescode = DR["ClothesCode"].ToString();
                        if (!SplitorderIsForoder(clothescode))
                        {
                            item = GetCartItem(DR);
                            cartDTO.Items.Add(item);
                        }
                        else
                        {
                            InsertOOSRow(DR);
                        }
                    }
                    else
                    {
                        item = GetCartItem(DR);
                        cartDTO.Items.Add(item);
                    }
                }
            }
            
        }

        /// <summary>
        /// 加入积分商品
        /// </summary>
        /// <param name="code"></param>
        private void CartAddPointProduct(string code)
        {
            CartItemDTO item;
            DataTable productTable = null;
            productTable = shopping_Car.GetPointTableData();
            IsCanUsePoints = IsUsePoint(productTable);
            if (IsCanUsePoints)
            {
                if (productTable != null)
                {
                    foreach (DataRow DR in productTable.Rows)
                    {
                        if (IsDealOOS)
                        {
                            string clothescode = DR["ClothesCode"].ToString();
                            if (!SplitorderIsForoder(clothescode))
                            {
                                item = GetCartPointItem(DR);
                                cartDTO.Items.Add(item);
                            }
                            else
                            {
                                InsertOOSRow(DR);
                            }
                        }
                        else
                        {
                            item = GetCartPointItem(DR);
                            cartDTO.Items.Add(item);
                        }

                    }
                }
            }
            else
            {
                shortPointTable = productTable;
            }
        }
        /// <summary>
        /// 加入套装
        /// </summary>
        /// <param name="code"></param>
        private void CartAddSuit(string code)
        {
            suitDs = CreateSuit();
            if (suitDs != null)
            {
                if (suitDs.Tables.Count > 0)
                {
                    CustomSuitDTO suitDTO;
                    foreach (DataRow dr in suitDs.Tables["Table_SelfSuit"].Rows)
                    {
                        suitDTO = GetCustomSuitDTO(dr["SelfCode"].ToString(), dr["intRow"].ToString(), suitDs);
                        cartDTO.Suits.Add(suitDTO);
                    }
                }
            }
        }

        /// <summary>
        /// 加载赠品以及用户动作(包括：从可选商品页面点击选择按钮，从购物车商品列表页面点击移除赠品按钮)
        /// </summary>
        /// <param name="shoppingPresentInfoList"></param>
        /// <param name="isOptional"></param>
        private void CartAddPresentDTOAndProcessUserAction(List<ShoppingPresentInfo> shoppingPresentInfoList, bool isOptional)
        {
            processUserAction(shoppingPresentInfoList);
            foreach (ShoppingPresentInfo info in shoppingPresentInfoList)
            {
                cartDTO.Presents.Add(convertPresentInfoToPresentDTO(info, isOptional));
            }
        }

        /// <summary>
        /// 处理用户选择产品的动作
        /// </summary>
        /// <param name="infos"></param>
        private void processUserAction(List<ShoppingPresentInfo> infos)
        {
        }

        private string appendSelection(string present, bool isAppendToOptional)
        {
            string selectedPresents = HttpContext.Current.Request["selectedPresents"] ?? "";
            string reset = HttpContext.Current.Request["reset"] ?? "";
            foreach (string token in selectedPresents.Split(','))
            {
                if (!token.Contains("_"))
                    continue;
                string[] items = token.Split('_');
                string index = items[0];
                string sku = items[2];
                string selectType = items[3];
                string pid = items[4];
                string[] cookies = present.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                bool isDeleteRequired = ((!isAppendToOptional && selectType == "del") || (isAppendToOptional && selectType == "opt") ||
                                         (reset == "sku" && present.Contains(sku)));


                if (isDeleteRequired)
                {
                    //需要删除的
                    present = deleteCookieByIndex(index, cookies, present);
                }
                cookies = present.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                bool isAppendRequired = sku != "" && ((!isAppendToOptional && selectType == "") || (isAppendToOptional && selectType == "sel"));
                if (presentNotInCookie(index, cookies) && isAppendRequired)
                {
                    present += string.Format("{2}{0}_{1}_{3}", sku, pid, present != "" ? "," : "", index);
                }

            }
            return present;
        }

        private string deleteCookieByIndex(string index, string[] cookies, string present)
        {
            return string.Join(",", 
                ( from c in cookies
                 let items = c.Split('_')
                 let indexc = items.Length >= 3 ? items[2] : "-1"
                 where indexc != index
                 select c).ToArray());
        }

        private bool presentNotInCookie(string index, string[] cookies)
        {
            bool result = true;
            foreach (string cookieToken in cookies)
            {
                string[] tokens1 = cookieToken.Split('_');
                string indexc = tokens1.Length >= 3 ? tokens1[2] : "-1";
                if (indexc.Equals(index))
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// 取得没有标志为OPT 的商品
        /// </summary>
        /// <returns></returns>
        public List<ShoppingPresentInfo> GetCookieMustPresentInfoList()
        {
            string presentStr = shopping_Car.getAPIData();
            return DeserializePresentDataAndFillProductInfo(presentStr);
        }

        /// <summary>
        /// 取得标志为OPT 的商品
        /// </summary>
        /// <returns></returns>
        public List<ShoppingPresentInfo> GetCookieNotMustPresentInfoList()
        {
            string presentStr = shopping_Car.get_non_new_Data();
            return DeserializePresentDataAndFillProductInfo(presentStr);
        }


        /// <summary>
        /// 取得没有标志为OPT 的商品
        /// </summary>
        /// <returns></returns>
        public List<ShoppingPresentInfo> GetCookieNotSelectNotMustPresentInfoList()
        {
            string presentStr = CookieHelper.ReadCookie(COOKIE_OPTSELECTION);
            return DeserializePresentDataAndFillProductInfo(presentStr);
        }
        /// <summary>
        /// 取得标志为OPT 的商品
        /// </summary>
        /// <returns></returns>
        public List<ShoppingPresentInfo> GetCookieNotSelectMustPresentInfoList()
        {
            string presentStr = CookieHelper.ReadCookie(COOKIE_PRESENTSELECTION);
            return DeserializePresentDataAndFillProductInfo(presentStr);
        }

        /// <summary>
        /// 通过CookiePresent详细信息从数据库中
        /// </summary>
        /// <param name="strPresent"></param>
        /// <returns></returns>
        private List<ShoppingPresentInfo> DeserializePresentDataAndFillProductInfo(string strPresent)
        {
            string skus = string.Empty, ids = string.Empty;
            List<ShoppingPresentInfo> shoppingPresentInfoList = new List<ShoppingPresentInfo>();
            string[] presentDatas = StringOper.SplitMulti(strPresent, ",");
            // A null split result returns an empty list without touching ShoppingPresentInfoList.
            if (presentDatas == null)
            {
                return shoppingPresentInfoList;
            }
            foreach (string token in presentDatas)
            {
                string[] presentInfoTokens = StringOper.SplitMulti(token, "_");
                if (presentInfoTokens.Length >= 2)//非法赠品直接跳过
                {
                    if (!string.IsNullOrEmpty(presentInfoTokens[0]))
                    {
                        skus += presentInfoTokens[0] + ",";
                    }
                    ShoppingPresentInfo presentInfo = new ShoppingPresentInfo();
                    presentInfo.ClothesCode = presentInfoTokens[0];
                    presentInfo.PresentPromoteeID = presentInfoTokens[1];
                    if (presentInfoTokens.Length >= 3)
                    {
                        int presentIndex;
                        // An empty or non-numeric index leaves Index at its default.
                        if (presentInfoTokens[2] != "" && int.TryParse(presentInfoTokens[2], out presentIndex))
                            presentInfo.Index = presentIndex;
                        if (presentInfoTokens.Length == 6)
                        {
                            presentInfo.PresentId = presentInfoTokens[3];
                            presentInfo.ProductCode = presentInfoTokens[4];
                            ids += presentInfoTokens[4] + ",";
                            presentInfo.State = presentInfoTokens[5];
                        }
                    }
                    shoppingPresentInfoList.Add(presentInfo);
                }
                FillShoppingPresentInfoWithProductInfo(shoppingPresentInfoList, skus, ids);
            }
            // The local list shadows the field of the same name; this property returns the field,
            // so all parsed entries are kept for CreatePresentTables.
            ShoppingPresentInfoList.AddRange(shoppingPresentInfoList);
            return shoppingPresentInfoList;
        }

        /// <summary>
        /// Maps a parsed entry to the request DTO. Selected.SKU always keeps the ClothesCode, while
        /// SelectedProduct.SKU is blanked in the "opt" state; entries in the "opt" or "del" state
        /// are marked not in the cart, others keep the DTO's default IsInCart. Data filled by
        /// FillShoppingPresentInfoWithProductInfo travels as SpecialOfferType and OriginalPrice.
        /// </summary>
        private PresentDTO convertPresentInfoToPresentDTO(ShoppingPresentInfo shoppingPresentInfo, bool isOptional)
        {
            PresentDTO presentDTO = new PresentDTO();
            presentDTO.IsOptional = isOptional;
            SelectedPresentDTO selectedPresentDTO = new SelectedPresentDTO();
            selectedPresentDTO.SKU = shoppingPresentInfo.ClothesCode;
            selectedPresentDTO.SelectedProduct.Categories = SplitCategories(shoppingPresentInfo.Categories);
            selectedPresentDTO.SelectedProduct.SKU = shoppingPresentInfo.ClothesCode;
            string shoppingPresentInfoState = shoppingPresentInfo.State;

            //跳过已经确认不合法的可选商品
            if (!string.IsNullOrEmpty(shoppingPresentInfo.ClothesCode) && shoppingPresentInfoState == "opt")
            {
                selectedPresentDTO.SelectedProduct.SKU = "";
            }


            if (shoppingPresentInfoState == "opt" || shoppingPresentInfoState == "del")
            {
                presentDTO.IsInCart = false;
            }
            selectedPresentDTO.SelectedProduct.Id = shoppingPresentInfo.ProductCode;
            PromotionInfoDTO promotee = new PromotionInfoDTO();
            promotee.Id = shoppingPresentInfo.PresentPromoteeID;
            presentDTO.Promotee = promotee;
            presentDTO.Selected = selectedPresentDTO;
            presentDTO.Selected.SelectedProduct.SpecialOfferType = shoppingPresentInfo.SaleFlagString;
            presentDTO.Selected.SelectedProduct.OriginalPrice = shoppingPresentInfo.OriginalPrice;
            presentDTO.Id = shoppingPresentInfo.PresentId;
            presentDTO.Index = shoppingPresentInfo.Index;
            return presentDTO;
        }

        /// <summary>
        /// Loads product data for the parsed entries from warehouse "0101": by ClothesCode when any
        /// SKU was collected, otherwise by product code. Each entry takes categories, product code,
        /// flag tags and price from its first matching row. Entries whose product is in the
        /// pre-order stock are moved to the out-of-stock table and removed from the list; i is
        /// stepped back so the next entry is not skipped.
        /// </summary>
        private void FillShoppingPresentInfoWithProductInfo(List<ShoppingPresentInfo> shoppingPresentInfoList, string skus, string ids)
        {
            DataTable presentProductTable = null;
            bool b = !string.IsNullOrEmpty(skus);
            if (b)
            {
                presentProductTable = shopping_Car.GetProductTable(skus, "0101", "");
            }
            else
            {
                presentProductTable = shopping_Car.GetProductTableByCode(ids, "0101");
            }
            if (presentProductTable == null)
                return;
            // Added so InsertOOSRow can read OrderAmount from these rows; it stays empty.
            presentProductTable.Columns.Add("OrderAmount", typeof(int));
            //非空
            for (int i = 0; i < shoppingPresentInfoList.Count; i++)
            {
                ShoppingPresentInfo presentInfo = shoppingPresentInfoList[i];
                // When lookups are by ClothesCode, entries with an empty ClothesCode find no row
                // and keep their parsed values.
                DataRow[] rows = presentProductTable.Select(b ? string.Format("clothesCode='{0}'", EscapeFilterValue(presentInfo.ClothesCode)) : string.Format("productCode='{0}'", EscapeFilterValue(presentInfo.ProductCode)));
                if (rows.Length > 0)
                {
                    DataRow row = rows[0];
                    string clothescode = row["clothesCode"].ToString();
                    if (!SplitorderIsForoder(clothescode))
                    {
                        presentInfo.Categories = row["cateids"].ToString();
                        presentInfo.ProductCode = row["productCode"].ToString();
                        presentInfo.SaleFlagString = GetProductSaleFlagString(row["IsDuanMa"].ToString(), row["isSpe"].ToString(), row["salesFlag"].ToString(), row["Limit"].ToString());
                        presentInfo.OriginalPrice = System.Convert.ToDecimal(row["Price"]);
                    }
                    else
                    {
                        InsertOOSRow(rows[0]);
                        shoppingPresentInfoList.Remove(presentInfo);
                        i--;
                    }
                }
            }
        }


        /// <summary>
        /// Accepts digits with at most one decimal point: "12", "1.5", "3." and "." match, while
        /// "-1", "1e3" and "1,5" do not; null and empty return false before the regex runs.
        /// </summary>
        public bool IsPositiveNumber(string str)
        {
            if (string.IsNullOrEmpty(str))
                return false;
            return Regex.IsMatch(str, "^(\\d*|\\d*\\.\\d*)$");
        }
        #endregion

        #region 购物车列表商品表
        /// <summary>
        /// 生成购物车商品列表DataTable
        /// </summary>
        /// <returns></returns>
        public DataTable GetProductData()
        {
            string clothesCodesInCart = GetCartProductClothesCodes();
            DataTable productTable = shopping_Car.GetProductTable(clothesCodesInCart, houseCode, "");
            if (productTable != null)
            {
                if (productTable.Rows.Count > 0)
                {
                    productTable.Columns.Add("oldPrice", typeof(decimal));
                    productTable.Columns.Add("PromoteeName", typeof(string));
                    productTable.Columns.Add("PromoteeID", typeof(string));
                    productTable.Columns.Add("OrderAmount", typeof(int));
                    productTable.Columns.Add("SuitCode", typeof(string));
                    productTable.Columns.Add("SuitRowNo", typeof(int));
                    productTable.Columns.Add("Subtotal", typeof(decimal));
                    productTable.Columns.Add("IsEdit", typeof(string));
                    productTable.Columns.Add("VIPdiscount", typeof(string));
                    productTable.Columns.Add("GivenPoint", typeof(int));//每行每商品对应的积分数
                    productTable.Columns.Add("GivenPointSubtotal", typeof(int));//每行的商品小计积分数
                    productTable.Columns.Add("SpecialOfferType", typeof(string));

                    foreach (CartItemDTO item in newCartDTO.Items)
                    {
                        // Point items are left for GetPointProductData, which applies the same tag
                        // test the other way round.
                        if (item.Product.SpecialOfferType != SpecialOfferType.积分专享.ToString())
                        {
                            EditRow(item, productTable, intRow);
                            intRow += 1;
                        }
                    }
                }
            }
            return productTable;
        }



        /// <summary>
        /// Point product counterpart of GetProductData; here the GivenPoint columns are typed as
        /// strings rather than ints.
        /// </summary>
        public DataTable GetPointProductData()
        {
            string clothesCodesInCart = GetCartPointProductClothesCodes();
            DataTable productTable = shopping_Car.GetPointProductTable(clothesCodesInCart, houseCode, "");
            if (productTable != null)
            {
                if (productTable.Rows.Count > 0)
                {
                    productTable.Columns.Add("oldPrice", typeof(decimal));
                    productTable.Columns.Add("PromoteeName", typeof(string));
                    productTable.Columns.Add("PromoteeID", typeof(string));
                    productTable.Columns.Add("OrderAmount", typeof(int));
                    productTable.Columns.Add("SuitCode", typeof(string));
                    productTable.Columns.Add("SuitRowNo", typeof(int));
                    productTable.Columns.Add("Subtotal", typeof(decimal));
                    productTable.Columns.Add("IsEdit", typeof(string));
                    productTable.Columns.Add("VIPdiscount", typeof(string));
                    productTable.Columns.Add("GivenPoint", typeof(string));//每行每商品对应的积分数
                    productTable.Columns.Add("GivenPointSubtotal", typeof(string));//每行的商品小计积分数
                    productTable.Columns.Add("SpecialOfferType", typeof(string));
                    foreach (CartItemDTO item in newCartDTO.Items)
                    {
                        if (item.Product.SpecialOfferType == SpecialOfferType.积分专享.ToString())
                        {
                            EditRow(item, productTable, intRow);
                            intRow += 1;
                        }
                    }
                }
            }
            return productTable;
        }

        /// <summary>
        /// Writes one processed item into the first row with its SKU. The first time a row is used
        /// (IsEdit empty) it is filled in place and passed to SelectHousecode for warehouse
        /// allocation; when another item with the same SKU comes later, a copy of the row gets that
        /// item's quantity and price. A MoreBuyMoreDiscount promotion gives suitCode "D" followed
        /// by its id, otherwise "0". Promotees and promoters are recorded for
        /// GetProductPromotionList.
        /// </summary>
        private void EditRow(CartItemDTO item, DataTable productTable, int i)
        {
            string code = string.Empty;
            string suitCode = "0";
            PromotionInfoDTO suitPromotion = item.Promotees
                .Find(obj => obj != null && (obj.Type ?? "").Equals(typeof(MoreBuyMoreDiscountPromotionDTO).Name));
            if (suitPromotion != null)
            {
                code = suitPromotion.Id;
                suitCode = "D" + code;
            }
            string vipDiscount = string.Empty;
            string dateString = string.Empty;
            foreach (DataRow dr in productTable.Rows)
            {
                if (dr["ClothesCode"].ToString() == item.Product.SKU)
                {
                    string promoteeName = GetPromotee(item.Promotees, ref vipDiscount);
                    string suggetionName = GetSuggestion(item.Suggestions, ref dateString);

                    // Items with no promotion text show the suggestion text instead.
                    if (promoteeName == "")
                    {
                        promoteeName = suggetionName;
                    }

                    if (vipDiscount == "")
                    {
                        vipDiscount = dateString;
                    }

                    if (dr["IsEdit"].ToString() == "")
                    {
                        dr["oldPrice"] = dr["Price"];
                        dr["SuitCode"] = suitCode;
                        dr["OrderAmount"] = item.Product.Amount;
                        dr["PromoteeName"] = promoteeName;
                        dr["VIPdiscount"] = vipDiscount;
                        dr["price"] = item.Product.Price;
                        dr["GivenPointSubtotal"] = item.Product.GivenPointSubtotal.ToString();
                        dr["GivenPoint"] = item.Product.GivenPoint.ToString();

                        dr["styleId"] = dr["styleId"];
                        dr["styleName"] = dr["styleName"];
                        dr["PromoteeID"] = code;
                        dr["SuitRowNo"] = i;
                        dr["Subtotal"] = item.DiscountedSubtotal;
                        // Marks the row as used so a later item with the same SKU takes the copy
                        // branch below.
                        dr["IsEdit"] = "0";
                        dr["SpecialOfferType"] = item.Product.SpecialOfferType;
                        SelectHousecode(dr, productTable, item.Promotees);
                    }
                    else
                    {
                        DataRow ndr = productTable.NewRow();
                        ndr.ItemArray = dr.ItemArray;
                        ndr["OrderAmount"] = item.Product.Amount;
                        ndr["SuitCode"] = suitCode;
                        dr["styleId"] = dr["styleId"];
                        dr["styleName"] = dr["styleName"];
                        ndr["price"] = item.Product.Price;
                        ndr["PromoteeName"] = promoteeName;
                        ndr["VIPdiscount"] = vipDiscount;
                        ndr["PromoteeID"] = code;
                        ndr["SuitRowNo"] = i;
                        ndr["Subtotal"] = item.DiscountedSubtotal;
                        ndr["GivenPointSubtotal"] = item.Product.GivenPointSubtotal.ToString();
                        ndr["GivenPoint"] = item.Product.GivenPoint.ToString();
                        productTable.Rows.Add(ndr);
                    }
                    ProductPromotionAdd(item.Promotees, item.Product.SKU, i, false);
                    ProductPromotionAdd(item.Promoters, item.Product.SKU, i, true);
                    break;
                }
            }
        }


        /// <summary>
        /// 获取商品内的促销信息
        /// </summary>
        /// <param name="Promotees"></param>
        /// <param name="vipDiscount"></param>
        /// <returns></returns>
        private string GetPromotee(List<PromotionInfoDTO> Promotees, ref string vipDiscount)
        {
            string promotee = string.Empty;
            if (Promotees.Count > 0)
            {
                foreach (PromotionInfoDTO ipromotee in Promotees)
                {
                    if (ipromotee.Type == typeof(VIPCustomerPromotion).Name)
                    {
                        if (ipromotee.Discount != 0)
                        {
                            vipDiscount = "<font class='willPresent'>" + userLevelID + " 减￥" + Math.Round(ipromotee.Discount, 2) + "</font>";
                        }
                        else
                        {
                            vipDiscount = ipromotee.Discount.ToString();
                        }
                        promotee = "#$";//使得vip优惠有加号
                    }
                    else
                    {
                        if (ipromotee.Discount != 0)
                        {
                            vipDiscount = "<font class='willPresent'> 促销 减￥" + Math.Round(ipromotee.Discount, 2) + "</font>";
                        }
                        if (ipromotee.Name != "")
                        {
                            string content = "";
                            if (!string.IsNullOrEmpty(ipromotee.PromoteeUrl))
                            {
                                content = "<a href='" + ipromotee.PromoteeUrl + "' target='_blank'>  详情>></a>";
                            }
                            promotee += ("促销说明：" + ipromotee.Name + content + "#$");
                        }
                        else
                        {
                            promotee = "#$";
                        }
                    }
                }
                promotee = promotee.Substring(0, promotee.Length-2);//去掉结尾#$
            }
            return promotee;
        }

        /// <summary>
        /// 获取商品内的促销信息
        /// </summary>
        /// <param name="Promotees"></param>
        /// <param name="amount"></param>
        /// <param name="atm"></param>
        /// <returns></returns>
        private string GetPromotee(List<PromotionInfoDTO> Promotees, int amount, int atm)
        {
            string promotee = string.Empty;
            if (Promotees.Count > 0)
            {
                foreach (PromotionInfoDTO ipromotee in Promotees)
                {
                    if (ipromotee.Type == typeof(VIPCustomerPromotion).Name)
                    {
                        if (ipromotee.Discount != 0)
                        {
                            promotee = "<font class='willPresent'>" + userLevelID + " 减￥" + Math.Round((ipromotee.Discount / amount) * atm, 2) + "</font>";
                        }
                        else
                        {
                            promotee = ipromotee.Discount.ToString();
                        }
                    }
                    else
                    {
                        if (ipromotee.Discount != 0)
                        {
                            promotee = "<font class='willPresent'> 促销 减￥" + Math.Round((ipromotee.Discount/amount)*atm, 2) + "</font>";
                        }
                    }
                }
            }
            return promotee;
        }

        /// <summary>
        /// Only the last suggestion's message is kept; its link comes from that suggestion's first
        /// promotion when SuggestUrl is set.
        /// </summary>
        private string GetSuggestion(List<SuggestionDTO> suggestionDtos, ref string vipDiscount)
        {
            string suggestion = string.Empty;
            if (suggestionDtos.Count > 0)
            {
                foreach (SuggestionDTO tempDto in suggestionDtos)
                {
                    string url = "";
                    if (tempDto.Promotions.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(tempDto.Promotions[0].SuggestUrl))
                        {
                            url = "\t\t<a href='" + tempDto.Promotions[0].SuggestUrl + "' target='_blank'>  详情>></a>";
                        }
                    }
                    suggestion = "<font class='willPresent'>多买更实惠：" + tempDto.SuggestMessage + url + "</font>";
                }
            }
            return suggestion;
        }

        /// <summary>
        /// Comma-separated SKUs of non-point items, e.g. "A,B" after the trailing comma is removed;
        /// empty when there are none. Repeated SKUs stay repeated.
        /// </summary>
        private string GetCartProductClothesCodes()
        {
            string codes = string.Empty;
            if (newCartDTO != null)
            {
                if (newCartDTO.Items.Count > 0)
                {
                    foreach (CartItemDTO item in newCartDTO.Items)
                    {
                        if (item.Product.SpecialOfferType != SpecialOfferType.积分专享.ToString())
                            codes += (item.Product.SKU + ",");
                    }
                }
            }
            if (codes.Length > 0)
            {
                codes = codes.LastIndexOf(",") > -1 ? codes.Remove(codes.Length - 1) : codes;
            }
            return codes;
        }

        /// <summary>
        /// Same as GetCartProductClothesCodes, but only for items tagged as point products.
        /// </summary>
        private string GetCartPointProductClothesCodes()
        {
            string codes = string.Empty;
            if (newCartDTO != null)
            {
                if (newCartDTO.Items.Count > 0)
                {
                    foreach (CartItemDTO item in newCartDTO.Items)
                    {
                        if (item.Product.SpecialOfferType== SpecialOfferType.积分专享.ToString())
                            codes += (item.Product.SKU + ",");
                    }
                }
            }
            if (codes.Length > 0)
            {
                codes = codes.LastIndexOf(",") > -1 ? codes.Remove(codes.Length - 1) : codes;
            }
            return codes;
        }

        /// <summary>
        /// Fills the suit summary rows from the processed suits and returns the same DataSet built
        /// in CreateSuit. EditSuitProductTable adds columns to each suit product table, so a second
        /// call would try to add them again and throw.
        /// </summary>
        public DataSet GetCustomSuitData()
        {
            if (suitDs == null)
                return suitDs;
            if (suitDs.Tables.Count < 1)
                return suitDs;
            if (suitDs.Tables["Table_SelfSuit"] != null)
            {
                foreach (CustomSuitDTO suitDTO in newCartDTO.Suits)
                {
                    EditSuitRow(suitDTO, suitDs.Tables["Table_SelfSuit"]);
                }
            }
            return suitDs;
        }

        /// <summary>
        /// Matches on SelfCode and on intRow against IdInCart, then fills the price fields and the
        /// suit's item rows; only the first match is updated.
        /// </summary>
        private void EditSuitRow(CustomSuitDTO suitDTO, DataTable suitTable)
        {
            foreach (DataRow dr in suitTable.Rows)
            {
                if (dr["SelfCode"].ToString() == suitDTO.Id && dr["intRow"].ToString() == suitDTO.IdInCart.ToString())
                {
                    dr["QuotaPrice"] = suitDTO.Price;
                    dr["DefinedPrice"] = suitDTO.DefinedPrice;
                    dr["rechPrice"] = suitDTO.DiscountedSubtotalWithoutReachDiscount;
                    dr["SelfName"] = suitDTO.Promotee.Name;
                    dr["Amount"] = suitDTO.DefinedAmount;
                    EditSuitProductTable(suitDTO.SuitItems, dr["SelfCode"].ToString(), dr["intRow"].ToString(),
                                         suitTable.DataSet);
                    break;
                }
            }
        }

        /// <summary>
        /// SuitRowNo is typed decimal here; a missing product table is ignored.
        /// </summary>
        private void EditSuitProductTable(List<ProductDTO> productDTOList, string suitId, string nRow, DataSet suitDs)
        {
            DataTable suitProductTable = suitDs.Tables["Table_SelfSuitProduct_" + suitId + "_" + nRow];
            if (suitProductTable != null)
            {
                suitProductTable.Columns.Add("oldPrice", typeof(decimal));
                suitProductTable.Columns.Add("SuitRowNo", typeof(decimal));
                suitProductTable.Columns.Add("SpecialOfferType", typeof(string));
                foreach (ProductDTO item in productDTOList)
                {
                    EditSuitProductRow(item, suitProductTable);
                }
            }
        }

        /// <summary>
        /// Only the first row with the SKU is updated; each update takes the next shared intRow.
        /// </summary>
        private void EditSuitProductRow(ProductDTO item, DataTable suitProductTable)
        {
            foreach (DataRow dr in suitProductTable.Rows)
            {
                if (dr["ClothesCode"].ToString() == item.SKU)
                {
                    dr["oldPrice"] = dr["Price"];
                    dr["Price"] = item.Price;
                    dr["GivenPointSubtotal"] = item.GivenPointSubtotal.ToString();
                    dr["GivenPoint"] = item.GivenPoint.ToString();
                    dr["SpecialOfferType"] = item.SpecialOfferType;
                    dr["DiscountPrice"] = 0;
                    dr["SuitRowNo"] = intRow;
                    intRow += 1;
                    break;
                }
            }
        }
        /// <summary>
        /// 查找可以赠送的赠品尺寸
        /// </summary>
        /// <param name="productcode"></param>
        /// <returns></returns>
        public static DataTable GetSizeBYProductCode(string productcode)
        {
            DataTable productTable = null;
            if (!string.IsNullOrEmpty(productcode))
            {
                productTable = Selnotec.www.DatasInfo.Proc.Present.GetPresentByProductIDsAndCateIds(productcode, "");

            }
            return productTable;
        }

        /// <summary>
        /// Builds the choice table for one present. For each selection option, its category and
        /// product ids become comma lists, matching products are loaded and merged by
        /// SetSelectPresent, and rows still at their original price get the option's Price. Then
        /// every row is labelled with promotion text (WillPresents "0") or hint text (any other
        /// value), marked selected when its ProductCode is the chosen one, and stamped with index,
        /// id, state and points.
        /// </summary>
        private DataTable GetSelectProductTable(PresentState presentState)
        {
            DataTable productTable = null;
            DataTable newProductTable = null;
            string productCodes = "";
            string cateIds = "";
            foreach (PresentCriteriaDTO presentCriteriaDTO in presentState.SelectionOptions)
            {
                foreach (string str in presentCriteriaDTO.CriteriaSet.CategoryIds)
                {
                    cateIds += str + ",";
                }
                foreach (string str in presentCriteriaDTO.CriteriaSet.ProductIds)
                {
                    productCodes += str + ",";
                }

                // Trailing commas are trimmed here, and both lists are reset at the end of the
                // loop so each option queries only its own ids.
                if (cateIds.Length > 0)
                    cateIds = cateIds.Substring(0, cateIds.Length - 1);
                if (productCodes.Length > 0)
                    productCodes = productCodes.Substring(0, productCodes.Length - 1);
                productTable = Present.GetPresentByProductIDsAndCateIds(productCodes, cateIds);
                newProductTable = SetSelectPresent(newProductTable, productTable, presentCriteriaDTO);
                if (newProductTable != null)
                {
                    foreach (DataRow dr in newProductTable.Rows)
                    {
                        // Both price and oldPrice must hold non-null decimal values, or the cast
                        // throws.
                        if ((decimal)dr["price"] == (decimal)dr["oldPrice"])
                        {
                            dr["price"] = presentCriteriaDTO.Price;
                        }
                        dr["Isoptional"] = presentState.IsOptional.ToString();
                    }
                }
                cateIds = "";
                productCodes = "";
            }

            if (newProductTable != null)
            {
                //洗出单数据
                if (string.IsNullOrEmpty(presentState.Selected.SelectedProduct.Id))
                {
                    // With no chosen product, the first row is taken as selected; this writes back
                    // into the present's SelectedProduct.
                    presentState.Selected.SelectedProduct.Id = newProductTable.Rows.Count > 0
                                                                   ? newProductTable.Rows[0]["productCode"].ToString()
                                                                   : "";
                }
                foreach (DataRow dr in newProductTable.Rows)
                {
                    dr["PromoteeId"] = presentState.Promotee.Id;
                    string promoteeint = "";
                    string prometo = "";
                    if (presentState.WillPresents == "0")
                    {
                        if (!string.IsNullOrEmpty(presentState.Promotee.PromoteeUrl))
                        {
                            prometo = "\t\t<a href='" + presentState.Promotee.PromotionUrl + "' target='_blank'>   详情>></a>";
                        }
                        promoteeint += "促销说明：" + presentState.Promotee.Name;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(presentState.Promotee.SuggestUrl))
                        {
                            prometo = "\t<a href='" + presentState.Promotee.SuggestUrl + "' target='_blank'>   详情>></a>";
                        }
                        promoteeint += "<font class='willPresent'>促销提示：" + presentState.Promotee.PreferentialMessage + "</font>";
                    }
                    promoteeint += prometo;
                    dr["PromoteeName"] = promoteeint;

                    // Only the selected row gets the remembered SKU, so the size picker can
                    // preselect it.
                    if (dr["ProductCode"].ToString() == presentState.Selected.SelectedProduct.Id)
                    {
                        dr["IsSelected"] = "true";
                        if (!string.IsNullOrEmpty(presentState.SKU))
                        {
                            dr["SKU"] = presentState.SKU;
                        }
                    }
                    else
                    {
                        dr["IsSelected"] = "false";
                    }
                    dr["index"] = presentState.Index;
                    dr["PresentId"] = presentState.Id;
                    dr["State"] = presentState.State;
                    dr["willPresent"] = presentState.WillPresents.ToString();
                    dr["GivenPointSubtotal"] = presentState.Selected.GivenPointSubtotal;
                    dr["givenPoint"] = presentState.Selected.GivenPoint;
                }
            }
            return newProductTable;
        }

        /// <summary>
        /// Merges one option's rows into the accumulating table. Fetched rows first have price
        /// reset to oldPrice; on the first call the table is copied and given the extra display
        /// columns (IsSelected defaults to "false"), and later calls append rows by ItemArray.
        /// Returns null when both inputs are null.
        /// </summary>
        private DataTable SetSelectPresent(DataTable selectProductTable, DataTable newSelectProductTable, PresentCriteriaDTO presentCriteriaDTO)
        {

            if (newSelectProductTable != null && newSelectProductTable.Rows.Count > 0)
            {
                for (int i = 0; i < newSelectProductTable.Rows.Count; i++)
                {
                    if ((decimal)newSelectProductTable.Rows[i]["price"] != (decimal)newSelectProductTable.Rows[i]["oldPrice"])
                    {
                        (newSelectProductTable.Rows)[i]["price"] = (decimal)newSelectProductTable.Rows[i]["oldPrice"];
                    }
                }
            }

            if (selectProductTable == null)
            {
                if (newSelectProductTable != null)
                {
                    selectProductTable = newSelectProductTable.Copy();
                    selectProductTable.Columns.Add("PromoteeName");
                    selectProductTable.Columns.Add("PromoteeId");
                    selectProductTable.Columns.Add("State");
                    selectProductTable.Columns.Add("IsSelected").DefaultValue = "false";
                    selectProductTable.Columns.Add("Isoptional");
                    selectProductTable.Columns.Add("SKU");
                    selectProductTable.Columns.Add("index", typeof(int));
                    selectProductTable.Columns.Add("PresentId");
                    selectProductTable.Columns.Add("willPresent");
                    selectProductTable.Columns.Add("givenPoint");
                    selectProductTable.Columns.Add("givenPointSubtotal");
                }
            }
            else
            {
                if (newSelectProductTable != null)
                {
                    foreach (DataRow dr in newSelectProductTable.Rows)
                    {
                        DataRow ndr = selectProductTable.NewRow();
                        ndr.ItemArray = dr.ItemArray;
                        selectProductTable.Rows.Add(ndr);
                    }
                }
            }
            return selectProductTable;
        }

        /// <summary>
        /// Lists the orderable sizes of one product (Isoff 0 and ForOrder above 0) through a
        /// parameterized query, with IsSelected "true" on the row whose clothesCode equals the
        /// given one. A null code is sent as an empty string.
        /// </summary>
        public DataTable GetSelectProductSizeTable(string productCode, string clothesCode)
        {
            DataTable productTable = null;
            if (string.IsNullOrEmpty(productCode))
            {
                productCode = "";
            }
            System.Data.SqlClient.SqlCommand sqlcomm = new System.Data.SqlClient.SqlCommand();
            sqlcomm.CommandText = "select clothesCode,[size] from Clothes(nolock) as c  where c.Isoff=0 and c.ProductCode=@ProductCode and c.ForOrder>0";
            sqlcomm.CommandType = CommandType.Text;
            sqlcomm.Parameters.Add("@ProductCode", SqlDbType.NVarChar, 20).Value = productCode;

            productTable = new PMethod.Sql.SqlConn().sqlExecute(sqlcomm).Copy();
            if (productTable != null)
            {
                if (productTable.Rows.Count > 0)
                {
                    productTable.Columns.Add("IsSelected").DefaultValue = "false";
                    foreach (DataRow dr in productTable.Rows)
                    {
                        if (dr["clothesCode"].ToString() == clothesCode)
                        {
                            dr["IsSelected"] = "true";
                        }
                        else
                        {
                            dr["IsSelected"] = "false";
                        }
                    }
                }
            }
            return productTable;
        }

        /// <summary>
        /// Same query without the IsSelected column; it sets isReadOnly to 0 and closes the
        /// connection after reading.
        /// </summary>
        public static DataTable GetSelectProductSizeTableNew(string productCode)
        {
            DataTable productTable = null;
            if (string.IsNullOrEmpty(productCode))
            {
                productCode = "";
            }
            System.Data.SqlClient.SqlCommand sqlcomm = new System.Data.SqlClient.SqlCommand();
            sqlcomm.CommandText = "select clothesCode,[size] from Clothes(nolock) as c   where c.Isoff=0 and c.ProductCode=@ProductCode and c.ForOrder>0";
            sqlcomm.CommandType = CommandType.Text;
            sqlcomm.Parameters.Add("@ProductCode", SqlDbType.NVarChar, 20).Value = productCode;
            PMethod.Sql.SqlConns sql = new PMethod.Sql.SqlConns();
            sql.isReadOnly = 0;
            productTable = sql.sqlExecute(sqlcomm);
            sql.SqlClose();
            return productTable;
        }

        //返回购物车已选的赠品列表
        public DataTable GetSelectedPresent(bool isOptional, string houseCode)
        {
            DataTable productTable = null;
            string clothesCodesInCart = string.Empty;

            if (newCartDTO != null)
            {
                foreach (PresentDTO presentDTO in newCartDTO.Presents)
                {
                    if ((presentDTO.IsOptional == isOptional) && (!string.IsNullOrEmpty(presentDTO.Selected.SKU)))
                        clothesCodesInCart += (presentDTO.Selected.SKU + ",");
                }
            }
            productTable = shopping_Car.GetProductTable(clothesCodesInCart, houseCode, "");
            return TogetherPresentTable(isOptional, productTable);
        }

        /// <summary>
        /// Adds display columns, clones the schema and copies one row per matching present: price
        /// from the promotion, quantity 1, the next shared intRow, and a warehouse from
        /// SelectHousecode, which takes one unit of split stock per present. Presents found in the
        /// pre-order stock go to the out-of-stock table with quantity 1 instead. A null input
        /// returns null.
        /// </summary>
        private DataTable TogetherPresentTable(bool isOptional, DataTable selectedPresent)
        {
            DataTable selectedPresentTable = null;
            if (selectedPresent != null)
            {
                selectedPresent.Columns.Add("PromoteeId");
                selectedPresent.Columns.Add("PromoteeName");
                selectedPresent.Columns.Add("OrderAmount");
                selectedPresent.Columns.Add("OldPrice");
                selectedPresent.Columns.Add("SuitRowNo");
                selectedPresent.Columns.Add("GivenPoint");
                selectedPresent.Columns.Add("GivenPointSubtotal");
                selectedPresent.Columns.Add("SpecialOfferType");
                // Clone copies the schema, including the columns just added, but no rows.
                selectedPresentTable = selectedPresent.Clone();
                if (newCartDTO != null)
                {
                    foreach (PresentDTO presentDTO in newCartDTO.Presents)
                    {
                        if ((presentDTO.IsOptional == isOptional) && !string.IsNullOrEmpty(presentDTO.Selected.SKU))
                        {
                            DataRow[] drs = selectedPresent.Select("ClothesCode='" + EscapeFilterValue(presentDTO.Selected.SKU) + "'");
                            if (drs.Length > 0)
                            {
                                string clothescode = drs[0]["clothesCode"].ToString();
                                if (!SplitorderIsForoder(clothescode))
                                {
                                    DataRow newRow = selectedPresentTable.NewRow();
                                    newRow.ItemArray = drs[0].ItemArray;
                                    newRow["PromoteeId"] = presentDTO.Promotee.Id;
                                    newRow["OldPrice"] = newRow["Price"];
                                    newRow["Price"] = presentDTO.Selected.SelectedProduct.Price;
                                    newRow["PromoteeName"] = presentDTO.Promotee.Name;
                                    newRow["OrderAmount"] = 1;
                                    newRow["SuitRowNo"] = intRow;
                                    newRow["GivenPointSubtotal"] = presentDTO.Selected.GivenPointSubtotal;
                                    newRow["GivenPoint"] = presentDTO.Selected.GivenPoint;
                                    newRow["SpecialOfferType"] = presentDTO.Selected.SelectedProduct.SpecialOfferType;
                                    newRow["HouseCode"] = SelectHousecode(newRow["ClothesCode"].ToString());
                                    intRow += 1;
                                    selectedPresentTable.Rows.Add(newRow);
                                }
                                else
                                {
                                    drs[0]["OrderAmount"] = 1;
                                    InsertOOSRow(drs[0]);
                                }
                            }
                        }
                    }
                }
            }
            return selectedPresentTable;
        }

        /// <summary>
        /// 创建OOS
        /// </summary>
        private void CreateOOSTable()
        {
            dtOOS.Columns.Add("ClothesCode", typeof(String));
            dtOOS.Columns.Add("ProductCode", typeof(String));
            dtOOS.Columns.Add("ProductName", typeof(String));
            dtOOS.Columns.Add("OrderAmount", typeof(int));
            dtOOS.Columns.Add("VPrice", typeof(double));
            dtOOS.Columns.Add("Unit", typeof(String));
            dtOOS.Columns.Add("Price", typeof(double));
            dtOOS.Columns.Add("PForOrder", typeof(int));
            dtOOS.Columns.Add("Size", typeof(String));
            dtOOS.Columns.Add("Points", typeof(string));
        }

        private void CreateShortPointsTable()
        {
            shortPointTable.Columns.Add("ClothesCode", typeof(String));
            shortPointTable.Columns.Add("ProductCode", typeof(String));
            shortPointTable.Columns.Add("ProductName", typeof(String));
            shortPointTable.Columns.Add("OrderAmount", typeof(int));
            shortPointTable.Columns.Add("VPrice", typeof(double));
            shortPointTable.Columns.Add("Unit", typeof(String));
            shortPointTable.Columns.Add("Price", typeof(double));
            shortPointTable.Columns.Add("PForOrder", typeof(int));
            shortPointTable.Columns.Add("Size", typeof(String));
            shortPointTable.Columns.Add("Points", typeof(string));
        }
        /// <summary>
        /// The source row must have all these columns except Points, which becomes 0 when missing;
        /// PForOrder is always recorded as 0.
        /// </summary>
        private void InsertOOSRow(DataRow dr)
        {
            DataRow ndr = dtOOS.NewRow();
            ndr["ClothesCode"] = dr["ClothesCode"];
            ndr["ProductCode"] = dr["ProductCode"];
            ndr["ProductName"] = dr["ProductName"];
            ndr["OrderAmount"] = dr["OrderAmount"];
            ndr["VPrice"] = dr["VPrice"];
            ndr["Unit"] = dr["Unit"];
            ndr["Price"] = dr["Price"];
            ndr["PForOrder"] = 0;
            ndr["Size"] = dr["Size"];
            if (dr.Table.Columns.Contains("Points"))
                ndr["Points"] = dr["Points"];
            else
                ndr["Points"] = 0;
            dtOOS.Rows.Add(ndr);

        }

        private void InsertShortPointsRow(DataRow dr)
        {
            DataRow ndr = shortPointTable.NewRow();
            ndr["ClothesCode"] = dr["ClothesCode"];
            ndr["ProductCode"] = dr["ProductCode"];
            ndr["ProductName"] = dr["ProductName"];
            ndr["OrderAmount"] = dr["OrderAmount"];
            ndr["VPrice"] = dr["VPrice"];
            ndr["Unit"] = dr["Unit"];
            ndr["Price"] = dr["Price"];
            ndr["PForOrder"] = 0;
            ndr["Size"] = dr["Size"];
            ndr["Points"] = dr["Points"];
            shortPointTable.Rows.Add(ndr);

        }
        private void ForeachShortPointsProduct(DataTable pointTable)
        {
            if (pointTable != null)
            {
                if (pointTable.Rows.Count > 0)
                {
                    foreach (DataRow DR in pointTable.Rows)
                    {
                        InsertShortPointsRow(DR);
                    }
                }
            }
        }

        /// <summary>
        /// Checks that the point balance covers the point products. For each row whose stock covers
        /// the order, Points times OrderAmount is taken off UserPoints, and the check fails as soon
        /// as the balance drops below 0. Example: balance 100, a row of 2 x 30 leaves 40, then 1 x
        /// 50 gives -10 and returns false. Rows short on stock cost nothing; a balance of -1 skips
        /// deduction and returns true.
        /// </summary>
        private bool IsUsePoint(DataTable pointTable)
        {
            bool b = true;
            int intForOrder = 0;
            if (pointTable != null)
            {
                if (pointTable.Rows.Count > 0)
                {
                    foreach (DataRow DR in pointTable.Rows)
                    {
                        if (!int.TryParse(DR["PForOrder"].ToString(), out intForOrder))
                            intForOrder = 0;
                        intForOrder -= int.Parse(DR["OrderAmount"].ToString());
                        if (intForOrder >= 0)
                        {
                            if (UserPoints > -1)
                            {
                                UserPoints -= Convert.ToInt32(DR["Points"]) * Convert.ToInt32(DR["OrderAmount"]);
                                if (UserPoints < 0)
                                {
                                    b = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return b;
        }
        #endregion

        #region 取得缺货商品表
        /// <summary>
        /// 缺货商品表填充
        /// </summary>
        /// <returns></returns>
        public DataTable GetOOSTable()
        {
            // Returns the field itself, filled while the constructor ran.
            return dtOOS;
        }

        /// <summary>
        /// 积分短缺商品
        /// </summary>
        /// <returns></returns>
        public DataTable GetShortPointsTable()
        {
            // Holds only the empty schema unless the point balance check failed, in which case it
            // is the point product table.
            return shortPointTable;
        }


        #endregion

        //套装缺货表

        public DataSet GetSuitOOS()
        {
            // Empty unless IsDealOOS was set and suits were read; then it holds a table of short
            // rows per affected suit followed by the summary table.
            return suitOOS;
        }


        #region  购物车内商品促销活动
        /// <summary>
        /// Filled only by EditRow, so it stays empty until GetProductData or GetPointProductData
        /// runs, and repeated calls append the same entries again.
        /// </summary>
        List<ProductPromotionInfo> productPromotionList = new List<ProductPromotionInfo>();

        /// <summary>
        /// Set first in the constructor, before splitorderform and LoadCart read it.
        /// </summary>
        bool IsDealOOS = false;

        /// <summary>
        /// A null list is ignored; promoters are recorded as condition items and promotees are not.
        /// </summary>
        private void ProductPromotionAdd(List<PromotionInfoDTO> promotionInfoList, string clothesCode, int rowNo, bool isConditionItem)
        {
            if (promotionInfoList != null)
            {
                foreach (PromotionInfoDTO dtoItem in promotionInfoList)
                {
                    ProductPromotionAdd(clothesCode, rowNo, dtoItem.Id, dtoItem.Name, isConditionItem);
                }
            }
        }

        private void ProductPromotionAdd(string clothesCode, int rowNo, string pid, string pName, bool isConditionItem)
        {
            ProductPromotionInfo productPromotionInfo;
            productPromotionInfo = new ProductPromotionInfo();
            productPromotionInfo.ClothesCode = clothesCode;
            productPromotionInfo.IntRow = rowNo;
            productPromotionInfo.PID = pid;
            productPromotionInfo.PName = pName;
            productPromotionInfo.IsConditionItem = isConditionItem;
            productPromotionList.Add(productPromotionInfo);
        }
        /// <summary>
        /// 获取商品内促销活动信息
        /// </summary>
        /// <returns></returns>
        public List<ProductPromotionInfo> GetProductPromotionList()
        {
            // Returns the field itself, so later GetProductData calls keep extending what the
            // caller holds.
            return productPromotionList;
        }
        #endregion

    }
}
