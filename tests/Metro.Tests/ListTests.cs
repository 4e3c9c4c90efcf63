/*
 * Exercises the upload screen's grids through their toolbar buttons and private handlers, on the
 * shared KItemUpload from TestHost. Each test first empties the list. InputLinks then opens the
 * rich input box, checks that it already holds two 1688 offer links, appends the extra lines,
 * confirms, and waits for the expected row count. Tab titles show the row count in brackets. Each
 * row's Tag holds its UploadInfo or UploadSuccess, and a row's tick decides whether it is
 * exported, deleted or uploaded.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using AppUI.CtrlExt.DataGrid;
using Logic.ItemUpload;
using MaterialSkin.Controls;
using Metro.Common;
using Metro.ItemUpload;
using Xunit;

namespace Metro.Tests
{
    /// <summary>
    /// The upload screen's lists: input of links, custom title, list tools and export, batch select.
    /// </summary>
    public class ListTests
    {
        static object Call(object owner, string name, params object[] args)
        {
            // Looks up a non-public instance method by name; a wrong name leaves method null, so
            // Invoke throws.
            var method = owner.GetType().GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            return method.Invoke(owner, args);
        }

        static void Click(object owner, string button) => TestHost.Field<ToolStripButton>(owner, button).PerformClick();

        /// <summary>
        /// The last open form of type T; Last throws if no such form is open.
        /// </summary>
        static T LastOpen<T>() where T : Form => Application.OpenForms.OfType<T>().Last();

        /// <summary>输入链接 with the given extra lines, 确定; waits until the rows are in.</summary>
        static async Task InputLinks(KItemUpload upload, string extra, int expectRows)
        {
            var list = TestHost.Field<DataGridView>(upload, "dg_List");
            Click(upload, "tsb_Input");
            var frm = LastOpen<KInputRich>();
            // The box opens with two offer links, so the expected row count is two plus the extra
            // 1688 links.
            Assert.Contains("https://detail.1688.com/offer/705747622293.html", frm.txt_Input.Text);
            Assert.Contains("https://detail.1688.com/offer/618361002835.html", frm.txt_Input.Text);
            frm.txt_Input.Text += extra;
            TestHost.Field<MaterialButton>(frm, "btn_Confirm").PerformClick();
            await TestHost.Until(() => list.RowCount == expectRows);
        }

        [Fact]
        public void InputLinks_AddsOneRowPer1688Link_EmptyBoxAddsNothing()
        {
            TestHost.RunUi(async () =>
            {
                var upload = TestHost.Upload;
                var list = TestHost.Field<DataGridView>(upload, "dg_List");
                Click(upload, "tsb_Clean");
                Assert.Equal("上货列表", TestHost.Field<TabPage>(upload, "tabPage1").Text);

                // Of the appended lines only the 1688 offer link counts. The blank line, the plain
                // text and the Taobao and Pinduoduo links add no row, giving 2 + 1 = 3 rows, with
                // SrcIds in input order.
                await InputLinks(upload, "\r\n不是链接\r\nhttps://item.taobao.com/item.htm?id=123\r\n"
                    + "https://mobile.yangkeduo.com/goods.html?goods_id=456\r\nhttps://detail.1688.com/offer/653288471026.html", 3);
                Assert.Equal(new[] { "705747622293", "618361002835", "653288471026" }, list.GetSelectedTags<UploadInfo>().Select(i => i.SrcId));
                // The first cell's Tag keeps the full link.
                Assert.Equal("https://detail.1688.com/offer/653288471026.html", list.Rows[2].GetCellByIndex(0).Tag);
                Assert.Equal("上货列表(3)", TestHost.Field<TabPage>(upload, "tabPage1").Text);

                Click(upload, "tsb_Input");
                var frm = LastOpen<KInputRich>();
                // Confirming an empty box hides the window and adds nothing; the fixed 200 ms
                // delay gives any row adding time to show up.
                frm.txt_Input.Text = "";
                TestHost.Field<MaterialButton>(frm, "btn_Confirm").PerformClick();
                await Task.Delay(200);
                Assert.Equal(3, list.RowCount);
                Assert.False(frm.Visible);
            });
        }

        [Fact]
        public void EditTitle_BecomesCustomTitle_ThatTranslateItemUses()
        {
            TestHost.RunUi(async () =>
            {
                var upload = TestHost.Upload;
                var list = TestHost.Field<DataGridView>(upload, "dg_List");
                Click(upload, "tsb_Clean");
                await InputLinks(upload, "", 2);

                // 编辑 of the first row: KInput shows the row's title; the text entered becomes its title.
                var row = list.Rows[0];
                // The 编辑 cell is found by header text, and the list's private cell-click handler
                // is called with it.
                var cell = row.Cells[list.Columns.Cast<DataGridViewColumn>().First(c => c.HeaderText == "编辑").Index];
                Call(upload, "OnClickListContent", list, cell);
                var input = LastOpen<KInput>();
                var box = TestHost.Field<TextBoxString>(input, "txt_Input");
                // The row has no custom title yet; a null Text counts as empty.
                Assert.Equal("", box.Text ?? "");
                box.Text = "自定义的标题很长很长很长";
                TestHost.Field<MaterialButton>(input, "btn_Confirm").PerformClick();
                Assert.Equal("自定义的标题很长很长很长", row.GetCellByProp("item_title").Value);

                // An empty text changes nothing.
                Call(upload, "OnClickListContent", list, cell);
                input = LastOpen<KInput>();
                box = TestHost.Field<TextBoxString>(input, "txt_Input");
                // The box now opens on the custom title.
                Assert.Equal("自定义的标题很长很长很长", box.Text);
                box.Text = "";
                TestHost.Field<MaterialButton>(input, "btn_Confirm").PerformClick();
                Assert.Equal("自定义的标题很长很长很长", row.GetCellByProp("item_title").Value);

                // The upload takes the rows' UploadInfo (as 开始上货 does) and TranslateItem uses the title.
                var info = list.GetSelectedTags<UploadInfo>()[0];
                // The same instance: the edit changed the row's own UploadInfo.
                Assert.Same(row.Tag, info);
                string shown = null;
                // Both steps return null, meaning no error. With UseCustomTitle set, OnUpdateTitle
                // reports TitlePrefix followed by the custom title.
                var uploader = new ItemUploader { OnUpdateTitle = (guid, t) => shown = t };
                var task = new ItemUploadTask { Uploader = uploader, UploadInfo = info, UploadParam = new ItemUploadParam { UseCustomTitle = true, TitlePrefix = "新款" } };
                Assert.Null(await task.AnalyzeSrcItem());
                Assert.Null(await task.TranslateItem());
                Assert.Equal("新款自定义的标题很长很长很长", shown);

                // Unticked, the source title stays.
                task.UploadParam.UseCustomTitle = false;
                // With the flag off, the reported title has none of the custom text.
                Assert.Null(await task.TranslateItem());
                Assert.DoesNotContain("自定义", shown);
            });
        }

        [Fact]
        public void SuccessList_DeleteCleanAndExportOfTickedRows()
        {
            TestHost.RunUi(async () =>
            {
                var upload = TestHost.Upload;
                var list = TestHost.Field<DataGridView>(upload, "dg_List");
                var success = TestHost.Field<DataGridView>(upload, "dg_SuccessList");
                var tab = TestHost.Field<TabPage>(upload, "tabPage2");
                Click(upload, "tsb_Clean");
                Click(upload, "tsb_CleanSuccess");
                await InputLinks(upload, "", 2);
                // A shop is added because each success names its account and the export shows its
                // display name.
                var mall = await TestHost.AddShop("lvye2024");

                // The uploader's success handler moves each row to the success list.
                var infos = list.GetSelectedTags<UploadInfo>();
                for (int i = 0; i < infos.Count; i++)
                {
                    // OnUploadSucceed is called by guid, as the uploader's handler would be
                    // called. DestId and MinPrice vary with i so that the export line can be
                    // traced back to its row.
                    Call(upload, "OnUploadSucceed", infos[i].Guid, new UploadSuccess
                    {
                        Guid = infos[i].Guid, SrcPlat = infos[i].SrcPlat, SrcId = infos[i].SrcId,
                        DestId = "90" + i, Title = "标题,带逗号" + i, MallAcc = mall.Account, LeafCatId = "none", MinPrice = 9.5f + i,
                    });
                }
                Assert.Equal(0, list.RowCount);
                Assert.Equal("成功列表(2)", tab.Text);

                // Only ticked rows are exported; link cells give their URLs, commas become spaces.
                success.Rows[0].Cells[DataGridExtGrid.CheckIndex].Value = false;
                // Splitting on both line endings and dropping empty entries makes the check
                // independent of the trailing newline.
                var lines = success.GetExportContent().Split(new[] { "\r\n", "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
                // The header plus the line for i = 1. The SrcId becomes the 1688 offer link and
                // DestId 901 the Pinduoduo goods link. The comma in the title becomes a space,
                // LeafCatId none gives an empty match column, and MinPrice 9.5 + 1 gives 10.5.
                Assert.Equal(new[]
                {
                    "上家ID,商品ID,商品标题,店铺名称,匹配类目,最低团购价",
                    "https://detail.1688.com/offer/618361002835.html,https://mobile.yangkeduo.com/goods.html?goods_id=901,标题 带逗号1," + mall.DisplayName + ",,10.5",
                }, lines);

                // 删除 removes the ticked row, 清空 the rest.
                Click(upload, "tsb_DeleteSuccess");
                Assert.Equal(1, success.RowCount);
                // Row 1 was the ticked one, so the row left is the first input, 705747622293.
                Assert.Equal("705747622293", ((UploadSuccess)success.Rows[0].Tag).SrcId);
                Assert.Equal("成功列表(1)", tab.Text);
                Click(upload, "tsb_CleanSuccess");
                Assert.Equal(0, success.RowCount);
                Assert.Equal("成功列表", tab.Text);
            });
        }

        [Fact]
        public void BatchSelect_FromSerialHeader_TicksOrClearsRange_WithinBounds()
        {
            TestHost.RunUi(async () =>
            {
                var upload = TestHost.Upload;
                var list = TestHost.Field<DataGridView>(upload, "dg_List");
                Click(upload, "tsb_Clean");
                // Two extra offer links give four rows.
                await InputLinks(upload, "\r\nhttps://detail.1688.com/offer/653288471026.html\r\nhttps://detail.1688.com/offer/672910385514.html", 4);
                // Writes each row's tick as 1 or 0 in row order; for example, 1001 means rows 1
                // and 4 are ticked.
                System.Func<string> ticks = () => string.Concat(list.Rows.Cast<DataGridViewRow>().Select(r => r.IsSelected() ? "1" : "0"));

                // A click on the serial header (as the grid reports it) opens the window for all rows.
                Call(list, "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(0, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)));
                var frm = LastOpen<DataGridBatchSelect>();
                var from = TestHost.Field<NumericUpDown>(frm, "num_From");
                var to = TestHost.Field<NumericUpDown>(frm, "num_To");
                // The upper bound equals the row count, 4.
                Assert.Equal(4, to.Maximum);

                // Rows 2..3 (shown numbers, both included) cleared; typed values are read as typed.
                from.Text = "3";
                to.Text = "2";
                TestHost.Field<Button>(frm, "btn_UnSelect").PerformClick();
                Assert.Equal("1001", ticks());
                // Beyond the rows: clamped to the last row.
                from.Text = "4";
                to.Text = "99";
                TestHost.Field<Button>(frm, "btn_UnSelect").PerformClick();
                Assert.Equal("1000", ticks());
                from.Text = "2";
                TestHost.Field<Button>(frm, "btn_Select").PerformClick();
                Assert.Equal("1111", ticks());
                frm.Close();

                // The grid's own bounds: indices outside the rows are clamped, the end is exclusive.
                list.BatchSelect(-3, 2, false);
                Assert.Equal("0011", ticks());
                list.BatchSelect(3, 99, false);
                Assert.Equal("0010", ticks());

                // The check header ticks or clears every row, in turn.
                var args = new DataGridViewCellMouseEventArgs(1, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Call(list, "OnColumnHeaderMouseClick", args);
                string first = ticks();
                Assert.Contains(first, new[] { "0000", "1111" });
                Call(list, "OnColumnHeaderMouseClick", args);
                Assert.Equal(first == "0000" ? "1111" : "0000", ticks());
            });
        }
    }
}
