using System;

namespace CommonRegister.Web
{
    /// <summary>
    /// A navigation of the browser failed.
    /// </summary>
    public class WebBrowserNavigateErrorEventArgs : EventArgs
    {
        public WebBrowserNavigateErrorEventArgs(string url, string frame, int statusCode, bool cancel)
        {
            Url = url;
            Frame = frame;
            StatusCode = statusCode;
            Cancel = cancel;
        }

        public string Url { get; }

        public string Frame { get; }

        public int StatusCode { get; }

        /// <summary>
        /// Set to true to keep the browser from showing its own error page.
        /// </summary>
        public bool Cancel { get; set; }
    }
}
