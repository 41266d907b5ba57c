/*
 * Stateless static helpers for a request client: a Unix-epoch millisecond timestamp, a
 * 32-character lowercase MD5 hex digest, AES-128-CBC decryption of Base64 text, DES-CBC encryption
 * to Base64, joining a sorted dictionary into "k=v&k=v" text, and a POST that goes through
 * XRequest. The methods share no state and need no call order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace ChengQuanClient.Common
{
    public class TopUtils
    {
        /// <summary>
        /// API 时间戳精确到毫秒
        /// </summary>
        /// <returns></returns>
        public static double GetAPITimeStamp()
        {
            // Blocks for at least about a millisecond, so two back-to-back calls on one thread are
            // less likely to return the same value.
            System.Threading.Thread.Sleep(1);
            DateTime dt1970 = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            // Whole milliseconds since 1970-01-01 UTC, rounded to even on a tie: 1000.6 ms gives
            // 1001 and 2.5 ms gives 2.
            double timestamp = Math.Round((DateTime.UtcNow - dt1970).TotalMilliseconds);
            return timestamp;
        }

        /// <summary>
        /// 标准MD5加密(32位小写)
        /// </summary>
        /// <param name="sourceString">要加密的字符</param>
        /// <param name="enc">编码格式</param>
        /// <returns></returns>
        public static string Md5Encrypt(string sourceString, Encoding enc = null)
        {
            if (enc == null)
                enc = Encoding.UTF8;
            byte[] hash = MD5.Create().ComputeHash(enc.GetBytes(sourceString));
            StringBuilder sb = new StringBuilder();
            foreach (Byte t in hash)
            {
                // "x" drops the leading zero (10 becomes "a"), so PadLeft turns it into "0a"; 16
                // hash bytes give 32 characters.
                sb.Append(t.ToString("x").PadLeft(2, '0'));
            }
            return sb.ToString();
        }

        /// <summary>
        /// AES解密
        /// </summary>
        /// <param name="text">需要解密的字符串</param>
        /// <param name="password">key</param>
        /// <param name="iv">iv</param>
        /// <returns>成功返回解密后的字符， 失败返回empty</returns>
        public static string AesDecrypt(string text, string password, string iv)
        {
            try
            {
                RijndaelManaged rijndaelCipher = new RijndaelManaged()
                {
                    Mode = CipherMode.CBC,
                    Padding = PaddingMode.PKCS7,
                    KeySize = 128,
                    BlockSize = 128,
                };
                byte[] encryptedData = Convert.FromBase64String(text);
                byte[] pwdBytes = Encoding.UTF8.GetBytes(password);
                // The key is always 16 bytes: a 5-byte password is followed by 11 zero bytes, and
                // a 20-byte one keeps only its first 16.
                byte[] keyBytes = new byte[16];
                int len = pwdBytes.Length;
                if (len > keyBytes.Length) len = keyBytes.Length;
                Array.Copy(pwdBytes, keyBytes, len);
                rijndaelCipher.Key = keyBytes;
                byte[] ivBytes = Encoding.UTF8.GetBytes(iv);
                // The IV is not padded, so it must be exactly 16 UTF-8 bytes or this assignment
                // throws.
                rijndaelCipher.IV = ivBytes;
                ICryptoTransform transform = rijndaelCipher.CreateDecryptor();
                byte[] plainText = transform.TransformFinalBlock(encryptedData, 0, encryptedData.Length);
                return Encoding.UTF8.GetString(plainText);
            }
            catch (Exception)
            {
                // Bad Base64, wrong key or padding, and null input all end here, so a failure
                // cannot be told apart from empty plaintext.
                return string.Empty;
            }
        }

        /// <summary>
        /// HTTP POST方式请求数据
        /// </summary>
        /// <param name="url">URL</param>
        /// <param name="param">POST的数据</param>
        /// <returns></returns>
        public static string PostHtml(string url, string param)
        {
            // A new XRequest is made for each call.
            XRequest request = new XRequest();
            return request.PostHtml(url, param);
        }

        /// <summary>
        /// 拼接参数；isUrlEncode为true时值经过URL编码(用于请求体，签名用未编码的值)
        /// </summary>
        public static string ParmLink(SortedDictionary<string, string> dic, bool isIgnoreNull = false, bool isUrlEncode = false)
        {
            StringBuilder parms = new StringBuilder();
            foreach (var kv in dic)
            {
                // Without isIgnoreNull, a null or empty value still adds "key=".
                if (isIgnoreNull && string.IsNullOrEmpty(kv.Value))
                    continue;

                // Pairs come out in the dictionary's key order; {a:"1", b:"", c:"x y"} with both
                // flags set gives "a=1&c=x+y".
                parms.Append(kv.Key + "=" + (isUrlEncode ? System.Net.WebUtility.UrlEncode(kv.Value) : kv.Value) + "&");
            }
            // Drops the trailing separator; an empty dictionary gives "".
            return parms.ToString().TrimEnd(new char[] { '&' });
        }

        public static string DesEncrypt(string input, string key)
        {
            // DES needs the key to be 8 bytes, otherwise CreateEncryptor throws.
            byte[] keys = Encoding.ASCII.GetBytes(key);
            byte[] ivs = Encoding.ASCII.GetBytes("12345678");
            var provider = new DESCryptoServiceProvider()
            {
                Mode = CipherMode.CBC,
                Padding = PaddingMode.PKCS7,
            };
            using (MemoryStream stream = new MemoryStream())
            using (CryptoStream cstream = new CryptoStream(stream, provider.CreateEncryptor(keys, ivs), CryptoStreamMode.Write))
            using (StreamWriter sw = new StreamWriter(cstream))
            {
                sw.Write(input);
                // Pushes the writer's buffered UTF-8 text into the CryptoStream; without it the
                // ciphertext would be cut short.
                sw.Flush();//必不可少
                // Writes the last PKCS7-padded block into the MemoryStream before it is read.
                cstream.FlushFinalBlock();//必不可少
                // GetBuffer can be longer than the data written, so only Length bytes are encoded.
                return Convert.ToBase64String(stream.GetBuffer(), 0, (int)stream.Length);
            }
        }
    }
}
