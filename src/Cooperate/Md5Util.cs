/*
 * Computes lowercase hexadecimal MD5 digests of text encoded in a charset the caller names, and
 * uses GB2312 when that charset can't be used. The single-pass variant is a plain digest. The QQ
 * variant hashes the text with fkey appended, then hashes that hex result with skey appended. Both
 * variants delegate to GetMd5.
 */
namespace Selnotec.www.Rules.Cooperate {
    using System;
    using System.Security.Cryptography;
    using System.Text;
    
    
    /// <summary>
    /// Md5 辅助类
    /// </summary>
    public class Md5Util {
        
        /// <summary>
        /// 财付通请求加密
        /// </summary>
        /// <param name="encypStr">要加密的字符串</param>
        /// <param name="charset">编码格式</param>
        /// <returns>加密后的字符串</returns>
        public static string GetTenpayMd5(string encypStr, string charset) {
            return GetMd5(encypStr, charset);
        }
        
        /// <summary>
        /// qq返利请求加密 QQ返利专用的加密
        /// </summary>
        /// <param name="encypStr">要加密的字符串</param>
        /// <param name="charset">编码格式</param>
        /// <returns>加密后的字符串</returns>
        public static string GetQqFanliMd5(string encypStr, string charset, string fkey, string skey) {
            // The inner digest is the 32-character lowercase hex string of encypStr+fkey. skey is
            // appended to that string, and the combined text is hashed again in the same charset.
            return GetMd5(GetMd5((encypStr + fkey), charset) + skey, charset);
        }
        
        /// <summary>
        /// 加密方法
        /// </summary>
        /// <param name="encypStr">要加密的字符串</param>
        /// <param name="charset">编码格式</param>
        /// <returns>加密后的字符串</returns>
        public static string GetMd5(string encypStr, string charset) {
            MD5CryptoServiceProvider m5 = new MD5CryptoServiceProvider();
            byte[] inputBye;
            try {
                // Any exception here falls back to GB2312, whether it comes from resolving the
                // charset name or from encoding the text.
                inputBye = Encoding.GetEncoding(charset).GetBytes(encypStr);
            }
            catch (Exception) {
                inputBye = Encoding.GetEncoding("GB2312").GetBytes(encypStr);
            }
            byte[] outputBye = m5.ComputeHash(inputBye);
            // BitConverter yields pairs such as "0A-1B-…". Removing the dashes gives 32 hex
            // characters, and the value returned is their lowercase form.
            string retStr = BitConverter.ToString(outputBye);
            retStr = retStr.Replace("-", "").ToUpper();
            
            // 转换小写
            return retStr.ToLower();
        }
    }
}
