/*
 * Checks a signed request string: the part before the "&paSignature=" marker is the signed data
 * and the part after it is a hex signature. The signature is verified with the RSA public key of
 * the certificate at the given path, using PKCS#1 over a SHA-1 hash. Hex2byte turns the hex text
 * into bytes, and byte2hex does the reverse.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Selnotec.www.Rules.Cooperate.PingAn
{
    /// <summary>
    /// 验签
    /// </summary>
    public class Verify
    {
        /// <summary>
        /// 验签
        /// </summary>
        /// <param name="str">请求的加密字符串</param>
        /// <param name="strpath">平安证书路径</param>
        /// <returns></returns>
        public static bool ValidationLogin(string str,string strpath)
        {
            //剔除加密的字符串
            string signData = str.Substring(0, str.IndexOf("&paSignature="));
            //剔除非加密字符
            string stradata = str.Substring(str.IndexOf("&paSignature=") + 13);

            //将字符串以UTf8格式输出为byte
            byte[] baSigData = System.Text.Encoding.UTF8.GetBytes(signData);
            // The hex must have an even length or Hex2byte throws; a missing marker has already
            // made IndexOf return -1 and Substring throw above.
            byte[] baSigHex = Hex2byte(stradata);

            //这里要获取平安输入的公钥地址，通过获取公钥来判断是否是平安数据 
            X509Certificate2 certificate2 = new X509Certificate2(strpath);

            // The cast throws InvalidCastException if the certificate's key object is not an
            // RSACryptoServiceProvider.
            RSACryptoServiceProvider rsacp = (RSACryptoServiceProvider)certificate2.PublicKey.Key;
            RSAPKCS1SignatureDeformatter rsapkcs1 = new RSAPKCS1SignatureDeformatter(rsacp);
            // This name must match the hash computed below, or verification returns false.
            rsapkcs1.SetHashAlgorithm("SHA1"); //哈希加密方法

            //按照SHA1算法加密
            SHA1Managed SHAasw = new SHA1Managed();
            byte[] bashSigData = SHAasw.ComputeHash(baSigData); //对商户签名的byte数组进行SHA验签

            //返回是否签名成功 
            return rsapkcs1.VerifySignature(bashSigData, baSigHex);
        }

        /// <summary>
        /// 16进制数组转byte
        /// </summary>
        /// <param name="hex"></param>
        /// <returns></returns>
        public static byte[] Hex2byte(string hex)
        {
            // An odd length cannot split into digit pairs, so it throws a plain Exception with no
            // message.
            if (hex.Length % 2 != 0)
            {
                throw new Exception();
            }
            char[] allhex = hex.ToCharArray();
            byte[] data = new byte[hex.Length / 2];
            int i = 0, j = 0, iRet = hex.Length;
            // i advances twice per pass, once in the body and once here, while j advances once;
            // "0aFF" gives 0x0A, then 0xFF.
            for (; i < iRet; i++, j++)
            {
                string byteString = allhex[i++] + "" + allhex[i];
                // Non-hex characters make this throw FormatException.
                Int32 bv = Convert.ToInt32(byteString, 16);
                data[j] = Convert.ToByte(bv);
            }
            return data;
        }

        /// <summary>
        /// byte转16进制数组
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        public static string byte2hex(byte[] b)
        {
            string outString = "";
            string str = "";
            for (int n = 0; n < b.Length; n++)
            {
                // "X" does not pad, so byte 10 gives "A", which the branch below turns into "0A".
                str = b[n].ToString("X");
                if (str.Length == 1)
                {
                    outString = outString + "0" + str;
                }
                else
                {
                    outString += str;
                }
            }
            return outString.ToUpper();
        }
        
    }
}
