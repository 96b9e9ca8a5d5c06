using System.Diagnostics;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text;

namespace JalbeBex.Util
{
    /// <summary>
    /// Collects one run's log in memory; OutputLog writes it to LogOutputPath when the run asked for
    /// it (IsLog, set on errors), encrypted line by line with encyptKey when LogOutputEncode is set.
    /// </summary>
    public class LogUtil
    {
        /// <summary>
        /// Base address of the Telegram Bot API; a setting may point it elsewhere.
        /// </summary>
        public static string TelegramApiUrl = "https://api.telegram.org/";

        public string SysCode;
        public string LogOutputPath;
        public string HostIp;
        public string Browser;
        public bool LogOutputEncode = false;
        public bool IsLog = false;
        /// <summary>
        /// The decrypted key.
        /// </summary>
        public string encyptKey = "";
        public string LoginUser = "";
        public string FunctionName = "";
        private readonly StringBuilder sbLog = new StringBuilder();

        public LogUtil(string sysCode, string logOutputPath, string entryFileName, string hostIp, string browser)
        {
            SysCode = sysCode;
            LogOutputPath = logOutputPath;
            FunctionName = entryFileName;
            HostIp = hostIp;
            Browser = browser;
        }

        public void Append(string msg)
        {
            AppendLine("INFO", msg);
        }

        public void AppendErr(string msg)
        {
            AppendLine("ERROR", msg);
        }

        public void AppendMethod(string methodName)
        {
            AppendLine("METHOD", methodName);
        }

        private void AppendLine(string kind, string msg)
        {
            lock (sbLog)
            {
                sbLog.AppendLine(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff") + " [" + kind + "] " + msg);
            }
        }

        /// <summary>
        /// Writes and clears the collected log; without IsLog or a path it is only cleared.
        /// </summary>
        public void OutputLog()
        {
            string text;
            lock (sbLog)
            {
                text = sbLog.ToString();
                sbLog.Length = 0;
            }
            if (!IsLog || LogOutputPath == "" || text == "")
            {
                return;
            }
            if (LogOutputEncode)
            {
                text = string.Join(Environment.NewLine, text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Select(l => SecurityUtil.Encode3DES(l, encyptKey))) + Environment.NewLine;
            }
            Directory.CreateDirectory(LogOutputPath);
            System.IO.File.AppendAllText(Path.Combine(LogOutputPath, SysCode + "_" + DateTime.Now.ToString("yyyyMMdd") + ".log"), text, Encoding.UTF8);
            IsLog = false;
        }

        /// <summary>
        /// The name of the calling method.
        /// </summary>
        public string GetCurrentMethodName([CallerMemberName] string methodName = "")
        {
            return methodName;
        }

        /// <summary>
        /// "Class.Method" of the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetCurrentClassNameMethodName()
        {
            var method = new StackFrame(1).GetMethod();
            return method.DeclaringType?.FullName + "." + method.Name;
        }

        /// <summary>
        /// Posts the message to the chat through the Telegram Bot API; a failure is returned as
        /// false, never thrown.
        /// </summary>
        public static bool TelegramNotify(string message, string botToken, string chatId)
        {
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) })
                {
                    var content = new FormUrlEncodedContent(new Dictionary<string, string> { { "chat_id", chatId }, { "text", message } });
                    return client.PostAsync(TelegramApiUrl + "bot" + botToken + "/sendMessage", content).Result.IsSuccessStatusCode;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
