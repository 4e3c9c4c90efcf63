/*
 * Main lobby form. When constructed it registers itself as Instance and as CefBrowser.Invoker. It
 * lists platform users in context menus opened from right-side commands. InitPlatUsers maps the
 * designer's menus to platforms. For Taobao only, it builds a command, the add-user and
 * personal-center items, and one buyer item per existing user. It then subscribes to PlatUserExt
 * events. After that, new users are appended to their platform's menu, and a command's text and
 * Tag follow the switched user. The command turns orange-red while that user is logged out.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AppBase.CefExt;
using AppBase.Common;
using AppBase.PlatUserDef;
using AppUI.Common;
using AppUI.PlatUser;
using MaterialSkin;
using MaterialSkin.Controls;

namespace AppUI
{
    public partial class KLobbyBase : MaterialForm
    {
        public static KLobbyBase Instance { get; private set; }
        public KLobbyBase()
        {
            CefBrowser.Invoker = this;
            // Each new lobby overwrites Instance. KDisplayer reads it to own its tips.
            Instance = this;
            InitializeComponent();
        }

        private void KLobbyBase_Load(object sender, EventArgs e)
        {
            if (DesignMode) return;
            // Calls KTool.CenterForm with 1400 by 900. This is skipped in the designer, where
            // DesignMode is true.
            KTool.CenterForm(this, 1400, 900);
        }

        #region 平台用户
        /// <summary>
        /// Menus gets an entry for each of the five platforms. Commands holds only platforms that
        /// got a command, which is why the event handlers check it first.
        /// </summary>
        private Dictionary<EPlat, ContextMenuStrip> Menus = new Dictionary<EPlat, ContextMenuStrip>();
        private Dictionary<EPlat, RightCommand> Commands = new Dictionary<EPlat, RightCommand>();
        /// <summary>
        /// Must run once after construction. A second call would add the commands and menu items
        /// again and subscribe the handlers twice.
        /// </summary>
        public void InitPlatUsers()
        {
            Menus[EPlat.Pinduoduo] = this.menu_PinUser;
            Menus[EPlat.Taobao] = this.menu_TaoUser;
            Menus[EPlat.Ali1688] = this.menu_1688User;
            Menus[EPlat.Duo] = this.menu_DuoUser;
            Menus[EPlat.Ali] = this.menu_AliUser;
            foreach (var pair in PlatUserExt.UserMgrs)
            {
                var plat = pair.Key;
                var mgr = pair.Value;

                // Only Taobao gets a command and a filled menu. Other platforms keep empty menus,
                // although OnAddUser still appends new users to them.
                if (plat != EPlat.Taobao)
                    continue;

                var cmdText = $"{PlatTool.ECPlatToName(plat)}小号";
                var cmd = new RightCommand(cmdText);
                // UserData carries the platform so OnClickPlatUserCmd can cast it back to EPlat
                // and pick the menu to open.
                cmd.UserData = plat;
                cmd.OnClick = OnClickPlatUserCmd;
                Commands[plat] = cmd;
                RightCommands.Add(cmd);

                var menu = Menus[plat];
                var item = new ToolStripMenuItem("添加小号");
                // Tag carries the platform. The click handlers cast it back to EPlat to look up
                // the manager.
                item.Tag = plat;
                item.Click += OnClickAddUser;
                menu.Items.Add(item);

                item = new ToolStripMenuItem("个人中心");
                item.Tag = plat;
                item.Click += OnClickOpenPersonal;
                menu.Items.Add(item);

                //添加买号
                foreach (var u in mgr.AllUsers.ToList())
                {
                    // One buyer item per user, taken from a ToList snapshot of AllUsers.
                    var sub = new ToolStripBuyerItem(u);
                    menu.Items.Add(sub);
                }
            }

            // Handlers are attached only after Menus and Commands are filled, since each handler
            // indexes them.
            PlatUserExt.OnAddUser += OnAddUser;
            PlatUserExt.OnSwitchUser += OnSwitchUser;
            PlatUserExt.OnLoginState += OnLoginState;
        }
        private void OnAddUser(AppBase.PlatUserDef.PlatUser user)
        {
            var item = new ToolStripBuyerItem(user);
            Menus[user.Plat].Items.Add(item);
        }
        private void OnSwitchUser(AppBase.PlatUserDef.PlatUser user)
        {
            // The command shows the name of the active user and keeps that user in Tag for
            // OnLoginState; a platform without a command is left alone.
            if (!Commands.ContainsKey(user.Plat)) return;
            Commands[user.Plat].Text = user.DisplayName;
            Commands[user.Plat].Tag = user;
            this.Invalidate();
        }
        private void OnLoginState(AppBase.PlatUserDef.PlatUser user)
        {
            // Only the active user's login state recolors the command; other users of the same
            // platform, and platforms without a command, are ignored.
            if (!Commands.ContainsKey(user.Plat) || user != Commands[user.Plat].Tag) return;
            if (user.IsLogin)
                Commands[user.Plat].Color = null;
            else
                Commands[user.Plat].Color = Color.OrangeRed;
            this.Invalidate();
        }
        private void OnClickPlatUserCmd(RightCommand cmd)
        {
            var plat = (EPlat)cmd.UserData;
            // cmd.Rect is in client coordinates. Converting its bottom-left corner to screen
            // coordinates, 3 pixels lower, opens the menu just under the command.
            Menus[plat].Show(this.PointToScreen(new Point(cmd.Rect.Left, cmd.Rect.Bottom + 3)));
        }
        private void OnClickAddUser(object sender, EventArgs e)
        {
            var item = sender as ToolStripMenuItem;
            var plat = (EPlat)item.Tag;
            // Delegates to the platform's manager returned by PlatUserExt.GetMgr.
            PlatUserExt.GetMgr(plat).StartLogin();
        }
        private void OnClickOpenPersonal(object sender, EventArgs e)
        {
            var item = sender as ToolStripMenuItem;
            var plat = (EPlat)item.Tag;
            PlatUserExt.GetMgr(plat).OpenPersonal();
        }
        #endregion
    }
}
