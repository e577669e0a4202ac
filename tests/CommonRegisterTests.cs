using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommonRegister.Enums;
using CommonRegister.Helpers;
using CommonRegister.HelpersInternal;
using CommonRegister.Models.HttpJsons;
using CommonRegister.ViewModels;
using Newtonsoft.Json;
using StandInServer;
using TS.Base;
using Xunit;

namespace Tests
{
    public class CodeHelperTests
    {
        [Fact]
        public void CodeFormatsAreTellApart()
        {
            // The old format is four six-character groups and an eight-character group, the new
            // one five five-character groups; four groups fail the new check.
            Assert.True(CodeHelper.IsOldVertifyCode("111111-222222-333333-444444-55555555"));
            Assert.False(CodeHelper.IsOldVertifyCode("11111-22222-33333-44444-55555"));
            Assert.True(CodeHelper.IsNewVertifyCode("11111-22222-33333-44444-55555"));
            Assert.False(CodeHelper.IsNewVertifyCode("111111-222222-333333-444444-55555555"));
            Assert.False(CodeHelper.IsNewVertifyCode("11111-22222-33333-44444"));
        }

        [Fact]
        public void QuickCheckSNChecksTheCheckLetterOfTheByteSum()
        {
            // 24 x 'A' = 1560, 1560 mod 256 = 24, 24 mod 26 = 24 -> 'Y'.
            Assert.True(CodeHelper.QuickCheckSN("AAAAA-AAAAA-AAAAA-AAAAA-AAAAY"));
            // 24 x 'a' = 2328, and 2328 mod 256 = 24, so the check letter is again the 25th, here
            // given in lower case.
            Assert.True(CodeHelper.QuickCheckSN("aaaaa-aaaaa-aaaaa-aaaaa-aaaay"));
            // 'Z' is the 26th letter, not the 25th, so the check fails.
            Assert.False(CodeHelper.QuickCheckSN("AAAAA-AAAAA-AAAAA-AAAAA-AAAAZ"));
            // A code one letter short fails, and null gives false rather than an exception.
            Assert.False(CodeHelper.QuickCheckSN("AAAAA-AAAAA-AAAAA-AAAAA-AAAY"));
            Assert.False(CodeHelper.QuickCheckSN(null));
        }
    }

    public class RegistryTests
    {
        /// <summary>
        /// All registry tests share this key; each one removes or blanks the values it adds before
        /// it ends.
        /// </summary>
        private const string Path = @"Software\DalreVexTests\CommonRegister\";

        [Fact]
        public void LogonInfoWrittenByToolKitReadsBackThroughTestHelper()
        {
            var data = new LogonResponseData { uid = "u1", email = "a@b.cn", access_token = "tok", auth = new LogonAuthData { total_devices = 3 } };
            ToolKitSupport.WriteLogonInfoToRegedit(data, Path);

            string stored = RegEditHelper.GetRegistryData(Path, RegEditHelper.ReginfoKey);
            // The stored value differs from the plain JSON, so the write encrypts it;
            // GetDecryptString turns it back into JSON that deserializes to the same fields.
            Assert.NotEqual(JsonConvert.SerializeObject(data), stored);
            var back = JsonConvert.DeserializeObject<LogonResponseData>(TestHelper.GetDecryptString(stored));
            Assert.Equal("a@b.cn", back.email);
            Assert.Equal(3, back.auth.total_devices);

            // Writing null leaves the value reading back as an empty string.
            ToolKitSupport.WriteLogonInfoToRegedit(null, Path);
            Assert.Equal(string.Empty, RegEditHelper.GetRegistryData(Path, RegEditHelper.ReginfoKey));
        }

        [Fact]
        public void OldUnencryptedDataDecryptsToItself()
        {
            // Text that was never encrypted comes back unchanged, so plain JSON in the registry
            // still reads.
            Assert.Equal("{\"uid\":\"old\"}", TestHelper.GetDecryptString("{\"uid\":\"old\"}"));
        }

        [Fact]
        public void DeviceListIsAddedReadAndRemoved()
        {
            RegEditHelper.AddRegisteryDevice(Path, "devices", "dev-1");
            RegEditHelper.AddRegisteryDevice(Path, "devices", "dev-2");
            // The order of the returned ids isn't relied on, so they are sorted before comparing.
            Assert.Equal(new[] { "dev-1", "dev-2" }, RegEditHelper.GetRegistryDevices(Path, "devices").OrderBy(x => x));
            // dev-1 is still stored at this point, yet passing false gives a list without it.
            Assert.DoesNotContain("dev-1", RegEditHelper.GetRegistryDevices(Path, "devices", false));

            RegEditHelper.RemoveRegistryDevices(Path, "devices", "dev-1");
            Assert.Equal(new[] { "dev-2" }, RegEditHelper.GetRegistryDevices(Path, "devices"));
            // The last removal empties the device list, so a later run starts from no devices.
            RegEditHelper.RemoveRegistryDevices(Path, "devices", "dev-2");
        }
    }

