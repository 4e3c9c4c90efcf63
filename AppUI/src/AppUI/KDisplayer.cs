/*
 * Implements the Displayer operations for WinForms. Browsers are hosted in new top-level KBrowser
 * forms, and short tips are drawn over the lobby form held in KLobbyBase.Instance. Message boxes
 * are shown modelessly. MessageBoxOkCancel lets a caller await the user's choice without blocking
 * the UI thread: it waits on a semaphore that the box's FormClosed handler releases.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AppBase;
using AppBase.CefExt;
using AppUI.Common;

namespace AppUI
{
    public class KDisplayer : Displayer
    {
        public override void ShowBrowser(CefBrowser browser, bool large, bool statusBar)
        {
            var top = new KBrowser();
            top.AttachBrowser(browser, large, statusBar);
            top.TopLevel = true;
            top.Show();
        }

        public override void CloseBrowser(CefBrowser browser)
        {
            // The root control is closed only when it is a KBrowser. The browser itself is stopped
            // if it was initialized, and is disposed in every case.
            var top = KTool.Root(browser);
            if (top is KBrowser)
            {
                (top as KBrowser).Close();
            }
            if (browser.IsBrowserInitialized)
                browser.Stop();
            browser.Dispose();
        }

        public override void MessageOk(string tips)
        {
            // Tips need the lobby form as their owner, so before any KLobbyBase has been
            // constructed they are dropped without notice.
            if (KLobbyBase.Instance == null)
                return;
            MaterialSkin.MessageTip.ShowOk(KLobbyBase.Instance, tips);
        }

        public override void MessageWarn(string tips)
        {
            if (KLobbyBase.Instance == null)
                return;
            MaterialSkin.MessageTip.ShowWarning(KLobbyBase.Instance,tips, 1000, false);
        }

        public override void MessageError(string tips)
        {
            if (KLobbyBase.Instance == null)
                return;
            MaterialSkin.MessageTip.ShowError(KLobbyBase.Instance,tips, 1000,false);
        }

        public override void MessageBoxOk(string title, string message)
        {
            var box = new KMessageBoxOk();
            box.Init(title, message);
            box.Show();
        }

        public override async Task<bool> MessageBoxOkCancel(string title, string message, Action onOk = null, Action onCancel = null)
        {
            // The semaphore starts with one slot and Wait takes it. The WaitAsync below then stays
            // pending until FormClosed releases the slot, so IsOk is read only after the box has
            // closed.
            var sema = new SemaphoreSlim(1, 1);
            sema.Wait();
            var box = new KMessageBoxOkCancel();
            box.Init(title, message, onOk, onCancel);
            box.Show();
            box.FormClosed += (object s, FormClosedEventArgs e) => 
            {
                sema.Release();
            };
            await sema.WaitAsync();
            return box.IsOk;
        }
    }
}
