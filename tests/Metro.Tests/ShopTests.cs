using System;
using System.Data.SQLite;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

using AppBase.CefExt;
using AppBase.DataBase;
using AppUI.Common;
using AppUI.CtrlExt.DataGrid;
using Base;
using Base.Http;
using Logic.Api;
using Logic.Common;
using Logic.MallDef;
using Logic.Touch;
using MaterialSkin.Controls;
using Newtonsoft.Json.Linq;
using Metro.Common;
using Metro.KMall;
using Xunit;

namespace Metro.Tests
{
    /// <summary>
    /// The shop jobs of the upload screen's shop list: 添加店铺, 删除店铺, 运费模板, the check at start.
    /// </summary>
    public class ShopTests
    {
        const string UsedCodeError = "授权码无效: code不存在、已使用或已过期";

        static CMallList MallList => TestHost.Field<CMallList>(TestHost.Upload, "ctrl_MallList");

        /// <summary>A column of the shop's row in LocalDB/mall.db, null when there is no row.</summary>
        static string Stored(string account, string column)
        {
            using (var conn = SqliteHelper.GetConnection(AppBase.Common.UtilFolder.LocalDB + "/mall.db"))
            using (var cmd = new SQLiteCommand($"select {column} from malllist where account=@account", conn))
            {
                cmd.Parameters.AddWithValue("@account", account);
                return cmd.ExecuteScalar() as string;
            }
        }

        static int MessagesSince(int seen, string text)
        {
            lock (TestHost.Messages) return TestHost.Messages.Skip(seen).Count(m => m == text);
        }

        /// <summary>A code pasted into 添加店铺 (opened as the shop list opens it) and confirmed.</summary>
        static KAuthCode Confirm(string code, KAuthCode frm = null)
        {
            if (frm == null)
            {
                frm = new KAuthCode().SetApiId(EApiId.Item);
                frm.Show();
            }
            TestHost.Field<TextBoxString>(frm, "txt_Code").Text = code;
            TestHost.Field<MaterialButton>(frm, "btn_Confirm").PerformClick();
            return frm;
        }

        [Fact]
        public void AddShop_CodeFromThePageAddsSavedShopWithTemplate_WrongOrUsedCodeAddsNothing()
        {
            TestHost.RunUi(async () =>
            {
                // A fresh add; tests that need this shop get it back through TestHost.AddShop.
                // (Once its template is chosen: a late choice would save a deleted shop again.)
                var old = MallMgr.Instance.GetMall("beiou_home");
                if (old != null)
                {
                    await TestHost.Until(() => old.CostTmplId != null);
                    MallMgr.Instance.DeleteMall(old);
                }
                int seen = TestHost.Messages.Count;

                // 打开授权页 shows the page in the program's browser, listing the shops.
                var frm = new KAuthCode().SetApiId(EApiId.Item);
                frm.Show();
                TestHost.Field<MaterialButton>(frm, "btn_Open").PerformClick();
                var browser = Application.OpenForms.OfType<KBrowser>().Last().Controls.OfType<CefBrowser>().Single();
                Assert.Equal(ApiPool.GetApi(EApiId.Item).AuthUrl, browser.Address);
                await TestHost.Until(() => browser.Controls.OfType<TextBox>().Single().Text.Contains("北欧时光家居 (beiou_home)"));
                AppBase.Displayer.Instance.CloseBrowser(browser);

                // A wrong code: the gateway's error, nothing added, the form stays for another try.
                Confirm("WRONGCODE", frm);
                await TestHost.Until(() => MessagesSince(seen, UsedCodeError) == 1);
                Assert.Null(MallMgr.Instance.GetMall("beiou_home"));
                Assert.True(TestHost.Field<MaterialButton>(frm, "btn_Confirm").Enabled);
                frm.Close();

                string code = await TestHost.AuthCode("beiou_home");
                frm = Confirm(code);
                await TestHost.Until(() => frm.IsDisposed);
                var mall = MallMgr.Instance.GetMall("beiou_home");
                Assert.Equal("北欧时光家居", mall.Name);
                Assert.True(mall.IsAuthed(EApiFunc.Item));
                string token = mall.GetAuthInfo(EApiFunc.Item).AccessToken;

                // The template is chosen after ExchangeCode returns: the shop's only one.
                await TestHost.Until(() => mall.CostTmplId != null);
                Assert.Equal("50871", mall.CostTmplId);
                var row = DataGridExtGrid.GetRow(MallList.dg_List, mall);
                Assert.Equal("北欧时光家居", row.GetCellByIndex(0).Value);
                Assert.Equal(mall.AuthText(EApiFunc.Item), row.GetCellByIndex(1).Value);
                Assert.StartsWith(DateTime.Now.AddDays(365).ToString("yyyy-MM-dd"), mall.AuthText(EApiFunc.Item));
                Assert.Equal("默认运费模板", row.GetCellByIndex(2).Value);

                // Saved, as the list is read again at the next start.
                Assert.Equal("北欧时光家居", Stored("beiou_home", "nick"));
                Assert.Equal("50871", Stored("beiou_home", "tmplId"));
                Assert.Contains(token, Stored("beiou_home", "back_0"));

                // The same code again: used, refused, the shop keeps its token.
                frm = Confirm(code);
                await TestHost.Until(() => MessagesSince(seen, UsedCodeError) == 2);
                Assert.Equal(token, mall.GetAuthInfo(EApiFunc.Item).AccessToken);
                Assert.Single(MallMgr.Instance.AllMalls, m => m.Account == "beiou_home");
                frm.Close();
            });
        }

