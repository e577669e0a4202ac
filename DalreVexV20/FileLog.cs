/*
 * Appends each log and analytics message as one time-stamped line to DalreVexV20.log, in a Log
 * folder beside the program.
 */
using System;
using System.IO;
using TS.Base;

namespace DalreVexV20
{
    /// <summary>
    /// 日志写到程序旁的 Log 文件夹，GA 统计也记在其中
    /// </summary>
    internal class FileLog : ILogBase, IGABase
    {
        /// <summary>
        /// App hands this path to CommonUrlAction.CompressLog.
        /// </summary>
        internal static readonly string Folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");

        private static readonly object Sync = new object();

        public void Log(string msg)
        {
            // The lock is static, so appends from every instance and thread in this process are
            // written one at a time and lines do not interleave.
            lock (Sync)
            {
                // An IOException from creating the folder or appending drops that line. Other
                // exception types pass through to the caller.
                try
                {
                    Directory.CreateDirectory(Folder);
                    File.AppendAllText(Path.Combine(Folder, "DalreVexV20.log"), $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {msg}{Environment.NewLine}");
                }
                catch (IOException)
                {
                }
            }
        }

        public void Log(object obj) => Log(Convert.ToString(obj));

        /// <summary>
        /// Formats only when args are given, so Info("{0}") with no args writes "{0}" literally.
        /// </summary>
        public void Info(string format, params object[] args) => Log(args == null || args.Length == 0 ? format : string.Format(format, args));

        public void Error(string msg, Exception ex) => Log(msg + " " + ex);

        /// <summary>
        /// Only category, action and label are written; the product type, accounts and flag are
        /// dropped.
        /// </summary>
        public void SendGAReport(int productType, string gaAccount, string gaAccountKey, string category, string action, string label, bool flag) => Log($"GA {category} {action} {label}");
    }
}
