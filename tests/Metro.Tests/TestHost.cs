using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using AppBase;
using AppUI;
using Logic;
using Xunit;

namespace Metro.Tests
{
    /// <summary>
    /// Shared by the tests: stubs/MallServer started once for the run (METRO_HOST_PROXY points at it),
    /// and a UI thread that breathes the task pools the way Program's timer does.
    /// </summary>
    public static class TestHost
    {
        static readonly object locker = new object();
        static Process server;
        static Thread uiThread;
        static SynchronizationContext uiContext;

        /// <summary>The main window built by Program.CreateLobby, shown for the whole run.</summary>
        public static KLobbyBase Lobby;

        public static ItemUpload.KItemUpload Upload
        {
            get
            {
                foreach (Control c in Lobby.Controls)
                    if (c is ItemUpload.KItemUpload upload) return upload;
                return null;
            }
        }

        /// <summary>Messages shown through Displayer.Instance, newest last.</summary>
        public static readonly List<string> Messages = new List<string>();

        public static string RepoRoot
        {
            get
            {
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Metro.sln"))) dir = dir.Parent;
                return dir.FullName;
            }
        }

        public static string ConfigFolder => AppBase.Common.UtilFolder.Config;

        /// <summary>Starts the server once and points METRO_HOST_PROXY at it.</summary>
        public static void EnsureServer()
        {
            lock (locker)
            {
                if (server != null) return;
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();

                string exe = Path.Combine(RepoRoot, "stubs/MallServer/bin/Debug/net48/MallServer.exe");
                var info = new ProcessStartInfo("mono", $"\"{exe}\" {port}")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    WorkingDirectory = Path.GetDirectoryName(exe),
                };
                server = Process.Start(info);
                server.OutputDataReceived += (s, e) => { };
                server.ErrorDataReceived += (s, e) => { };
                server.BeginOutputReadLine();
                server.BeginErrorReadLine();
                AppDomain.CurrentDomain.DomainUnload += (s, e) => { try { server.Kill(); } catch { } };

                string proxy = $"http://127.0.0.1:{port}";
                Environment.SetEnvironmentVariable("METRO_HOST_PROXY", proxy);
                for (int i = 0; i < 100; i++)
                {
                    try
                    {
                        using (var client = new TcpClient()) { client.Connect(IPAddress.Loopback, port); return; }
                    }
                    catch (SocketException) { Thread.Sleep(100); }
                }
                throw new Exception("MallServer did not start");
            }
        }

        /// <summary>
        /// Runs body on the one UI thread (WinForms context, Logic initialised as Program does), breathing
        /// LogicMgr until the body's task ends. Returns the body's exception, if any, to the test.
        /// </summary>
        public static void RunUi(Func<Task> body, int timeoutMs = 120000)
        {
            EnsureServer();
            EnsureUiThread();
            var done = new TaskCompletionSource<bool>();
            uiContext.Post(async _ =>
            {
                try { await body(); done.SetResult(true); }
                catch (Exception ex) { done.SetException(ex); }
            }, null);
            if (!done.Task.Wait(timeoutMs)) throw new TimeoutException("UI test body did not finish");
            done.Task.GetAwaiter().GetResult();
        }

        /// <summary>Awaits on the UI thread until cond holds (the breathe timer keeps running meanwhile).</summary>
        public static async Task Until(Func<bool> cond, int timeoutMs = 60000)
        {
            var watch = Stopwatch.StartNew();
            while (!cond())
            {
                if (watch.ElapsedMilliseconds > timeoutMs) throw new TimeoutException("condition not met");
                await Task.Delay(20);
            }
        }

        /// <summary>
        /// A one-time code for the shop, the way a user gets it: the authorisation page of the API's
        /// AuthUrl, then the link of that shop.
        /// </summary>
        public static async Task<string> AuthCode(string account)
        {
            var api = Logic.Api.ApiPool.GetApi(Logic.Api.EApiId.Item);
            string page = await new Base.Http.LightHttp(api.AuthUrl).DoGet();
            var link = System.Text.RegularExpressions.Regex.Match(page, "href=\"([^\"]*account=" + account + ")\"").Groups[1].Value;
            string shown = await new Base.Http.LightHttp(WebUtility.HtmlDecode(link)).DoGet();
            return System.Text.RegularExpressions.Regex.Match(shown, "code=(\\w+)").Groups[1].Value;
        }

        /// <summary>The shop added through 添加店铺's own call (MallAuth.ExchangeCode), or the one already added.</summary>
        public static async Task<Logic.MallDef.Mall> AddShop(string account)
        {
            var mall = Logic.MallDef.MallMgr.Instance.GetMall(account);
            if (mall != null && mall.IsAuthed(Logic.Api.EApiFunc.Item)) return mall;
            Assert.True(await Logic.MallDef.MallAuth.ExchangeCode(await AuthCode(account)));
            return Logic.MallDef.MallMgr.Instance.GetMall(account);
        }

        /// <summary>A private field of a form (its designer's controls), by name.</summary>
        public static T Field<T>(object owner, string name)
        {
            for (var type = owner.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
                if (field != null) return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        static void EnsureUiThread()
        {
            lock (locker)
            {
                if (uiThread != null) return;
                // Each run starts as a fresh install: no shops, buyers, saved settings or category tree.
                string root = AppDomain.CurrentDomain.BaseDirectory;
                if (Directory.Exists(Path.Combine(root, "LocalDB"))) Directory.Delete(Path.Combine(root, "LocalDB"), true);
                foreach (var file in Directory.GetFiles(Path.Combine(root, "Config")))
                    if (!Path.GetFileName(file).StartsWith("prop_")) File.Delete(file);
                var ready = new ManualResetEventSlim();
                uiThread = new Thread(() =>
                {
                    Application.EnableVisualStyles();
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                    uiContext = SynchronizationContext.Current;
                    // The program's own start: the lobby with the upload screen; Shown enters the logic
                    // and starts the breathe timer.
                    Lobby = Program.CreateLobby();
                    Displayer.Instance = new RecordingDisplayer();
                    Lobby.Shown += (s, e) => ready.Set();
                    Application.Run(Lobby);
                });
                uiThread.SetApartmentState(ApartmentState.STA);
                uiThread.IsBackground = true;
                uiThread.Start();
                ready.Wait();
                // The run ends with the UI thread's message loop, so the test domain unloads cleanly.
                AppDomain.CurrentDomain.DomainUnload += (s, e) =>
                {
                    uiContext.Post(_ => Application.ExitThread(), null);
                    uiThread.Join(5000);
                };
            }
        }

        /// <summary>The program's KDisplayer, recording what it is asked to show.</summary>
        class RecordingDisplayer : KDisplayer
        {
            public override void MessageOk(string tips) { lock (Messages) Messages.Add(tips); base.MessageOk(tips); }
            public override void MessageWarn(string tips) { lock (Messages) Messages.Add(tips); base.MessageWarn(tips); }
            public override void MessageError(string tips) { lock (Messages) Messages.Add(tips); base.MessageError(tips); }
        }
    }
}
