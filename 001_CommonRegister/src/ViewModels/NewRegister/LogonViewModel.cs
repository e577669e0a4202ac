/*
 * Signs a user in to the account service, keeps an encrypted copy of the returned account data in
 * the registry, and keeps the locally stored list of bound device IDs in step with the server's
 * list. AutoLogon restores the saved record at startup and replays the login in the background.
 * LogonOnByEmail and LogonOnBuyCN run the same LogonOn core for an email and code the user
 * entered. ViewData.UserInfo is the shared state throughout: LogonOn, GetAuth and RegisterDevices
 * replace or clear it, FormatInfos turns it into display text, and its uid names the registry
 * entry that holds device IDs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using CommonRegister.Enums;
using CommonRegister.Helpers;
using CommonRegister.HelpersInternal;
using CommonRegister.Models;
using CommonRegister.Models.HttpJsons;
using CommonRegister.Views.ViewControls;
using Microsoft.Win32;
using DllWrapper.Register;
using CommonRegister.Converters;
using System.Text.RegularExpressions;

namespace CommonRegister.ViewModels.NewRegister
{
    /// <summary>
    /// View model for the login page; every method reads or writes the account held in
    /// ViewData.UserInfo.
    /// </summary>
    internal class LogonViewModel : RegisterViewModelBase<LogonViewData>
    {
        /// <summary>
        /// Registry key for the current account's device list, built from the logged-in uid, so it
        /// changes whenever ViewData.UserInfo is replaced.
        /// </summary>
        string NewRegisterCodeKey { get { return ConvertHelper.ToBase64String(ViewData?.UserInfo?.uid); } }

        #region logon
        public void AutoLogon()
        {
            LogonResponseData responseObject = null;
            // This check sits outside the try, so the exception reaches the caller instead of
            // being swallowed by the catch at the end.
            if (string.IsNullOrEmpty(NewRegisterBuyHelper.AccountDomain))
            {
                throw new Exception("当前软件未配置授权体系");
            }
            try
            {
                string regData = (string)RegEditHelper.GetRegistryData((string)RegEditHelper.ProductInfoPath, (string)RegEditHelper.ReginfoKey);
                // No saved record means the product was never activated here, so there is nothing
                // to restore or replay.
                if (string.IsNullOrEmpty(regData))
                {
                    return;
                }
                //曾经激活过
                if (ConvertHelper.Decrypt(regData) == regData)
                {
                    //未加密的旧注册信息，从注册模块读取
                    var register = (RegisterWrapper)DllWrapper.Weblog.__nabaa111dbbab812e2ffa3ab7.Instance();
                    // The old data carries only email, code and expiry, so UserInfo is rebuilt
                    // from the register wrapper with no access token.
                    ViewData.UserInfo = new LogonResponseData() { auth = new LogonAuthData() };
                    ViewData.UserInfo.email = register.GetRegEmail();
                    ViewData.UserInfo.Password = register.GetRegCode();
                    ViewData.UserInfo.auth.expire_time = register.GetExpiresTime();
                }
                else
                {
                    // The decrypted record includes the RegisterPCID that LogonOn stored, which is
                    // what the machine check below compares.
                    responseObject = ConvertHelper.DecrypteObject<LogonResponseData>(regData);
                    //判断当前设备是否为授权当前用户使用
                    if (responseObject != null && responseObject.RegisterPCID != ConvertHelper.GetComputerUUID())
                    {
                        //说明当前电脑上一次不是使用当前账号激活的，大概率是使用代办账号，此时将保存激活数据清除
                        RegEditHelper.DeleteRegistryData((string)RegEditHelper.ProductInfoPath, new System.Collections.Generic.List<string>() { RegEditHelper.ReginfoKey }, "");
                        responseObject = null;
                    }
                    // UserInfo can be null here after a machine mismatch, and FormatInfos then
                    // leaves the display values untouched.
                    ViewData.UserInfo = responseObject;
                }
                FormatInfos();
                if (ViewData.UserInfo != null)
                {
                    CommonUrlAction.OnGACollect(UrlConstInternal.GA_CATEGORY, UrlConstInternal.GA_ACTION_AUTOLOGON, UrlConstInternal.GA_Label_AUTOLOGON);
                    // Email and code are captured before the background run, so the replayed login
                    // uses the values read here even if ViewData.UserInfo changes meanwhile.
                    var logonEmail = ViewData.UserInfo.email;
                    var logonCode = ViewData.UserInfo.Password;
                    MultiThreadRun(EnumCommonRegisterOperateType.LogOnBackground, () =>
                    {
                        var result = LogonOn(logonEmail, logonCode);
                        if (result == 0)
                        {
                            CommonUrlAction.OnRegisterStateChanged((RegisterResult)0, null);
                            return result;
                        }
                        // Early validation failures in LogonOn return without touching UserInfo,
                        // so the failure state is raised only when the login has actually cleared
                        // the account.
                        if (ViewData.UserInfo == null)
                        {
                            CommonUrlAction.OnRegisterStateChanged((RegisterResult)(-1), null);
                        }
                        return result;
                    }, null);
                }
            }
            catch (Exception)
            {
                // Any failure while reading, decrypting or restoring the saved data leaves the
                // page with no account loaded.
                ViewData.UserInfo = null;
            }
        }

        /// <summary>
        /// Same result handling as AutoLogon, but it runs as a foreground single step and also
        /// opens the post-registration web page on success.
        /// </summary>
        public void LogonOnByEmail(string email, string code)
        {
            RunSingleStepMethod(EnumCommonRegisterOperateType.LogOn, () =>
            {
                int result = LogonOn(email, code);
                if (result == 0)
                {
                    CommonUrlAction.OnRegisterSuccessNaviWebUrl();
                    CommonUrlAction.OnRegisterStateChanged((RegisterResult)0, null);
                    return result;
                }
                if (ViewData.UserInfo == null)
                {
                    CommonUrlAction.OnRegisterStateChanged((RegisterResult)(-1), null);
                }
                return result;
            });
        }

        /// <summary>
        /// Returns 0 on success or a numeric result code. Codes 200011, 200007 and 200008 come back
        /// before any network request is made.
        /// </summary>
        protected int LogonOn(string email, string code)
        {
            //进行注册请求
            var postjson = new LogonRequestJson();
            int responseCode = 0;
            //是否使用旧序列号补注册
            bool registeredByCode = false;
            if (!System.Text.RegularExpressions.Regex.IsMatch(email, UrlConstInternal.RegEmail, RegexOptions.IgnoreCase))
            {
                return 200011;
            }
            //校验code
            bool oldcodeVerify = CodeHelper.IsOldVertifyCode(code);
            string codeKey = ConvertHelper.ToBase64String(code);
            // Marker entry that records that this old code has already been sent to the server
            // once.
            string uploadedRegKey = codeKey + "_email";
            if (oldcodeVerify)
            {
                // The wrapper registration and the license and device upload run only while the
                // marker is empty. Later logins with the same old code skip straight to the login
                // request.
                if (string.IsNullOrWhiteSpace((string)RegEditHelper.GetRegistryData(RegEditHelper.ProductInfoPath, uploadedRegKey)))
                {
                    var register = (RegisterWrapper)DllWrapper.Weblog.__nabaa111dbbab812e2ffa3ab7.Instance();
                    if (!register.RegisterForNewModel(email, code))
                    {
                        return 200008;
                    }
                    LicenceInfo licence = register.GetLicenceInfo();
                    postjson.license_id = licence.Key;
                    // Device IDs saved under the old code's key are sent with the request. After a
                    // successful login, SaveDevices copies them under the uid key.
                    postjson.devices = RegEditHelper.GetRegistryDevices(RegEditHelper.ProductInfoPath, codeKey, false);
                    registeredByCode = true;
                }
            }
            else
            {
                if (!CodeHelper.IsNewVertifyCode(code))
                {
                    // Both new-code failures wait one second before returning their code.
                    Thread.Sleep(1000);
                    return 200007;
                }
                if (CodeHelper.QuickCheckSN(code) == false)
                {
                    Thread.Sleep(1000);
                    return 200008;
                }
            }
            string pcid = ConvertHelper.GetComputerUUID();
            postjson.username = email;
            // The request sends the code upper-cased, but the stored record keeps the code exactly
            // as entered.
            postjson.password = code.ToUpper();
            postjson.pid = CommonRegister.Helpers.ResourceDictionaryHelper.ProductInfo.ProductID;
            postjson.uuid = pcid;
            postjson.equipment = GetSystemInfo();
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            // The callback stores the parsed response. The code returned by Post drives all the
            // branches below, whether or not the callback ran.
            responseCode = CommonRegister.HelpersInternal.HttpClientHelper.Post<CommonRegister.Models.HttpJsons.LogonResponseData>(CommonRegister.Models.HttpJsons.AccountApi.LoginApi, postjson, responseObject =>
            {
                if (responseObject == null)
                {
                    LogHelper.WriteLog("登录返回数据为空");
                    return;
                }
                // Password and RegisterPCID are not part of the server reply. They are set here so
                // AutoLogon can replay the login and detect a different machine.
                responseObject.Password = code;
                responseObject.RegisterPCID = pcid;
                if (string.IsNullOrWhiteSpace(responseObject.email))
                {
                    responseObject.email = email;
                }
                ViewData.UserInfo = responseObject;
                // CleanOldRegisterInfo deletes ReginfoKey as well. It must run before
                // UpdateRegisterInfo writes the new encrypted record, or the fresh record would be
                // erased.
                if (oldcodeVerify)
                {
                    RegEditHelper.SetRegistryData(RegEditHelper.ProductInfoPath, uploadedRegKey, "1", "");
                    SaveDevices(postjson.devices);
                    CleanOldRegisterInfo();
                }
                UpdateRegisterInfo();
                // The sync needs the access token from the UserInfo stored just above, so it must
                // come after that assignment.
                SyncDevicesInfoRemoteAndLocal();
            }, null, true);
            stopwatch.Stop();
            CommonUrlAction.OnGACollect(UrlConstInternal.GA_CATEGORY, UrlConstInternal.GA_ACTION_USER_LOGON_TIME, stopwatch.Elapsed.TotalMilliseconds.ToString());
            LogHelper.WriteLog($"登录返回:{responseCode}:{(EnumResultType)responseCode}");
            // Logins with a new code always report one label, whatever the result. Old-code logins
            // report success or failure separately.
            if (!registeredByCode)
            {
                CommonUrlAction.OnGACollect(UrlConstInternal.GA_CATEGORY, UrlConstInternal.GA_ACTION_USER_LOGON_RESULT, UrlConstInternal.GA_Label_USER_LOGON_NEWCODE);
            }
            else if (responseCode != 0)
            {
                CommonUrlAction.OnGACollect(UrlConstInternal.GA_CATEGORY, UrlConstInternal.GA_ACTION_USER_LOGON_RESULT, UrlConstInternal.GA_Label_USER_LOGON_OLDCODE_FAILED);
            }
            else
            {
                CommonUrlAction.OnGACollect(UrlConstInternal.GA_CATEGORY, UrlConstInternal.GA_ACTION_USER_LOGON_RESULT, UrlConstInternal.GA_Label_USER_LOGON_OLDCODE_SUCCEED);
            }
            // These two codes also erase the saved record, so the next AutoLogon has nothing to
            // replay.
            if (responseCode == 200013 || responseCode == 200014)
            {
                ViewData.UserInfo = null;
                RegEditHelper.DeleteRegistryData(RegEditHelper.ProductInfoPath, new System.Collections.Generic.List<string>() { RegEditHelper.ReginfoKey }, "");
            }
            else if (responseCode == 200006 && ViewData.UserInfo != null && ViewData.UserInfo.email == email)
            {
                if (ViewData.UserInfo.auth.IsExpired)
                {
                    LogHelper.WriteLog("安全令牌过期");
                    responseCode = 200017;
                    ViewData.UserInfo = null;
                }
                else
                {
                    LogHelper.WriteLog("使用本地授权信息登录");
                    responseCode = 0;
                }
            }
            else if (responseCode != 0)
            {
                // Every other non-zero code drops the account. Combined with the branches above, a
                // non-zero result from this point never leaves UserInfo set.
                ViewData.UserInfo = null;
            }
            return responseCode;
        }

        /// <summary>
        /// The login runs synchronously on the caller's thread. The single step then only raises
        /// the state event for the result already computed, and that same result is returned to the
        /// caller.
        /// </summary>
        internal int LogonOnBuyCN(string email, string code)
        {
            int result = LogonOn(email, code);
            RunSingleStepMethod(EnumCommonRegisterOperateType.LogOn, () =>
            {
                if (result == 0)
                {
                    CommonUrlAction.OnRegisterStateChanged((RegisterResult)0, null);
                    return result;
                }
                if (ViewData.UserInfo == null)
                {
                    CommonUrlAction.OnRegisterStateChanged((RegisterResult)(-1), null);
                }
                return result;
            });
            return result;
        }

        /// <summary>
        /// 保存ID
        /// </summary>
        /// <param name="devices"></param>
        private void SaveDevices(string[] devices)
        {
            // A null or empty array does nothing. Each ID is added under NewRegisterCodeKey, so
            // UserInfo with its uid must already be set.
            if (devices != null && devices.Length > 0)
            {
                foreach (var item in devices)
                {
                    CommonRegister.HelpersInternal.RegEditHelper.AddRegisteryDevice(RegEditHelper.ProductInfoPath, NewRegisterCodeKey, item);
                }
            }
        }

        public void GetAuth(string token)
        {
            // A refresh already in progress makes further calls return at once. The flag is
            // cleared after the request returns.
            if (ViewData.IsGettingAuth) { return; }
            MultiThreadRun(EnumCommonRegisterOperateType.GetAuth, () =>
            {
                ViewData.IsGettingAuth = true;
                var result = CommonRegister.HelpersInternal.HttpClientHelper.GetInfo<CommonRegister.Models.HttpJsons.LogonResponseData>(
                token,
                CommonRegister.Models.HttpJsons.AccountApi.RefreshAuthApi,
                null, (responsejson) =>
                {
                    // A null reply clears the account. Otherwise auth is replaced and the display
                    // text rebuilt only when the returned auth differs from the current one.
                    if (responsejson == null)
                    {
                        ViewData.UserInfo = null;
                    }
                    else if (!(ViewData.UserInfo.auth.Equals(responsejson.auth)))
                    {
                        ViewData.UserInfo.auth = responsejson.auth;
                        FormatInfos();
                    }
                });
                ViewData.IsGettingAuth = false;
                return result;
            }, null);
        }
        #endregion
        #region local utility

        /// <summary>
        /// 更新当前的注册信息
        /// </summary>
        private void UpdateRegisterInfo()
        {
            // Display text is refreshed first. Then the whole UserInfo, including Password and
            // RegisterPCID, is encrypted into ReginfoKey, which is the record AutoLogon reads
            // back. Errors are logged, not thrown.
            try
            {
                FormatInfos();
                //添加个人信息
                string userinfoEncryptString = ConvertHelper.EncryptObject(ViewData.UserInfo);
                CommonRegister.HelpersInternal.RegEditHelper.SetRegistryData(RegEditHelper.ProductInfoPath, RegEditHelper.ReginfoKey, userinfoEncryptString, "");
            }
            catch (Exception e)
            {
                LogHelper.WriteExceptionLog("更新本地注册信息出错", e);
            }
        }
        /// <summary>
        /// 对部分数据进行格式化
        /// </summary>
        public void FormatInfos()
        {
            var logonResponse = ViewData.UserInfo;
            if (logonResponse != null)
            {
                try
                {
                    var email = logonResponse.email;
                    // Accounts without an email fall back to the phone number, which has no '@'
                    // and so passes through the split unchanged.
                    if (string.IsNullOrWhiteSpace(email))
                    {
                        email = logonResponse.phone;
                    }
                    var emails = email.Split(new char[] { '@' });
                    email = emails[0];
                    ViewData.Account = email.Length >= 3 ? email.Substring(0, 3) : email;
                    var auth = logonResponse.auth;
                    // A total of -1 selects the no-limit text. Any other total is shown as
                    // used/total, for example 2 of 5 devices.
                    if (auth.total_devices != -1)
                    {
                        ViewData.UsedDeviceInfo = string.Format(CommonRegister.HelpersInternal.ViewHelper.GetResource("LOGONPAGE_USEDDEVICE"), auth.used_devices, auth.total_devices);
                    }
                    else
                    {
                        ViewData.UsedDeviceInfo = CommonRegister.HelpersInternal.ViewHelper.GetResource("LOGONPAGE_USEDDEVICE_NONLIMIT");
                    }
                    if (auth.total_pcs != -1)
                    {
                        ViewData.UsedPCInfo = string.Format(CommonRegister.HelpersInternal.ViewHelper.GetResource("LOGONPAGE_USEDPC"), auth.used_pcs, auth.total_pcs);
                    }
                    else
                    {
                        ViewData.UsedPCInfo = CommonRegister.HelpersInternal.ViewHelper.GetResource("LOGONPAGE_USEDPC_NONLIMIT");
                    }
                    // Expiry text comes from the same converter the views use, called here with no
                    // target type, parameter or culture.
                    ViewData.ExpireTime = (new ExpiredTimeConverter().Convert(auth.expire_time, null, null, null)).ToString();
                }
                catch (Exception e)
                {
                    // A null email and phone, or missing auth, ends up here, and the earlier
                    // display values stay as they were.
                    LogHelper.WriteExceptionLog("格式化数据出错", e);
                }
            }
        }

        internal int RegisterDevices(string[] deviceids)
        {
            // An empty list returns 0 without any request and leaves RegisterDeviceResult
            // unchanged.
            if (deviceids.Length == 0)
            {
                return 0;
            }
            var token = ViewData.UserInfo.access_token;
            //请求注册服务
            var deviceRegisterRequest = new CommonRegister.Models.HttpJsons.DeviceRegisterRequestJson();
            deviceRegisterRequest.devices = deviceids;
            var headDic = new System.Collections.Generic.Dictionary<string, string>();
            headDic.Add("Content-Type", "application/json");
            headDic.Add("Authorization", "Bearer " + token);
            CommonUrlAction.OnGACollect(UrlConstInternal.GA_CATEGORY, UrlConstInternal.GA_ACTION_DEVICE_BIND, "");
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            // On success the callback takes the server's updated auth and saves the whole record
            // again, so the counts shown and stored stay current.
            int responseCode = CommonRegister.HelpersInternal.HttpClientHelper.Post<CommonRegister.Models.HttpJsons.DeviceRegisterResponseData>(CommonRegister.Models.HttpJsons.AccountApi.DeviceRegisterApi, deviceRegisterRequest, (responseData) =>
            {
                ViewData.UserInfo.auth = responseData.auth;
                UpdateRegisterInfo();
            },
            headDic, false);
            stopwatch.Stop();
            CommonUrlAction.OnGACollect(UrlConstInternal.GA_CATEGORY, UrlConstInternal.GA_ACTION_DEVICE_BIND_TIME, stopwatch.Elapsed.TotalMilliseconds.ToString());
            if (responseCode == 0)
            {
                CommonUrlAction.OnGACollect(UrlConstInternal.GA_CATEGORY, UrlConstInternal.GA_ACTION_DEVICE_BIND_RESULT, UrlConstInternal.GA_Label_DEVICE_BIND_SUCCEED);
                //保存数据，方便下次获取
                SaveDevices(deviceids);
            }
            else
            {
                CommonUrlAction.OnGACollect(UrlConstInternal.GA_CATEGORY, UrlConstInternal.GA_ACTION_DEVICE_BIND_RESULT, UrlConstInternal.GA_Label_DEVICE_BIND_FAILED);
                // 200006 and 200016 are only reported and keep the account. Every other failure
                // clears it.
                if (responseCode == 200006)
                {
                    CommonUrlAction.OnGACollect(UrlConstInternal.GA_CATEGORY, UrlConstInternal.GA_ACTION_ACT_BACK, UrlConstInternal.GA_ACTION_ACT_BACK_ACCOUNTNOTEXIST);
                }
                else if (responseCode == 200016)
                {
                    CommonUrlAction.OnGACollect(UrlConstInternal.GA_CATEGORY, UrlConstInternal.GA_ACTION_ACT_BACK, UrlConstInternal.GA_ACTION_ACT_BACK_SWITCHACCOUNT);
                }
                else
                {
                    ViewData.UserInfo = null;
                    if (responseCode == 200013 || responseCode == 200014)
                    {
                        var currentLogonViewModel = NewRegisterBuyHelper.LogonViewModel;
                        RegEditHelper.DeleteRegistryData(RegEditHelper.ProductInfoPath, new System.Collections.Generic.List<string>() { RegEditHelper.ReginfoKey }, "");
                        // Runs a step that just yields the failure code, so the page goes through
                        // its normal result handling for it.
                        RunSingleStepMethod(EnumCommonRegisterOperateType.None, () =>
                        {
                            return responseCode;
                        });
                        // The dialog must be shown on the UI thread. Invoke waits for it, and
                        // without a WPF application no dialog is shown.
                        var dispatcher = Application.Current?.Dispatcher;
                        if (dispatcher != null)
                        {
                            dispatcher.Invoke(() =>
                            {
                                var message = ViewHelper.GetResource("LOGONPAGE_DEVICE_BIND_ERROR");
                                DialogHelper.ShowSingtonDialog(new MessageBoxView(ViewHelper.GetResource("MESSAGEBOX_TITLE_TIP"), message, ""), 422d, "", null);
                            });
                        }
                    }
                }
            }
            // Recorded for every non-empty call, success or failure.
            ViewData.RegisterDeviceResult = responseCode;
            return responseCode;
        }

        /// <summary>
        /// 查询当前设备信息
        /// </summary>
        /// <returns></returns>
        internal string[] QueryDevices()
        {
            // Reads only the registry copy under the current uid and makes no network request.
            return CommonRegister.HelpersInternal.RegEditHelper.GetRegistryDevices((string)RegEditHelper.ProductInfoPath, NewRegisterCodeKey, true);
        }

        private string[] QueryDevicesFromService()
        {
            var token = "";
            token = ViewData.UserInfo.access_token;
            // Stays an empty array when the callback does not run, so a failed query looks like an
            // account with no devices.
            string[] ids = new string[0];
            //请求注册服务
            var headDic = new System.Collections.Generic.Dictionary<string, string>();
            headDic.Add("Content-Type", "application/json");
            headDic.Add("Authorization", "Bearer " + token);
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            CommonRegister.HelpersInternal.HttpClientHelper.Get<CommonRegister.Models.HttpJsons.DeviceQueryRequestData>(CommonRegister.Models.HttpJsons.AccountApi.DeviceQueryApi, null, (responseData) =>
            {
                ids = responseData.devices;
            },
            headDic, false);
            stopwatch.Stop();
            return ids;
        }

        /// <summary>
        /// 同步 本地与远程设备ID信息
        /// </summary>
        /// <returns></returns>
        private bool SyncDevicesInfoRemoteAndLocal()
        {
            var remoteDevices = QueryDevicesFromService();
            var localDevices = CommonRegister.HelpersInternal.RegEditHelper.GetRegistryDevices(RegEditHelper.ProductInfoPath, NewRegisterCodeKey, true);
            // Set difference in both directions. With remote {A,B} and local {B,C}, A is added
            // locally and C removed, leaving local equal to remote. Returns true in every case.
            var newRemoteItem = remoteDevices.Except(localDevices).ToArray();
            var newLocalItem = localDevices.Except(remoteDevices).ToArray();
            if (newRemoteItem.Count() > 0)
            {
                //本地没的 加到本地
                SaveDevices(newRemoteItem);
            }
            //清本地 远程没的
            foreach (var item in newLocalItem)
            {
                CommonRegister.HelpersInternal.RegEditHelper.RemoveRegistryDevices(RegEditHelper.ProductInfoPath, NewRegisterCodeKey, item);
            }
            return true;
        }

        private void CleanOldRegisterInfo()
        {
            // Removes both the old-format key and the current record. LogonOn writes the new
            // record right after this.
            System.Collections.Generic.List<string> keysToDelete = new System.Collections.Generic.List<string>();
            keysToDelete.Add(RegEditHelper.OldRegInfoKey);
            keysToDelete.Add(RegEditHelper.ReginfoKey);
            CommonRegister.HelpersInternal.RegEditHelper.DeleteRegistryData(RegEditHelper.ProductInfoPath, keysToDelete, string.Empty);
        }


        /// <summary>
        /// 获取登陆信息
        /// </summary>
        /// <returns></returns>
        private string GetSystemInfo()
        {
            string result = string.Empty;
            try
            {
                // Only the first OS and the first video controller reported by WMI are used.
                object sysName = new ManagementObjectSearcher("Select * from Win32_OperatingSystem").Get().Cast<ManagementObject>().Select(x => x.GetPropertyValue("Caption")).FirstOrDefault();
                object gpu = new ManagementObjectSearcher("Select * From Win32_VideoController").Get().Cast<ManagementObject>().Select(x => x.GetPropertyValue("Name")).FirstOrDefault();
                object is64;
                if (Environment.Is64BitOperatingSystem) { is64 = "x64"; } else { is64 = "x86"; }
                // Produces a text such as "<OS caption>，x64,显卡型号：<GPU name>" for the login
                // request's equipment field.
                result = string.Format("{0}，{1},显卡型号：{2}", sysName, is64, gpu);
            }
            catch
            {
                // Any WMI failure falls back to this fixed text, so the login request still
                // carries an equipment value.
                result = "未知电脑型号";
            }
            return result;
        }
        #endregion
    }
}
