/*
 * Process-wide singleton that forwards each lifecycle stage to BaseMgr.Instance. Init also
 * initializes the database worker extension and starts a network time sync. Enter loads the mall
 * list from the database once BaseMgr has entered.
 */
using AppBase;
using AppBase.Common;
using Base;

namespace Logic
{
    public class LogicMgr : Singleton<LogicMgr>
    {
        public void Init()
        {
            BaseMgr.Instance.Init();
            DataBase.DbWorkerExt.Init();
            Common.UtilTool.SyncNetTime(); // 无需等待
        }

        public void Start()
        {
            BaseMgr.Instance.Start();
        }

        public void Enter()
        {
            BaseMgr.Instance.Enter();
            MallDef.MallMgr.Instance.ReadMallListFromDB();
        }

        public void Breathe(int interval)
        {
            BaseMgr.Instance.Breathe(interval);
        }

        public void Quit()
        {
            BaseMgr.Instance.Quit();
        }

    }
}
