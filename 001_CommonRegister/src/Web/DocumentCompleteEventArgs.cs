using System;

namespace CommonRegister.Web
{
    /// <summary>
    /// The top-level document of the browser has loaded.
    /// </summary>
    public class DocumentCompleteEventArgs : EventArgs
    {
        public DocumentCompleteEventArgs(string url)
        {
            Url = url;
        }

        public string Url { get; }
    }
}
