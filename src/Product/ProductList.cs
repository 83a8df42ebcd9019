/*
 * Turns product-list requests into a paged stored-procedure search. GetSearchParam copies a
 * MultiClass request into a SearchParamDTO and splits its comma-separated attribute text into a
 * list. Search then runs SearchProductTable, which builds twelve SqlParameters from the DTO, calls
 * N_SearchProductList.Search and writes the total count back into the DTO. Finally Style attaches
 * attribute data and converts the rows into StyleAndProductDTO objects.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Selnotec.www.DatasInfo.Proc;
using Selnotec.Services.Products.ForSale.DTO;
namespace Selnotec.www.Rules.Product
{
    public class ProductList
    {
        /// <summary>
        /// Mutates its argument: RecordCount is overwritten with the total reported by the search,
        /// so callers read the count from the DTO they passed in.
        /// </summary>
        public DataTable SearchProductTable( SearchParamDTO searchParam)
        {
            int total = 0;
            DataTable dataTable = DatasInfo.Proc.N_SearchProductList.Search(GetProductListParameter(searchParam),out total);
            searchParam.RecordCount = total;
            return dataTable;
        }

        private SqlParameter[] GetProductListParameter(SearchParamDTO searchParam)
        {

            // The values below are assigned by array index, so inserting or reordering an entry
            // here means renumbering every index. SearchWord is sized to 20 and CateList to 300
            // characters, and longer strings are cut to those sizes when sent.
            SqlParameter[] mySqlParam =
                {
                    new SqlParameter("@PCID",SqlDbType.Int,4),
                    new SqlParameter("@IndexPage",SqlDbType.Int,4),
                    new SqlParameter("@PageSize",SqlDbType.Int,4),
                    new SqlParameter("@RecordCount",SqlDbType.Int,4),
                    new SqlParameter("@OrderType",SqlDbType.Int,4),
                    new SqlParameter("@SearchWord",SqlDbType.NVarChar,20),
                    new SqlParameter("@CateList",SqlDbType.NVarChar,300),
                    new SqlParameter("@MinPrice",SqlDbType.Decimal,18),
                    new SqlParameter("@MaxPrice",SqlDbType.Decimal,18),
                    new SqlParameter("@IsDuanMa",SqlDbType.Int,4),
                    new SqlParameter("@IsClear",SqlDbType.Int,4),
                    new SqlParameter("@IsPoint",SqlDbType.Int,4)
                };
            mySqlParam[0].Value = searchParam.CategoryId;
            mySqlParam[1].Value = searchParam.PageIndex;
            mySqlParam[2].Value = searchParam.PageSize;
            // RecordCount is sent as well as received; its incoming value is whatever the DTO held
            // before the search.
            mySqlParam[3].Value = searchParam.RecordCount;
            mySqlParam[3].Direction = ParameterDirection.InputOutput;
            mySqlParam[4].Value = searchParam.SortType;
            mySqlParam[5].Value = searchParam.KeyWord;
            mySqlParam[6].Value = GetAttributeString(searchParam.Attributes);
            mySqlParam[7].Value = searchParam.MinPrice;
            mySqlParam[8].Value = searchParam.MaxPrice;
            mySqlParam[9].Value = searchParam.DuanMa;
            mySqlParam[10].Value = searchParam.Clear;
            mySqlParam[11].Value =searchParam.Point;
            return mySqlParam;
        }
        /// <summary>
        /// Appends every entry followed by a comma, so ["12", "34"] gives "12,34,"; a null or empty
        /// list gives the empty string.
        /// </summary>
        public static string GetAttributeString(List<string> attributes)
        {
            StringBuilder attributeString = new StringBuilder();
            if (attributes != null)
                foreach (var a in attributes)
                {
                    attributeString.Append(a + ",");
                }

            return attributeString.ToString();
        }


        public static SearchParamDTO GetSearchParam(MultiClass multiClass)
        {
            return new SearchParamDTO()
            {
                PageIndex = multiClass.IndexPage,
                PageSize = multiClass.PageSize,
                CategoryId = multiClass.PCID,
                Clear = multiClass.IsClear,
                Point = multiClass.IsPoint,
                DuanMa = multiClass.IsDuanMa,
                SortType = multiClass.OrderType,
                MaxPrice = multiClass.MaxPrice,
                MinPrice = multiClass.MinPrice,
                KeyWord = multiClass.KeyWord,
                ListType = multiClass.Listtype,
                Attributes = GetAttributes(multiClass.CateList)
            };
        }

        /// <summary>
        /// Splits on commas with SplitMulti and drops empty pieces, so the trailing comma written
        /// by GetAttributeString adds no entry. Null or empty input gives an empty list rather than
        /// null.
        /// </summary>
        public static List<string> GetAttributes(string strAttributes)
        {
            List<string> list = new List<string>();
            if (!string.IsNullOrEmpty(strAttributes))
            {
                string[] arr = PMethod.StringOper.SplitMulti(strAttributes, ",");
                foreach (string str in arr)
                {
                    if (!string.IsNullOrEmpty(str))
                        list.Add(str);
                }
            }
            return list;
        }

        public List<StyleAndProductDTO> Search(SearchParamDTO searchParamDTO)
        {
            Style style = new Style();
            List<StyleAndProductDTO> productList = null;
            DataTable dtPro = SearchProductTable(searchParamDTO);//第一步：查询款通过款性获取产品列表
            DataTable productAttributeTable = null;
            // Attribute data is loaded only for list type 0; for any other type
            // ConvertToStyleAndProducts receives null in its place.
            if (searchParamDTO.ListType == 0)
                productAttributeTable = style.GetProductAttribute(dtPro);//第二步 根据产品列表查询产品信息

            productList = style.ConvertToStyleAndProducts(dtPro, null, productAttributeTable);
            return productList;
        }
    }
}
