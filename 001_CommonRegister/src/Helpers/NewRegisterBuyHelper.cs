/*
 * Static entry point for the purchase and account flow of the registration module. The static
 * constructor loads resources and creates the interactive helper instance before any member is
 * used, and two shared view models hold the logon state that most members read. The environment
 * checks compare a marker file beside the executable with an encrypted form of an executable's
 * file version, cache the answer, and choose the account domain from it. ShowCNBuy appends an
 * order number from the install log to the purchase URL and passes it to ShowBrowser. ShowBrowser
 * hosts the page in an embedded window, registers with the email and code the page sends back, and
 * opens the system browser instead if the window fails. The remaining members show logon, account
 * or device-limit dialogs and query devices, auth, orders and permissions through the shared logon
 * view model.
 */
using System;
using CommonRegister.ViewModels;
using System.IO;

using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Windows.Controls;
using System.Windows;
using CommonRegister.Web.JSObj;
using System.Threading.Tasks;
using CommonRegister.Web;
using CommonRegister.Models;
using CommonRegister.Views.ViewControls;
using CommonRegister.Enums;
using CommonRegister.ViewModels.NewRegister;
using CommonRegister.Models.HttpJsons;
using CommonRegister.HelpersInternal;
using DllWrapper.Register;
using System.Text;

namespace CommonRegister.Helpers
{
    #region 属性
    /// <summary>
    /// 购买用到的帮助类
    /// </summary>
    public class NewRegisterBuyHelper
    {
        /// <summary>
        /// 登录
        /// </summary>
        internal readonly static LogonViewModel LogonViewModel = new LogonViewModel();

        /// <summary>
        /// 账户信息
        /// </summary>
        internal readonly static AccountInfoViewModel AccountInfoViewModel = new AccountInfoViewModel();

        /// <summary>
        /// Runs once, before the first use of any static member, so resources are initialised and
        /// the interactive helper exists before any view is built. Reading Instance into a discard
        /// is enough to create the singleton.
        /// </summary>
        static NewRegisterBuyHelper()
        {
            ResourceDictionaryHelper.Init();
            _ = RegisterInteractivHelper.Instance;
        }

        /// <summary>
        /// Backing field for CurrentRegisterWin. CloseRegisterWin closes whatever window was last
        /// assigned here, and nothing in this class assigns it.
        /// </summary>
        private static Window _currentRegisterWin;

        /// <summary>
        /// 注册窗口
        /// </summary>
        internal static Window CurrentRegisterWin { get => _currentRegisterWin; set => _currentRegisterWin = value; }

        /// <summary>
        /// 登录是否成功
        /// </summary>
        public static bool IsRegisted
        {
            // Reads the shared LogonViewModel, so the value follows the latest logon or auto-logon
            // performed through that instance.
            get { return LogonViewModel.ViewData.IsRegisted; }
        }

        /// <summary>
        /// Tri-state cache: null means not yet checked. Once IsTestEnv runs it holds true or false
        /// and is never evaluated again.
        /// </summary>
        protected static bool? _isTestEnv;

        /// <summary>
        /// 是否是测试环境
        /// </summary>
        public static bool IsTestEnv
        {
            get
            {
                // A cached answer returns at once. The false stored next is also the answer when
                // the file is missing or any later step throws.
                if (_isTestEnv != null) return _isTestEnv.Value;
                _isTestEnv = false;
                try
                {
                    var checkFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IsTestEnv.data");
                    if (File.Exists(checkFile))
                    {
                        var content = File.ReadAllText(checkFile);
                        // The marker counts only if its text equals the AES-encrypted file version
                        // of the executable in the base directory. A marker made for a build with
                        // another version does not match.
                        var ver = FileVersionInfo.GetVersionInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DalreVexV20" + ".exe")).FileVersion;
                        var s = CommonRegister.HelpersInternal.ConvertHelper.AesEncrypt(ver, "AES_KEY_PLACEHOLDER", "abcdefghigklmnop");
                        // The comparison is exact string equality, so any extra character in the
                        // file, such as a trailing newline, makes it fail.
                        if (content == s) _isTestEnv = true;
                    }

                }
                catch
                {

                }
                // Any exception, such as an unreadable file, a missing executable or a failed
                // encryption, leaves the cached false in place.
                return _isTestEnv.Value;
            }
        }

