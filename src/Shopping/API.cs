/*
 * Connects the shopping pages to one shared promotion engine, a static SP_Main held in the Sp
 * field and created once with the type. It hands rule checks and gift lookups to that engine,
 * renders the matching buy-and-get rules as HTML table rows or as an XML list, and converts gift
 * choices between delimited strings and product arrays. A choice string splits entries on "[@]", a
 * rule ID from its values on "[$]", values on commas, and a code from its quantity on "[|]".
 * RulseSelect pulls out the rule IDs, RetArrayList with Select_Product_Info turns the choice into
 * an ArrayList of gift arrays, EditArray appends those gifts to the cart products, and
 * CheckProduct or CheckProducts flatten results back into "$"-joined strings. Non-optional rules
 * are listed by WebRulesList and optional ones by NoLagessData.
 */
using System;
using System.Data;
using System.Web;
using System.Text;
using System.Web.UI;
using Selnotec.www.Rules.Product;
using System.Collections;
using System.Collections.Generic;
using Selnotec.PMethod;
using Selnotec.SalePromotion.StaticClass;
using Selnotec.SalePromotion;
using Selnotec.SalePromotion.Datas.DataLayer;
using Selnotec.Util.Extensions;
using Selnotec.www.Rules.Shopping;
using DBOper = Selnotec.www.DatasInfo.DataLayer.DBOper;

/// <summary>
/// API 优惠规则调用类
/// </summary>
namespace Selnotec.www.Rules.Shopping
{
    using Product = Selnotec.SalePromotion.StaticClass.Product;
    using Product_Largess = Selnotec.SalePromotion.StaticClass.Product_Largess;
    using Rules = Selnotec.SalePromotion.StaticClass.Rules;

    /// <summary>
    /// 用于前台显示数据的调用类
    /// </summary>
    public partial class API
    {
        /// <summary>
        /// 调用通用优惠规则类库
        /// </summary>
        public static SP_Main Sp = new SP_Main(2);

        /// <summary>
        /// 获取RulesID中的赠品
        /// </summary>
        /// <param name="RulesID"></param>
        /// <returns></returns>
        public static Product_Largess_Row[] getSelect_Largess(int RulesID)
        {
            // Hands the call straight to the shared engine. Select_Product_Info uses it to get the
            // gift rows a rule allows, and reads their ProductID, GroupInt and Price.
            return Sp.getSelect_Largess(RulesID);
        }

        /// <summary>
        /// 获取返回数据类
        /// </summary>
        /// <param name="prolist"></param>
        /// <param name="Login"></param>
        /// <param name="SelectRulesIDs"></param>
        /// <param name="prolaList"></param>
        /// <returns></returns>
        public static ReturnObject getRetruns(Product[] prolist, LoginInfo Login, string SelectRulesIDs, ArrayList prolaList)
        {
            // An empty selection string returns a new ReturnObject without calling the engine.
            // Only the exact empty string is skipped, so null still reaches Sp.getRetruns.
            ReturnObject ro = new ReturnObject();
            if (SelectRulesIDs != "")
            {
                ro = Sp.getRetruns(prolist, Login, SelectRulesIDs, prolaList);
            }
            return ro;
        }
        

        /// <summary>
        /// 检测是否优选
        /// </summary>
        /// <param name="prolist"></param>
        /// <param name="Login"></param>
        /// <param name="RulesIDs"></param>
        /// <param name="prolaList"></param>
        /// <returns></returns>
        public static string CheckSelected(Product[] prolist, LoginInfo Login, string RulesIDs, ArrayList prolaList)
        {
            string Str = "";
            ErrorInfo err = Sp.CheckSelected(prolist, Login, RulesIDs, prolaList);
            // The text is returned only when the engine reports no error. When IsError is true the
            // caller gets an empty string, so an empty result can mean a failed check or a passed
            // check with no text.
            if (!err.IsError) Str = err.StrErrorInfo;
            return Str;
        }

