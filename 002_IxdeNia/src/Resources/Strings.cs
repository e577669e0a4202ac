namespace IxdeNia.Resources
{
    /// <summary>
    /// Header names and values, the timeout reply and the log texts of HttpHelperBase. In the
    /// formats, {0} is the exception message and {1} its HResult unless a member says otherwise.
    /// </summary>
    internal static class Strings
    {
        /// <summary>
        /// 请求头 User-Agent
        /// </summary>
        internal static string UserAgentKey => "User-Agent";

        /// <summary>
        /// The User-Agent carries this library's assembly version, e.g. "IxdeNia/2.0.1.0".
        /// </summary>
        internal static string UserAgentValue => "Mozilla/5.0 (Windows NT 10.0; Win64; x64) IxdeNia/" + typeof(Strings).Assembly.GetName().Version;

        /// <summary>
        /// 下单请求头; sent only with the payOrder request.
        /// </summary>
        internal static string BuyInformationHeaderKey => "X-Requested-With";

        internal static string BuyInformationHeaderValue => "XMLHttpRequest";

        /// <summary>
        /// 订单Token请求头; sent with the order-detail request.
        /// </summary>
        internal static string TokenKey => "token";

        /// <summary>
        /// The reply GetVerifyCode and GetBuyInformation give when the server does not answer within
        /// 15 seconds.
        /// </summary>
        internal static string CommunicationTimeOutResult => "CommunicationTimeOut";

        internal static string LogForGetVerifyCodeTimeOut => "GetVerifyCode: no reply within 15 seconds";

        internal static string LogForGetVerifyCodeFailedByException => "GetVerifyCode failed: {0} (HResult {1})";

        internal static string CommnicationFailedByType => "Communication failed: {0} (HResult {1})";

        /// <summary>
        /// {0} is the HResult; used as an analytics label.
        /// </summary>
        internal static string CommunicationFailedByHResult => "HResult:{0}";

        /// <summary>
        /// {0} is the HTTP status code.
        /// </summary>
        internal static string LogForGetProductFailedByError => "GetProduct failed: HTTP status {0}";

        /// <summary>
        /// {0} is the Retry-After wait in seconds.
        /// </summary>
        internal static string CommunicateFailedInterval => "GetProduct: the wait of {0} seconds before retrying was interrupted";

        /// <summary>
        /// {0} is the Retry-After wait in seconds.
        /// </summary>
        internal static string LogForRetryGetProductByInterval => "GetProduct: retry allowed after waiting {0} seconds";

        internal static string LogForGetProductFailedByException => "GetProduct failed: {0} (HResult {1})";

        internal static string LogForGetBuyInformationTimeOut => "GetBuyInformation: no reply within 15 seconds";

        internal static string LogForGetBuyInformationFailedByException => "GetBuyInformation failed: {0} (HResult {1})";

        internal static string CommunicationTimeOutByException => "Communication timed out: {0} (HResult {1})";

        internal static string LogForPayFailedByException => "GetPayYesOrderDetail failed: {0} (HResult {1})";
    }
}
