// Stand-in for the account system (sign-in and licence): logon, refresh auth, orders, product
// permissions, device register and device query, under /api/account/. Logon is the licence check and
// always refuses (200008); every other route answers only for a bearer token a test has put into
// Accounts, from the data held for it, else 200013.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace StandInServer
{
    /// <summary>
    /// Licence data of an account; the names are the JSON keys the client's LogonAuthData reads.
    /// total_devices -1 means no limit.
    /// </summary>
    public class AuthData
    {
        public ulong expire_time { get; set; }
        public int pcs { get; set; }
        public int used_pcs { get; set; }
        public int total_pcs { get; set; }
        public int devices { get; set; }
        public int used_devices { get; set; }
        public int total_devices { get; set; }
        public string kit_reg_code { get; set; }
        public string parent_pid { get; set; }
    }

    public class Account
    {
        public string Uid { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public AuthData Auth { get; set; } = new AuthData();
        /// <summary>Items of data.orders, serialized as given (e.g. the client's ProductOrderInfo).</summary>
        public List<object> Orders { get; } = new List<object>();
        /// <summary>Items of data.products, serialized as given (e.g. the client's ProductPermission).</summary>
        public List<object> Products { get; } = new List<object>();
        /// <summary>Device ids registered so far, in order.</summary>
        public List<string> Devices { get; } = new List<string>();
    }

    public partial class Server
    {
        public const int Success = 0;
        public const int VertifyFailed = 200008;
        /// <summary>The code the program handles as the device limit (LogonViewModel.RegisterDevices, ShowDeviceLimitDialog).</summary>
        public const int DeviceLimited = 200006;
        public const int BlackList = 200013;

        /// <summary>Accounts by bearer token; only a test's own call fills it.</summary>
        public ConcurrentDictionary<string, Account> Accounts { get; } = new ConcurrentDictionary<string, Account>();

        private static void WriteEnvelope(HttpListenerContext context, int code, string message, object data)
        {
            WriteJson(context, new { code, message, data });
        }

        private void Login(HttpListenerContext context)
        {
            WriteEnvelope(context, VertifyFailed, "the licence check needs the real account system", null);
        }

        /// <summary>
        /// The account of the request's bearer token, or null after answering 200013.
        /// </summary>
        private Account Authorized(HttpListenerContext context, out string token)
        {
            string header = context.Request.Headers["Authorization"] ?? "";
            token = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : "";
            if (token.Length > 0 && Accounts.TryGetValue(token, out var account))
            {
                return account;
            }
            WriteEnvelope(context, BlackList, "unknown token", null);
            return null;
        }

        private void RefreshAuth(HttpListenerContext context)
        {
            var account = Authorized(context, out string token);
            if (account == null)
            {
                return;
            }
            WriteEnvelope(context, Success, "ok", new
            {
                uid = account.Uid,
                login_time = (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                access_token = token,
                email = account.Email,
                phone = account.Phone,
                auth = account.Auth
            });
        }

        private void AccountOrders(HttpListenerContext context)
        {
            var account = Authorized(context, out _);
            if (account != null)
            {
                WriteEnvelope(context, Success, "ok", new { orders = account.Orders });
            }
        }

        private void AccountPermissions(HttpListenerContext context)
        {
            var account = Authorized(context, out _);
            if (account != null)
            {
                WriteEnvelope(context, Success, "ok", new { products = account.Products });
            }
        }

        private void RegisterDevices(HttpListenerContext context)
        {
            var account = Authorized(context, out _);
            if (account == null)
            {
                return;
            }
            var body = JObject.Parse(ReadBody(context.Request));
            var added = (body["devices"]?.Values<string>() ?? Enumerable.Empty<string>())
                .Where(id => !string.IsNullOrEmpty(id) && !account.Devices.Contains(id))
                .Distinct()
                .ToList();
            int total = account.Auth.total_devices;
            if (total != -1 && account.Devices.Count + added.Count > total)
            {
                WriteEnvelope(context, DeviceLimited, "device limit " + total + " reached (" + account.Devices.Count + " registered, " + added.Count + " new)", null);
                return;
            }
            account.Devices.AddRange(added);
            account.Auth.used_devices = account.Devices.Count;
            WriteEnvelope(context, Success, "ok", new { auth = account.Auth });
        }

        private void QueryDevices(HttpListenerContext context)
        {
            var account = Authorized(context, out _);
            if (account != null)
            {
                WriteEnvelope(context, Success, "ok", new { devices = account.Devices });
            }
        }
    }
}