        /// <summary>
        /// 重载检测优惠规则
        /// </summary>
        /// <param name="prolist"></param>
        /// <param name="Login"></param>
        /// <param name="RulesIDs"></param>
        /// <param name="prolaList"></param>
        /// <returns></returns>
        public static ErrorInfo CheckRules(Product[] prolist, LoginInfo Login, string RulesIDs, ArrayList prolaList)
        {
            // Makes the same engine call as CheckSelected but returns the whole ErrorInfo. With no
            // rule IDs the engine is not called and a default-constructed ErrorInfo is returned.
            ErrorInfo err = new ErrorInfo();
            if (RulesIDs != "")
            {
                err = Sp.CheckSelected(prolist, Login, RulesIDs, prolaList);
            }
            return err;
        }

        /// <summary>
        /// 检测赠品
        /// </summary>
        /// <param name="prolist"></param>
        /// <returns></returns>
        public static ErrorInfo CheckSelect_Largess(int RulesID, Product_Largess[] prolalist, Product[] prolist, LoginInfo Login)
        {
            // Delegates to the engine, which checks the gifts chosen in prolalist for RulesID
            // against the cart in prolist and the login.
            return Sp.CheckSelect_Largess(RulesID, prolalist, prolist, Login);
        }

        /// <summary>
        /// 获取前端优惠买赠活动 
        /// 增加专用API商品
        /// </summary>
        /// <param name="ProductList"></param>
        /// <param name="Login"></param>
        /// <returns></returns>
        public static string WebRulesListelse(Product[] ProductList, LoginInfo Login)
        {
            string str = "";
            // These are the rules the engine finds for this cart and login. Each one produces one
            // three-cell table row.
            Rules[] Rulelist = Sp.getRulesList(ProductList, Login);
            if (Rulelist != null && Rulelist.Length > 0)
            {
                for (int i = 0; i < Rulelist.Length; i++)
                {
                    // Only the first gift row of each rule is shown. When the rule has no gift
                    // rows, the default Product_Largess_Row is kept and its ProductID goes to the
                    // picture lookup.
                    DataTable DT_Product_Largess = DBOper.SP_Rules_Largess.Select("RulesID=" + Rulelist[i].RuelsID);                                       

                    Product_Largess_Row P_L_R = new Product_Largess_Row();

                    if (DT_Product_Largess != null && DT_Product_Largess.Rows.Count > 0)
                    {
                        P_L_R = new Product_Largess_Row(DT_Product_Largess.Rows[0]);
                    }

                    str = str+"<tr><td width=\"329\" height=\"80\" align=\"center\" class=\"borTableL STYLE5\">"+Rulelist[i].RulesName+"</td>";
                    // The picture path from the product lookup, passed through Config.IsNull, is
                    // used both as the thumbnail source and as the link target for the large
                    // image.
                    string PProductID = Config.IsNull(Selnotec.www.Rules.Product.Product.Select_Product_Pic(P_L_R.ProductID));
                    str = str+"<td width=\"150\" height=\"80\" align=\"center\" class=\"borTableC youhZSQ\"><img src='"+PProductID+"' height=\"60\"></td>";
                    str = str+"<td width=\"174\" height=\"80\" align=\"left\" valign=\"middle\" class=\"youhZSQ borTableR\" style='border-right:1px solid #787878;'><img src=\"/Images/Shopping/gwlc_shop__r11_c13.gif\" width=\"12\" height=\"12\" /><a href=\"" + PProductID +"\"  target=\"_blank\">点击查看赠品大图</a></td></tr>";

                }
                 // The script is added once after all rows and only when at least one rule
                 // matched, so the client element with id APITr is shown only when rows exist.
                 // With no rules the method returns an empty string.
                 str += "<script>document.getElementById(\"APITr\").style.display=\"block\";</script>";
            }
            return str;
        }

