// Stand-in for SyteTra.PurchaseApi: the base URLs of the purchase service. They come from the
// program's settings (appSettings "PurchaseApi.HttpUrl" and "PurchaseApi.HttpUrlCommon") and
// default to the stand-in server on this machine; a host or a test may set them.
using System.Configuration;

namespace SyteTra
{
    public static class PurchaseApi
    {
        public static string HttpUrl { get; set; } = ConfigurationManager.AppSettings["PurchaseApi.HttpUrl"] ?? "http://127.0.0.1:8790/";

        public static string HttpUrlCommon { get; set; } = ConfigurationManager.AppSettings["PurchaseApi.HttpUrlCommon"] ?? "http://127.0.0.1:8790/";
    }
}
