using AppBase.Common;
using Base;
using Base.MTask;

namespace AppBase
{
    /// <summary>
    /// 基础层的生命周期
    /// </summary>
    public class BaseMgr : Singleton<BaseMgr>
    {
        public void Init()
        {
            // 配置存于 Config; 保存提示经界面显示
            CfgMulti.Folder = UtilFolder.Config;
            // Until Displayer.Instance is set, save tips are dropped here rather than logged.
            CfgMulti.OnSaveTips = tips => Displayer.Instance?.MessageOk(tips);
        }

        public void Start()
        {
        }

        public void Enter()
        {
        }

        /// <summary>
        /// 驱动所有任务池 (界面线程的定时器调用)
        /// </summary>
        public void Breathe(int interval)
        {
            // interval is passed unchanged to every pool.
            TaskPool.BreatheAll(interval);
        }

        public void Quit()
        {
        }
    }
}
