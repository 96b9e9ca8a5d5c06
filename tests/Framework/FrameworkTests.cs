/*
 * Tests the shared framework helpers: settings loading and error mapping in WinFormNotDbBase, 3DES
 * encoding and API tokens, the socket frame layout, and the SQL fragment builders of BusinessBase.
 * The WinFormNotDbBase tests write settings files into a new temp folder and load them through
 * Microsoft.Extensions.Configuration. OnInitSystem runs before any assertion is made.
 * BusinessBase's protected builders are reached through a small subclass. Each builder is checked
 * on both the SQL text it appends and the ExpandoObject of parameters it fills.
 */
using JalbeBex.Base;
using JalbeBex.DB;
using JalbeBex.Network;
using JalbeBex.Setting;
using JalbeBex.Util;
using JalbeBex.Model;
using Microsoft.Extensions.Configuration;
using QuoteSocket.PacketItem;
using System.Dynamic;
using System.Text;
using Xunit;

namespace Tests.Framework
{
    public class WinFormNotDbBaseTests
    {
        /// <summary>
        /// The secret settings are written already encoded with the app's own PasswordSalt, so the
        /// assertions pass only if OnInitSystem decodes them. Each call gets a new GUID-named
        /// folder, which also receives the log output.
        /// </summary>
        private static WinFormNotDbBase InitFromSettings(string exeEnv)
        {
            var app = new WinFormNotDbBase();
            string dir = Path.Combine(Path.GetTempPath(), "winform-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string appPath = Path.Combine(dir, "appSettings.json");
            System.IO.File.WriteAllText(appPath, "{ \"SysCode\": \"SYS\", \"SysName\": \"Desk\", \"IsTestMode\": \"true\", \"ExeEnv\": \"" + exeEnv + "\","
                + " \"EncyptKey\": \"" + SecurityUtil.Encode3DES("the-key", app.PasswordSalt) + "\","
                + " \"RaltetixWebApi\": \"http://127.0.0.1:1/\", \"LocalRaltetixWebApi\": \"http://127.0.0.1:2/\","
                + " \"RaltetixEncyptKey\": \"" + SecurityUtil.Encode3DES("api-key", app.PasswordSalt) + "\","
                + " \"LogOutputPath\": \"" + dir + "\", \"LogOutputEncode\": \"false\", \"TelegramMars\": { \"ChatId\": \"42\", \"Token\": \"t\" } }");
            System.IO.File.WriteAllText(Path.Combine(dir, "projectSettings.json"), "{}");
            // Both configurations must be assigned before OnInitSystem, since the values it sets
            // come from them.
            app.appConfig = new ConfigurationBuilder().AddJsonFile(appPath).Build();
            app.projectConfig = new ConfigurationBuilder().AddJsonFile(Path.Combine(dir, "projectSettings.json")).Build();
            app.OnInitSystem();
            return app;
        }

        [Fact]
        public void OnInitSystem_ReadsAndDecryptsSettings()
        {
            var app = InitFromSettings("Local");
            Assert.Equal("SYS", app.SysCode);
            Assert.True(app.IsTestMode);
            Assert.Equal("the-key", app.EncyptKey);
            // The decoded key is also handed on to the log utility, not only kept on the app.
            Assert.Equal("the-key", app.logUtil.encyptKey);
            Assert.Equal("api-key", app.RaltetixEncyptKey);
            // With ExeEnv "Local" the web API address is taken from LocalRaltetixWebApi.
            Assert.Equal("http://127.0.0.1:2/", app.RaltetixWebApi);
            Assert.Equal("42", app.TelegramMars.ChatId);
            // With "Prod" the address is taken from RaltetixWebApi instead.
            Assert.Equal("http://127.0.0.1:1/", InitFromSettings("Prod").RaltetixWebApi);
        }

        /// <summary>
        /// The three constraint-violation texts map to fixed messages for the user and are not
        /// queued. Any other message is returned unchanged and queued once on queLineError. isError
        /// is raised in every case, and OnServiceExecuted clears it.
        /// </summary>
        [Theory]
        [InlineData("Violation of PRIMARY KEY constraint", "新增資料重覆", false)]
        [InlineData("The INSERT statement conflicted with the FOREIGN KEY constraint", "相關連資料未先建立", false)]
        [InlineData("The DELETE statement conflicted with the REFERENCE constraint", "該資料已被使用，不可異動", false)]
        [InlineData("disk full", "disk full", true)]
        public void OnException_MapsKnownErrorsAndQueuesTheRest(string message, string expected, bool queued)
        {
            var app = InitFromSettings("Local");
            var model = new ExceptionModel { Ex = new Exception(message) };
            Assert.Equal(expected, app.OnException(model));
            Assert.Equal(queued ? 1 : 0, app.queLineError.Count);
            Assert.True(app.isError);
            app.OnServiceExecuted();
            Assert.False(app.isError);
        }

        [Fact]
        public void OnException_RethrowsInitErrors()
        {
            var app = InitFromSettings("Local");
            // Only Message is set, with no Ex. A message carrying this init-error text makes
            // OnException throw a new Exception instead of returning a message.
            var ex = Assert.Throws<Exception>(() => app.OnException(new ExceptionModel { Message = "必須設定環境變數" }));
            Assert.Equal("系統初始化錯誤，請先執行 Init", ex.Message);
        }
    }

