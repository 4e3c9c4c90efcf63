using System;
using System.Windows.Forms;

using AppBase;

using AppUI;

using Base;

using Logic;
using Logic.Common;

using MaterialSkin.Controls;

using Metro.ItemUpload;

namespace Metro
{
    public static class Program
    {
        /// <summary>
        /// Tick of the logic loop in ms; every task pool advances by this much per tick.
        /// </summary>
        const int BreatheInterval = 50;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(CreateLobby());
        }

        /// <summary>
        /// Starts the logic and builds the main window: a lobby holding the upload screen. The
        /// message loop is not run here, so a test can build the same window.
        /// </summary>
        public static KLobbyBase CreateLobby()
        {
            // Logic reports through Displayer, so the UI sink is set before anything starts.
            Displayer.Instance = new KDisplayer();
            LogicMgr.Instance.Init();
            LogicMgr.Instance.Start();

            var lobby = new KLobbyBase();
            lobby.Text = "商品上货";

            var upload = new KItemUpload();
            upload.TopLevel = false;
            upload.Dock = DockStyle.Fill;
            lobby.Controls.Add(upload);
            upload.Show();

            lobby.InitPlatUsers();

            var cmd = new RightCommand("更新类目");
            cmd.OnClick = OnClickUpdateCate;
            lobby.RightCommands.Add(cmd);

            // Everything in Logic runs on the UI thread, driven by this timer.
            var timer = new System.Windows.Forms.Timer();
            timer.Interval = BreatheInterval;
            timer.Tick += (s, e) => LogicMgr.Instance.Breathe(timer.Interval);

            // The shop list is read from the database once the window is up.
            lobby.Shown += (s, e) =>
            {
                LogicMgr.Instance.Enter();
                timer.Start();
            };
            lobby.FormClosed += (s, e) =>
            {
                timer.Stop();
                timer.Dispose();
                LogicMgr.Instance.Quit();
            };
            return lobby;
        }

        /// <summary>
        /// 更新类目 fetches the category tree from the marketplace; a second click stops it.
        /// </summary>
        static void OnClickUpdateCate(RightCommand cmd)
        {
            var agent = Singleton<CateAgent>.Instance;
            if (agent.IsRunning)
            {
                agent.StopGenerate();
                Displayer.Instance.MessageOk("已停止更新类目");
                return;
            }
            // DoGenerate returns at its first wait; it has already warned and stopped when no
            // shop is logged in.
            agent.DoGenerate();
            if (agent.IsRunning)
                Displayer.Instance.MessageOk("开始更新类目");
        }
    }
}
