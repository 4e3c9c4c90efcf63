/*
 * Token pair and expiry times of one API authorization.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Base;
using Base.Http;
using Logic.MallDef;

namespace Logic.Api
{
    public class AuthInfo
    {
        public EApiId ApiId;

        // 平台分配皆可getToken(下一次获取令牌必传此参数值)
        public string RefreshToken;

        // 平台分配皆可getToken，调用API的令牌
        public string AccessToken;

        // access_token过期时间
        public long AccessExpire;

        // refresh_token过期时间
        public long RefreshExpire;

        /// <summary>
        /// Compares only the access expiry with the current seconds timestamp, so AccessExpire is
        /// in seconds; equality counts as still valid.
        /// </summary>
        public bool IsExpired => AccessExpire < TimeTool.CurrentTimeStamp_S;
    }
}
