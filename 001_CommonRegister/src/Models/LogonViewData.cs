/*
 * Holds login state for binding: the logon response, the account and usage strings, and flags for
 * the auth fetch and device registration. Some setters also raise derived properties. UserInfo
 * raises IsRegisted, and the usage strings raise their brushes, which read limits from
 * UserInfo.auth. Set UserInfo before the usage strings so that the brush notification reads the
 * new limits.
 */
using System.Windows;
using System.Windows.Media;
using CommonRegister.Helpers;
using CommonRegister.Models.HttpJsons;

namespace CommonRegister.Models
{
    class LogonViewData : ViewDataBase
    {
        private LogonResponseData _data;
        private string _account;
        private string _ExpireTime;
        private string _UsedPCInfo;
        private string _UsedDeviceInfo;
        private bool _isGettingAuth;
        private int _registerDeviceResult;

        public LogonResponseData UserInfo
        {
            get => _data;
            set
            {
                _data = value;
                RaisePropertyChanged(nameof(UserInfo));
                // IsRegisted has no field and is computed from UserInfo, so bindings have to be
                // told here or they keep the old answer.
                RaisePropertyChanged(nameof(IsRegisted));
            }
        }

        public string Account
        {
            get => _account;
            set
            {
                _account = value;
                RaisePropertyChanged(nameof(Account));
            }
        }

        public string ExpireTime
        {
            get => _ExpireTime;
            set
            {
                _ExpireTime = value;
                RaisePropertyChanged(nameof(ExpireTime));
            }
        }

        public string UsedPCInfo
        {
            get { return _UsedPCInfo; }
            set
            {
                _UsedPCInfo = value;
                RaisePropertyChanged(nameof(UsedPCInfo));
                // UserInfo's setter does not raise the brush properties, so this is where bindings
                // re-read the colour.
                RaisePropertyChanged(nameof(UsedpcInfoBrush));
            }
        }

        public string UsedDeviceInfo
        {
            get { return _UsedDeviceInfo; }
            set
            {
                _UsedDeviceInfo = value;
                RaisePropertyChanged(nameof(UsedDeviceInfo));
                RaisePropertyChanged(nameof(UsedDeviceInfoBrush));
            }
        }


        /// <summary>
        /// A total_pcs of -1 returns black before any comparison. Otherwise usage at or past the
        /// total, such as 3 of 3 or 4 of 3, gives red (255, 47, 47), and anything else gives black.
        /// Any exception while reading, such as a null UserInfo, also gives black. A new brush is
        /// built on every read.
        /// </summary>
        public Brush UsedpcInfoBrush
        {
            get
            {
                try
                {
                    if (UserInfo.auth.total_pcs == -1)
                    {
                        return new SolidColorBrush(Colors.Black);
                    }
                    if (UserInfo.auth.used_pcs >= UserInfo.auth.total_pcs)
                    {
                        return new SolidColorBrush(Color.FromRgb(255, 47, 47));
                    }
                }
                catch
                {
                    return new SolidColorBrush(Colors.Black);
                }
                return new SolidColorBrush(Colors.Black);
            }
        }

        /// <summary>
        /// Applies the same rule as UsedpcInfoBrush to used_devices against total_devices: 2 of 2
        /// is red, 1 of 2 is black.
        /// </summary>
        public Brush UsedDeviceInfoBrush
        {
            get
            {
                try
                {
                    if (UserInfo.auth.total_devices == -1)
                        return new SolidColorBrush(Colors.Black);
                    if (UserInfo.auth.used_devices >= UserInfo.auth.total_devices)
                        return new SolidColorBrush(Color.FromRgb(255, 47, 47));
                }
                catch
                {
                    return new SolidColorBrush(Colors.Black);
                }
                return new SolidColorBrush(Colors.Black);
            }
        }

        public bool IsGettingAuth
        {
            get => _isGettingAuth;
            set
            {
                _isGettingAuth = value;
                RaisePropertyChanged(nameof(IsGettingAuth));
            }
        }

        public int RegisterDeviceResult
        {
            get => _registerDeviceResult;
            set
            {
                _registerDeviceResult = value;
                RaisePropertyChanged(nameof(RegisterDeviceResult));
            }
        }

        /// <summary>
        /// A null UserInfo gives false. Otherwise the result is true when Password passes
        /// CodeHelper.IsOldVertifyCode or when access_token is not blank. The password check runs
        /// first.
        /// </summary>
        public bool IsRegisted
        {
            get
            {
                var info = UserInfo;
                if (info == null)
                    return false;
                if (CodeHelper.IsOldVertifyCode(info.Password))
                    return true;
                if (!string.IsNullOrWhiteSpace(info.access_token))
                    return true;
                return false;
            }
        }
    }
}