    public class SecurityAndTokenTests
    {
        [Fact]
        public void Encode3DES_RoundTripsAnyKeyAndText()
        {
            // The plain text mixes a timestamp, non-ASCII characters and pipes, and a
            // one-character key is accepted.
            string cipher = SecurityUtil.Encode3DES("2024/01/02 03:04:05|帳號|x", "w");
            Assert.Equal("2024/01/02 03:04:05|帳號|x", SecurityUtil.Decode3DES(cipher, "w"));
            // The same text under another key gives different cipher text.
            Assert.NotEqual(cipher, SecurityUtil.Encode3DES("2024/01/02 03:04:05|帳號|x", "another key"));
            // Empty cipher text decodes to an empty string instead of throwing.
            Assert.Equal("", SecurityUtil.Decode3DES("", "w"));
        }

        [Fact]
        public void ValidToken_AcceptsOnlyAFreshTokenOfTheSameKey()
        {
            // A token is a timestamp encoded with the shared key. ValidToken returns an empty
            // string when it accepts a token and an error message otherwise. It rejects a token
            // half an hour old, a different key, text that is not cipher text, and null.
            Assert.Equal("", WebApiUtil.ValidToken(SecurityUtil.Encode3DES(DateUtil.GetNowDateTime(), "k"), "k"));
            Assert.NotEqual("", WebApiUtil.ValidToken(SecurityUtil.Encode3DES(DateTime.Now.AddMinutes(-30).ToString("yyyy/MM/dd HH:mm:ss"), "k"), "k"));
            Assert.NotEqual("", WebApiUtil.ValidToken(SecurityUtil.Encode3DES(DateUtil.GetNowDateTime(), "k"), "other"));
            Assert.NotEqual("", WebApiUtil.ValidToken("not a token", "k"));
            Assert.NotEqual("", WebApiUtil.ValidToken(null, "k"));
        }

        [Fact]
        public void CallPostModel_ReportsAFailedCallInErrMsg()
        {
            // A failed connection is reported in the reply's errMsg rather than thrown, so callers
            // must check errMsg.
            var reply = WebApiUtil.CallPostModel<ApiModelBase>("http://127.0.0.1:9/Api/Nothing", new ApiModelBase());
            Assert.False(string.IsNullOrEmpty(reply.errMsg));
        }
    }

    public class SocketFrameTests
    {
        [Fact]
        public void ToByteArray_WritesByteLengthThenNameAndJson()
        {
            // Action holds non-ASCII characters, so its byte length differs from its character
            // count, and the header must count bytes.
            var packet = new ActionMessagePacket { Action = "委託", Message = "a|b" };
            byte[] frame = SocketUtil.ToByteArray(packet);
            // A frame starts with an 8-byte ASCII decimal length of the rest, checked here against
            // the frame size minus those 8 bytes.
            int length = int.Parse(Encoding.ASCII.GetString(SocketUtil.GetByteData(frame, 0, 8)));
            Assert.Equal(frame.Length - 8, length);
            // The body is the packet's type name, a pipe and the packet as JSON.
            string[] parts = Encoding.UTF8.GetString(SocketUtil.GetByteData(frame, 8, length)).Split('|');
            Assert.Equal("ActionMessagePacket", parts[0]);
            var back = Newtonsoft.Json.JsonConvert.DeserializeObject<ActionMessagePacket>(parts[1]);
            Assert.Equal("委託", back.Action);
            Assert.Equal("a|b", back.Message);
            // Joining the first 10 bytes with the rest, with the rest's length as the third
            // argument, gives back the original frame.
            Assert.Equal(frame, SocketUtil.MargeByte(SocketUtil.GetByteData(frame, 0, 10), SocketUtil.GetByteData(frame, 10, frame.Length - 10), frame.Length - 10));
        }
    }

