// Replacement of the marketplace's open-platform gateway (gw-api.pinduoduo.com/api/router) and of the
// shop-info service (mallinfo.example/getMallInfo.php), part of MallServer.
//
// Request: POST, a JSON object (or a form) whose values are strings; public fields type, client_id,
// timestamp (ms or s), data_type JSON, sign = upper-case hex md5(secret + k1v1k2v2... + secret) over UTF-8,
// keys in ordinal order, sign left out. Shop calls carry access_token.
// Errors: {"error_response":{"error_code":n,"error_msg":"..","sub_msg":"..","sub_code":"..","request_id":".."}}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MallServer
{
    /// <summary>
    /// A refused call: becomes the error_response.
    /// </summary>
    public class ApiError : Exception
    {
        public int Code;
        public string Sub;

        public ApiError(int code, string msg, string sub = null) : base(msg)
        {
            Code = code;
            Sub = sub ?? msg;
        }
    }

    public partial class Gateway
    {
        private readonly ServerData Data;
        private readonly State State;
        private readonly Dictionary<string, Func<Dictionary<string, string>, Token, JObject>> Methods;
        /// <summary>Methods that need no access_token.</summary>
        private static readonly HashSet<string> Public = new HashSet<string> { "pdd.time.get", "pdd.pop.auth.token.create" };

        public Gateway(ServerData data, State state)
        {
            Data = data;
            State = state;
            Methods = new Dictionary<string, Func<Dictionary<string, string>, Token, JObject>>
            {
                ["pdd.time.get"] = TimeGet,
                ["pdd.pop.auth.token.create"] = TokenCreate,
                ["pdd.goods.logistics.template.get"] = LogisticsTemplateGet,
                ["pdd.goods.image.upload"] = ImageUpload,
                ["pdd.goods.outer.cat.mapping.get"] = OuterCatMappingGet,
                ["pdd.goods.cat.template.get"] = CatTemplateGet,
                ["pdd.goods.template.property.value.search"] = PropertyValueSearch,
                ["pdd.goods.spec.get"] = SpecGet,
                ["pdd.goods.spec.id.get"] = SpecIdGet,
                ["pdd.goods.add"] = GoodsAdd,
            };
        }

        public static Reply Error(ApiError e)
        {
            var err = new JObject
            {
                ["error_code"] = e.Code,
                ["error_msg"] = e.Message,
                ["sub_msg"] = e.Sub,
                ["sub_code"] = e.Code.ToString(),
                ["request_id"] = Util.RandHex(8),
            };
            return Reply.Json(new JObject { ["error_response"] = err });
        }

        public Reply Handle(Req req)
        {
            if (req.Path.TrimEnd('/') != "/api/router")
                return Reply.Page(404, "404", "<p>未找到 " + Html.Enc(req.Path) + "</p>");
            try
            {
                if (req.Method != "POST") throw new ApiError(10000, "公共参数错误", "只支持POST请求");
                var p = ReadParams(req);
                lock (State.Lock)
                {
                    return Reply.Json(Call(p));
                }
            }
            catch (ApiError e)
            {
                return Error(e);
            }
        }

        /// <summary>
        /// JSON object body (values as text) or a form.
        /// </summary>
        private static Dictionary<string, string> ReadParams(Req req)
        {
            if (req.ContentType.IndexOf("x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase) >= 0)
                return Req.ParseForm(req.BodyText);

            JObject body;
            try
            {
                body = JObject.Parse(req.BodyText);
            }
            catch (JsonException)
            {
                throw new ApiError(10000, "公共参数错误", "请求体不是JSON对象");
            }
            var p = new Dictionary<string, string>();
            foreach (var prop in body.Properties())
            {
                JToken v = prop.Value;
                if (v.Type == JTokenType.Null) p[prop.Name] = string.Empty;
                else if (v.Type == JTokenType.String) p[prop.Name] = (string)v;
                else if (v is JValue jv) p[prop.Name] = Convert.ToString(jv.Value, System.Globalization.CultureInfo.InvariantCulture);
                else p[prop.Name] = v.ToString(Formatting.None);
            }
            return p;
        }

        /// <summary>
        /// The public checks, then the method.
        /// </summary>
        private JObject Call(Dictionary<string, string> p)
        {
            string type = Get(p, "type");
            if (type.Length == 0) throw new ApiError(10000, "公共参数错误", "缺少参数: type");
            string clientId = Get(p, "client_id");
            if (clientId.Length == 0) throw new ApiError(10000, "公共参数错误", "缺少参数: client_id");
            if (clientId != Data.App.ClientId) throw new ApiError(10001, "client_id不存在", "无效的client_id: " + clientId);

            string dataType = Get(p, "data_type");
            if (dataType.Length > 0 && !dataType.Equals("JSON", StringComparison.OrdinalIgnoreCase))
                throw new ApiError(10000, "公共参数错误", "不支持的data_type: " + dataType);

            if (!long.TryParse(Get(p, "timestamp"), out long stamp))
                throw new ApiError(10000, "公共参数错误", "缺少参数或格式错误: timestamp");
            long seconds = stamp > 100000000000L ? stamp / 1000 : stamp;
            if (Math.Abs(Util.NowS - seconds) > 600)
                throw new ApiError(10002, "timestamp已过期", "timestamp与服务器时间相差超过10分钟");

            string sign = Get(p, "sign");
            if (sign.Length == 0) throw new ApiError(10000, "公共参数错误", "缺少参数: sign");
            if (sign != Sign(p, Data.App.ClientSecret)) throw new ApiError(10003, "签名错误", "sign校验失败");

            if (!Methods.TryGetValue(type, out var method))
                throw new ApiError(10010, "接口不存在", "不支持的接口: " + type);

            Token token = null;
            if (!Public.Contains(type))
            {
                string access = Get(p, "access_token");
                if (access.Length == 0) throw new ApiError(10019, "access_token缺失", "该接口需要access_token");
                token = TokenOf(access);
                if (token == null) throw new ApiError(10019, "access_token无效", "access_token不存在或已失效");
                if (token.ExpiresAt < Util.NowS) throw new ApiError(10019, "access_token已过期", "请重新授权");
                if (token.ClientId != clientId) throw new ApiError(10019, "access_token无效", "access_token不属于该应用");
            }
            return method(p, token);
        }

        /// <summary>
        /// md5(secret + k1v1k2v2... + secret), keys ordinal, sign left out.
        /// </summary>
        public static string Sign(Dictionary<string, string> p, string secret)
        {
            var sb = new System.Text.StringBuilder(secret);
            foreach (var key in p.Keys.Where(k => k != "sign").OrderBy(k => k, StringComparer.Ordinal))
            {
                sb.Append(key);
                sb.Append(p[key]);
            }
            sb.Append(secret);
            return Util.Md5(sb.ToString());
        }

        private static string Get(Dictionary<string, string> p, string key) => p.TryGetValue(key, out var v) && v != null ? v : string.Empty;

        private static string Need(Dictionary<string, string> p, string key)
        {
            string v = Get(p, key);
            if (v.Length == 0) throw new ApiError(10000, "业务参数错误", "缺少参数: " + key);
            return v;
        }

        private static JObject Resp(string name, JObject body) => new JObject { [name] = body };

        private Category NeedLeaf(Dictionary<string, string> p, string key = "cat_id")
        {
            string id = Need(p, key);
            var leaf = Data.GetLeaf(id);
            if (leaf == null) throw new ApiError(50001, "类目不存在或不是叶子类目", "cat_id: " + id);
            return leaf;
        }

        #region 方法

        /// <summary>
        /// An access token carries its shop and expiry, signed with the app secret, so the shops a
        /// client stored stay authorised when this server restarts.
        /// </summary>
        private string TokenText(Shop shop, long expiresAt)
        {
            string body = shop.MallId + "." + expiresAt;
            return body + "." + Util.Md5(Data.App.ClientSecret + "|" + body).ToLowerInvariant();
        }

        private Token TokenOf(string access)
        {
            if (State.Tokens.TryGetValue(access, out var token)) return token;
            string[] parts = access.Split('.');
            var shop = parts.Length == 3 ? Data.Shops.Find(s => s.MallId == parts[0]) : null;
            if (shop == null || !long.TryParse(parts[1], out long expiresAt) || TokenText(shop, expiresAt) != access) return null;
            token = new Token { AccessToken = access, ClientId = Data.App.ClientId, Shop = shop, ExpiresAt = expiresAt };
            State.Tokens[access] = token;
            return token;
        }

        private JObject TimeGet(Dictionary<string, string> p, Token t)
        {
            return Resp("time_get_response", new JObject { ["time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") });
        }

        private JObject TokenCreate(Dictionary<string, string> p, Token t)
        {
            string code = Need(p, "code");
            if (!State.Codes.TryGetValue(code, out var auth) || auth.ExpireAt < Util.NowS || auth.ClientId != Get(p, "client_id"))
                throw new ApiError(40001, "授权码无效", "code不存在、已使用或已过期");
            // A code is good once.
            State.Codes.Remove(code);

            long expiresAt = Util.NowS + Data.Rules.TokenDays * 86400L;
            var token = new Token
            {
                AccessToken = TokenText(auth.Shop, expiresAt),
                RefreshToken = Util.RandHex(16).ToLowerInvariant(),
                ClientId = auth.ClientId,
                Shop = auth.Shop,
                ExpiresAt = expiresAt,
                RefreshExpiresAt = Util.NowS + Data.Rules.RefreshDays * 86400L,
            };
            State.Tokens[token.AccessToken] = token;

            // The scope list here is fixed to the same three methods for every token, whatever the
            // app was granted, whereas the marketplace gateway reports the scopes actually
            // authorised for the app.
            return Resp("pop_auth_token_create_response", new JObject
            {
                ["access_token"] = token.AccessToken,
                ["expires_in"] = token.ExpiresAt - Util.NowS,
                ["expires_at"] = token.ExpiresAt,
                ["refresh_token"] = token.RefreshToken,
                ["refresh_token_expires_in"] = token.RefreshExpiresAt - Util.NowS,
                ["refresh_token_expires_at"] = token.RefreshExpiresAt,
                ["scope"] = new JArray("pdd.goods.add", "pdd.goods.image.upload", "pdd.goods.logistics.template.get"),
                ["owner_id"] = token.Shop.OwnerId,
                ["owner_name"] = token.Shop.Account,
            });
        }

        private JObject LogisticsTemplateGet(Dictionary<string, string> p, Token t)
        {
            int page = int.TryParse(Get(p, "page"), out int pg) && pg > 0 ? pg : 1;
            int size = int.TryParse(Get(p, "page_size"), out int ps) && ps > 0 ? Math.Min(ps, 20) : 20;
            var all = t.Shop.CostTemplates;
            var list = new JArray();
            foreach (var tmpl in all.Skip((page - 1) * size).Take(size))
            {
                // Each template is reported with cost_type 0 in this stub, whereas the marketplace
                // gateway gives each template its own charging type.
                list.Add(new JObject
                {
                    ["template_id"] = tmpl.Id,
                    ["template_name"] = tmpl.Name,
                    ["cost_type"] = 0,
                });
            }
            return Resp("goods_logistics_template_get_response", new JObject
            {
                ["total_count"] = all.Count,
                ["logistics_template_list"] = list,
            });
        }

        private JObject ImageUpload(Dictionary<string, string> p, Token t)
        {
            string uri = Need(p, "image");
            int comma = uri.IndexOf(',');
            if (!uri.StartsWith("data:image/", StringComparison.OrdinalIgnoreCase) || comma < 0
                || uri.Substring(0, comma).IndexOf(";base64", StringComparison.OrdinalIgnoreCase) < 0)
                throw new ApiError(50002, "图片格式错误", "image须为 data:image/...;base64, 格式");

            byte[] bytes;
            try
            {
                bytes = Convert.FromBase64String(uri.Substring(comma + 1));
            }
            catch (FormatException)
            {
                throw new ApiError(50002, "图片格式错误", "base64解码失败");
            }
            if (bytes.Length > Data.Rules.MaxImageBytes) throw new ApiError(50002, "图片过大", $"图片大小不能超过{Data.Rules.MaxImageBytes / 1024 / 1024}M");

            string contentType = ImageType(bytes);
            if (contentType == null) throw new ApiError(50002, "图片格式错误", "不是支持的图片(jpeg/png/gif/bmp)");
            try
            {
                lock (OfferSite.DrawingLock)
                {
                    using (var ms = new MemoryStream(bytes))
                    using (var img = System.Drawing.Image.FromStream(ms, false, true))
                    {
                        if (img.Width <= 0 || img.Height <= 0) throw new ArgumentException();
                    }
                }
            }
            catch (Exception)
            {
                throw new ApiError(50002, "图片格式错误", "图片数据已损坏");
            }

            string name = Util.RandHex(16).ToLowerInvariant();
            State.Images[name] = new StoredImage { Bytes = bytes, ContentType = contentType };
            return Resp("goods_image_upload_response", new JObject { ["image_url"] = OfferSite.PddImageUrl(name) });
        }

        /// <summary>
        /// Content type from the magic bytes, null when not an image.
        /// </summary>
        private static string ImageType(byte[] b)
        {
            if (b.Length > 3 && b[0] == 0xFF && b[1] == 0xD8 && b[2] == 0xFF) return "image/jpeg";
            if (b.Length > 8 && b[0] == 0x89 && b[1] == 0x50 && b[2] == 0x4E && b[3] == 0x47) return "image/png";
            if (b.Length > 6 && b[0] == 0x47 && b[1] == 0x49 && b[2] == 0x46 && b[3] == 0x38) return "image/gif";
            if (b.Length > 2 && b[0] == 0x42 && b[1] == 0x4D) return "image/bmp";
            return null;
        }

        private JObject OuterCatMappingGet(Dictionary<string, string> p, Token t)
        {
            string name = Need(p, "outer_goods_name");
            var best = Data.MatchTitle(name + " " + Get(p, "outer_cat_name")).FirstOrDefault();
            var ids = new long[4];
            if (best != null)
            {
                var path = best.PathList();
                for (int i = 0; i < path.Count && i < 4; i++) ids[i] = long.Parse(path[i].Id);
            }
            return Resp("outer_cat_mapping_get_response", new JObject
            {
                ["cat_id1"] = ids[0],
                ["cat_id2"] = ids[1],
                ["cat_id3"] = ids[2],
                ["cat_id4"] = ids[3],
            });
        }

        private JObject CatTemplateGet(Dictionary<string, string> p, Token t)
        {
            var leaf = NeedLeaf(p);
            var tmpl = Data.TmplOf(leaf);
            var props = tmpl == null ? new JArray() : JArray.FromObject(tmpl.Properties);
            return Resp("open_api_response", new JObject
            {
                ["cat_id"] = long.Parse(leaf.Id),
                ["properties"] = props,
            });
        }

        private JObject PropertyValueSearch(Dictionary<string, string> p, Token t)
        {
            var leaf = NeedLeaf(p);
            string pid = Need(p, "template_pid");
            string value = Need(p, "value").Trim();
            var prop = Data.TmplOf(leaf)?.Properties.Find(o => o.Id.ToString() == pid);
            if (prop == null) throw new ApiError(50001, "属性不存在", $"类目{leaf.Id}没有属性{pid}");

            var list = new JArray();
            foreach (var v in prop.Values)
            {
                if (v.Value.IndexOf(value, StringComparison.OrdinalIgnoreCase) < 0 && value.IndexOf(v.Value, StringComparison.OrdinalIgnoreCase) < 0)
                    continue;
                list.Add(new JObject { ["vid"] = v.Vid, ["value"] = v.Value });
            }
            return Resp("goods_template_prop_val_search_response", new JObject { ["list"] = list });
        }

        private JObject SpecGet(Dictionary<string, string> p, Token t)
        {
            var leaf = NeedLeaf(p);
            var list = new JArray();
            foreach (string id in Data.TmplOf(leaf)?.Specs ?? new List<string>())
            {
                var spec = Data.GetSpec(id);
                list.Add(new JObject { ["cat_id"] = long.Parse(leaf.Id), ["parent_spec_id"] = spec.Id, ["parent_spec_name"] = spec.Name });
            }
            return Resp("goods_spec_get_response", new JObject { ["goods_spec_list"] = list });
        }

        private JObject SpecIdGet(Dictionary<string, string> p, Token t)
        {
            string parent = Need(p, "parent_spec_id");
            string name = Need(p, "spec_name").Trim();
            if (Data.GetSpec(parent) == null) throw new ApiError(50001, "规格不存在", "parent_spec_id: " + parent);
            if (name.Length == 0 || name.Length > 30) throw new ApiError(50001, "规格名称不合法", "spec_name须为1到30个字符");

            // The same parent spec and name always gives the same id.
            string key = parent + "\n" + name;
            if (!State.SpecIds.TryGetValue(key, out long id))
            {
                id = State.NextSpecId++;
                State.SpecIds[key] = id;
                State.SpecParent[id] = parent;
            }
            return Resp("goods_spec_id_get_response", new JObject
            {
                ["parent_spec_id"] = parent,
                ["spec_id"] = id.ToString(),
                ["spec_name"] = name,
            });
        }

        #endregion

        #region 店铺信息 mallinfo.example

        /// <summary>
        /// POST form (access, api_id) -> {"mall_info_get_response":{"mall_id","mall_name","merchant_type"}}.
        /// </summary>
        public Reply HandleMallInfo(Req req)
        {
            if (req.Path.TrimEnd('/') != "/getMallInfo.php")
                return Reply.Page(404, "404", "<p>未找到 " + Html.Enc(req.Path) + "</p>");
            try
            {
                if (req.Method != "POST") throw new ApiError(10000, "参数错误", "只支持POST表单");
                var form = Req.ParseForm(req.BodyText);
                string access = form.TryGetValue("access", out var a) ? a : string.Empty;
                string apiId = form.TryGetValue("api_id", out var b) ? b : string.Empty;
                if (apiId != Data.App.ClientId) throw new ApiError(10001, "api_id不存在", "无效的api_id: " + apiId);
                lock (State.Lock)
                {
                    var token = TokenOf(access);
                    if (token == null || token.ClientId != apiId)
                        throw new ApiError(10019, "access_token无效", "access不存在或已失效");
                    if (token.ExpiresAt < Util.NowS) throw new ApiError(10019, "access_token已过期", "请重新授权");
                    var shop = token.Shop;
                    return Reply.Json(Resp("mall_info_get_response", new JObject
                    {
                        ["mall_id"] = shop.MallId,
                        ["mall_name"] = shop.MallName,
                        ["merchant_type"] = shop.MerchantType,
                    }));
                }
            }
            catch (ApiError e)
            {
                return Error(e);
            }
        }

        #endregion
    }
}
