/*
 * Exercises the item upload against the offers of stubs/MallServer: a full upload started from the
 * screen, stopping and the per-shop limit, the title, price and stock rules of one offer, property
 * matching in a category, the add-item refusals that are retried, and image sizing rules.
 * Uploading tests first get the authorised shop lvye2024 through TestHost.AddShop and the category
 * tree through EnsureCateTree. Each body runs on TestHost's UI thread and polls with Until while
 * the upload tasks advance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using AppBase.Common;
using AppBase.ImageExt;
using AppBase.PlatCateDef;
using AppBase.PlatItemDef;
using AppUI.CtrlExt.DataGrid;
using Base;
using Logic.Common;
using Logic.ItemUpload;
using Logic.MallDef;
using Logic.PropAdapter;
using Metro.Common;
using Xunit;

namespace Metro.Tests
{
    public class UploadTests
    {
        // Offers of stubs/MallServer/data.json
        const string Good = "705747622293";         // T恤, uploads cleanly
        /// <summary>
        /// ManySkus and WidePrices draw the SKU-count and price-range refusals that
        /// ApiAddItem_RetriesOnBuyLimitSkuCountAndPriceRange expects to be retried.
        /// </summary>
        const string ManySkus = "618361002835";     // 24 SKUs, the server takes 20
        const string NoCate = "672910385514";       // its title matches no category
        const string WidePrices = "689201773350";   // 19.9 .. 128, the server takes 5x

        /// <summary>
        /// This is the link form ImportUploadData accepts; an import of two such links plus "not a
        /// link" yields two rows.
        /// </summary>
        static string Link(string id) => "https://detail.1688.com/offer/" + id + ".html";

        /// <summary>The category tree the upload needs, generated as 更新类目 does when missing.</summary>
        static async Task EnsureCateTree()
        {
            var agent = Singleton<CateAgent>.Instance;
            // Waits out any generation already running, so DoGenerate is not started on a busy
            // agent.
            await TestHost.Until(() => !agent.IsRunning, 120000);
            // The tree built earlier in the run is reused when all three category ids the tests
            // look up are present.
            if (new[] { "8540", "9303", "9304" }.All(id => PinDDCateTree.Instance.GetCate(id) != null)) return;
            agent.DoGenerate();
            await TestHost.Until(() => !agent.IsRunning, 120000);
            Assert.NotNull(PinDDCateTree.Instance.GetCate("8540"));
        }

        [Fact]
        public void Upload_FromScreen_GoodOfferSucceeds_FailingOfferKeepsReason()
        {
            TestHost.RunUi(async () =>
            {
                // AddShop returns the shop already authorised in this run, so the tests share one
                // lvye2024.
                var mall = await TestHost.AddShop("lvye2024");
                await EnsureCateTree();
                var upload = TestHost.Upload;
                var pending = upload.dg_List;
                var done = upload.dg_SuccessList;
                var shops = TestHost.Field<CMallList>(upload, "ctrl_MallList").dg_List;
                foreach (DataGridViewRow r in shops.Rows)
                    r.Cells[DataGridExtGrid.CheckIndex].Value = r.Tag == mall;
                // Clears leftovers so the row count awaited below counts only this import.
                pending.Rows.Clear();

                var steps = new List<string>();
                DataGridViewCellEventHandler onCell = (s, e) =>
                {
                    // Watches the last column, the row's progress text; the successful row leaves
                    // this list, so its steps must be recorded while they happen and checked later
                    // as prefixes.
                    if (e.RowIndex >= 0 && e.ColumnIndex == pending.Columns.Count - 1)
                        steps.Add(pending.Rows[e.RowIndex].Cells[e.ColumnIndex].Value as string);
                };
                pending.CellValueChanged += onCell;

                upload.ImportUploadData(Link(Good) + "\r\n" + Link(NoCate) + "\r\nnot a link");
                await TestHost.Until(() => pending.Rows.Count == 2);
                // The success list may hold rows from earlier tests; the new success is checked as
                // one more than this count.
                int before = done.Rows.Count;

                var start = TestHost.Field<ToolStripButton>(upload, "tsb_Start");
                start.PerformClick();
                var uploader = TestHost.Field<ItemUploader>(upload, "ItemUploader");
                // A second click while the uploader runs only warns and keeps the same
                // ItemUploader instead of starting another.
                start.PerformClick();
                Assert.Contains("请等待当前任务结束", TestHost.Messages);
                Assert.Same(uploader, TestHost.Field<ItemUploader>(upload, "ItemUploader"));
                await TestHost.Until(() => uploader.IsFinished, 120000);
                // Unhooked before the asserts so later tests' changes to this grid do not feed the
                // list.
                pending.CellValueChanged -= onCell;

                // The failure stays in the pending list with its reason.
                var left = Assert.Single(pending.Rows.Cast<DataGridViewRow>());
                Assert.Equal(NoCate, ((UploadInfo)left.Tag).SrcId);
                // The category-matching failure keeps its row and shows its reason in it.
                Assert.Equal("匹配类目失败", left.GetCellByIndex(-1).Value);

                // The success moved to 成功列表: source, goods id with its link, title, shop, category, price.
                Assert.Equal(before + 1, done.Rows.Count);
                var row = done.Rows[done.Rows.Count - 1];
                var ok = (UploadSuccess)row.Tag;
                Assert.Equal(Good, ok.SrcId);
                Assert.Matches("^[0-9]+$", (string)row.GetCellByIndex(1).Value);
                // Column 1 shows the numeric goods id and carries the goods link in the cell's
                // Tag.
                Assert.Equal(EPlat.Pinduoduo.ItemToLink(ok.DestId), row.GetCellByIndex(1).Tag);
                Assert.Contains("纯棉短袖T恤", (string)row.GetCellByIndex(2).Value);
                Assert.Equal(mall.DisplayName, row.GetCellByIndex(3).Value);
                Assert.Equal(PinDDCateTree.Instance.GetBriefPath("8540"), row.GetCellByIndex(4).Value);
                // The lowest price: at most 1.08x the source's lowest (29.9).
                Assert.Equal(ok.MinPrice, (float)row.GetCellByIndex(5).Value);
                // Trace: 29.9 × 1.08 = 32.292, so 32.29 is the capped lowest price rounded to
                // cents.
                Assert.InRange(ok.MinPrice, 29f, 32.29f);

                // The shop's 上货 column counts the success.
                var shopRow = shops.Rows.Cast<DataGridViewRow>().First(r => r.Tag == mall);
                // Column 3 of the shop row holds the count as text.
                Assert.Equal("1", shopRow.GetCellByIndex(3).Value);

                // Each step showed in the row's 上货进度.
                foreach (var step in new[] { "正在分析商品", "正在匹配类目", "正在匹配属性", "正在处理SKU", "正在下载图片", "正在转换图片", "正在上传图片", "正在上传" })
                    Assert.Contains(steps, s => s != null && s.StartsWith(step));
            }, 180000);
        }

        [Fact]
        public void Upload_StopAndLimitPerMall()
        {
            TestHost.RunUi(async () =>
            {
                var mall = await TestHost.AddShop("lvye2024");
                await EnsureCateTree();
                // ParalCount 1 runs the items one at a time, and LimitPerMall 1 lets the shop take
                // a single success.
                var param = new ItemUploadParam { ParalCount = 1, LimitPerMall = 1 };
                var fails = new List<string>();
                var ok = new List<string>();
                // Each call builds a new uploader that shares ok and fails, so the second run
                // would show any result the stopped first run left behind.
                ItemUploader Run(params string[] ids)
                {
                    var uploader = new ItemUploader();
                    uploader.OnUploadSucceed = (g, s) => ok.Add(s.SrcId);
                    uploader.OnUploadFailed = (g, f) => fails.Add(f.ErrMsg);
                    uploader.Upload(new List<Mall> { mall }, param,
                        ids.Select(id => new UploadInfo { SrcPlat = EPlat.Ali1688, SrcId = id, Guid = IDCreator.NextGuid }).ToList());
                    return uploader;
                }

                // 停止 during the first item: nothing of that run ends as a success or a failure.
                var first = Run(Good, Good);
                // Stops from the progress callback as property matching starts, while the first
                // item is partway through its steps.
                first.OnUploadProgress = (g, p) => { if (p.StartsWith("正在匹配属性")) first.Stop(); };
                await TestHost.Until(() => first.IsFinished, 60000);
                // The extra wait gives a late callback of the stopped item time to reach ok or
                // fails before both are checked empty.
                await Task.Delay(2000);
                Assert.Empty(ok);
                Assert.Empty(fails);

                // A shop that reached LimitPerMall is dropped with the reason; the next item has none left.
                var second = Run(Good, Good);
                await TestHost.Until(() => second.IsFinished, 120000);
                Assert.Single(ok);
                Assert.Equal(new[] { "无店铺可选" }, fails);
                // Trace: the first Good succeeds and fills the shop's one slot; the second finds
                // no shop under its limit and fails with 无店铺可选; the display then shows the count
                // and the reason.
                Assert.Equal("1: 已上够1", mall.UploadDisplay());
            }, 180000);
        }

        [Fact]
        public void TranslateItem_TitlePriceAndStockRules()
        {
            TestHost.RunUi(async () =>
            {
                var param = new ItemUploadParam { TitlePrefix = "包邮特价", PriceMulti = 2, MaxStockForSku = 50, MinStockToZero = 5 };
                var info = new UploadInfo { SrcPlat = EPlat.Ali1688, SrcId = Good, Guid = IDCreator.NextGuid };
                var titles = new List<string>();
                // The task is driven step by step rather than through Upload, so TranslateItem can
                // run again on the same analysed offer with changed parameters; a null return
                // means the step passed, and a string is its reason.
                var task = new ItemUploadTask { Uploader = new ItemUploader { OnUpdateTitle = (g, t) => titles.Add(t) }, UploadParam = param, UploadInfo = info };
                Assert.Null(await task.AnalyzeSrcItem());
                // DestItem is private and is read by reflection after each TranslateItem.
                PlatItem Dest() => TestHost.Field<PlatItem>(task, "DestItem");
                float[] Prices() => Dest().SkuProducts.Select(p => p.Price).Distinct().OrderBy(p => p).ToArray();

                // Prefix first, then cut to 60 UTF-8 bytes from the tail; prices capped at 1.08x; stock capped.
                Assert.Null(await task.TranslateItem());
                Assert.Equal("包邮特价2024夏季新款纯棉短袖T恤女宽松百搭", Dest().Title);
                Assert.Equal(Dest().Title, titles.Last());
                // PriceMulti is 2, yet prices stop at the 1.08 cap: 29.9 becomes 32.29, not 59.8.
                Assert.Equal(new[] { 32.29f, 34.45f }, Prices());
                // MaxStockForSku 50 caps every SKU's stock.
                Assert.All(Dest().SkuProducts, p => Assert.Equal(50, p.Stock));

                // Custom title with reject words; added price, integer part; stock under the threshold is zeroed.
                param.UseCustomTitle = true;
                // The reject word is cut from the custom title, then the prefix goes in front.
                info.CustomTitle = "2024纯棉短袖T恤女夏季上衣宽松";
                param.TitleRejectWords = new[] { "2024" };
                param.PriceMulti = 1;
                param.PriceAddMin = 1;
                param.PriceAddMax = 1;
                param.PriceIntPart = true;
                param.MinStockToZero = 60;
                Assert.Null(await task.TranslateItem());
                Assert.Equal("包邮特价纯棉短袖T恤女夏季上衣宽松", Dest().Title);
                // Trace: no multiplier, add 1, keep the integer part: 29.9 + 1 = 30.9 gives 30,
                // and the other price ends at 32 the same way.
                Assert.Equal(new[] { 30f, 32f }, Prices());
                // MinStockToZero 60 is above the capped stock of 50, so every SKU is zeroed.
                Assert.All(Dest().SkuProducts, p => Assert.Equal(0, p.Stock));

                // Each rule fails in turn on the same title: the minimum length, then a filter
                // word in the title, then a filter word matching the offer's brand.
                param.TitleMinLength = 60;
                Assert.Equal("标题长度小于60", await task.TranslateItem());
                param.TitleMinLength = 20;
                param.TitleFilterWords = new[] { "纯棉" };
                Assert.Equal("标题被 纯棉 过滤", await task.TranslateItem());
                param.TitleFilterWords = new[] { "绿野" };
                Assert.Equal("品牌被 绿野 过滤", await task.TranslateItem());
            });
        }

        [Fact]
        public void PropMatcher_FillsRequiredAndChildProperties()
        {
            TestHost.RunUi(async () =>
            {
                var mall = await TestHost.AddShop("lvye2024");
                await EnsureCateTree();
                // Builds an item in category 8540 from name/value pairs and runs the matcher to
                // its end; random options and default props are off, so only the given values can
                // fill properties.
                async Task<PropMatcher> Match(params string[] attrs)
                {
                    var item = new PlatItem();
                    item.SetCate(PinDDCateTree.Instance.GetCate("8540"));
                    for (int i = 0; i < attrs.Length; i += 2) item.SetAttr(attrs[i], attrs[i + 1]);
                    var matcher = new PropMatcher
                    {
                        TargetMall = mall,
                        TargetItem = item,
                        UploadParam = new ItemUploadParam { RandPropOption = false, UseDefaultProp = false },
                    };
                    await matcher.AwaitDrive();
                    return matcher;
                }
                // Lists each filled template as name:option vid, in the matcher's result order.
                string Filled(PropMatcher m) => string.Join(",", m.RetValue.Select(u => u.Template.Name + ":" + u.OptionVid));

                // 成分含量 hangs under 材质: the nearest percentage among the options of the chosen 材质.
                var m1 = await Match("品牌", "绿野", "材质", "纯棉", "成分含量", "92%", "适用季节", "夏季");
                Assert.True(m1.IsSuccess, m1.RetError);
                Assert.Equal("品牌:101,材质:201,成分含量:302", Filled(m1));
                var m2 = await Match("品牌", "绿野", "材质", "雪纺", "成分含量", "92%");
                // The same 92% lands on a different 成分含量 option here because the options offered
                // depend on the chosen 材质.
                Assert.Equal("品牌:101,材质:203,成分含量:304", Filled(m2));

                // With 材质 棉 the parent fills, but 纯 gives no percentage, so the child property
                // fails; with 麻 the required 材质 itself fails.
                Assert.Equal("子必填属性 成分含量 填充失败", (await Match("品牌", "绿野", "材质", "棉", "成分含量", "纯")).RetError);
                Assert.Equal("必填属性 材质 填充失败", (await Match("品牌", "绿野", "材质", "麻")).RetError);
            });
        }

        [Fact]
        public void ApiAddItem_RetriesOnBuyLimitSkuCountAndPriceRange()
        {
            TestHost.RunUi(async () =>
            {
                var mall = await TestHost.AddShop("lvye2024");
                await EnsureCateTree();
                var progress = new List<string>();
                var ok = new List<string>();
                var fails = new List<string>();
                var uploader = new ItemUploader
                {
                    OnUploadProgress = (g, p) => progress.Add(p),
                    OnUploadSucceed = (g, s) => ok.Add(s.SrcId),
                    OnUploadFailed = (g, f) => fails.Add(f.ErrMsg),
                };
                // An order limit under the group size is refused with "...请重新设置限购".
                var param = new ItemUploadParam { OrderLimit = 1, ParalCount = 2 };
                // OrderLimit 1 draws the buy-limit refusal, and ParalCount 2 runs two of the three
                // offers at a time.
                uploader.Upload(new List<Mall> { mall }, param, new[] { Good, ManySkus, WidePrices }
                    .Select(id => new UploadInfo { SrcPlat = EPlat.Ali1688, SrcId = id, Guid = IDCreator.NextGuid }).ToList());
                await TestHost.Until(() => uploader.IsFinished, 180000);

                // Every refusal shows up as a 处理 progress line and is retried, so all three offers
                // end as successes and none fails.
                Assert.Empty(fails);
                Assert.Equal(3, ok.Count);
                Assert.Contains(progress, p => p.StartsWith("正在上传 ,处理: ") && p.Contains("设置限购"));
                Assert.Contains(progress, p => p.StartsWith("正在上传 ,处理: sku数量超过限制"));
                Assert.Contains(progress, p => p.StartsWith("正在上传 ,处理: 商品的价格的范围过大"));
            }, 240000);
        }

        [Fact]
        public void ImageRule_GallerySquareWithinBounds_DetailKeepsShape()
        {
            TestHost.RunUi(async () =>
            {
                // Downloads the image of the given size, applies the rule and returns the encoded
                // result's size, or null when the rule refuses it; each result must fit in one
                // megabyte.
                async Task<Size?> Format(string size, ImageRule rule)
                {
                    var img = new ItemImage("https://cbu01.alicdn.com/img/ibank/R_" + size + ".jpg");
                    Assert.True(await img.Download());
                    if (!await img.ApplyRule(rule)) return null;
                    var bytes = Convert.FromBase64String(await img.ToBase64());
                    Assert.True(bytes.Length <= Base.Define.MegaByte);
                    using (var bmp = Image.FromStream(new MemoryStream(bytes))) return bmp.Size;
                }

                // Gallery images come out square: 800x1000 becomes 1000x1000, 2000x1600 comes down
                // to 1500x1500, and 300x200 goes up to 480x480.
                Assert.Equal(new Size(1000, 1000), await Format("800x1000", ItemImageExt.GalleryRule));
                Assert.Equal(new Size(1500, 1500), await Format("2000x1600", ItemImageExt.GalleryRule));
                Assert.Equal(new Size(480, 480), await Format("300x200", ItemImageExt.GalleryRule));
                // Detail images keep their shape; 750x1000 already fits the bounds and comes out
                // unchanged.
                Assert.Equal(new Size(750, 1000), await Format("750x1000", ItemImageExt.DetailRule));
                // Too narrow and too tall at once: no scale fits the detail bounds.
                Assert.Null(await Format("400x3000", ItemImageExt.DetailRule));
            });
        }
    }
}
