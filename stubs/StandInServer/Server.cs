// Stand-in for the two outside services the program talks to and that can't be had here: the account
// system (sign-in/licence, Server.Account.cs) and the purchase service (billing, Server.Purchase.cs).
// One HttpListener on http://127.0.0.1:{port}/ serves both. Tests start it in-process and fill its
// state; the program reaches it through its settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace StandInServer
{
    public partial class Server : IDisposable
    {
        public const int DefaultPort = 8790;

        private readonly object _sync = new object();
        private HttpListener _listener;
        private Thread _thread;

        public int Port { get; private set; }

        public string BaseUrl => "http://127.0.0.1:" + Port + "/";

        public void Start(int port = DefaultPort)
        {
            Port = port;
            _listener = new HttpListener();
            _listener.Prefixes.Add(BaseUrl);
            _listener.Start();
            _thread = new Thread(Listen) { IsBackground = true, Name = "StandInServer" };
            _thread.Start();
        }

        public void Stop()
        {
            if (_listener == null)
            {
                return;
            }
            _listener.Close();
            _thread.Join(5000);
            _listener = null;
        }

        public void Dispose()
        {
            Stop();
        }

        private void Listen()
        {
            var listener = _listener;
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    lock (_sync)
                    {
                        Dispatch(context);
                    }
                    context.Response.Close();
                }
                catch (Exception e)
                {
                    Fail(context, e);
                }
            }
        }

        private static void Fail(HttpListenerContext context, Exception e)
        {
            try
            {
                WriteText(context, 500, e.GetType().Name + ": " + e.Message);
                context.Response.Close();
            }
            catch (Exception)
            {
                context.Response.Abort();
            }
        }

        private void Dispatch(HttpListenerContext context)
        {
            var request = context.Request;
            string path = request.Url.AbsolutePath.TrimEnd('/');
            bool get = request.HttpMethod == "GET";
            bool post = request.HttpMethod == "POST";
            switch (path)
            {
                case "/api/account/login" when post:
                    Login(context);
                    break;
                case "/api/account/auth" when get:
                    RefreshAuth(context);
                    break;
                case "/api/account/orders" when get:
                    AccountOrders(context);
                    break;
                case "/api/account/permissions" when get:
                    AccountPermissions(context);
                    break;
                case "/api/account/devices/register" when post:
                    RegisterDevices(context);
                    break;
                case "/api/account/devices" when get:
                    QueryDevices(context);
                    break;
                case "/com-web/payOrder" when get || post:
                    PayOrder(context);
                    break;
                case "/app/endUser/v2/order/detail" when get:
                    OrderDetail(context);
                    break;
                case "/buyshow" when get:
                    CountShow(context);
                    break;
                case "/buy" when get:
                    BuyPage(context);
                    break;
                case "/support" when get:
                case "/privacy" when get:
                case "/agreement" when get:
                    InfoPage(context, path.Substring(1));
                    break;
                default:
                    WriteText(context, 404, "");
                    break;
            }
        }

        private static string ReadBody(HttpListenerRequest request)
        {
            if (!request.HasEntityBody)
            {
                return "";
            }
            using (var reader = new StreamReader(request.InputStream, request.ContentEncoding ?? Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Splits "a=1&amp;b=2" into its decoded pairs; a later key replaces an earlier one.
        /// </summary>
        private static Dictionary<string, string> ParsePairs(string text)
        {
            var pairs = new Dictionary<string, string>(StringComparer.Ordinal);
            foreach (var part in text.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int split = part.IndexOf('=');
                string key = split < 0 ? part : part.Substring(0, split);
                string value = split < 0 ? "" : part.Substring(split + 1);
                pairs[Decode(key)] = Decode(value);
            }
            return pairs;
        }

        private static string Decode(string text)
        {
            return Uri.UnescapeDataString(text.Replace('+', ' '));
        }

        private static void WriteJson(HttpListenerContext context, object reply)
        {
            WriteText(context, 200, JsonConvert.SerializeObject(reply), "application/json; charset=utf-8");
        }

        private static void WriteText(HttpListenerContext context, int status, string text, string contentType = "text/plain; charset=utf-8")
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
