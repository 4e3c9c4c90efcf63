using System;
using System.Collections.Generic;

namespace Base
{
    /// <summary>
    /// 延时调用，只在 Breathe 时前进（由所属任务的 DoBreathe 驱动）
    /// </summary>
    public class Timer
    {
        class Entry
        {
            public Action Action;
            public int Left;
            public object UserData;
        }

        readonly List<Entry> entries = new List<Entry>();

        public void DelayDo(Action action, int delayMs, object userData = null)
        {
            if (action == null)
                return;
            entries.Add(new Entry() { Action = action, Left = delayMs, UserData = userData });
        }

        public void Breathe(int interval)
        {
            if (entries.Count == 0)
                return;
            var due = new List<Entry>();
            // Iterates over a copy, so entries can be removed inside the loop.
            foreach (var e in entries.ToArray())
            {
                e.Left -= interval;
                // A delay of zero or less fires on the next Breathe, not at once.
                if (e.Left <= 0)
                {
                    entries.Remove(e);
                    due.Add(e);
                }
            }
            // Actions run after all counting is done. An entry that an action adds is first
            // counted on the next Breathe.
            foreach (var e in due)
                e.Action();
        }
    }
}
