// Plain stand-in for the CefSharp browser, which cannot run here (it needs the Chromium renderer).
// Only what this program calls is written.
using System;

namespace CefSharp
{
    /// <summary>
    /// Raised when a page has been loaded (or failed to load, then HttpStatusCode is 0).
    /// </summary>
    public class FrameLoadEndEventArgs : EventArgs
    {
        public string Url { get; }
        public int HttpStatusCode { get; }

        public FrameLoadEndEventArgs(string url, int httpStatusCode)
        {
            Url = url;
            HttpStatusCode = httpStatusCode;
        }
    }
}