        /// <summary>
        /// 是否是预发布
        /// </summary>
        internal static bool IsStageEnv
        {
            get
            {
                // Same caching pattern as IsTestEnv, using _isStageEnv.
                if (_isStageEnv != null) return _isStageEnv.Value;
                _isStageEnv = false;
                try
                {
                    var checkFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IsTestEnv.data");
                    if (File.Exists(checkFile))
                    {
                        var content = File.ReadAllText(checkFile);
                        var ver = FileVersionInfo.GetVersionInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DalreVexV20" + ".exe")).FileVersion;
                        // Reads the same marker file but expects the encrypted version followed by
                        // the literal suffix "stage". A file therefore matches test or stage,
                        // never both.
                        var s = CommonRegister.HelpersInternal.ConvertHelper.AesEncrypt(ver, "AES_KEY_PLACEHOLDER", "abcdefghigklmnop") + "stage";
                        if (content == s) _isStageEnv = true;
                    }
                }
                catch
                {

                }
                return _isStageEnv.Value;
            }
        }

        /// <summary>
        /// Tri-state cache filled by IsStageEnv, with the same null-means-unchecked rule as
        /// _isTestEnv.
        /// </summary>
        protected static bool? _isStageEnv;

        /// <summary>
        /// 外部域名
        /// </summary>
        public readonly static string OutsideDomain = "store-portal.example";

        /// <summary>
        /// 中文域名
        /// </summary>
        public readonly static string CnDomain = "cn-portal.example";

        /// <summary>
        /// 商城账号系统域名
        /// </summary>
        public static string AccountDomain
        {
            get
            {
                // Test is checked before stage. Only when neither marker matches does the assigned
                // value apply, so the setter has no visible effect in those environments.
                if (IsTestEnv) return "test.store-portal.example";
                if (IsStageEnv) return "demo.store-portal.example";
                return _accountDomain;
            }
            set
            {
                _accountDomain = value;
            }
        }

        /// <summary>
        /// Starts empty, so outside test and stage AccountDomain returns an empty string until a
        /// caller assigns one.
        /// </summary>
        protected static string _accountDomain = string.Empty;


        /// <summary>
        /// 用户信息
        /// </summary>
        public static LogonResponseData UserInfo
        {
            get
            {
                // Null before logon. IsExceedDeviceLimit and the account API methods below check
                // for this.
                return LogonViewModel.ViewData.UserInfo;
            }
        }

        /// <summary>
        /// 自动登录
        /// </summary>
        public static void AutoLogon()
        {
            LogonViewModel.AutoLogon();
        }


        #endregion
        #region 方法