        [Fact]
        public void DeleteMall_RemovesEveryTickedShopFromListAndDatabase_NothingTickedDoesNothing()
        {
            TestHost.RunUi(async () =>
            {
                var mall = await TestHost.AddShop("beiou_home");
                var other = await TestHost.AddShop("lvye2024");
                // The template chosen after the add would otherwise bring a deleted shop's row back.
                await TestHost.Until(() => mall.CostTmplId != null && other.CostTmplId != null);
                var dg = MallList.dg_List;
                var delete = TestHost.Field<ToolStripButton>(MallList, "tsb_DeleteMall");
                var rows = dg.Rows.Cast<DataGridViewRow>().ToList();
                try
                {
                    // Nothing ticked: no confirm box, nothing removed.
                    foreach (var r in rows) r.Cells[DataGridExtGrid.CheckIndex].Value = false;
                    delete.PerformClick();
                    await Task.Delay(100);
                    Assert.Empty(Application.OpenForms.OfType<KMessageBoxOkCancel>());
                    Assert.Contains(mall, MallMgr.Instance.AllMalls);

                    DataGridExtGrid.GetRow(dg, mall).Cells[DataGridExtGrid.CheckIndex].Value = true;
                    DataGridExtGrid.GetRow(dg, other).Cells[DataGridExtGrid.CheckIndex].Value = true;
                    delete.PerformClick();
                    await TestHost.Until(() => Application.OpenForms.OfType<KMessageBoxOkCancel>().Any());
                    var box = Application.OpenForms.OfType<KMessageBoxOkCancel>().Single();
                    TestHost.Field<Button>(box, "btn_Ok").PerformClick();
                    await TestHost.Until(() => !MallMgr.Instance.AllMalls.Contains(mall));
                    Assert.Null(DataGridExtGrid.GetRow(dg, mall));
                    Assert.Null(Stored("beiou_home", "account"));
                    Assert.DoesNotContain(other, MallMgr.Instance.AllMalls);
                    Assert.Null(DataGridExtGrid.GetRow(dg, other));
                    Assert.Null(Stored("lvye2024", "account"));
                }
                finally
                {
                    // The list ticks every shop by default; the other tests upload to the ticked ones.
                    foreach (var r in rows.Where(r => r.Index >= 0)) r.Cells[DataGridExtGrid.CheckIndex].Value = true;
                }
            });
        }

        [Fact]
        public void CostTmpl_RefreshListsShopTemplates_ChosenOneIsCurrentSavedAndListed()
        {
            TestHost.RunUi(async () =>
            {
                var mall = await TestHost.AddShop("lvye2024");
                await TestHost.Until(() => mall.CostTmplId != null);
                var frm = new KCostTmplMgr { TargetMall = mall };
                frm.Show();
                await TestHost.Until(() => frm.dg_List.Rows.Count == 2);
                // 刷新列表 lists them again (the list is emptied first).
                TestHost.Field<ToolStripButton>(frm, "tsb_Refresh").PerformClick();
                Assert.Equal(0, frm.dg_List.Rows.Count);
                await TestHost.Until(() => frm.dg_List.Rows.Count == 2);
                var rows = frm.dg_List.Rows.Cast<DataGridViewRow>().ToList();
                Assert.Equal(new[] { "全国包邮", "偏远地区不包邮" }, rows.Select(r => ((CostTemplate)r.Tag).Name));

                // 选为上货模板 on the row that is not current, through the grid's click.
                var row = rows.First(r => ((CostTemplate)r.Tag).Id != mall.CostTmplId);
                var tmpl = (CostTemplate)row.Tag;
                var cell = row.GetCellByProp("com_edit");
                typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(frm.dg_List, new object[] { new DataGridViewCellEventArgs(cell.ColumnIndex, row.Index) });

                Assert.Equal(tmpl.Id, mall.CostTmplId);
                Assert.Equal("当前上货模板", cell.Value);
                Assert.Equal(Color.Red, cell.Style.ForeColor);
                Assert.Equal("选为上货模板", rows.Single(r => r != row).GetCellByProp("com_edit").Value);
                Assert.Equal(tmpl.Id, Stored("lvye2024", "tmplId"));
                Assert.Equal(tmpl.Name, DataGridExtGrid.GetRow(MallList.dg_List, mall).GetCellByIndex(2).Value);
                frm.Close();
            });
        }

