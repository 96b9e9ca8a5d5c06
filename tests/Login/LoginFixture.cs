using System.Configuration;
using System.Diagnostics;
using JalbeBex.Form;
using JalbeBex.Model;
using JalbeBex.Setting;
using JalbeBex.Util;
using Newtonsoft.Json;
using Solvitix.Syralor.Client.Buyer.Login.Classes;
using Solvitix.Syralor.Shared.Base;
using Solvitix.Syralor.Shared.Business.Aut;
using Solvitix.Syralor.Shared.Business.Order;
using Solvitix.Syralor.Shared.Model.Table;
using Tests.Broker;
using Tests.Db;
using Tests.Hub;
using Xunit;

namespace Tests.Login
{
    /// <summary>
    /// Alone, after the other tests: the form sets process-wide statics (SysConf, UserProfile,
    /// the broker stand-in's data path) and writes its cache file in the current directory.
    /// </summary>
    [CollectionDefinition("Login", DisableParallelization = true)]
    public class LoginCollection : ICollectionFixture<LoginFixture>
    {
    }

    /// <summary>
    /// Starts the WebApiServer stand-in under mono on a free loopback port, with its own database,
    /// login data and records files, and puts in, through 004's business classes, one member (the
    /// broker stand-in's user) with an active subscription for its futures account and an ended
    /// one for another account.
    /// </summary>
    public class LoginFixture : IDisposable
    {
        public const string UserId = "101";
        public const string EndedAcct = "F0209999999";
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string ExePath = Path.Combine(Bin, "Solvitix.Syralor.Client.Buyer.Login.exe");
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "LoginTests-" + Guid.NewGuid().ToString("N"));
        public readonly string Url = "http://127.0.0.1:" + HubFixture.FreePort() + "/";
        /// <summary>
        /// The program's shipped appSettings, and its EncyptKey decrypted.
        /// </summary>
        public readonly KeyValueConfigurationCollection Shipped = ConfigurationManager.OpenExeConfiguration(ExePath).AppSettings.Settings;
        public readonly string Key;
        public readonly DateTime UseEndTime = DateTime.Today.AddDays(30).AddHours(18);
        readonly Process server;

        public LoginFixture()
        {
            Directory.CreateDirectory(Dir);
            Key = SecurityUtil.Decode3DES(Shipped["EncyptKey"].Value, "w");
            SetLoginVersion("1.0.0.0");
            server = DbFixture.StartServer("WebApiServer.exe", $"--url {Url} --db \"{Dir}/db.sqlite\" --logindata \"{Dir}/LoginData.json\" --records \"{Dir}/records.jsonl\""
                + $" --key {Shipped["EncyptKey"].Value} --winvestkey {Shipped["WinvestEncyptKey"].Value} --telegramtoken {Shipped["TelegramTokenMars"].Value}");
            LogUtil log = new LogUtil("LoginTests", Path.Combine(Dir, "Log"), "LoginTests", "127.0.0.1", "");
            BusinessSetting setting = new BusinessSetting { logUtil = log, appCache = new AppCache(log), dbManager = new WebApiDbManager(log) { DbGatewayUrl = Url, EncyptKey = Key } };
            new MemberBusiness(setting).InsertAut01(new Aut01Entity { UserId = 101, UserLoginId = StandIn.UserId });
            OrderBusiness orders = new OrderBusiness(setting);
            orders.InsertOrder01(new Order01Entity { OrderId = "O1", UserId = 101, FutureAcct = StandIn.FutOptAccount, TradeFunction = "Buyer", UseStartTime = DateTime.Now.AddDays(-1), UseEndTime = UseEndTime });
            orders.InsertOrder01(new Order01Entity { OrderId = "O2", UserId = 101, FutureAcct = EndedAcct, TradeFunction = "Buyer", UseStartTime = DateTime.Now.AddDays(-60), UseEndTime = DateTime.Now.AddMinutes(-1) });
            LogUtil.TelegramApiUrl = Url;
        }

        /// <summary>
        /// The login program's version that Api/GetLoginVersion answers for Buyer.
        /// </summary>
        public void SetLoginVersion(string version)
        {
            File.WriteAllText(Path.Combine(Dir, "LoginData.json"), JsonConvert.SerializeObject(new { LoginVersion = new { Buyer = version }, ForcedUpdate = new string[0] }));
        }

        /// <summary>
        /// Points the program's settings at the stand-in for one test (its own SysCode, so its own
        /// cache file and records) and clears the member of the previous one.
        /// </summary>
        public void Configure(string sysCode, bool isTestMode = true, string projectCode = null)
        {
            SysConf.SysCode = sysCode;
            SysConf.SysName = sysCode;
            SysConf.IsTestMode = isTestMode;
            SysConf.EncyptKey = Shipped["EncyptKey"].Value;
            SysConf.WinvestEncyptKey = Shipped["WinvestEncyptKey"].Value;
            SysConf.ExecEnv = ExecEnvEnum.Local;
            SysConf.LocalApiServer = Url;
            SysConf.LocalWinvestApiServer = Url;
            SysConf.LogOutputPath = Path.Combine(Dir, "Log");
            SysConf.ProjectCode = projectCode ?? Shipped["ProjectCode"].Value;
            SysConf.TelegramTokenMars = Shipped["TelegramTokenMars"].Value;
            SysConf.TelegramChatId = "42";
            foreach (var field in typeof(UserProfile).GetFields())
            {
                field.SetValue(null, "");
            }
            File.Delete(sysCode + "_Login.cache");
        }

        /// <summary>
        /// A start token as the login program hands it on: the 9 fields, the first the time.
        /// </summary>
        public string StartToken(DateTime time, string userId, string loginId, string futureAcct)
        {
            return SecurityUtil.Encode3DES(string.Join("|", time.ToString("yyyy/MM/dd HH:mm:ss"), userId, loginId, StandIn.Password,
                StandIn.CaPath, StandIn.CaPassword, futureAcct, UseEndTime.ToString("yyyy/MM/dd"), "Buyer"), Key);
        }

        /// <summary>
        /// What the stand-in recorded from Api/LogSysStackTrace and Telegram sendMessage.
        /// </summary>
        public List<Dictionary<string, string>> Records(string endpoint)
        {
            return DbFixture.Records(Dir, endpoint);
        }

        public void Dispose()
        {
            DbFixture.StopServer(server);
            foreach (string cache in Directory.GetFiles(".", "Login*_Login.cache"))
            {
                File.Delete(cache);
            }
            try
            {
                Directory.Delete(Dir, true);
            }
            catch (IOException) { }
        }
    }
}
