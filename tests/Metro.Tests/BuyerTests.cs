/*
 * Drives the lobby's Taobao buyer menu and the Pinduoduo shop sign-in window end to end on the UI
 * thread, following links in pages served by the test host. SignIn clicks the Taobao right
 * command, picks 添加小号 from its menu, waits for the new window's browser to list the buyer's link,
 * loads that link and waits for the window to be disposed. The lobby, the platform user manager
 * and the config folder are shared by all the tests, so each test asserts only on its own buyers
 * and counts items by their text.
 */
using System.Data.SQLite;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using AppBase.CefExt;
using AppBase.Common;
using AppBase.DataBase;
using AppBase.PlatUserDef;
using AppUI.Common;
using AppUI.PlatUser;
using Logic.MallDef;
using MaterialSkin.Controls;
using Newtonsoft.Json;
using Xunit;

namespace Metro.Tests
{
    public class BuyerTests
    {
        /// <summary>
        /// Looked up on the lobby by its field name, menu_TaoUser, so renaming that field breaks
        /// every test here.
        /// </summary>
        static ContextMenuStrip Menu => TestHost.Field<ContextMenuStrip>(TestHost.Lobby, "menu_TaoUser");

        /// <summary>
        /// The right command whose UserData is EPlat.Taobao; First throws if there is none. After a
        /// sign-in or a switch, its Text is the current buyer's display name.
        /// </summary>
        static RightCommand Command => TestHost.Lobby.RightCommands.First(c => EPlat.Taobao.Equals(c.UserData));

        /// <summary>
        /// Matches items by exact Text, so buyer items and the 添加小号 and 个人中心 items are all found
        /// the same way; the array lets callers assert there is exactly one.
        /// </summary>
        static ToolStripItem[] Items(string text) => Menu.Items.Cast<ToolStripItem>().Where(i => i.Text == text).ToArray();

        /// <summary>The page's link whose text holds the given text (the stand-in shows links as LinkLabels).</summary>
        static string Link(Control browser, string text)
        {
            // Searches only two levels, the browser's direct children and their children, and
            // returns the Tag of the first LinkLabel whose text contains the given text.
            foreach (Control panel in browser.Controls)
                foreach (Control c in panel.Controls)
                    if (c is LinkLabel link && link.Text.Contains(text)) return (string)link.Tag;
            // Null until the page has rendered the link, which lets TestHost.Until poll on it.
            return null;
        }

        /// <summary>
        /// The first TextBox directly under the browser; First throws if there is none yet.
        /// </summary>
        static string PageText(Control browser) => browser.Controls.OfType<TextBox>().First().Text;

        /// <summary>
        /// The last non-disposed KBrowser in Application.OpenForms, or null if there is none.
        /// </summary>
        static KBrowser OpenWindow() => Application.OpenForms.OfType<KBrowser>().LastOrDefault(f => !f.IsDisposed);

        /// <summary>淘宝小号 -> 添加小号, then the buyer's link in the sign-in page, as a user signs in.</summary>
        static async Task SignIn(string nick)
        {
            Command.OnClick(Command);
            Items("添加小号").Single().PerformClick();
            Menu.Close();
            var window = OpenWindow();
            var browser = window.Controls.OfType<CefBrowser>().Single();
            // Loading the link's URL takes the place of a click. The quick sign-in sets _nk_,
            // tracknick, unb and cookie2 on .taobao.com, and the window's disposal marks the end
            // of the sign-in.
            await TestHost.Until(() => Link(browser, nick) != null);
            browser.Load(Link(browser, nick));
            await TestHost.Until(() => window.IsDisposed);
        }

        [Fact]
        public void AddBuyer_SignInAddsToMenu_MakesCurrent_SavesForRestart()
        {
            TestHost.RunUi(async () =>
            {
                await SignIn("小蜜蜂tb");
                // Exactly one ToolStripBuyerItem per buyer, and the command's text switches to the
                // new buyer.
                Assert.Single(Items("小蜜蜂tb").OfType<ToolStripBuyerItem>());
                Assert.Equal("小蜜蜂tb", Command.Text);

                // Signing in again refreshes the buyer, it is not added twice.
                await SignIn("小蜜蜂tb");
                // Items counts every item with this text, whatever its type, so this also proves
                // that no second entry of any kind appeared.
                Assert.Single(Items("小蜜蜂tb"));

                // What the next start reads: the buyer, current, with its sign-in cookies.
                var path = System.IO.Path.Combine(TestHost.ConfigFolder, "PlatUserCfg_Taobao.json");
                // The saved user must be the current one, and it must carry the cookies from the
                // quick sign-in, where unb holds the buyer id.
                var saved = JsonConvert.DeserializeObject<PlatUserCfg>(System.IO.File.ReadAllText(path));
                var user = saved.Users.Single(u => u.DisplayName == "小蜜蜂tb");
                Assert.Equal(user.UserId, saved.CurrentId);
                Assert.Equal(user.UserId, user.Cookies.GetCookie("unb").Value);
                Assert.NotNull(user.Cookies.GetCookie("cookie2"));
            });
        }

