/*
 * Checks ProjectBase setup and error handling. OnInitSystem reads the JSON settings copied beside
 * the test assembly and picks a connection by ExeEnv, and OnInitProject picks WinvestWebApi the
 * same way. OnException turns an exception into a message, rolls back, and may queue a report.
 * Tests that watch transactions swap in ObservedDbManager after OnInitSystem, which fills
 * dbManager itself. OnWebExecuted posts queued reports to the DbFixture gateway URL. That
 * gateway's records are shared across the Db collection, so each test counts only its own.
 */
using JalbeBex.DB;
using JalbeBex.Model;
using Microsoft.Extensions.Configuration;
using Solvitix.Syralor.Shared.Base;
using Tests.Db;
using Xunit;

namespace Tests.Shared
{
    /// <summary>
    /// ProjectBase over the appSettings.json and projectSettings.json that 004 ships (copied next
    /// to the test assembly); its reports go to the WebApiServer stand-in of the Db collection.
    /// </summary>
    [Collection("Db")]
    public class ProjectBaseTests(DbFixture gateway)
    {
        /// <summary>
        /// A DBManager that records Commit and Rollback instead of touching a database.
        /// </summary>
        private class ObservedDbManager : DBManager
        {
            /// <summary>
            /// Records calls in order so tests can assert exactly one Rollback and no Commit.
            /// </summary>
            public List<string> Calls = new List<string>();
            /// <summary>
            /// When set, Rollback records the call first and then throws, which simulates a failed
            /// rollback.
            /// </summary>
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
            // Each project logs to a new temp directory of its own, so a later Single() finds
            // exactly one log file.
            project.logUtil.LogOutputPath = Path.Combine(Path.GetTempPath(), "SharedTests-" + Guid.NewGuid().ToString("N"));
            db = new ObservedDbManager();
            // This is assigned after OnInitSystem, since that call fills dbManager itself.
            project.dbManager = db;
            return project;
        }

        private static IConfiguration ShippedWith(string file, string key, string value)
        {
            // Later configuration sources override earlier ones, so the in-memory key replaces the
            // file's value while every other shipped setting stays.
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

            // These values come straight from the shipped JSON files; editing those files changes
            // what this test expects.
            Assert.Equal("Syralor", project.SysCode);
            Assert.Equal("Test", project.ExeEnv);
            Assert.False(project.IsTestMode);
            Assert.Equal("SyralorDevKey", project.EncyptKey);
            Assert.Equal("Server=127.0.0.1;Database=SyralorTest;User Id=syralor;Password=SyralorDevDb#1;", project.dbConnStr);
            Assert.NotNull(project.dbManager);
            Assert.Equal("Syralor;", project.appCache.IdNameStart);
            // Assert.Same proves businessSetting holds the very same instances, not equal copies.
            Assert.Same(project.dbManager, project.businessSetting.dbManager);
            Assert.Same(project.appCache, project.businessSetting.appCache);
            Assert.Equal("Sequence", project.businessSetting.SequenceTableName);
            Assert.Equal(new[] { "SequenceName", "SequenceValue" }, project.businessSetting.SequenceColumns);
            Assert.Equal("ColumnDefine", project.businessSetting.ColumnDefineTableName);
        }

        [Theory]
        [InlineData("Prod", "Database=Syralor;")]
        public void OnInitSystem_PicksConnectionByExeEnv(string exeEnv, string database)
        {
            // appConfig is assigned before OnInitSystem, and the test relies on that call using
            // it.
            ProjectBase project = new ProjectBase { appConfig = ShippedWith("appSettings.json", "ExeEnv", exeEnv) };
            project.OnInitSystem("Tests", "", "");

            // Only the database part differs by ExeEnv; the rest of the connection string is still
            // expected.
            Assert.Contains(database, project.dbConnStr);
            Assert.Contains("Password=SyralorDevDb#1;", project.dbConnStr);
        }

        [Theory]
        [InlineData("Uat")]
        public void OnInitSystem_RefusesUnknownExeEnv(string exeEnv)
        {
            ProjectBase project = new ProjectBase { appConfig = ShippedWith("appSettings.json", "ExeEnv", exeEnv) };

            // An ExeEnv with no matching connection throws a plain Exception whose message ends
            // with the rejected value.
            Exception ex = Assert.Throws<Exception>(() => project.OnInitSystem("Tests", "", ""));
            Assert.Equal("ExeEnv 設定錯誤: " + exeEnv, ex.Message);
        }

        [Theory]
        [InlineData("Test", "http://127.0.0.1:5101/")]
        [InlineData("Local", "http://127.0.0.1:5102/")]
        [InlineData("Prod", "http://127.0.0.1:5100/")]
        public void OnInitProject_ChoosesWinvestAddressByExeEnv(string exeEnv, string url)
        {
            // No OnInitSystem call precedes this; OnInitProject needs only ExeEnv, and each ExeEnv
            // maps to its own port.
            ProjectBase project = new ProjectBase { ExeEnv = exeEnv };
            project.OnInitProject();

            Assert.Equal(url, project.WinvestWebApi);
            Assert.Equal("WinvestDevKey", project.WinvestEncyptKey);
        }

