/*
 * Describes one HTTP request: method, URL, referrer, POST body and its encoding, proxy,
 * credentials and custom headers, plus a ResponseParse delegate that takes a ResponseEntry. The
 * constructor creates Properties and Headers, and the TryGetProperty overloads read Properties and
 * fall back to the caller's default.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace SpiderInterface
{
    public delegate void ResponseParse(ResponseEntry response);

    public class RequestEntry
    {
        /// <summary>
        /// 可以附加一些属性，别的流程通过读取这些属性可以定制化执行逻辑
        /// </summary>
        public Dictionary<string, Object> Properties { get; set; }

        /// <summary>
        /// 提交请求的时候添加一些自定义的请求头
        /// </summary>
        public Dictionary<string, string> Headers { get; set; }

        /// <summary>
        /// 请求方式
        /// </summary>
        public string Method { get; set; }

        /// <summary>
        /// 网页地址
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// 请求的HTTP referrer 
        /// </summary>
        public string Referer { get; set; }

        /// <summary>
        /// 如果提交POST请求，提交Post请求的数据
        /// </summary>
        public string PostData { get; set; }

        /// <summary>
        /// 如果是POST类型的数据，指定编码格式
        /// </summary>
        public string Encoding { get; set; }

        /// <summary>
        /// WebProxy 设置代理
        /// </summary>
        public IWebProxy WebProxy { get; set; }
        public NetworkCredential NetworkCredential { get; set; }
        public ResponseParse Parser { get; set; }

        public RequestEntry()
        {
            // Keys ignore case, so "Depth" and "depth" name one entry; a dictionary assigned later
            // through the setter uses its own comparer instead.
            Properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        public int TryGetProperty(string name, int defaultValue)
        {
            int res = 0;
            // Works on the value's text, so a stored 12 or "12" both give 12, while a missing key
            // or "abc" gives defaultValue; a stored null throws from ToString.
            if (Properties.ContainsKey(name) && int.TryParse(Properties[name].ToString(), out res))
            {
                return res;
            }
            return defaultValue;
        }

        public string TryGetProperty(string name, string defaultValue)
        {
            if (Properties.ContainsKey(name))
            {
                // Any stored object comes back as its ToString text.
                return Properties[name].ToString();
            }
            else
            {
                return defaultValue;
            }
        }
    }
}
