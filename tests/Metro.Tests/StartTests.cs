/*
 * Checks the program's start through TestHost. The lobby hosts the upload screen as a filling
 * child control. Settings saved from that screen come back in a newly built screen. A shop change
 * made after one screen is closed must not fail the body.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;

using MaterialSkin.Controls;
using Metro.ItemUpload;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Metro.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_LobbyHostsUploadScreen_SavedSettingsLoadAgain_ClosedScreenLeavesShopEvents()
        {
            TestHost.RunUi(async () =>
            {
                var upload = TestHost.Upload;
                Assert.NotNull(upload);
                // It is not a window of its own but a child control docked to fill the lobby's
                // area.
                Assert.False(upload.TopLevel);
                Assert.Equal(DockStyle.Fill, upload.Dock);
                Assert.Contains(TestHost.Lobby.RightCommands, c => c.Text == "更新类目");

                TestHost.Field<TextBoxString>(upload, "txt_TitlePrefix").Text = "新款";
                TestHost.Field<ComboBox>(upload, "cbo_PostageProc").SelectedIndex = 2;
                // Saving writes the default profile as JSON into the config folder, which TestHost
                // empties of all but prop_ files at the first start.
                TestHost.Field<MaterialButton>(upload, "btn_SaveConfig").PerformClick();

                var saved = JObject.Parse(File.ReadAllText(Path.Combine(TestHost.ConfigFolder, "ItemUploadParam_default.json")));
                Assert.Equal("新款", (string)saved["TitlePrefix"]);

                // A second screen built from scratch must show both values saved above once it is
                // shown.
                var fresh = new KItemUpload();
                fresh.Show();
                Assert.Equal("新款", TestHost.Field<TextBoxString>(fresh, "txt_TitlePrefix").Text);
                Assert.Equal(2, TestHost.Field<ComboBox>(fresh, "cbo_PostageProc").SelectedIndex);
                // Closed: its shop list leaves the static shop events, so later shop changes reach only live lists.
                fresh.Close();
                var mall = await TestHost.AddShop("lvye2024");
                // Touches the shop after the close; an error from a handler of the closed list
                // would surface through RunUi as the test's failure.
                mall.SetRemarks(mall.Remarks);
            });
        }
    }
}
