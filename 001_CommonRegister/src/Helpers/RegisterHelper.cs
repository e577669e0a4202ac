/*
 * Drives license registration for a WPF application. It applies the language and product name to
 * the shared resources, asks RegisterWrapper for the license state, and opens a registration
 * window bound to the singleton MainViewModel. The manual entry points set the view model state
 * and show that window modally on the UI dispatcher. AutoCheckRegisterState instead subscribes a
 * handler to CheckRegisterValidEvent and starts a check; the handler turns the result into a
 * prompt, removes the stored registration on failure and then unsubscribes itself. Static fields
 * carry the auto-check language, owner and last shown window between these calls, so
 * CloseRegisterWin can close whatever was opened.
 */
using CommonRegister.CommonHelpers;
using CommonRegister.Helpers;
using CommonRegister.HelpersInternal;
using CommonRegister.ViewModels;
using CommonRegister.Views;
using DllWrapper.Register;
using DllWrapper.Weblog;
using System;
using System.Globalization;
using System.Management;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;

namespace CommonRegister.Helpers
{
    /// <summary>
    /// Every member is static, and state lives in the static fields below and in
    /// MainViewModel.Instance, so all callers share one view model and one tracked window.
    /// </summary>
    public class RegisterHelper
    {
        #region 字段

        /// <summary>
        /// AutoCheckRegisterState replaces this with the caller's culture; the event handler reads
        /// it later to pick the prompt's language and flow direction.
        /// </summary>
        private static CultureInfo _autoCheckLanguage;                                              //自动检查时使用的语言
        /// <summary>
        /// Owner for the non-modal auto-check prompt; the handler also disables hit testing on it
        /// while that prompt is shown.
        /// </summary>
        private static Window _owner;                                                               //自动检查时注册窗口的所有者
        /// <summary>
        /// Only AutoCheckRegisterState sets this to true, and both manual show paths reset it to
        /// false, which stops a pending auto-check result from opening its prompt.
        /// </summary>
        private static bool IsAutoCheck;                                                            //是否处于自动检查中
        /// <summary>
        /// Holds the window most recently created by any show method so CloseRegisterWin can reach
        /// it; nothing here clears it after the window closes.
        /// </summary>
        protected static Window _registerWindow;                                                    //当前显示的注册窗口

        #endregion

        #region 构造函数

        /// <summary>
        /// 静态构造函数
        /// </summary>
        static RegisterHelper()
        {
            _autoCheckLanguage = new CultureInfo("tr");                                            //用于自动注册中判断是否要展示土耳其文的界面
            _owner = null;
            IsAutoCheck = false;                                                                   //自动注册默认为false
            _registerWindow = null;                                                                     //请引窗体为null
            // Runs once before any member is used, so resource setup happens before the first
            // resource lookup in this class.
            ResourceDictionaryHelper.Init();
        }


        #endregion

        #region 属性
        /// <summary>
        /// 是否是本地许可
        /// </summary>
        public static bool LocalModel
        {
            get
            {
                // Forwards to the view model singleton; the helper keeps no copy of this flag.
                return MainViewModel.Instance.LocalModel;
            }
            set
            {
                MainViewModel.Instance.LocalModel = value;
            }
        }
        #endregion

        #region 日志
        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="log"></param>
        internal static void WriteLog(string log)
        {
            // Prefixes each entry with the CommonRegister log category name so these messages can
            // be told apart from others.
            LogHelper.WriteLog(LogModelType.CommonRegister + log);
        }

        #endregion

        #region 公共接口

        /// <summary>
        /// 展示设备数量超限弹出框
        /// </summary>
        /// <param name="deviceids">机器码字符串数组</param>
        /// <param name="productName">产品名字</param>
        public static void ShowDeviceLimitDialog(string[] deviceids, string productName, System.Globalization.CultureInfo culture, Window owner)
        {
            // SetInfos must run first so the lookups below resolve in the requested culture and
            // ProductName already holds the new name.
            SetInfos(culture, productName);
            // Builds a two-line message: the exceed text, then the request text with the current
            // ProductName resource passed as its only format argument.
            MainViewModel.Instance.RegisterErrorInfo = Application.Current.TryFindResource("RegisterExceed").ToString() + Environment.NewLine +
                string.Format(Application.Current.TryFindResource("RegisterInfoRequest").ToString(),
                Application.Current.Resources["ProductName"]);
            // BlackOrWithOutAccount opens the window on the serial entry state instead of the
            // default CanRegister.
            ShowRegisterWin(culture, productName, owner, RegisterState.BlackOrWithOutAccount);
        }

