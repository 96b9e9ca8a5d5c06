using System.Net;
using System.Net.Sockets;
using JalbeBex.DB;
using JalbeBex.Model;
using JalbeBex.Network;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json.Linq;
using Solvitix.Syralor.Shared.Base;
using Xunit;

namespace Tests.Shared
{
    /// <summary>
    /// ProjectBase over the appSettings.json and projectSettings.json that 004 ships (copied next
    /// to the test assembly).
    /// </summary>
    public class ProjectBaseTests
    {
        /// <summary>
        /// A DBManager that records Commit and Rollback instead of touching a database.
        /// </summary>
        private class ObservedDbManager : DBManager
        {
            public List<string> Calls = new List<string>();
            public string RollbackError;

            public ObservedDbManager() : base(null)
            {
            }

            public override void Commit()
            {
                Calls.Add("Commit");
            }

            public override void Rollback()
            {
                Calls.Add("Rollback");
                if (RollbackError != null)
                {
                    throw new Exception(RollbackError);
                }
            }
        }

        private static ProjectBase InitWithObservedDb(out ObservedDbManager db)
        {
            ProjectBase project = new ProjectBase();
            project.OnInitSystem("Tests", "127.0.0.1", "");
            project.logUtil.LogOutputPath = Path.Combine(Path.GetTempPath(), "SharedTests-" + Guid.NewGuid().ToString("N"));
            db = new ObservedDbManager();
            project.dbManager = db;
            return project;
        }

        private static IConfiguration ShippedWith(string file, string key, string value)
        {
            return new ConfigurationBuilder()
                .AddJsonFile(file)
                .AddInMemoryCollection(new Dictionary<string, string> { [key] = value })
                .Build();
        }

        [Fact]
        public void OnInitSystem_ReadsShippedSettings()
        {
            ProjectBase project = new ProjectBase();
            project.OnInitSystem("Tests", "127.0.0.1", "");

            Assert.Equal("Syralor", project.SysCode);
            Assert.Equal("Test", project.ExeEnv);
            Assert.False(project.IsTestMode);
            Assert.Equal("SyralorDevKey", project.EncyptKey);
            Assert.Equal("Server=127.0.0.1;Database=SyralorTest;User Id=syralor;Password=SyralorDevDb#1;", project.dbConnStr);
            Assert.NotNull(project.dbManager);
            Assert.Equal("Syralor;", project.appCache.IdNameStart);
            Assert.Same(project.dbManager, project.businessSetting.dbManager);
            Assert.Same(project.appCache, project.businessSetting.appCache);
            Assert.Equal("Sequence", project.businessSetting.SequenceTableName);
            Assert.Equal(new[] { "SequenceName", "SequenceValue" }, project.businessSetting.SequenceColumns);
            Assert.Equal("ColumnDefine", project.businessSetting.ColumnDefineTableName);
        }

        [Theory]
        [InlineData("Prod", "Database=Syralor;")]
        [InlineData("Local", "Database=SyralorTest;")]
        public void OnInitSystem_PicksConnectionByExeEnv(string exeEnv, string database)
        {
            ProjectBase project = new ProjectBase { appConfig = ShippedWith("appSettings.json", "ExeEnv", exeEnv) };
            project.OnInitSystem("Tests", "", "");

            Assert.Contains(database, project.dbConnStr);
            Assert.Contains("Password=SyralorDevDb#1;", project.dbConnStr);
        }

        [Theory]
        [InlineData("Uat")]
        [InlineData("")]
        public void OnInitSystem_RefusesUnknownExeEnv(string exeEnv)
        {
            ProjectBase project = new ProjectBase { appConfig = ShippedWith("appSettings.json", "ExeEnv", exeEnv) };

            Exception ex = Assert.Throws<Exception>(() => project.OnInitSystem("Tests", "", ""));
            Assert.Equal("ExeEnv 設定錯誤: " + exeEnv, ex.Message);
        }

        [Theory]
        [InlineData("Test", "http://127.0.0.1:5101/")]
        [InlineData("Local", "http://127.0.0.1:5102/")]
        [InlineData("Prod", "http://127.0.0.1:5100/")]
        public void OnInitProject_ChoosesWinvestAddressByExeEnv(string exeEnv, string url)
        {
            ProjectBase project = new ProjectBase { ExeEnv = exeEnv };
            project.OnInitProject();

            Assert.Equal(url, project.WinvestWebApi);
            Assert.Equal("WinvestDevKey", project.WinvestEncyptKey);
        }

        [Theory]
        [InlineData("Violation of PRIMARY KEY constraint 'PK_Aut01'.", "新增資料重覆")]
        [InlineData("Violation of UNIQUE KEY constraint 'UQ_Aut01'.", "新增資料重覆")]
        [InlineData("The INSERT statement conflicted with the FOREIGN KEY constraint \"FK_Aut11\".", "相關連資料未先建立")]
        [InlineData("The DELETE statement conflicted with the REFERENCE constraint \"FK_Aut11\".", "該資料已被使用，不可異動")]
        public void OnException_GivesFriendlyTextForConstraints(string sqlError, string expected)
        {
            ProjectBase project = InitWithObservedDb(out ObservedDbManager db);

            string msg = project.OnException(new ExceptionModel { Ex = new Exception(sqlError) });

            Assert.Equal(expected, msg);
            Assert.Empty(project.queLineError);
            Assert.Equal(new[] { "Rollback" }, db.Calls);
        }

