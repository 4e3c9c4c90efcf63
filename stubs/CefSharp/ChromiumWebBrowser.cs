// Plain stand-in for the CefSharp browser, which cannot run here (it needs the Chromium renderer).
// Only what this program calls is written. It has no HTML renderer and no JavaScript engine:
// - Load(url) fetches the page with HTTP GET. When METRO_HOST_PROXY is set, https://HOST/PATH?Q is sent to
//   $METRO_HOST_PROXY/HOST/PATH?Q. Redirects are followed by the browser itself (at most 10): an absolute Location
//   is taken as it is, a relative one is resolved against the original URL.
// - Cookies live in the browser's own jar, kept for the ORIGINAL hosts: the Cookie header is built from it and
//   Set-Cookie is stored in it (Domain, Path, Max-Age and Expires are honoured; a cookie also goes to sub-hosts).
// - The page shows as plain text; its links (<a href>, http or https) show above it as link labels (Tag = the
//   absolute URL) and a click loads the link. Forms are not submitted.
// - FrameLoadEnd is raised once per load, on the thread that called Load (HttpStatusCode 0 when it failed).
// - ExecuteScriptAsync only keeps the script in LastScript.
// The first address loads through the current SynchronizationContext, so the creator can still set cookies and
// handlers first; a test must pump messages (Application.DoEvents) for the load to run.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control
    {
        static readonly HttpClient Client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, UseCookies = false });
        static readonly Regex LinkRegex = new Regex("<a\\s[^>]*?href\\s*=\\s*[\"']([^\"']*)[\"'][^>]*>(.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        readonly List<Cookie> jar = new List<Cookie>();
        readonly TextBox txtPage;
        readonly FlowLayoutPanel pnlLinks;
        CancellationTokenSource loading;

        /// <summary>
        /// The page shown or being loaded (after redirects).
        /// </summary>
        public string Address { get; private set; }
        /// <summary>
        /// The last script given to ExecuteScriptAsync; it is never run.
        /// </summary>
        public string LastScript { get; private set; }

        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        public ChromiumWebBrowser(string address)
        {
            txtPage = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
            pnlLinks = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            Controls.Add(txtPage);
            Controls.Add(pnlLinks);

            Address = address;
            var ctx = SynchronizationContext.Current;
            if (ctx != null)
                ctx.Post(_ => { if (!IsDisposed && Address == address) Load(address); }, null);
            else
                Load(address);
        }

        public async void Load(string url)
        {
            loading?.Cancel();
            var cts = loading = new CancellationTokenSource();
            Address = url;
            int status = 0;
            string html;
            try
            {
                for (int hop = 0; ; hop++)
                {
                    var uri = new Uri(url);
                    var req = new HttpRequestMessage(HttpMethod.Get, ToProxy(uri));
                    string cookie = CookieHeader(uri);
                    if (cookie.Length > 0)
                        req.Headers.TryAddWithoutValidation("Cookie", cookie);
                    var resp = await Client.SendAsync(req, cts.Token);
                    if (cts.IsCancellationRequested) return;
                    if (resp.Headers.TryGetValues("Set-Cookie", out var sets))
                        foreach (var s in sets)
                            StoreCookie(uri, s);
                    status = (int)resp.StatusCode;
                    if (status >= 300 && status < 400 && resp.Headers.Location != null && hop < 10)
                    {
                        url = Address = new Uri(uri, resp.Headers.Location).ToString();
                        continue;
                    }
                    html = await resp.Content.ReadAsStringAsync();
                    break;
                }
            }
            catch (Exception ex)
            {
                if (cts.IsCancellationRequested) return;
                status = 0;
                html = "无法打开页面: " + ex.Message;
            }
            if (cts.IsCancellationRequested || IsDisposed) return;

            ShowPage(url, html);
            FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(url, status));
        }

        public void Stop()
        {
            loading?.Cancel();
        }

        public void ExecuteScriptAsync(string script)
        {
            LastScript = script;
        }

        #region cookie
        public void SetCookie(Cookie cookie)
        {
            jar.RemoveAll(c => c.Name == cookie.Name && SameDomain(c.Domain, cookie.Domain) && c.Path == cookie.Path);
            jar.Add(cookie);
        }

        public List<Cookie> GetCookies()
        {
            return new List<Cookie>(jar);
        }

        string CookieHeader(Uri uri)
        {
            var list = new List<string>();
            foreach (var c in jar)
            {
                string d = c.Domain.TrimStart('.');
                if ((uri.Host == d || uri.Host.EndsWith("." + d)) && uri.AbsolutePath.StartsWith(c.Path))
                    list.Add(c.Name + "=" + c.Value);
            }
            return string.Join("; ", list);
        }

        void StoreCookie(Uri origin, string header)
        {
            var parts = header.Split(';');
            int eq = parts[0].IndexOf('=');
            if (eq <= 0) return;
            var cookie = new Cookie { Name = parts[0].Substring(0, eq).Trim(), Value = parts[0].Substring(eq + 1).Trim(), Domain = origin.Host, Path = "/" };
            bool expired = false;
            for (int i = 1; i < parts.Length; ++i)
            {
                var kv = parts[i].Split(new[] { '=' }, 2);
                string key = kv[0].Trim().ToLowerInvariant();
                string val = kv.Length > 1 ? kv[1].Trim() : "";
                if (key == "domain" && val.Length > 0) cookie.Domain = val.TrimStart('.');
                else if (key == "path" && val.StartsWith("/")) cookie.Path = val;
                else if (key == "max-age" && int.TryParse(val, out int age)) expired = age <= 0;
                else if (key == "expires" && DateTime.TryParse(val, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out DateTime t))
                    expired = t < DateTime.UtcNow;
            }
            if (expired)
                jar.RemoveAll(c => c.Name == cookie.Name && SameDomain(c.Domain, cookie.Domain) && c.Path == cookie.Path);
            else
                SetCookie(cookie);
        }

        static bool SameDomain(string a, string b)
        {
            return string.Equals(a.TrimStart('.'), b.TrimStart('.'), StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        static Uri ToProxy(Uri uri)
        {
            string proxy = Environment.GetEnvironmentVariable("METRO_HOST_PROXY");
            if (string.IsNullOrEmpty(proxy)) return uri;
            return new Uri(proxy.TrimEnd('/') + "/" + uri.Host + uri.PathAndQuery);
        }

        void ShowPage(string url, string html)
        {
            pnlLinks.SuspendLayout();
            foreach (Control c in pnlLinks.Controls) c.Dispose();
            pnlLinks.Controls.Clear();
            foreach (Match m in LinkRegex.Matches(html))
            {
                if (!Uri.TryCreate(new Uri(url), WebUtility.HtmlDecode(m.Groups[1].Value), out Uri target)) continue;
                if (target.Scheme != "http" && target.Scheme != "https") continue;
                var link = new LinkLabel { AutoSize = true, Text = ToText(m.Groups[2].Value), Tag = target.ToString() };
                if (link.Text.Length == 0) link.Text = target.ToString();
                link.LinkClicked += (s, e) => Load((string)((Control)s).Tag);
                pnlLinks.Controls.Add(link);
            }
            pnlLinks.ResumeLayout();
            txtPage.Text = ToText(html);
            // Mono docks the page text only on a later layout when no link changed the link panel
            PerformLayout();
        }

        static string ToText(string html)
        {
            string s = Regex.Replace(html, "<(script|style)[^>]*>.*?</\\1>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            s = Regex.Replace(s, "<(br|/p|/div|/li|/tr|/h\\d|/title)[^>]*>", "\n", RegexOptions.IgnoreCase);
            s = WebUtility.HtmlDecode(Regex.Replace(s, "<[^>]*>", ""));
            var lines = new List<string>();
            foreach (var line in s.Split('\n'))
                if (line.Trim().Length > 0) lines.Add(line.Trim());
            return string.Join("\r\n", lines);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) loading?.Cancel();
            base.Dispose(disposing);
        }
    }
}
