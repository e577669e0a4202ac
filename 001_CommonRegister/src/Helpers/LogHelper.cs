/*
 * A static logging facade forwards text and objects to one ILogBase set through InitLogger, and
 * every write does nothing until that call because of the null-conditional calls. The error and
 * exception writers drop a repeat of the same text within one minute, keeping the last text and
 * time in static fields. Exceptions thrown while logging are caught and discarded.
 */
using System;
using TS.Base;

namespace CommonRegister.Helpers
{
    internal class LogHelper
    {
        #region static
        private static ILogBase _logger = null;
        /// <summary>
        /// 测试调试开关
        /// </summary> 
        public static bool IsLogTest { get; set; } = false;
        public static void InitLogger(ILogBase logger)
        {
            _logger = logger;
        }
        public static void WriteLog(string format, params object[] paras)
        {
            try
            {
                // A text given without arguments is logged as it is, braces included. A format that
                // does not match its arguments throws here and the message is dropped silently.
                var logMsg = paras.Length == 0 ? format : string.Format(format, paras);
                _logger?.Log(logMsg);
            }
            catch (Exception ex)
            {
            }
        }
        public static void WriteLog(string logMsg)
        {
            try
            {
                _logger?.Log(logMsg);
            }
            catch (Exception ex)
            {
            }
        }
        private static string _lastError = string.Empty;
        private static DateTime _lastErrorTime = DateTime.Now;
        public static void WriteErrorLog(string format, params object[] paras)
        {
            // Suppression is keyed on the format text, not the formatted message, so the same
            // format with new arguments is also dropped; for example, a repeat at 10:00:30 after
            // 10:00:00 is skipped, while one at 10:01:05 is logged and restarts the minute.
            if (_lastError == format && DateTime.Now < _lastErrorTime.AddMinutes(1))
            {
                return;
            }
            _lastError = format;
            _lastErrorTime = DateTime.Now;
            WriteLog("SameLogs:" + format, paras);
        }
        public static void WriteTime(string descprition)
        {
            // Timestamp lines are written only while the test switch is on.
            if (!IsLogTest) return;
            WriteLog(descprition + "=" + DateTime.Now.ToString("HH:mm:ss.fff"));
        }
        private static string _lastException = string.Empty;
        private static DateTime lastExceptionTime = DateTime.Now;
        public static void WriteExceptionLog(string format, Exception exception)
        {
            try
            {
                var msg = exception.Message;
                if (_lastException == msg)
                {
                    // Repeats are matched by exception message alone, and with the test switch on
                    // every repeat is logged.
                    if (DateTime.Now < lastExceptionTime.AddMinutes(1) && !IsLogTest) return;
                }
                _lastException = msg;
                lastExceptionTime = DateTime.Now;
                _logger?.Error(":" + format, exception);
            }
            catch (Exception ex)
            {
            }
        }

        public static void WriteLog(object obj)
        {
            try
            {
                _logger?.Log(obj);
            }
            catch
            {
            }
        }
        #endregion
    }
}
