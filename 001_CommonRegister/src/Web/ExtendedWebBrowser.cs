using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CommonRegister.Helpers;
using Microsoft.Win32;

namespace CommonRegister.Web
{
    /// <summary>
    /// WebBrowser that reports whether the top-level page loaded or failed.
    /// </summary>
    public class ExtendedWebBrowser : WebBrowser
    {
        private AxHost.ConnectionPointCookie _cookie;
        private WebBrowserEventSink _sink;
        private bool _navigateFailed;

        /// <summary>
        /// The top-level document finished loading without a navigation error.
        /// </summary>
        public event EventHandler<DocumentCompleteEventArgs> NavigateSuccess;

        /// <summary>
        /// A navigation failed.
        /// </summary>
        public event EventHandler<WebBrowserNavigateErrorEventArgs> NavigateError;

        /// <summary>
        /// Lets the host exe use the installed IE11 engine instead of IE7 mode.
        /// </summary>
        public static void SetBrowserEmulation()
        {
            try
            {
                string exeName = Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName);
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION"))
                {
                    key.SetValue(exeName, 11001, RegistryValueKind.DWord);
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SetBrowserEmulation failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Clears the error of the last navigation before a new one starts.
        /// </summary>
        public void Reset()
        {
            _navigateFailed = false;
        }

        protected override void CreateSink()
        {
            base.CreateSink();
            _sink = new WebBrowserEventSink(this);
            _cookie = new AxHost.ConnectionPointCookie(ActiveXInstance, _sink, typeof(DWebBrowserEvents2));
        }

        protected override void DetachSink()
        {
            if (_cookie != null)
            {
                _cookie.Disconnect();
                _cookie = null;
            }
            base.DetachSink();
        }

        internal void OnDocumentComplete(object pDisp, string url)
        {
            if (pDisp != ActiveXInstance || _navigateFailed) return;
            NavigateSuccess?.Invoke(this, new DocumentCompleteEventArgs(url));
        }

        internal void OnNavigateError(object pDisp, string url, string frame, int statusCode, ref bool cancel)
        {
            if (pDisp != ActiveXInstance) return;
            _navigateFailed = true;
            var e = new WebBrowserNavigateErrorEventArgs(url, frame, statusCode, cancel);
            NavigateError?.Invoke(this, e);
            cancel = e.Cancel;
        }

        [ClassInterface(ClassInterfaceType.None)]
        private class WebBrowserEventSink : StandardOleMarshalObject, DWebBrowserEvents2
        {
            private readonly ExtendedWebBrowser _browser;

            public WebBrowserEventSink(ExtendedWebBrowser browser)
            {
                _browser = browser;
            }

            public void DocumentComplete(object pDisp, ref object URL)
            {
                _browser.OnDocumentComplete(pDisp, URL as string);
            }

            public void NavigateError(object pDisp, ref object URL, ref object frame, ref object statusCode, ref bool cancel)
            {
                _browser.OnNavigateError(pDisp, URL as string, frame as string, statusCode is int code ? code : 0, ref cancel);
            }
        }

        [ComImport, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden)]
        private interface DWebBrowserEvents2
        {
            [DispId(259)]
            void DocumentComplete([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object URL);

            [DispId(271)]
            void NavigateError([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object URL, [In] ref object frame, [In] ref object statusCode, [In, Out] ref bool cancel);
        }
    }
}
