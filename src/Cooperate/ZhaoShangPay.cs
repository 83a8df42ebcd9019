/*
 * Reports whether the visitor's WebSource cookie names the SOURCE_VALUE channel, comparing the
 * trimmed source name case-insensitively under the current culture.
 */
using System;
using Selnotec.www.Rules.Shopping;

namespace Selnotec.www.Rules.Cooperate
{
    public class ZhaoShangPay
    {

        public const string SOURCE_VALUE = "cmbsjs";

        public static bool IsZhaoShangUser()
        {
            string source = WebSourceCookie.Cookie_SplitMulti_Name().Trim();

            return String.Equals(SOURCE_VALUE, source, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
