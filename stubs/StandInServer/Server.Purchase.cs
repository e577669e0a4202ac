// Stand-in for the purchase service (billing): placing an order (com-web/payOrder), the order detail
// the pay view polls (app/endUser/v2/order/detail) and the "offer shown" counter (buyshow). No SMS
// code is issued here and nothing is ever paid over HTTP: only a test's own MarkPaid call marks an
// order paid. The product list and the SMS code requests have hidden paths and are not served.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using QRCoder;

namespace StandInServer
{
    /// <summary>A product the service sells, by the combo id the client sends as items[id].</summary>
    public class Goods
    {
        public string Name { get; set; }
        public decimal Amount { get; set; }
    }

    public class Order
    {
        public string Id { get; set; }
        public string Token { get; set; }
        public string Phone { get; set; }
        public string Currency { get; set; }
        public string DiscountCode { get; set; }
        /// <summary>Quantity by combo id.</summary>
        public Dictionary<string, int> Items { get; set; }
        /// <summary>The request's parameters without confirmCode; a refresh matches on them.</summary>
        public string Parameters { get; set; }
        public DateTime Created { get; set; }
        public bool Paid { get; set; }
        /// <summary>Detail fields a test may set before MarkPaid; PlatformType 1 = Alipay.</summary>
        public string Email { get; set; }
        public string RegCode { get; set; }
        public int PlatformType { get; set; }
    }

    public class CounterHit
    {
        public DateTime Time { get; set; }
        /// <summary>The raw query string without "?".</summary>
        public string Query { get; set; }
    }

    public partial class Server
    {
        /// <summary>statusCode of the detail of an order that is not paid: the query itself succeeded.</summary>
        public const string PendingStatusCode = "00000";
        /// <summary>statusCode of the detail of a paid order, the one the pay view's polling acts on.</summary>
        public const string PaidStatusCode = "EmbeddedOrderPaySucc";

        private static readonly string[] RequiredParameters = { "itemsFrom", "siteId", "url_region", "carType", "reqFrom", "payMethod" };
        private static readonly Regex ItemKey = new Regex(@"^items\[(.+)\]$");
        private int _orderNumber;

        /// <summary>Goods by combo id; only a test's own call fills it.</summary>
        public ConcurrentDictionary<string, Goods> Goods { get; } = new ConcurrentDictionary<string, Goods>();

        /// <summary>Orders by order token.</summary>
        public ConcurrentDictionary<string, Order> Orders { get; } = new ConcurrentDictionary<string, Order>();

        public ConcurrentQueue<CounterHit> CounterHits { get; } = new ConcurrentQueue<CounterHit>();

        /// <summary>
        /// Marks the order with this token or id paid (a test's call, no HTTP route leads here);
        /// returns it, or null when there is none.
        /// </summary>
        public Order MarkPaid(string tokenOrId)
        {
            lock (_sync)
            {
                var order = Orders.Values.FirstOrDefault(o => o.Token == tokenOrId || o.Id == tokenOrId);
                if (order != null)
                {
                    order.Paid = true;
                }
                return order;
            }
        }

