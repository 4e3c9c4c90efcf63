using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Base;
using CefSharp;
using CefSharp.WinForms;

namespace AppBase.CefExt
{
    /// <summary>
    /// 内嵌浏览器. 每次页面加载完: 先为新出现或值有变的 cookie 触发 OnSaveCookie (saveCookie 为 true 时), 再触发 OnFrameLoadEnd.
    /// 事件在界面线程上触发 (经 Invoker 转送).
    /// </summary>
    public class CefBrowser : ChromiumWebBrowser
    {
        /// <summary>
        /// 界面线程的控件, 浏览器事件经它转到界面线程
        /// </summary>
        public static Control Invoker { get; set; }

        public event Action<CefBrowser, FrameLoadEndEventArgs> OnFrameLoadEnd;
        public event Action<CefBrowser, TCookie> OnSaveCookie;

        readonly bool saveCookie;
        // 已报告或预置的 cookie: domain|path|name -> value
        readonly Dictionary<string, string> knownCookies = new Dictionary<string, string>();

        public CefBrowser(string url, bool saveCookie) : base(url)
        {
            this.saveCookie = saveCookie;
            FrameLoadEnd += OnBaseFrameLoadEnd;
        }

        /// <summary>
        /// Reports only that this control has not been disposed.
        /// </summary>
        public bool IsBrowserInitialized => !IsDisposed;

        /// <summary>
        /// 预置 cookie (在首个页面请求之前调用)
        /// </summary>
        public void SetCookieContainer(TCookies cookies)
        {
            if (cookies == null) return;
            foreach (TCookie c in cookies.Cookies.ToArray())
            {
                // 无域的 cookie 用于本页的主机
                string domain = string.IsNullOrEmpty(c.Domain) ? new Uri(Address).Host : c.Domain;
                var cookie = new System.Net.Cookie(c.Name, c.Value, "/", domain);
                SetCookie(cookie);
                // Presets are recorded so they are not reported back through OnSaveCookie unless
                // the page changes their value.
                knownCookies[Key(cookie)] = cookie.Value;
            }
        }

        void OnBaseFrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            // With no Invoker, or when already on its thread, handlers run directly on the calling
            // thread. BeginInvoke does not wait, so the event arrives after this handler has
            // returned.
            if (Invoker != null && Invoker.InvokeRequired)
                Invoker.BeginInvoke(new Action(() => RaiseLoadEnd(e)));
            else
                RaiseLoadEnd(e);
        }

        void RaiseLoadEnd(FrameLoadEndEventArgs e)
        {
            if (saveCookie)
            {
                foreach (var cookie in GetCookies())
                {
                    string key = Key(cookie);
                    // Unchanged values are skipped. A cookie that disappears is never reported.
                    if (knownCookies.TryGetValue(key, out string value) && value == cookie.Value) continue;
                    knownCookies[key] = cookie.Value;
                    // A handler may dispose the browser, so this is checked before every raise and
                    // no event fires on a disposed control.
                    if (IsDisposed) return;
                    OnSaveCookie?.Invoke(this, new TCookie { Name = cookie.Name, Value = cookie.Value, Domain = cookie.Domain });
                }
            }
            if (IsDisposed) return;
            OnFrameLoadEnd?.Invoke(this, e);
        }

        static string Key(System.Net.Cookie c)
        {
            // The leading dot is trimmed so ".a.com" and "a.com" share one entry. The same name on
            // different paths gives separate entries.
            return c.Domain.TrimStart('.') + "|" + c.Path + "|" + c.Name;
        }
    }
}
