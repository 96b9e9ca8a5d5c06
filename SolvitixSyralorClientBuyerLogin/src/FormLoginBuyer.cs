/*
 * Runs the login launcher for the client program. The user signs in through the trading API with
 * an ID, a password and a certificate, then picks a futures account; a valid start token passed in
 * args[0] can supply all of these instead. A one-second timer then runs a state machine on
 * startStatus. It checks the login with the web API, compares the installed client version against
 * a second API, downloads and unzips the client package if needed, starts the client with a 3DES
 * token, and exits the process. The steps share the static UserProfile, the login cache file and
 * the message queue that the timer drains.
 */
using JalbeBex.Base;
using JalbeBex.Model;
using JalbeBex.Network;
using JalbeBex.Util;
using Solvitix.Syralor.Client.Buyer.Login.Classes;
using Solvitix.Syralor.Shared.Base;
using static Solvitix.Syralor.Shared.Model.Api.WebApiModel;
using QuoteSocket.PacketItem;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Solvitix.Syralor.Client.Buyer.Login
{
    public partial class FormLoginBuyer : Form
    {
        /// <summary>
        /// Holds the settings, logger and keys that every step uses; Load must fill it before any
        /// other handler runs.
        /// </summary>
        ProjectBase project = new ProjectBase();
        FubonTradeApi.FubonTradeApiShared fubonApi;

        /// <summary>
        /// Mirror of the "&lt;SysCode&gt;_Login.cache" JSON file; passwords are kept 3DES-encoded
        /// with project.EncyptKey, and the ID and certificate path are plain.
        /// </summary>
        Dictionary<string, string> loginKeep = new Dictionary<string, string>();
        readonly System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient();
        /// <summary>
        /// Filled by ShowMessage and drained by timer1_Tick at one entry per tick, so a burst of
        /// five messages takes about five seconds to appear.
        /// </summary>
        Queue<string> queMessage = new Queue<string>();
        /// <summary>
        /// Set two minutes in the past so the 60-second gate in timer1_Tick passes on the first
        /// connect attempt.
        /// </summary>
        DateTime startTime = DateTime.Now.AddMinutes(-2);
        /// <summary>
        /// Encrypted start token from args[0]; it stays empty when the program is started with no
        /// arguments.
        /// </summary>
        string startToken = "";
        string apiServer = "";
        /// <summary>
        /// newVersion comes from the project-version API; nowVersion is read from the installed
        /// executable and stays null if no readable version was found.
        /// </summary>
        Version newVersion;
        Version nowVersion;
        /// <summary>
        /// Download URL that timer state 4 builds and DownloadFileTask reads.
        /// </summary>
        string downloadPath = "";
        string WinvestWebApi = "";
        string WinvestEncyptKey = "";
        /// <summary>
        /// Timer state: -1 idle, 0 waiting to log in to the server, 2 checking the version, 4
        /// downloading, 9 exiting; 1, 3 and 5 mark a step already taken, so a re-entrant tick skips
        /// it.
        /// </summary>
        int startStatus = -1;
        /// <summary>
        /// Counts exceptions passed to ExceptionHandle; the tenth one switches to state 9 and
        /// resets the count.
        /// </summary>
        int errorTimes = 0;

        bool doUpdateClient = false;
        /// <summary>
        /// True when CheckStartToken accepted the start token, so the form skips manual login and
        /// keeps the cache file untouched.
        /// </summary>
        bool checkToken = false;

        public FormLoginBuyer(string[] args)
        {
            InitializeComponent();

            if (args.Length > 0)
            {
                startToken = args[0];
            }

            // The account list and Connect stay disabled until btnLogin_Click succeeds.
            cboFutureAcct.Enabled = false;
            btnConnect.Enabled = false;
            labVersion.Text = "";
        }

        /// <summary>
        /// 表單載入
        /// </summary>
        private void FormLoginBuyer_Load(object sender, EventArgs e)
        {
            try
            {
                project.SysCode = SysConf.SysCode;
                project.logUtil = new LogUtil(project.SysCode, SysConf.LogOutputPath, "", "", "");
                project.SysName = SysConf.SysName;
                project.IsTestMode = SysConf.IsTestMode;
                // The decoded key must be set before CheckStartToken and every Encode3DES call
                // below, since all of them use it.
                project.EncyptKey = SecurityUtil.Decode3DES(SysConf.EncyptKey, project.PasswordSalt);
                project.ExeEnv = SysConf.ExecEnv.ToString();
                apiServer = SysConf.ApiServer;
                WinvestWebApi = SysConf.WinvestApiServer;
                WinvestEncyptKey = SecurityUtil.Decode3DES(SysConf.WinvestEncyptKey, project.PasswordSalt);
                // Test and Local swap both server URLs and tag the title; any other environment
                // keeps the default URLs.
                if (SysConf.ExecEnv == ExecEnvEnum.Test)
                {
                    apiServer = SysConf.TestApiServer;
                    WinvestWebApi = SysConf.TestWinvestApiServer;

                    Text += " (測試環境)";
                }
                else if (SysConf.ExecEnv == ExecEnvEnum.Local)
                {
                    apiServer = SysConf.LocalApiServer;
                    WinvestWebApi = SysConf.LocalWinvestApiServer;

                    Text += " (本機環境)";
                }
                project.WinvestWebApi = WinvestWebApi;
                project.WinvestEncyptKey = WinvestEncyptKey;

                if (project.IsTestMode)
                {
                    Text += " (測試模式)";
                }

                // The start token can overwrite this value later in CheckStartToken.
                UserProfile.TradeFunction = Shared.Model.Enums.TradeFunctionEnum.Buyer.ToString();

                CheckStartToken();

                project.logUtil.encyptKey = project.EncyptKey;

                //檢查程式版本
                LoginVersionReq param = new LoginVersionReq()
                {
                    TradeFunction = UserProfile.TradeFunction,

                    Token = SecurityUtil.Encode3DES(DateUtil.GetNowDateTime(), project.EncyptKey)
                };

                // The version request carries the current time encoded with the key as its token;
                // any error text from the call closes the form.
                var apiResult = WebApiUtil.CallPostModel<LoginVersionResp>(apiServer + "Api/GetLoginVersion", param);
                if (!string.IsNullOrEmpty(apiResult.errMsg))
                {
                    MessageBox.Show(apiResult.errMsg);

                    Close();
                    return;
                }

                if (apiResult.Version != Application.ProductVersion)
                {
                    MessageBox.Show("登入程式有新版本 " + apiResult.Version + "，請至官網重新下載登入程式");

                    Close();
                    return;
                }

                labVersion.Text = "v" + Application.ProductVersion;

                //富邦api
                fubonApi = new FubonTradeApi.FubonTradeApiShared();
                // Messages raised by the trading API reach the log box through
                // FubonApi_OnActionMessage.
                fubonApi.OnActionMessage += FubonApi_OnActionMessage;

                timer1.Start();

                // With a valid token, state 0 starts the server login on the first tick, and the
                // disabled form takes no user input; ExceptionHandle enables it again.
                if (checkToken)
                {
                    cboFutureAcct.Items.Add(UserProfile.UserFutureAcct);
                    cboFutureAcct.SelectedIndex = 0;

                    startStatus = 0;

                    Enabled = false;
                }
                else
                {
                    //讀取上次設定
                    try
                    {
                        // Restores saved fields; any exception here is swallowed, so the form
                        // keeps whatever fields were filled before it was thrown.
                        var kvList = FileUtil.ReadJsonFile<Dictionary<string, string>>(project.SysCode + "_Login.cache");
                        if (kvList != null)
                        {
                            loginKeep = kvList;
                        }

                        // The ID and the login password must both be non-empty before the
                        // certificate fields are read and decoded.
                        if (loginKeep.ContainsKey("UserLoginId") && !string.IsNullOrEmpty(loginKeep["UserLoginId"]) &&
                            loginKeep.ContainsKey("UserLoginPwd") && !string.IsNullOrEmpty(loginKeep["UserLoginPwd"]))
                        {
                            txtUserLoginId.Text = loginKeep["UserLoginId"];
                            txtUserLoginPwd.Text = SecurityUtil.Decode3DES(loginKeep["UserLoginPwd"], project.EncyptKey);
                            txtCaPath.Text = loginKeep["UserCaPath"];
                            txtCaPwd.Text = SecurityUtil.Decode3DES(loginKeep["UserCaPwd"], project.EncyptKey);
                            chkKeepIdPwd.Checked = true;
                        }
                        if (loginKeep.ContainsKey("FutureAcct") && !string.IsNullOrEmpty(loginKeep["FutureAcct"]))
                        {
                            cboFutureAcct.Items.Add(loginKeep["FutureAcct"]);
                            cboFutureAcct.SelectedIndex = 0;
                            chkKeepFutureAcct.Checked = true;
                        }
                    }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                // logUtil may still be null here if the failure came before it was created, hence
                // the null-conditional.
                ExceptionHandle(this, new ExceptionModel()
                {
                    Action = project.logUtil?.GetCurrentMethodName(),
                    Ex = ex
                });

                MessageBox.Show("程式初始化失敗: " + ex.Message);
            }
            finally
            {
                // Runs after every outcome, including the early returns that follow Close().
                project.OnWebExecuted();
            }
        }

        /// <summary>
        /// 選擇憑證路徑
        /// </summary>
        private void btnOpenCaPath_Click(object sender, EventArgs e)
        {
            // Single-file picker limited to .pfx and .p12 certificate files; cancelling leaves the
            // current path unchanged.
            OpenFileDialog openFileDialog = new OpenFileDialog()
            {
                Multiselect = false,
            };
            openFileDialog.Filter = "PFX Files (*.pfx)|*.pfx|憑證交換檔案 (*.p12)|*.p12"; //掛濾檔類型
            openFileDialog.Title = "請選擇憑證";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                txtCaPath.Text = openFileDialog.FileName;//如果選取則接下來取得其檔名資訊
            }
        }

        /// <summary>
        /// 登入
        /// </summary>
        private void btnLogin_Click(object sender, EventArgs e)
        {
            // All four fields are required; whitespace alone counts as empty because of Trim.
            if (txtUserLoginId.Text.Trim() == "")
            {
                MessageBox.Show("請輸入帳號");
                return;
            }
            if (txtUserLoginPwd.Text.Trim() == "")
            {
                MessageBox.Show("請輸入密碼");
                return;
            }
            if (txtCaPath.Text.Trim() == "")
            {
                MessageBox.Show("請輸入憑證路徑");
                return;
            }
            if (txtCaPwd.Text.Trim() == "")
            {
                MessageBox.Show("請輸入憑證密碼");
                return;
            }

            try
            {
                // Clears accounts from an earlier login or from the cache so that only this
                // login's accounts are listed.
                cboFutureAcct.Items.Clear();

                // The login ID is upper-cased before it is used and saved, so "a123" and "A123"
                // give the same stored value.
                UserProfile.UserLoginId = txtUserLoginId.Text.Trim().ToUpper();
                UserProfile.UserLoginPwd = txtUserLoginPwd.Text.Trim();
                UserProfile.UserCaPath = txtCaPath.Text.Trim();
                UserProfile.UserCaPwd = txtCaPwd.Text.Trim();

                var loginResult = fubonApi.NeoLogin(UserProfile.UserLoginId, UserProfile.UserLoginPwd, UserProfile.UserCaPath, UserProfile.UserCaPwd);
                // On failure the state goes back to -1 and the fields stay editable; the API
                // message is shown only when a result object came back.
                if (loginResult == null || !loginResult.isSuccess)
                {
                    startStatus = -1;

                    ShowMessage("富邦會員登入失敗");
                    if (loginResult != null)
                    {
                        ShowMessage(StrUtil.CheckNull(loginResult.message, ""));
                    }
                    return;
                }

                // Only futures/options accounts are listed, with null entries skipped; each entry
                // is the branch number followed by the account, e.g. "F001" + "1234567" gives
                // "F0011234567".
                List<FubonNeo.Sdk.Account> acctList = loginResult.data.Where(a => a?.accountType == "futopt").ToList();
                // If none match, the list stays empty and Connect refuses to start because nothing
                // is selected.
                if (acctList.Count > 0)
                {
                    foreach (var acct in acctList)
                    {
                        cboFutureAcct.Items.Add(acct.branchNo + acct.account);
                    }
                    cboFutureAcct.SelectedIndex = 0;
                }

                if (chkKeepIdPwd.Checked)
                {
                    loginKeep["UserLoginId"] = UserProfile.UserLoginId;
                    loginKeep["UserLoginPwd"] = SecurityUtil.Encode3DES(UserProfile.UserLoginPwd, project.EncyptKey);
                    loginKeep["UserCaPath"] = UserProfile.UserCaPath;
                    loginKeep["UserCaPwd"] = SecurityUtil.Encode3DES(UserProfile.UserCaPwd, project.EncyptKey);
                }
                else
                {
                    // Unchecking blanks only the four login keys; a saved FutureAcct stays in the
                    // file.
                    loginKeep["UserLoginId"] = "";
                    loginKeep["UserLoginPwd"] = "";
                    loginKeep["UserCaPath"] = "";
                    loginKeep["UserCaPwd"] = "";
                }
                FileUtil.WriteJsonFile(loginKeep, project.SysCode + "_Login.cache");

                // Locks the credentials that UserProfile now holds, so the later steps use the
                // values that were verified.
                txtUserLoginId.Enabled = false;
                txtUserLoginPwd.Enabled = false;
                txtCaPath.Enabled = false;
                txtCaPwd.Enabled = false;
                btnLogin.Enabled = false;
                btnOpenCaPath.Enabled = false;

                cboFutureAcct.Enabled = true;
                btnConnect.Enabled = true;
            }
            catch (Exception ex)
            {
                ExceptionHandle(this, new ExceptionModel()
                {
                    Action = project.logUtil.GetCurrentMethodName(),
                    Ex = ex
                });
            }
            finally
            {
                project.OnWebExecuted();
            }
        }

        /// <summary>
        /// 開始連線
        /// </summary>
        private async void btnConnect_Click(object sender, EventArgs e)
        {
            // Both checks read values set by btnLogin_Click or by the start token.
            if (UserProfile.UserLoginId == "")
            {
                MessageBox.Show("請輸入帳號");
                return;
            }
            if (StrUtil.CheckNull(cboFutureAcct.SelectedItem, "") == "")
            {
                MessageBox.Show("請選擇期貨帳號");
                return;
            }

            // Only arms the state machine; timer1_Tick does the server login on its next tick that
            // passes the 60-second gate.
            startStatus = 0;
            btnConnect.Enabled = false;
        }

        /// <summary>
        /// 視窗關閉
        /// </summary>
        private void FormLogin_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stopping the timer keeps further ticks from running the state machine while the form
            // closes.
            timer1.Stop();
        }

        /// <summary>
        /// 檢查啟動字串
        /// </summary>
        void CheckStartToken()
        {
            // An empty token leaves manual login in place.
            if (string.IsNullOrEmpty(startToken))
            {
                checkToken = false;
            }
            else
            {
                try
                {
                    // Expects nine '|' fields in the order DoStartExec writes them: time, user ID,
                    // login ID, password, certificate path, certificate password, futures account,
                    // end time and trade function. A value that contains '|' changes the count and
                    // the token is rejected.
                    var arrToken = SecurityUtil.Decode3DES(startToken, project.EncyptKey).Split('|');
                    if (arrToken.Length == 9)
                    {
                        // A user ID of "1" skips the time check.
                        if(arrToken[1] == "1")
                        {
                            // Win投資工具，不判斷時間，帳號登入也為1
                            checkToken = true;
                        }
                        else
                        {
                            // This local shadows the startTime field, so the timer gate is not
                            // affected.
                            DateTime startTime = Convert.ToDateTime(arrToken[0]);
                            double diffM = DateUtil.DateDiff(DateDiffCompareTypeEnum.Minute, startTime, DateTime.Now);
                            // Open window of ten minutes on either side: with a token time of
                            // 10:00, 10:09 is accepted and 10:10 is not.
                            if (diffM > -10 && diffM < 10)
                            {
                                checkToken = true;
                            }
                        }
                    }

                    if (checkToken)
                    {
                        //帳號設定
                        UserProfile.UserId = arrToken[1];
                        UserProfile.UserLoginId = arrToken[2];
                        UserProfile.UserLoginPwd = arrToken[3];
                        UserProfile.UserCaPath = arrToken[4];
                        UserProfile.UserCaPwd = arrToken[5];
                        UserProfile.UserFutureAcct = arrToken[6];
                        UserProfile.UseEndTime = arrToken[7];
                        UserProfile.TradeFunction = arrToken[8];
                    }
                }
                catch
                {
                    // A bad key, bad format or unparsable date all fall back to manual login.
                    checkToken = false;
                }
            }
        }

        /// <summary>
        /// 錯誤訊息處理
        /// </summary>
        public void ExceptionHandle(object sender, ExceptionModel model)
        {
            // The user field joins three values with underscores, e.g. "U1_F0011234567_Buyer".
            model.SysVer = Application.ProductVersion;
            model.UserId = UserProfile.UserId + "_" + UserProfile.UserFutureAcct + "_" + UserProfile.TradeFunction;

            ShowMessage(project.OnException(model));

            // Setting state 0 makes the timer retry the server login on a later tick, whichever
            // handler raised the exception.
            startStatus = 0;
            errorTimes = errorTimes + 1;
            // On the tenth error, state 9 makes the next tick stop the timer and exit the process.
            if (errorTimes >= 10)
            {
                btnConnect.Enabled = true;
                errorTimes = 0;

                startStatus = 9;
            }

            // After any error the login button is enabled again, Connect and the account list end
            // up disabled, and the form is enabled again.
            cboFutureAcct.Enabled = false;
            btnLogin.Enabled = true;
            btnConnect.Enabled = false;
            Enabled = true;
        }

        /// <summary>
        /// 顯示訊息
        /// </summary>
        public void ShowMessage(string msg)
        {
            // Timestamps each entry as "HH:mm:ss " when queued, not when shown; e.g. "14:05:09
            // message".
            queMessage.Enqueue(DateTime.Now.ToString("HH:mm:ss ") + msg);
        }

        /// <summary>
        /// 下載檔案
        /// </summary>
        private void DownloadFileTask()
        {
            try
            {
                // Runs inside a timer tick and waits on .Result, so the UI thread is blocked until
                // the whole file is written.
                using (var client = new System.Net.Http.HttpClient())
                {
                    using (System.Net.Http.HttpResponseMessage response = client.GetAsync(downloadPath, System.Net.Http.HttpCompletionOption.ResponseHeadersRead).Result)
                    {
                        response.EnsureSuccessStatusCode();
                        using (Stream streamToReadFrom = response.Content.ReadAsStreamAsync().Result)
                        {
                            // The package is saved as "<ProjectCode>.zip" in the working
                            // directory, and FileMode.Create replaces an earlier copy.
                            using (FileStream streamToWriteTo = new FileStream(SysConf.ProjectCode + ".zip", System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
                            {
                                streamToReadFrom.CopyTo(streamToWriteTo);
                            }
                        }
                    }
                }

                ShowMessage("下載完成");

                // Extracts, launches and then exits; an exception at any step sends the flow to
                // ExceptionHandle and state 0, which repeats the whole login.
                UnZip(SysConf.ProjectCode + ".zip");

                DoStartExec();
                startStatus = 9;
            }
            catch (Exception ex)
            {
                ExceptionHandle(this, new ExceptionModel()
                {
                    Action = project.logUtil.GetCurrentMethodName(),
                    Ex = ex
                });
            }
        }

        /// <summary>
        /// 執行程式
        /// </summary>
        private void DoStartExec()
        {
            try
            {
                // Builds the same nine-field layout that CheckStartToken parses, encrypted with
                // the same key and stamped with the current time, so the receiver can apply the
                // ten-minute check.
                string desToken = SecurityUtil.Encode3DES(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "|" + 
                    UserProfile.UserId + "|" + 
                    UserProfile.UserLoginId + "|" +
                    UserProfile.UserLoginPwd + "|" +
                    UserProfile.UserCaPath + "|" +
                    UserProfile.UserCaPwd + "|" +
                    UserProfile.UserFutureAcct + "|" +
                    UserProfile.UseEndTime + "|" +
                    UserProfile.TradeFunction,
                     project.EncyptKey);

                // The client must be at <current dir>\<ProjectCode>\<ProjectCode>.exe, and it runs
                // from that folder.
                var startInfo = new System.Diagnostics.ProcessStartInfo(
                    Environment.CurrentDirectory + @"\" + SysConf.ProjectCode + @"\" + SysConf.ProjectCode + ".exe");
                startInfo.Arguments = desToken;
                startInfo.WorkingDirectory = Environment.CurrentDirectory + @"\" + SysConf.ProjectCode;

                // Disposing the Process object frees only the handle; the started client keeps
                // running.
                using (var process = new System.Diagnostics.Process())
                {
                    process.StartInfo = startInfo;
                    process.Start();
                }

                startStatus = 9;
            }
            catch (Exception ex)
            {
                // A launch failure only shows a message; both callers still set state 9
                // afterwards, so the launcher exits anyway.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 刪除目錄及檔案
        /// </summary>
        void DeleteDirectoryAndFile(string path)
        {
            // Deletes the files first, then recurses into the subfolders, and finally removes the
            // folder once it is empty; a missing path does nothing.
            if (Directory.Exists(path))
            {
                foreach (string file in Directory.GetFiles(path))
                {
                    File.Delete(file);
                }
                foreach (string dir in Directory.GetDirectories(path))
                {
                    DeleteDirectoryAndFile(dir);
                }
                Directory.Delete(path);
            }
        }

        /// <summary>
        /// 解壓縮檔案
        /// </summary>
        void UnZip(string zipFileName)
        {
            using ICSharpCode.SharpZipLib.Zip.ZipInputStream s = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(System.IO.File.Open(zipFileName, System.IO.FileMode.Open));
            // Extracts into the current directory; existing files are overwritten, and for
            // DoStartExec to find the client the entries must start with the ProjectCode folder.
            ICSharpCode.SharpZipLib.Zip.ZipEntry theEntry;
            string baseDir = Path.GetFullPath(Directory.GetCurrentDirectory());
            // The trailing separator keeps the prefix check below from accepting a sibling folder
            // such as "C:\app2" when the base is "C:\app".
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseDir += Path.DirectorySeparatorChar;
            }
            while ((theEntry = s.GetNextEntry()) != null)
            {
                // Directory entries are skipped; folders are created from the file paths instead.
                if (theEntry.IsFile)
                {
                    string targetPath = Path.GetFullPath(Path.Combine(baseDir, theEntry.Name));
                    // Entries that resolve outside the base, e.g. "../x.dll", are skipped without
                    // being written.
                    if (!targetPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    var fi = new FileInfo(targetPath);
                    if (!fi.Directory.Exists)
                    {
                        fi.Directory.Create();
                    }
                    using FileStream streamWriter = fi.Create();
                    s.CopyTo(streamWriter);
                    streamWriter.Close();
                }
            }
            s.Close();
        }

        /// <summary>
        /// 報價結果回應
        /// </summary>
        private void FubonApi_OnActionMessage(object sender, ActionMessagePacket packet)
        {
            // Only "ShowMessage" and "UdpListen"/"Start" produce output; other actions are
            // ignored.
            if (packet.Action == "ShowMessage")
            {
                ShowMessage(StrUtil.CheckNull(packet.Message, ""));
            }
            if (packet.Action == "UdpListen")
            {
                if (packet.Message == "Start")
                {
                    ShowMessage("開始 Udp 監聽");
                }
            }
        }

        /// <summary>
        /// Ticks run one at a time on this instance, but MessageBox.Show pumps messages, so a tick
        /// can re-enter on the same thread; the in-progress states 1, 3 and 5 keep that nested tick
        /// from repeating a step.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                DateTime nowTime = DateTime.Now;

                if (startStatus == 0)
                {
                    // Server logins are at least 60 seconds apart: if the last one started at
                    // 10:00:00, a Connect at 10:00:20 waits until the tick at about 10:01:00.
                    if (DateUtil.DateDiff(DateDiffCompareTypeEnum.Second, startTime, nowTime) < 60)
                    {
                        return;
                    }
                    startTime = nowTime;

                    // State 1 also means a failed call stays idle until Connect sets state 0
                    // again.
                    startStatus = 1;

                    //網站檢查登入狀態
                    ApiLoginIn apiModel = new ApiLoginIn()
                    {
                        UserLoginId = UserProfile.UserLoginId,

                        FutureAcct = StrUtil.CheckNull(cboFutureAcct.SelectedItem, ""),

                        TradeFunction = UserProfile.TradeFunction,

                        Token = SecurityUtil.Encode3DES(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), project.EncyptKey),
                    };

                    var apiResult = WebApiUtil.CallPostModel<ApiLoginOut>(apiServer + "Api/Login", apiModel);
                    if (!string.IsNullOrEmpty(apiResult.errMsg))
                    {
                        MessageBox.Show(apiResult.errMsg);
                        btnConnect.Enabled = true;
                        return;
                    }

                    //驗證Token
                    var msg = WebApiUtil.ValidToken(apiResult.Token, project.EncyptKey);
                    if (msg != "")
                    {
                        MessageBox.Show(msg);
                        btnConnect.Enabled = true;
                        return;
                    }

                    UserProfile.UserId = apiResult.UserId;
                    UserProfile.UserFutureAcct = StrUtil.CheckNull(cboFutureAcct.SelectedItem, "");
                    UserProfile.UseEndTime = apiResult.UseEndTime.ToString("yyyy/MM/dd");

                    // With a start token, the cache file is never written.
                    if (!checkToken)
                    {
                        if (chkKeepFutureAcct.Checked)
                        {
                            loginKeep["FutureAcct"] = StrUtil.CheckNull(cboFutureAcct.SelectedItem, "");
                        }
                        else
                        {
                            loginKeep["FutureAcct"] = "";
                        }

                        FileUtil.WriteJsonFile(loginKeep, project.SysCode + "_Login.cache");
                    }

                    // 檢查有無更新
                    startStatus = 2;
                }
                else if (startStatus == 2)
                {
                    startStatus = 3;

                    //取最新程式版本
                    GetProjectZipIn apiGetVersion = new GetProjectZipIn
                    {
                        Token = SecurityUtil.Encode3DES(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), WinvestEncyptKey),

                        ProjectName = SysConf.ProjectCode
                    };

                    var apiGetVersionResult = WebApiUtil.CallPostModel<GetProjectVersionOut>(WinvestWebApi + "Api/GetProjectVersion", apiGetVersion);

                    //exe版號
                    newVersion = new Version(apiGetVersionResult.Version);

                    string projectExe = SysConf.ProjectCode + "/" + SysConf.ProjectCode + ".exe";
                    // The relative path depends on the working directory; nowVersion keeps its old
                    // value if the file is missing or its version does not parse.
                    if (File.Exists(projectExe))
                    {
                        string projectVersion = FileVersionInfo.GetVersionInfo(projectExe).ProductVersion;
                        if (!string.IsNullOrEmpty(projectVersion) && Version.TryParse(projectVersion, out Version clientVersion))
                        {
                            nowVersion = clientVersion;
                        }
                    }

                    if (nowVersion == null || newVersion > nowVersion || apiGetVersionResult.IsForcedUpdate == 1)
                    {
                        //下載程式
                        startStatus = 4;
                    }
                    else
                    {
                        //執行程式
                        DoStartExec();
                        startStatus = 9;
                    }
                }
                else if (startStatus == 4)
                {
                    startStatus = 5;
                    
                    // The token is URL-encoded so that any reserved characters survive the query
                    // string; Ver sends newVersion in Version's string form.
                    string downloadToken = SecurityUtil.Encode3DES(DateUtil.GetNowDateTime(), WinvestEncyptKey);

                    downloadPath = WinvestWebApi + $"api/DownloadProjectZip?Token={System.Web.HttpUtility.UrlEncode(downloadToken)}&ProjectName={SysConf.ProjectCode}&Ver={newVersion}";

                    DownloadFileTask();
                }
                else if (startStatus == 9)
                {
                    // Exit ends the whole process, not just the form, once the client has been
                    // started or after ten errors.
                    timer1.Stop();

                    //離開程式
                    Environment.Exit(0);
                }

                //發送Telegram錯誤訊息
                if (!project.IsTestMode && project.queLineError.Count > 0)
                {
                    LogUtil.TelegramNotify("[" + project.SysName + "]\n" + project.queLineError.Dequeue(),
                        SysConf.TelegramTokenMars, SysConf.TelegramChatId);
                }

                // Shows at most one queued message per tick, oldest first.
                if (queMessage.Count > 0)
                {
                    var msg = queMessage.Dequeue();
                    txtMessage.AppendText(msg + "\n");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandle(this, new ExceptionModel()
                {
                    Ex = ex
                });
            }
        }
    }
}
