/*
 * Manages the accounts of one platform. Login runs in an embedded browser, and a non-empty ID
 * cookie marks success; the captured cookies are then stored on a PlatUser in the per-platform
 * config. Every read goes through Cfg, and every change is written back with Save. A successful
 * login runs OnLogin, then Save, then OnAddUser for new users, then SwitchUser, which records the
 * current ID, saves again and fires the switch and login-state hooks. OpenPersonal opens the
 * personal page using the current user's stored cookies.
 */
using System;
using System.Collections.Generic;
using AppBase.CefExt;
using AppBase.Common;
using Base;

namespace AppBase.PlatUserDef
{
    /// <summary>
    /// 一个平台的用户: 登录 (浏览器里登录, 出现登录 cookie 即为登录成功), 切换, 个人中心
    /// </summary>
    public class PlatUserMgr
    {
        public EPlat Plat { get; }

        readonly string loginUrl;
        readonly string personalUrl;
        // 用户号所在的 cookie, 出现即登录成功
        readonly string idCookie;
        // 昵称所在的 cookie (URL 编码)
        readonly string nickCookie;

        public PlatUserMgr(EPlat plat, string loginUrl, string personalUrl, string idCookie, string nickCookie)
        {
            Plat = plat;
            this.loginUrl = loginUrl;
            this.personalUrl = personalUrl;
            this.idCookie = idCookie;
            this.nickCookie = nickCookie;
        }

        /// <summary>
        /// GetConfigOf caches by name, so every access returns the same instance, and edits made
        /// through it are what Save writes.
        /// </summary>
        PlatUserCfg Cfg => PlatUserCfg.GetConfigOf(Plat.ToString());

        public IEnumerable<PlatUser> AllUsers => Cfg.Users;

        /// <summary>
        /// Null when CurrentId is unset or when no stored user has that ID.
        /// </summary>
        public PlatUser Current => Cfg.Users.Find(u => u.UserId == Cfg.CurrentId);

        /// <summary>
        /// 添加小号: 打开登录页, 登录成功后保存并切换到该用户, 关闭浏览器
        /// </summary>
        public void StartLogin()
        {
            var browser = new CefBrowser(loginUrl, true);
            // Collects every cookie saved during the login session, not only the ID and nickname
            // cookies, so the stored user carries the whole session.
            var cookies = new TCookies();
            string userId = null;
            browser.OnSaveCookie += (b, cookie) =>
            {
                cookies.SetCookie(cookie);
                if (cookie.Name == idCookie && !string.IsNullOrEmpty(cookie.Value))
                    userId = cookie.Value;
            };
            // Page loads that finish before the ID cookie has appeared are ignored. The first load
            // after it appears stores the user and closes the browser.
            browser.OnFrameLoadEnd += (b, e) =>
            {
                if (userId == null) return;
                OnLogin(userId, cookies);
                Displayer.Instance.CloseBrowser(b);
            };
            Displayer.Instance.ShowBrowser(browser, false, true);
        }

        void OnLogin(string userId, TCookies cookies)
        {
            // Logging in again with a known ID updates that user in place instead of adding a
            // duplicate, replacing its cookies and display name.
            var user = Cfg.Users.Find(u => u.UserId == userId);
            bool isNew = user == null;
            if (isNew)
            {
                user = new PlatUser() { Plat = Plat, UserId = userId };
                Cfg.Users.Add(user);
            }
            string nick = cookies.GetCookie(nickCookie)?.Value;
            // Falls back to the ID when the nickname cookie is missing or empty. Otherwise the
            // URL-encoded value is decoded, so a%20b becomes "a b".
            user.DisplayName = string.IsNullOrEmpty(nick) ? userId : Uri.UnescapeDataString(nick);
            user.Cookies = cookies;
            user.IsLogin = true;
            // Stored before the hooks run, so handlers see the saved user. SwitchUser saves a
            // second time after setting CurrentId.
            Save();
            if (isNew)
                PlatUserExt.OnAddUser?.Invoke(user);
            SwitchUser(user);
        }

        /// <summary>
        /// 切换当前用户
        /// </summary>
        public void SwitchUser(PlatUser user)
        {
            Cfg.CurrentId = user.UserId;
            Save();
            PlatUserExt.OnSwitchUser?.Invoke(user);
            PlatUserExt.OnLoginState?.Invoke(user);
        }

        /// <summary>
        /// 用当前用户的 cookie 打开个人中心
        /// </summary>
        public void OpenPersonal()
        {
            var user = Current;
            if (user == null)
            {
                Displayer.Instance.MessageWarn("请先添加小号");
                return;
            }
            var browser = new CefBrowser(personalUrl, false);
            browser.SetCookieContainer(user.Cookies);
            Displayer.Instance.ShowBrowser(browser, true, true);
        }

        void Save()
        {
            PlatUserCfg.SaveConfigOf(Plat.ToString(), false);
        }
    }
}