        [Fact]
        public void CheckLogin_ChecksStoredShopsOneByOne_ThenSaysDone()
        {
            TestHost.RunUi(async () =>
            {
                var mall = await TestHost.AddShop("lvye2024");
                var cookies = mall.Cookies;
                try
                {
                    // A backend session from the sign-in stand-in, as the shop's login leaves it.
                    var jar = new TCookies();
                    var login = new LightHttp("https://mms.pinduoduo.com/login/quick?account=lvye2024");
                    login.SetCookies(jar);
                    await login.DoGet();
                    mall.ResetCookies(jar);

                    int seen = TestHost.Messages.Count;
                    MallMgr.Instance.CheckLogin(MallMgr.Instance.AllMalls.ToList());
                    await TestHost.Until(() => MessagesSince(seen, "检查完毕") == 1);
                    // The backend's shop info reached the shop through MmsHttp.DoGetPlatInfo.
                    Assert.Equal("杭州绿野服饰有限公司", mall.pdd_company_name);
                    Assert.Equal("712553901", mall.pdd_mall_id);
                }
                finally
                {
                    mall.ResetCookies(cookies);
                }
            });
        }

        /// <summary>A call that the gateway answers "not launched" each time, counting its attempts.</summary>
        class NotLaunchedCall : ApiTask<JObject>
        {
            public int Calls;
            protected override void DoCall()
            {
                if (++Calls < 5) OnCallFinished("接口未提交上线");
            }
            protected override void OnCallSucceed(JObject j_obj) { }
        }

        /// <summary>True when the task ends within the time (the gateway calls answer in far less).</summary>
        static async Task<bool> Ends(Base.MTask.TaskBase task)
        {
            var drive = task.AwaitDrive();
            return await Task.WhenAny(drive, Task.Delay(10000)) == drive;
        }

        [Fact]
        public void GatewayCalls_RefusalsBecomeTheErrorText_PagesAndMissingRepliesFail()
        {
            TestHost.RunUi(async () =>
            {
                var api = ApiPool.GetApi(EApiId.Item);

                // error_msg and sub_msg differ: joined as "error_msg: sub_msg".
                var forged = new ApiEntity(EApiId.Item, EApiFunc.Item, api.ClientName, api.ClientId, "NOT_THE_SECRET", api.RedirectUri, api.ServiceId);
                Assert.Equal("签名错误: sign校验失败", (await forged.CallMethod("pdd.time.get")).Message);

                // A token the gateway does not know, through the shop call the 运费模板 screen makes.
                var stranger = new Mall("stranger");
                stranger.AuthInfos.Add(new AuthInfo { ApiId = EApiId.Item, AccessToken = "0123456789abcdef", AccessExpire = TimeTool.CurrentTimeStamp_S + 3600 });
                var ret = await TouchItem.QueryCostTmpl(stranger);
                Assert.False(ret.Success);
                Assert.Equal("access_token无效: access_token不存在或已失效", ret.Message);

                // "Not launched" is retried only within TryTime (0 by default): one attempt, then the error.
                var notLaunched = new NotLaunchedCall();
                Assert.True(await Ends(notLaunched));
                Assert.Equal(1, notLaunched.Calls);
                Assert.Equal("接口未提交上线", notLaunched.RetError);

                // The gateway's address answered by a page (the backend's home page), then by nothing (404).
                string proxy = Environment.GetEnvironmentVariable("METRO_HOST_PROXY");
                try
                {
                    // The shop-info post of 添加店铺 fails the same way, and its task ends.
                    var info = new ApiQueryMallInfo { Mall = stranger, ApiId = EApiId.Item };
                    Environment.SetEnvironmentVariable("METRO_HOST_PROXY", proxy + "/mms.pinduoduo.com");
                    Assert.Equal("调用失败: 返回值非JSON", (await api.CallMethod("pdd.time.get")).Message);
                    Assert.True(await Ends(info));
                    Assert.Equal("调用失败: 返回值非JSON", info.RetError);
                    Environment.SetEnvironmentVariable("METRO_HOST_PROXY", proxy + "/nohost.example");
                    Assert.Equal("调用失败: 无返回值", (await api.CallMethod("pdd.time.get")).Message);
                    info = new ApiQueryMallInfo { Mall = stranger, ApiId = EApiId.Item };
                    Assert.True(await Ends(info));
                    Assert.Equal("调用失败: 无返回值", info.RetError);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("METRO_HOST_PROXY", proxy);
                }
                Assert.True((await api.CallMethod("pdd.time.get")).Success);
            });
        }
    }
}
