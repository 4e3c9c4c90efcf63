/*
 * Task hierarchy driven by TaskPool. TaskBase owns the lifecycle (delay, DoStart, DoBreathe, then
 * DoFinish, or DoInterrupt on a kill) and a completion that AwaitDrive returns. A task ends when a
 * result is reported, IsSelfFinishedFlag is set or it is killed. TaskReport records one success or
 * failure, and its subclasses attach a value. TaskTrackDepends runs child tasks in its own
 * dependency pool, fails on the first child error and succeeds when all children succeed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Base.MTask
{
    /// <summary>
    /// 任务基类。由 TaskPool 在 UI 线程上驱动：等待 Delay 后 DoStart，运行中 DoBreathe，
    /// 结束（成功/失败或 IsSelfFinishedFlag）后 DoFinish；被中断时 IsKilled、DoInterrupt。
    /// </summary>
    public abstract class TaskBase
    {
        // 进度回调（字段，外部可赋值和调用）
        public Action_S OnProgress;

        // 排队后开始前等待的毫秒数
        public int Delay { get; set; }

        public virtual bool IsUnruly => false;

        protected bool IsKilled => killed;

        // 没有成功/失败的任务用它告诉任务池自己已结束
        protected bool IsSelfFinishedFlag
        {
            get { return selfFinished; }
            set { selfFinished = value; }
        }

        // 依赖任务池，首次使用时创建
        protected TaskPool DependTaskPool
        {
            get
            {
                // Created on first use with dependParalCount (1 unless changed) and started at
                // once, so children added here are driven by BreatheAll alongside the parent's
                // pool.
                if (dependPool == null)
                    dependPool = new TaskPool(dependParalCount);
                return dependPool;
            }
        }

        protected void SetDependParalCount(int n)
        {
            dependParalCount = n;
            // A changed width on an existing pool applies from its next drive.
            if (dependPool != null)
                dependPool.ParalCount = n;
        }

        protected virtual void DoStart() { }
        protected virtual void DoBreathe(int interval) { }
        protected virtual void DoInterrupt() { }
        protected virtual void DoFinish() { }

        /// <summary>
        /// 放入 pool（null 为默认池）运行，任务结束（成功、失败或被中断）时完成
        /// </summary>
        public Task AwaitDrive(TaskPool pool = null)
        {
            (pool ?? TaskPool.Default).AddTask(this);
            // Every call returns the same task, which completes once, after DoFinish or on Kill,
            // and is only ever given a result.
            return completion.Task;
        }

        #region 内部

        volatile bool killed;
        volatile bool selfFinished;
        // 成功/失败已报告
        internal volatile bool reported;
        internal int delayLeft;
        TaskPool dependPool;
        int dependParalCount = 1;
        // 不设 RunContinuationsAsynchronously：续体在驱动线程上直接执行
        readonly TaskCompletionSource<bool> completion = new TaskCompletionSource<bool>();

        /// <summary>
        /// Any of the three ends the task; the pool checks this after starting and ticking, then
        /// moves the task to RunFinish.
        /// </summary>
        internal bool IsEnded => reported || selfFinished || killed;

        // 结束时的错误；成功为 null
        internal virtual string EndError => killed ? "任务已中断" : null;

        internal void RunStart()
        {
            try
            {
                DoStart();
            }
            catch (Exception ex)
            {
                GLogger.Exception(ex.ToString());
                // A crash in DoStart is logged and passed to OnCrash: TaskBase marks itself
                // finished, and TaskReport records a failure with this message. Exceptions in
                // DoBreathe and DoFinish are only logged, so the task does not end because of
                // them.
                OnCrash("出现异常: " + ex.Message);
            }
        }

        internal virtual void OnCrash(string msg)
        {
            selfFinished = true;
        }

        internal void RunBreathe(int interval)
        {
            try
            {
                DoBreathe(interval);
            }
            catch (Exception ex)
            {
                GLogger.Exception(ex.ToString());
            }
        }

        internal void RunFinish()
        {
            try
            {
                DoFinish();
            }
            catch (Exception ex)
            {
                GLogger.Exception(ex.ToString());
            }
            // The completion is set after DoFinish, so awaiters resume only after the task's own
            // finish step has run.
            completion.TrySetResult(true);
        }

        internal void Kill(bool started)
        {
            // Kill after completion does nothing, so a finished task is neither interrupted nor
            // finished a second time.
            if (completion.Task.IsCompleted)
                return;
            // killed is set first, so Report refuses results from DoInterrupt onward and IsEnded
            // turns true.
            killed = true;
            // A started task gets DoInterrupt, its dependency pool interrupted, then DoFinish; a
            // queued task never ran DoStart, so only its dependency pool is interrupted.
            if (started)
            {
                try
                {
                    DoInterrupt();
                }
                catch (Exception ex)
                {
                    GLogger.Exception(ex.ToString());
                }
                dependPool?.Interrupt();
                try
                {
                    DoFinish();
                }
                catch (Exception ex)
                {
                    GLogger.Exception(ex.ToString());
                }
            }
            else
            {
                dependPool?.Interrupt();
            }
            completion.TrySetResult(true);
        }

        #endregion
    }

    /// <summary>
    /// 自己报告成功或失败的任务: TaskResult, TaskRetInfo, TaskRetList 的共同部分
    /// </summary>
    public abstract class TaskReport : TaskBase
    {
        public bool IsSuccess { get; private set; }
        public string RetError { get; private set; }

        /// <summary>
        /// 记下结果; 已被杀或已报告过时忽略, 返回 false
        /// </summary>
        protected bool Report(bool success, string msg)
        {
            // Only the first report counts, and none after a kill; e.g. Fail("x") followed by a
            // success leaves IsSuccess false and RetError "x".
            if (IsKilled || reported)
                return false;
            IsSuccess = success;
            if (!success)
                RetError = msg ?? string.Empty;
            reported = true;
            return true;
        }

        protected void Fail(string msg = null)
        {
            Report(false, msg);
        }

        internal override string EndError
        {
            get
            {
                // A reported success gives null and a reported failure gives RetError. A task
                // ended by a kill gives the base interruption message, and one ended by
                // IsSelfFinishedFlag gives "". So any task that ends without reporting success
                // yields a non-null EndError, which TaskTrackDepends treats as a failure.
                if (IsSuccess)
                    return null;
                if (RetError != null)
                    return RetError;
                return base.EndError ?? string.Empty;
            }
        }

        internal override void OnCrash(string msg)
        {
            Fail(msg);
        }
    }

    /// <summary>
    /// 以 TResult 为结果的任务
    /// </summary>
    public class TaskResult : TaskReport
    {
        /// <summary>
        /// 结束后非 null
        /// </summary>
        public TResult Result => IsSuccess ? TResult.Succeed(string.Empty) : TResult.Error(RetError ?? EndError ?? string.Empty);

        protected void Success()
        {
            // This success carries no value, so Result then holds an empty message.
            Report(true, null);
        }
    }

    /// <summary>
    /// 以单个值为结果的任务
    /// </summary>
    public abstract class TaskRetInfo<T> : TaskReport
    {
        public T RetValue { get; private set; }

        protected void Success(T value)
        {
            // The value is stored only if the report was accepted, so a success arriving after a
            // kill or an earlier failure does not overwrite anything.
            if (Report(true, null))
                RetValue = value;
        }
    }

    /// <summary>
    /// 以列表为结果的任务
    /// </summary>
    public abstract class TaskRetList<T> : TaskReport
    {
        public List<T> RetValue { get; private set; }

        protected void Success(List<T> list)
        {
            if (Report(true, null))
                RetValue = list;
        }
    }

    /// <summary>
    /// 跟踪一组依赖任务（在自己的依赖池中运行）：全部成功则成功，没有任务时立即成功，
    /// 任一失败则失败（RetError 非 null）并中断其余任务。
    /// </summary>
    public abstract class TaskTrackDepends : TaskResult
    {
        readonly List<TaskBase> tracks = new List<TaskBase>();
        /// <summary>
        /// tracks holds every child added and endedCount the ones that have finished, so their
        /// difference is the number still outstanding.
        /// </summary>
        int endedCount;

        // 尚未结束的依赖任务数
        protected int TotalCount => tracks.Count - endedCount;

        protected abstract void CreateDepends();

        // 依赖任务数变化时调用（开始时和每结束一个时）
        protected virtual void OnDependCount() { }

        protected void AddTrackTask(TaskBase task)
        {
            tracks.Add(task);
            // The continuation is requested to run synchronously when the child's completion is
            // set, which happens in the dependency pool's finish step or in Kill.
            task.AwaitDrive(DependTaskPool).ContinueWith(t => OnTrackEnded(task),
                CancellationToken.None, TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
        }

        protected override void DoStart()
        {
            // Children must be added inside CreateDepends. With none added, the task succeeds at
            // once and the pool finishes it on the same drive.
            CreateDepends();
            if (tracks.Count == 0)
            {
                Success();
                return;
            }
            OnDependCount();
        }

        void OnTrackEnded(TaskBase task)
        {
            // Once this task is killed or has reported, further child results are ignored,
            // including those of the children interrupted below.
            if (IsKilled || reported)
                return;
            endedCount++;
            // Any non-null EndError counts as a failure, including "" from a child that ended
            // without reporting; an empty message is replaced by a fixed one.
            string err = task.EndError;
            if (err != null)
            {
                Fail(err.Length > 0 ? err : "依赖任务失败");
                DependTaskPool.Interrupt();
                return;
            }
            OnDependCount();
            // Example: with three children, the third success raises endedCount to 3 after
            // OnDependCount has seen TotalCount 0, and then this task reports success.
            if (endedCount >= tracks.Count)
                Success();
        }
    }
}
