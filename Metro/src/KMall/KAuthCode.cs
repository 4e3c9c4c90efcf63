using System;
using System.Windows.Forms;

using AppBase;

using Logic.Api;
using Logic.MallDef;

using MaterialSkin.Controls;

namespace Metro.KMall
{
    /// <summary>
    /// 添加店铺: opens the authorisation page of an API app and exchanges the code the page shows
    /// for the shop's token. The new shop reaches the shop list through Mall.OnAddMall.
    /// </summary>
    public partial class KAuthCode : MaterialForm
    {
        EApiId ApiId = EApiId.Item;

        public KAuthCode()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the form itself, so the call can be chained with Show.
        /// </summary>
        public KAuthCode SetApiId(EApiId apiId)
        {
            ApiId = apiId;
            return this;
        }

        private void btn_Open_Click(object sender, EventArgs e)
        {
            // Opened in the program's own browser, which reaches the page the way LightHttp does; the
            // user copies the code shown after choosing the shop.
            Displayer.Instance.ShowBrowser(new AppBase.CefExt.CefBrowser(ApiPool.GetApi(ApiId).AuthUrl, false), false, true);
        }

        private async void btn_Confirm_Click(object sender, EventArgs e)
        {
            string code = txt_Code.Text.Trim();
            if (string.IsNullOrEmpty(code))
            {
                Displayer.Instance.MessageWarn("请输入授权码");
                return;
            }

            // A code is valid once, so the button stays disabled while it is exchanged.
            btn_Confirm.Enabled = false;
            bool ok = await MallAuth.ExchangeCode(code);
            if (ok)
            {
                Displayer.Instance.MessageOk("店铺授权成功");
                Close();
                return;
            }
            // ExchangeCode has shown the gateway's error.
            btn_Confirm.Enabled = true;
        }
    }
}
