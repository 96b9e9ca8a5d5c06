using System.Diagnostics;
using JalbeBex.Form;
using JalbeBex.Network;
using JalbeBex.Setting;
using JalbeBex.Util;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Solvitix.Syralor.Shared.Base;
using Solvitix.Syralor.Shared.Model.Api;
using Tests.Hub;
using Xunit;

namespace Tests.Db
{
    [CollectionDefinition("Db")]
    public class DbCollection : ICollectionFixture<DbFixture>
    {
    }

    /// <summary>
    /// Starts the WebApiServer stand-in under mono on a free loopback port with a fresh database,
    /// and joins a BusinessSetting to it through WebApiDbManager as a caller of 004 does, with the
    /// EncyptKey of the appSettings.json that 004 ships.
    /// </summary>
    public class DbFixture : IDisposable
    {
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "DbTests-" + Guid.NewGuid().ToString("N"));
        public readonly string Url = "http://127.0.0.1:" + HubFixture.FreePort() + "/";
        public readonly string EncyptKey;
        public readonly BusinessSetting Setting;
        readonly Process server;

        public DbFixture()
        {
            Directory.CreateDirectory(Dir);
            string shipped = new ConfigurationBuilder().AddJsonFile(Path.Combine(Bin, "appSettings.json")).Build()["EncyptKey"];
            EncyptKey = SecurityUtil.Decode3DES(shipped, "w");
            server = StartServer("WebApiServer.exe", $"--url {Url} --db \"{Dir}/db.sqlite\" --records \"{Dir}/records.jsonl\" --key {shipped}");
            Setting = NewSetting("tester", EncyptKey);
        }

        /// <summary>
        /// What a caller hands the business classes: its logger, the cache and a WebApiDbManager.
        /// </summary>
        public BusinessSetting NewSetting(string loginUser, string encyptKey)
        {
            LogUtil logUtil = new LogUtil("DbTests", Path.Combine(Dir, "Log"), "DbTests", "127.0.0.1", "");
            logUtil.LoginUser = loginUser;
            logUtil.FunctionName = "DbTests";
            return new BusinessSetting
            {
                logUtil = logUtil,
                appCache = new AppCache(logUtil),
                dbManager = new WebApiDbManager(logUtil) { DbGatewayUrl = Url, EncyptKey = encyptKey }
            };
        }

        /// <summary>
        /// Puts in rows of the tables that no business class inserts into, straight through the
        /// gateway: the SQL once for each parameter bag.
        /// </summary>
        public void Execute(string sql, params object[] rows)
        {
            foreach (object param in rows)
            {
                var result = WebApiUtil.CallPostModel<WebApiModel.ExecuteSqlOut>(Url + "Api/ExecuteSql", new WebApiModel.ExecuteSqlIn
                {
                    sql = sql,
                    sParam = JsonConvert.SerializeObject(param),
                    Token = SecurityUtil.Encode3DES(DateUtil.GetNowDateTime(), EncyptKey)
                });
                Assert.Equal("", result.errMsg);
            }
        }

        /// <summary>
        /// What the stand-in recorded from Api/LogSysStackTrace and Telegram sendMessage in the
        /// records.jsonl of dir.
        /// </summary>
        public static List<Dictionary<string, string>> Records(string dir, string endpoint)
        {
            string path = Path.Combine(dir, "records.jsonl");
            return !File.Exists(path) ? new List<Dictionary<string, string>>() : File.ReadAllLines(path)
                .Select(JsonConvert.DeserializeObject<Dictionary<string, string>>).Where(r => r["Endpoint"] == endpoint).ToList();
        }

        /// <summary>
        /// Starts a stand-in exe beside the tests under mono with args, and waits until it
        /// listens (its first line).
        /// </summary>
        public static Process StartServer(string exe, string args)
        {
            Process server = new Process
            {
                StartInfo = new ProcessStartInfo("mono", $"\"{Path.Combine(Bin, exe)}\" {args}")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                }
            };
            ManualResetEventSlim listening = new ManualResetEventSlim();
            server.OutputDataReceived += (s, e) => listening.Set();
            server.Start();
            server.BeginOutputReadLine();
            if (!listening.Wait(TimeSpan.FromSeconds(20)) || server.HasExited)
            {
                StopServer(server);
                throw new InvalidOperationException(exe + " did not start with " + args);
            }
            return server;
        }

        public static void StopServer(Process server)
        {
            try
            {
                if (!server.HasExited) server.Kill();
            }
            catch (InvalidOperationException) { }
            server.Dispose();
        }

        public void Dispose()
        {
            StopServer(server);
            Directory.Delete(Dir, true);
        }
    }
}
