/*
 * A bindable data object holding the registration details shown on screen: email, licence version,
 * expiry date, device and PC limit and usage text, and flags that show or hide PC and "unlimited"
 * sections. Each setter stores its value and then raises a property-change notification through
 * the base class, so bound views refresh. Some setters name the property as a string and others
 * pass a lambda. The device-section visibility has no backing field. It reads a flag from
 * ResourceDictionaryHelper on every get and raises no notification, so a change to that flag
 * reaches the view only when it reads the property again.
 */
namespace CommonRegister.ViewModels
{
    using CommonRegister.Helpers;
    using TS.MvvmLight;

    /// <summary>
    /// 登记信息对象
    /// </summary>
    public class RegisterInfoModel : BindBase
    {
        /// <summary>
        /// Backing fields for the notifying properties below. Write through the properties, not
        /// these fields, or bound views will not be notified.
        /// </summary>
        private string _registerEmail;
        private string _registerVersion;
        private string _registerExpDate;
        private bool _isRegisterPCInfoVisible;
        private bool _isRegisterDeviceUnlimitedVisible;
        private bool _isRegisterPCUnlimitedVisible;
        private string _registerDeviceLimitInfo;
        private string _registerDeviceUsedInfo;
        private string _registerPCLimitInfo;
        private string _registerPCUsedInfo;


        /// <summary>
        /// 登记邮箱
        /// </summary>
        public string RegisterEmail
        {
            get { return _registerEmail; }
            set
            {
                _registerEmail = value;
                // The string must match the property name exactly. Renaming the property without
                // editing this literal silently stops updates for this binding.
                RaisePropertyChanged("RegisterEmail");
            }
        }

        /// <summary>
        /// 授权版本
        /// </summary>
        public string RegisterVersion
        {
            get { return _registerVersion; }
            set
            {
                _registerVersion = value;
                // The lambda form takes the name from the property itself, so it stays correct if
                // the property is renamed.
                RaisePropertyChanged(() => RegisterVersion);
            }
        }

        /// <summary>
        /// 过期时间
        /// </summary>
        public string RegisterExpDate
        {
            get { return _registerExpDate; }
            set
            {
                _registerExpDate = value;
                RaisePropertyChanged(() => RegisterExpDate);
            }
        }

        /// <summary>
        /// 是否显示登记设备信息
        /// </summary>
        public bool IsRegisterDeviceInfoVisible => ResourceDictionaryHelper.IsShowDeviceLimit;

        /// <summary>
        /// 是否显示登记PC信息
        /// </summary>
        public bool IsRegisterPCInfoVisible
        {
            get { return _isRegisterPCInfoVisible; }
            set
            {
                _isRegisterPCInfoVisible = value;
                // The literal name has to be kept in step with the property name, as with
                // RegisterEmail.
                RaisePropertyChanged("IsRegisterPCInfoVisible");
            }
        }

        /// <summary>
        /// 设备不限数量登记信息
        /// </summary>
        public bool IsRegisterDeviceUnlimitedVisible
        {
            get { return _isRegisterDeviceUnlimitedVisible; }
            set
            {
                _isRegisterDeviceUnlimitedVisible = value;
                RaisePropertyChanged("IsRegisterDeviceUnlimitedVisible");
            }
        }

        /// <summary>
        /// PC不限数量登记信息
        /// </summary>
        public bool IsRegisterPCUnlimitedVisible
        {
            get { return _isRegisterPCUnlimitedVisible; }
            set
            {
                _isRegisterPCUnlimitedVisible = value;
                RaisePropertyChanged("IsRegisterPCUnlimitedVisible");
            }
        }

        /// <summary>
        /// 设备登记限制数
        /// </summary>
        public string RegisterDeviceLimitInfo
        {
            get { return _registerDeviceLimitInfo; }
            set
            {
                _registerDeviceLimitInfo = value;
                RaisePropertyChanged("RegisterDeviceLimitInfo");
            }
        }

        /// <summary>
        /// 设备登记已使用数
        /// </summary>
        public string RegisterDeviceUsedInfo
        {
            get { return _registerDeviceUsedInfo; }
            set
            {
                _registerDeviceUsedInfo = value;
                RaisePropertyChanged("RegisterDeviceUsedInfo");
            }
        }

        /// <summary>
        /// PC登记限制数
        /// </summary>
        public string RegisterPCLimitInfo
        {
            get { return _registerPCLimitInfo; }
            set
            {
                _registerPCLimitInfo = value;
                // Uses the lambda form, unlike its PC "used" counterpart below, which passes a
                // string literal.
                RaisePropertyChanged(() => RegisterPCLimitInfo);
            }
        }

        /// <summary>
        /// PC登记已使用数
        /// </summary>
        public string RegisterPCUsedInfo
        {
            get { return _registerPCUsedInfo; }
            set
            {
                _registerPCUsedInfo = value;
                RaisePropertyChanged("RegisterPCUsedInfo");
            }
        }

        /// <summary>
        /// 登记信息对象构造函数
        /// </summary>
        public RegisterInfoModel()
        {
            // Assigning through the properties, not the fields, raises notifications even during
            // construction. The PC section starts visible.
            IsRegisterPCInfoVisible = true;
            // In this chained assignment the device setter runs first with false. The same false
            // is then passed to the PC setter, so both "unlimited" sections start hidden.
            IsRegisterPCUnlimitedVisible = IsRegisterDeviceUnlimitedVisible = false;
        }
    }
}
