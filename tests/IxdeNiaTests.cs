using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using IxdeNia.Helpers;
using IxdeNia.Helpers.Context;
using IxdeNia.Models;
using IxdeNia.Services;
using StandInServer;
using SyteTra;
using TS.Base;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Reaches IxdeNia's internal helpers by reflection: its assembly carries WPF's ThemeInfo
    /// attribute, which Mono cannot load when it reads the assembly's InternalsVisibleTo friends.
    /// </summary>
    internal static class IxdeNiaInternals
    {
        public const string AidedBase = "IxdeNia.Helpers.Context.AidedBase";

        /// <summary>
        /// Public and non-public static members alike, so a helper is found whatever its access.
        /// </summary>
        private const BindingFlags Static = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Any type of IxdeNia locates its assembly; GetType with true throws TypeLoadException for
        /// an unknown name instead of returning null.
        /// </summary>
        private static Type Type(string name) => typeof(BuyProductcComboServer).Assembly.GetType(name, true);

        /// <summary>
        /// GetMethod by name alone throws AmbiguousMatchException when the type has overloads of
        /// it, and Invoke wraps any exception the method throws in TargetInvocationException.
        /// </summary>
        public static object Call(string type, string method, params object[] args) => Type(type).GetMethod(method, Static).Invoke(null, args);

        /// <summary>
        /// ReadJson is generic, so it is closed over T before the call, just as
        /// ReadJson&lt;T&gt;(jsonName) would be.
        /// </summary>
        public static T ReadJson<T>(string jsonName) => (T)Type(AidedBase).GetMethod("ReadJson", Static).MakeGenericMethod(typeof(T)).Invoke(null, new object[] { jsonName });

        /// <summary>
        /// Get and Set work only on static properties, with null as the target.
        /// </summary>
        public static object Get(string type, string property) => Type(type).GetProperty(property, Static).GetValue(null);

        public static void Set(string type, string property, object value) => Type(type).GetProperty(property, Static).SetValue(null, value);
    }

    [Collection("server")]
    public class PurchaseServiceTests
    {
        private const string Phone = "13800000000";
        private readonly Server _server;
        /// <summary>
        /// Id 12 matches the Goods entry the constructor stores under "12", so the server can price
        /// this combo.
        /// </summary>
        private readonly Combo _combo = new Combo { Id = 12, SiteId = 1, Cart = 1, Language = 1, Currency = "CNY" };

        public PurchaseServiceTests(StandInServerFixture fixture)
        {
            _server = fixture.Server;
            // The constructor runs for each test, so each test writes the same entry again.
            _server.Goods["12"] = new Goods { Name = "DalreVex V20", Amount = 99.5m };
            PurchaseApi.HttpUrlCommon = _server.BaseUrl;
            IxdeNiaInternals.Call(IxdeNiaInternals.AidedBase, "InitData");
        }

        private ShoppingCart Order()
        {
            // _shoppingCart is static and is read right after the call, so it holds this order's
            // cart.
            var server = BuyProductcComboServer.GetInstance(_combo, Phone, "123456");
            Assert.True(server._isBuyComboSuccess);
            return BuyProductcComboServer._shoppingCart;
        }

        [Fact]
        public void AnOrderIsCreatedAndItsCartRead()
        {
            var cart = Order();
            // The 99.5 price comes back as text with two decimals, "99.50".
            Assert.Equal("99.50", cart.Amount);
            Assert.Equal("DalreVex V20", cart.GoodsName);
            Assert.StartsWith("data:image/png;base64,", cart.Body);
            // The cart's token is the key under which the server stores the order, with the phone
            // it was made for.
            Assert.Equal(Phone, _server.Orders[cart.Token].Phone);
        }

        [Fact]
        public void AVerifyCodeOfOtherThanSixDigitsIsTheWrongCode()
        {
            int orders = _server.Orders.Count;
            var server = BuyProductcComboServer.GetInstance(_combo, Phone, "12a456");
            Assert.False(server._isBuyComboSuccess);
            // A code containing a letter fails with status "-1" and the server's order count stays
            // the same, so no order was sent.
            Assert.Equal("-1", BuyProductcComboServer._serverStatusCode);
            Assert.Equal(orders, _server.Orders.Count);
        }

        [Fact]
        public void ARefreshReusesTheStoredParametersWithoutTheCode()
        {
            var first = Order();
            // An empty Combo and phone with isflush false make GetInstance resend the parameters
            // kept from the last order.
            var server = BuyProductcComboServer.GetInstance(new Combo(), "", isflush: false);
            Assert.True(server._isBuyComboSuccess);
            // The kept parameters have no confirmCode, so the verify code is not sent again.
            Assert.False(((Dictionary<string, string>)IxdeNiaInternals.Get(IxdeNiaInternals.AidedBase, "OldParamenter")).ContainsKey("confirmCode"));
            var second = BuyProductcComboServer._shoppingCart;
            // The refresh creates a new order with a new token for the same phone.
            Assert.NotEqual(first.Token, second.Token);
            Assert.Equal(Phone, _server.Orders[second.Token].Phone);
        }

        [Fact]
        public void TheOrderDetailIsUnpaidUntilBillingMarksItPaid()
        {
            var cart = Order();
            // Before payment the detail carries the server's pending status code and no order
            // information.
            Assert.Equal(Server.PendingStatusCode, PayYesOrderDetailSever.GetInstance(cart.Token).StatusCode);
            Assert.Null(PayYesOrderDetailSever.OrderInformation);

            var order = _server.Orders[cart.Token];
            // The email and code are set on the server's order before MarkPaid, so the paid detail
            // can return them.
            order.Email = "buyer@example.cn";
            order.RegCode = "AAAAA-AAAAA-AAAAA-AAAAA-AAAAY";
            _server.MarkPaid(cart.Token);
            Assert.Equal("EmbeddedOrderPaySucc", PayYesOrderDetailSever.GetInstance(cart.Token).StatusCode);
            // CustomOid carries the server's order id, and the single item carries the order's
            // code.
            Assert.Equal(order.Id, PayYesOrderDetailSever.OrderInformation.CustomOid);
            Assert.Equal(order.RegCode, PayYesOrderDetailSever.OrderInformation.Items.Single().RegCode);

            // An unknown token gives an empty status and clears the OrderInformation left by the
            // previous call.
            Assert.Equal("", PayYesOrderDetailSever.GetInstance("no-such-order").StatusCode);
            Assert.Null(PayYesOrderDetailSever.OrderInformation);
        }

        [Fact]
        public void TheOfferShownCounterRecordsTheHitWithItsQuery()
        {
            // BuyShowCountServer adds the host program's version, which the Mono host lacks, so
            // the request is sent here as it would build it.
            new HttpHelperBase().GetBuyShowCount(_server.BaseUrl + "buyshow?id=--7&PostBackURL=&tsatts=20.0.0.1");
            // Polls up to 50 x 100 ms, 5 seconds in all, since the hit may be recorded after
            // GetBuyShowCount returns.
            for (int i = 0; i < 50 && _server.CounterHits.IsEmpty; i++)
            {
                Thread.Sleep(100);
            }
            // The query is recorded as sent, without its leading question mark.
            Assert.Contains(_server.CounterHits, h => h.Query == "id=--7&PostBackURL=&tsatts=20.0.0.1");
        }
    }

    public class AidedBaseTests
    {
        [Fact]
        public void QueryStringsAreJoinedInOrder()
        {
            // Pairs are joined in the dictionary's order after a leading "?", while an empty
            // dictionary gives "" with no "?".
            Assert.Equal("?a=1&b=2", IxdeNiaInternals.Call(IxdeNiaInternals.AidedBase, "GetHttpPatamenter", new Dictionary<string, string> { { "a", "1" }, { "b", "2" } }));
            Assert.Equal("", IxdeNiaInternals.Call(IxdeNiaInternals.AidedBase, "GetHttpPatamenter", new Dictionary<string, string>()));
        }

        [Fact]
        public void OnlyTopLevelKeysAreReadAndBadJsonGivesEmpty()
        {
            // A number comes back as its text, "0", and only top-level keys are found, so "msg"
            // inside data gives "". Text that isn't JSON, or null, gives "" instead of an
            // exception.
            Assert.Equal("0", IxdeNiaInternals.Call(IxdeNiaInternals.AidedBase, "ReadJsonObjectKey", "{\"code\":0,\"data\":{\"msg\":\"x\"}}", "code"));
            Assert.Equal("", IxdeNiaInternals.Call(IxdeNiaInternals.AidedBase, "ReadJsonObjectKey", "{\"code\":0,\"data\":{\"msg\":\"x\"}}", "msg"));
            Assert.Equal("", IxdeNiaInternals.Call(IxdeNiaInternals.AidedBase, "ReadJsonObjectKey", "not json", "code"));
            Assert.Equal("", IxdeNiaInternals.Call(IxdeNiaInternals.AidedBase, "ReadJsonObjectKey", null, "code"));
        }

        [Fact]
        public void TheShippedStyleConfigIsRead()
        {
            var style = IxdeNiaInternals.ReadJson<StyleResource>("TSBuyStyleConfig.json");
            Assert.Equal("http://127.0.0.1:8790/buyshow?id=", style.EmbeddedPurchases.ShowBuyUrl);
            // product_name only has to be present; its value isn't pinned.
            Assert.False(string.IsNullOrEmpty(style.Common.product_name));
        }
    }

    public class HostPortTests
    {
        private class RecordingGA : IGABase
        {
            public readonly List<string> Events = new List<string>();

            /// <summary>
            /// Records each event as productType/category/action/label and drops the account
            /// arguments and the flag.
            /// </summary>
            public void SendGAReport(int productType, string gaAccount, string gaAccountKey, string category, string action, string label, bool flag)
                => Events.Add(productType + "/" + category + "/" + action + "/" + label);
        }

        [Fact]
        public void GAEventsReachTheHostsPort()
        {
            var ga = new RecordingGA();
            // A Log folder beside the program turns the local event log on.
            string logDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            Directory.CreateDirectory(logDir);
            // The port is a static property, so it is set only around the one call and reset to
            // null right after.
            IxdeNiaInternals.Set(IxdeNiaInternals.AidedBase, "GABasePort", ga);
            IxdeNiaInternals.Call("IxdeNia.Helpers.Context.GAHelpers", "GAPaymentMethodOfSuc", "AliPayScanCodePay");
            IxdeNiaInternals.Set(IxdeNiaInternals.AidedBase, "GABasePort", null);
            string logged = File.ReadAllText(Path.Combine(logDir, "GALog.txt"));
            // The folder is deleted before the assertions, so a failing assertion still leaves no
            // Log folder behind.
            Directory.Delete(logDir, true);
            // The event carries the Purchase product type, the category and action for a
            // successful payment method, and the method as its label.
            Assert.StartsWith((int)ProductType.Purchase + "/", ga.Events.Single());
            Assert.EndsWith("/PayMethodSt/AliPayScanCodePay", ga.Events.Single());
            // The local log line uses a full-width colon, so it is matched exactly as written.
            Assert.Contains("EventInfo_EventValue：AliPayScanCodePay", logged);
        }

        [Fact]
        public void TheVersionIsTheAssemblys()
        {
            Assert.Equal("2.0.1.0", TSChinesePurchaseBaseHelper.GetIxdeNiaVersion());
        }
    }
}
