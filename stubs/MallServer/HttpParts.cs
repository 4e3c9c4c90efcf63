// Request/reply helpers of the local replacement servers (MallServer).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MallServer
{
    /// <summary>
    /// One request, already split: original host, path under it, query, cookies, body.
    /// </summary>
    public class Req
    {
        public string Method;
        public string Host;
        public string Path;
        public Dictionary<string, string> Query = new Dictionary<string, string>();
        public Dictionary<string, string> Cookies = new Dictionary<string, string>();
        public string ContentType = string.Empty;
        public byte[] Body = new byte[0];

        public string BodyText => Encoding.UTF8.GetString(Body);

        public static Req From(HttpListenerRequest r)
        {
            var req = new Req();
            req.Method = r.HttpMethod.ToUpperInvariant();

            // RawUrl: /HOST/PATH?Q
            string raw = r.RawUrl ?? "/";
            string query = string.Empty;
            int q = raw.IndexOf('?');
            if (q >= 0)
            {
                query = raw.Substring(q + 1);
                raw = raw.Substring(0, q);
            }
            raw = raw.TrimStart('/');
            int slash = raw.IndexOf('/');
            req.Host = slash < 0 ? raw : raw.Substring(0, slash);
            req.Path = slash < 0 ? "/" : raw.Substring(slash);
            req.Query = ParseForm(query);

            string cookie = r.Headers["Cookie"];
            if (!string.IsNullOrEmpty(cookie))
            {
                foreach (string part in cookie.Split(';'))
                {
                    int eq = part.IndexOf('=');
                    if (eq <= 0) continue;
                    req.Cookies[part.Substring(0, eq).Trim()] = part.Substring(eq + 1).Trim();
                }
            }

            req.ContentType = r.ContentType ?? string.Empty;
            if (r.HasEntityBody)
            {
                using (var ms = new MemoryStream())
                {
                    r.InputStream.CopyTo(ms);
                    req.Body = ms.ToArray();
                }
            }
            return req;
        }

        public string Q(string key) => Query.TryGetValue(key, out var v) ? v : string.Empty;

        /// <summary>
        /// application/x-www-form-urlencoded or a query string.
        /// </summary>
        public static Dictionary<string, string> ParseForm(string text)
        {
            var map = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(text)) return map;
            foreach (string pair in text.Split('&'))
            {
                if (pair.Length == 0) continue;
                int eq = pair.IndexOf('=');
                string k = eq < 0 ? pair : pair.Substring(0, eq);
                string v = eq < 0 ? string.Empty : pair.Substring(eq + 1);
                map[Unescape(k)] = Unescape(v);
            }
            return map;
        }

        public static string Unescape(string s)
        {
            return Uri.UnescapeDataString(s.Replace('+', ' '));
        }
    }

    /// <summary>
    /// One reply: status, content type, body and Set-Cookie lines.
    /// </summary>
    public class Reply
    {
        public int Status = 200;
        public string ContentType = "text/html; charset=utf-8";
        public byte[] Body = new byte[0];
        public List<string> SetCookies = new List<string>();

        public static Reply Json(JToken json, int status = 200)
        {
            return new Reply
            {
                Status = status,
                ContentType = "application/json; charset=utf-8",
                Body = Encoding.UTF8.GetBytes(json.ToString(Formatting.None)),
            };
        }

        public static Reply Bytes(byte[] body, string contentType)
        {
            return new Reply { ContentType = contentType, Body = body };
        }

        /// <summary>
        /// A plain HTML page (no script).
        /// </summary>
        public static Reply Page(int status, string title, string bodyHtml)
        {
            string html = "<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>" + Html.Enc(title) + "</title></head>\n<body>\n<h1>"
                + Html.Enc(title) + "</h1>\n" + bodyHtml + "\n</body></html>\n";
            return new Reply { Status = status, Body = Encoding.UTF8.GetBytes(html) };
        }

        public Reply Cookie(string line)
        {
            SetCookies.Add(line);
            return this;
        }

        public void WriteTo(HttpListenerResponse resp)
        {
            resp.StatusCode = Status;
            resp.ContentType = ContentType;
            foreach (string line in SetCookies) resp.Headers.Add("Set-Cookie", line);
            resp.ContentLength64 = Body.Length;
            resp.OutputStream.Write(Body, 0, Body.Length);
            resp.OutputStream.Close();
        }
    }

    public static class Html
    {
        /// <summary>
        /// Escapes only &amp; &lt; &gt; " ' so that Chinese text stays readable in the page source.
        /// </summary>
        public static string Enc(string s)
        {
            return (s ?? string.Empty).Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&#39;");
        }

        public static string Link(string url, string text) => "<a href=\"" + Enc(url) + "\">" + Enc(text) + "</a>";

        public static string Esc(string s) => Uri.EscapeDataString(s ?? string.Empty);
    }

    public static class Util
    {
        private static readonly RandomNumberGenerator Rng = RandomNumberGenerator.Create();

        /// <summary>
        /// Random upper-case hex of n bytes.
        /// </summary>
        public static string RandHex(int bytes)
        {
            var b = new byte[bytes];
            lock (Rng) Rng.GetBytes(b);
            var sb = new StringBuilder();
            foreach (byte x in b) sb.Append(x.ToString("X2"));
            return sb.ToString();
        }

        /// <summary>
        /// Upper-case hex md5 of the UTF-8 bytes.
        /// </summary>
        public static string Md5(string text)
        {
            using (var md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
                var sb = new StringBuilder();
                foreach (byte x in hash) sb.Append(x.ToString("X2"));
                return sb.ToString();
            }
        }

        public static long NowS => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        public static long NowMs => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }
}