        /// <summary>
        /// 获取前端优惠买赠活动
        /// </summary>
        /// <param name="ProductList"></param>
        /// <param name="Login"></param>
        /// <param name="getAPIData"></param>
        /// <returns></returns>
        public static string WebRulesList(Product[] ProductList, LoginInfo Login, string getAPIData)
        {
            StringBuilder sbl = new StringBuilder();
            int Select = -1;
            // With no applicable rules the builder stays empty, so the caller gets an empty string
            // and not an empty root element.
            Rules[] Rulelist = Sp.getRulesList(ProductList, Login);

            if (Rulelist != null && Rulelist.Length > 0)
            {
                sbl.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>\n");
                sbl.Append("<root>\n");

                string[] GetAPIData = null;
                // getAPIData holds earlier gift choices. Entries are split on "[@]", and each
                // entry is a rule ID and a count split on "[$]". Each entry needs its "[$]" part,
                // because index 1 is read below.
                if(getAPIData != "")GetAPIData=StringOper.SplitMulti(getAPIData, "[@]");

                for (int i = 0; i < Rulelist.Length; i++)
                {
                    // Only non-optional rules are listed here. Optional rules are collected
                    // separately by NoLagessData.
                    if (Rulelist[i].IsOptional == false)
                    {
                        // All gift rows of the rule are loaded. A rule with no gift rows adds
                        // nothing to the XML.
                        DataTable DT_Product_Largess = DBOper.SP_Rules_Largess.Select("RulesID=" + Rulelist[i].RuelsID);

                        Product_Largess_Row P_L_R = new Product_Largess_Row();

                        if (DT_Product_Largess != null && DT_Product_Largess.Rows.Count > 0)
                        {
                            string GetSelectCount = "";
                            if (GetAPIData != null && GetAPIData.Length > 0)
                            {
                                // The loop has no break, so when several entries carry the same
                                // rule ID the last one wins. Example: "4[$]2[@]4[$]5" gives
                                // GetSelectCount "5" for rule 4.
                                for (int j = 0; j < GetAPIData.Length; j++)
                                {
                                    string[] Count_Con = StringOper.SplitMulti(GetAPIData[j], "[$]");
                                    if (Count_Con[0] == Rulelist[i].RuelsID.ToString())
                                    {
                                        GetSelectCount=Count_Con[1];
                                    }
                                }
                            }
                            // Every gift row is wrapped so that get_Rules_Row can render the
                            // rule's whole gift set, together with the matched count and the raw
                            // choice string.
                            Product_Largess_Row[] PL_Row = new Product_Largess_Row[DT_Product_Largess.Rows.Count];

                            for (int K = 0; K < DT_Product_Largess.Rows.Count; K++)
                            {
                                P_L_R = new Product_Largess_Row(DT_Product_Largess.Rows[K]);
                                PL_Row[K] = P_L_R;
                            }
                                sbl.Append(get_Rules_Row(PL_Row, Rulelist[i], GetSelectCount,getAPIData));
                        }
                    }
                }

                sbl.Append("</root>\n");

            }

            return sbl.ToString();
        }

        /// <summary>
        /// 检测CheckBOX的厦门你是否被选择
        /// </summary>
        /// <param name="Checkbox"></param>
        /// <param name="Selectvalue"></param>
        /// <returns></returns>
        public static bool CheckSelectRules(string Checkbox,string Selectvalue)
        {
            bool Selected = false;
            // Selectvalue must exactly match one of the comma-separated entries of Checkbox, case
            // included. If either argument is empty the result is false. Example: ("3,5,8", "5")
            // is true and ("3,5,8", "58") is false.
            if (Checkbox != "" && Selectvalue != "")
            {
                string[] Checkboxs = StringOper.SplitMulti(Checkbox, ",");
                for (int i = 0; i < Checkboxs.Length; i++)
                {
                    if (Selectvalue == Checkboxs[i])
                    {
                        Selected = true;
                    }
                }
            }
            return Selected;
        }

