/*
 * Builds a request URL from a static base address, a product id and the running executable's
 * product version, then passes it to HttpHelperBase.GetBuyShowCount. InitServer calls
 * GetServerUrl, which calls GetAppVersion. BuyCountuRL must be set before InitServer runs, or no
 * request is sent. Failures are logged through AidedBase.LogProt and not rethrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using IxdeNia.Helpers.Context;
using TS.Base;

namespace IxdeNia.Services
{
    public class BuyShowCountServer
    {
        internal static string ProducterNmae { get; set; }
        /// <summary>
        /// Base address for the request; while it is null or empty, GetServerUrl returns an empty
        /// string and InitServer sends nothing.
        /// </summary>
        internal static string BuyCountuRL { get; set; }

        internal static void InitServer(int pid)
        {
            try
            {
                var url = GetServerUrl(pid);
                // An empty url means the version or base address was missing, or the lookup threw.
                if (string.IsNullOrEmpty(url)==false) 
                {
                    new HttpHelperBase().GetBuyShowCount(url);
                }
                
            }
            catch (Exception ex)
            {
                AidedBase.LogProt?.Error("BuyShowCount PayUrl Exception:URL get failed", ex);
            }
        }

        private static string GetServerUrl(int pid)
        {
            var url = string.Empty;
            try
            {
                var appVersion = GetAppVersion();

                if (!string.IsNullOrEmpty(appVersion) && !string.IsNullOrEmpty(BuyCountuRL))
                {
                    // Example: base "B", pid 7 and version "1.2.3" give
                    // "B--7&PostBackURL=&tsatts=1.2.3", with PostBackURL always empty.
                    url = string.Format("{0}--{1}&PostBackURL={2}&tsatts={3}", BuyCountuRL, pid, "", appVersion);
                }
                // Logged whether or not the url was built, so a missing part shows up in the log.
                AidedBase.LogProt?.Info(string.Format("getSercerUrl url: parameter:[{0},{1},{2}]", appVersion, BuyCountuRL, pid));
            }
            catch (Exception ex)
            {
                AidedBase.LogProt?.Error("IxdeNia VersionService Exception:getServerwUrl get failed", ex);
            }
            return url;
        }

        private static string GetAppVersion()
        {
            var nodeFilePath = "";
            var appVersion = string.Empty;

            // This sits outside the try, so an exception here reaches the catch in GetServerUrl.
            nodeFilePath = Process.GetCurrentProcess().MainModule.FileName;

            try
            {
                if (File.Exists(nodeFilePath)) 
                {
                    var versionInfo = FileVersionInfo.GetVersionInfo(nodeFilePath);
                    // ProductVersion can be null, and GetServerUrl's IsNullOrEmpty check treats
                    // that like an empty version.
                    appVersion = versionInfo?.ProductVersion;
                }

            }
            catch (Exception ex)
            {
                AidedBase.LogProt?.Error("getAppVersion from NodeFilePath error:BuyShowCount HttpURL get Failed", ex);
            }
            
            return appVersion;
        }



    }
}
