using System.Collections.Generic;
using AppBase.Common;
using Base;

namespace AppBase.PlatUserDef
{
    /// <summary>
    /// 平台用户 (买家小号)
    /// </summary>
    public class PlatUser
    {
        public EPlat Plat;
        /// <summary>
        /// 平台的用户号 (登录 cookie 的值)
        /// </summary>
        public string UserId;
        public string DisplayName;
        public bool IsLogin;
        public TCookies Cookies = new TCookies();
    }

    /// <summary>
    /// 一个平台的用户存档: Config/PlatUserCfg_平台.json
    /// </summary>
    public class PlatUserCfg : CfgMulti<PlatUserCfg>
    {
        public string CurrentId;
        public List<PlatUser> Users = new List<PlatUser>();
    }
}