        /// <summary>
        /// 打包被勾选数量的赠品ProductID
        /// </summary>
        /// <param name="Selectvalue"></param>
        /// <returns></returns>
        public static string CotrodCheckSelectRules(string Selectvalue)
        {
            string Backstr = "";
            if (Selectvalue != "")
            {
                // Repeated gift values inside each rule entry are collapsed into value|count
                // pairs. Example: "5[$]A,A,B" becomes "5$A|2,B|1". The output uses the bare
                // separators "@", "$" and "|" instead of the bracketed ones parsed on input.
                string[] aSelect = StringOper.SplitMulti(Selectvalue, "[@]");
                for (int K = 0; K < aSelect.Length; K++)
                {
                    string[] aSplit = StringOper.SplitMulti(aSelect[K], "[$]");
                    string Selvalues = "";
                    // Values are compared as whole strings, including any "[|]" suffix, but only
                    // the part before "[|]" is written out.
                    string[] aSelectValue = StringOper.SplitMulti(aSplit[1], ",");
                    // SelectChecked holds values already counted for this entry, so later copies
                    // are skipped instead of producing duplicate pairs.
                    string SelectChecked = "";
                    for (int j = 0; j < aSelectValue.Length; j++)
                    {
                        string[] nownumber = StringOper.SplitMulti(aSelectValue[j], "[|]");
                        int counter = 1;

                        // The first value is never skipped because SelectChecked starts empty.
                        // That is also why the first pair written always carries the rule ID
                        // prefix.
                        if (!CheckSelectRules(SelectChecked, aSelectValue[j]))
                        {
                          
                        for (int i = 0; i < aSelectValue.Length; i++)
                        {
                            // Only later positions are counted (j<i). Each copy after the first
                            // adds one to counter and is recorded in SelectChecked. With A,A,A the
                            // first pass gives A|3 and the other two positions are skipped.
                            if (aSelectValue[j] == aSelectValue[i] && j!=i && j<i)
                            {
                                
                                counter = counter + 1;
                                if (SelectChecked != "")
                                {
                                    SelectChecked = SelectChecked + "," + aSelectValue[i];
                                }
                                else
                                {
                                    SelectChecked = aSelectValue[i];
                                }

                            }
                        }
                        if (Selvalues != "")
                        {
                            Selvalues = Selvalues + "," + nownumber[0] + "|" + counter;
                        }
                        else
                        {
                            // The first pair of an entry gets the rule ID and "$" in front. Later
                            // pairs are joined with commas.
                            Selvalues = aSplit[0] + "$" + nownumber[0] + "|" + counter;
                        }
                        }
                    }
                    
                    // Entries are joined with "@" and keep the order of the input.
                    if (Backstr != "")
                    {
                        Backstr = Backstr + "@" + Selvalues;
                    }
                    else
                    {
                        Backstr = Selvalues;
                    }
                }
            }
            return Backstr;
        }

        /// <summary>
        /// 获取一个多个赠品的二维数组
        /// </summary>
        /// <param name="Product_Largess">传参的值0101-1值3</param>
        /// <param name="RulesIDs">被选中的赠品规则值"1,2,4"</param>
        /// <returns>一个二维的数组Product_Largess[,]</returns>
        public static ArrayList RetArrayList(string Product_Largess, string RulesIDs,string Product_SelectedCount)
        {
            ArrayList Arrays = new ArrayList();
            // The gift string is wrapped and turned into a code list, which is used to fetch a
            // product table. Select_Product_Info maps each chosen product code to a ProductID
            // through this table.
            Selnotec.www.Rules.Product.Product_Largess rwp = new Selnotec.www.Rules.Product.Product_Largess(Product_Largess);
            string GetAlllagessCodes = new Shopping_Car().GetNonDataClothesCodes(rwp);
            // This lookup runs before the emptiness checks below, so it happens even when no gift
            // string was passed.
            DataTable dt = Selnotec.www.DatasInfo.Proc.Select.get_non_data_fororder(GetAlllagessCodes, "0101");


            if (Product_Largess != "")
            {
                // Both strings must be non-empty. Otherwise an empty ArrayList is returned.
                if (Product_Largess != "" && RulesIDs != "")
                {
                    string[] Product_Largesss = StringOper.SplitMulti(Product_Largess, "[@]");
                    string[] arrRules = StringOper.SplitMulti(RulesIDs, ",");
                    // The result follows the order of RulesIDs, not the order of the gift string.
                    // Each rule ID takes only the first gift entry whose ID matches after
                    // trimming. A rule ID listed twice adds that entry twice, and an ID with no
                    // entry adds nothing.
                    for (int j = 0; j < arrRules.Length; j++)
                    {
                        for (int i = 0; i < Product_Largesss.Length; i++)
                        {
                            string[] Lg_Row = StringOper.SplitMulti(Product_Largesss[i], "[$]");
                            if (arrRules[j].Trim() == Lg_Row[0].Trim())
                            {
                                // Each element added is a Product_Largess[] array, and EditArray
                                // and CheckProduct cast it back to that type.
                                Arrays.Add(Select_Product_Info(Product_Largesss[i], dt));
                                break;
                            }
                        }
                    }
                }
            }
            return Arrays;
        }

