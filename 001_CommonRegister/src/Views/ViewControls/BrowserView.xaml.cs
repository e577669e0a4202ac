/*
 * Hosts a web page inside a view and reports its first load to analytics. BrowserViewBase holds
 * the shared pieces: the last URL, refresh, script calls routed through the dispatcher, and the
 * buy and support links, each followed by an optional callback. BrowserView fills in the browser
 * parts. OpenUrl records the start time, shows the navigating panel and points the browser at the
 * URL. The success or error handler then reports the elapsed seconds once per instance and shows
 * either the page or the error panel.
 */
using CommonRegister.Helpers;
using CommonRegister.Web;
using CommonRegister.Web.JSObj;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;

namespace CommonRegister.Views.ViewControls
{
    public class BrowserViewBase : ViewControlBase
    {
        /// <summary>
        /// Last URL passed to OpenUrl, reused by the refresh button; it stays null until OpenUrl
        /// runs.
        /// </summary>
        protected string _url;

        /// <summary>
        /// Optional callbacks run after the buy or support link action; when unset they are
        /// skipped.
        /// </summary>
        public Action ActionGABuy { get; set; }

        public Action ActionGASupport { get; set; }

        protected override void OnViewLoad()
        {
            base.OnViewLoad();
            ParentWindow.ShowCloseWindow = false;
        }

        public virtual void OpenUrl(string url)
        {
        }

        /// <summary>
        /// Runs synchronously on the UI thread through Dispatcher.Invoke, so callers on other
        /// threads can use it; the base implementation does nothing.
        /// </summary>
        public void InvokeScript(string scriptName, params object[] param)
        {
            Dispatcher.Invoke(() =>
            {
                BrowserInvokeScript(scriptName, param);
            });
        }

        protected virtual void BrowserInvokeScript(string scriptName, object[] param)
        {
        }

        protected void ButtonRefresh_Click(object sender, RoutedEventArgs e)
        {
            // Reloads the last URL, so OpenUrl must have been called first; with a null URL, new
            // Uri in BrowserView throws.
            this.OpenUrl(_url);
        }

        #region 公共事件

        protected void TextBlock_Buy_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            CommonUrlAction.OnOfficalBuyProduct(Helpers.EnumBuyType.WebBrowser);
            ActionGABuy?.Invoke();
        }

        protected void TextBlock_Support_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            CommonUrlAction.OnSupport();
            ActionGASupport?.Invoke();
        }
        #endregion
    }

    /// <summary>
    /// 最普通的浏览器
    /// </summary>
    public partial class BrowserView : BrowserViewBase
    {
        /// <summary>
        /// Start time of the current load, used to compute the seconds reported on completion.
        /// </summary>
        protected DateTime _beginLoad;
        /// <summary>
        /// Set after the first success or error report and never cleared, so later loads and
        /// refreshes send no further analytics events.
        /// </summary>
        protected bool _gaUploadFlag;

        public BrowserView(BuyObjForScript buyObj, double webHeight)
        {
            InitializeComponent();
            // Exposes buyObj to page script as window.external.
            browser.ObjectForScripting = buyObj;
            gridWeb.Height = webHeight;
            browser.NavigateSuccess += Browser_NavigateSuccess;
            browser.NavigateError += Browser_NavigateError;
        }

        private void Btn_close_Click(object sender, RoutedEventArgs e)
        {
            CloseParentWindow();
        }

        public override void OpenUrl(string url)
        {
            _beginLoad = DateTime.Now;
            _url = url;
            // Hides the page until navigation completes and shows only the navigating panel.
            this.browserHost.Visibility = Visibility.Collapsed;
            gridNavigating.Visibility = Visibility.Visible;
            gridNavigateError.Visibility = Visibility.Collapsed;
            browser.Reset();
            browser.Url = new Uri(url, UriKind.RelativeOrAbsolute);
        }

        protected override void BrowserInvokeScript(string scriptName, object[] param)
        {
            browser.Document.InvokeScript(scriptName, param);
        }

        private void Browser_NavigateSuccess(object sender, DocumentCompleteEventArgs e)
        {
            try
            {
                if (!this._gaUploadFlag)
                {
                    // Fractional seconds are truncated: a 2.7 second load is reported as
                    // BrowserLoad_2.
                    var seconds = (int)(DateTime.Now - this._beginLoad).TotalSeconds;

                    this._gaUploadFlag = true;
                    CommonUrlAction.OnGACollect(Helpers.EnumGaEvent.BrowserLoad.ToString(), "Success", string.Format("BrowserLoad_{0}", seconds));
                }
            }
            catch { }

            // The page is shown even if the analytics call throws, because the catch swallows that
            // error.
            Dispatcher.Invoke(() => browserHost.Visibility = Visibility.Visible);
        }

        private void Browser_NavigateError(object sender, WebBrowserNavigateErrorEventArgs e)
        {
            try
            {
                if (!this._gaUploadFlag)
                {
                    var seconds = (int)(DateTime.Now - this._beginLoad).TotalSeconds;

                    this._gaUploadFlag = true;
                    CommonUrlAction.OnGACollect(Helpers.EnumGaEvent.BrowserLoad.ToString(), "Failed", string.Format("BrowserLoad_{0}", seconds));
                }
            }
            catch
            {
            }

            this.browserHost.Visibility = Visibility.Collapsed;
            this.gridNavigating.Visibility = Visibility.Collapsed;
            this.gridNavigateError.Visibility = Visibility.Visible;
            this.imgError.Visibility = Visibility.Visible;
        }
    }
}
