/*
 * A single shared logger that appends timestamped lines to log\quote.log in the application
 * directory and creates the folder when needed.
 */
using System;
using System.IO;

namespace PublicLib
{
    /// <summary>
    /// 日志：每行带时间写入程序目录下 log\quote.log
    /// </summary>
    public class LogHelper
    {
        private static readonly LogHelper logger = new LogHelper();
        private static readonly object logLock = new object();

        public static LogHelper GetLogger()
        {
            return logger;
        }

        public void WriteLog(string message, Exception ex)
        {
            // Concatenation uses the exception's ToString, so message and stack trace go into one
            // entry; a null ex adds nothing after the space.
            WriteLog(message + " " + ex);
        }

        public void WriteLog(string message)
        {
            string dir = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log");
            // The static lock serialises writes from all threads so lines don't interleave.
            lock (logLock)
            {
                Directory.CreateDirectory(dir);
                File.AppendAllText(System.IO.Path.Combine(dir, "quote.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + message + Environment.NewLine);
            }
        }
    }
}
