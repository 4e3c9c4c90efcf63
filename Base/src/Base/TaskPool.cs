/*
 * Cooperative task scheduler: each TaskPool holds a waiting queue and a running list, and the
 * static BreatheAll drives every live pool. On each drive a pool starts queued tasks up to
 * ParalCount, ticks the running ones and finishes those that have ended. A pool is live only while
 * it is started and has work; when both lists empty it unregisters and fires OnEnded if tasks were
 * added. TaskPoolSelector puts several value-returning tasks into an unstarted pool, starts it and
 * keeps the first success.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Base.MTask
{
    /// <summary>
    /// 任务池：最多 ParalCount 个任务同时运行。所有活动的池由 BreatheAll 统一驱动（UI 线程）。
    /// TaskPool(int) 加入任务即运行；TaskPool(bool) 为 false 时等待 Startup。
    /// </summary>
    public class TaskPool
    {
        #region 全局驱动

        static readonly object liveLock = new object();
        // 有任务且已启动的池
        static readonly List<TaskPool> livePools = new List<TaskPool>();
        /// <summary>
        /// Created lazily under liveLock with unlimited width, so tasks awaited without a pool are
        /// never held back by ParalCount.
        /// </summary>
        static TaskPool defaultPool;

        // AwaitDrive() 不指定池时使用，不限宽度
        internal static TaskPool Default
        {
            get
            {
                lock (liveLock)
                {
                    if (defaultPool == null)
                        defaultPool = new TaskPool(int.MaxValue);
                    return defaultPool;
                }
            }
        }

        /// <summary>
        /// 驱动所有活动的任务池（含依赖池和默认池），interval 为距上次的毫秒数
        /// </summary>
        public static void BreatheAll(int interval)
        {
            TaskPool[] pools;
            lock (liveLock)
                pools = livePools.ToArray();
            foreach (var pool in pools)
            {
                try
                {
                    pool.Breathe(interval);
                }
                catch (Exception ex)
                {
                    GLogger.Exception(ex.ToString());
                }
            }
        }

        static void SetLive(TaskPool pool, bool live)
        {
            lock (liveLock)
            {
                if (live)
                {
                    // The Contains check keeps a pool from being listed, and so driven, twice per
                    // BreatheAll when both AddTask and Startup register it.
                    if (!livePools.Contains(pool))
                        livePools.Add(pool);
                }
                else
                    livePools.Remove(pool);
            }
        }

        #endregion

        readonly object sync = new object();
        /// <summary>
        /// queue holds tasks not yet started, in FIFO order, and running holds started tasks until
        /// they end; sync guards both lists and the started and hadWork flags.
        /// </summary>
        readonly List<TaskBase> queue = new List<TaskBase>();
        readonly List<TaskBase> running = new List<TaskBase>();
        bool started;
        // 本轮加入过任务，结束时触发 OnEnded
        bool hadWork;

        /// <summary>
        /// Breathe treats any value below 1 as 1, so at least one task can run.
        /// </summary>
        public int ParalCount { get; set; }

        // 队列跑完时调用
        public Action<TaskPool> OnEnded;

        // 每次驱动时调用，参数为 interval
        public Action<TaskPool, int> OnPassedTime;

        /// <summary>
        /// This constructor starts the pool at once, so added tasks are driven from the next
        /// BreatheAll.
        /// </summary>
        public TaskPool(int paralCount)
        {
            ParalCount = paralCount;
            started = true;
        }

        /// <summary>
        /// Width starts at 1 and can be changed through ParalCount before or after Startup.
        /// </summary>
        public TaskPool(bool autoStartup)
        {
            ParalCount = 1;
            started = autoStartup;
        }

        public bool IsFinished
        {
            get
            {
                lock (sync)
                    return queue.Count == 0 && running.Count == 0;
            }
        }

        public void AddTask(TaskBase task)
        {
            if (task == null)
                return;
            lock (sync)
            {
                // A task already queued or running here is ignored. Otherwise delayLeft is reset
                // from Delay on each enqueue.
                if (queue.Contains(task) || running.Contains(task))
                    return;
                task.delayLeft = task.Delay;
                queue.Add(task);
                hadWork = true;
                // An unstarted pool accumulates tasks without being driven until Startup registers
                // it.
                if (started)
                    SetLive(this, true);
            }
        }

        public void Startup()
        {
            lock (sync)
            {
                // Startup registers the pool even with an empty queue; the next drive then
                // unregisters it, and OnEnded fires only if tasks had been added.
                started = true;
                SetLive(this, true);
            }
        }

        /// <summary>
        /// 中断排队和运行中的任务（IsKilled，DoInterrupt，其依赖池），它们的 AwaitDrive 随即完成
        /// </summary>
        public Task Interrupt()
        {
            TaskBase[] queued;
            TaskBase[] runs;
            lock (sync)
            {
                // The lists are copied and cleared under the lock, and the tasks are killed
                // outside it, so DoInterrupt, DoFinish and completion continuations can call back
                // into the pool. hadWork is reset, so OnEnded does not fire for the interrupted
                // batch.
                queued = queue.ToArray();
                runs = running.ToArray();
                queue.Clear();
                running.Clear();
                hadWork = false;
                SetLive(this, false);
            }
            foreach (var t in runs)
                t.Kill(true);
            foreach (var t in queued)
                t.Kill(false);
            // Each Kill runs synchronously, so by this point every task's completion is set and
            // the returned task is already done.
            return Task.CompletedTask;
        }

        void Breathe(int interval)
        {
            // 启动：队首等待 Delay，每次驱动只倒数一个
            bool counted = false;
            while (true)
            {
                TaskBase next;
                lock (sync)
                {
                    // Only the queue head's delay counts down, and at most once per drive; a head
                    // with delayLeft 0 starts without counting. Example: Delay 250 and interval
                    // 100 go 250→150→50→-50, so the task starts on the third drive. Later tasks
                    // start counting only when they reach the head.
                    if (!started || queue.Count == 0 || running.Count >= Math.Max(1, ParalCount))
                        break;
                    next = queue[0];
                    if (next.delayLeft > 0)
                    {
                        if (counted)
                            break;
                        counted = true;
                        next.delayLeft -= interval;
                        if (next.delayLeft > 0)
                            break;
                    }
                    queue.RemoveAt(0);
                    running.Add(next);
                }
                // DoStart runs outside the lock. A task that ends inside it, for example by
                // crashing, is not ticked and is finished in the step below on this same drive.
                next.RunStart();
            }

            // 运行
            TaskBase[] runs;
            lock (sync)
                runs = running.ToArray();
            // Ended tasks are not ticked again, and a task that ends during its DoBreathe is
            // finished below in the same drive.
            foreach (var t in runs)
            {
                if (!t.IsEnded)
                    t.RunBreathe(interval);
            }

            // 结束
            foreach (var t in runs)
            {
                if (!t.IsEnded)
                    continue;
                bool removed;
                // Remove returns false once Interrupt has cleared the list, so RunFinish is not
                // run for a task that Kill has already finished.
                lock (sync)
                    removed = running.Remove(t);
                if (removed)
                    t.RunFinish();
            }

            // Fires on every drive of a live pool, including the one on which it ends.
            OnPassedTime?.Invoke(this, interval);

            bool ended = false;
            lock (sync)
            {
                if (queue.Count == 0 && running.Count == 0)
                {
                    // OnEnded fires only if tasks were added since the last end, and only after
                    // the lock is released.
                    ended = hadWork;
                    hadWork = false;
                    SetLive(this, false);
                }
            }
            if (ended)
                OnEnded?.Invoke(this);
        }
    }

    /// <summary>
    /// 同时运行一组任务（ParalCount 个一批），取第一个成功的结果并中断其余；全部失败则为失败
    /// </summary>
    public class TaskPoolSelector<T>
    {
        /// <summary>
        /// Unstarted, so all tasks can be queued before Startup lets the pool drive them.
        /// </summary>
        readonly TaskPool pool = new TaskPool(false);
        readonly List<TaskRetInfo<T>> tasks = new List<TaskRetInfo<T>>();

        public int ParalCount
        {
            get { return pool.ParalCount; }
            set { pool.ParalCount = value; }
        }

        // AwaitDrive 完成后非 null
        public TRetInfo<T> RetInfo { get; private set; }

        public void AddTaskRet(TaskRetInfo<T> task)
        {
            if (task != null)
                tasks.Add(task);
        }

        public Task AwaitDrive()
        {
            var done = new TaskCompletionSource<bool>();
            RetInfo = null;
            if (tasks.Count == 0)
            {
                RetInfo = new TRetInfo<T>(false, "没有任务");
                done.SetResult(true);
                return done.Task;
            }
            // left counts tasks without an outcome yet. If it reaches zero with no success, the
            // last non-empty RetError becomes the failure message, e.g. errors "a", "", "c" in
            // that order give "c"; if all are empty, a fixed message is used.
            int left = tasks.Count;
            string lastErr = null;
            foreach (var task in tasks.ToArray())
            {
                task.AwaitDrive(pool).ContinueWith(t =>
                {
                    left--;
                    if (RetInfo != null)
                        return;
                    // RetInfo is set before Interrupt, so continuations of the tasks that
                    // Interrupt kills find RetInfo non-null and return at once, and only the first
                    // success counts.
                    if (task.IsSuccess)
                    {
                        RetInfo = new TRetInfo<T>(true, null, task.RetValue);
                        pool.Interrupt();
                        done.TrySetResult(true);
                        return;
                    }
                    if (!string.IsNullOrEmpty(task.RetError))
                        lastErr = task.RetError;
                    if (left == 0)
                    {
                        RetInfo = new TRetInfo<T>(false, lastErr ?? "全部失败");
                        done.TrySetResult(true);
                    }
                }, CancellationToken.None, TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
            }
            pool.Startup();
            return done.Task;
        }
    }
}
