using System;
using Selnotec.www.Rules.Shopping;

namespace Selnotec.www.Rules.Cooperate
{
    /// <summary>
    /// 联盟合作通用工具类
    /// </summary>
    public class AlvavexUtil : CooperateUtil
    {
        /// <summary>
        /// 联盟SOURCE标识
        /// </summary>
        public const string SOURCE_VALUE = "cibshop";

        /// <summary>
        /// 判断当前用户是否是联盟用户
        /// </summary>
        /// <returns></returns>
        public static bool IsAlvavexUser()
        {
            // The comparison ignores case and surrounding spaces, so "ALVAVEXShop " counts as the
            // partner source.
            string strSource = WebSourceCookie.Cookie_SplitMulti_Name().Trim();

            return string.Equals(SOURCE_VALUE, strSource, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