    public class BusinessBaseTests
    {
        /// <summary>
        /// Exposes BusinessBase's protected builders. These tests run no query through the
        /// DBManager.
        /// </summary>
        private class SampleBusiness : BusinessBase
        {
            public SampleBusiness() : base(new BusinessSetting { dbManager = new DBManager(new LogUtil("T", "", "", "", "")) }) { }
            public void Where(StringBuilder sb, object p, string col, string op, object v) => GenWhere(sb, p, col, op, v);
            public void Set(StringBuilder sb, object p, string col, object v) => GenUpdate(sb, p, col, v);
            public void Insert(StringBuilder c, StringBuilder v, object p, string col, object val) => GenInsert(c, v, p, col, val);
        }

        [Fact]
        public void GenWhere_NamesEachParameterUniquelyAndSkipsUnsetValues()
        {
            var business = new SampleBusiness();
            var where = new StringBuilder();
            var set = new StringBuilder();
            // One ExpandoObject collects the parameters of both the SET and the WHERE fragments,
            // as a single statement would.
            dynamic param = new ExpandoObject();
            // UpdateTime appears in both SET and WHERE with different values, so the two
            // parameters need different names, and neither may be the bare column name.
            business.Set(set, param, "UpdateTime", "10:00:00");
            business.Where(where, param, "UpdateTime", "=", "09:00:00");
            business.Where(where, param, "M.AnnoDate", ">=", new DateTime(2024, 1, 1));
            business.Where(where, param, "M.AnnoDate", "<=", new DateTime(2024, 1, 31));
            business.Where(where, param, "DatePart(year, M.Holiday)", "=", 2024);
            // A null value adds neither SQL nor a parameter.
            business.Where(where, param, "M.UserId", "=", null);
            // IN with an array expands to one parameter per element, while IN with a single value
            // gets one parameter.
            business.Where(where, param, "M.UserRole", "IN", new[] { "2", "5" });
            business.Where(where, param, "M.IsUse", "IN", 1);
            business.Where(where, param, "M.UserName", "LIKE", "王");
            IDictionary<string, object> bag = param;
            // Parameter count: 1 from SET, 1 UpdateTime, 2 AnnoDate, 1 DatePart, 0 UserId, 2
            // UserRole, 1 IsUse and 1 LIKE, which makes 9.
            Assert.Equal(9, bag.Count);
            Assert.DoesNotContain("UpdateTime", bag.Keys);
            Assert.Equal(bag.Keys.Count(), bag.Keys.Distinct().Count());
            Assert.StartsWith("UpdateTime = @", set.ToString());
            string sql = where.ToString();
            // Each WHERE piece starts with "AND " and ends with a space, so the pieces can be
            // appended one after another.
            Assert.StartsWith("AND UpdateTime = @", sql);
            Assert.DoesNotContain("M.UserId", sql);
            Assert.Matches(@"AND M\.UserRole IN \(@\w+,@\w+\) ", sql);
            Assert.Matches(@"AND DatePart\(year, M\.Holiday\) = @\w+ ", sql);
            // LIKE wraps the value in % on both sides.
            Assert.Contains("%王%", bag.Values);
            // Every @name in the SQL must exist in the bag, including names made for expressions
            // such as DatePart.
            Assert.All(System.Text.RegularExpressions.Regex.Matches(sql, @"@(\w+)").Cast<System.Text.RegularExpressions.Match>(), m => Assert.Contains(m.Groups[1].Value, bag.Keys));
        }

        [Fact]
        public void GenInsert_LeavesOutNullsAndAuditColumns()
        {
            var business = new SampleBusiness();
            var cols = new StringBuilder();
            var vals = new StringBuilder();
            dynamic param = new ExpandoObject();
            // Null values and UpdateTime are left out of both the column list and the value list.
            business.Insert(cols, vals, param, "PhraseType", "OrderStatus");
            business.Insert(cols, vals, param, "PhraseSort", null);
            business.Insert(cols, vals, param, "UpdateTime", "10:00:00");
            business.Insert(cols, vals, param, "IsUse", 1);
            Assert.Equal("PhraseType,IsUse", cols.ToString());
            IDictionary<string, object> bag = param;
            // The value list holds the parameter names in the same order as the columns, and each
            // name is a key of the bag.
            Assert.Equal(vals.ToString(), string.Join(",", bag.Keys.Select(k => "@" + k)));
            Assert.Equal(new object[] { "OrderStatus", 1 }, bag.Values.ToArray());
        }
    }
}
