/*
 * Keeps a per-rule list of gift products with quantities, loaded from a delimited string and
 * written back in the same layout. Each constructor parses Cookie through GetProductLargess into
 * thisLargess. AddLargess and Dellargess then raise or lower quantities, creating or dropping rule
 * entries as needed. GerRuleIDsAndClothesCodes and GetLargessstring write the list as
 * RulesID$ProductID|Qty,... entries joined by @, and GerRuleIDs lists only the rule numbers.
 * Because Largess and LargessProduct are structs, quantity changes are made on copies and stored
 * back by index.
 */
namespace Selnotec.www.Rules.Product
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Selnotec.PMethod;
    using Selnotec.www.Rules.Shopping;

    public class Product_Largess
    {
        /// <summary>
        /// Only GetProductLargess appends parsed entries, so calling it a second time adds
        /// duplicate entries.
        /// </summary>
        private List<Largess> thisLargess = new List<Largess>();
        /// <summary>
        /// Read only by GetProductLargess, so assigning it after construction does not reload the
        /// list.
        /// </summary>
        public string Cookie;
        /// <summary>
        /// Set only by GetLargessstring, so it stays empty until that runs and does not follow
        /// later list changes.
        /// </summary>
        public string Largessstring = string.Empty;

        /// <summary>
        /// Cookie is null here, so the list starts empty.
        /// </summary>
        public Product_Largess()
        {
            this.GetProductLargess();
        }

        public Product_Largess(string str)
        {
            this.Cookie = str;
            this.GetProductLargess();
        }

        /// <summary>
        /// Adds one unit of ProductID under RulesID. An existing product's Qty rises by one, and a
        /// new product under a known rule starts at 1. An unknown rule gets a new entry whose
        /// IsOptional comes from isOptional, which is ignored for known rules. Example: with rule 5
        /// holding A:2, AddLargess(5, "A", false) gives A:3, AddLargess(5, "C", false) appends C:1,
        /// and AddLargess(9, "D", true) adds optional rule 9 with D:1.
        /// </summary>
        public void AddLargess(int RulesID, string ProductID, bool isOptional)
        {
            bool flag = false;
            if ((this.thisLargess != null) && (this.thisLargess.Count > 0))
            {
                int index = 0;
                while (index < this.thisLargess.Count)
                {
                    LargessProduct product;
                    if (RulesID == this.thisLargess[index].RulesID)
                    {
                        int num2 = 0;
                        while (num2 < this.thisLargess[index].Product.Count)
                        {
                            // product is a struct copy, so the incremented value must be written
                            // back by index, or the list keeps the old Qty.
                            product = this.thisLargess[index].Product[num2];
                            if (this.thisLargess[index].Product[num2].ProductID == ProductID)
                            {
                                product.Qty++;
                                flag = true;
                                this.thisLargess[index].Product[num2] = product;
                                break;
                            }
                            num2++;
                        }
                        if (!flag)
                        {
                            // The product list is a shared reference, so adding to it updates the
                            // stored entry without a write-back.
                            product = new LargessProduct {
                                ProductID = ProductID,
                                Qty = 1
                            };
                            this.thisLargess[index].Product.Add(product);
                            flag = true;
                            break;
                        }
                    }
                    index++;
                }
            }
            // Reached when the list is empty or no entry has this RulesID.
            if (!flag)
            {
                Largess item = new Largess {
                    Product = new List<LargessProduct>(),
                    RulesID = RulesID,
                    IsOptional = isOptional
                };
                LargessProduct product2 = new LargessProduct {
                    ProductID = ProductID,
                    Qty = 1
                };
                item.Product.Add(product2);
                this.thisLargess.Add(item);
            }
        }

        /// <summary>
        /// Removes one unit of ProductID under RulesID. A Qty above 1 is decremented and stored
        /// back, a Qty of 1 or less removes the product, and a rule left with no products is
        /// removed. Unknown rules or products change nothing. Example: A:2 becomes A:1, and a
        /// second call removes A and, if A was the last product, the rule itself.
        /// </summary>
        public void Dellargess(int RulesID, string ProductID)
        {
            if ((this.thisLargess != null) && (this.thisLargess.Count > 0))
            {
                for (int i = 0; i < this.thisLargess.Count; i++)
                {
                    if (RulesID == this.thisLargess[i].RulesID)
                    {
                        int index = 0;
                        while (index < this.thisLargess[i].Product.Count)
                        {
                            LargessProduct item = this.thisLargess[i].Product[index];
                            if (item.ProductID == ProductID)
                            {
                                if (item.Qty > 1)
                                {
                                    item.Qty--;
                                }
                                else
                                {
                                    // Remove compares structs by value, so it drops the first
                                    // element with equal ProductID and Qty.
                                    this.thisLargess[i].Product.Remove(item);
                                    break;
                                }
                                this.thisLargess[i].Product[index] = item;
                                break;
                            }
                            index++;
                        }
                        if (this.thisLargess[i].Product.Count < 1)
                        {
                            this.thisLargess.Remove(this.thisLargess[i]);
                        }
                    }
                }
            }
        }

        public void EditLargess()
        {
        }

        /// <summary>
        /// Builds the same layout as GetLargessstring, then passes it through API.Editstring. For
        /// example, rule 5 with A:2 and B:0 plus rule 7 with C:1 gives "5$A|2,B|0@7$C|1". An empty
        /// list returns an empty string without that call.
        /// </summary>
        public string GerRuleIDsAndClothesCodes()
        {
            string str = string.Empty;
            foreach (Largess largess in this.thisLargess)
            {
                if (!string.IsNullOrEmpty(str))
                {
                    str = str + "@";
                }
                str = str + largess.RulesID + "$";
                string str2 = "";
                foreach (LargessProduct product in largess.Product)
                {
                    if (!string.IsNullOrEmpty(str2))
                    {
                        str2 = str2 + ",";
                    }
                    str2 = str2 + product.ProductID + "|" + product.Qty;
                }
                str = str + str2;
            }
            if (!string.IsNullOrEmpty(str))
            {
                str = Selnotec.www.Rules.Shopping.API.Editstring(str);
            }
            return str;
        }

        /// <summary>
        /// Rule numbers joined by commas in list order, for example "5,7", or an empty string for
        /// an empty list.
        /// </summary>
        public string GerRuleIDs()
        {
            string str = string.Empty;
            foreach (Largess largess in this.thisLargess)
            {
                if (!string.IsNullOrEmpty(str))
                {
                    str = str + ",";
                }
                str = str + largess.RulesID;
            }
            return str;
        }

        /// <summary>
        /// Stores the serialised list in Largessstring rather than returning it, and applies no
        /// Editstring step. The first entry starts the string, later ones get an @ prefix, and
        /// products within an entry are joined by commas. A rule with no products still writes
        /// "RulesID$".
        /// </summary>
        public void GetLargessstring()
        {
            string largessstring = "";
            // Copies the field reference, so this reads the same list.
            List<Largess> thisLargess = this.thisLargess;
            if ((thisLargess != null) && (thisLargess.Count > 0))
            {
                for (int i = 0; i < thisLargess.Count; i++)
                {
                    Largess largess2 = thisLargess[i];
                    if (largessstring != "")
                    {
                        largessstring = largessstring + "@" + largess2.RulesID + "$";
                        for (int j = 0; j < largess2.Product.Count; j++)
                        {
                            if (j != 0)
                            {
                                largessstring = largessstring + "," + largess2.Product[j].ProductID + "|" + largess2.Product[j].Qty;
                            }
                            else
                            {
                                largessstring = largessstring + largess2.Product[j].ProductID + "|" + largess2.Product[j].Qty;
                            }
                        }
                    }
                    else
                    {
                        largessstring = largess2.RulesID + "$";
                        for (int j = 0; j < largess2.Product.Count; j++)
                        {
                            if (j != 0)
                            {
                                largessstring = largessstring + "," + largess2.Product[j].ProductID + "|" + largess2.Product[j].Qty;
                            }
                            else
                            {
                                largessstring = largessstring + largess2.Product[j].ProductID + "|" + largess2.Product[j].Qty;
                            }
                        }
                    }
                }
            }
            this.Largessstring = largessstring;
        }

        /// <summary>
        /// Parses Cookie into Largess entries and appends them to thisLargess, using the separators
        /// GetLargessstring writes. Example: "5$A|2,B@7$C|1" yields rule 5 with A:2 and B:0, and
        /// rule 7 with C:1. A product without a |Qty part keeps Qty 0, and an entry without $ gets
        /// an empty product list. A non-numeric rule number or quantity makes Convert.ToInt32
        /// throw.
        /// </summary>
        public void GetProductLargess()
        {
            string str = this.Cookie;
            ArrayList list = new ArrayList();
            if (!string.IsNullOrEmpty(str))
            {
                string[] strArray = StringOper.SplitMulti(str, "[@]");
                for (int i = 0; i < strArray.Length; i++)
                {
                    // IsOptional is not part of the string, so parsed entries keep false.
                    Largess largess = new Largess();
                    string[] strArray2 = StringOper.SplitMulti(strArray[i], "[$]");
                    largess.RulesID = Convert.ToInt32(strArray2[0]);
                    largess.Product = new List<LargessProduct>();
                    if (strArray2.Length > 1)
                    {
                        string[] strArray3 = StringOper.SplitMulti(strArray2[1], "[,]");
                        for (int j = 0; j < strArray3.Length; j++)
                        {
                            string[] strArray4 = StringOper.SplitMulti(strArray3[j], "[|]");
                            LargessProduct product = new LargessProduct();
                            product.ProductID = strArray4[0].ToString();
                            if (strArray4.Length > 1)
                            {
                                product.Qty = Convert.ToInt32(strArray4[1]);
                            }
                            largess.Product.Add(product);
                        }
                    }
                    list.Add(largess);
                }
            }
            // Entries are appended only after the whole string has parsed, so a parse exception
            // leaves thisLargess unchanged.
            if ((list != null) && (list.Count > 0))
            {
                for (int k = 0; k < list.Count; k++)
                {
                    this.thisLargess.Add((Largess) list[k]);
                }
            }
        }

        /// <summary>
        /// Returns the live list. Elements come back as struct copies, so a changed Qty is lost
        /// unless stored back by index, while each element's Product list is shared.
        /// </summary>
        public List<Largess> ThisLargess
        {
            get
            {
                return this.thisLargess;
            }
        }

        /// <summary>
        /// As a value type, copies share the Product list reference but hold their own RulesID and
        /// IsOptional.
        /// </summary>
        public struct Largess
        {
            private int rulesID;
            private bool isOptional;
            private List<Product_Largess.LargessProduct> product;
            public int RulesID
            {
                get
                {
                    return this.rulesID;
                }
                set
                {
                    this.rulesID = value;
                }
            }
            public bool IsOptional
            {
                get
                {
                    return this.isOptional;
                }
                set
                {
                    this.isOptional = value;
                }
            }
            public List<Product_Largess.LargessProduct> Product
            {
                get
                {
                    return this.product;
                }
                set
                {
                    this.product = value;
                }
            }
        }

        /// <summary>
        /// Value type for one product code and its count, with Qty 0 by default.
        /// </summary>
        public struct LargessProduct
        {
            private string productID;
            private int qty;
            public string ProductID
            {
                get
                {
                    return this.productID;
                }
                set
                {
                    this.productID = value;
                }
            }

            public int Qty
            {
                get
                {
                    return this.qty;
                }
                set
                {
                    this.qty = value;
                }
            }
        }
    }
}
