/*
 * Two concrete mall API tasks fix their API function and method name and turn the success JSON
 * into typed results passed to Success. The mall-info task also replaces the request step. Instead
 * of the signed gateway call, it posts the mall's access token and the app's client id as a form
 * to a separate endpoint. It then hands the parsed reply to OnCallFinished, as the gateway path
 * does.
 */
using System;
using System.Collections.Generic;
using Base;
using Base.MTask;
using Base.Http;
using Newtonsoft.Json.Linq;
using Logic.Common;
using Logic.MallDef;

namespace Logic.Api
{
    /// <summary>
    /// 查询：店铺信息
    /// </summary>
    public class ApiQueryMallInfo : ApiBaseMall<MallPlatInfo>
    {
        public override EApiFunc ApiFunc { get { return EApiFunc.Any; } }

        public override string Method { get { return "pdd.mall.info.get"; } }

        protected override async void DoCall()
        {
            var param = new Dictionary<string, object>();
            // The token comes from the mall's auth info for ApiFunc, which is Any here, and the
            // client id from the entity registered for this task's ApiId.
            param["access"] = Mall.GetAuthInfo(ApiFunc).AccessToken;
            param["api_id"] = ApiPool.GetApi(ApiId).ClientId;

            string url = "https://mallinfo.example/getMallInfo.php";
            var http = new LightHttp(url);
            string http_value = await http.DoPostForm(param);
            TRetInfo<JObject> ret;
            try
            {
                // An empty reply or a body that cannot be parsed becomes a failure message instead
                // of throwing.
                ret = string.IsNullOrEmpty(http_value) ? "调用失败: 无返回值" : JObject.Parse(http_value);
            }
            catch (Exception ex)
            {
                GLogger.Exception(ex.ToString());
                ret = "调用失败: 返回值非JSON";
            }
            OnCallFinished(ret);
        }

        protected override void OnCallSucceed(JObject j_obj)
        {
            var j_resp = j_obj["mall_info_get_response"];

            var info = new MallPlatInfo();
            info.account = Mall.Account;
            info.mall_id = j_resp["mall_id"].Value<string>();
            info.nick_name = j_resp["mall_name"].Value<string>();
            info.merchant_type = j_resp["merchant_type"].Value<int>();
            Success(info);
        }
    }

    /// <summary>
    /// 查询：运费模板列表
    /// </summary>
    public class ApiQueryCostTmpl : ApiBaseMall<List<CostTemplate>>
    {
        public override EApiFunc ApiFunc { get { return EApiFunc.Item; } }

        public override string Method { get { return "pdd.goods.logistics.template.get"; } }

        protected override void OnCallSucceed(JObject j_obj)
        {
            var tmplList = new List<CostTemplate>();
            JToken j_resp = j_obj.GetChild("goods_logistics_template_get_response");
            int total = j_resp.GetValue("total_count", 0);
            // A zero or missing total_count ends with an empty list without reading
            // logistics_template_list.
            if (total == 0)
            {
                Success(tmplList); return;
            }
            foreach(var j_unit in j_resp.GetChild("logistics_template_list"))
            {
                var tmpl = new CostTemplate();
                // The id and name fields are read with null as the fallback.
                tmpl.Id = j_unit.GetValue("template_id", null as string);
                tmpl.Name = j_unit.GetValue("template_name", null as string);
                tmplList.Add(tmpl);
            }
            Success(tmplList);
        }
    }
}
