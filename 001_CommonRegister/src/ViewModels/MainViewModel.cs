/*
 * Backs a registration window: it checks the email and code the user typed, hands them to
 * RegisterWrapper, and turns the validity result into window state and account details. Register
 * validates the input, stores it through the wrapper, sets IsHasClickRegister, then starts a
 * background check whose result arrives in RegisterEvent. RegisterEvent refreshes InfoModel
 * through GetRegisterInfo and then updates the window on the UI dispatcher. IsHasClickRegister is
 * shared between the two. A result changes the window only while it is true, and it is cleared
 * after every handled result. WinUnLoadedCommand detaches RegisterEvent from the wrapper's event
 * again.
 */
using CommonRegister.Helpers;
using CommonRegister.HelpersInternal;
using DllWrapper;
using DllWrapper.Register;
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace CommonRegister.ViewModels
{
    /// <summary>
    /// RaisePropertyChanged comes from BindBase. Every settable bound property here calls it after
    /// storing the value, so the view re-reads the property.
    /// </summary>
    class MainViewModel : TS.MvvmLight.BindBase
    {
        /// <summary>
        /// Guards the lazy creation of _instance in the Instance getter.
        /// </summary>
        private static object _lockObj = new object();
        /// <summary>
        /// Created on first read of Instance. RegisterEvent reads EmailAddress and InitEmailAddress
        /// through Instance rather than this, so those values come from this shared object.
        /// </summary>
        private static MainViewModel _instance = null;

        private ImageSource _imgSource;
        /// <summary>
        /// When true, Register skips the wrapper check and reports RegisterSuccess straight to
        /// RegisterEvent. RegisterEvent also skips the web navigation on success.
        /// </summary>
        private bool _localModel;
        private ImageSource _imgErrorSource = null;
        private ImageSource _imgSmallErrorSource = null;
        private ImageSource _imgSuccessSource = null;
        private string _productName = string.Empty;
        private string _emailAddress = string.Empty;
        private string _registerCode = string.Empty;
        private Visibility _rgErrorVisible = Visibility.Collapsed;

        /// <summary>
        /// Set by Register on each attempt. The email flag is decided first, and a bad email
        /// returns before the code flag is touched.
        /// </summary>
        private bool _isEmailAddressError;
        private bool _isRegisterCodeError;

        /// <summary>
        /// 取消注册按钮可见性。
        /// </summary>
        private Visibility _isUnRgVisible = Visibility.Collapsed;

        /// <summary>
        /// 注册按钮可见性。
        /// </summary>
        private Visibility _isRgBtnVisible;

        /// <summary>
        /// 国家化更变。
        /// </summary>
        private CultureInfo _currentLanguage = new CultureInfo("zh-CN");

        /// <summary>
        /// 窗口注册状态。
        /// </summary>
        private RegisterState _rgState;

        /// <summary>
        /// 自动检查注册状态。
        /// </summary>
        private AutoCheckRgState _autoRgState;

        /// <summary>
        /// 注册邮箱是否可用。
        /// </summary>
        private bool _isEmailAddressEnable = true;

        /// <summary>
        /// 注册码是否可用。
        /// </summary>
        private bool _isRgCodeEnable = true;

        /// <summary>
        /// 注册信息。
        /// </summary>
        private RegisterInfoModel _infoModel = new RegisterInfoModel();

        /// <summary>
        /// Built in RegisterEvent from localized resources. Failure texts add a second line
        /// formatted with the RgCenterName resource.
        /// </summary>
        private string _registerErrorInfo;

        private string _welcomeString;

        /// <summary>
        /// 是否有点击注册按钮。
        /// </summary>
        private bool isHasClickRegister = false;

        /// <summary>
        /// 初始的邮箱地址。
        /// </summary>
        private string initEmailAddress;

        /// <summary>
        /// 初始的注册码。
        /// </summary>
        private string initRegisterCode;

        /// <summary>
        /// Double-checked locking. The outer test avoids taking the lock once the instance exists,
        /// and the inner test stops a second thread that waited on the lock from creating another
        /// one.
        /// </summary>
        public static MainViewModel Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_lockObj)
                    {
                        if (_instance == null)
                        {
                            _instance = new MainViewModel();
                        }
                    }
                }

                return _instance;
            }
        }

        public ImageSource ImgSource
        {
            get { return _imgSource; }
            set { _imgSource = value; RaisePropertyChanged("ImgSource"); }
        }

        public bool LocalModel
        {
            get { return this._localModel; }
            set { this._localModel = value; RaisePropertyChanged("LocalModel"); }
        }

        /// <summary>
        /// A public constructor, so new MainViewModel() makes an object separate from the one
        /// stored in _instance.
        /// </summary>
        public MainViewModel()
        {
        }

        /// <summary>
        /// Restores only the enable flags, error flags and the click gate. EmailAddress,
        /// RegisterCode, RgState and RgErrorVisible keep their current values.
        /// </summary>
        internal void Reset()
        {
            // 恢复默认值。
            IsEmailAddressEnable = true;
            IsEmailAddressError = false;
            IsHasClickRegister = false;
            IsRegisterCodeError = false;
            IsRgCodeEnable = true;
        }

        public ImageSource ImgErrorSource
        {
            get { return _imgErrorSource; }
            set { _imgErrorSource = value; RaisePropertyChanged("ImgErrorSource"); }
        }

        public ImageSource ImgSmallErrorSource
        {
            get { return _imgSmallErrorSource; }
            set { _imgSmallErrorSource = value; RaisePropertyChanged("ImgSmallErrorSource"); }
        }

        public ImageSource ImgSuccessSource
        {
            get { return _imgSuccessSource; }
            set { _imgSuccessSource = value; RaisePropertyChanged("ImgSuccessSource"); }
        }

        public string ProductName
        {
            get { return _productName; }
            set { _productName = value; RaisePropertyChanged("ProductName"); }
        }

        public string EmailAddress
        {
            get { return _emailAddress; }
            set { _emailAddress = value; RaisePropertyChanged("EmailAddress"); }
        }

        public string RegisterCode
        {
            get { return _registerCode; }
            set { _registerCode = value; RaisePropertyChanged("RegisterCode"); }
        }

        public Visibility RgErrorVisible
        {
            get { return _rgErrorVisible; }
            set { _rgErrorVisible = value; RaisePropertyChanged("RgErrorVisible"); }
        }

        public bool IsEmailAddressError
        {
            get { return _isEmailAddressError; }
            set { _isEmailAddressError = value; RaisePropertyChanged("IsEmailAddressError"); }
        }

        public bool IsRegisterCodeError
        {
            get { return _isRegisterCodeError; }
            set { _isRegisterCodeError = value; RaisePropertyChanged("IsRegisterCodeError"); }
        }

        /// <summary>
        /// 取消注册按钮可见性。
        /// </summary>
        public Visibility IsUnRgVisible
        {
            get { return _isUnRgVisible; }
            set { _isUnRgVisible = value; RaisePropertyChanged("IsUnRgVisible"); }
        }

        /// <summary>
        /// 注册按钮可见性。
        /// </summary>
        public Visibility IsRgBtnVisible
        {
            get { return this._isRgBtnVisible; }
            set { this._isRgBtnVisible = value; RaisePropertyChanged("IsRgBtnVisible"); }
        }

        /// <summary>
        /// 国家化更变。
        /// </summary>
        public CultureInfo CurrentLanguage
        {
            get { return _currentLanguage; }
            set { _currentLanguage = value; RaisePropertyChanged("CurrentLanguage"); }
        }

        /// <summary>
        /// 窗口注册状态。
        /// </summary>
        public RegisterState RgState
        {
            get { return _rgState; }
            // CloseBtnVisibility is computed from _rgState and has no setter, so it must be raised
            // here whenever the state changes, or the close button would not update.
            set
            {
                _rgState = value;
                this.RaisePropertyChanged("RgState");
                this.RaisePropertyChanged("CloseBtnVisibility");
            }
        }

        /// <summary>
        /// 自动检查注册状态。
        /// </summary>
        public AutoCheckRgState AutoRgState
        {
            get { return this._autoRgState; }
            set { this._autoRgState = value; this.RaisePropertyChanged("AutoRgState"); }
        }

        /// <summary>
        /// 注册邮箱是否可用。
        /// </summary>
        public bool IsEmailAddressEnable
        {
            get { return this._isEmailAddressEnable; }
            set { this._isEmailAddressEnable = value; this.RaisePropertyChanged("IsEmailAddressEnable"); }
        }

        /// <summary>
        /// 注册码是否可用。
        /// </summary>
        public bool IsRgCodeEnable
        {
            get { return this._isRgCodeEnable; }
            set { this._isRgCodeEnable = value; this.RaisePropertyChanged("IsRgCodeEnable"); }
        }

        /// <summary>
        /// 注册信息。
        /// </summary>
        public RegisterInfoModel InfoModel
        {
            get { return this._infoModel; }
            set { this._infoModel = value; this.RaisePropertyChanged("InfoModel"); }
        }

        public string RegisterErrorInfo
        {
            get { return _registerErrorInfo; }
            set { _registerErrorInfo = value; RaisePropertyChanged("RegisterErrorInfo"); }
        }

        public string WelcomeString
        {
            get { return _welcomeString; }
            set { _welcomeString = value; RaisePropertyChanged("WelcomeString"); }
        }

        /// <summary>
        /// 按钮关闭可见性。
        /// </summary>
        public Visibility CloseBtnVisibility
        {
            get
            {
                // The close button is hidden only while the state is IsRegisting. Every other
                // state shows it.
                if (_rgState == RegisterState.IsRegisting)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// 是否有点击注册按钮。
        /// </summary>
        public bool IsHasClickRegister { get => isHasClickRegister; set => isHasClickRegister = value; }

        /// <summary>
        /// 初始的邮箱地址。
        /// </summary>
        public string InitEmailAddress { get => initEmailAddress; set => initEmailAddress = value; }

        /// <summary>
        /// 初始的注册码。
        /// </summary>
        public string InitRegisterCode { get => initRegisterCode; set => initRegisterCode = value; }

        private VMCommand _registerCommand;
        /// <summary>
        /// Each command is created on first read and reused after that, so bindings always get the
        /// same instance.
        /// </summary>
        public VMCommand RegisterCommand
        {
            get
            {
                if (this._registerCommand == null)
                {
                    this._registerCommand = new VMCommand(Register);
                }
                return this._registerCommand;
            }
        }

        /// <summary>
        /// 注册按钮。
        /// </summary>
        /// <param name="para"></param>
        private void Register(object para)
        {
            string email = this.EmailAddress.TrimStart('@').TrimEnd('@');
            string code = this.RegisterCode.TrimStart('@').TrimEnd('@');
            bool res = Regex.IsMatch(email, @"(\w*@\w+\.\w+)([\.\w]+)?", RegexOptions.IgnoreCase);
            bool res1 = Regex.IsMatch(code, "[a-zA-Z0-9]{40}", RegexOptions.IgnoreCase);

            // A bad email sets its flag and shows the error panel, then returns. The code is not
            // checked, so IsRegisterCodeError keeps whatever value it had before.
            if (!res)
            {
                IsEmailAddressError = true;
                RgErrorVisible = Visibility.Visible;
                return;
            }
            else
            {
                IsEmailAddressError = false;
                RgErrorVisible = Visibility.Collapsed;
            }

            if (!res1)
            {
                IsRegisterCodeError = true;
                RgErrorVisible = Visibility.Visible;
                return;
            }
            else
            {
                IsRegisterCodeError = false;
                RgErrorVisible = Visibility.Collapsed;
            }

            // If the wrapper refuses the pair, only the error panel is shown. Both error flags
            // stay false, and RgState and the Init values are left as they were.
            if (RegisterWrapper.Instance().Register(email, code))
            {
                InitEmailAddress = email;
                InitRegisterCode = code;
            }
            else
            {
                RgErrorVisible = Visibility.Visible;
                return;
            }

            // Entering IsRegisting hides the close button through the RgState setter before the
            // background check begins.
            this.RgState = RegisterState.IsRegisting;

            // Must be set before the task starts. RegisterEvent ignores the outcome for window
            // state when this is false, and the task may report before this method returns.
            IsHasClickRegister = true;
            // Runs off the UI thread. RegisterEvent therefore does its window updates inside
            // Dispatcher.Invoke.
            Task.Factory.StartNew(() =>
            {
                if (this.LocalModel)
                {
                    this.RegisterEvent(this, RegisterResult.RegisterSuccess);
                    return;
                }

                // Removing before adding keeps exactly one subscription even after repeated
                // clicks. Removing a handler that is not attached leaves the event unchanged.
                RegisterWrapper.Instance().CheckRegisterValidEvent -= new CheckRegisterValidEventHandler(this.RegisterEvent);
                RegisterWrapper.Instance().CheckRegisterValidEvent += new CheckRegisterValidEventHandler(this.RegisterEvent);
                // RegisterEvent is attached before this call, so a result raised through the event
                // while it runs still reaches the handler.
                RegisterWrapper.Instance().CheckRegisterInfoValid(true);
            });
        }

        private VMCommand _unRgCommand;
        public VMCommand UnRgCommand
        {
            get
            {
                if (this._unRgCommand == null)
                {
                    this._unRgCommand = new VMCommand(this.UnRegister);
                }
                return this._unRgCommand;
            }
        }

        /// <summary>
        /// 反注册。
        /// </summary>
        /// <param name="para"></param>
        private void UnRegister(object para)
        {
            // The stored registration is removed before the fields are cleared and the unregister
            // notification is sent.
            RegisterWrapper.Instance().RemoveRegisterInfo();
            SetUnRegisterState();

            CommonUrlAction.OnUnRegisterSuccess();
        }

        private VMCommand _purchaseCommand;
        public VMCommand PurchaseCommand
        {
            get
            {
                if (this._purchaseCommand == null)
                {
                    this._purchaseCommand = new VMCommand(this.PurChase);
                }
                return _purchaseCommand;
            }
        }

        /// <summary>
        /// 购买。
        /// </summary>
        /// <param name="para"></param>
        private void PurChase(object para)
        {
            CommonUrlAction.OnOfficalBuyProduct(EnumBuyType.Logon);
        }

        /// <summary>
        /// Meant for the window's unload. Until it runs, the wrapper's event keeps a delegate to
        /// this object, so results keep reaching RegisterEvent.
        /// </summary>
        private VMCommand _winUnLoadedCommand;
        public VMCommand WinUnLoadedCommand
        {
            get
            {
                if (this._winUnLoadedCommand == null)
                {
                    this._winUnLoadedCommand = new VMCommand(this.UnRegisterEvent);
                }
                return _winUnLoadedCommand;
            }
        }

        /// <summary>
        /// 反注册事件。
        /// </summary>
        /// <param name="para"></param>
        private void UnRegisterEvent(object para)
        {
            RegisterWrapper.Instance().CheckRegisterValidEvent -= new CheckRegisterValidEventHandler(this.RegisterEvent);
        }

        private VMCommand _closeCommand;
        public VMCommand CloseCommand
        {
            get
            {
                if (this._closeCommand == null)
                {
                    this._closeCommand = new VMCommand(this.CloseWin);
                }
                return this._closeCommand;
            }
        }

        /// <summary>
        /// Acts only when the parameter is a Window that has an Owner. Any other parameter, or a
        /// window without an owner, leaves everything open.
        /// </summary>
        private void CloseWin(object para)
        {
            Window win = para as Window;
            if (win != null)
            {
                if (win.Owner != null)
                {
                    //这里我们还需要替换掉 Topmost 才能继续刷新值。
                    win.Owner.Topmost = true;
                    win.Owner.Topmost = false;

                    // Closed after the owner's Topmost toggle, so the owner has been brought
                    // forward before this window goes away.
                    win.Close();
                }
            }
        }

        private VMCommand _helpCommand;
        public VMCommand HelpCommand
        {
            get
            {
                if (this._helpCommand == null)
                {
                    this._helpCommand = new VMCommand(OpenHelpUrl);
                }
                return this._helpCommand;
            }
        }

        /// <summary>
        /// 打开帮助页面。
        /// </summary>
        private void OpenHelpUrl(object para)
        {
            CommonUrlAction.OnSupport();
        }

        private VMCommand _queryAccountCommand;
        /// <summary>
        /// 查询账户命令。
        /// </summary>
        public VMCommand QueryAccountCommand
        {
            get
            {
                if (this._queryAccountCommand == null)
                {
                    this._queryAccountCommand = new VMCommand(this.QueryAccount);
                }
                return this._queryAccountCommand;
            }
        }

        /// <summary>
        /// 查询账户。
        /// </summary>
        /// <param name="para"></param>
        private void QueryAccount(object para)
        {
            CommonUrlAction.OnRegisterQuery();
        }

        private VMCommand _ProductSupportCommand;
        /// <summary>
        /// 产品支持命令。
        /// </summary>
        public VMCommand ProductSupportCommand
        {
            get
            {
                if (this._ProductSupportCommand == null)
                {
                    this._ProductSupportCommand = new VMCommand(this.ProductSupport);
                }
                return this._ProductSupportCommand;
            }
        }

        /// <summary>
        /// 产品支持。
        /// </summary>
        /// <param name="para"></param>
        private void ProductSupport(object para)
        {
            CommonUrlAction.OnSupport();
        }

        private VMCommand _OrderProblemCommand;
        /// <summary>
        /// 订单问题支持命令。
        /// </summary>
        public VMCommand OrderProblemCommand
        {
            get
            {
                if (this._OrderProblemCommand == null)
                {
                    this._OrderProblemCommand = new VMCommand(this.OrderProblem);
                }
                return this._OrderProblemCommand;
            }
        }

        /// <summary>
        /// 订单问题。
        /// </summary>
        /// <param name="para"></param>
        private void OrderProblem(object para)
        {
            CommonUrlAction.OnOrderProblem();
        }

        private VMCommand _changeAccountCommand;
        public VMCommand ChangeAccountCommand
        {
            get
            {
                if (this._changeAccountCommand == null)
                {
                    this._changeAccountCommand = new VMCommand(this.ChangeAccount);
                }
                return this._changeAccountCommand;
            }
        }

        /// <summary>
        /// Returns the window to CanRegister, rebuilds the welcome text, then clears and unlocks
        /// the input fields. Both resource keys must exist, because TryFindResource returns null
        /// for a missing key and calling ToString on that throws.
        /// </summary>
        private void ChangeAccount(object para)
        {
            this.RgState = RegisterState.CanRegister;

            // MainWindow_WelcomeString is used as a format string, with the RgCenterName text
            // substituted for its {0}.
            this.WelcomeString = string.Format(Application.Current.TryFindResource("MainWindow_WelcomeString").ToString(), Application.Current.TryFindResource("RgCenterName").ToString());

            SetUnRegisterState();
        }

        /// <summary>
        /// 在执行注册后执行的一些操作。
        /// </summary>
        internal void SetRegisterState()
        {
            // Swaps the register button for the unregister button, fills both fields from the
            // values the wrapper has stored, and locks them against editing.
            this.IsUnRgVisible = Visibility.Visible;
            this.IsRgBtnVisible = Visibility.Collapsed;

            this.EmailAddress = RegisterWrapper.Instance().GetRegEmail();
            this.IsEmailAddressEnable = false;

            this.RegisterCode = RegisterWrapper.Instance().GetRegCode();
            this.IsRgCodeEnable = false;

            RegisterHelper.WriteLog("RegisterEmail" + EmailAddress);
        }

        /// <summary>
        /// 在执行反注册后执行的一些操作。
        /// </summary>
        internal void SetUnRegisterState()
        {
            // Mirror of SetRegisterState: shows the register button, empties both fields and
            // unlocks them. The error flags are not touched.
            this.IsUnRgVisible = Visibility.Collapsed;
            this.IsRgBtnVisible = Visibility.Visible;

            this.EmailAddress = string.Empty;
            this.RegisterCode = string.Empty;
            this.IsEmailAddressEnable = true;
            this.IsRgCodeEnable = true;
        }

        /// <summary>
        /// 获取注册信息。
        /// </summary>
        internal void GetRegisterInfo()
        {
            try
            {
                // Reads everything from the wrapper up front. Any exception from these calls or
                // the formatting below is caught at the end, leaving InfoModel partly updated.
                var info = RegisterWrapper.Instance().GetLicenceInfo();
                int regDevCount = RegisterWrapper.Instance().GetUsedDeviceCount();
                int recordPCCount = RegisterWrapper.Instance().GetRecordPCCount();

                InfoModel.RegisterEmail = RegisterWrapper.Instance().GetRegEmail();
                // info.Key is shown as the registered version.
                InfoModel.RegisterVersion = info.Key;

                // The log line starts with "。" and then appends each reading in turn.
                StringBuilder builder = new StringBuilder("。");
                builder.Append("RegisterEmail" + InfoModel.RegisterEmail + ".");
                builder.Append(string.Format(" RegDevCount{0}. RecordPCCount{1}.", regDevCount, recordPCCount));
                builder.Append(string.Format(" DeviceLimit{0}. ExpiresTime:{1}. PCLimit{2}. TimeLimit{3}.", info.DeviceLimit, info.ExpireTime, info.PCLimit, info.TimeLimit));

                RegisterHelper.WriteLog(builder.ToString());

                //计算PC数。
                if (recordPCCount > info.PCLimit)
                {
                    recordPCCount = info.PCLimit;
                }
                else if (recordPCCount == 0)
                {
                    recordPCCount = 1;
                }

                // A DeviceLimit of 0 means unlimited. The unlimited flag is set false here and
                // true when a limit applies. RegisterDeviceUsedInfo is written only in the limited
                // branch, so in this branch it keeps its earlier text.
                if (info.DeviceLimit == 0)
                {
                    InfoModel.RegisterDeviceLimitInfo = Application.Current.TryFindResource("RgCenter_RegLimitInfo_Unlimited").ToString();
                    InfoModel.IsRegisterDeviceUnlimitedVisible = false;
                }
                else
                {
                    InfoModel.RegisterDeviceUsedInfo = string.Format(Application.Current.TryFindResource("RgCenter_RegUsedInfo").ToString(), regDevCount);
                    InfoModel.RegisterDeviceLimitInfo = string.Format(Application.Current.TryFindResource("RgCenter_RegLimitInfo").ToString(), info.DeviceLimit);
                    InfoModel.IsRegisterDeviceUnlimitedVisible = true;
                }

                // Same rule as devices. A PCLimit of 0 means unlimited, which also makes the clamp
                // above irrelevant, because in that case recordPCCount is never shown.
                if (info.PCLimit == 0)
                {
                    InfoModel.RegisterPCLimitInfo = Application.Current.TryFindResource("RgCenter_RegLimitInfo_Unlimited").ToString();
                    InfoModel.IsRegisterPCUnlimitedVisible = false;
                }
                else
                {
                    InfoModel.RegisterPCUsedInfo = string.Format(Application.Current.TryFindResource("RgCenter_PCUsedInfo").ToString(), recordPCCount);
                    InfoModel.RegisterPCLimitInfo = string.Format(Application.Current.TryFindResource("RgCenter_PCLimitInfo").ToString(), info.PCLimit);
                    InfoModel.IsRegisterPCUnlimitedVisible = true;
                }

                // A value of 0 means no expiry. Any other value is taken as seconds after the 1970
                // epoch: an expiresTime of 86400 gives the date one day after the epoch.
                var expiresTime = RegisterWrapper.Instance().GetExpiresTime();
                if (expiresTime == 0)
                {
                    InfoModel.RegisterExpDate = Application.Current.TryFindResource("RgCenter_RegDate_Unlimited").ToString();
                }
                else
                {
                    // The epoch DateTime has unspecified Kind, and TimeZone.ToLocalTime treats
                    // that as UTC. The seconds are therefore added to the epoch shifted into the
                    // local time zone before the date is formatted.
                    var dtZero = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                    InfoModel.RegisterExpDate = dtZero.AddSeconds(expiresTime).ToString("yyyy-MM-dd");
                }
            }
            catch (Exception ex)
            {
                RegisterHelper.WriteLog("rg center error" + ex.Message + "\n");
            }
        }

        /// <summary>
        /// Runs on the thread that raised the result: the task from Register, or whatever thread
        /// the wrapper uses. For any result other than success, the stored registration is removed
        /// and the unregister notification sent, whether or not the user clicked register.
        /// </summary>
        internal void RegisterEvent(object p, RegisterResult q)
        {
            RegisterHelper.WriteLog(string.Format("Register event result {0}", q));

            if (q != RegisterResult.RegisterSuccess)
            {
                RegisterWrapper.Instance().RemoveRegisterInfo();
                CommonUrlAction.OnUnRegisterSuccess();
            }

            // Runs before the dispatch, so InfoModel is refreshed off the UI thread before the
            // state-change notification passes it on.
            GetRegisterInfo();
            CommonUrlAction.OnRegisterStateChanged(q, InfoModel);

            // Invoke blocks the calling thread until the UI work below finishes, so the click gate
            // is cleared before this method returns.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    switch (q)
                    {
                        // Every case breaks out early when the user did not click register.
                        // Results from automatic checks therefore change neither RgState nor the
                        // error text.
                        case RegisterResult.LicenceInvalid:
                            // LicenceInvalid is the only failure that moves to RegisterFailed, and
                            // it reuses the network-error text without the second line.
                            if (!IsHasClickRegister)
                            {
                                break;
                            }
                            this.RgState = RegisterState.RegisterFailed;
                            this.RegisterErrorInfo = Application.Current.TryFindResource("RgCenter_NetworkError").ToString();
                            break;
                        case RegisterResult.InternalError:
                            if (!IsHasClickRegister)
                            {
                                break;
                            }
                            this.RgState = RegisterState.BlackOrWithOutAccount;
                            this.RegisterErrorInfo = Application.Current.TryFindResource("RgCenter_InternalError").ToString();

                            // The second line formats RgCenter_ErrorCode_Info with the
                            // RgCenterName resource, read with the indexer rather than
                            // TryFindResource.
                            this.RegisterErrorInfo += "\n" + string.Format(Application.Current.TryFindResource("RgCenter_ErrorCode_Info").ToString(), Application.Current.Resources["RgCenterName"]);

                            break;
                        case RegisterResult.RegisterSuccess:
                            {
                                LogHelper.WriteLog($"register vm is has click register {IsHasClickRegister}");

                                // The gate is logged before it is tested, so the log shows
                                // automatic results that this branch then ignores.
                                if (!IsHasClickRegister)
                                {
                                    break;
                                }

                                this.WelcomeString = Application.Current.TryFindResource("RgCenter_RegisterSuccessWelcome").ToString();

                                // The web page is opened only for a non-local check. A local run
                                // goes straight to the refresh and state change.
                                if (!this.LocalModel)
                                {
                                    CommonUrlAction.OnRegisterSuccessNaviWebUrl();
                                }

                                //注册成功以后需要获取注册码，还需要获取注册邮件，还要获取。
                                GetRegisterInfo();
                                this.RgState = RegisterState.RegisterSuccess;
                                break;
                            }
                        case RegisterResult.RegisterCodeError:
                            if (!IsHasClickRegister)
                            {
                                break;
                            }
                            this.RgState = RegisterState.BlackOrWithOutAccount;
                            // Shows the current text-box email, whereas DeviceExceedError shows
                            // InitEmailAddress. Both are read through the shared Instance.
                            this.InfoModel.RegisterEmail = MainViewModel.Instance.EmailAddress;
                            this.RegisterErrorInfo = Application.Current.TryFindResource("RgCenter_IllegalInfo").ToString();
                            this.RegisterErrorInfo = this.RegisterErrorInfo + "\n" + string.Format(Application.Current.TryFindResource("RgCenter_ErrorCode_Info").ToString(), Application.Current.Resources["RgCenterName"]);
                            break;
                        case RegisterResult.LicenceOutOfDate:
                            if (!IsHasClickRegister)
                            {
                                break;
                            }
                            this.RgState = RegisterState.BlackOrWithOutAccount;
                            this.RegisterErrorInfo = Application.Current.TryFindResource("RgCenter_OutDate").ToString();
                            this.RegisterErrorInfo = this.RegisterErrorInfo + "\n" + string.Format(Application.Current.TryFindResource("RgCenter_ErrorCode_Info").ToString(), Application.Current.Resources["RgCenterName"]);
                            /*
                             注册成功，但是已经过期。
                             */

                            break;
                        case RegisterResult.NetworkError:
                            if (!IsHasClickRegister)
                            {
                                break;
                            }
                            this.RgState = RegisterState.BlackOrWithOutAccount;
                            this.RegisterErrorInfo = Application.Current.TryFindResource("RgCenter_NetworkError").ToString();
                            this.RegisterErrorInfo = this.RegisterErrorInfo + "\n" + string.Format(Application.Current.TryFindResource("RgCenter_ErrorCode_Info").ToString(), Application.Current.Resources["RgCenterName"]);
                            break;
                        case RegisterResult.DeviceExceedError:
                            {
                                if (!IsHasClickRegister)
                                {
                                    break;
                                }
                                this.RgState = RegisterState.BlackOrWithOutAccount;

                                InfoModel.RegisterEmail = MainViewModel.Instance.InitEmailAddress;

                                this.RegisterErrorInfo = Application.Current.TryFindResource("RgCenter_BeyondDeviceLimit").ToString();
                                this.RegisterErrorInfo = this.RegisterErrorInfo + "\n" + string.Format(Application.Current.TryFindResource("RgCenter_ErrorCode_Info").ToString(), Application.Current.Resources["RgCenterName"]);
                                break;
                            }
                        // Only the state changes here. RegisterErrorInfo keeps whatever text it
                        // had from earlier.
                        case RegisterResult.OutOffNetWork:
                            if (!IsHasClickRegister)
                            {
                                break;
                            }
                            this.RgState = RegisterState.RegisterOutOffNetWork;
                            break;
                    }

                    //保证本次注册结束。
                    IsHasClickRegister = false;
                }
                catch (Exception ex)
                {
                    // Exceptions in the UI work are logged and swallowed, so Dispatcher.Invoke
                    // does not rethrow them to the caller of RegisterEvent.
                    RegisterHelper.WriteLog("Init event Error..." + ex.Message + "\n");
                }
            }));
        }

        /// <summary>
        /// Loads the four window images from the paths ResourceDictionaryHelper provides. A path
        /// that fails to load leaves its property null.
        /// </summary>
        internal void InitImages()
        {
            ImgSource = NewBitmapImage(ResourceDictionaryHelper.IconPath);
            ImgErrorSource = NewBitmapImage(ResourceDictionaryHelper.ErrorImagePath);
            ImgSmallErrorSource = NewBitmapImage(ResourceDictionaryHelper.SmallErrorImagePath);
            ImgSuccessSource = NewBitmapImage(ResourceDictionaryHelper.SuccessImagePath);
        }

        /// <summary>
        /// Tries the path in order: a pack URI is used as is, next a file next to the entry
        /// assembly, and otherwise the raw string as a relative or absolute URI. Any exception is
        /// written to the console and null is returned.
        /// </summary>
        private ImageSource NewBitmapImage(string iconPath)
        {
            string imagePath = null;
            BitmapImage bitmap = null;
            try
            {
                //查找路径特殊处理。
                if (iconPath.StartsWith("pack://"))
                {
                    bitmap = new BitmapImage(new Uri(iconPath, UriKind.RelativeOrAbsolute));

                    return bitmap;
                }

                // Path.Combine returns iconPath unchanged when it is rooted, so an absolute disk
                // path also reaches the File.Exists test and is used directly.
                imagePath = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), iconPath);
                //添加直接使用磁盘路径。
                if (!File.Exists(imagePath))
                {
                    // Without a matching file, the raw path is passed on as a URI. If it cannot be
                    // resolved, the BitmapImage constructor throws and the catch returns null.
                    bitmap = new BitmapImage(new Uri(iconPath, UriKind.RelativeOrAbsolute));
                }
                else
                {
                    bitmap = new BitmapImage(new Uri(imagePath, UriKind.RelativeOrAbsolute));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("newgmap version loadgmap..resource..." + ex);
            }
            return bitmap;
        }
    }
}
