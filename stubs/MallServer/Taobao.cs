// Buyer sign-in stand-in (login.taobao.com, i.taobao.com) and the app's redirect page
// (redirect.example), part of MallServer. Plain pages, no JS.
//   GET login.taobao.com/<any>                      a link per buyer of data.json
//   GET login.taobao.com/member/quick?nick=..       signs in: Set-Cookie (Domain=.taobao.com; Path=/)
//        _nk_ = nick (URL-encoded UTF-8), tracknick = same, unb = buyer id, cookie2 = session id
//   GET i.taobao.com/my_itaobao                     personal centre with a live cookie2 whose _nk_ matches,
//                                                   else a please-login page (200) with a link to login
//   GET redirect.example/?code=..                   shows the code (redirect_uri of the authorisation)
using System.Text;

namespace MallServer
{
    public class TaobaoSite
    {
        private const string Login = "https://login.taobao.com";
        private const string Centre = "https://i.taobao.com/my_itaobao";
        private readonly ServerData Data;
        private readonly State State;

        public TaobaoSite(ServerData data, State state)
        {
            Data = data;
            State = state;
        }

        public Reply HandleLogin(Req req)
        {
            if (req.Path == "/member/quick") return Quick(req);

            string redirect = req.Q("redirectURL");
            var sb = new StringBuilder("<p>选择要登录的淘宝账号:</p>\n<ul>\n");
            foreach (var buyer in Data.Buyers)
            {
                string url = Login + "/member/quick?nick=" + Html.Esc(buyer.Nick) + (redirect.Length > 0 ? "&redirectURL=" + Html.Esc(redirect) : string.Empty);
                sb.Append("<li>").Append(Html.Link(url, buyer.Nick)).Append("</li>\n");
            }
            sb.Append("</ul>");
            return Reply.Page(200, "淘宝网 - 登录", sb.ToString());
        }

        private Reply Quick(Req req)
        {
            var buyer = Data.Buyers.Find(b => b.Nick == req.Q("nick"));
            if (buyer == null) return Reply.Page(200, "淘宝网 - 登录", "<p>账号不存在</p>\n<p>" + Html.Link(Login + "/member/login.jhtml", "返回登录") + "</p>");

            string session = Util.RandHex(16).ToLowerInvariant();
            lock (State.Lock) State.BuyerSessions[session] = buyer;

            string redirect = req.Q("redirectURL");
            if (redirect.Length == 0) redirect = Centre;
            const string attrs = "; Domain=.taobao.com; Path=/";
            return Reply.Page(200, "登录成功", "<p>欢迎, " + Html.Enc(buyer.Nick) + "</p>\n<p>" + Html.Link(redirect, "进入我的淘宝") + "</p>")
                .Cookie("_nk_=" + Html.Esc(buyer.Nick) + attrs)
                .Cookie("tracknick=" + Html.Esc(buyer.Nick) + attrs)
                .Cookie("unb=" + buyer.UserId + attrs)
                .Cookie("cookie2=" + session + attrs + "; HttpOnly");
        }

        public Reply HandleCentre(Req req)
        {
            Buyer buyer = null;
            if (req.Cookies.TryGetValue("cookie2", out string session) && req.Cookies.TryGetValue("_nk_", out string nk))
            {
                lock (State.Lock) State.BuyerSessions.TryGetValue(session, out buyer);
                if (buyer != null && Req.Unescape(nk) != buyer.Nick) buyer = null;
            }
            if (buyer == null)
            {
                string url = Login + "/member/login.jhtml?redirectURL=" + Html.Esc("https://i.taobao.com" + req.Path);
                return Reply.Page(200, "淘宝网 - 请登录", "<p>您还没有登录，请先登录。</p>\n<p>" + Html.Link(url, "登录") + "</p>");
            }
            return Reply.Page(200, "我的淘宝", "<p id=\"nick\">" + Html.Enc(buyer.Nick) + "</p>\n<p>会员ID: " + buyer.UserId + "</p>");
        }

        public Reply HandleRedirect(Req req)
        {
            string code = req.Q("code");
            if (code.Length == 0) return Reply.Page(200, "示例应用", "<p>没有收到授权码</p>");
            return Reply.Page(200, "示例应用", "<p>收到授权码，请复制到程序中:</p>\n<p id=\"code\">code=" + Html.Enc(code) + "</p>");
        }
    }
}
