// Stand-in for the web store's buy page that the program opens in its embedded browser
// (NewRegisterBuyHelper.ShowCNBuy). It sells nothing: it shows the order named by ?order=token and,
// only for an order a test marked paid, its script hands the order's e-mail and code to the program
// through window.external, as the store's page does after a purchase.
using System.Net;
using Newtonsoft.Json;

namespace StandInServer
{
    public partial class Server
    {
        private void BuyPage(HttpListenerContext context)
        {
            ParsePairs(context.Request.Url.Query).TryGetValue("order", out string token);
            string script = "";
            string text = "No order.";
            if (!string.IsNullOrEmpty(token) && Orders.TryGetValue(token, out var order))
            {
                text = "Order " + WebUtility.HtmlEncode(order.Id) + (order.Paid ? " is paid." : " is not paid.");
                if (order.Paid)
                {
                    string info = JsonConvert.SerializeObject(new { Email = order.Email, Code = order.RegCode });
                    script = "window.external.GetOrderInfo(" + JsonConvert.SerializeObject(info) + ");";
                }
            }
            WriteText(context, 200, "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>Buy</title></head><body><p>" + text
                + "</p><script>" + script + "</script></body></html>", "text/html; charset=utf-8");
        }
    }
}
