using System.Windows.Forms;
using JalbeBex.Util;
using Solvitix.Syralor.Client.Buyer.Login.Classes;
using Tests.Broker;
using Xunit;

namespace Tests.Login
{
    /// <summary>
    /// The login form as Program starts it, against the WebApiServer and FubonNeo.Sdk stand-ins.
    /// </summary>
    [Collection("Login")]
    public class FormLoginBuyerTests
    {
        /// <summary>
        /// Shared by the whole Login collection, so its server, Dir and Key are the same for every
        /// test here.
        /// </summary>
        readonly LoginFixture fixture;

        public FormLoginBuyerTests(LoginFixture fixture)
        {
            this.fixture = fixture;
            fixture.SetLoginVersion("1.0.0.0");
        }

        /// <summary>
        /// Fills the four text boxes and the keep check box, then clicks Login, all in one call on
        /// the form's thread. Any message box the click handler opens is closed by FormHost's
        /// watcher and its text added to Boxes.
        /// </summary>
        static void Type(FormHost host, string id, string pwd, string caPath, string caPwd, bool keep = false)
        {
            host.Ui(() =>
            {
                host.Get<TextBox>("txtUserLoginId").Text = id;
                host.Get<TextBox>("txtUserLoginPwd").Text = pwd;
                host.Get<TextBox>("txtCaPath").Text = caPath;
                host.Get<TextBox>("txtCaPwd").Text = caPwd;
                host.Get<CheckBox>("chkKeepIdPwd").Checked = keep;
                host.Get<Button>("btnLogin").PerformClick();
            });
        }

        /// <summary>
        /// Load goes on only with the server's version of the login program; a failure before
        /// the check (here a key that is no cipher) shows its message.
        /// </summary>
        [Theory]
        [InlineData("1.0.0.0", null)]
        [InlineData("0.0.0.1", "登入程式有新版本 0.0.0.1，請至官網重新下載登入程式")]
        [InlineData("1.0.0.0", "程式初始化失敗: ")]
        public void LoadChecksTheLoginVersion(string serverVersion, string box)
        {
            // The version is set after Configure, and the form reads it only when the host below
            // loads it.
            fixture.Configure("LoginVersion");
            fixture.SetLoginVersion(serverVersion);
            if (box == "程式初始化失敗: ")
            {
                // Set after Configure because Configure writes the shipped key back. The next
                // test's Configure restores it again.
                SysConf.EncyptKey = "no cipher";
            }
            // With no stop condition given, the form is closed at the first tick after which
            // Status is at least 2.
            using (FormHost host = new FormHost(new string[0]))
            {
                if (box == null)
                {
                    // With matching versions, the label shows the version prefixed by v and no box
                    // was raised.
                    Assert.Equal("v1.0.0.0", host.Ui(() => host.Get<Label>("labVersion").Text));
                    Assert.Empty(host.Boxes);
                    // Closing the window stops the timer.
                    Assert.Equal(new[] { true, false }, host.Ui(() =>
                    {
                        System.Windows.Forms.Timer timer = host.Get<System.Windows.Forms.Timer>("timer1");
                        // running[0] is read before Close and running[1] inside FormClosed. It
                        // starts as true, so if the event never fired the expected {true, false}
                        // would fail.
                        bool[] running = { timer.Enabled, true };
                        host.Form.FormClosed += (s, e) => running[1] = timer.Enabled;
                        host.Form.Close();
                        return running;
                    }));
                }
                else
                {
                    // Read on the form's thread, where the watcher adds to Boxes. StartsWith is
                    // used because the init-failure text ends with the exception's message.
                    Assert.StartsWith(box, host.Ui(() => host.Boxes.Single()));
                    // Only the version mismatch is expected to leave the form disposed; after an
                    // init failure it stays open.
                    Assert.Equal(box.StartsWith("登入程式"), host.Ui(() => host.Form.IsDisposed));
                }
            }
        }

