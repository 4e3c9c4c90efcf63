/*
 * Holds one registered application's credentials and turns a method call into a signed request to
 * the platform gateway. CallMethod drives the flow. FormatParam adds the common fields and turns
 * the caller's values into strings, CalcSign builds the signature over every field, and the reply
 * JSON is either returned whole or reduced to an error message. The properties are set only in the
 * constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Base;
using Base.Http;
using Logic.MallDef;

namespace Logic.Api
{
    public class ApiEntity
    {
        public EApiId ApiId { get; private set; }

        public EApiFunc ApiFunc { get; private set; }

        public string ClientName { get; private set; }

        public string ClientId { get; private set; }

        public string ClientSecret { get; private set; }

        public string RedirectUri { get; private set; }

        public string ServiceId { get; private set; }

        public string AuthUrl => $"https://mms.pinduoduo.com/open.html?response_type=code&client_id={ClientId}&redirect_uri={RedirectUri}";

        public string OrderUrl => "";

        public ApiEntity(EApiId apiId, EApiFunc apiFunc, string name, string clientId, string secret, string uri, string serviceId)
        {
            ApiId = apiId;
            ApiFunc = apiFunc;
            ClientId = clientId;
            ClientName = name;
            ClientSecret = secret;
            RedirectUri = uri;
            ServiceId = serviceId;
        }

        /// <summary>
        /// Sorts the fields by key, then hashes ClientSecret + key1value1key2value2... +
        /// ClientSecret with Encrypter.md5. For example, with secret S and fields {b:"2", a:"1"}
        /// the input is Sa1b2S. Values are appended in their string form, which is why FormatParam
        /// converts them first.
        /// </summary>
        public async Task<TResult> CalcSign(Dictionary<string, object> param)
        {
            //参数排序
            var sortedParam = new SortedDictionary<string, object>();
            foreach(var pair in param) sortedParam.Add(pair.Key, pair.Value);

            //进行签名前置加密体拼接
            var sb = new StringBuilder();
            sb.Append(ClientSecret);
            foreach (var pair in sortedParam)
            {
                sb.Append(pair.Key);
                sb.Append(pair.Value);
            }
            sb.Append(ClientSecret);

            //加密
            string sign = Encrypter.md5(sb.ToString());

            return TResult.Succeed(sign);
        }

        public async Task<TRetInfo<Dictionary<string,object>>> FormatParam(string method, Dictionary<string, object> param = null)
        {
            if (param == null) param = new Dictionary<string, object>();

            var formatParam = new Dictionary<string, object>();
            formatParam["type"] = method;
            formatParam["client_id"] = ClientId;
            formatParam["timestamp"] = TimeTool.CurrentTimeStamp_MS.ToString();
            formatParam["data_type"] = "JSON";
            // Caller fields are written after the common ones, so a caller key such as timestamp
            // overwrites the default. Null becomes an empty string, and collections such as lists
            // and dictionaries become JSON, so a List<int> {1,2} becomes [1,2]. Anything else,
            // including a string, goes through ToString.
            foreach(var pair in param)
            {
                object value = pair.Value;
                if (value == null)
                {
                    value = string.Empty;
                }
                else if(value is ICollection)
                {
                    value = JsonConvert.SerializeObject(pair.Value);
                }
                formatParam[pair.Key] = value.ToString();
            }

            // The signature covers the common and the caller fields; sign is added only afterwards
            // so it is not part of its own input.
            TResult ret = await CalcSign(formatParam);
            if (!ret) return ret.Message;
            formatParam["sign"] = ret.Message;
            return formatParam;
        }

        //调用API方法，POST，可进行签名
        public async Task<TRetInfo<JObject>> CallMethod(string method, Dictionary<string,object> textParam = null)
        {
            TRetInfo<Dictionary<string, object>> retFormat = await FormatParam(method, textParam);
            if (!retFormat) return retFormat.Message;
            Dictionary<string, object> formatParam = retFormat.Result;

            var http = new LightHttp("https://gw-api.pinduoduo.com/api/router");
            http.SetTimeOut(LightHttp.HTTP_TIME_OUT_LEVEL_2);
            http.SetRWTimeOut(LightHttp.HTTP_TIME_OUT_LEVEL_3);
            // Posts the signed fields as a JSON body; a null or empty reply is reported as a
            // failure message.
            string result = await http.DoPostJson(formatParam);
            if (string.IsNullOrEmpty(result))
            {
                return "调用失败: 无返回值";
            }
            try
            {
                JObject j_obj = JObject.Parse(result);
                // A reply without error_response is returned whole. Otherwise the message comes
                // from error_msg and sub_msg: an empty error_msg gives sub_msg, two differing
                // values give "A: B", and equal values or an empty sub_msg give error_msg alone.
                JToken j_err = j_obj["error_response"];
                if (j_err == null) return j_obj;

                string err_msg = j_err.GetValue("error_msg", null as string);
                string sub_msg = j_err.GetValue("sub_msg", null as string);
                if (string.IsNullOrEmpty(err_msg)) return sub_msg;
                if (!string.IsNullOrEmpty(sub_msg) && !err_msg.Equals(sub_msg)) return err_msg + ": " + sub_msg;
                return err_msg;
            }
            catch(Exception ex)
            {
                // A parse or field access failure is logged and reported as a non-JSON reply.
                GLogger.Exception(ex.ToString());
                return "调用失败: 返回值非JSON";
            }
        }
    }
}
