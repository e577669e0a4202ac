/*
 * Requests a phone verification code for one phone number when an instance is created, and records
 * how that request turned out. GetInstance builds a new object. Its constructor prepares the
 * parameter dictionary and runs InitServer, which adds the phone number, builds the URL and query
 * string, sends them through HttpHelperBase.GetVerifyCode, and reads the status code and message
 * from the JSON reply. The success flag belongs to each instance, but the status code and message
 * are static, so each new instance overwrites what the previous one left. Failures are logged and
 * reported through GAHelpers rather than thrown.
 */
namespace IxdeNia.Services
{
    using IxdeNia.Helpers.Context;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using IxdeNia.Models;
    using System.Runtime.Remoting;
    using System;

    public class PhoneVerifyCodeServer
    {
        /// <summary>
        /// Passed to GetHttpUrlStitchCommon to form the request URL.
        /// </summary>
        private readonly string address = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(7690);

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so this is created fresh in the constructor and
        /// filled only by the single InitServer run.
        /// </summary>
        private Dictionary<string, string> _paramenter;

        /// <summary>
        /// True only when the reply's status code equals the one expected value checked in
        /// InitServer.
        /// </summary>
        private bool getVerifyCodeSuccess;
        public bool _getVerifyCodeSuccess
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return getVerifyCodeSuccess;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                getVerifyCodeSuccess = value;
            }
        }

        /// <summary>
        /// Static, so all instances share it and the latest InitServer run decides its value.
        /// </summary>
        private static string serverStatusCode = "";
        
        public static string _serverStatusCode
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return serverStatusCode;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                serverStatusCode = value;
            }
        }


        /// <summary>
        /// Static like the status code, so it holds the message from the most recent request only.
        /// </summary>
        private static string massage = "";
        
        public static string _massage
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return massage;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                massage = value;
            }
        }

        /// <summary>
        /// Each call sends a new request, because the constructor does the network work.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static PhoneVerifyCodeServer GetInstance(string phone)
        {
            return new PhoneVerifyCodeServer(phone);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private PhoneVerifyCodeServer(string phone)
        {
            // Must exist before InitServer, which adds the phone entry to it.
            _paramenter = new Dictionary<string, string>();
            InitServer(phone);
        }
        
        /// <summary>
        /// 初始化服务器
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitServer(string phone)
        {
            // Resetting first means a request that returns early or throws does not leave the
            // previous instance's static values behind.
            _getVerifyCodeSuccess = false;
            _serverStatusCode = "";
            _massage = "";

            try
            {
                var Log = IxdeNia.Helpers.Context.AidedBase.LogProt;

                if (Log != null)
                {
                    
                    Log.Info(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(7718));

                }
                
                string url = "";

                string param = "";

                string result = "";
                
                _paramenter.Add(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(6682), phone);

                url = IxdeNia.Helpers.Context.AidedBase.GetHttpUrlStitchCommon(address);

                param = IxdeNia.Helpers.Context.AidedBase.GetHttpPatamenter(_paramenter);

                result = new HttpHelperBase().GetVerifyCode(url, param);
                
                // This particular result is checked before the empty check and gets its own
                // message and analytics reason, though it shares the status code with the empty
                // case.
                if (result == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(6882))
                {
                    _getVerifyCodeSuccess = false;

                    _massage = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(6894);

                    _serverStatusCode = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(6004);
                    
                    IxdeNia.Helpers.Context.GAHelpers.GAReasonOfGetVerifCodeFailed(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(6918));

                    return;
                }

                // A null or empty reply sets the same status code as the case above, but a
                // different message and no analytics event.
                if (String.IsNullOrEmpty(result))
                {
                    _getVerifyCodeSuccess = false;

                    _massage = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(6846);

                    _serverStatusCode = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(6004);

                    return;
                }

                string statusCode = IxdeNia.Helpers.Context.AidedBase.ReadJsonObjectKey(result, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(6948));
                
                _serverStatusCode = statusCode;

                // A missing or empty status never equals the expected value, so it counts as
                // failure.
                _getVerifyCodeSuccess = statusCode == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(3148);

                // An empty status is also reported to analytics with its own reason, apart from
                // the generic failure report below.
                if(String.IsNullOrEmpty(statusCode))
                {
                    IxdeNia.Helpers.Context.GAHelpers.GAReasonOfGetVerifCodeFailed(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(1408));
                }

                var log2 = IxdeNia.Helpers.Context.AidedBase.LogProt;

                if(log2 != null)
                {
                    log2.Info(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(7774) + statusCode);
                }

                // The message is taken from the reply with one substring removed before it is
                // stored.
                _massage = IxdeNia.Helpers.Context.AidedBase.ReadJsonObjectKey(result, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(7046))
                    .Replace(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(7056), "");

                // The analytics reason has the status code appended, so each distinct server code
                // can be told apart.
                if (!_getVerifyCodeSuccess)
                {
                    IxdeNia.Helpers.Context.GAHelpers.GAReasonOfGetVerifCodeFailed(
                        vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(7030) + statusCode);

                    var log3 = IxdeNia.Helpers.Context.AidedBase.LogProt;

                    if (log3 != null)
                    {
                        log3.Info(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(7838) + _massage);
                    }
                }

            }
            catch (Exception ex)
            {
                var Log = IxdeNia.Helpers.Context.AidedBase.LogProt;

                if (Log != null)
                {
                    Log.Error(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(7906), ex);
                }
            }
        }
    }
}
