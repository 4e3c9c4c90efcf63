using AppBase.ImageExt;
using AppBase.PlatCateDef;
using Base;
using Logic.Common;
using Logic.MallDef;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Logic.Mms
{
    /// <summary>
    /// 商家后台调用 (经 MmsHttp, 店铺cookies; 应答外壳见 MmsHttp: {"success","result"} / {"success":false,"error_msg"}).
    /// 下面只写 result 部分.
    /// 类目
    ///   Mms_QueryStaples:    GET  https://mms.pinduoduo.com/vodka/v2/mms/categories/staples
    ///                        result: [{"id","name","level":1,"is_leaf":false,"children":[{"id","name","level":2,"is_leaf":bool}]}]
    ///   Mms_QueryChidCates:  GET  https://mms.pinduoduo.com/vodka/v2/mms/categories/children?parentId={id}
    ///                        result: [{"id","name","level":int,"is_leaf":bool}]
    ///   Mms_AnalyzeCate:     POST https://mms.pinduoduo.com/vodka/v2/mms/categories/analyze  {"title"}
    ///                        result: [{"cat_id":"叶子类目id","cat_name"}] (最佳在前)
    /// 运费模板
    ///   Mms_QueryCostTmpl:   GET  https://mms.pinduoduo.com/express_base/cost_template/list
    ///                        result: [{"template_id","template_name","update_time": 秒}]
    /// 规格
    ///   Mms_QuerySkuModelTmpl: GET https://mms.pinduoduo.com/glide/mobile/spec/parents
    ///                        result: [{"parent_spec_id","parent_spec_name"}]
    ///   Mms_SetSkuOption:    POST https://mms.pinduoduo.com/glide/mobile/spec/create  {"parent_spec_id","spec_name"}
    ///                        result: {"spec_id"}
    /// 图片
    ///   Mms_UploadImage:     POST https://mms.pinduoduo.com/glide/mobile/image/upload  {"image":"data:image/jpeg;base64,..."}
    ///                        result: {"url"}
    /// 商品草稿 (编辑见 MmsAddItem: POST .../glide/mobile/goodsCommit/action/edit)
    ///   Mms_Create_Commit:   POST https://mms.pinduoduo.com/glide/mobile/goodsCommit/action/create  {}
    ///                        result: {"goods_id","goods_commit_id"}
    ///   Mms_Submit_Commit:   POST https://mms.pinduoduo.com/glide/mobile/goodsCommit/action/submit  {"goods_commit_id"}
    ///                        result: 不读
    ///   Mms_Delete_Commit:   POST https://mms.pinduoduo.com/glide/mobile/goodsCommit/action/delete  {"goods_commit_id"}
    ///                        result: 不读
    /// </summary>
    public static class MmsCalls
    {
        // 解析类目
        private static PlatCate ParseCate(JToken j_cate)
        {
            PlatCate cate = new PlatCate();
            cate.Id = j_cate.GetValue<string>("id");
            cate.Name = j_cate.GetValue<string>("name");
            cate.tmp_Level = j_cate.GetValue("level", 0);
            cate.tmp_Leaf = j_cate.GetValue("is_leaf", false) ? 1 : 0;
            return cate;
        }

        // 一级类目, 带二级子类目
        public static async Task<TRetList<PlatCate>> Mms_QueryStaples(this Mall mall)
        {
            string url = "https://mms.pinduoduo.com/vodka/v2/mms/categories/staples";
            TRetInfo<JObject> retInfo = await MmsHttp.DoHttpGet(mall, url);
            if (!retInfo.Success) return "查询一级类目失败: " + retInfo.Message;
            try
            {
                List<PlatCate> list = new List<PlatCate>();
                foreach (JToken j_sta in retInfo.Result.GetChild("result"))
                {
                    PlatCate staple = ParseCate(j_sta);
                    foreach (JToken j_child in j_sta.GetChild("children"))
                    {
                        staple.AddChild(ParseCate(j_child));
                    }
                    list.Add(staple);
                }
                return list;
            }
            catch (Exception err)
            {
                GLogger.Exception(err.ToString());
                return "一级类目: 解析异常";
            }
        }

        // 下一级类目
        public static async Task<TRetList<PlatCate>> Mms_QueryChidCates(this Mall mall, string parentId)
        {
            string url = $"https://mms.pinduoduo.com/vodka/v2/mms/categories/children?parentId={parentId}";
            TRetInfo<JObject> retInfo = await MmsHttp.DoHttpGet(mall, url);
            if (!retInfo.Success) return "查询子类目失败: " + retInfo.Message;
            try
            {
                List<PlatCate> list = new List<PlatCate>();
                foreach (JToken j_cate in retInfo.Result.GetChild("result"))
                {
                    list.Add(ParseCate(j_cate));
                }
                return list;
            }
            catch (Exception err)
            {
                GLogger.Exception(err.ToString());
                return "子类目: 解析异常";
            }
        }

        // 按标题匹配类目, 只返回本地类目树中已有的类目
        public static async Task<TRetList<PlatCate>> Mms_AnalyzeCate(this Mall mall, string title)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("title", title);
            string url = "https://mms.pinduoduo.com/vodka/v2/mms/categories/analyze";
            TRetInfo<JObject> retInfo = await MmsHttp.DoHttpPost(mall, url, param);
            if (!retInfo.Success) return "匹配类目失败: " + retInfo.Message;
            try
            {
                List<PlatCate> list = new List<PlatCate>();
                foreach (JToken j_tok in retInfo.Result.GetChild("result"))
                {
                    PlatCate cate = PinDDCateTree.Instance.GetCate(j_tok.GetValue<string>("cat_id"));
                    if (cate == null || list.Contains(cate)) continue;
                    list.Add(cate);
                }
                if (list.Count == 0) return "匹配类目失败";
                return list;
            }
            catch (Exception err)
            {
                GLogger.Exception(err.ToString());
                return "匹配类目: 解析异常";
            }
        }

        // 运费模板
        public static async Task<TRetList<CostTemplate>> Mms_QueryCostTmpl(this Mall mall)
        {
            string url = "https://mms.pinduoduo.com/express_base/cost_template/list";
            TRetInfo<JObject> retInfo = await MmsHttp.DoHttpGet(mall, url);
            if (!retInfo.Success) return "查询运费模板失败: " + retInfo.Message;
            try
            {
                List<CostTemplate> list = new List<CostTemplate>();
                foreach (JToken j_tok in retInfo.Result.GetChild("result"))
                {
                    CostTemplate tmpl = new CostTemplate();
                    tmpl.Id = j_tok.GetValue<string>("template_id");
                    tmpl.Name = j_tok.GetValue<string>("template_name");
                    tmpl.UpdateStamp = j_tok.GetValue("update_time", 0L);
                    list.Add(tmpl);
                }
                return list;
            }
            catch (Exception err)
            {
                GLogger.Exception(err.ToString());
                return "运费模板: 解析异常";
            }
        }

        // 规格模板 (不分类目)
        public static async Task<TRetList<ModelTmpl>> Mms_QuerySkuModelTmpl(this Mall mall)
        {
            string url = "https://mms.pinduoduo.com/glide/mobile/spec/parents";
            TRetInfo<JObject> retInfo = await MmsHttp.DoHttpGet(mall, url);
            if (!retInfo.Success) return "查询规格失败: " + retInfo.Message;
            try
            {
                List<ModelTmpl> list = new List<ModelTmpl>();
                foreach (JToken j_tok in retInfo.Result.GetChild("result"))
                {
                    ModelTmpl tmpl = new ModelTmpl();
                    tmpl.Id = j_tok.GetValue<string>("parent_spec_id");
                    tmpl.Name = j_tok.GetValue<string>("parent_spec_name");
                    list.Add(tmpl);
                }
                return list;
            }
            catch (Exception err)
            {
                GLogger.Exception(err.ToString());
                return "规格: 解析异常";
            }
        }

        // 创建规格值, Message = 规格值id
        public static async Task<TResult> Mms_SetSkuOption(this Mall mall, string modelId, string optionName)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("parent_spec_id", modelId);
            param.Add("spec_name", optionName);
            string url = "https://mms.pinduoduo.com/glide/mobile/spec/create";
            TRetInfo<JObject> retInfo = await MmsHttp.DoHttpPost(mall, url, param);
            if (!retInfo.Success) return TResult.Error(retInfo.Message);
            try
            {
                string specId = retInfo.Result["result"].GetValue<string>("spec_id");
                if (string.IsNullOrEmpty(specId)) return TResult.Error("规格值: 无返回id");
                return TResult.Succeed(specId);
            }
            catch (Exception err)
            {
                GLogger.Exception(err.ToString());
                return TResult.Error("解析异常");
            }
        }

        // 上传图片, Message = 图片地址; tag 为原图地址, 附在错误后面
        public static async Task<TResult> Mms_UploadImage(this Mall mall, RichNetImage image, string tag = null)
        {
            string base64 = await image.ToBase64();
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("image", "data:image/jpeg;base64," + base64);
            string url = "https://mms.pinduoduo.com/glide/mobile/image/upload";
            TRetInfo<JObject> retInfo = await MmsHttp.DoHttpPost(mall, url, param);
            if (!retInfo.Success) return TResult.Error(retInfo.Message + " " + tag);
            try
            {
                string destUrl = retInfo.Result["result"].GetValue<string>("url");
                if (string.IsNullOrEmpty(destUrl)) return TResult.Error("上传图片: 无返回地址 " + tag);
                return TResult.Succeed(destUrl);
            }
            catch (Exception err)
            {
                GLogger.Exception(err.ToString());
                return TResult.Error("解析异常");
            }
        }

        // 创建草稿
        public static async Task<TRetInfo<CommitBrief>> Mms_Create_Commit(this Mall mall)
        {
            string url = "https://mms.pinduoduo.com/glide/mobile/goodsCommit/action/create";
            TRetInfo<JObject> retInfo = await MmsHttp.DoHttpPost(mall, url, new Dictionary<string, object>());
            if (!retInfo.Success) return "创建商品失败: " + retInfo.Message;
            try
            {
                JToken j_res = retInfo.Result["result"];
                CommitBrief brief = new CommitBrief();
                brief.ItemId = j_res.GetValue<string>("goods_id");
                brief.CommitId = j_res.GetValue<string>("goods_commit_id");
                if (string.IsNullOrEmpty(brief.CommitId)) return "创建商品失败: 无草稿id";
                return brief;
            }
            catch (Exception err)
            {
                GLogger.Exception(err.ToString());
                return "创建商品: 解析异常";
            }
        }

        // 提交草稿
        public static async Task<TResult> Mms_Submit_Commit(this Mall mall, string commitId)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("goods_commit_id", commitId);
            string url = "https://mms.pinduoduo.com/glide/mobile/goodsCommit/action/submit";
            TRetInfo<JObject> retInfo = await MmsHttp.DoHttpPost(mall, url, param);
            if (!retInfo.Success) return TResult.Error(retInfo.Message);
            return TResult.Succeed(commitId);
        }

        // 删除草稿
        public static async Task<TResult> Mms_Delete_Commit(this Mall mall, string commitId)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("goods_commit_id", commitId);
            string url = "https://mms.pinduoduo.com/glide/mobile/goodsCommit/action/delete";
            TRetInfo<JObject> retInfo = await MmsHttp.DoHttpPost(mall, url, param);
            if (!retInfo.Success) return TResult.Error(retInfo.Message);
            return TResult.Succeed(commitId);
        }
    }
}