        /// <summary>
        /// 显示浏览器窗口
        /// </summary>
        /// <param name="url"></param>
        /// <param name="owner"></param>
        /// <param name="webHeight"></param>
        /// <param name="registerFun"></param>
        /// <param name="checkRegister"></param>
        private static void ShowBrowser(string url, Window owner, double webHeight, Func<string, string, bool> registerFun, Action<Window> checkRegister = null)
        {
            // Stays true unless building or showing the embedded window throws. Only in that case
            // does the external-browser fallback below run.
            bool success = true;


            try
            {
                // Called before the BrowserView is created, so the setting is in place when the
                // browser control exists.
                CommonRegister.Web.ExtendedWebBrowser.SetBrowserEmulation();

                LogHelper.WriteLog("准备購買頁網址" + url);

                // The page's JavaScript calls this object. Its callbacks are all assigned before
                // the URL is opened, so early calls from the page find them set.
                var buyObjForScript = new BuyObjForScript();

                var win = new BrowserView(buyObjForScript, webHeight);

                // The page passes order details as JSON. Deserialization happens on the calling
                // thread, and registration runs on a background task so the page is not held while
                // registerFun works.
                buyObjForScript.ActionGetOrderInfo = (s) =>
                {
                    //解析信息
                    var orderinfo = CommonRegister.HelpersInternal.ConvertHelper.DeserializeObject<OrderInfoJson>(s);

                    Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            LogHelper.WriteLog("準備購買頁，頁面javascript傳入訂單參數：" + s);

                            // registerFun is AotoRegisterAccountSystem or the wrapper's Register,
                            // depending on ShowCNBuy's path. Both take the email and code from the
                            // page and return success.
                            var isRegister = registerFun(orderinfo.Email, orderinfo.Code);
                            LogHelper.WriteLog(string.Format("注册结果：{0}", isRegister));
                            if (isRegister)
                            {
                                // On success the order is: raise the state-changed and navigation
                                // events, record the purchase analytics event, then run the
                                // optional checkRegister with the owner window passed to
                                // ShowBrowser.
                                CommonUrlAction.OnRegisterStateChanged(RegisterResult.HavaAuthCode, null); CommonUrlAction.OnRegisterSuccessNaviWebUrl();

                                /*保存购买GA*/
                                CommonRegister.Helpers.CommonUrlAction.OnGACollect(EnumGACollectCategory.gacollectcommon.ToString(), EnumGACollectEvent.achievementpage.ToString(), "");

                                if (checkRegister != null) checkRegister(owner);
                            }
                            else
                            {
                                CommonUrlAction.OnGACollect(EnumGACollectCategory.gacollectcommon.ToString(), "opennetpage", "opennetresult");
                            }

                            // The result goes back to the page's openurlAction function in both
                            // branches, called from the background task.
                            win.InvokeScript("openurlAction", new object[] { isRegister });
                        }
                        catch (Exception ex)
                        {
                            // Exceptions inside the task end here and are only logged, so the
                            // caller of ShowBrowser never sees them.
                            LogHelper.WriteExceptionLog("win.OpenUrl,JS的GetOrderInfo回调报错了", ex);
                        }
                    });

                };

                //打开agreement网址
                buyObjForScript.ActionGetAgreementUrl = (agreementUrl) =>
                {
                    CommonUrlAction.OnOpenBrowser(agreementUrl);
                };

                win.ActionGABuy = () =>
                {
                    CommonUrlAction.OnGACollect(EnumGACollectCategory.gacollectcommon.ToString(),"order_page", "");
                };

                win.ActionGASupport = () =>
                {
                    CommonUrlAction.OnGACollect(EnumGACollectCategory.gacollectcommon.ToString(),"contact_support", "");
                };


                
                // The URL is loaded before the dialog is shown. The open and close analytics
                // events bracket the dialog call, so the close event is sent when that call
                // returns.
                win.OpenUrl(url);

