using System;
using System.Drawing;
using System.Windows.Forms;
using AppBase.CefExt;

namespace AppUI.Common
{
    /// <summary>
    /// 承载 CefBrowser 的浏览器窗口. 关闭时只卸下浏览器, 浏览器的停止和释放由 KDisplayer.CloseBrowser 负责
    /// </summary>
    public class KBrowser : Form
    {
        CefBrowser Browser;
        StatusStrip statusStrip;
        ToolStripStatusLabel lbl_Status;

        public KBrowser()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 把浏览器放入窗口, large 为大窗口, statusBar 显示加载状态栏
        /// </summary>
        public void AttachBrowser(CefBrowser browser, bool large, bool statusBar)
        {
            Browser = browser;
            browser.Dock = DockStyle.Fill;
            Controls.Add(browser);
            // 浏览器置于最前, 最后停靠, 填充状态栏以外的区域
            browser.BringToFront();
            if (statusBar)
            {
                statusStrip.Visible = true;
                lbl_Status.Text = "正在加载...";
                browser.OnFrameLoadEnd += OnFrameLoadEnd;
            }
            if (large)
                KTool.CenterForm(this, 1280, 860);
            else
                KTool.CenterForm(this, 900, 640);
        }

        void OnFrameLoadEnd(CefBrowser browser, CefSharp.FrameLoadEndEventArgs e)
        {
            // The load-end event can arrive after the window has been closed and disposed.
            // BeginInvoke on a disposed form would throw, so the event is dropped.
            if (IsDisposed) return;
            // The event may be raised off the UI thread. It is re-posted to the UI thread, because
            // the label may only be touched there.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => OnFrameLoadEnd(browser, e)));
                return;
            }
            lbl_Status.Text = "加载完成 " + e.Url;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // If another handler cancelled the close, the browser stays attached and keeps its
            // subscription.
            if (e.Cancel) return;
            DetachBrowser();
        }

        /// <summary>
        /// 卸下浏览器, 使窗口释放时不连带释放浏览器
        /// </summary>
        void DetachBrowser()
        {
            if (Browser == null) return;
            // Unsubscribe before removal, so a later load end from the reused browser no longer
            // reaches this window.
            Browser.OnFrameLoadEnd -= OnFrameLoadEnd;
            Controls.Remove(Browser);
            Browser = null;
        }

        private void InitializeComponent()
        {
            statusStrip = new StatusStrip();
            lbl_Status = new ToolStripStatusLabel();
            statusStrip.SuspendLayout();
            SuspendLayout();
            // 
            // statusStrip
            // 
            statusStrip.Items.Add(lbl_Status);
            statusStrip.Name = "statusStrip";
            statusStrip.Visible = false;
            // 
            // lbl_Status
            // 
            lbl_Status.Name = "lbl_Status";
            lbl_Status.Text = "";
            // 
            // KBrowser
            // 
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(900, 640);
            Controls.Add(statusStrip);
            Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            Name = "KBrowser";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "浏览器";
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
