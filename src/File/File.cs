/*
 * Builds random strings from a fixed alphabet with a cryptographic generator, drawing one byte per
 * attempt.
 */
using System.Security.Cryptography;
using System.Text;

namespace Selnotec.www.Rules.File
{
    /// <summary>
    /// 文件与随机串的帮助方法
    /// </summary>
    public class File
    {
        private const string RANDOM_CHARS = "abcdefghijkmnpqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ23456789";

        /// <summary>
        /// 生成由字母和数字组成的随机串（不含易混的 0、O、1、l、I、o），如系统生成的密码
        /// </summary>
        /// <param name="length">长度</param>
        /// <returns>随机串</returns>
        public static string GenerateRandom(int length)
        {
            StringBuilder sb = new StringBuilder(length);
            byte[] buffer = new byte[1];
            using (RandomNumberGenerator rnd = RandomNumberGenerator.Create())
            {
                // Rejected bytes are redrawn, so the loop may draw more bytes than length. A
                // length of 0 returns an empty string, and a negative length throws in the
                // StringBuilder constructor.
                while (sb.Length < length)
                {
                    // The alphabet has 56 characters and 256 % 56 is 32. Only bytes 0–223 are kept
                    // (four full rounds of 56), and bytes 224–255 are redrawn.
                    rnd.GetBytes(buffer);
                    // 只取能整除字符数的范围，各字符机会相等
                    if (buffer[0] < 256 - 256 % RANDOM_CHARS.Length)
                        sb.Append(RANDOM_CHARS[buffer[0] % RANDOM_CHARS.Length]);
                }
            }
            return sb.ToString();
        }
    }
}
