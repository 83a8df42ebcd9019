namespace Selnotec.SalePromotion.StaticClass
{
    /// <summary>
    /// 检测结果：IsError 为真时 StrErrorInfo 为出错原因；
    /// 通过时 StrErrorInfo 为通过检测的规则编号（逗号分隔），未检测任何规则时为空串
    /// </summary>
    public class ErrorInfo
    {
        private bool isError = false;
        private string strErrorInfo = "";

        /// <summary>
        /// 是否出错
        /// </summary>
        public bool IsError
        {
            get { return isError; }
            set { isError = value; }
        }

        /// <summary>
        /// 出错原因，或通过检测的规则编号
        /// </summary>
        public string StrErrorInfo
        {
            get { return strErrorInfo; }
            set { strErrorInfo = value ?? ""; }
        }
    }
}
