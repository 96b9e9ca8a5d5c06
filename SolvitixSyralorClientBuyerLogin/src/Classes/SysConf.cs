using JalbeBex.Model;
using JalbeBex.Util;
using System;
using System.Configuration;

namespace Solvitix.Syralor.Client.Buyer.Login.Classes
{
    /// <summary>
    /// The program's settings, read once from the appSettings of its App.config. EncyptKey and
    /// WinvestEncyptKey are kept encrypted with the password salt; the server addresses end in "/".
    /// </summary>
    public static class SysConf
    {
        public static string SysCode = Setting("SysCode");
        public static string SysName = Setting("SysName");
        public static bool IsTestMode = Convert.ToBoolean(Setting("IsTestMode", "false"));
        public static string EncyptKey = Setting("EncyptKey");
        /// <summary>
        /// Prod uses ApiServer/WinvestApiServer, Test and Local their own addresses.
        /// </summary>
        public static ExecEnvEnum ExecEnv = (ExecEnvEnum)Enum.Parse(typeof(ExecEnvEnum), Setting("ExecEnv", "Prod"));
        public static string ApiServer = Setting("ApiServer");
        public static string TestApiServer = Setting("TestApiServer");
        public static string LocalApiServer = Setting("LocalApiServer");
        public static string WinvestApiServer = Setting("WinvestApiServer");
        public static string TestWinvestApiServer = Setting("TestWinvestApiServer");
        public static string LocalWinvestApiServer = Setting("LocalWinvestApiServer");
        public static string WinvestEncyptKey = Setting("WinvestEncyptKey");
        public static string LogOutputPath = Setting("LogOutputPath");
        /// <summary>
        /// The packaged client program that is downloaded and started.
        /// </summary>
        public static string ProjectCode = Setting("ProjectCode");
        public static string TelegramTokenMars = Setting("TelegramTokenMars");
        public static string TelegramChatId = Setting("TelegramChatId");

        static SysConf()
        {
            LogUtil.TelegramApiUrl = Setting("TelegramApiUrl", LogUtil.TelegramApiUrl);
        }

        static string Setting(string name, string defaultValue = "")
        {
            return ConfigurationManager.AppSettings[name] ?? defaultValue;
        }
    }
}
