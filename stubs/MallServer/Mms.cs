// Replacement of the merchant backend (mms.pinduoduo.com), part of MallServer. The login page and the
// authorisation page (open.html) are sign-in stand-ins: plain pages, a link per shop of data.json.
//
// JSON replies: {"success":true,"result":...} or {"success":false,"error_code":n,"error_msg":".."}.
//   GET  /janus/api/new/userinfo                        shop of the PASS_ID cookie
//   GET  /vodka/v2/mms/categories/staples               top-level categories with their children
//   GET  /vodka/v2/mms/categories/children?parentId=ID  children of a category
//   POST /vodka/v2/mms/categories/analyze  {"title"}    leaves found in the title, best first
// The category calls need no session (the tree is the same for every shop).
// Pages:
//   GET  /login?redirectUrl=..           form (#usernameId, #passwordId) and a link per shop
//   POST /login?redirectUrl=..           form username/password -> Set-Cookie PASS_ID
//   GET  /login/quick?account=..&redirectUrl=..  -> Set-Cookie PASS_ID
//   GET  /open.html?response_type=code&client_id=..&redirect_uri=..  a link per shop
//   GET  /open/authorize?client_id=..&redirect_uri=..&account=..     issues a one-time code, page shows "code=<CODE>"
//   any other GET: a plain backend page (/home/ etc.)
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MallServer
{
    public class MmsSite
    {
        public const string Origin = "https://mms.pinduoduo.com";
        private readonly ServerData Data;
        private readonly State State;

        public MmsSite(ServerData data, State state)
        {
            Data = data;
            State = state;
        }

        private static Reply Ok(JToken result) => Reply.Json(new JObject { ["success"] = true, ["result"] = result });

        private static Reply Fail(int code, string msg) => Reply.Json(new JObject { ["success"] = false, ["error_code"] = code, ["error_msg"] = msg });

        public Reply Handle(Req req)
        {
            string path = req.Path;
            lock (State.Lock)
            {
                switch (path)
                {
                    case "/janus/api/new/userinfo": return UserInfo(req);
                    case "/vodka/v2/mms/categories/staples": return Staples();
                    case "/vodka/v2/mms/categories/children": return Children(req);
                    case "/vodka/v2/mms/categories/analyze": return Analyze(req);
                    case "/login": case "/login/": return req.Method == "POST" ? LoginPost(req) : LoginPage(req, null);
                    case "/login/quick": return LoginQuick(req);
                    case "/open.html": return OpenPage(req);
                    case "/open/authorize": return Authorize(req);
                }
                if (path.StartsWith("/janus/") || path.StartsWith("/vodka/") || path.StartsWith("/draco-ms/") || path.StartsWith("/glide/"))
                    return Fail(40400, "接口不存在: " + path);
                return HomePage(req);
            }
        }

        private Shop SessionShop(Req req)
        {
            return req.Cookies.TryGetValue("PASS_ID", out string id) && State.MmsSessions.TryGetValue(id, out var shop) ? shop : null;
        }

        #region 接口

        private Reply UserInfo(Req req)
        {
            var shop = SessionShop(req);
            if (shop == null) return Fail(40001, "会话已过期");
            string mobile = shop.Mobile.Length >= 11 ? shop.Mobile.Substring(0, 3) + "****" + shop.Mobile.Substring(7) : shop.Mobile;
            return Ok(new JObject
            {
                ["account"] = shop.Account,
                ["mobile"] = mobile,
                ["nick_name"] = shop.MallName,
                ["mall_id"] = shop.MallId,
                ["user_id"] = shop.UserId,
                ["company_name"] = shop.CompanyName,
                ["cate_name"] = shop.CateName,
                ["merchant_type"] = shop.MerchantType,
            });
        }

        private static JObject Node(Category c) => new JObject
        {
            ["id"] = c.Id,
            ["name"] = c.Name,
            ["level"] = c.Level,
            ["is_leaf"] = c.IsLeaf,
        };

        private Reply Staples()
        {
            var list = new JArray();
            foreach (var top in Data.Categories)
            {
                var node = Node(top);
                node["children"] = new JArray(top.Children.Select(Node));
                list.Add(node);
            }
            return Ok(list);
        }

        private Reply Children(Req req)
        {
            string id = req.Q("parentId");
            if (id.Length == 0) return Fail(40002, "缺少参数: parentId");
            var children = id == "0" ? Data.Categories : Data.GetCate(id)?.Children;
            if (children == null) return Fail(40003, "类目不存在: " + id);
            return Ok(new JArray(children.Select(Node)));
        }

        private Reply Analyze(Req req)
        {
            if (req.Method != "POST") return Fail(40002, "只支持POST");
            string title;
            try
            {
                title = (string)JObject.Parse(req.BodyText)["title"];
            }
            catch (JsonException)
            {
                return Fail(40002, "请求体不是JSON");
            }
            if (string.IsNullOrWhiteSpace(title)) return Fail(40002, "标题不能为空");
            var list = new JArray();
            foreach (var c in Data.MatchTitle(title).Take(10))
                list.Add(new JObject { ["cat_id"] = c.Id, ["cat_name"] = c.Name, ["cat_path"] = c.FullPath });
            return Ok(list);
        }

        #endregion

        #region 登录 (stand-in)

        private Reply NewSession(Shop shop, string redirect)
        {
            string passId = "1-" + Util.RandHex(16) + "_" + shop.MallId;
            State.MmsSessions[passId] = shop;
            if (string.IsNullOrEmpty(redirect)) redirect = Origin + "/home/";
            return Reply.Page(200, "登录成功", "<p>已登录店铺: " + Html.Enc(shop.MallName) + " (" + Html.Enc(shop.Account) + ")</p>\n<p>"
                    + Html.Link(redirect, "继续") + "</p>")
                .Cookie("PASS_ID=" + passId + "; Path=/; HttpOnly");
        }

        private Reply LoginPage(Req req, string error)
        {
            string redirect = req.Q("redirectUrl");
            var sb = new StringBuilder();
            if (error != null) sb.Append("<p class=\"error\">").Append(Html.Enc(error)).Append("</p>\n");
            sb.Append("<div class=\"tab-item\">扫码登录</div><div class=\"tab-item last-item\">账户登录</div>\n");
            sb.Append("<form method=\"post\" action=\"").Append(Html.Enc(Origin + "/login?redirectUrl=" + Html.Esc(redirect))).Append("\">\n");
            sb.Append("<p>账号 <input id=\"usernameId\" name=\"username\" type=\"text\"></p>\n");
            sb.Append("<p>密码 <input id=\"passwordId\" name=\"password\" type=\"password\"></p>\n");
            sb.Append("<p><button type=\"submit\">登录</button></p>\n</form>\n");
            sb.Append("<p>或直接选择店铺登录:</p>\n<ul>\n");
            foreach (var shop in Data.Shops)
            {
                string url = Origin + "/login/quick?account=" + Html.Esc(shop.Account) + "&redirectUrl=" + Html.Esc(redirect);
                sb.Append("<li>").Append(Html.Link(url, shop.MallName + " (" + shop.Account + ")")).Append("</li>\n");
            }
            sb.Append("</ul>");
            return Reply.Page(200, "商家后台登录", sb.ToString());
        }

        private Reply LoginPost(Req req)
        {
            var form = Req.ParseForm(req.BodyText);
            form.TryGetValue("username", out string user);
            form.TryGetValue("password", out string pass);
            var shop = Data.ShopByAccount(user ?? string.Empty);
            if (shop == null || shop.Password != pass) return LoginPage(req, "账号或密码错误");
            return NewSession(shop, req.Q("redirectUrl"));
        }

        private Reply LoginQuick(Req req)
        {
            var shop = Data.ShopByAccount(req.Q("account"));
            if (shop == null) return LoginPage(req, "店铺不存在");
            return NewSession(shop, req.Q("redirectUrl"));
        }

        #endregion

        #region 授权 (stand-in)

        private string CheckApp(Req req)
        {
            if (req.Q("client_id") != Data.App.ClientId) return "client_id无效";
            if (req.Q("redirect_uri").Length == 0) return "缺少redirect_uri";
            return null;
        }

        private Reply OpenPage(Req req)
        {
            if (req.Q("response_type") != "code") return Reply.Page(400, "授权失败", "<p>response_type须为code</p>");
            string err = CheckApp(req);
            if (err != null) return Reply.Page(400, "授权失败", "<p>" + Html.Enc(err) + "</p>");

            var sb = new StringBuilder("<p>应用 " + Html.Enc(req.Q("client_id")) + " 请求访问店铺的商品与订单。选择要授权的店铺:</p>\n<ul>\n");
            foreach (var shop in Data.Shops)
            {
                string url = Origin + "/open/authorize?client_id=" + Html.Esc(req.Q("client_id")) + "&redirect_uri=" + Html.Esc(req.Q("redirect_uri"))
                    + (req.Q("state").Length > 0 ? "&state=" + Html.Esc(req.Q("state")) : string.Empty) + "&account=" + Html.Esc(shop.Account);
                sb.Append("<li>").Append(Html.Link(url, "授权 " + shop.MallName + " (" + shop.Account + ")")).Append("</li>\n");
            }
            sb.Append("</ul>");
            return Reply.Page(200, "店铺授权", sb.ToString());
        }

        private Reply Authorize(Req req)
        {
            string err = CheckApp(req);
            if (err != null) return Reply.Page(400, "授权失败", "<p>" + Html.Enc(err) + "</p>");
            // The shop comes straight from the account query value, and no PASS_ID session is
            // looked at, so any shop listed in data.json can be granted. An OAuth 2.0
            // authorization server, by contrast, verifies the resource owner's identity before it
            // issues a code.
            var shop = Data.ShopByAccount(req.Q("account"));
            if (shop == null) return Reply.Page(400, "授权失败", "<p>店铺不存在</p>");

            var code = new AuthCode
            {
                Code = Util.RandHex(16),
                ClientId = req.Q("client_id"),
                Shop = shop,
                ExpireAt = Util.NowS + Data.Rules.CodeMinutes * 60,
            };
            State.Codes[code.Code] = code;

            string redirect = req.Q("redirect_uri");
            redirect += (redirect.Contains("?") ? "&" : "?") + "code=" + code.Code;
            if (req.Q("state").Length > 0) redirect += "&state=" + Html.Esc(req.Q("state"));
            // The code reaches the client only through this 200 page and a link built from
            // redirect_uri. An OAuth 2.0 authorization server instead delivers it by redirecting
            // the browser to redirect_uri with code and state added to the query.
            return Reply.Page(200, "授权成功", "<p>店铺: " + Html.Enc(shop.MallName) + "</p>\n<p id=\"code\">code=" + code.Code + "</p>\n<p>授权码"
                + Data.Rules.CodeMinutes + "分钟内有效，只能使用一次。</p>\n<p>" + Html.Link(redirect, "返回应用") + "</p>");
        }

        #endregion

        private Reply HomePage(Req req)
        {
            var shop = SessionShop(req);
            if (shop == null)
                return Reply.Page(200, "拼多多商家后台", "<p>请先登录。</p>\n<p>" + Html.Link(Origin + "/login?redirectUrl=" + Html.Esc(Origin + req.Path), "登录") + "</p>");
            return Reply.Page(200, "拼多多商家后台", "<p>店铺: " + Html.Enc(shop.MallName) + "</p>\n<p>页面: " + Html.Enc(req.Path) + "</p>");
        }
    }
}
