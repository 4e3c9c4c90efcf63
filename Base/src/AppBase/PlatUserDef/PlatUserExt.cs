/*
 * Keeps one user manager per platform in a static table and exposes the hooks that the managers
 * fire. The table is built with a single entry. A lookup for any other platform yields null, and
 * SwitchUser then does nothing.
 */
using System;
using System.Collections.Generic;
using AppBase.Common;

namespace AppBase.PlatUserDef
{
    /// <summary>
    /// 各平台的用户管理
    /// </summary>
    public static class PlatUserExt
    {
        /// <summary>
        /// 淘宝: 登录成功时登录页设置 cookie unb (用户号) 与 _nk_ (昵称, URL 编码), 域为 .taobao.com
        /// </summary>
        public static Dictionary<EPlat, PlatUserMgr> UserMgrs { get; } = new Dictionary<EPlat, PlatUserMgr>()
        {
            [EPlat.Taobao] = new PlatUserMgr(EPlat.Taobao,
                "https://login.taobao.com/member/login.jhtml?redirectURL=https%3A%2F%2Fi.taobao.com%2Fmy_itaobao",
                "https://i.taobao.com/my_itaobao", "unb", "_nk_"),
        };

        /// <summary>
        /// Fired by PlatUserMgr only for a user seen for the first time at login. OnSwitchUser and
        /// OnLoginState follow on every switch.
        /// </summary>
        public static Action<PlatUser> OnAddUser;
        public static Action<PlatUser> OnSwitchUser;
        public static Action<PlatUser> OnLoginState;

        public static PlatUserMgr GetMgr(EPlat plat)
        {
            return UserMgrs.TryGetValue(plat, out var mgr) ? mgr : null;
        }

        /// <summary>
        /// 切换该平台的当前用户
        /// </summary>
        public static void SwitchUser(PlatUser user)
        {
            GetMgr(user.Plat)?.SwitchUser(user);
        }
    }
}
