/*
 * A popup form for picking a leaf category from a platform category tree. The tree is shown across
 * four TreeView columns, or the user types text that the injected AnalyzeMethod delegate turns
 * into candidate categories. Selecting a node in one column clears every column to its right and
 * fills the next column with that node's children. The confirm button stays enabled only while
 * some column's selection is a leaf. Search results appear in a list box laid over the columns,
 * and double-clicking a result selects its ancestors column by column through ChoseLeafId. Confirm
 * closes the form and hands the chosen leaf to OnChosedCate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using MaterialSkin;
using MaterialSkin.Controls;

using AppBase;
using AppUI.CtrlExt;
using AppUI.Properties;
using Base;
using AppBase.PlatCateDef;

namespace AppUI.Common
{
    /// <summary>
    /// 点击条件选择框弹出的窗体
    /// </summary>
    public partial class KChoseCate : MaterialForm
    {
        /// <summary>
        /// 选择到末级类目之后的回调函数
        /// </summary>
        public Action<PlatCate> OnChosedCate;
        /// <summary>
        /// 搜索词结果解析方法, 任务返回值表达是否解析成功
        /// </summary>
        public BAction<Task<TRetList<PlatCate>>, string> AnalyzeMethod;

        /// <summary>
        /// 类目树
        /// </summary>
        PlatCateTree CateTree;
        /// <summary>
        /// 各级类目树控件
        /// </summary>
        List<TreeView> TvList;
        /// <summary>
        /// 上一次搜索的文字
        /// </summary>
        string LastTitle;

        /// <summary>
        /// 初始化
        /// </summary>
        public KChoseCate()
        {
            InitializeComponent();

            // The order matters: an index here is both a depth in ChoseLeafId's chain lookup and
            // the scan order that GetChosedCate reverses.
            TvList = new List<TreeView>() { tv_Level_1, tv_Level_2, tv_Level_3, tv_Level_4 };
            // With OwnerDrawAll, DrawNode paints every node of each column, including its
            // selection background and arrow.
            tv_Level_1.DrawMode = TreeViewDrawMode.OwnerDrawAll;
            tv_Level_2.DrawMode = TreeViewDrawMode.OwnerDrawAll;
            tv_Level_3.DrawMode = TreeViewDrawMode.OwnerDrawAll;
            tv_Level_4.DrawMode = TreeViewDrawMode.OwnerDrawAll;
            tv_Level_1.DrawNode += DrawNode;
            tv_Level_2.DrawNode += DrawNode;
            tv_Level_3.DrawNode += DrawNode;
            tv_Level_4.DrawNode += DrawNode;
            txt_ItemTitle.OnEnter += OnEnterTitle;
            // Stays disabled until an AfterSelect handler finds a leaf selection.
            btn_Confrim.Enabled = false;
            // The list box covers the four columns, so it stays hidden until a search succeeds.
            box_CateResults.Visible = false;
            box_CateResults.MouseDoubleClick += OnDoubleClickCateResults;
        }

        /// <summary>
        /// 绑定树所有节点
        /// </summary>
        public void BindTree(PlatCateTree cateTree)
        {
            this.CateTree = cateTree;
            // CateTree is set only here, so this must run before ChoseLeafId. Column 1 gets the
            // top-level categories with their children nested under them; deeper levels are filled
            // lazily by the AfterSelect handlers.
            foreach (PlatCate platCate in CateTree.Root.Children)
            {
                var rootNode = tv_Level_1.Nodes.Add(platCate.Name);
                rootNode.Tag = platCate;
                foreach (PlatCate child in platCate.Children)
                {
                    var node = rootNode.Nodes.Add(child.Name);
                    node.Tag = child;
                }
            }
        }

        /// <summary>
        /// 设置选择的末级类目Id, 自动选择到配置界面上
        /// </summary>
        public void ChoseLeafId(string leafId)
        {
            var targetCate = CateTree.GetCate(leafId);
            if (targetCate == null) return;

            var chain = targetCate.Chain;
            // The first element of the chain is dropped, and each remaining element, up to four,
            // is looked up in the column with the same index.
            chain.RemoveAt(0);
            for (int i = 0; i < chain.Count && i < TvList.Count; ++i)
            {
                var node = TvList[i].Nodes.FindNodeByTag(chain[i]);
                if (node == null)
                {
                    Displayer.Instance.MessageWarn($"未能找到类目 {targetCate.Name}");
                    return;
                }
                // Setting SelectedNode fires that column's AfterSelect, which fills the next
                // column before the next iteration searches it.
                TvList[i].SelectedNode = node;
            }
        }

        /// <summary>
        /// 取得已选择的末级类目
        /// </summary>
        PlatCate GetChosedCate()
        {
            // The columns are scanned from right to left, so the deepest leaf selection wins. For
            // example, a leaf selected in column 2 with columns 3 and 4 empty is returned; if no
            // column holds a leaf, null is returned.
            var reversed = TvList.ToList();
            reversed.Reverse();
            foreach (var tv in reversed)
            {
                if (tv.SelectedNode == null) continue;
                var cat = tv.SelectedNode.Tag as PlatCate;
                if (cat != null && cat.IsLeaf)
                {
                    return cat;
                }
            }
            return null;
        }

        #region 事件

        /// <summary>
        /// 回车搜索文字类目
        /// </summary>
        async void OnEnterTitle(TextBoxString textBox)
        {
            // Without a search delegate, both Enter and the search button do nothing.
            if (AnalyzeMethod == null) return;

            var title = txt_ItemTitle.Text;
            if (string.IsNullOrEmpty(title)) { Displayer.Instance.MessageWarn("请输入文字后再搜索"); return; }
            // Repeating the last successful search shows its old results again without calling the
            // delegate.
            if (title == LastTitle) { box_CateResults.Visible = true; return; }

            var ret = await AnalyzeMethod(title);
            if (!ret.Success) { Displayer.Instance.MessageWarn("搜索失败: " + ret.Message); return; }

            // LastTitle is updated only after a successful search, so a failed search is retried
            // on the next Enter.
            LastTitle = title;
            box_CateResults.Items.Clear();
            foreach (var cate in ret.Result)
            {
                var item = new ListItemCate(cate);
                box_CateResults.Items.Add(item);
            }
            box_CateResults.Visible = true;
            Displayer.Instance.MessageOk("搜索成功, 请双击选择");
        }
        void btn_Search_Click(object sender, EventArgs e)
        {
            // Null is enough here because the handler reads txt_ItemTitle directly instead of
            // using its argument.
            OnEnterTitle(null);
        }

        /// <summary>
        /// 确认选择
        /// </summary>
        void btn_Confrim_Click(object sender, EventArgs e)
        {
            // The selection is read before Close, and the callback runs only after the form has
            // closed; with no leaf selected the form closes silently.
            var cat = GetChosedCate();
            Close();

            if (cat == null) return;

            OnChosedCate?.Invoke(cat);
        }

        /// <summary>
        /// 取消选择, 退出窗体
        /// </summary>
        void btn_Cancel_Click(object sender, EventArgs e)
        {
            Dispose();
        }

        /// <summary>
        /// 第一级类目选择后
        /// </summary>
        private void tv_Level_1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Top-level nodes of column 1 only expand; only their nested children fill column 2.
            if (e.Node.Parent == null) return;

            // Clearing the deeper columns stops stale selections there from being picked up by
            // GetChosedCate.
            tv_Level_2.Nodes.Clear(); tv_Level_3.Nodes.Clear(); tv_Level_4.Nodes.Clear();
            var chosedCate = e.Node.Tag as PlatCate;
            foreach (var child in chosedCate.Children)
            {
                var node = tv_Level_2.Nodes.Add(child.Name);
                node.Tag = child;
            }

            // The button state is recomputed after each selection change, because the new
            // selection may or may not be a leaf.
            btn_Confrim.Enabled = GetChosedCate() != null;
        }

        /// <summary>
        /// 第二级类目选择之后, 更新第三级节点
        /// </summary>
        private void tv_Level_2_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Columns 3 and 4 are cleared together so no selection from an earlier column 2 choice
            // survives.
            tv_Level_3.Nodes.Clear(); tv_Level_4.Nodes.Clear();
            var chosedCate = e.Node.Tag as PlatCate;
            foreach (var child in chosedCate.Children)
            {
                var node = tv_Level_3.Nodes.Add(child.Name);
                node.Tag = child;
            }

            btn_Confrim.Enabled = GetChosedCate() != null;
        }

        /// <summary>
        /// 第三级类目选择之后, 更新第四级节点
        /// </summary>
        private void tv_Level_3_AfterSelect(object sender, TreeViewEventArgs e)
        {
            tv_Level_4.Nodes.Clear();
            var chosedCate = e.Node.Tag as PlatCate;
            foreach (var child in chosedCate.Children)
            {
                var node = tv_Level_4.Nodes.Add(child.Name);
                node.Tag = child;
            }

            btn_Confrim.Enabled = GetChosedCate() != null;
        }

        /// <summary>
        /// 第四级类目选择之后, 设置已选择的类目
        /// </summary>
        private void tv_Level_4_AfterSelect(object sender, TreeViewEventArgs e)
        {
            btn_Confrim.Enabled = GetChosedCate() != null;
        }

        /// <summary>
        /// 双击选择搜索类目
        /// </summary>
        void OnDoubleClickCateResults(object sender, MouseEventArgs e)
        {
            // IndexFromPoint returns -1 when the double-click lands outside any item.
            int index = box_CateResults.IndexFromPoint(e.Location);
            if (index == -1) return;

            box_CateResults.Visible = false;
            // The category is read from SelectedItem rather than from the computed index.
            var cate = (box_CateResults.SelectedItem as ListItemCate).Cate;
            ChoseLeafId(cate.Id);
        }

        #endregion 事件

        #region UI

        /// <summary>
        /// 搜索结果列表中的类目项
        /// </summary>
        class ListItemCate
        {
            public PlatCate Cate;
            public ListItemCate(PlatCate cate) => Cate = cate;
            /// <summary>
            /// The list box shows each result by its full path through ToString.
            /// </summary>
            public override string ToString() => Cate.FullPath;
        }

        private void DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // Top-level nodes of column 1 use default drawing, which keeps their expand glyphs.
            if (sender == tv_Level_1 && e.Node.Parent == null) // 处理树根节点
            {
                e.DrawDefault = true;
            }
            else
            {
                // Nested nodes in column 1 whose bounds start at 0 are not painted.
                if (sender == tv_Level_1 && e.Node.Bounds.Left == 0) return;

                if (e.Node.IsSelected) // 绘制节点背景
                {
                    e.Graphics.FillRectangle(Brushes.DarkCyan, e.Bounds);
                }
                e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                // The text starts at the node's own left edge but at the row's top; the background
                // fills the whole row because FullRowSelect is set.
                e.Graphics.DrawString(e.Node.Text, Font, Brushes.Black, e.Node.Bounds.Left, e.Bounds.Top); // 绘制节点文本

                var cat = e.Node.Tag as PlatCate;
                // Non-leaf categories get a 10x10 arrow drawn 15 px in from the right edge and 5
                // px below the top, showing that the next column will fill.
                if (!cat.IsLeaf)
                {
                    e.Graphics.DrawImage(Resources.right_arrow, e.Bounds.Right - 15, e.Bounds.Top + 5, 10, 10);
                }
            }
        }
        #endregion UI
    }

    /// <summary>
    /// 获取文件对话框的 Filter
    /// </summary>
    public enum EFilter
    {
        /// <summary>
        /// All is 0 and each following member counts up by one, so Wav is 5.
        /// </summary>
        All = 0,
        /// <summary>
        /// TXT文件(*.txt)
        /// </summary>
        Txt,
        /// <summary>
        /// CSV或TXT文件(*.csv;*.txt)
        /// </summary>
        CsvTxt,
        /// <summary>
        /// JPG/JPEG/PNG文件(*.jpg;*.jpeg;*.png
        /// </summary>
        JpgJpegPng,
        /// <summary>
        /// 图片文件(*.jpg;*.jpeg;*.png;*.bmp)
        ///</summary>
        AllImage,
        /// <summary>
        /// Wav音频文件(*.wav)
        ///</summary>
        Wav,
    }
}
