using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace ECApi.DorteDex.Utilities
{
    public class MD5UtilHelper
    {
        /// <summary>
        /// 计算字符串的MD5（小写十六进制）
        /// </summary>
        public static string GetMD5(string str)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash)
                {
                    // Each byte becomes two lowercase hex digits, so the result is always 32
                    // characters.
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// 逐字符UrlEncode，编码部分转为大写
        /// </summary>
        public static string UrlEncode(string temp)
        {
            Encoding encoding = Encoding.UTF8;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < temp.Length; i++)
            {
                // A surrogate pair is encoded as one unit, and i++ skips its low half.
                string original = char.IsSurrogatePair(temp, i) ? temp.Substring(i++, 2) : temp[i].ToString();
                string encoded = HttpUtility.UrlEncode(original, encoding);
                if (original == encoded)
                    sb.Append(original);
                else
                    sb.Append(encoded.ToUpper());
            }
            return sb.ToString();
        }

        /// <summary>
        /// 将\uXXXX形式的转义还原为字符
        /// </summary>
        public static string UrlDecode(string temp)
        {
            Regex regex = new Regex(@"(?i)\\[uU]([0-9a-f]{4})");
            return regex.Replace(temp, match => ((char)Convert.ToInt32(match.Groups[1].Value, 16)).ToString());
        }
    }
}
