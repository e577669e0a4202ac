/*
 * Sends HTTP GET requests and hands back the response body as a string, or an empty string when
 * the status is not a success or the request fails. The static constructor runs once, before the
 * class is first used, and sets the process-wide ServicePointManager protocol list and certificate
 * callback. Each method builds and disposes its own HttpClient, adds the User-Agent header and
 * appends the optional parameters to the URL. The methods differ in how they bound time: some wait
 * 15 seconds and return a timeout marker, while others set client.Timeout and let the timeout
 * surface as an exception that the catch turns into an empty string.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Net;
using System.Net.Security;
using System.Runtime;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Xml.Serialization;
using System.Net.Http.Headers;
using IxdeNia.Resources;

namespace IxdeNia.Helpers.Context
{
    /// <summary>
    /// 请求操作基类
    /// </summary>
    public class HttpHelperBase
    {
        /// <summary>
        /// Runs once per AppDomain before any member is used, so these settings apply to every
        /// later request in the process, not just to this class.
        /// </summary>
        static HttpHelperBase()
        {
            ServicePointManager.SecurityProtocol =
               SecurityProtocolType.Tls |
               SecurityProtocolType.Tls11 |
               SecurityProtocolType.Tls12;

            // The callback accepts a server certificate only when the TLS layer reported no policy
            // errors, for example a name mismatch or an untrusted chain makes it return false and
            // the handshake fails.
            ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
        }

        private static bool CheckValidationResult(object sender,
                X509Certificate certificate,
                X509Chain chain,
                SslPolicyErrors errors)
        {
            return errors == SslPolicyErrors.None;
        }

        /// <summary>
        /// 获取验证码信息
        /// </summary>
        /// <param name="url"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public string GetVerifyCode(string url, string parameters = "")
        {
            bool isCompleted = false;
            string resultCode = "";
            try
            {
                using (var client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Add(Strings.UserAgentKey, Strings.UserAgentValue);

                    // The parameters are joined by plain string concatenation, so the caller must
                    // supply any leading "?" or "&", for example "/code" with "?id=3" gives
                    // "/code?id=3".
                    if (!string.IsNullOrEmpty(parameters))
                    {
                        url = url + parameters;
                    }

                    using (var requestMessage = new
                        HttpRequestMessage(HttpMethod.Get, url))
                    {
                        var response = client.SendAsync(requestMessage,
                            HttpCompletionOption.ResponseContentRead);

                        // Wait returns true when the request finished within 15000 ms, so
                        // isCompleted is true on success. On a timeout the pending request
                        // is not cancelled here. It is abandoned when the client is disposed at
                        // the end of the using block.
                        isCompleted = response.Wait(15000);

                        // Result is only read after a completed wait, so these reads do not block,
                        // while a non-success status such as 404 yields an empty string.
                        if (isCompleted == true)
                        {
                            if (response.Result.IsSuccessStatusCode)
                            {
                                // Result blocks until the body has been read, and the ?. makes the
                                // result null rather than throwing if no read task is returned.
                                resultCode = response.Result.Content.ReadAsStringAsync()?.Result;
                            }
                            else
                            {
                                resultCode = string.Empty;
                            }
                        }
                        else
                        {
                            AidedBase.LogProt?.Info(Strings.LogForGetVerifyCodeTimeOut);
                            // The timeout marker differs from the empty string used for failures,
                            // so callers can tell a slow server apart from an error.
                            resultCode = Strings.CommunicationTimeOutResult;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A failed send reaches this catch through Wait, which wraps task faults in an
                // AggregateException, so the HResult tested is that of the exception caught here.
                // Only this one value is logged at Info and everything else at Error with the
                // exception attached.
                if (e.HResult == -2146233088)
                {
                    AidedBase.LogProt?.Info(string.Format(Strings.CommnicationFailedByType, e.Message, e.HResult));
                }
                else
                {
                    AidedBase.LogProt?.Error(string.Format(Strings.LogForGetVerifyCodeFailedByException, e.Message, e.HResult), e);
                }

                // Every failure, whatever its HResult, is also reported through GAHelpers before
                // the empty result is returned.
                GAHelpers.GAReasonOfGetVerifCodeFailed(string.Format(Strings.CommunicationFailedByHResult, e.HResult));
                resultCode = string.Empty;
            }

            return resultCode;
        }

        /// <summary>
        /// 获取产品信息
        /// </summary>
        /// <param name="url"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public string GetProduct(string url,string parameters="")
        {
            try
            {
                if(!string.IsNullOrEmpty(parameters))
                {
                    url = url + parameters;
                }

                using (var client = new HttpClient())
                {
                    // With client.Timeout set to 15 seconds and an unbounded Wait below, a slow
                    // server ends in a cancellation exception handled by the catch, so this method
                    // returns an empty string on timeout rather than the timeout marker.
                    client.Timeout = new TimeSpan(0, 0, 15);

                    client.DefaultRequestHeaders.Add(Strings.UserAgentKey, Strings.UserAgentValue);

                    using (var requestMessage = new
                     HttpRequestMessage(HttpMethod.Get, url))
                    {
                        var response = client.SendAsync(requestMessage,
                            HttpCompletionOption.ResponseContentRead);

                        response.Wait();

                        //429异常处理
                        if(response.Result.StatusCode == (HttpStatusCode)429)
                        {
                            // A 429 Too Many Requests status is logged first, and it only gets
                            // special handling when the server sent Retry-After. Otherwise it
                            // falls through to the success check and returns an empty string.
                            AidedBase.LogProt?.Info(Strings.LogForGetProductFailedByError, 429);

                            //有重试的延时要等待
                            if (response.Result.Headers.Contains("Retry-After") == true)
                            {
                                // The header is turned back into text and parsed as whole seconds.
                                // A value that is not a plain integer makes int.Parse throw, and
                                // the outer catch then returns an empty string without waiting.
                                int waittimes = int.Parse(response.Result.Headers.RetryAfter.ToString());

                                // Sleep blocks the calling thread for the whole delay, for example
                                // Retry-After 5 gives 5 × 1000 = 5000 ms, so a UI caller would
                                // freeze for that time.
                                try
                                {
                                    //把线程挂起
                                    Thread.Sleep(waittimes * 1000);
                                }
                                catch
                                {
                                    AidedBase.LogProt?.Info(string.Format(Strings.CommunicateFailedInterval, waittimes));
                                }

                                AidedBase.LogProt?.Info(string.Format(Strings.LogForRetryGetProductByInterval, waittimes));

                                // The request is not repeated after the wait. The empty result is
                                // returned and any retry is left to the caller.
                                return string.Empty;
                            }
                        }

                        if (response.Result.IsSuccessStatusCode)
                        {
                            return response.Result.Content.ReadAsStringAsync()?.Result;
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                }
            }
            catch(Exception e)
            {
                // The same HResult split as in GetVerifyCode, but no GAHelpers report is sent for
                // product failures.
                if (e.HResult == -2146233088)
                {
                    AidedBase.LogProt?.Info(string.Format(Strings.CommnicationFailedByType, e.Message, e.HResult));
                }
                else
                {
                    AidedBase.LogProt?.Error(string.Format(Strings.LogForGetProductFailedByException, e.Message, e.HResult), e);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// 获取购买信息
        /// </summary>
        /// <param name="url"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public string GetBuyInformation(string url, string parameters = "")
        {
            bool isCompleted = false;
            string result_bargainjson = "";
            try
            {
                using (var client = new HttpClient())
                {
                    // This request carries an extra header beyond User-Agent, and both are set on
                    // the client before the request is created so that they are sent with it.
                    client.DefaultRequestHeaders.Add(Strings.BuyInformationHeaderKey, Strings.BuyInformationHeaderValue);
                    client.DefaultRequestHeaders.Add(Strings.UserAgentKey, Strings.UserAgentValue);

                    //如果有参数传参
                    if (!string.IsNullOrEmpty(parameters))
                    {
                        url = url + parameters;
                    }

                    using (var requestMessage = new
                       HttpRequestMessage(HttpMethod.Get, url))
                    {
                        //发送请求和响应
                        var response = client.SendAsync(requestMessage,
                            HttpCompletionOption.ResponseContentRead);

                        // This uses the same 15000 ms bounded wait as GetVerifyCode, so a timeout
                        // returns the timeout marker rather than an empty string.
                        isCompleted = response.Wait(15000);

                        if (isCompleted == true)
                        {
                            if (response.Result.IsSuccessStatusCode)
                            {
                                result_bargainjson = response.Result.Content.ReadAsStringAsync()?.Result;
                            }
                            else
                            {
                                result_bargainjson = string.Empty;
                            }
                        }
                        else
                        {
                            AidedBase.LogProt?.Info(Strings.LogForGetBuyInformationTimeOut);
                            result_bargainjson = Strings.CommunicationTimeOutResult;
                        }
                    }
                }
            }
            catch (Exception xp)
            {
                if (xp.HResult == -2146233088)
                {
                    AidedBase.LogProt?.Info(string.Format(Strings.CommnicationFailedByType, xp.Message, xp.HResult));
                }
                else
                {
                    AidedBase.LogProt?.Error(string.Format(Strings.LogForGetBuyInformationFailedByException, xp.Message, xp.HResult), xp);
                }

                // Failures here are reported to GAHelpers under the pay-submit reason rather than
                // the verify-code one.
                GAHelpers.GAPaySubmitFailedReason(string.Format(Strings.CommunicationFailedByHResult, xp.HResult));
                result_bargainjson = string.Empty;
            }
            return result_bargainjson;
        }

        /// <summary>
        /// 获取订单详情
        /// </summary>
        /// <param name="url"></param>
        /// <param name="token"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public string GetPayYesOrderDetail(string url, string token, string parameters = "")
        {
            try
            {
                using (var client = new HttpClient())
                {
                    //设置通信超时时间
                    client.Timeout = new TimeSpan(0, 0, 15);

                    //设置token
                    client.DefaultRequestHeaders.Add(Strings.TokenKey, token);

                    //设置User-Agent
                    client.DefaultRequestHeaders.Add(Strings.UserAgentKey, Strings.UserAgentValue);

                    //如果有参数传参
                    if (!string.IsNullOrEmpty(parameters))
                    {
                        url += parameters;
                    }

                    using (var requestMessage = new
                     HttpRequestMessage(HttpMethod.Get, url))
                    {
                        //发送请求和响应
                        var response = client.SendAsync(requestMessage,
                            HttpCompletionOption.ResponseContentRead);

                        // The wait has no limit here and relies on client.Timeout to end it after
                        // 15 seconds.
                        response.Wait();

                        if (response.Result.IsSuccessStatusCode)
                        {
                            return response.Result.Content.ReadAsStringAsync()?.Result;
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Two HResult values are logged at Info, the second with the timeout message,
                // while all other failures go to Error with the exception attached. Every branch
                // returns an empty string.
                if (e.HResult == -2146233088)
                {
                    AidedBase.LogProt?.Info(string.Format(Strings.CommnicationFailedByType, e.Message, e.HResult));
                }
                else if (e.HResult == -2146233040)
                {
                    AidedBase.LogProt?.Info(string.Format(Strings.CommunicationTimeOutByException, e.Message, e.HResult));
                }
                else
                {
                    AidedBase.LogProt?.Error(string.Format(Strings.LogForPayFailedByException, e.Message, e.HResult), e);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// 获取购买访问量
        /// </summary>
        /// <param name="url"></param>
        public void GetBuyShowCount(string url)
        {
            // The request runs on a thread-pool task that is not stored or returned, so the method
            // returns at once and the caller cannot observe completion, the response or any error.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var client = new HttpClient())
                    {
                        client.Timeout = new TimeSpan(0, 0, 15);

                        client.DefaultRequestHeaders.Add(Strings.UserAgentKey, Strings.UserAgentValue);

                        using (var requestMessage = new
                         HttpRequestMessage(HttpMethod.Get, url))
                        {
                            // The response is ignored, so any status counts the same. Wait keeps
                            // the client and request alive until the send finishes, before they
                            // are disposed.
                            client.SendAsync(requestMessage).Wait();
                        }
                    }
                }
                catch (Exception e)
                {
                    // Every exception is logged at Info, and any HResult other than the first is
                    // logged with the timeout message, so nothing propagates out of the background
                    // task.
                    if (e.HResult == -2146233088)
                    {
                        AidedBase.LogProt?.Info(string.Format(Strings.CommnicationFailedByType, e.Message, e.HResult));
                    }
                    else
                    {
                        AidedBase.LogProt?.Info(string.Format(Strings.CommunicationTimeOutByException, e.Message, e.HResult));
                    }

                    return;
                }
            });
        }
    }
}