        /// <summary>
        /// 转换arraylist中内容为Product
        /// </summary>
        /// <param name="Arrays"></param>
        /// <returns></returns>
        public static void EditArray(ArrayList Arrays,ref Product[] ProducyObject)
        {
            // Every gift from every array in Arrays is appended to ProducyObject as a cart Product
            // with ProductAtt 3. Because the parameter is ref, the caller sees the enlarged array.
            // ProducyObject must not be null, since its Length is read first.
            int IntProducyObjectLength = ProducyObject.Length;
            if (Arrays!=null && Arrays.Count>0)
            {
                for (int i = 0; i < Arrays.Count; i++)
                {
                    // Each element must be a Product_Largess[] array as built by RetArrayList, or
                    // the cast throws.
                    Product_Largess[] pl = (Product_Largess[])Arrays[i];
                    for (int j = 0; j < pl.Length; j++)
                    {
                        // This local named Sp hides the static engine field of the same name
                        // inside the loop.
                        Product Sp = new Product();
                        Sp.ProductID = pl[j].ProductID;
                        Sp.Qty = pl[j].Qty;                       
                        Sp.ProductAtt = 3;
                        // The array grows by one slot for each gift. Example: a 2-item cart plus
                        // arrays of 1 and 2 gifts ends with 5 items, with the gifts at indexes 2
                        // to 4.
                        Array.Resize(ref ProducyObject, IntProducyObjectLength + 1);
                        ProducyObject[IntProducyObjectLength] = Sp;
                        IntProducyObjectLength++;
                    }
                }
            }           
        }

        /// <summary>
        /// 检测用返回后检测结果
        /// </summary>
        /// <param name="Product"></param>
        /// <returns></returns>
        public static string CheckProduct(ArrayList Product)
        {
            string strProduct = "";
            // Each gift is flattened to "Price,Qty,ProductID,GroupInt" and gifts are joined with
            // "$". Example: two gifts give "10,1,C1,2$0,2,C2,2". Null or empty input gives an
            // empty string.
            if (Product != null && Product.Count > 0)
            {
                for (int i = 0; i < Product.Count; i++)
                {
                    // Elements must be Product_Largess[] arrays, as produced by RetArrayList.
                    Product_Largess[] pl = (Product_Largess[])Product[i];
                    for (int j = 0; j < pl.Length; j++)
                    {
                        if (strProduct != "")
                        {
                            strProduct = strProduct + "$" + pl[j].Price + "," + pl[j].Qty + "," + pl[j].ProductID + "," + pl[j].GroupInt;
                        }
                        else
                        {
                            strProduct = strProduct + pl[j].Price + "," + pl[j].Qty + "," + pl[j].ProductID + "," + pl[j].GroupInt;
                        }
                       
                    }
                }
            }
            return strProduct;
        }

        /// <summary>
        /// 检测用返回后检测结果
        /// </summary>
        /// <param name="Product"></param>
        /// <returns></returns>
        public static string CheckProducts(Product[] Product)
        {
            string strProduct = "";
            // The format matches CheckProduct, but the fourth field is ProductAtt, so gifts
            // appended by EditArray show 3 there.
            if (Product != null && Product.Length > 0)
            {
                for (int i = 0; i < Product.Length; i++)
                {
                    if (strProduct != "")
                    {
                        strProduct = strProduct + "$" + Product[i].Price + "," + Product[i].Qty + "," + Product[i].ProductID + "," + Product[i].ProductAtt;
                    }
                    else
                    {
                        strProduct = strProduct + Product[i].Price + "," + Product[i].Qty + "," + Product[i].ProductID + "," + Product[i].ProductAtt;
                    }
                }
            }
            return strProduct;
        }

