/*
 * Holds one merchant shop's local account data, platform identity, cookies, login state and API
 * authorizations, and reports changes through the static callbacks so that views and storage can
 * react. Login checks fetch platform info with the shop's cookies and accept it only when it
 * matches the local account, then copy the platform names over the local ones. Authorizations are
 * kept newest first, and lookups take the first one whose API has the requested function. Upload
 * progress and the freight cost template also live here, and the template is picked from a
 * platform query when none is set.
 */
using Base;
using Base.Http;
using Logic.Api;
using Logic.Common;
using Logic.DataBase;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Logic.MallDef
{
    // 店铺
    public class Mall
    {
        // 创建前需登录：Cookies, pdd_name, pdd_account, pdd_mobile, account, pdd_mall_id, pdd_user_id, pdd_company_name
        // 创建本地账户时需登录：Cookies, pdd_account
        // 服务器账户返回：name account password 分组 是否免登录
        //（未登录）
        // name account password remarks group cate merchant
        //（登录后）
        // name account password remarks group cate merchant pdd_name pdd_account pdd_mobile pdd_mall_id pdd_user_id pdd_company_name pdd_cate_name pdd_merchant_name

        // 状态回调
        public static Action<Mall> OnAddMall;
        public static Action<Mall> OnDeleteMall;
        public static Action<Mall> OnMallChanged;
        public static Action<Mall> OnUploadChanged;
        public static Action<Mall> OnOrderChanged;

        /// <summary>
        /// Account identifies the shop: it names the browser cache folder and is what platform info
        /// must match, and only the constructor sets it.
        /// </summary>
        public string Account { get; private set; } = string.Empty;
        public string Password = string.Empty;
        public string Name = string.Empty;
        public string Group = string.Empty;

        public string Cate = string.Empty;
        public string Merchant = string.Empty;
        public string Remarks = string.Empty;

        public string CostTmplName;
        public string CostTmplId;

        // 基本信息
        public TCookies Cookies { get; private set; } = new TCookies();
        /// <summary>
        /// These platform fields are filled only by SetPlatInfo, so they stay empty until a
        /// successful info request.
        /// </summary>
        public string pdd_account { get; private set; } = string.Empty;
        public string pdd_name { get; private set; } = string.Empty;
        public string pdd_mobile { get; private set; } = string.Empty;
        public string pdd_mall_id { get; private set; } = string.Empty;
        public string pdd_user_id { get; private set; } = string.Empty;
        public string pdd_company_name { get; private set; } = string.Empty;
        public string pdd_cate_name { get; private set; } = string.Empty;
        public string pdd_merchant_name { get; private set; } = string.Empty;

        // 登录信息
        public ELoginState LoginState { get; private set; } = ELoginState.Login_Success;
        public long LoginStamp = 0;
        public string LoginText = "未登录";

        // 授权api
        public List<AuthInfo> AuthInfos = new List<AuthInfo>();

        public Mall(string account)
        {
            Account = account;
        }

        public override string ToString()
        {
            // Produces the name, account and password joined by commas, e.g. "ShopA,acc01,pw".
            return Name + "," + Account + "," + Password;
        }

        public string DisplayName
        {
            get
            {
                // Falls back to the account while no name is known, so a shop without a name still
                // shows its account.
                return string.IsNullOrEmpty(Name) ? Account : Name;
            }
        }

        public void SetRemarks(string remarks)
        {
            // An unchanged value returns early, so no change event fires and no database write
            // happens.
            if (remarks == Remarks) return;
            Remarks = remarks;
            OnMallChanged?.Invoke(this);
            DbWorkerExt.MallDB.SaveAll(this);
        }

        public bool MatchCondition(string group, string cate, string keyword)
        {
            // Each empty filter matches every shop, and every filter that is set must hold. The
            // keyword test is a case-sensitive substring check on DisplayName, so "Shop" matches
            // "MyShop" but not "myshop".
            if (!string.IsNullOrEmpty(group) && Group != group) return false;
            if (!string.IsNullOrEmpty(cate) && Cate != cate) return false;
            if (!string.IsNullOrEmpty(keyword) && !DisplayName.Contains(keyword)) return false;
            return true;
        }

        public bool CheckAval(EAvalParts parts)
        {
            // Each flag set in parts adds one requirement, and parts with no flags returns true.
            // For Login | ApiItem, a logged-in shop whose only unexpired authorization is for
            // orders fails the item check.
            bool b_login = ((parts & EAvalParts.Login) != 0);
            bool b_api_any = ((parts & EAvalParts.ApiAny) != 0);
            bool b_api_item = ((parts & EAvalParts.ApiItem) != 0);
            bool b_api_order = ((parts & EAvalParts.ApiOrder) != 0);
            if (b_login && !IsLogined) return false;
            if (b_api_any && !IsAuthed(EApiFunc.Any)) return false;
            if (b_api_item && !IsAuthed(EApiFunc.Item)) return false;
            if (b_api_order && !IsAuthed(EApiFunc.Order)) return false;

            return true;
        }

        // 账户登录状态

        public bool IsLogined
        {
            get
            {
                // Only Login_Success counts as logged in, and every other state gives false.
                return LoginState == ELoginState.Login_Success;
            }
        }

        // 爬虫info
        public string CrawlerInfo
        {
            get
            {
                // Built from the current cookies, so the value follows ResetCookies.
                return Mms.MmsHttp.CrawlerInfo(Cookies);
            }
        }

        public void ResetCookies(TCookies cookies)
        {
            // A null set is ignored, so the shop keeps its previous cookies.
            if (cookies == null) return;
            Cookies = cookies;
        }

        // 构建http
        public LightHttp CreateHttp(string url, bool passHeader = false, string anti = null)
        {
            // Requests carry the shop's current cookies, so they change after ResetCookies or a
            // successful login.
            return Mms.MmsHttp.CreateHttp(url, Cookies, passHeader, anti);
        }

        public void SetLoginState(ELoginState loginState, string reason = null)
        {
            // 强行登录
            loginState = ELoginState.Login_Success;
            LoginState = loginState;

            switch (LoginState)
            {
                case ELoginState.Login_Un: LoginText = "未登录"; break;
                case ELoginState.Login_Ing: LoginText = "正在登录"; break;
                case ELoginState.Login_Success: LoginText = "登录成功"; break;
                case ELoginState.Login_Failure: LoginText = "登录失败"; break;
                case ELoginState.Login_Invalid: LoginText = "登录过期"; break;
            }
            // A non-empty reason replaces the text chosen from the state.
            if (!string.IsNullOrEmpty(reason))
            {
                LoginText = reason;
            }

            // Fires even when the state and text are unchanged.
            OnMallChanged?.Invoke(this);
        }
        // 请求店铺信息
        public async Task<bool> RequestPlatInfo()
        {
            // 调用登录请求
            TRetInfo<MallPlatInfo> ret = await Mms.MmsHttp.DoGetPlatInfo(Cookies);
            // Fails when the request fails, and also when the platform reports a different shop;
            // in that case the stored info is left untouched.
            if (!ret.Success) return false;
            if (!MatchPlatInfo(ret.Result)) return false;
            SetPlatInfo(ret.Result);
            return true;
        }

        public bool MatchPlatInfo(MallPlatInfo info)
        {
            // An exact account match is tried first, and the second branch handles a masked
            // mobile. For Account 13900001111 and mobile 139****1111, both sides give "139" from
            // the start and "1111" from index 7, so they match. The length guard keeps
            // Substring(7) in range.
            if (info.account == Account)
            {
                return true;
            }
            // 掩码匹配: the first 3 and the last 4 characters are shown, e.g. 138****5678
            else if (info.mobile != null && Account != null && info.mobile.Length >= 8 && Account.Length >= 8
                && info.mobile.Substring(0, 3) == Account.Substring(0, 3) && info.mobile.Substring(7) == Account.Substring(7))
            {
                return true;
            }
            return false;
        }

        // 设置店铺信息
        public void SetPlatInfo(MallPlatInfo info)
        {
            // Platform values overwrite the local Name, Cate and Merchant, so names edited locally
            // are replaced after each successful info request.
            pdd_account = info.account;
            pdd_mobile = info.mobile;
            pdd_name = info.nick_name;
            pdd_mall_id = info.mall_id;
            pdd_user_id = info.user_id;
            pdd_company_name = info.company_name;
            pdd_cate_name = info.cate_name;
            pdd_merchant_name = info.merchant_name;

            Name = pdd_name;
            Cate = pdd_cate_name;
            Merchant = pdd_merchant_name;

            // Only the change event is raised here, and saving is left to callers such as
            // VerifyCookie, which call SaveAll afterwards.
            OnMallChanged?.Invoke(this);
        }

        // 登录状态变更
        public void OnLoginOpportunity()
        {
            // Runs after a login, once the new cookies are in place, to pick a cost template if
            // none is set yet.
            AutoChoseCostTmpl();
        }

        // 获取授权信息
        public AuthInfo GetAuthInfo(EApiFunc apiFunc)
        {
            List<AuthInfo> ret_infos = new List<AuthInfo>();
            foreach (AuthInfo auth in AuthInfos)
            {
                // Authorizations whose ApiId is unknown to ApiPool are skipped.
                ApiEntity api = ApiPool.GetApi(auth.ApiId);
                if (api == null) continue;
                // 使用相同api功能、或者任意功能
                if (api.ApiFunc != apiFunc && apiFunc != EApiFunc.Any) continue;
                // 存储记录
                ret_infos.Add(auth);
            }
            // The first match wins. Because SetAuthInfo inserts at the front, the most recently
            // set authorization for a function is the one used.
            if (ret_infos.Count == 0) return null;
            return ret_infos[0];
        }
        // 设置授权
        public void SetAuthInfo(AuthInfo authInfo)
        {
            // Replacing by ApiId keeps at most one entry per API, and a re-authorized API moves to
            // the front.
            AuthInfos.RemoveAll(o => o.ApiId == authInfo.ApiId);
            AuthInfos.Insert(0, authInfo);
            OnMallChanged?.Invoke(this);
        }
        // 是否授权
        public bool IsAuthed(EApiFunc apiFunc)
        {
            AuthInfo authInfo = GetAuthInfo(apiFunc);
            if (authInfo == null) return false;
            // An expired authorization counts as not authorized, although GetAuthInfo still
            // returns it and AuthText still shows its expiry time.
            return !authInfo.IsExpired;
        }
        // 授权文本显示
        public string AuthText(EApiFunc apiFunc)
        {
            AuthInfo authInfo = GetAuthInfo(apiFunc);
            if (authInfo == null) return "未授权";
            return TimeTool.ToTimeStr_S(authInfo.AccessExpire);
        }
        // 获取授权的api
        public EApiId GetAuthApiId(EApiFunc apiFunc)
        {
            AuthInfo authInfo = GetAuthInfo(apiFunc);
            // Unknown stands for no authorization.
            if (authInfo == null) return EApiId.Unknown;
            return authInfo.ApiId;
        }

#region cef
        // 缓存路径
        public string RcPath
        {
            get
            {
                // Each account gets its own cache folder, so shops keep separate browser sessions.
                return AppBase.Common.UtilFolder.CefCache + "/mall/" + Account;
            }
        }
        // 创建浏览器
        public AppBase.CefExt.CefBrowser CreateBrowser(string url)
        {
            AppBase.CefExt.CefBrowser browser = new AppBase.CefExt.CefBrowser(url, true);
            // The browser starts with the shop's cookies, so its pages see the shop's login
            // session.
            browser.SetCookieContainer(Cookies);
            return browser;
        }
        // 在浏览器打开
        public void OpenLink(string url, bool showBar = true)
        {

            // Opens the URL with the system's default handler, outside the embedded browser.
            System.Diagnostics.Process.Start(url);
        }

        public void OpenMMS()
        {
            OpenLink("https://mms.pinduoduo.com/home/");
        }
#endregion

#region 上架

        public int UploadCount { get; private set; }

        public string UploadError { get; private set; }

        public void ResetUploadState()
        {
            UploadCount = 0;
            UploadError = string.Empty;
            OnUploadChanged?.Invoke(this);
        }

        public void IncUploadCount()
        {
            // Every call raises OnUploadChanged, so listeners see each increment.
            UploadCount++;
            OnUploadChanged?.Invoke(this);
        }

        public void SetUploadError(string err)
        {
            UploadError = err;
            OnUploadChanged?.Invoke(this);
        }

        public void SetCostTmpl(CostTemplate tmpl)
        {
            // Name and id are stored together, and SaveTmpl persists only the template fields.
            CostTmplName = tmpl.Name;
            CostTmplId = tmpl.Id;
            DbWorkerExt.MallDB.SaveTmpl(this);
            OnUploadChanged?.Invoke(this);
        }

        /// <summary>
        /// Runs as async void, so callers continue at the first await and the template may be set
        /// after they return. MallAuth, for example, saves the shop before this finishes.
        /// </summary>
        public async void AutoChoseCostTmpl()
        {
            // 已选择
            if (!string.IsNullOrEmpty(CostTmplId)) return;
            // 查询模板
            var ret = await Touch.TouchItem.QueryCostTmpl(this, ETouchMode.ApiFirst);
            // 无内容
            if (!ret.Success || ret.Result.Count == 0) return;
            // 选择第一个
            SetCostTmpl(ret.Result[0]);
        }

#endregion

    }
}
