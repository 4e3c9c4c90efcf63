using System;
using System.Diagnostics;

namespace AppBase.Common
{
    public static class StringExt
    {
        /// <summary>
        /// http(s) 链接
        /// </summary>
        public static bool IsUrl(this string s)
        {
            // null, relative paths, and schemes other than http and https, such as file or ftp,
            // give false.
            return Uri.TryCreate(s, UriKind.Absolute, out Uri uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// 用系统浏览器打开
        /// </summary>
        public static void OpenLink(this string url)
        {
            Process.Start(url);
        }
    }
}
