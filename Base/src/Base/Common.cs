/*
 * Small shared utilities: a lazily created process-wide singleton, a logger that writes
 * timestamped lines to the console and debug output under one lock, a counter that hands out
 * unique IDs, and an MD5 helper returning uppercase hex.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace Base
{
    /// <summary>
    /// 进程内单例，首次访问时创建
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        static T instance;
        static readonly object locker = new object();

        public static T Instance
        {
            get
            {
                // The instance is checked both outside and inside the lock. This way the lock is
                // taken only while the instance is still missing, and two first callers cannot
                // both construct T.
                if (instance == null)
                {
                    lock (locker)
                    {
                        if (instance == null)
                            instance = new T();
                    }
                }
                return instance;
            }
        }
    }

    /// <summary>
    /// 日志：写到控制台和调试输出，可从任意线程调用
    /// </summary>
    public static class GLogger
    {
        static readonly object locker = new object();

        public static void Debug(string msg) { Write("DEBUG", msg); }
        public static void Info(string msg) { Write("INFO", msg); }
        public static void Warning(string msg) { Write("WARN", msg); }
        public static void Error(string msg) { Write("ERROR", msg); }
        public static void Exception(string msg) { Write("EXCEPT", msg); }

        static void Write(string level, string msg)
        {
            string line = $"[{DateTime.Now:HH:mm:ss.fff}] [{level}] {msg}";
            // The lock keeps each line's console and debug writes together when several threads
            // log at once.
            lock (locker)
            {
                Console.WriteLine(line);
                System.Diagnostics.Debug.WriteLine(line);
            }
        }
    }

    public static class Define
    {
        public const int MegaByte = 1024 * 1024;
    }

    public interface IUniqueObject
    {
        object UniqueId { get; }
    }

    /// <summary>
    /// 每次读取 NextGuid 得到一个新的唯一ID
    /// </summary>
    public static class IDCreator
    {
        /// <summary>
        /// Starts at milliseconds since year 1 times 1000. For example, a start at tick 10,000,000
        /// (1000 ms) gives seed 1,000,000, and the first ID is 1,000,001.
        /// </summary>
        static long seed = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond * 1000;

        /// <summary>
        /// Interlocked.Increment makes each read return a distinct value, even under concurrent
        /// reads.
        /// </summary>
        public static long NextGuid => Interlocked.Increment(ref seed);
    }

    public static class Encrypter
    {
        /// <summary>
        /// UTF-8 字节的 MD5，大写十六进制
        /// </summary>
        public static string md5(string s)
        {
            using (var md5 = MD5.Create())
            {
                // Null is hashed like the empty string. The 16 hash bytes give 32 hex characters.
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(s ?? string.Empty));
                var sb = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                    sb.Append(b.ToString("X2"));
                return sb.ToString();
            }
        }
    }
}
