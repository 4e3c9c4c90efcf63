// MallServer: a small working local replacement of the outside servers that the program reaches.
// It replaces the marketplace's open-platform gateway (gw-api.pinduoduo.com/api/router), the merchant
// backend (mms.pinduoduo.com: shop info, category tree and title analysis), the shop-info service
// (mallinfo.example/getMallInfo.php), the 1688 item pages (detail.1688.com) and the image hosts
// (cbu01.alicdn.com generates images, img.pddpic.com serves uploaded ones back). The sign-in pages
// (MMS login, the open-platform authorisation page, login.taobao.com / i.taobao.com) are plain
// stand-ins: a link per account of data.json signs in, no password check beyond data.json, no JS.
//
// Usage: mono MallServer.exe <port>   -> listens on http://127.0.0.1:<port>/
// A request for https://HOST/PATH?Q arrives as http://127.0.0.1:<port>/HOST/PATH?Q (METRO_HOST_PROXY):
// the first path segment is the original host. State (codes, tokens, sessions, uploaded images,
// spec ids, goods) is kept in memory; access tokens carry their shop and expiry signed with the app secret,
// so stored shops stay authorised across restarts. Every answer is computed from the request and data.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

namespace MallServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8790;
            if (args.Length > 0 && !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: MallServer.exe <port>");
                return 2;
            }

            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json");
            var data = ServerData.Load(file);
            var server = new Server(data);
            server.Run(port);
            return 0;
        }
    }

    /// <summary>
    /// HttpListener loop; routes by the first path segment (the original host).
    /// </summary>
    public class Server
    {
        private readonly Dictionary<string, Func<Req, Reply>> Hosts = new Dictionary<string, Func<Req, Reply>>(StringComparer.OrdinalIgnoreCase);

        public Server(ServerData data)
        {
            var state = new State();
            var gateway = new Gateway(data, state);
            var mms = new MmsSite(data, state);
            var pages = new OfferSite(data, state);
            var taobao = new TaobaoSite(data, state);

            Hosts["gw-api.pinduoduo.com"] = gateway.Handle;
            Hosts["mallinfo.example"] = gateway.HandleMallInfo;
            Hosts["mms.pinduoduo.com"] = mms.Handle;
            Hosts["detail.1688.com"] = pages.HandleOffer;
            Hosts["cbu01.alicdn.com"] = pages.HandleAliImage;
            Hosts["img.pddpic.com"] = pages.HandlePddImage;
            Hosts["login.taobao.com"] = taobao.HandleLogin;
            Hosts["i.taobao.com"] = taobao.HandleCentre;
            Hosts["redirect.example"] = taobao.HandleRedirect;
        }

        public void Run(int port)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Console.WriteLine($"MallServer listening on http://127.0.0.1:{port}/");
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    break;
                }
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        private void Serve(HttpListenerContext ctx)
        {
            Reply reply;
            Req req = null;
            try
            {
                req = Req.From(ctx.Request);
                if (req.Host.Length == 0 || !Hosts.TryGetValue(req.Host, out var handler))
                {
                    reply = Reply.Page(404, "未知主机", "<p>此本地服务不提供主机 " + Html.Enc(req.Host) + "</p>");
                }
                else
                {
                    reply = handler(req);
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                reply = Reply.Page(500, "服务器错误", "<p>" + Html.Enc(ex.Message) + "</p>");
            }

            try
            {
                reply.WriteTo(ctx.Response);
                Console.WriteLine($"{DateTime.Now:HH:mm:ss} {req?.Method} /{req?.Host}{req?.Path} -> {reply.Status}");
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
            }
        }
    }
}
