/*
 * Carries one HTTP response: status, URL and final URI, content type and encoding, headers, raw
 * text and download time, plus the RequestEntry that produced it. Extra values live in the
 * Properties bag, read through the indexer or the TryGetProperty overloads, which return the
 * supplied default when a key is absent. Clone builds a new entry that copies the bag and most
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace SpiderInterface
{
    public class ResponseEntry
    {
        public ResponseEntry()
        {
            // Only Properties is created here; Headers stays null until assigned, which Clone
            // checks for.
            Properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        }

        public Dictionary<string, Object> Properties { get; set; }
        /// <summary>
        /// 获取或设置 http 响应头中的编码
        /// </summary>
        public string CharacterSet { get; set; }

        /// <summary>
        /// HTTP response 的编码类型
        /// </summary>
        public string ContentEncoding { get; set; }

        /// <summary>
        /// HTTP response 的类型
        /// </summary>
        public string ContentType { get; set; }

        /// <summary>
        /// 下载的时间
        /// </summary>
        public TimeSpan DownloadTime { get; set; }

        /// <summary>
        /// HTTP response headers
        /// </summary>
        public Dictionary<string, string> Headers { get; set; }

        /// <summary>
        /// 请求方式
        /// </summary>
        public string Method { get; set; }

        /// <summary>
        /// Referer
        /// </summary>
        public string Referer { get; set; }

        /// <summary>
        /// HTTP响应的地址
        /// </summary>
        public Uri ResponseUri { get; set; }

        /// <summary>
        /// 网页返回的状态， 200，OK，301，404
        /// </summary>
        public HttpStatusCode StatusCode { get; set; }

        /// <summary>
        /// 源网页地址
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// 响应文本
        /// </summary>
        public string RawText { get; set; }
        /// <summary>
        /// 请求对象
        /// </summary>
        public RequestEntry requestInfo { get; set; }

        public object this[string name]
        {
            get
            {
                object val = null;
                if (Properties != null)
                {
                    // A missing key and a null Properties both yield null here instead of
                    // throwing.
                    Properties.TryGetValue(name, out val);
                }
                return val;
            }
            set
            {
                if (Properties == null)
                {
                    // A recreated dictionary uses the default case-sensitive comparer, unlike the
                    // constructor's.
                    Properties = new Dictionary<string, object>();
                }
                Properties[name] = value;
            }
        }

        public bool TryGetProperty(string name, bool defaultValue)
        {
            if (Properties.ContainsKey(name))
            {
                // The value must be a boxed bool; a stored string "true" throws
                // InvalidCastException.
                return (bool)(Properties[name]);
            }
            return defaultValue;
        }

        public int TryGetProperty(string name, int defaultValue)
        {
            int res = 0;
            // Parses the value's text, so a stored 5 or "5" both give 5.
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
                return Properties[name].ToString();
            }
            else
            {
                return defaultValue;
            }
        }

        public T TryGetProperty<T>(string name, T defaultValue)
        {
            if (Properties.ContainsKey(name))
            {
                // A direct cast: a boxed int read as long, or any other type mismatch, throws
                // InvalidCastException rather than returning the default.
                return (T)(Properties[name]);
            }
            else
            {
                return defaultValue;
            }
        }

        public ResponseEntry Clone()
        {
            ResponseEntry newobj = new ResponseEntry();
            if (Properties != null)
            {
                // Entries go into the copy's own case-insensitive dictionary, so adding or
                // removing keys later leaves the original alone, though the values are shared.
                foreach (KeyValuePair<string, Object> kvp in Properties)
                {
                    newobj.Properties[kvp.Key] = kvp.Value;
                }
            }
            if (Headers != null)
            {
                foreach (KeyValuePair<string, string> kvp in Headers)
                {
                    // Header pairs land in the copy's Properties, not its Headers, and overwrite a
                    // property with the same key.
                    newobj.Properties[kvp.Key] = kvp.Value;
                }
            }
            newobj.Method = this.Method;
            newobj.ContentType = this.ContentType;
            newobj.RawText = this.RawText;
            newobj.Referer = this.Referer;
            newobj.ResponseUri = this.ResponseUri;
            newobj.ContentEncoding = this.ContentEncoding;
            newobj.StatusCode = this.StatusCode;
            newobj.Url = this.Url;
            // Both entries share one Headers dictionary; DownloadTime, CharacterSet and
            // requestInfo are not copied and keep their defaults.
            newobj.Headers = this.Headers;
            return newobj;
        }
    }
}
