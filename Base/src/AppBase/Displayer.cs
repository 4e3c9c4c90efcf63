/*
 * Routes browser display and user prompts from logic code through a static Instance that the UI
 * layer replaces; the members here are only fallbacks. Without an override, showing a browser does
 * nothing and closing one disposes it. Each message is written to GLogger at the matching level,
 * and a confirmation box resolves to false.
 */
using System;
using System.Threading.Tasks;
using AppBase.CefExt;
using Base;

namespace AppBase
{
    /// <summary>
    /// 界面提示出口: Logic 看不到界面层, 通过它显示浏览器与提示; 界面层 (KDisplayer) 覆盖全部成员.
    /// 未覆盖时提示只写日志.
    /// </summary>
    public abstract class Displayer
    {
        /// <summary>
        /// 程序启动时设置 (Program.Main: new KDisplayer()).
        /// </summary>
        public static Displayer Instance { get; set; }

        public virtual void ShowBrowser(CefBrowser browser, bool large, bool statusBar)
        {
        }

        public virtual void CloseBrowser(CefBrowser browser)
        {
            browser.Dispose();
        }

        public virtual void MessageOk(string tips)
        {
            GLogger.Info(tips);
        }

        public virtual void MessageWarn(string tips)
        {
            GLogger.Warning(tips);
        }

        public virtual void MessageError(string tips)
        {
            GLogger.Error(tips);
        }

        public virtual void MessageBoxOk(string title, string message)
        {
            GLogger.Info($"{title}: {message}");
        }

        /// <summary>
        /// 确认框: 结果为用户的选择; onOk/onCancel 随选择调用.
        /// </summary>
        public virtual Task<bool> MessageBoxOkCancel(string title, string message, Action onOk = null, Action onCancel = null)
        {
            // With no UI to ask, the cancel path is taken: onCancel runs before the task completes
            // with false.
            onCancel?.Invoke();
            return Task.FromResult(false);
        }
    }
}
