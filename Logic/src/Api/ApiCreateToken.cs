/*
 * Exchanges an authorization code for mall tokens: DoStart puts Code into Param before DoCall. The
 * success handler copies the owner name and id, both tokens and their expiry stamps, and the ApiId
 * used into a MallAuthInfo returned through Success.
 */
using Base;
using Logic.Common;
using Newtonsoft.Json.Linq;

namespace Logic.Api
{
    public class ApiCreateToken : ApiTask<MallAuthInfo>
    {
        public string Code;
        public override string Method
        {
            get { return "pdd.pop.auth.token.create"; }
        }

        protected override void DoStart()
        {
            Param["code"] = Code;
            DoCall();
        }

        protected override void OnCallSucceed (JObject j_obj)
        {
            JToken j_token = j_obj["pop_auth_token_create_response"];

            MallAuthInfo info = new MallAuthInfo();
            info.MallAccount = (string)j_token["owner_name"];
            info.MallPlatId = (string)j_token["owner_id"];
            info.AuthInfo.ApiId = ApiId;
            info.AuthInfo.RefreshToken = (string)j_token["refresh_token"];
            info.AuthInfo.RefreshExpire = (long)j_token["refresh_token_expires_at"];
            info.AuthInfo.AccessToken = (string)j_token["access_token"];
            info.AuthInfo.AccessExpire = (long)j_token["expires_at"];

            Success (info);
        }
    }
}
