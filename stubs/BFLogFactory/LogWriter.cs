// Replacement for the BFLogFactory logging library, which can't be had here: only the members that
// XLCard calls, each appending one entry to a dated file named after the writer in a Log folder
// beside the running program.
using System;
using System.IO;
using System.Text;

namespace BFLogFactory
{
    /// <summary>
    /// 日志写入类
    /// </summary>
    public class LogWriter
    {
        /// <summary>
        /// 同一进程内的写入锁
        /// </summary>
        private static readonly object _lock = new object();
        /// <summary>
        /// 日志名称
        /// </summary>
        private string _name;

        /// <summary>
        /// 构造函数...
        /// </summary>
        /// <param name="name">日志名称</param>
        public LogWriter(string name)
        {
            _name = name;
        }

        /// <summary>
        /// 信息日志
        /// </summary>
        public void Info(string title, string request, string response)
        {
            Write("INFO", title, request, response, null);
        }

        /// <summary>
        /// 异常日志
        /// </summary>
        public void Error(string title, string request, string response, Exception ex)
        {
            Write("ERROR", title, request, response, ex);
        }

        private void Write(string level, string title, string request, string response, Exception ex)
        {
            DateTime now = DateTime.Now;
            StringBuilder entry = new StringBuilder();
            entry.AppendLine(now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + level + "] " + title);
            entry.AppendLine("request: " + request);
            entry.AppendLine("response: " + response);
            if (ex != null)
            {
                entry.AppendLine("exception: " + ex);
            }
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            string file = Path.Combine(dir, _name + "_" + now.ToString("yyyyMMdd") + ".log");
            lock (_lock)
            {
                Directory.CreateDirectory(dir);
                File.AppendAllText(file, entry.ToString(), Encoding.UTF8);
            }
        }
    }
}
