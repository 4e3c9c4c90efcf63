using System;
using System.Windows.Forms;
using AppBase.PlatUserDef;

namespace AppUI.PlatUser
{
    /// <summary>
    /// 小号菜单中的一个买号, 点击切换到该买号
    /// </summary>
    public class ToolStripBuyerItem : ToolStripMenuItem
    {
        // 在命名空间 AppUI.PlatUser 中, PlatUser 指的是本命名空间, 所以写全名
        readonly AppBase.PlatUserDef.PlatUser User;

        public ToolStripBuyerItem(AppBase.PlatUserDef.PlatUser user) : base(user.DisplayName)
        {
            User = user;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            PlatUserExt.SwitchUser(User);
        }
    }
}
