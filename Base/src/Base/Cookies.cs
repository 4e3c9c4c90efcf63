/*
 * Stores cookies as name, value and domain records and decides which of them go to a host.
 * TCookies is the container: SetCookie keeps one entry per name and normalized domain, GetHeader
 * builds the Cookie header for a host using MatchHost, and GetEnt and FromEnt round-trip the whole
 * container as JSON. Access is serialized by locking on the list itself, which LightHttp also
 * locks when it removes expired cookies.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;

namespace Base
{
    public class TCookie
    {
        // 为空或 .xx.com 形式；为空时对所有主机有效
        public string Domain;
        public string Name;
        public string Value;

        /// <summary>
        /// 该 cookie 是否发往 host
        /// </summary>
        internal bool MatchHost(string host)
        {
            if (string.IsNullOrEmpty(Domain) || string.IsNullOrEmpty(host))
                return true;
            string d = Domain.TrimStart('.').ToLowerInvariant();
            host = host.ToLowerInvariant();
            // Matches the domain itself and any subdomain, but not a bare suffix. With Domain
            // .a.com, the hosts a.com and x.a.com match, while xa.com does not.
            return host == d || host.EndsWith("." + d);
        }
    }

    /// <summary>
    /// Cookie 容器；Ent 为 JSON 文本
    /// </summary>
    public class TCookies
    {
        public List<TCookie> Cookies = new List<TCookie>();

        /// <summary>
        /// 同名同域的 cookie 被替换
        /// </summary>
        public void SetCookie(TCookie c)
        {
            if (c == null || string.IsNullOrEmpty(c.Name))
                return;
            lock (Cookies)
            {
                // Domains are compared without a leading dot and ignoring case, so a cookie for
                // .A.com replaces one with the same name stored for a.com.
                Cookies.RemoveAll(o => o.Name == c.Name && NormDomain(o.Domain) == NormDomain(c.Domain));
                Cookies.Add(c);
            }
        }

        public TCookie GetCookie(string name)
        {
            lock (Cookies)
                return Cookies.Find(o => o.Name == name);
        }

        /// <summary>
        /// 发往 host 的 Cookie 头内容，如 "a=1; b=2"
        /// </summary>
        internal string GetHeader(string host)
        {
            var sb = new StringBuilder();
            lock (Cookies)
            {
                // Entries keep insertion order, and a replaced cookie moves to the end.
                foreach (var c in Cookies)
                {
                    if (!c.MatchHost(host))
                        continue;
                    if (sb.Length > 0)
                        sb.Append("; ");
                    sb.Append(c.Name).Append('=').Append(c.Value);
                }
            }
            return sb.ToString();
        }

        public string GetEnt()
        {
            lock (Cookies)
                return JsonConvert.SerializeObject(this);
        }

        // null 或错误内容得到空容器
        public static TCookies FromEnt(string ent)
        {
            if (string.IsNullOrEmpty(ent))
                return new TCookies();
            try
            {
                var cookies = JsonConvert.DeserializeObject<TCookies>(ent);
                if (cookies == null)
                    return new TCookies();
                if (cookies.Cookies == null)
                    cookies.Cookies = new List<TCookie>();
                // Null entries in the JSON are dropped, so later lookups need no null checks.
                cookies.Cookies.RemoveAll(o => o == null);
                return cookies;
            }
            catch (Exception)
            {
                return new TCookies();
            }
        }

        static string NormDomain(string d)
        {
            return (d ?? string.Empty).TrimStart('.').ToLowerInvariant();
        }
    }
}
