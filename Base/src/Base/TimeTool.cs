using System;

namespace Base
{
    /// <summary>
    /// 时间戳（秒 / 毫秒，Unix）与本地时间的转换
    /// </summary>
    public static class TimeTool
    {
        static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// 本地时间减服务器时间；时间戳按服务器时间给出
        /// </summary>
        public static TimeSpan TimeSpan_Local_Net { get; set; } = TimeSpan.Zero;

        /// <summary>
        /// Subtracting the local-minus-server offset gives server time. For example, a local clock
        /// 5 s ahead gives stamps 5 s earlier than the raw UTC clock.
        /// </summary>
        public static long CurrentTimeStamp_S => (long)(DateTime.UtcNow - TimeSpan_Local_Net - Epoch).TotalSeconds;

        public static long CurrentTimeStamp_MS => (long)(DateTime.UtcNow - TimeSpan_Local_Net - Epoch).TotalMilliseconds;

        public static string ToTimeStr_S(long stamp)
        {
            return stamp.ToTime_S().ToString("yyyy-MM-dd HH:mm:ss");
        }

        // 0 为 1970-01-01（本地时间）
        public static DateTime ToTime_S(this long stamp)
        {
            return Epoch.AddSeconds(stamp).ToLocalTime();
        }

        public static long ToTimeStamp_S(this DateTime time)
        {
            return (long)(time.ToUniversalTime() - Epoch).TotalSeconds;
        }

        /// <summary>
        /// 向上取整到当天结束（本地 23:59:59）
        /// </summary>
        public static long ToStampCeling_S(this long stamp)
        {
            // Zero and negative stamps are returned unchanged.
            if (stamp <= 0)
                return stamp;
            DateTime day = stamp.ToTime_S().Date;
            // Any stamp within a local day maps to 23:59:59 of that same day.
            return day.AddDays(1).AddSeconds(-1).ToTimeStamp_S();
        }
    }
}