        /// <summary>
        /// 获取当前被选中的RulesID那条数据的ProductCode
        /// </summary>
        /// <param name="RulesIDs"></param>
        /// <param name="table"></param>
        /// <returns></returns>
        public static Product_Largess[] Select_Product_Info(string RulesIDs, DataTable table)
        {
            // Despite its name, the argument is one gift entry: a rule ID, then "[$]", then
            // comma-separated product codes, each optionally followed by "[|]" and a quantity.
            string[] Product_LargessS = StringOper.SplitMulti(RulesIDs, "[$]");
            // These are the allowed gifts of that rule. When there are none, the returned array is
            // empty.
            Product_Largess_Row[] lgs = Selnotec.www.Rules.Shopping.API.getSelect_Largess(Convert.ToInt32(Product_LargessS[0]));

            string[] ProductCodes = StringOper.SplitMulti(Product_LargessS[1], ",");
            // The array is sized to the number of codes. Codes that match no gift of the rule
            // leave slots unfilled at the end, and those are dropped before it is returned.
            Product_Largess[] pls = new Product_Largess[ProductCodes.Length];

            if (lgs != null && lgs.Length > 0)
            {
                int New_plIndex = 0;
                for (int i = 0; i < ProductCodes.Length; i++)
                {
                    string[] ProductCodeStr = StringOper.SplitMulti(ProductCodes[i], "[|]");
                    for (int j = 0; j < lgs.Length; j++)
                    {
                        // The code is resolved to a ProductID through the table from RetArrayList,
                        // with single quotes doubled for the filter expression. A code with no row
                        // yields an empty ProductID. The lookup does not depend on j, so it is
                        // repeated for each gift compared.
                        DataRow[] drArr = table.Select("ProductCode='" + ProductCodeStr[0].Replace("'", "''") + "'");
                        string strProductID = drArr.Length > 0 ? drArr[0]["ProductID"].ToString() : "";
                        // The first gift of the rule with the same ProductID wins, and the break
                        // stops further comparison for this code.
                        if (lgs[j].ProductID == strProductID)
                        {
                            Product_Largess Product_LargessObject = new Product_Largess();
                            // The stored ProductID is the product code taken from the input, not
                            // the ProductID read from the table.
                            Product_LargessObject.ProductID = ProductCodeStr[0].ToString();
                            Product_LargessObject.GroupInt = lgs[j].GroupInt;
                            Product_LargessObject.Price = lgs[j].Price;
                            if (ProductCodeStr.Length > 1)
                            {
                                // A quantity below 1 throws ArgumentOutOfRangeException, a
                                // non-numeric one makes Convert throw, and a missing one means 1.
                                // Example: "C1[|]2,C2" gives quantities 2 and 1 when both codes
                                // match a gift.
                                int LargessQty = Convert.ToInt32(ProductCodeStr[1]);
                                if (LargessQty < 1)
                                {
                                    throw new ArgumentOutOfRangeException("RulesIDs");
                                }
                                Product_LargessObject.Qty = LargessQty;
                            }
                            else
                            {
                                Product_LargessObject.Qty = 1;
                            }
                            pls[New_plIndex] = Product_LargessObject;
                            New_plIndex++;
                            break;
                        }
                    }
                }
                
            }
            return Array.FindAll(pls, pl => pl != null);
        }

        /// <summary>
        /// 代码临时调用方法
        /// </summary>
        /// <param name="APICart"></param>
        /// <returns></returns>
        public static string RulseSelect(string APICart)
        {
            string backresult = "";
            // The rule ID before "[$]" in each "[@]" entry is collected into a comma list, the
            // RulesIDs format that RetArrayList and the engine calls take. Example:
            // "1[$]A,B[@]4[$]C" gives "1,4". Empty input gives an empty string.
            if (APICart != "")
            {
                string[] Selects = StringOper.SplitMulti(APICart, "[@]");
                for (int i = 0; i < Selects.Length; i++)
                {
                    string[] GetArray = StringOper.SplitMulti(Selects[i], "[$]");
                    if (backresult != "")
                    {
                        backresult = backresult + "," + GetArray[0];
                    }
                    else
                    {
                        backresult = backresult + GetArray[0];
                    }
                }
            }
            return backresult;
        }

