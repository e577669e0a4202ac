using System.Runtime.InteropServices;

namespace CommonRegister.Web.JSObj
{
    /// <summary>
    /// The object the buy page's script reaches as window.external.
    /// </summary>
    [ComVisible(true)]
    public class BuyObjForScript
    {
        /// <summary>
        /// Receives the order JSON (Email, Code) of a finished purchase.
        /// </summary>
        public System.Action<string> ActionGetOrderInfo { get; set; }

        /// <summary>
        /// Receives the address of the agreement page to open.
        /// </summary>
        public System.Action<string> ActionGetAgreementUrl { get; set; }

        /// <summary>
        /// Called by the page with the order JSON.
        /// </summary>
        public void GetOrderInfo(string orderInfo)
        {
            ActionGetOrderInfo?.Invoke(orderInfo);
        }

        /// <summary>
        /// Called by the page with the agreement address.
        /// </summary>
        public void GetAgreementUrl(string url)
        {
            ActionGetAgreementUrl?.Invoke(url);
        }
    }
}
