/*
 * Checks KChoseCate against a small hand-built tree, with no server involved. ChoseLeafId walks a
 * leaf's path into the column views, and confirming hands the chosen leaf to OnChosedCate.
 */
using System.Windows.Forms;

using AppBase.PlatCateDef;
using AppUI.Common;
using MaterialSkin.Controls;
using Xunit;

namespace Metro.Tests
{
    public class ChoseCateTests
    {
        /// <summary>
        /// SetChild returns the new child, so calls can be chained one level down each. The result
        /// is Root with 服装&gt;女装&gt;连衣裙 holding leaves 1111 and 1112, and 家居&gt;厨具&gt;锅.
        /// </summary>
        static PlatCateTree SmallTree()
        {
            var tree = new PlatCateTree();
            var a = tree.Root.SetChild("1", "服装");
            var a1 = a.SetChild("11", "女装");
            var a11 = a1.SetChild("111", "连衣裙");
            a11.SetChild("1111", "长裙");
            a11.SetChild("1112", "短裙");
            tree.Root.SetChild("2", "家居").SetChild("21", "厨具").SetChild("211", "锅");
            return tree;
        }

        [Fact]
        public void ChoseLeafId_SelectsPath_AndConfirmHandsLeafOn()
        {
            TestHost.RunUi(async () =>
            {
                PlatCate chosed = null;
                var frm = new KChoseCate();
                frm.OnChosedCate = c => chosed = c;
                frm.Show();
                frm.BindTree(SmallTree());

                // Leaf 1112 has the path 服装>女装>连衣裙>短裙; levels 1 to 3 show its parts from the
                // second on.
                frm.ChoseLeafId("1112");
                Assert.Equal("女装", TestHost.Field<TreeView>(frm, "tv_Level_1").SelectedNode.Text);
                Assert.Equal("连衣裙", TestHost.Field<TreeView>(frm, "tv_Level_2").SelectedNode.Text);
                Assert.Equal("短裙", TestHost.Field<TreeView>(frm, "tv_Level_3").SelectedNode.Text);
                var confirm = TestHost.Field<MaterialButton>(frm, "btn_Confrim");
                // Confirm is enabled once a leaf is selected.
                Assert.True(confirm.Enabled);

                // An id outside the tree leaves the columns as they are.
                frm.ChoseLeafId("9999");
                Assert.Equal("短裙", TestHost.Field<TreeView>(frm, "tv_Level_3").SelectedNode.Text);

                confirm.PerformClick();
                Assert.Equal("1112", chosed?.Id);
                await System.Threading.Tasks.Task.Yield();
            });
        }
    }
}