    public class LogonAuthDataTests
    {
        [Fact]
        public void ExpiryIsReadFromUnixSecondsAndZeroNeverExpires()
        {
            // expire_time is in Unix seconds, with 0 meaning no expiry; 86400 is a single day past
            // the epoch, so it is long expired.
            Assert.False(new LogonAuthData { expire_time = 0 }.IsExpired);
            Assert.True(new LogonAuthData { expire_time = 86400 }.IsExpired);
            // A year from now in Unix seconds, taken from UTC so that the local time offset can't
            // shift it.
            ulong nextYear = (ulong)(DateTime.UtcNow.AddYears(1) - new DateTime(1970, 1, 1)).TotalSeconds;
            Assert.False(new LogonAuthData { expire_time = nextYear }.IsExpired);
        }

        [Fact]
        public void EqualsComparesQuotasAndExpiry()
        {
            var a = new LogonAuthData { expire_time = 5, used_devices = 1, total_devices = 2, kit_reg_code = "k" };
            // Equal fields give equality, while a single differing used_devices (2 instead of 1)
            // makes the next pair unequal.
            Assert.True(a.Equals(new LogonAuthData { expire_time = 5, used_devices = 1, total_devices = 2, kit_reg_code = "k" }));
            Assert.False(a.Equals(new LogonAuthData { expire_time = 5, used_devices = 2, total_devices = 2, kit_reg_code = "k" }));
            // Null, or an object of another type, gives false rather than an exception.
            Assert.False(a.Equals(null));
            Assert.False(a.Equals("k"));
        }
    }

    /// <summary>
    /// Tests in the "server" collection don't run in parallel with one another, and the fixture
    /// reaches the constructor through that collection.
    /// </summary>
    [Collection("server")]
    public class AccountSystemTests
    {
        private readonly Server _server;

        public AccountSystemTests(StandInServerFixture fixture)
        {
            _server = fixture.Server;
        }

        [Fact]
        public void LogonIsRefusedAndTheCallbackNeverRuns()
        {
            bool called = false;
            var request = new LogonRequestJson { username = "a@b.cn", password = "AAAAA-AAAAA-AAAAA-AAAAA-AAAAY" };
            int code = HttpClientHelper.Post<LogonResponseData>(_server.BaseUrl + "api/account/login", request, r => called = true, null, true);
            Assert.Equal((int)EnumResultType.VertifyFailed, code);
            Assert.False(called);
        }

        [Fact]
        public void OrdersAreReadForTheToken()
        {
            var account = new Account { Email = "o@b.cn" };
            account.Orders.Add(new ProductOrderInfo { order_no = "N1", status = 1, create_time = 10 });
            // The token is only a dictionary key; the server finds the account by it and
            // serializes the Orders items as given, so ProductOrderInfo comes back inside
            // AccountOrdersResponseData.
            _server.Accounts["orders-token"] = account;

            AccountOrdersResponseData orders = null;
            Assert.Equal(0, HttpClientHelper.GetInfo<AccountOrdersResponseData>("orders-token", _server.BaseUrl + "api/account/orders", null, r => orders = r));
            Assert.Equal("N1", orders.orders.Single().order_no);
            // An unknown token makes the server answer 200013, which HttpClientHelper hands back
            // as BlackList.
            Assert.Equal((int)EnumResultType.BlackList, HttpClientHelper.GetInfo<AccountOrdersResponseData>("unknown", _server.BaseUrl + "api/account/orders", null, r => { }));
        }