                CommonUrlAction.OnGACollect(EnumGACollectCategory.gacollectcommon.ToString(),"open_browserwin", "");
                DialogHelper.ShowNoTransparencyDialog(win, 675, "");
                CommonUrlAction.OnGACollect(EnumGACollectCategory.gacollectcommon.ToString(),"close_browserwin", "");
            }
            catch (Exception ex)
            {
                LogHelper.WriteExceptionLog("打开购买对话框的时候报错", ex);
                success = false;
            }
            //如果失败了，再用外部浏览器
            if (!success)
            {
                // Fallback path. It first reads the OS caption through WMI for analytics; with
                // several instances the last caption wins. A bitness suffix is then added, e.g. a
                // caption with "(x64)" on a 64-bit system.
                try
                {
                    //取得操作系统
                    var osClass = new ManagementClass("Win32_OperatingSystem");
                    var osInstances = osClass.GetInstances();
                    string osname = string.Empty;
                    foreach (ManagementObject mo in osInstances)
                    {
                        osname = mo["Caption"]?.ToString();
                    }

                    if (Environment.Is64BitOperatingSystem)
                    {
                        osname = osname + "(x64)";
                    }
                    else
                    {
                        osname = osname + "(x86)";
                    }

                    CommonUrlAction.OnGACollect(EnumGACollectCategory.gacollectcommon.ToString(), "inner_browser_err", osname);
                }
                catch
                {
                    // If the WMI query throws, the same event is still sent with an empty label,
                    // so the failure is counted either way.
                    CommonUrlAction.OnGACollect(EnumGACollectCategory.gacollectcommon.ToString(), "inner_browser_err", "");
                }
                // Opens the URL in the external browser whether or not the analytics step
                // succeeded.
                CommonUrlAction.OnOpenBrowser(url);
            }
        }

        /// <summary>
        /// 自动进行account注册判断
        /// </summary>
        /// <param name="email"></param>
        /// <param name="code"></param>
        public static bool AotoRegisterAccountSystem(string email, string code)
        {
            // LogonOnBuyCN returns a numeric code, and only 0 counts as success.
            return LogonViewModel.LogonOnBuyCN(email, code) == 0;
        }

        /// <summary>
        /// 显示中文购买窗口
        /// </summary>
        /// <param name="url"></param>
        /// <param name="owner"></param>
        /// <param name="isNewAccountSystem"></param>
        /// <param name="webHeight"></param>
        public static void ShowCNBuy(string url, Window owner, bool isNewAccountSystem = false, double webHeight = 477)
        {
            #region China购买参数处理
            // Lines are scanned in order. The first line whose last '[' comes before its last ']'
            // with non-blank text between them supplies the order number. For example, "done
            // [A123]" adds cn_order_no=A123.
            var logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InstallLog.txt");

            if (File.Exists(logFile))
            {
                var logs = File.ReadAllLines(logFile, Encoding.UTF8);
                foreach (var log in logs)
                {
                    var begin = log.LastIndexOf('[');
                    var end = log.LastIndexOf(']');
                    // Lines with only one bracket, or with ']' before '[', are skipped. Blank
                    // content moves on to the next line; it does not stop the scan.
                    if (begin != -1 && end != -1 && end > begin)
                    {
                        var content = log.Substring(begin + 1, end - begin - 1);
                        if (string.IsNullOrWhiteSpace(content)) continue;
                        // The separator depends on whether the URL already has a query: "buy"
                        // becomes "buy?cn_order_no=…", and "buy?lang=cn" becomes
                        // "buy?lang=cn&cn_order_no=…".
                        if (url.IndexOf("?") != -1)
                        {
                            url = url + "&cn_order_no=" + content;
                        }
                        else
                        {
                            url = url + "?cn_order_no=" + content;
                        }
                        // Stops after the first usable line, so at most one cn_order_no is
                        // appended.
                        break;
                    }
                }
            }

            #endregion
            #region NEW AccountSystem购买或失败时打开新的帐号系统自动注册
            if (isNewAccountSystem)
            {
                // The new-account path registers through the account-system logon and passes no
                // checkRegister, so no register-state check runs after it succeeds.
                ShowBrowser(url, owner, webHeight, AotoRegisterAccountSystem);

                return;
            }
            #endregion
            #region 购买
            // Otherwise registration uses the wrapper's Register. After a success,
            // AutoCheckRegisterState runs with the current culture, the product name and the owner
            // window.
            ShowBrowser(url, owner, webHeight, DllWrapper.Weblog.__nabaa111dbbab812e2ffa3ab7.Instance().Register, (ownerParam) =>
            {
                RegisterHelper.AutoCheckRegisterState(ResourceDictionaryHelper.CurrentCulture, ResourceDictionaryHelper.ProductInfo.ProductName, ownerParam);
            });
            #endregion
        }

        /// <summary>
        /// 已登录时显示账户中心，否则显示登录视图
        /// </summary>
        public static void ShowRegister()
        {
            // When logged in, a CustomAccountCenter hook, if set, replaces the built-in account
            // view. It receives ShowLogonView as a callback it may invoke.
            if (IsRegisted)
            {
                if (CustomAccountCenter != null)
                {
                    CustomAccountCenter.Invoke(ShowLogonView);
                }
                else
                {
                    ShowAccountCenterView();
                }
            }
            else
            {
                ShowLogonView();
            }
        }
        /// <summary>
        /// 显示注册视图
        /// </summary>
        /// <param name="mail"></param>
        /// <param name="code"></param>
        public static void ShowRegister(string mail, string code)
        {
            // Unlike the parameterless overload, this overload ignores CustomAccountCenter and
            // always shows the built-in account centre to a logged-in user.
            if (IsRegisted)
            {
                ShowAccountCenterView();
                return;
            }

            double height;
            // The dialog is 700 high when a logon banner resource is set and 500 otherwise.
            // ShowLogonView uses the same rule.
            if (ResourceDictionaryHelper.LogonBanner == null)
            {
                height = 500.0;
            }
            else
            {
                height = 700;
            }
            
            // The logon view is pre-filled with the given mail and code.
            DialogHelper.ShowSingtonDialog(new LogonView(mail, code), height, "");
        }

        /// <summary>
        /// 显示登录视图
        /// </summary>
        internal static void ShowLogonView()
        {
            double height;
            if (ResourceDictionaryHelper.LogonBanner == null)
            {
                height = 500.0;
            }
            else
            {
                height = 700;
            }
            DialogHelper.ShowSingtonDialog(new LogonView(), height, "");
        }

        /// <summary>
        /// 展示账户中心窗口
        /// </summary>
        internal static void ShowAccountCenterView()
        {

            // Fixed height of 700 whatever the banner setting.
            DialogHelper.ShowSingtonDialog(new AccountView(), 700, "");
        }

        /// <summary>
        /// 关闭注册窗口
        /// </summary>
        public static void CloseRegisterWin()
        {
            try
            {
                // The null check and the empty catch let this be called at any time. Any failure
                // while closing is swallowed.
                if (CurrentRegisterWin == null) return;
                CurrentRegisterWin.Close();
            }
            catch
            {

            }
        }

        /// <summary>
        /// 设备限额提示
        /// </summary>
        /// <param name="deviceids"></param>
        public static bool IsExceedDeviceLimit(string[] deviceids)
        {
            // No logged-in user counts as exceeding the limit.
            if (UserInfo == null) return true;
            var datas = LogonViewModel.QueryDevices();

            // Only IDs the server does not list yet are kept. For example, passing {A,B} when the
            // server has {A} leaves {B}.
            var results = deviceids.Except(datas).ToArray();

            // If every ID is already registered, the answer is false and no registration call is
            // made.
            if (results.Length == 0) return false;

            // Reports exceeded when RegisterDevices returns any non-zero code.
            return LogonViewModel.RegisterDevices(results) != 0;

        }

        /// <summary>
        /// 是否进入此设备的链接
        /// </summary>
        /// <param name="deviceid"></param>
        /// <returns></returns>
        public static bool ExistDeviceID(string deviceid)
        {
            // Exact string match against the list the server returns.
            var ids = LogonViewModel.QueryDevices();
            var rt = false;
            if (ids.Contains(deviceid))
            {
                rt = true;
            }

            return rt;
        }

        /// <summary>
        /// 是否读取到多个设备信息
        /// </summary>
        /// <returns></returns>
        public static bool ExistDevicesID(string[] devices)
        {
            // True only when the server list is non-empty and every server ID appears in devices;
            // extra entries in devices do not matter. Server {A} with devices {A,B} gives true;
            // server {A,C} with {A} gives false; an empty server list gives false.
            var rt = false;

            var ids = LogonViewModel.QueryDevices();
            if (ids.Count() != 0)
            {
                if (ids.Except(devices).ToArray().Count() == 0)
                {
                    return true;
                }
            }

            return rt;
        }

        /// <summary>
        /// 显示设备限额对话框
        /// </summary>
        public static void ShowDeviceLimitDialog()
        {
            // Result code of the last device registration held by the view model.
            var resid = LogonViewModel.ViewData.RegisterDeviceResult;
            string title, msg, subMsg;

            LogHelper.WriteLog(string.Format("RegisterDeviceResult:{0}({1})", (EnumResultType)resid, resid));

            // An unset result of 0 is treated as 200016, so it gets the server-error dialog.
            if (resid == 0) resid = 200016;

            subMsg = "";
            // Default message, used as is by 200006 and the default case. 200016 replaces both the
            // message and the sub-message.
            msg = ViewHelper.GetResource("tipsDescription202505190946");

            switch (resid)
            {
                case 200016:
                    {
                        title = ViewHelper.GetResource("tipsTitleServerError200016");
                        subMsg = ViewHelper.GetResource("tipsDecriptionServerError200006");
                        msg = ViewHelper.GetResource("tipsDecriptionServerError200016");
                    }
                    break;
                case 200006:
                    {
                        title = ViewHelper.GetResource("tipsTitle202505190946");
                    }
                    break;
                default:
                    {
                        title = ViewHelper.GetResource("tips202000003");
                    }
                    break;
            }
            var messageBox = new MessageBoxView(title, msg, subMsg);
            DialogHelper.ShowDialog(messageBox, 522);

            // For 200016, a false DialogResult leads to the logon view and a true one to the
            // official buy flow with EnumBuyType.Logon. A null result only sends the first event.
            if (resid == 200016)
            {
                CommonUrlAction.OnGACollect("device_alertpop_servererr", "device_refresheagain", "");
                if (false == messageBox.DialogResult)
                {
                    CommonUrlAction.OnGACollect("device_alertpop_servererr", "device_gotoaccountcheckdevice", "");
                    ShowLogonView();
                }
                else if (true == messageBox.DialogResult)
                {
                    CommonUrlAction.OnGACollect("device_alertpop_servererr", "device_help", "");
                    CommonUrlAction.OnOfficalBuyProduct(EnumBuyType.Logon);
                }
            }
            else if (resid == 200006)
            {
                // For 200006 the close event is always sent, and the help event only on a true
                // result; no view is opened.
                CommonUrlAction.OnGACollect("device_alertpop", "device_close", "");
                if (true == messageBox.DialogResult)
                {
                    CommonUrlAction.OnGACollect("device_alertpop", "device_help", "");
                }
            }
            else
            {
                // For any other code, a true result reopens the logon view.
                if (true == messageBox.DialogResult)
                {
                    ShowLogonView();
                }
            }
        }

        /// <summary>
        /// 进入启动页网址
        /// </summary>
        /// <returns></returns>
        public static WebPage CheckWebPageUrlOnStart()
        {
            // Passes the wrapper's result through unchanged.
            return DllWrapper.Weblog.__nabaa111dbbab812e2ffa3ab7.Instance().CheckWebPageUrlOnStart();
        }

        /// <summary>
        /// Set by the host application. ShowRegister() hands it ShowLogonView when a logged-in user
        /// opens the account centre.
        /// </summary>
        private static Action<Action> _customAccountCenter;

        /// <summary>
        /// 账户中心调用
        /// </summary>
        public static Action<Action> CustomAccountCenter { get => _customAccountCenter; set => _customAccountCenter = value; }

        /// <summary>
        /// 刷新Auth
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public static LogonResponseData RefreshAuth(string token)
        {
            // Without a logged-in user, it returns null and sends no request. Otherwise the result
            // is whatever the callback has stored in res by the time GetInfo returns, and null if
            // nothing was stored.
            if (LogonViewModel?.ViewData?.UserInfo == null) return null;
            LogonResponseData res = null;

            CommonRegister.HelpersInternal.HttpClientHelper.GetInfo<LogonResponseData>(token, AccountApi.RefreshAuthApi, null, (responsejson) =>
            {
                res = responsejson;
                if (responsejson != null)
                {
                    try
                    {
                        //说明服务端刷新了新的access token
                        if (!(LogonViewModel?.ViewData?.UserInfo?.auth.Equals(responsejson.auth)).Value)
                        {
                            LogonViewModel.ViewData.UserInfo.auth = responsejson.auth;
                        }

                    }
                    catch
                    {

                    }
                }
            });

            return res;
        }

        /// <summary>
        /// 账户中心订单列表接口
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public static AccountOrdersResponseData Orders(string token)
        {
            // Same pattern as RefreshAuth: the logon guard, then res set by the callback. Nothing
            // in stored user state is changed.
            if (LogonViewModel?.ViewData?.UserInfo == null) return null;

            AccountOrdersResponseData res = null;

            CommonRegister.HelpersInternal.HttpClientHelper.GetInfo<AccountOrdersResponseData>(token, AccountApi.OrdersApi, null, (responsejson) =>
            {
                res = responsejson;
            });

            return res;
        }

        /// <summary>
        /// 账户中心产品列表接口
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public static AccountPermissionsResponseData ProductsPermissions(string token)
        {
            // Same guard-and-callback pattern as Orders, for the permissions endpoint.
            if (LogonViewModel?.ViewData?.UserInfo == null) return null;

            AccountPermissionsResponseData res = null;

            CommonRegister.HelpersInternal.HttpClientHelper.GetInfo<AccountPermissionsResponseData>(token, AccountApi.ProductsPermissionsApi, null, (responsejson) =>
            {
                res = responsejson;
            });

            return res;
        }

        #endregion
    }
}
