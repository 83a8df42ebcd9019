/*
 * Carries the state of the sold-out product notice list and turns it to and from a dash-separated
 * address. SetParameter reads the query part of the current request URL, split on '-' and '/',
 * into two categories, a notice way, a display way, a flag, a page and a record count. It derives
 * the page size from the display way. GetProductSaleOutUrl writes the same fields in that order
 * under "/Product_SaleOut", and Clone makes a field-by-field copy.
 */
using System;
using System.Text;
using System.Web;

namespace Selnotec.www.Rules
{
    /// <summary>
    /// 商品卖光辅助类
    /// </summary>
    public class ProductSaleOutAssistant : ICloneable
    {
        private string m_FirstCategory;

        public string FirstCategory
        {
            get { return m_FirstCategory; }
            set { m_FirstCategory = value; }
        }
        private string m_SecondCategory;

        public string SecondCategory
        {
            get { return m_SecondCategory; }
            set { m_SecondCategory = value; }
        }
        private int m_PageIndex;

        public int PageIndex
        {
            get { return m_PageIndex; }
            set { m_PageIndex = value; }
        }
        private int m_PgaeSize;

        public int PgaeSize
        {
            get { return m_PgaeSize; }
            set { m_PgaeSize = value; }
        }
        private int m_RecordCount;

        public int RecordCount
        {
            get { return m_RecordCount; }
            set { m_RecordCount = value; }
        }

        private ENoticeWay m_NoticeWay;

        public ENoticeWay NoticeWay
        {
            get { return m_NoticeWay; }
            set { m_NoticeWay = value; }
        }

        private EDisplayWay m_DisplayWay;

        public EDisplayWay DisplayWay
        {
            get { return m_DisplayWay; }
            set { m_DisplayWay = value; }
        }

        private int m_IsVt;

        public int IsVt
        {
            get { return m_IsVt; }
            set { m_IsVt = value; }
        }

        #region ICloneable 成员

        public object Clone()
        {
            return (ProductSaleOutAssistant)this.MemberwiseClone();
        }

        #endregion

        public void SetParameter()
        {
            //此处分页特殊规则，此参数用于返回商品通知列表的分页参数
            this.PageIndex = 1;
            // These defaults are set before parsing, so a URL without a query, or with missing
            // segments, still yields page 1 and 40 rows; a display-way segment below overrides the
            // size.
            this.PgaeSize = 40;

            string strUrl = HttpContext.Current.Request.Url.ToString();

            // Unlike MultiClass, this uses the full request Url; if it has no '?', the parameter
            // string is empty and no field below is read.
            strUrl = strUrl.LastIndexOf('?') > 0 ? strUrl.Substring(strUrl.LastIndexOf('?') + 1) : "";
            if (!string.IsNullOrEmpty(strUrl))
            {
                //真实地址参数长度必须大于1防止类似地址：/Product_SaleOut-3-2部分参数丢失引起的错误
                string[] strArr = strUrl.Split('-', '/');
                if (strArr.Length > 1 && !string.IsNullOrEmpty(strArr[1]))
                    this.FirstCategory = strArr[1];
                if (strArr.Length > 2 && !string.IsNullOrEmpty(strArr[2]))
                    this.SecondCategory = strArr[2];
                // Only "0" and "2" select a specific notice way; any other non-empty text,
                // including "1", means SaleOut.
                if (strArr.Length > 3 && !string.IsNullOrEmpty(strArr[3]))
                    if (strArr[3] == "0")
                        this.NoticeWay = ENoticeWay.Receive;    //到货提醒
                    else if (strArr[3] == "2")
                        this.NoticeWay = ENoticeWay.ReNew;      //补货通知
                    else
                        this.NoticeWay = ENoticeWay.SaleOut;    //卖光通知
                // The display way fixes the page size: "0" gives the word list with 40 rows, and
                // anything else gives the image list with 5 rows.
                if (strArr.Length > 4 && !string.IsNullOrEmpty(strArr[4]))
                    if (strArr[4] == "0")
                    {
                        this.DisplayWay = EDisplayWay.Word;
                        this.PgaeSize = 40;
                    }
                    else
                    {
                        this.DisplayWay = EDisplayWay.Images;
                        this.PgaeSize = 5;
                    }
                if (strArr.Length > 5 && !string.IsNullOrEmpty(strArr[5]))
                    this.IsVt = Convert.ToInt32(strArr[5]);

                // Missing page or count segments are reset explicitly, so a previous value on this
                // instance does not survive.
                if (strArr.Length > 6 && !string.IsNullOrEmpty(strArr[6]))
                    this.PageIndex = System.Convert.ToInt32(strArr[6]);
                else
                    this.PageIndex = 1;

                if (strArr.Length > 7 && !string.IsNullOrEmpty(strArr[7]))
                    this.RecordCount = System.Convert.ToInt32(strArr[7]);
                else
                    this.RecordCount = 0;
            }
        }

        /// <summary>
        /// Every segment keeps its '-' even when empty, and IsVt is written as 1 only for exactly
        /// 1, otherwise 0. The enums are written as their integer values, so reading them back
        /// depends on how those numbers match the "0" and "2" tests in SetParameter.
        /// </summary>
        public string GetProductSaleOutUrl()
        {
            StringBuilder strBuilder = new StringBuilder();
            //格式:/Product_SaleOut-一级品类代码-二级品类代码-通知方式-展现方式-是否VT-页数-总记录数.html
            strBuilder.Append("/Product_SaleOut");
            strBuilder.Append("-");
            if (!string.IsNullOrEmpty(FirstCategory)) strBuilder.Append(this.FirstCategory).Append("-"); else strBuilder.Append("-");
            if (!string.IsNullOrEmpty(this.SecondCategory)) strBuilder.Append(SecondCategory).Append("-"); else strBuilder.Append("-");
            strBuilder.Append((int)this.NoticeWay).Append("-");
            strBuilder.Append((int)this.DisplayWay).Append("-");
            if (this.IsVt == 1)
                strBuilder.Append(1).Append("-");
            else
                strBuilder.Append(0).Append("-");

            strBuilder.Append(this.PageIndex).Append("-");
            strBuilder.Append(this.RecordCount);
            strBuilder.Append(".html");
            return strBuilder.ToString();
        }
    }
}
