/*
 * Returns the 16-byte MD5 hash of the given bytes, creating and disposing a fresh hash object on
 * each call so no hashing state is shared.
 */
namespace Selnotec.PMethod.SafeEncrypt
{
    /// <summary>
    /// MD5 加密
    /// </summary>
    public class MD5
    {
        public static byte[] MD5Encrypt(byte[] data)
        {
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                return md5.ComputeHash(data);
            }
        }
    }
}