        [Theory]
        [InlineData("Violation of PRIMARY KEY constraint 'PK_Aut01'.", "新增資料重覆")]
        [InlineData("The INSERT statement conflicted with the FOREIGN KEY constraint \"FK_Aut11\".", "相關連資料未先建立")]
        [InlineData("The DELETE statement conflicted with the REFERENCE constraint \"FK_Aut11\".", "該資料已被使用，不可異動")]
        public void OnException_GivesFriendlyTextForConstraints(string sqlError, string expected)
        {
            ProjectBase project = InitWithObservedDb(out ObservedDbManager db);

            // Constraint errors are recognized from the message text. They get a fixed message,
            // are not queued for reporting, and are rolled back.
            string msg = project.OnException(new ExceptionModel { Ex = new Exception(sqlError) });

            Assert.Equal(expected, msg);
            Assert.Empty(project.queLineError);
            Assert.Equal(new[] { "Rollback" }, db.Calls);
        }

        [Theory]
        [InlineData("讀取序列化路徑錯誤")]
        public void OnException_RethrowsInitError(string error)
        {
            ProjectBase project = InitWithObservedDb(out _);

            // Instead of returning text, OnException replaces a matching init error with a new
            // Exception carrying a fixed message.
            Exception ex = Assert.Throws<Exception>(() => project.OnException(new ExceptionModel { Ex = new Exception(error) }));
            Assert.Equal("系統初始化錯誤，請先執行 Init", ex.Message);
        }

        [Fact]
        public void OnException_OtherErrorIsLoggedAndQueued_AndNotCommitted()
        {
            ProjectBase project = InitWithObservedDb(out ObservedDbManager db);
            ExceptionModel exModel = new ExceptionModel { Action = "SaveOrder", UserId = "7", Ex = new InvalidOperationException("boom") };

            string msg = project.OnException(exModel);
            // After an error, OnServiceExecuted must not commit; db.Calls keeps only the Rollback
            // and isError reads false.
            project.OnServiceExecuted();

            // The message is Action, a newline, then the exception text. It is also stored on
            // exModel.Message and written to the log.
            Assert.Equal("SaveOrder\nboom", msg);
            Assert.Equal(msg, exModel.Message);
            string report = Assert.Single(project.queLineError);
            Assert.Contains("UserId: 7", report);
            Assert.Contains("Host IP: 127.0.0.1", report);
            Assert.Contains("Exception.Type: InvalidOperationException", report);
            Assert.Equal(new[] { "Rollback" }, db.Calls);
            Assert.False(project.isError);
            string log = File.ReadAllText(Directory.GetFiles(project.logUtil.LogOutputPath).Single());
            // Removing carriage returns makes the check independent of the log's line endings.
            Assert.Contains("Exception.Message: SaveOrder\nboom", log.Replace("\r", ""));
        }

        [Fact]
        public void OnException_ReportsAFailedRollback()
        {
            ProjectBase project = InitWithObservedDb(out ObservedDbManager db);
            db.RollbackError = "connection lost";

            string msg = project.OnException(new ExceptionModel { Ex = new Exception("boom") });

            // The rollback failure's text comes before the original message, joined by '；', and
            // the report is still queued.
            Assert.Equal("\nRollback Exception: connection lost；boom", msg);
            Assert.Single(project.queLineError);
        }

        [Fact]
        public void OnServiceExecuted_CommitsWithoutError()
        {
            ProjectBase project = InitWithObservedDb(out ObservedDbManager db);

            // With no earlier exception, OnServiceExecuted commits exactly once.
            project.OnServiceExecuted();

            Assert.Equal(new[] { "Commit" }, db.Calls);
        }

        [Theory]
        [InlineData(false, 2)]
        [InlineData(true, 0)]
        public void OnWebExecuted_PostsQueuedReportsUnlessTestMode(bool testMode, int posts)
        {
            // Records build up across the Db collection, so only those added after this count are
            // checked.
            int before = DbFixture.Records(gateway.Dir, "Api/LogSysStackTrace").Count;
            ProjectBase project = InitWithObservedDb(out ObservedDbManager db);
            project.OnInitProject();
            // OnInitProject sets WinvestWebApi from ExeEnv, so the gateway URL must be assigned
            // after it.
            project.WinvestWebApi = gateway.Url;
            project.IsTestMode = testMode;
            project.OnException(new ExceptionModel { Ex = new Exception("boom") });
            project.queLineOperation.Enqueue("user 7 saved settings");

            // Outside test mode, each queued item is posted, and OnWebExecuted never commits.
            project.OnWebExecuted();

            Assert.DoesNotContain("Commit", db.Calls);
            // The stand-in records a report only when its token holds with the Winvest key.
            List<Dictionary<string, string>> reports = DbFixture.Records(gateway.Dir, "Api/LogSysStackTrace").Skip(before).ToList();
            Assert.Equal(posts, reports.Count);
            if (posts > 0)
            {
                Assert.All(reports, r => Assert.Equal("Syralor", r["SysCode"]));
                // Posting follows queue order: the error queue first, then the operation queue.
                Assert.Equal(new[] { "Error", "SolvitixOperation" }, reports.Select(r => r["NotifyType"]));
                Assert.Contains("Exception.Message: boom", reports[0]["StackTrace"]);
                Assert.Equal("user 7 saved settings", reports[1]["StackTrace"]);
                // Errors that have been posted are removed from queLineError.
                Assert.Empty(project.queLineError);
            }
        }
    }
}