        [Fact]
        public void SwitchBuyer_MenuItemMakesCurrent_PersonalCentreUsesItsCookies()
        {
            TestHost.RunUi(async () =>
            {
                // After two sign-ins the second buyer is current; clicking the first buyer's item
                // switches back, both on the command and in the platform user manager.
                await SignIn("tb6627391");
                await SignIn("小蜜蜂tb");
                Items("tb6627391").Single().PerformClick();
                Assert.Equal("tb6627391", Command.Text);
                Assert.Equal("tb6627391", PlatUserExt.GetMgr(EPlat.Taobao).Current.DisplayName);

                // The personal centre shows 会员ID only for a live cookie2 whose _nk_ matches;
                // otherwise it shows a please-login page. So a page with 会员ID and only the first
                // buyer's nick proves that the current buyer's cookies were sent.
                Items("个人中心").Single().PerformClick();
                var window = OpenWindow();
                var browser = window.Controls.OfType<CefBrowser>().Single();
                await TestHost.Until(() => PageText(browser).Contains("会员ID"));
                Assert.Contains("tb6627391", PageText(browser));
                Assert.DoesNotContain("小蜜蜂tb", PageText(browser));
                window.Close();
                browser.Dispose();
            });
        }

        [Fact]
        public void MallLoginWeb_PassIdOfTheShopLogsIn_OtherShopDoesNot()
        {
            TestHost.RunUi(async () =>
            {
                // Two shops are added so that signing in as the wrong one can be tried;
                // OnLoginSuccess counts successful logins.
                var mall = await TestHost.AddShop("lvye2024");
                await TestHost.AddShop("beiou_home");
                int success = 0;
                var login = new MallLoginWeb(mall) { OnLoginSuccess = () => success++ };
                var browser = login.Start();

                // The page's link for the shop, followed as a user clicks it (the stand-in runs no script).
                await TestHost.Until(() => Link(browser, "(lvye2024)") != null);
                Assert.Contains("lvye2024", browser.LastScript);
                browser.Load(Link(browser, "(lvye2024)"));
                await TestHost.Until(() => success == 1);
                // PASS_ID must end with an underscore and the shop's pdd_mall_id; for example, a
                // shop with id 123 gets a PASS_ID ending in _123.
                string passId = mall.Cookies.GetCookie("PASS_ID").Value;
                Assert.EndsWith("_" + mall.pdd_mall_id, passId);
                // The shop's row in mall.db, keyed by account, must hold the new cookie string
                // that includes PASS_ID.
                using (var conn = SqliteHelper.GetConnection(UtilFolder.LocalDB + "/mall.db"))
                using (var cmd = new SQLiteCommand("select cookie from malllist where account=@a", conn))
                {
                    cmd.Parameters.AddWithValue("@a", "lvye2024");
                    Assert.Contains(passId, (string)cmd.ExecuteScalar());
                }

                // Signed in as another shop: refused, the shop keeps its cookies.
                browser.Load("https://mms.pinduoduo.com/login");
                await TestHost.Until(() => Link(browser, "(beiou_home)") != null);
                browser.Load(Link(browser, "(beiou_home)"));
                await TestHost.Until(() => TestHost.Messages.LastOrDefault() == "所登店铺不匹配");
                // Both PASS_ID and the success count are unchanged, so the mismatch is reported
                // before any cookie is taken.
                Assert.Equal(passId, mall.Cookies.GetCookie("PASS_ID").Value);
                Assert.Equal(1, success);

                // VerifyPassID: an unknown session is refused with the backend's message.
                Assert.False(await login.VerifyPassID(" 1-unknown "));
                Assert.Equal("会话已过期", TestHost.Messages.Last());
                browser.Dispose();
            });
        }
    }
}
