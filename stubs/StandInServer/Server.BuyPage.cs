// Stand-in for the web store's pages that the program opens: the buy page in its embedded browser
// (NewRegisterBuyHelper.ShowCNBuy) and the support, privacy and agreement pages of its settings.
// The buy page sells nothing: it shows the order named by ?cn_order_no=order number and, only for an
// order a test marked paid, its script hands the order's e-mail and code to the program through
// window.external, as the store's page does after a purchase; the program hands the registration's
// result back to openurlAction(ok), which writes it into the page.
using System.Linq;
using System.Net;
using Newtonsoft.Json;

namespace StandInServer
{
    public partial class Server
    {
        private void BuyPage(HttpListenerContext context)
        {
            ParsePairs(context.Request.Url.Query).TryGetValue("cn_order_no", out string id);
            var order = string.IsNullOrEmpty(id) ? null : Orders.Values.FirstOrDefault(o => o.Id == id);
            string script = "function openurlAction(ok) { document.getElementById('result').textContent = ok ? 'Registered.' : 'Not registered.'; }";
            string text = "No order.";
            if (order != null)
            {
                text = "Order " + WebUtility.HtmlEncode(order.Id) + (order.Paid ? " is paid." : " is not paid.");
                if (order.Paid)
                {
                    string info = JsonConvert.SerializeObject(new { Email = order.Email, Code = order.RegCode });
                    script += " window.external.GetOrderInfo(" + JsonConvert.SerializeObject(info) + ");";
                }
            }
            WritePage(context, "Buy", "<p>" + text + "</p><p id=\"result\"></p><script>" + script + "</script>");
        }

        /// <summary>The support, privacy and agreement pages: one plain page naming the one it stands in for.</summary>
        private void InfoPage(HttpListenerContext context, string name)
        {
            WritePage(context, name, "<p>Stand-in for the " + name + " page.</p>");
        }

        private static void WritePage(HttpListenerContext context, string title, string body)
        {
            WriteText(context, 200, "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + title + "</title></head><body>" + body
                + "</body></html>", "text/html; charset=utf-8");
        }
    }
}