        [Theory]
        [InlineData("讀取序列化路徑錯誤")]
        [InlineData("必須設定環境變數 X")]
        public void OnException_RethrowsInitError(string error)
        {
            ProjectBase project = InitWithObservedDb(out _);

            Exception ex = Assert.Throws<Exception>(() => project.OnException(new ExceptionModel { Ex = new Exception(error) }));
            Assert.Equal("系統初始化錯誤，請先執行 Init", ex.Message);
        }

        [Fact]
        public void OnException_OtherErrorIsLoggedAndQueued_AndNotCommitted()
        {
            ProjectBase project = InitWithObservedDb(out ObservedDbManager db);
            ExceptionModel exModel = new ExceptionModel { Action = "SaveOrder", UserId = "7", Ex = new InvalidOperationException("boom") };

            string msg = project.OnException(exModel);
            project.OnServiceExecuted();

            Assert.Equal("SaveOrder\nboom", msg);
            Assert.Equal(msg, exModel.Message);
            string report = Assert.Single(project.queLineError);
            Assert.Contains("UserId: 7", report);
            Assert.Contains("Host IP: 127.0.0.1", report);
            Assert.Contains("Exception.Type: InvalidOperationException", report);
            Assert.Equal(new[] { "Rollback" }, db.Calls);
            Assert.False(project.isError);
            string log = File.ReadAllText(Directory.GetFiles(project.logUtil.LogOutputPath).Single());
            Assert.Contains("Exception.Message: SaveOrder\nboom", log.Replace("\r", ""));
        }

        [Fact]
        public void OnException_ReportsAFailedRollback()
        {
            ProjectBase project = InitWithObservedDb(out ObservedDbManager db);
            db.RollbackError = "connection lost";

            string msg = project.OnException(new ExceptionModel { Ex = new Exception("boom") });

            Assert.Equal("\nRollback Exception: connection lost；boom", msg);
            Assert.Single(project.queLineError);
        }

        [Fact]
        public void OnServiceExecuted_CommitsWithoutError()
        {
            ProjectBase project = InitWithObservedDb(out ObservedDbManager db);

            project.OnServiceExecuted();

            Assert.Equal(new[] { "Commit" }, db.Calls);
        }

        [Theory]
        [InlineData(false, 2)]
        [InlineData(true, 0)]
        public void OnWebExecuted_PostsQueuedReportsUnlessTestMode(bool testMode, int posts)
        {
            using (WinvestListener winvest = new WinvestListener())
            {
                ProjectBase project = InitWithObservedDb(out ObservedDbManager db);
                project.OnInitProject();
                project.WinvestWebApi = winvest.Url;
                project.IsTestMode = testMode;
                project.OnException(new ExceptionModel { Ex = new Exception("boom") });
                project.queLineOperation.Enqueue("user 7 saved settings");

                project.OnWebExecuted();

                Assert.DoesNotContain("Commit", db.Calls);
                Assert.Equal(posts, winvest.Posts.Count);
                if (posts > 0)
                {
                    Assert.All(winvest.Posts, p => Assert.Equal("/Api/LogSysStackTrace", p.Key));
                    Assert.All(winvest.Posts, p => Assert.Equal("Syralor", (string)p.Value["SysCode"]));
                    Assert.All(winvest.Posts, p => Assert.Equal("", WebApiUtil.ValidToken((string)p.Value["Token"], "WinvestDevKey")));
                    Assert.Equal(new[] { "Error", "SolvitixOperation" }, winvest.Posts.Select(p => (string)p.Value["NotifyType"]));
                    Assert.Contains("Exception.Message: boom", (string)winvest.Posts[0].Value["StackTrace"]);
                    Assert.Equal("user 7 saved settings", (string)winvest.Posts[1].Value["StackTrace"]);
                    Assert.Empty(project.queLineError);
                }
            }
        }

        /// <summary>
        /// Receives the posts on a free loopback port and answers each with an empty JSON object.
        /// </summary>
        private sealed class WinvestListener : IDisposable
        {
            public readonly string Url;
            public readonly List<KeyValuePair<string, JObject>> Posts = new List<KeyValuePair<string, JObject>>();
            private readonly HttpListener listener = new HttpListener();

            public WinvestListener()
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                Url = "http://127.0.0.1:" + port + "/";
                listener.Prefixes.Add(Url);
                listener.Start();
                Task.Run(Serve);
            }

            private async Task Serve()
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try
                    {
                        ctx = await listener.GetContextAsync();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    using (StreamReader reader = new StreamReader(ctx.Request.InputStream))
                    {
                        lock (Posts)
                        {
                            Posts.Add(new KeyValuePair<string, JObject>(ctx.Request.Url.AbsolutePath, JObject.Parse(reader.ReadToEnd())));
                        }
                    }
                    byte[] reply = System.Text.Encoding.UTF8.GetBytes("{}");
                    ctx.Response.ContentType = "application/json";
                    ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                    ctx.Response.Close();
                }
            }

            public void Dispose()
            {
                listener.Close();
            }
        }
    }
}