        [Fact]
        public void DeviceRegisterKeepsToTheDeviceTotal()
        {
            // A total_devices of 1 allows one device; -1 would remove the limit.
            _server.Accounts["device-token"] = new Account { Auth = new AuthData { total_devices = 1 } };
            // Post and Get take the bearer token as a header, whereas GetInfo took it as its first
            // argument.
            var headers = new Dictionary<string, string> { { "Authorization", "Bearer device-token" } };

            DeviceRegisterResponseData reply = null;
            // d1 is new, and 0 + 1 does not exceed 1, so it is registered and used_devices becomes
            // 1.
            int code = HttpClientHelper.Post<DeviceRegisterResponseData>(_server.BaseUrl + "api/account/devices/register", new DeviceRegisterRequestJson { devices = new[] { "d1" } }, r => reply = r, headers, false);
            Assert.Equal(0, code);
            Assert.Equal(1, reply.auth.used_devices);

            // Adding d2 would give 1 + 1 = 2 devices against a total of 1, so the server refuses
            // the whole request.
            code = HttpClientHelper.Post<DeviceRegisterResponseData>(_server.BaseUrl + "api/account/devices/register", new DeviceRegisterRequestJson { devices = new[] { "d2" } }, r => { }, headers, false);
            Assert.Equal(200006, code); // the device limit, as RegisterDevices and ShowDeviceLimitDialog read it

            DeviceQueryRequestData query = null;
            HttpClientHelper.Get<DeviceQueryRequestData>(_server.BaseUrl + "api/account/devices", null, r => query = r, headers, false);
            // Only d1 is listed, so the refused request stored nothing.
            Assert.Equal(new[] { "d1" }, query.devices);
        }

        [Fact]
        public void NoServerGivesTheNetworkError()
        {
            // The request goes to a port from ClosedPort, and the assertion expects the failed
            // connection to come back as NetworkError rather than as an exception.
            int code = HttpClientHelper.GetInfo<LogonResponseData>("t", "http://127.0.0.1:" + StandInServerFixture.ClosedPort() + "/api/account/auth", null, r => { });
            Assert.Equal((int)EnumResultType.NetworkError, code);
        }
    }

    public class LogonViewModelTests
    {
        [Fact]
        public void ASecondLogonAskedBeforeTheFirstStartsIsNotRun()
        {
            var vm = new CommonRegister.ViewModels.NewRegister.LogonViewModel();
            int started = 0;
            // The hook counts only starts for this view model's ViewData, so other view models
            // starting runs at the same time don't move the count.
            RegisterViewModelBase.VMActionProcessStartedWithArg = (o, arg, d) => { if (d == vm.ViewData) Interlocked.Increment(ref started); };
            // The runs are queued to a scheduler that starts them only after both calls return.
            var scheduler = new ConcurrentExclusiveSchedulerPair().ExclusiveScheduler;
            Task.Factory.StartNew(() => { vm.LogonOnByEmail("a@b.cn", ""); vm.LogonOnByEmail("a@b.cn", ""); }, CancellationToken.None, TaskCreationOptions.None, scheduler).Wait();
            // Waiting up to 2000 ms gives a second run time to start; when only one starts, the
            // wait ends at the timeout.
            SpinWait.SpinUntil(() => started == 2, 2000);
            // The static hook is cleared before the assertion, so a failure doesn't leave it set
            // for other tests.
            RegisterViewModelBase.VMActionProcessStartedWithArg = null;
            Assert.Equal(1, started);
        }
    }

    public class LogHelperTests
    {
        /// <summary>
        /// Keeps the format text as given, so Info lines are recorded without their arguments and
        /// Error lines without the exception.
        /// </summary>
        private class RecordingLog : ILogBase
        {
            public readonly List<string> Lines = new List<string>();
            public void Log(string msg) => Lines.Add(msg);
            public void Log(object obj) => Lines.Add(obj.ToString());
            public void Info(string format, params object[] args) => Lines.Add(format);
            public void Error(string msg, Exception ex) => Lines.Add(msg);
        }

        [Fact]
        public void RepeatedErrorsAndExceptionsAreLoggedOncePerMinute()
        {
            var log = new RecordingLog();
            LogHelper.InitLogger(log);

            LogHelper.WriteErrorLog("repeat {0}", 1);
            LogHelper.WriteErrorLog("repeat {0}", 2);
            LogHelper.WriteErrorLog("other");
            // The second call uses the same format with another argument and is dropped, so a
            // repeat is judged by the format; a new format is logged again, each line with the
            // "SameLogs:" prefix.
            Assert.Equal(new[] { "SameLogs:repeat 1", "SameLogs:other" }, log.Lines);

            log.Lines.Clear();
            LogHelper.WriteExceptionLog("a", new InvalidOperationException("same"));
            LogHelper.WriteExceptionLog("b", new InvalidOperationException("same"));
            // Two exceptions of the same type and message give one line even though the texts
            // passed with them differ.
            Assert.Single(log.Lines);
            // The static logger is reset, so later tests don't write into this recorder.
            LogHelper.InitLogger(null);
        }
    }
}
