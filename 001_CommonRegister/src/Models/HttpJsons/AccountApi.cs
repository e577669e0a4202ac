using CommonRegister.Helpers;

namespace CommonRegister.Models.HttpJsons
{
    /// <summary>
    /// 账号系统接口地址，基于 NewRegisterBuyHelper.AccountDomain
    /// </summary>
    public static class AccountApi
    {
        private static string BaseUrl
        {
            get
            {
                var domain = NewRegisterBuyHelper.AccountDomain ?? string.Empty;
                if (!domain.Contains("://"))
                {
                    domain = "https://" + domain;
                }
                return domain.TrimEnd('/');
            }
        }

        public static string LoginApi => BaseUrl + "/api/account/login";

        public static string RefreshAuthApi => BaseUrl + "/api/account/auth";

        public static string OrdersApi => BaseUrl + "/api/account/orders";

        public static string ProductsPermissionsApi => BaseUrl + "/api/account/permissions";

        public static string DeviceRegisterApi => BaseUrl + "/api/account/devices/register";

        public static string DeviceQueryApi => BaseUrl + "/api/account/devices";
    }
}
