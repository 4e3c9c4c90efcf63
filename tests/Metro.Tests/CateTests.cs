/*
 * Runs 更新类目 and the upload screen's category chooser on singletons that every test shares:
 * CateAgent, PinDDCateTree and MallMgr. WithoutShops empties MallMgr for one action and restores
 * the shops even if that action throws. EnsureTree builds the tree only when leaf 9304 is missing,
 * so the tests can run in any order. Private members of the agent and of the upload screen are
 * reached through reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

using AppBase.PlatCateDef;
using AppUI.Common;
using Logic.Common;
using Logic.ItemUpload;
using Logic.MallDef;
using MaterialSkin.Controls;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Metro.Tests
{
    /// <summary>
    /// 更新类目 (the lobby's right command -> CateAgent.DoGenerate) and the upload screen's category
    /// chooser (KChoseCate with CateAgent.AnalyzeCate), against the test host's server.
    /// </summary>
    public class CateTests
    {
        /// <summary>
        /// Flags for looking up non-public instance members such as btn_ChoseCate_Click,
        /// OnMouseDoubleClick and DoPackage.
        /// </summary>
        const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>Runs body with MallMgr holding no shop, then puts the shops back.</summary>
        static void WithoutShops(Action body)
        {
            // The shops are copied first because Clear empties the same list that the finally
            // block refills.
            var malls = MallMgr.Instance.AllMalls.ToList();
            MallMgr.Instance.AllMalls.Clear();
            try { body(); }
            finally { MallMgr.Instance.AllMalls.AddRange(malls); }
        }

        /// <summary>The tree as 更新类目 builds it, when no test has built it yet.</summary>
        static async Task EnsureTree()
        {
            // Finding leaf 9304 means an earlier run has already filled the tree.
            if (PinDDCateTree.Instance.GetCate("9304") != null) return;
            // DoGenerate is not awaited here; Until polls IsRunning until the run ends.
            CateAgent.Instance.DoGenerate();
            await TestHost.Until(() => !CateAgent.Instance.IsRunning);
        }

        [Fact]
        public void UpdateCate_WarnsWithoutShop_StopsOnSecondClick_FillsAndSavesTree()
        {
            TestHost.RunUi(async () =>
            {
                var agent = CateAgent.Instance;
                var tree = PinDDCateTree.Instance;
                var cmd = TestHost.Lobby.RightCommands.Single(c => c.Text == "更新类目");
                string file = Path.Combine(TestHost.ConfigFolder, "pdd_cate_tree.json");

                // With no shop, the click only warns and starts no run.
                WithoutShops(() => cmd.OnClick(cmd));
                Assert.False(agent.IsRunning);
                Assert.Equal("请确保至少一个店铺在登录状态", TestHost.Messages.Last());

                await TestHost.AddShop("lvye2024");
                // The tree and its saved file are cleared so the test can see that a stopped run
                // leaves no branch and no file behind.
                tree.Root.Children.Clear();
                File.Delete(file);

                // A click while the staples are requested stops the run: no branch is fetched or saved.
                cmd.OnClick(cmd);
                // IsRunning is true right after the first click, so the second click acts as a
                // stop. The top-level categories already requested still fill Root, which Until
                // waits for, but none of them gets children.
                Assert.True(agent.IsRunning);
                cmd.OnClick(cmd);
                Assert.False(agent.IsRunning);
                Assert.Equal("已停止更新类目", TestHost.Messages.Last());
                await TestHost.Until(() => tree.Root.Children.Count > 0);
                Assert.All(tree.Root.Children, s => Assert.Empty(s.Children));
                Assert.False(File.Exists(file));

                // A full run builds each branch down to its leaves: 9304 ends up as a leaf under
                // 家居日用>餐饮具>杯子, and 8538 gets two children.
                cmd.OnClick(cmd);
                await TestHost.Until(() => !agent.IsRunning);
                var leaf = tree.GetCate("9304");
                Assert.Equal("家居日用>餐饮具>杯子>保温杯", leaf?.FullPath);
                Assert.True(leaf.IsLeaf);
                Assert.Equal(2, tree.GetCate("8538").Children.Count);

                // The JSON keeps the tree's shape: a JSONPath through nested children finds 9304's
                // name, and the top-level ids follow Root's order.
                var saved = JArray.Parse(File.ReadAllText(file));
                Assert.Equal("保温杯", (string)saved.SelectToken("$..children[?(@.id=='9304')].name"));
                Assert.Equal(tree.Root.Children.Select(c => c.Id), saved.Select(j => (string)j["id"]));
            });
        }

        [Fact]
        public void ChoseCate_SearchesByTitle_DoubleClickSelects_ConfirmSetsUploadCate()
        {
            TestHost.RunUi(async () =>
            {
                // The title search needs a logged-in shop, and the chooser's columns need the
                // tree.
                await TestHost.AddShop("lvye2024");
                await EnsureTree();

                var upload = TestHost.Upload;
                var method = TestHost.Field<ComboBox>(upload, "cbo_CateMethod");
                var choseCate = TestHost.Field<MaterialButton>(upload, "btn_ChoseCate");
                // The method and the fixed category are captured so the finally block can put the
                // shared upload screen back for the other tests.
                int methodBefore = method.SelectedIndex;
                var cateBefore = TestHost.Field<PlatCate>(upload, "ChosedCate");
                KChoseCate frm = null;
                try
                {
                    method.SelectedIndex = (int)ECateMethod.FixOne;
                    Assert.True(choseCate.Enabled);
                    // The button's private click handler is invoked directly and opens a
                    // KChoseCate.
                    upload.GetType().GetMethod("btn_ChoseCate_Click", Private).Invoke(upload, new object[] { choseCate, EventArgs.Empty });
                    frm = Application.OpenForms.OfType<KChoseCate>().Last();

                    var title = TestHost.Field<TextBoxString>(frm, "txt_ItemTitle");
                    var search = TestHost.Field<MaterialButton>(frm, "btn_Search");
                    var results = TestHost.Field<ListBox>(frm, "box_CateResults");
                    // An empty title is refused with a message before any search is made.
                    title.Text = "";
                    search.PerformClick();
                    Assert.Equal("请输入文字后再搜索", TestHost.Messages.Last());

                    title.Text = "2024新款不锈钢保温杯 大容量";
                    // Without shops the search fails with 无店铺可使用, and the result list stays
                    // hidden.
                    WithoutShops(() => search.PerformClick());
                    Assert.Equal("搜索失败: 无店铺可使用", TestHost.Messages.Last());
                    Assert.False(results.Visible);

                    search.PerformClick();
                    await TestHost.Until(() => results.Visible);
                    // The title search returns 9304's full path as the first result.
                    Assert.Equal("家居日用>餐饮具>杯子>保温杯", results.Items[0].ToString());

                    // The double-click on a result selects it in the columns.
                    results.SelectedIndex = 0;
                    // The double-click point is 5 pixels inside the first item's rectangle, so it
                    // lands on that item.
                    var at = results.GetItemRectangle(0);
                    typeof(Control).GetMethod("OnMouseDoubleClick", Private)
                        .Invoke(results, new object[] { new MouseEventArgs(MouseButtons.Left, 2, at.X + 5, at.Y + 5, 0) });
                    Assert.False(results.Visible);
                    // tv_Level_2 and tv_Level_3 show the third and fourth parts of the path.
                    Assert.Equal("杯子", TestHost.Field<TreeView>(frm, "tv_Level_2").SelectedNode.Text);
                    Assert.Equal("保温杯", TestHost.Field<TreeView>(frm, "tv_Level_3").SelectedNode.Text);

                    TestHost.Field<MaterialButton>(frm, "btn_Confrim").PerformClick();
                    // After confirming, the button shows the last two parts of the path.
                    Assert.Equal("杯子>保温杯", choseCate.Text);

                    // Saving writes FixCateId as 9304 and CateMethod as the enum's number.
                    TestHost.Field<MaterialButton>(upload, "btn_SaveConfig").PerformClick();
                    var saved = JObject.Parse(File.ReadAllText(Path.Combine(TestHost.ConfigFolder, "ItemUploadParam_default.json")));
                    Assert.Equal("9304", (string)saved["FixCateId"]);
                    Assert.Equal(ECateMethod.FixOne, (ECateMethod)(int)saved["CateMethod"]);
                }
                finally
                {
                    if (frm != null && !frm.IsDisposed) frm.Close();
                    method.SelectedIndex = methodBefore;
                    // OnChosedFixCate is given back the category held before the test.
                    upload.GetType().GetMethod("OnChosedFixCate", Private).Invoke(upload, new object[] { cateBefore });
                }
            });
        }

        [Fact]
        public void DoPackage_BranchWhoseChildRequestFails_IsNotBuilt()
        {
            TestHost.RunUi(async () =>
            {
                await TestHost.AddShop("lvye2024");
                var agent = CateAgent.Instance;
                // IsRunning's setter is used through reflection to fake a run; the finally block
                // resets it so the other tests see no run in progress.
                var doPackage = typeof(CateAgent).GetMethod("DoPackage", Private);
                var running = typeof(CateAgent).GetProperty("IsRunning");

                // DoPackage works only inside a run; an id the server does not know fails (40003).
                var unknown = new PlatCate() { Id = "99999", Name = "未知" };
                var known = new PlatCate() { Id = "9320", Name = "收纳整理" };
                running.SetValue(agent, true);
                try
                {
                    Assert.False(await (Task<bool>)doPackage.Invoke(agent, new object[] { unknown }));
                    Assert.True(await (Task<bool>)doPackage.Invoke(agent, new object[] { known }));
                }
                finally { running.SetValue(agent, false); }
                // The failed branch gets no children at all, while 9320 gets one child holding the
                // two storage leaves.
                Assert.Empty(unknown.Children);
                Assert.Equal(new[] { "桌面收纳盒", "衣物收纳箱" }, known.Children.Single().Children.Select(c => c.Name));
            });
        }
    }
}