        [Fact]
        public void LoginNeedsEveryFieldThenTheBrokerListsTheFuturesAccounts()
        {
            fixture.Configure("LoginBroker");
            using (FormHost host = new FormHost(new string[0]))
            {
                // An empty password is expected to raise exactly one box and nothing else.
                Type(host, StandIn.UserId, "", StandIn.CaPath, StandIn.CaPassword);
                Assert.Equal(new[] { "請輸入密碼" }, host.Ui(() => host.Boxes.ToArray()));

                Type(host, StandIn.UserId, "wrong", StandIn.CaPath, StandIn.CaPassword);
                // The broker's reason reaches the message list asynchronously, hence WaitFor.
                // Login stays enabled so the user can try again.
                host.WaitFor(() => host.Messages.Contains("wrong user id or password"), "the broker's reason");
                Assert.Contains("富邦會員登入失敗", host.Messages);
                Assert.True(host.Ui(() => host.Get<Button>("btnLogin").Enabled));

                // The id is typed in lower case. The last assertion still expects
                // UserProfile.UserLoginId to hold StandIn.UserId as it stands.
                Type(host, StandIn.UserId.ToLower(), StandIn.Password, StandIn.CaPath, StandIn.CaPassword);
                Assert.Equal(new[] { StandIn.FutOptAccount }, host.Ui(() => host.Get<ComboBox>("cboFutureAcct").Items.Cast<string>().ToArray()));
                Assert.True(host.Ui(() => host.Get<Button>("btnConnect").Enabled && !host.Get<Button>("btnLogin").Enabled));
                Assert.Equal(StandIn.UserId, UserProfile.UserLoginId);
            }
        }

        [Fact]
        public void RememberedLoginAndAccountFillTheNextLoad()
        {
            // Logs in with keep set, clicks Connect, and waits until the default stop condition
            // has closed the form at status 2.
            fixture.Configure("LoginRemember");
            using (FormHost host = new FormHost(new string[0]))
            {
                Type(host, StandIn.UserId, StandIn.Password, StandIn.CaPath, StandIn.CaPassword, keep: true);
                host.Ui(() => host.Get<Button>("btnConnect").PerformClick());
                host.WaitFor(() => host.Stopped, "Api/Login");
            }
            // The cache is named from the SysCode and written in the current directory. Both
            // passwords are stored 3DES-encoded under fixture.Key, while the account is stored in
            // plain text.
            var cache = FileUtil.ReadJsonFile<Dictionary<string, string>>("LoginRemember_Login.cache");
            Assert.Equal(StandIn.Password, SecurityUtil.Decode3DES(cache["UserLoginPwd"], fixture.Key));
            Assert.Equal(StandIn.CaPassword, SecurityUtil.Decode3DES(cache["UserCaPwd"], fixture.Key));
            Assert.Equal(StandIn.FutOptAccount, cache["FutureAcct"]);

            // A second host on the same SysCode loads that cache and is expected to fill all five
            // fields.
            using (FormHost host = new FormHost(new string[0]))
            {
                Assert.Equal(new[] { StandIn.UserId, StandIn.Password, StandIn.CaPath, StandIn.CaPassword, StandIn.FutOptAccount },
                    host.Ui(() => new[] { "txtUserLoginId", "txtUserLoginPwd", "txtCaPath", "txtCaPwd" }.Select(c => host.Get<TextBox>(c).Text)
                        .Concat(new[] { host.Get<ComboBox>("cboFutureAcct").Text }).ToArray()));
            }
        }

        /// <summary>
        /// A start token within 10 minutes (or of the Win investment tool, UserId 1) connects with
        /// no typing; Api/Login then needs the member and an active subscription of the account.
        /// </summary>
        [Theory]
        [InlineData(-1, LoginFixture.UserId, StandIn.UserId, StandIn.FutOptAccount, "")]
        [InlineData(-30, "1", StandIn.UserId, StandIn.FutOptAccount, "")]
        [InlineData(-30, LoginFixture.UserId, StandIn.UserId, StandIn.FutOptAccount, "no connect")]
        [InlineData(-1, LoginFixture.UserId, StandIn.UserId, LoginFixture.EndedAcct, "期貨帳號 F0209999999 無使用中的訂閱")]
        public void StartTokenConnects(int minutes, string userId, string loginId, string futureAcct, string refused)
        {
            fixture.Configure("LoginToken");
            // -1 minute falls inside the 10-minute window and -30 falls outside it; with userId 1,
            // the -30 token must still connect.
            string token = fixture.StartToken(DateTime.Now.AddMinutes(minutes), userId, loginId, futureAcct);
            using (FormHost host = new FormHost(new[] { token }))
            {
                // A token that is too old is not used: Status stays -1, the form stays enabled and
                // no user is set.
                if (refused == "no connect")
                {
                    Assert.Equal(-1, host.Ui(() => host.Status));
                    Assert.True(host.Ui(() => host.Form.Enabled));
                    Assert.Equal("", UserProfile.UserLoginId);
                }
                else if (refused != "")
                {
                    // The ended account gets exactly one box, holding the refusal text.
                    host.WaitFor(() => host.Boxes.Count > 0, "the refusal");
                    Assert.Equal(new[] { refused }, host.Ui(() => host.Boxes.ToArray()));
                }
                else
                {
                    // The default stop condition ends the run at status 2. UserProfile then holds
                    // the fixture's user and its subscription end date, and no cache file is
                    // written.
                    host.WaitFor(() => host.Stopped, "Api/Login");
                    Assert.Equal(LoginFixture.UserId, UserProfile.UserId);
                    Assert.Equal(fixture.UseEndTime.ToString("yyyy/MM/dd"), UserProfile.UseEndTime);
                    Assert.False(File.Exists("LoginToken_Login.cache"));
                }
            }
        }