        private void PayOrder(HttpListenerContext context)
        {
            var parameters = ParsePairs(context.Request.Url.Query);
            foreach (var pair in ParsePairs(ReadBody(context.Request)))
            {
                parameters[pair.Key] = pair.Value;
            }
            string signature = string.Join("&", parameters.Where(p => p.Key != "confirmCode").OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value));
            if (!parameters.TryGetValue("confirmCode", out string code))
            {
                // The pay view's refresh sends the stored parameters again without the code.
                var earlier = Orders.Values.Where(o => o.Parameters == signature).OrderByDescending(o => o.Created).FirstOrDefault();
                if (earlier == null)
                {
                    WriteBuyReply(context, "9003", "no verify code and no earlier order with these parameters", null);
                    return;
                }
                WriteBuyReply(context, "0", "", CreateOrder(earlier.Phone, earlier.Currency, earlier.DiscountCode, earlier.Items, signature));
                return;
            }
            if (!Regex.IsMatch(code, @"^\d{6}$"))
            {
                WriteText(context, 200, "WrongCode");
                return;
            }
            string missing = RequiredParameters.FirstOrDefault(name => !parameters.TryGetValue(name, out string value) || value.Length == 0);
            if (missing != null)
            {
                WriteBuyReply(context, "4000", "missing parameter " + missing, null);
                return;
            }
            if (!parameters.TryGetValue("uid", out string phone) || phone.Length == 0)
            {
                WriteBuyReply(context, "0003", "missing phone (uid)", null);
                return;
            }
            var items = new Dictionary<string, int>();
            foreach (var pair in parameters)
            {
                var match = ItemKey.Match(pair.Key);
                if (!match.Success)
                {
                    continue;
                }
                if (!Goods.ContainsKey(match.Groups[1].Value) || !int.TryParse(pair.Value, out int quantity) || quantity < 1)
                {
                    WriteBuyReply(context, "4000", "no goods " + match.Groups[1].Value + " of quantity " + pair.Value, null);
                    return;
                }
                items[match.Groups[1].Value] = quantity;
            }
            if (items.Count == 0)
            {
                WriteBuyReply(context, "4000", "missing parameter items[id]", null);
                return;
            }
            parameters.TryGetValue("discountCode", out string discount);
            WriteBuyReply(context, "0", "", CreateOrder(phone, parameters["url_region"], discount, items, signature));
        }

        private Order CreateOrder(string phone, string currency, string discount, Dictionary<string, int> items, string signature)
        {
            var order = new Order
            {
                Id = "SI" + Interlocked.Increment(ref _orderNumber).ToString("D6"),
                Token = Guid.NewGuid().ToString("N"),
                Phone = phone,
                Currency = currency,
                DiscountCode = discount,
                Items = items,
                Parameters = signature,
                Created = DateTime.Now
            };
            Orders[order.Token] = order;
            return order;
        }

        private void WriteBuyReply(HttpListenerContext context, string code, string msg, Order order)
        {
            if (order == null)
            {
                WriteJson(context, new { code, msg });
                return;
            }
            WriteJson(context, new
            {
                code,
                msg,
                data = new
                {
                    Token = order.Token,
                    Amount = Total(order).ToString("0.00", CultureInfo.InvariantCulture),
                    GoodsName = string.Join(" + ", order.Items.Keys.Select(id => Goods[id].Name)),
                    Body = "data:image/png;base64," + Convert.ToBase64String(PaymentCode(order.Token))
                }
            });
        }

        /// <summary>The payment QR image of an order: a PNG QR code of its token.</summary>
        private static byte[] PaymentCode(string token)
        {
            using (var generator = new QRCodeGenerator())
            using (var data = generator.CreateQrCode(token, QRCodeGenerator.ECCLevel.M))
            {
                return new PngByteQRCode(data).GetGraphic(6);
            }
        }

        private decimal Total(Order order)
        {
            return order.Items.Sum(item => Goods[item.Key].Amount * item.Value);
        }

        private void OrderDetail(HttpListenerContext context)
        {
            ParsePairs(context.Request.Url.Query).TryGetValue("orderBizNo", out string token);
            if (string.IsNullOrEmpty(token) || !Orders.TryGetValue(token, out var order))
            {
                WriteText(context, 200, "");
                return;
            }
            if (!order.Paid)
            {
                WriteJson(context, new { statusCode = PendingStatusCode, content = (object)null });
                return;
            }
            WriteJson(context, new
            {
                statusCode = PaidStatusCode,
                content = new
                {
                    CustomOid = order.Id,
                    Phone = order.Phone,
                    Email = order.Email,
                    PlatformType = order.PlatformType,
                    Items = order.Items.Select(item => new
                    {
                        GoodsName = Goods[item.Key].Name,
                        Quantity = item.Value,
                        RegCode = order.RegCode,
                        Currency = order.Currency,
                        Amount = Goods[item.Key].Amount * item.Value
                    })
                }
            });
        }

        private void CountShow(HttpListenerContext context)
        {
            var hit = new CounterHit { Time = DateTime.Now, Query = context.Request.Url.Query.TrimStart('?') };
            CounterHits.Enqueue(hit);
            WriteText(context, 200, "");
        }
    }
}
