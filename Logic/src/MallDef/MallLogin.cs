/*
 * Logs a shop in either by driving the platform login page in an embedded browser or by checking a
 * PASS_ID value directly. Both routes end in VerifyCookie, which asks the platform who the cookie
 * belongs to and accepts it only for the matching shop. On success it stores the cookies and shop
 * info, marks the shop logged in, saves it and fires the success callbacks. MallCheckLoginTask
 * re-checks a shop's existing cookies as a background task.
 */
using Base;
using Logic.Common;
using Logic.DataBase;
using Logic.Mms;
using System;
using System.Linq;
using System.Threading.Tasks;
using CefSharp;
using Base.Http;
using Base.MTask;
using AppBase;
using AppBase.CefExt;

namespace Logic.MallDef
{
    // web登录
    public class MallLoginWeb : MallLogin
    {
        public MallLoginWeb(Mall mall) : base(mall)
        {
        }

        public CefBrowser Start()
        {
            // Opens the login page with a redirect to the merchant home page.
            return Start("https://mms.pinduoduo.com/login?redirectUrl=https%3A%2F%2Fmms.pinduoduo.com%2Fhome");
        }

        public CefBrowser Start(string url)
        {
            CefBrowser browser = TargetMall.CreateBrowser(url);
            // 添加事件回调，自动输入账号密码
            browser.OnFrameLoadEnd += OnFrameLoadEnd;
            // 保存cookie回调
            browser.OnSaveCookie += OnSaveCookie;
            return browser;
        }

        private void OnFrameLoadEnd(CefBrowser browser, CefSharp.FrameLoadEndEventArgs e)
        {
            // 不用后同个browser的实例移除事件
            browser.OnFrameLoadEnd -= OnFrameLoadEnd;

            // 生成js
            string js = JsExt.JsCommon.rand_num_js + JsExt.JsCommon.hack_react_modify_js + $@"{JsExt.JsCommon.hack_react_modify_js}
function input_password()
{{
	var input_password = document.getElementById('passwordId')
	hack_react_modify(input_password, '{(TargetMall.Password?.Contains("'") == false ? TargetMall.Password : string.Empty)}')
}}

function loop_check()
{{
	var input_username = document.getElementById('usernameId')
	if(null == input_username)
	{{
		setTimeout('loop_check()', 300);
		return;
	}}
	document.getElementsByClassName('tab-item last-item')[0].click()
	hack_react_modify(input_username, '{TargetMall.Account}')

	var delay = custom_rand_float(500, 1000)
	setTimeout('input_password()', delay)	
}}
setTimeout('loop_check()', 300);";
            // The script is injected only on the first frame load. It polls every 300 ms for the
            // username field, switches to the last login tab and fills the account, then fills the
            // password after a random 500–1000 ms pause. A password that is null or contains a
            // single quote would not fit inside the quoted JS literal, so an empty string is put
            // in its place and the password must then be typed by hand.
            browser.ExecuteScriptAsync(js);
        }

        /// <summary>
        /// Verification starts without being awaited, so the cookie callback returns at once.
        /// </summary>
        private void OnSaveCookie(CefBrowser browser, TCookie cookie)
        {
            // 只获取PASS_ID
            if (cookie.Name != "PASS_ID") return;
            // 检查Cookies是否是登录之后
            VerifyCookie(cookie);
        }
    }

    public class MallCheckLoginTask : TaskBase
    {
        // 目标店铺
        public Mall TargetMall;

        /// <summary>
        /// Keeps the shop in Login_Ing while the info request is pending. DoStart returns at its
        /// first await, so the finished flag is set only after the request ends.
        /// </summary>
        protected override async void DoStart()
        {
            // 更新状态
            TargetMall.SetLoginState(ELoginState.Login_Ing);
            // 判断是否登录
            if (await TargetMall.RequestPlatInfo())
            {
                TargetMall.SetLoginState(ELoginState.Login_Success);
            }
            else
            {
                TargetMall.SetLoginState(ELoginState.Login_Invalid);
            }
            IsSelfFinishedFlag = true;
        }
    }

    public class MallLogin
    {
        // 登录成功
        public Action OnLoginSuccess;

        protected Mall TargetMall { get; private set; }

        public MallLogin(Mall mall)
        {
            TargetMall = mall;
        }

        // 验证登录信息
        public async Task<bool> VerifyPassID(string passId)
        {
            // Trims whitespace left over from pasting; a null passId throws here.
            passId = passId.Trim();
            TCookie cookie = new TCookie();
            // The single cookie is scoped to the merchant backend domain.
            cookie.Domain = "mms.pinduoduo.com";
            cookie.Name = "PASS_ID";
            cookie.Value = passId;
            return await VerifyCookie(cookie);
        }
        // 保存cookie
        public async Task<bool> VerifyCookie(TCookie cookie)
        {
            // Only this one cookie is tested, in a fresh set, so the shop's current cookies stay
            // in place if verification fails.
            TCookies cookies = new TCookies();
            cookies.SetCookie(cookie);
            // 调用登录请求
            var ret = await MmsHttp.DoGetPlatInfo(cookies);
            if (!ret.Success)
            {
                AppBase.Displayer.Instance.MessageError(ret.Message);
                return false;
            }
            // 截获账号密码保存登录信息
            if (!TargetMall.MatchPlatInfo(ret.Result))
            {
                AppBase.Displayer.Instance.MessageError("所登店铺不匹配");
                return false;
            }
            // 设置登录时间
            TargetMall.LoginStamp = TimeTool.CurrentTimeStamp_S;
            // 保存cookies
            TargetMall.ResetCookies(cookies);
            // 保存店铺信息
            TargetMall.SetPlatInfo(ret.Result);
            // 登录成功
            TargetMall.SetLoginState(ELoginState.Login_Success);
            // 保存cookie
            DbWorkerExt.MallDB.SaveAll(TargetMall);
            AppBase.Displayer.Instance.MessageOk("登录成功");
            await System.Threading.Tasks.Task.Delay(200);
            // 登录时机
            TargetMall.OnLoginOpportunity();
            // fire
            OnLoginSuccess?.Invoke();
            return true;
        }
    }
}
