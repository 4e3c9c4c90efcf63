using AppBase;
using AppBase.Common;
using Base;
using Base.MTask;
using Logic.Common;
using Logic.MallDef;
using Newtonsoft.Json.Linq;

using System.Security.Cryptography;

namespace Logic.Api
{
    /// <summary>
    /// 这里通过检测 Mall 的合法性进入到子类
    /// 注意这个设计，有时候是搞不通的
    /// </summary>
    public abstract class ApiBaseMall<T> : ApiTask<T>
    {
        public Mall Mall = null;
        public virtual EApiFunc ApiFunc { set; get; } = EApiFunc.Unknown;

        /// <summary>
        /// Checks the mall, API function and stored authorization, then adds the access token
        /// before the signed call; when any of them is missing the task fails without a request.
        /// </summary>
        protected override void DoCall ()
        {
            if (Mall == null)
            {
                Fail ("请设置正确的店铺");
                return;
            }

            if (ApiFunc == EApiFunc.Unknown)
            {
                Fail ("请设置正确的API");
                return;
            }

            AuthInfo auth = Mall.GetAuthInfo (ApiFunc);
            if (auth == null)
            {
                Fail (string.Format ("未找到授权信息: {0} {1}", Mall.DisplayName, ApiFunc));
                return;
            }

            // The app identity comes from the authorization, so each call is signed with the app
            // that issued the token.
            ApiId = auth.ApiId;
            Param["access_token"] = auth.AccessToken;

            base.DoCall();
        }
    }

    /// <summary>
    /// 这里将类型擦除为 JObject ，并将子类统一成 ApiBaseMall
    /// </summary>
    public sealed class ApiBaseMall : ApiBaseMall<JObject>
    {
        protected override void OnCallSucceed (JObject j_obj)
        {
            Success (j_obj);
        }
    }
}
