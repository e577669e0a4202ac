// Stand-in for the licence module DllWrapper.Register (and the DllWrapper.Weblog accessors of the
// same object). The licence check can't be had here, so this stand-in always refuses: nothing
// registers, nothing is registered, and every validity check reports a refusal.
using System.Collections.Generic;

namespace DllWrapper.Register
{
    public enum RegisterResult
    {
        RegisterSuccess = 0,
        HavaAuthCode,
        RegisterFail,
        LicenceInvalid = RegisterFail,
        RegisterOutDate,
        LicenceOutOfDate = RegisterOutDate,
        RegisterCodeError,
        ServerError,
        InternalError = ServerError,
        AccountBlack,
        NetworkError,
        DeviceExceed,
        DeviceExceedError = DeviceExceed,
        OutOfNetwork,
        OutOffNetWork = OutOfNetwork
    }

    public delegate void CheckRegisterValidEventHandler(object sender, RegisterResult state);

    public class LicenceInfo
    {
        public string Key { get; set; } = string.Empty;

        public int DeviceLimit { get; set; }

        public int PCLimit { get; set; }

        public ulong ExpireTime { get; set; }

        public ulong TimeLimit { get; set; }
    }

    public class WebPage
    {
    }

    public class RegisterWrapper
    {
        private static readonly RegisterWrapper _instance = new RegisterWrapper();

        private readonly HashSet<string> _devices = new HashSet<string>();

        public static RegisterWrapper Instance() => _instance;

        public event CheckRegisterValidEventHandler CheckRegisterValidEvent;

        public void CheckRegisterInfoValid(bool afterRegister) => CheckRegisterValidEvent?.Invoke(this, RegisterResult.LicenceInvalid);

        public bool Register(string email, string code) => false;

        public bool RegisterForNewModel(string email, string code) => false;

        public bool IsRegsitered() => false;

        public LicenceInfo GetLicenceInfo() => new LicenceInfo();

        public string GetRegEmail() => string.Empty;

        public string GetRegCode() => string.Empty;

        public ulong GetExpiresTime() => 0;

        public int GetUsedDeviceCount() => _devices.Count;

        public int GetRecordPCCount() => 0;

        public bool ExistDeviceID(string deviceId) => _devices.Contains(deviceId);

        public void AddDeviceID(string deviceId) => _devices.Add(deviceId);

        public void RemoveRegisterInfo() => _devices.Clear();

        public WebPage CheckWebPageUrlOnStart() => null;
    }
}

namespace DllWrapper.Weblog
{
    using DllWrapper.Register;

    public static class Weblog
    {
        public static RegisterWrapper Instance() => RegisterWrapper.Instance();
    }

    public static class __nabaa111dbbab812e2ffa3ab7
    {
        public static RegisterWrapper Instance() => RegisterWrapper.Instance();
    }
}