        /// <summary>
        /// 顾客服务YB300加赠引用这段代码
        /// </summary>
        /// <param name="NewMoney"></param>
        /// <returns></returns>
        public static string API_WebRulesListS(double NewMoney)
        {
             string backStr = "";

             // The fixed gift row is produced only while the current time is before
             // Config.Order199Price. After that the result is empty.
             if (DateTime.Now < Config.Order199Price)
             {
                 backStr = backStr + "<tr><td width=\"329\" height=\"80\" align=\"center\" class=\"borTableL STYLE5\">购买精选3件套加一元送POLOT恤(米白/浅黄)/圆领衫</td>";
                 backStr = backStr + "<td width=\"150\" height=\"80\" align=\"center\" class=\"borTableC youhZSQ\"><img src='http://images.shop.example/product/1/A/1/1A11101/small/2008_8_29_11_20_17_4559.jpg' height=\"60\"></td>";
                 backStr = backStr + "<td width=\"174\" height=\"80\" align=\"left\" valign=\"middle\" class=\"youhZSQ borTableR STYLE5\"><img src=\"/Images/Shopping/gwlc_shop__r11_c13.gif\" width=\"12\" height=\"12\" /><a href=\"http://images.shop.example/product/1/A/1/1A11101/small/2008_8_29_11_20_17_4559.jpg\"  target=\"_blank\">点击查看赠品大图</a></td></tr>";
                 // The script shows the element with id APITr, as WebRulesListelse does.
                 backStr = backStr + "<script>document.getElementById(\"APITr\").style.display=\"block\";</script>";
             }
             
             return backStr;
        }

        /// <summary>
        /// 页面订单最下面的提示
        /// </summary>
        /// <param name="NewMoney"></param>
        /// <returns></returns>
        public static string API_WebRulesListS_Eles(double NewMoney)
        {
            string backStr = "";

            // The time check and row match API_WebRulesListS, except that the middle cell uses
            // borTableC and a fourth cell adds a button that calls the page's API300Contrued
            // function on click.
            if (DateTime.Now < Config.Order199Price)
            {
                backStr = backStr + "<tr><td width=\"329\" height=\"80\" align=\"center\" class=\"borTableL STYLE5\">购买精选3件套加一元送POLOT恤(米白/浅黄)/圆领衫</td>";
                backStr = backStr + "<td width=\"150\" height=\"80\" align=\"center\" class=\"borTableC youhZSQ\"><img src='http://images.shop.example/product/1/A/1/1A11101/small/2008_8_29_11_20_17_4559.jpg' height=\"60\"></td>";
                backStr = backStr + "<td width=\"174\" height=\"80\" align=\"left\" valign=\"middle\" class=\"youhZSQ borTableC STYLE5\"><img src=\"/Images/Shopping/gwlc_shop__r11_c13.gif\" width=\"12\" height=\"12\" /> <a href=\"http://images.shop.example/product/1/A/1/1A11101/small/2008_8_29_11_20_17_4559.jpg\" target=\"_blank\">点击查看赠品大图</a></td>";
                backStr = backStr + "<td width=\"167\" align=\"left\" valign=\"middle\" class=\"youhZSQ borTableR STYLE5\"><img src=\"/Images/Shopping/button_fjgwc.gif\" width=\"79\" height=\"21\" id=\"api300\"  onclick=\"API300Contrued()\" /></td></tr>";
                backStr = backStr + "<script>document.getElementById(\"APITr\").style.display=\"block\";</script>";
            }
            return backStr;
        }

