/*
 * Sends one GET or POST request built from a configured URL, headers and optional cookie jar, and
 * returns decoded text or raw bytes. Each public Do method builds a body, then Send runs the
 * blocking SendSync on the thread pool and turns any exception into null. SendSync follows
 * redirects itself, up to eight hops, routing each hop through ProxyUrl while reading and storing
 * cookies under the original host. Response cookies are parsed from the combined Set-Cookie header
 * by SaveCookies. Text is decoded with the charset named in Content-Type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Base.Http
{
    public enum EHttpMethod
    {
        GET,
        POST,
    }

    /// <summary>
    /// 简单的 HTTP 请求。从不向调用者抛异常：失败（网络错误、超时、非 2xx）时返回 null。
    /// 设置了环境变量 METRO_HOST_PROXY 时，https://HOST/PATH?Q 发往 $METRO_HOST_PROXY/HOST/PATH?Q，
    /// Cookie 仍按原主机取出和保存。
    /// </summary>
    public class LightHttp
    {
        public const int HTTP_TIME_OUT_LEVEL_2 = 15000;
        public const int HTTP_TIME_OUT_LEVEL_3 = 30000;

        public string Url { get; private set; }

        // 请求带上其中发往原主机的 cookie，应答的 Set-Cookie 存回这里；为 null 时不处理 cookie
        TCookies Cookies;

        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        int timeOut = HTTP_TIME_OUT_LEVEL_2;
        int rwTimeOut = HTTP_TIME_OUT_LEVEL_3;

        /// <summary>
        /// Runs once before first use. It raises the per-host connection limit, stops waiting for
        /// 100-Continue before sending bodies, and adds TLS 1.2 to the allowed protocols. If the
        /// flag is rejected, the setting is left unchanged.
        /// </summary>
        static LightHttp()
        {
            ServicePointManager.DefaultConnectionLimit = 64;
            ServicePointManager.Expect100Continue = false;
            try
            {
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            }
            catch (Exception)
            {
            }
        }

        public LightHttp(string url)
        {
            Url = url;
        }

        /// <summary>
        /// The timeout for getting the response, in milliseconds. SetRWTimeOut bounds each stream
        /// read or write. Both apply to every redirect hop.
        /// </summary>
        public void SetTimeOut(int ms)
        {
            timeOut = ms;
        }

        public void SetRWTimeOut(int ms)
        {
            rwTimeOut = ms;
        }

        public void SetCookies(TCookies cookies)
        {
            Cookies = cookies;
        }

        /// <summary>
        /// Replaces any earlier value stored under exactly the same name. ApplyHeader maps the name
        /// to the request at send time.
        /// </summary>
        public void SetHeader(string name, string value)
        {
            headers[name] = value;
        }

        #region 请求

        public async Task<string> DoGet()
        {
            var reply = await Send("GET", null, null);
            return reply == null ? null : reply.Text;
        }

        public async Task<byte[]> DoGetBytes()
        {
            var reply = await Send("GET", null, null);
            return reply?.Data;
        }

        public async Task<string> DoPostJson(Dictionary<string, object> body)
        {
            // A null body is sent as {}.
            string json = JsonConvert.SerializeObject(body ?? new Dictionary<string, object>());
            var reply = await Send("POST", "application/json; charset=utf-8", Encoding.UTF8.GetBytes(json));
            return reply == null ? null : reply.Text;
        }

        public async Task<string> DoPostForm(Dictionary<string, object> form)
        {
            // Keys and values are percent-encoded and joined as k=v pairs separated by &. A null
            // value becomes empty, so {a: 1, b: null} gives a=1&b=.
            var sb = new StringBuilder();
            if (form != null)
            {
                foreach (var pair in form)
                {
                    if (sb.Length > 0)
                        sb.Append('&');
                    sb.Append(Uri.EscapeDataString(pair.Key ?? string.Empty));
                    sb.Append('=');
                    sb.Append(Uri.EscapeDataString(pair.Value?.ToString() ?? string.Empty));
                }
            }
            var reply = await Send("POST", "application/x-www-form-urlencoded; charset=utf-8", Encoding.UTF8.GetBytes(sb.ToString()));
            return reply == null ? null : reply.Text;
        }

        #endregion

        #region 代理

        /// <summary>
        /// 按 METRO_HOST_PROXY 改写地址；未设置时原样返回
        /// </summary>
        static string ProxyUrl(string url)
        {
            string proxy = Environment.GetEnvironmentVariable("METRO_HOST_PROXY");
            if (string.IsNullOrEmpty(proxy) || string.IsNullOrEmpty(url))
                return url;
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
                return url;
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
                return url;
            return proxy.TrimEnd('/') + "/" + uri.Host + uri.PathAndQuery;
        }

        #endregion

        #region 实现

        class Reply
        {
            public byte[] Data;
            public string Charset;

            public string Text
            {
                get
                {
                    // Uses UTF-8 unless Content-Type named a charset that the runtime knows. An
                    // unknown name also falls back to UTF-8.
                    Encoding enc = Encoding.UTF8;
                    if (!string.IsNullOrEmpty(Charset))
                    {
                        try
                        {
                            enc = Encoding.GetEncoding(Charset);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    return enc.GetString(Data);
                }
            }
        }

        Task<Reply> Send(string method, string contentType, byte[] body)
        {
            // 同步请求放到线程池执行，这样 Timeout 与 ReadWriteTimeout 都生效
            return Task.Run(() =>
            {
                try
                {
                    return SendSync(method, contentType, body);
                }
                catch (Exception ex)
                {
                    GLogger.Warning($"HTTP {method} {Url} 失败: {ex.Message}");
                    return null;
                }
            });
        }

        Reply SendSync(string method, string contentType, byte[] body)
        {
            string url = Url;
            // 重定向自己跟随，这样新地址也按原主机解析并经过代理
            for (int hop = 0; hop < 8; ++hop)
            {
                // origin is the real target. Cookies are looked up and saved under its host even
                // when the request goes to the proxy.
                var origin = new Uri(url);
                var req = (HttpWebRequest)WebRequest.Create(ProxyUrl(url));
                req.Method = method;
                req.Timeout = timeOut;
                req.ReadWriteTimeout = rwTimeOut;
                req.AllowAutoRedirect = false;
                // 不复用连接: Mono 复用已被服务端关闭的连接时读取失败 (ReceiveFailure)
                req.KeepAlive = false;
                // Compressed bodies are inflated while reading, so Data holds the decoded bytes.
                req.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                foreach (var pair in headers)
                    ApplyHeader(req, pair.Key, pair.Value);
                if (Cookies != null)
                {
                    string cookie = Cookies.GetHeader(origin.Host);
                    if (cookie.Length > 0)
                        req.Headers[HttpRequestHeader.Cookie] = cookie;
                }
                if (body != null)
                {
                    // A Content-Type given through SetHeader has already been set by ApplyHeader
                    // and takes precedence over the default for this body.
                    if (!headers.ContainsKey("Content-Type"))
                        req.ContentType = contentType;
                    req.ContentLength = body.Length;
                    using (var stream = req.GetRequestStream())
                        stream.Write(body, 0, body.Length);
                }

                HttpWebResponse resp;
                try
                {
                    // GetResponse throws on non-2xx statuses. The filter takes the response out of
                    // the exception so redirects and error codes are handled below. Failures with
                    // no response propagate to Send, which returns null.
                    resp = (HttpWebResponse)req.GetResponse();
                }
                catch (WebException ex) when (ex.Response is HttpWebResponse errResp)
                {
                    resp = errResp;
                }
                using (resp)
                {
                    // Cookies from every hop are kept, including those on redirect responses, so a
                    // cookie set on a 302 is sent on the next hop.
                    SaveCookies(resp, origin.Host);
                    int code = (int)resp.StatusCode;
                    string location = resp.Headers["Location"];
                    if (code >= 300 && code < 400 && !string.IsNullOrEmpty(location))
                    {
                        url = new Uri(origin, location).ToString();
                        // Only 307 and 308 repeat the method and body. Other 3xx codes continue as
                        // a GET with no body.
                        if (code != 307 && code != 308)
                        {
                            method = "GET";
                            body = null;
                        }
                        continue;
                    }
                    // 1xx codes and 3xx responses without a Location header also end here as
                    // failures.
                    if (code < 200 || code >= 300)
                    {
                        GLogger.Warning($"HTTP {method} {url}: {code}");
                        return null;
                    }
                    using (var stream = resp.GetResponseStream())
                    using (var ms = new MemoryStream())
                    {
                        stream.CopyTo(ms);
                        return new Reply() { Data = ms.ToArray(), Charset = CharsetOf(resp.ContentType) };
                    }
                }
            }
            // Reached only when all eight hops were redirects.
            GLogger.Warning($"HTTP {Url}: 重定向过多");
            return null;
        }

        static void ApplyHeader(HttpWebRequest req, string name, string value)
        {
            // HttpWebRequest throws when restricted headers are set through Headers, so they are
            // routed to their properties. Host, Connection and Content-Length are dropped because
            // the request sets them itself.
            switch (name.ToLowerInvariant())
            {
                case "user-agent": req.UserAgent = value; break;
                case "referer": req.Referer = value; break;
                case "accept": req.Accept = value; break;
                case "content-type": req.ContentType = value; break;
                case "host":
                case "connection":
                case "content-length":
                    break;
                default: req.Headers[name] = value; break;
            }
        }

        static string CharsetOf(string contentType)
        {
            if (string.IsNullOrEmpty(contentType))
                return null;
            // For example, text/html; charset="utf-8" gives utf-8, and a Content-Type with no
            // charset gives null.
            var m = Regex.Match(contentType, @"charset\s*=\s*""?([\w\-]+)", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value : null;
        }

        // Set-Cookie 按原主机保存
        void SaveCookies(HttpWebResponse resp, string host)
        {
            if (Cookies == null)
                return;
            string raw = resp.Headers["Set-Cookie"];
            if (string.IsNullOrEmpty(raw))
                return;
            // 多个 Set-Cookie 被逗号连在一起；Expires 中的逗号要并回去
            var items = new List<string>();
            // A piece is joined back onto the previous one when that one ends in expires= followed
            // by a three-letter day name, because that is where an Expires date's own comma splits
            // it.
            foreach (var part in raw.Split(','))
            {
                if (items.Count > 0 && Regex.IsMatch(items[items.Count - 1], @"expires=\s*\w{3}$", RegexOptions.IgnoreCase))
                    items[items.Count - 1] += "," + part;
                else
                    items.Add(part);
            }
            foreach (var item in items)
            {
                var attrs = item.Split(';');
                int eq = attrs[0].IndexOf('=');
                if (eq <= 0)
                    continue;
                var c = new TCookie()
                {
                    Name = attrs[0].Substring(0, eq).Trim(),
                    Value = attrs[0].Substring(eq + 1).Trim(),
                    Domain = host,
                };
                bool expired = false;
                for (int i = 1; i < attrs.Length; ++i)
                {
                    var kv = attrs[i].Split(new[] { '=' }, 2);
                    string key = kv[0].Trim().ToLowerInvariant();
                    string val = kv.Length > 1 ? kv[1].Trim() : string.Empty;
                    if (key == "domain" && val.Length > 0)
                        c.Domain = val;
                    else if (key == "max-age" && int.TryParse(val, out int age) && age <= 0)
                        expired = true;
                }
                if (expired)
                {
                    // Removes every same-name cookie that would be sent to this host, whatever its
                    // stored domain. It locks the same list that TCookies locks.
                    lock (Cookies.Cookies)
                        Cookies.Cookies.RemoveAll(o => o.Name == c.Name && o.MatchHost(host));
                }
                else
                    Cookies.SetCookie(c);
            }
        }

        #endregion
    }
}
