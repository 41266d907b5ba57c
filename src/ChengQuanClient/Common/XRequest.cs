/*
 * Sends the parameter string as a UTF-8 form POST and returns the whole response body as text. The
 * parameter string is written as given, so any encoding of its names and values has to be done
 * before the call.
 */
using System.IO;
using System.Net;
using System.Text;

namespace ChengQuanClient.Common
{
    public class XRequest
    {
        /// <summary>
        /// HTTP POST方式请求数据(application/x-www-form-urlencoded, UTF-8)，失败时抛出异常
        /// </summary>
        /// <param name="url">URL</param>
        /// <param name="param">POST的数据</param>
        /// <returns>响应内容</returns>
        public string PostHtml(string url, string param)
        {
            byte[] data = Encoding.UTF8.GetBytes(param);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded; charset=utf-8";
            // The length is the UTF-8 byte count, not the character count: a body holding one
            // Chinese character among ASCII is two bytes longer than its string length.
            request.ContentLength = data.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }
            // GetResponse throws a WebException for refused connections and for 4xx or 5xx
            // answers, so such failures reach the caller as exceptions and never as a returned
            // body.
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