        /// <summary>
        /// 展示无号码或无外网情况
        /// </summary>
        public static void ShowErrorDialog(Window owner, string errorMsg = "")
        {
            // A null, empty or whitespace message falls back to the same device-limit text that
            // ShowDeviceLimitDialog builds.
            if (!string.IsNullOrWhiteSpace(errorMsg))
            {
                MainViewModel.Instance.RegisterErrorInfo = errorMsg;
            }
            else
            {
                MainViewModel.Instance.RegisterErrorInfo = Application.Current.TryFindResource("RegisterExceed").ToString() + Environment.NewLine +
                    string.Format(Application.Current.TryFindResource("RegisterInfoRequest").ToString(),
                    Application.Current.Resources["ProductName"]);
            }
            // 跳转至输入序列号的界面
            ShowRegisterWin(ResourceDictionaryHelper.CurrentCulture, ResourceDictionaryHelper.ProductInfo.ProductName, owner, RegisterState.BlackOrWithOutAccount);
        }

        /// <summary>
        /// 判断注册设备数量是否超出限制
        /// </summary>
        /// <param name="deviceids">机器id</param>
        /// <returns></returns>
        public static bool IsExceedDeviceLimit(String[] deviceids)
        {
            // Counts the given IDs the wrapper does not know yet and returns true as soon as the
            // used count plus those new IDs passes the limit. Example: limit 5, used 4, IDs
            // [known, a, b]; a makes 4+1=5, not above 5; b makes 4+2=6, above 5, so the result is
            // true.
            RegisterWrapper outerWrapper = RegisterWrapper.Instance();
            int deviceCount;                      //当前注册设备个数
            int deviceLimit;                      //授权数量
            int newDeviceCount = 0;            //新加设备个数
            deviceLimit = outerWrapper.GetLicenceInfo().DeviceLimit;
            // A limit of zero means unlimited, so the used count is never queried.
            if (deviceLimit == 0)                 //无限制
            {
                return false;
            }
            deviceCount = outerWrapper.GetUsedDeviceCount();
            WriteLog(string.Format("已经注册的设备个数为：{0}，允许注册的设备个数为：{1}", deviceLimit, deviceCount));

            // An empty array skips the loop and returns false.
            for (int i = 0; i < deviceids.Length; i++)
            {
                string deviceid = deviceids[i];
                // IDs the wrapper already has are not counted; a repeated new ID in the array is
                // counted each time, because nothing is added to the wrapper here.
                if (!outerWrapper.ExistDeviceID(deviceid))
                {
                    newDeviceCount++;
                    WriteLog(string.Format("新机器特征值：{0}，新机器数：{1}", deviceid, newDeviceCount));
                    if (deviceCount + newDeviceCount > deviceLimit)                      //已经注册的设备个数>授权数量
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 判断是否注册
        /// </summary>
        /// <returns></returns>
        public static bool IsRegsitered()
        {
            return RegisterWrapper.Instance().IsRegsitered();
        }

        /// <summary>
        /// Both out values come straight from the wrapper, with no check that a registration
        /// exists.
        /// </summary>
        public static void GetRegisterInfo(out string email, out string code)
        {
            RegisterWrapper outerWrapper = RegisterWrapper.Instance();
            email = outerWrapper.GetRegEmail();
            code = outerWrapper.GetRegCode();
        }

        /// <summary>
        /// 添加注册机器
        /// </summary>
        /// <param name="deviceid"></param>
        public static void AddRegisterDevice(String deviceid)
        {
            RegisterWrapper outerWrapper = RegisterWrapper.Instance();

            // Checking first keeps the same ID from being added twice.
            if (!outerWrapper.ExistDeviceID(deviceid))
            {
                outerWrapper.AddDeviceID(deviceid);
            }
        }

        /// <summary>
        /// 共通中设置全局资源字典的产品名字和当前语言
        /// </summary>
        /// <param name="culture"></param>
        internal static void SetInfos(CultureInfo culture, string productName)
        {
            // Language resources switch even when productName is empty; in that case the earlier
            // product name stays in the resources and the view model.
            ResourceDictionaryHelper.InitLanguageResource(culture);
            if (!string.IsNullOrWhiteSpace(productName))
            {
                Application.Current.Resources["ProductName"] = productName;
                MainViewModel.Instance.ProductName = productName;
            }
            MainViewModel.Instance.CurrentLanguage = culture;
        }

        /// <summary>
        /// 展示共通窗口
        /// </summary>
        /// <param name="culture"></param>
        /// <param name="owner"></param>
        /// <param name="productName"></param>
        public static void ShowReigster(CultureInfo culture, string productName, Window owner)
        {
            // Unregistered users get the entry form; registered users get the info view of the
            // current registration.
            if (!RegisterWrapper.Instance().IsRegsitered())
            {

                ShowRegisterWin(culture, productName, owner);
            }
            else
            {
                ShowRegisterInfoWin(culture, productName, owner);
            }
        }
        /// <summary>
        /// Same choice, but the entry form is pre-filled with the given mail and code; both are
        /// ignored when already registered.
        /// </summary>
        public static void ShowReigster(CultureInfo culture, string productName, string mail, string code, Window owner)
        {
            if (!RegisterWrapper.Instance().IsRegsitered())
            {

                ShowRegisterWin(culture, productName, mail, code, owner);
            }
            else
            {
                ShowRegisterInfoWin(culture, productName, owner);
            }
        }

        /// <summary>
        /// 展示注册窗口
        /// </summary>
        private static void ShowRegisterWin(CultureInfo culture, string productName, Window owner, RegisterState state = RegisterState.CanRegister)
        {
            // Passing empty mail and code clears values left in the singleton view model by an
            // earlier window.
            ShowRegisterWin(culture, productName, string.Empty, string.Empty, owner, state);
        }

        /// <summary>
        /// 展示注册窗口
        /// </summary>
        private static void ShowRegisterWin(CultureInfo culture, string productName, string mail, string code, Window owner, RegisterState state = RegisterState.CanRegister)
        {
            SetInfos(culture, productName);
            IsAutoCheck = false;                                     //通过此接口显示界面时不属于自动检查
            // Invoke is synchronous and ShowDialog returns only when the window closes, so the
            // caller is blocked until the user closes the window.
            Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                try
                {

                    OldRegisterWindow window = new OldRegisterWindow();
                    window.DataContext = MainViewModel.Instance;
                    // All state the window shows is placed on the shared view model before
                    // ShowDialog blocks.
                    MainViewModel.Instance.RgState = state;
                    MainViewModel.Instance.InitImages();                                //加载各类图片
                    MainViewModel.Instance.EmailAddress = mail;
                    MainViewModel.Instance.RegisterCode = code;
                    // Arabic switches the window to right-to-left layout; every other language
                    // keeps the default.
                    if (culture.TwoLetterISOLanguageName == "ar")
                    {
                        window.FlowDirection = FlowDirection.RightToLeft;
                    }
                    // With a null owner the window is shown unowned.
                    if (owner != null)
                    {
                        window.Owner = owner;
                        
                    }
                    _registerWindow = window;                                     //记录当前窗口用于自动注册中关闭窗口
                    window.ShowDialog();
                }
                catch (Exception e)
                {
                    // Any failure while building or showing the window is logged and swallowed, so
                    // the caller returns normally.
                    WriteLog("注册窗口显示异常:" + e.Message + Environment.NewLine);
                }
            }));
        }

