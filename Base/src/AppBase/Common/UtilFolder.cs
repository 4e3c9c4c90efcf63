using System;
using System.IO;

namespace AppBase.Common
{
    /// <summary>
    /// 程序目录 (exe 所在目录) 下的文件夹, 首次使用时创建; 路径不带结尾的 "/"
    /// </summary>
    public static class UtilFolder
    {
        /// <summary>
        /// BaseDirectory ends with a separator. Trimming it keeps the appended "/Config" from
        /// doubling it.
        /// </summary>
        public static string Root => AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');

        public static string Config => Ensure(Root + "/Config");

        public static string LocalDB => Ensure(Root + "/LocalDB");

        public static string CefCache => Ensure(Root + "/Cache/Cef");

        static string Ensure(string path)
        {
            // This does nothing when the folder exists, and recreates it if it was deleted while
            // running.
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