        /// <summary>
        /// 统一传入两个字符串做一个统一的Set
        /// </summary>
        /// <param name="Rulsestring"></param>
        /// <returns></returns>
        public static string Editstring(string Rulsestring)
        {
            string backstring = "";
            // Repeated codes inside each rule entry are merged and their quantities summed, with a
            // value that has no quantity counting as 1. Example: values A|2, B, A give
            // "ID$A|3,B|1". Unlike CotrodCheckSelectRules, the quantity suffix is added up instead
            // of counting copies.
            if (Rulsestring != "")
            {
                string[] arrRuls = StringOper.SplitMulti(Rulsestring, "[@]");
                for (int i = 0; i < arrRuls.Length; i++)
                {
                    if (backstring != "")
                    {
                        backstring = backstring + "@";
                    }
                    string[] secrules = StringOper.SplitMulti(arrRuls[i], "[$]");
                    // Values inside an entry are split on "[,]" here, while the other methods in
                    // this class split on a plain comma.
                    string[] secondrules = StringOper.SplitMulti(secrules[1], "[,]");
                    backstring = backstring + secrules[0] + "$";
                    string strset = "";
                    // strset lists, as a comma-separated string read by checkIssame, the indexes
                    // already merged into an earlier value. insetstatic builds the code|count
                    // pairs of this entry.
                    string insetstatic = "";

                    for (int j = 0; j < secondrules.Length; j++)
                    {
                        // Index 0 always passes checkIssame. Index 0 is also never recorded,
                        // because K starts at j+1.
                        if (checkIssame(j, strset))
                        {
                            string[] secondth = StringOper.SplitMulti(secondrules[j], "[|]");
                            int counter = 1;
                            if (secondth.Length > 1)
                            {
                                counter = Convert.ToInt32(secondth[1]);
                            }

                            if (insetstatic != "")
                            {
                                insetstatic = insetstatic + "," + secondth[0];
                            }
                            else
                            {
                                insetstatic = insetstatic + secondth[0];
                            }

                            // Later positions are scanned for the same code, adding their quantity
                            // or 1, and their indexes are recorded so the outer loop skips them.
                            for (int K = j + 1; K < secondrules.Length; K++)
                            {
                                if (checkIssame(K, strset))
                                {
                                    string[] nextnumber = StringOper.SplitMulti(secondrules[K], "[|]");

                                    if (secondth[0] == nextnumber[0])
                                    {
                                        if (nextnumber.Length > 1)
                                        {
                                            // A non-numeric quantity makes Convert.ToInt32 throw
                                            // FormatException.
                                            counter = counter + Convert.ToInt32(nextnumber[1]);
                                        }
                                        else
                                        {
                                            counter = counter + 1;
                                        }

                                        if (strset != "")
                                        {
                                            strset = strset + "," + K.ToString();
                                        }
                                        else
                                        {
                                            strset = K.ToString();
                                        }
                                    }
                                }
                            }
                            // The total is written after the scan, so each distinct code appears
                            // once with its summed count.
                            insetstatic = insetstatic + "|" + counter;

                        }
                        
                    }
                    backstring = backstring + insetstatic;
                }
            }

            return backstring;
        }

        /// <summary>
        /// 检查这个人是否之前重复了
        /// </summary>
        /// <param name="j"></param>
        /// <param name="intobj"></param>
        /// <returns></returns>
        public static bool checkIssame(int j ,string intobj)
        {
            bool IsContrue = true;
            // The result is false only when j is above 0 and appears in the comma-separated index
            // list intobj. Index 0 or an empty list always gives true. Example: (2, "2,5") is
            // false and (3, "2,5") is true. Each list entry must parse as an integer.
            if (j > 0 && intobj != "")
            {
                string[] arr = Selnotec.PMethod.StringOper.SplitMulti(intobj, ",");
                for (int i = 0; i < arr.Length; i++)
                {
                    if (j == Convert.ToInt32(arr[i]))
                    {
                        IsContrue = false;
                        break;
                    }
                }
            }

            return IsContrue;
        }

        /// <summary>
        /// 顾客下单的时候返回必须赠送的活动
        /// </summary>
        /// <param name="Login"></param>
        /// <returns></returns>
        public static List<NoLagessstruct> NoLagessData(Product[] ProductList, LoginInfo Login)
        {
            List<NoLagessstruct> returnobject = new List<NoLagessstruct>();
            // This is the counterpart of WebRulesList: only optional rules are collected here,
            // each with its gift rows and a required count.
            Selnotec.SalePromotion.StaticClass.Rules[] Rulelist = Sp.getRulesList(ProductList, Login);

            if (Rulelist != null && Rulelist.Length > 0)
            {
                for (int i = 0; i < Rulelist.Length; i++)
                {
                    if (Rulelist[i].IsOptional)
                    {
                        NoLagessstruct tmpnolagess=new NoLagessstruct();
                        tmpnolagess.RulseID=Rulelist[i].RuelsID;
                        tmpnolagess.IsOptional=Rulelist[i].IsOptional;
                        Selnotec.SalePromotion.StaticClass.Product_Largess_Row[] plarr=Sp.getSelect_Largess(Rulelist[i].RuelsID);
                        // Lagess is set only when the engine returns gift rows. Otherwise it keeps
                        // whatever NoLagessstruct initializes it to.
                        if(plarr!=null && plarr.Length>0)tmpnolagess.Lagess=plarr;
                        // Count is at least 1. A SelectedCount of 0 or below gives 1, and 3 stays
                        // 3.
                        tmpnolagess.Count=Rulelist[i].SelectedCount>1?Rulelist[i].SelectedCount:1;

                        returnobject.Add(tmpnolagess);
                    }
                }
            }

            return returnobject;
        }
    }
}