        /// <summary>
        /// 展示共通中注册信息窗口(类似购买注册界面)
        /// </summary>
        /// <param name="culture">当前语言</param>
        /// <param name="productName">产品名称</param>
        /// <param name="owner"></param>
        private static void ShowRegisterInfoWin(CultureInfo culture, string productName, Window owner)
        {
            // The outer catch also discards failures from SetInfos or the dispatcher call itself,
            // without logging them.
            try
            {
                SetInfos(culture, productName);
                IsAutoCheck = false;
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    try
                    {
                        OldRegisterWindow oldRegisterWindow = new OldRegisterWindow();
                        oldRegisterWindow.DataContext = MainViewModel.Instance;
                        // RegisterSuccess puts the window on its registered-info view rather than
                        // the entry form.
                        MainViewModel.Instance.RgState = RegisterState.RegisterSuccess;
                        MainViewModel.Instance.InitImages();                                //加载各类图片
                        // The welcome text uses the ProductName resource that SetInfos has just
                        // updated.
                        MainViewModel.Instance.WelcomeString = string.Format(Application.Current.TryFindResource("RegisterSucces").ToString(),
                            Application.Current.TryFindResource("ProductName").ToString());  //更新欢迎界面
                        // Asks the view model to fetch the registration details before the window
                        // opens.
                        MainViewModel.Instance.GetRegisterInfo();
                        if (culture.TwoLetterISOLanguageName == "ar")
                        {
                            oldRegisterWindow.FlowDirection = FlowDirection.RightToLeft;
                        }
                        if (owner != null)
                        {
                            oldRegisterWindow.Owner = owner;
                        }
                        _registerWindow = oldRegisterWindow;                                     //记录当前窗口用于自动注册中关闭窗口
                        oldRegisterWindow.ShowDialog();
                    }
                    catch (Exception ex)
                    {
                        WriteLog("注册信息窗口显示异常:" + ex.Message + Environment.NewLine);
                    }
                }));
            }
            catch { }
        }

        #endregion

        #region 自动注册相关

        /// <summary>
        /// 自动检查设备限制，注册超出情况
        /// </summary>
        public static void AutoCheckRegisterState(CultureInfo culture, string productName, Window winOwner)
        {
            // Language and product name are applied at once, but a window opens only later, if the
            // check reports a problem.
            SetInfos(culture, productName);
            // Removing before adding keeps the handler attached once even if this method is called
            // repeatedly.
            RegisterWrapper.Instance().CheckRegisterValidEvent -= new CheckRegisterValidEventHandler(RegisterHelper_CheckRegisterValidEvent);
            RegisterWrapper.Instance().CheckRegisterValidEvent += new CheckRegisterValidEventHandler(RegisterHelper_CheckRegisterValidEvent);
            // The result of this check arrives through CheckRegisterValidEvent and is handled by
            // RegisterHelper_CheckRegisterValidEvent.
            RegisterWrapper.Instance().CheckRegisterInfoValid(false);
            // The handler reads the flag, language and owner when the result arrives, so it uses
            // the values stored here.
            IsAutoCheck = true;
            _autoCheckLanguage = culture;
            _owner = winOwner;
        }

        /// <summary>
        /// 注册状态已经改变，在后台执行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="state"></param>
        private static void RegisterHelper_CheckRegisterValidEvent(object sender, RegisterResult state)
        {
            // Any exception outside the dispatcher lambda is discarded; if one occurs before the
            // final line, the handler stays subscribed.
            try
            {
                MainViewModel.Instance.GetRegisterInfo();                   //异步检测到注册状态发生改变时，通知验证码信息更新
                // The window work is marshalled to the UI thread because this handler is described
                // as running in the background.
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    OldRegisterWindow window = null;
                    try
                    {
                        string errorInfo = string.Empty;
                        // Every failure case sets AutoRgState to ShowPrompt and picks a message;
                        // for example ServerError yields the ConnectLicenseServer text followed by
                        // the request line.
                        switch (state)
                        {
                            case RegisterResult.RegisterSuccess:
                                // This return only leaves the lambda; code after Invoke still
                                // runs, and its state check keeps the registration for a success.
                                return;
                            // Fail and out-of-date set only the prompt state and leave RgState as
                            // it was.
                            case RegisterResult.RegisterFail:
                            case RegisterResult.RegisterOutDate:
                                MainViewModel.Instance.AutoRgState = AutoCheckRgState.ShowPrompt;
                                errorInfo = Application.Current.TryFindResource("VersionOut").ToString();
                                break;
                            case RegisterResult.RegisterCodeError:
                                MainViewModel.Instance.AutoRgState = AutoCheckRgState.ShowPrompt;
                                MainViewModel.Instance.RgState = RegisterState.BlackOrWithOutAccount;
                                errorInfo = Application.Current.TryFindResource("KeyNotAvailabel").ToString();
                                break;
                            case RegisterResult.ServerError:
                                MainViewModel.Instance.AutoRgState = AutoCheckRgState.ShowPrompt;
                                MainViewModel.Instance.RgState = RegisterState.BlackOrWithOutAccount;
                                errorInfo = Application.Current.TryFindResource("ConnectLicenseServer").ToString();
                                break;
                            case RegisterResult.AccountBlack:
                                MainViewModel.Instance.AutoRgState = AutoCheckRgState.ShowPrompt;
                                MainViewModel.Instance.RgState = RegisterState.BlackOrWithOutAccount;
                                errorInfo = Application.Current.TryFindResource("VersionOut").ToString();
                                break;
                            case RegisterResult.NetworkError:
                                MainViewModel.Instance.AutoRgState = AutoCheckRgState.ShowPrompt;
                                MainViewModel.Instance.RgState = RegisterState.BlackOrWithOutAccount;
                                errorInfo = Application.Current.TryFindResource("NetworkError").ToString();
                                break;
                            case RegisterResult.DeviceExceed:
                                MainViewModel.Instance.AutoRgState = AutoCheckRgState.ShowPrompt;
                                MainViewModel.Instance.RgState = RegisterState.BlackOrWithOutAccount;
                                errorInfo = Application.Current.TryFindResource("RegisterExceed").ToString();
                                break;
                            case RegisterResult.OutOfNetwork:
                                // No window is shown for this case, but the registration is still
                                // removed below because the state is not success.
                                MainViewModel.Instance.RgState = RegisterState.RegisterOutOffNetWork;
                                return;
                        }
                        // Each prompt message ends with the request line naming the product,
                        // matching the manual dialogs.
                        errorInfo = errorInfo + Environment.NewLine +
                            string.Format(Application.Current.TryFindResource("RegisterInfoRequest").ToString(), Application.Current.Resources["ProductName"]);

                        // If a manual show has reset IsAutoCheck, the result is processed without
                        // opening a prompt.
                        if (MainViewModel.Instance.AutoRgState != AutoCheckRgState.ShowPrompt || !IsAutoCheck)        //只有自动检查中才弹出提示窗口
                        {
                            return;
                        }
                        MainViewModel.Instance.RegisterErrorInfo = errorInfo;
                        window = new OldRegisterWindow();
                        window.DataContext = MainViewModel.Instance;                             //只有一个实例,否则还需要执行一个accountID的传递
                        MainViewModel.Instance.InitImages();                                                     //加载各类图片
                        // The culture stored by AutoCheckRegisterState, not the one from the most
                        // recent manual call, decides the prompt language.
                        MainViewModel.Instance.CurrentLanguage = _autoCheckLanguage;
                        if (_autoCheckLanguage.TwoLetterISOLanguageName == "ar")
                        {
                            window.FlowDirection = FlowDirection.RightToLeft;
                        }
                        if (_owner != null)                      //注册保存时信息未刷新，需要移至调用show的主线程 
                        {
                            window.Owner = _owner;
                            // Show does not block, so the owner is made unclickable while the
                            // prompt stays open.
                            _owner.IsHitTestVisible = false;
                        }
                        _registerWindow = window;        //记录当前窗口用于自动注册中关闭窗口
                        // Show returns at once, so the handler continues to the cleanup below
                        // while the prompt remains open.
                        window.Show();

                    }
                    catch (Exception ex)
                    {
                        WriteLog("在线注册窗口显示异常:" + ex.Message + Environment.NewLine);
                    }
                }));
                // Every result other than success, OutOfNetwork included, removes the stored
                // registration and notifies listeners of the new state.
                if (state != RegisterResult.RegisterSuccess)
                {
                    RegisterWrapper.Instance().RemoveRegisterInfo();
                    //刷新共通的注册信息  
                    CommonUrlAction.OnUnRegisterSuccess();
                    CommonUrlAction.OnRegisterStateChanged(state, null);
                }
                // Unsubscribing ends this auto-check; another AutoCheckRegisterState call is
                // needed to receive later results.
                RegisterWrapper.Instance().CheckRegisterValidEvent -= new CheckRegisterValidEventHandler(RegisterHelper_CheckRegisterValidEvent);            //自动检查完成，取消事件关联
            }
            catch
            { }
        }

        /// <summary>
        /// 自动注册窗口是否显示
        /// </summary>
        /// <returns></returns>
        public static WebPage CheckWebPageUrlOnStart()
        {
            return RegisterWrapper.Instance().CheckWebPageUrlOnStart();
        }

        /// <summary>
        /// 自动注册
        /// </summary>
        public static bool AutoRegister(string email, string code)
        {
            bool isOk;
            // Register answers synchronously; the follow-up validity check runs on a background
            // task so the caller is not held up.
            isOk = RegisterWrapper.Instance().Register(email, code);

            if (isOk)
            {
                Task.Factory.StartNew(() =>
                {
                    // This check reports to MainViewModel.RegisterEvent instead of the auto-check
                    // handler, again removed before adding so it is attached once.
                    RegisterWrapper.Instance().CheckRegisterValidEvent -= new CheckRegisterValidEventHandler(MainViewModel.Instance.RegisterEvent);
                    RegisterWrapper.Instance().CheckRegisterValidEvent += new CheckRegisterValidEventHandler(MainViewModel.Instance.RegisterEvent);
                    RegisterWrapper.Instance().CheckRegisterInfoValid(true);
                });
            }
            // The result reflects only the Register call, not the background check started above.
            return isOk;
        }
        #endregion

        /// <summary>
        /// 关闭注册窗口
        /// </summary>
        public static void CloseRegisterWin()
        {
            try
            {
                // Closes whichever window was shown last; the null check covers no window ever
                // being shown, and any exception from Close is ignored.
                _registerWindow?.Close();                                                    //如果选择过自动注册过程中关闭窗口的情况
            }
            catch { }
        }
    }
}
