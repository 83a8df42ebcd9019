/*
 * Converts text to pinyin initials one character at a time. Each character is encoded to GB2312,
 * and a two-byte result is read as a 16-bit code. That code is then looked up in the letter ranges
 * of Boundaries. Characters that fall in no range are appended unchanged, including single-byte
 * ones and level-two characters.
 */
using System.Text;

namespace Selnotec.PMethod
{
    /// <summary>
    /// 汉字转拼音：每个汉字取拼音首字母（小写），其他字符原样保留。
    /// GB2312 一级汉字按拼音排序，所以由区位码落在哪个字母的区间即可得到首字母；二级汉字不按拼音排序，原样保留。
    /// </summary>
    public class PinYin
    {
        private static readonly int[] Boundaries = {
            0xB0A1, 0xB0C5, 0xB2C1, 0xB4EE, 0xB6EA, 0xB7A2, 0xB8C1, 0xB9FE, 0xBBF7, 0xBFA6, 0xC0AC, 0xC2E8,
            0xC4C3, 0xC5B6, 0xC5BE, 0xC6DA, 0xC8BB, 0xC8F6, 0xCBFA, 0xCDDA, 0xCEF4, 0xD1B9, 0xD4D1, 0xD7FA };
        private const string Letters = "abcdefghjklmnopqrstwxyz";

        public static string Convert(string text)
        {
            Encoding gb2312 = Encoding.GetEncoding("GB2312");
            StringBuilder result = new StringBuilder();
            foreach (char c in text)
            {
                byte[] bytes = gb2312.GetBytes(c.ToString());
                // Single-byte results get code 0, which lies below every range. These include
                // ASCII and the replacement byte for an unmappable character.
                int code = bytes.Length == 2 ? bytes[0] << 8 | bytes[1] : 0;
                char letter = c;
                for (int i = 0; i < Letters.Length; i++)
                {
                    // Letters[i] owns codes from Boundaries[i] up to, but not including,
                    // Boundaries[i + 1], so Boundaries needs one more entry than Letters. For
                    // example, code 0xB0C5 matches only i = 1 and gives 'b'.
                    if (code >= Boundaries[i] && code < Boundaries[i + 1])
                        letter = Letters[i];
                }
                result.Append(letter);
            }
            return result.ToString();
        }
    }
}
