/*
 * Turns a string into an uppercase hexadecimal digest: text to bytes, hash, then hex without
 * separators.
 */
using System;

namespace Selnotec.login.Rules
{
    /// <summary>
    /// 登录系统的公共方法
    /// </summary>
    public class Config
    {
        /// <summary>
        /// MD5密码加密：大写十六进制，与 Selnotec.www.Rules.Config.MD5StringEncrypt 相同，两边存的密码才能对上
        /// </summary>
        public static string MD5StringEncrypt(string data)
        {
            // Encoding.Default is the machine's code page, so non-ASCII input hashes differently
            // where that setting differs.
            byte[] buffer = System.Text.Encoding.Default.GetBytes(data);
            buffer = Selnotec.PMethod.SafeEncrypt.MD5.MD5Encrypt(buffer);
            // BitConverter writes bytes as "AB-01-..."; removing the dashes leaves two hex digits
            // per byte.
            return BitConverter.ToString(buffer).Replace("-", "").ToUpper();
        }
    }
}
