/*
 * Produces the password digest that GiftCard stores and compares: the SHA-256 of the trimmed card
 * number followed by the password, written as 64 uppercase hex characters. Null inputs count as
 * empty, and the password itself is not trimmed.
 */
using System.Security.Cryptography;
using System.Text;

namespace Selnotec.Card
{
    /// <summary>
    /// 礼品卡密码
    /// </summary>
    public class PassWord
    {
        /// <summary>
        /// 卡密码的密文：卡号与密码相连（UTF-8）的 SHA-256，大写十六进制，64 位。
        /// 表 GiftCard.CardPass 存的就是它，GiftCard 的各验证方法也只收它
        /// </summary>
        /// <param name="CardID">卡号</param>
        /// <param name="CardPass">密码明文</param>
        public static string EncryptPW(string CardID, string CardPass)
        {
            byte[] data = Encoding.UTF8.GetBytes((CardID ?? "").Trim() + (CardPass ?? ""));
            using (SHA256 sha = SHA256.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in sha.ComputeHash(data))
                {
                    sb.Append(b.ToString("X2"));
                }
                return sb.ToString();
            }
        }
    }
}
