/*
 * Queries the order detail endpoint for one order number and, when the status is a paid one,
 * stores the deserialized content in the static OrderInformation. The constructor runs the request
 * at once, so callers read StatusCode and OrderInformation right after GetInstance. Each query
 * first resets OrderInformation to null, so a failed query leaves null and not the previous order.
 * Exceptions are caught, reported through GAHelpers and logged.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using IxdeNia.Helpers.Context;
using IxdeNia.Models;

namespace IxdeNia.Services
{
    public class PayYesOrderDetailSever
    {
        private readonly string _address;

        public string StatusCode { get; set; }
        /// <summary>
        /// Static, so all instances share it and the latest query overwrites it.
        /// </summary>
        public static OrderInformation OrderInformation { get; set; }
         
        /// <summary>
        /// Each call builds a new instance, and the HTTP request completes before it returns.
        /// </summary>
        public static PayYesOrderDetailSever GetInstance(string token)
        {
            return new PayYesOrderDetailSever(token);
        }

        private PayYesOrderDetailSever(string token)
        {
            _address = "app/endUser/v2/order/detail";
            StatusCode = "";
            InitServer(token);
        }

        private void InitServer(string token)
        {
            StatusCode = "";
            OrderInformation = null;

            try
            {
                var paramters = new Dictionary<string, string>();
                
                var httpClient = new HttpHelperBase();
                // The token is sent both as the orderBizNo parameter and as a separate argument to
                // GetPayYesOrderDetail.
                paramters.Add("orderBizNo", token);
                var getUrl = AidedBase.GetHttpUrlStitchCommon(_address);
                var patamenter = AidedBase.GetHttpPatamenter(paramters);
                var repeatStr = httpClient.GetPayYesOrderDetail(getUrl, token,patamenter);
                // An empty response leaves StatusCode empty and OrderInformation null, and no
                // failure reason is reported.
                if (string.IsNullOrEmpty(repeatStr))
                {
                    StatusCode = "";
                    return;
                }

                StatusCode = AidedBase.ReadJsonObjectKey(repeatStr, "statusCode");
                // Only a paid order ("EmbeddedOrderPaySucc") carries the order; any other code is
                // logged and sent as the failure reason.
                if (StatusCode != "EmbeddedOrderPaySucc")
                {
                    AidedBase.LogProt?.Info("{0}{1}", "getPayYesOrderDetail HttpURL get Failed:", StatusCode);
                    GAHelpers.GAPayFailedReason("" + StatusCode);
                    return;
                }

                // Only the "content" object is deserialized; the rest of the response is ignored.
                var reposeData = AidedBase.ReadJsonObjectKey(repeatStr, "content");

                if (reposeData != "" && reposeData != "")
                {
                    OrderInformation = JsonConvert.DeserializeObject<OrderInformation>(reposeData);
                }
                else
                {
                    OrderInformation = null;
                }
            }
            catch (Exception ex)
            {
                // StatusCode may still hold the code read before the exception, while
                // OrderInformation stays null unless it was assigned first.
                GAHelpers.GAPayFailedReason("Failed to complete order details query to server");
                AidedBase.LogProt?.Info("getPayYesOrderDetail HttpUrl get Failed:" + ex.Message);
            }
        }
    }
}