        /// <summary>
        /// An error in the login (here the broker's data cannot be read) reaches the message list
        /// and, not in test mode, Api/LogSysStackTrace.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void LoginErrorIsShownAndReported(bool isTestMode)
        {
            // The SysCode carries the mode (LoginErrorFalse or LoginErrorTrue), so the two cases
            // keep separate records and cache files.
            string sysCode = "LoginError" + isTestMode;
            fixture.Configure(sysCode, isTestMode);
            // Points the broker SDK at a file that does not exist, so the login fails with
            // FileNotFoundException. The finally block resets it to null for the tests that
            // follow.
            FubonNeo.Sdk.FubonSDK.DataPath = Path.Combine(fixture.Dir, "missing.json");
            try
            {
                // This host stops at the first tick after which the message list is not empty,
                // rather than at status 2.
                using (FormHost host = new FormHost(new string[0], h => h.Get<RichTextBox>("txtMessage").Text != ""))
                {
                    Type(host, StandIn.UserId, StandIn.Password, StandIn.CaPath, StandIn.CaPassword);
                    host.WaitFor(() => host.Stopped, "the message");
                    // The expected message holds the handler's name followed by a line break, then
                    // the missing file's name.
                    Assert.Contains("btnLogin_Click\n", host.Messages);
                    Assert.Contains("missing.json", host.Messages);
                }
            }
            finally
            {
                FubonNeo.Sdk.FubonSDK.DataPath = null;
            }
            // Both cases write to the fixture's one records file, so reports are filtered by
            // SysCode. One Error report is expected outside test mode and none in test mode.
            var reports = fixture.Records("Api/LogSysStackTrace").Where(r => r["SysCode"] == sysCode).ToList();
            Assert.Equal(isTestMode ? 0 : 1, reports.Count);
            Assert.All(reports, r => Assert.Equal("Error", r["NotifyType"]));
            Assert.All(reports, r => Assert.Contains("FileNotFoundException", r["StackTrace"]));
        }

        /// <summary>
        /// An error in the timer's flow (the packaged program is unknown to the server) is sent to
        /// Telegram and shown once the retry runs (the 60 s wait is cut short here).
        /// </summary>
        [Fact]
        public void FlowErrorGoesToTelegram()
        {
            // ProjectCode NoSuchProgram is not known to the server, and the fresh token starts the
            // flow with no typing.
            fixture.Configure("LoginTelegram", false, "NoSuchProgram");
            string token = fixture.StartToken(DateTime.Now, LoginFixture.UserId, StandIn.UserId, StandIn.FutOptAccount);
            using (FormHost host = new FormHost(new[] { token }, h =>
            {
                // Runs on each tick. After the first error, while Status is 0, startTime is moved
                // two minutes into the past so the retry's wait ends at once. The form is closed
                // once Status reaches 2 after that error.
                if (h.Get<int>("errorTimes") == 1 && h.Status == 0)
                {
                    h.Set("startTime", DateTime.Now.AddMinutes(-2));
                }
                return h.Get<int>("errorTimes") == 1 && h.Status == 2;
            }))
            {
                // Allows 15 s instead of the default 10, which leaves room for the retry.
                host.WaitFor(() => host.Stopped, "the retry after the error", 15);
                Assert.Contains("Value cannot be null", host.Messages);
            }
            // Only the message prefixed by this SysCode in brackets counts. Its chat_id is the 42
            // that Configure set.
            var sent = fixture.Records("sendMessage").Single(r => r["text"].StartsWith("[LoginTelegram]\n"));
            Assert.Equal("42", sent["chat_id"]);
            Assert.Contains("Exception.Type: ArgumentNullException", sent["text"]);
        }
    }
}
