// Part of the WebApiServer stand-in (see Program.cs): the endpoints of the login program (003).
// Api/GetLoginVersion answers the login program's current version for a trade function, and
// Api/Login a member (Aut01) with a subscription (Order01) for the futures account and trade
// function that runs now; both check the time token made with the EncyptKey. Api/GetProjectVersion
// and api/DownloadProjectZip serve the packaged programs, each a folder under the projects folder
// (the exe {ProjectName}/{ProjectName}.exe gives the version; the zip holds the folder's files under
// {ProjectName}/); Api/LogSysStackTrace takes error reports. These check the token made with the
// Winvest key. The Telegram bot address bot{token}/sendMessage stands in for the Telegram Bot API.
// The reports and the Telegram messages are appended to the records file, one JSON line each.
// The versions of the login program and the forced updates are read from the login data file at
// every call (see LoginData.json).
using Dapper;
using JalbeBex.Base;
using JalbeBex.Model;
using JalbeBex.Network;
using JalbeBex.Util;
using Newtonsoft.Json;
using Solvitix.Syralor.Shared.Model.Api;
using System.Diagnostics;
using System.Globalization;
using System.IO.Compression;
using System.Net;

namespace WebApiServer
{
    public partial class ApiServer
    {
        /// <summary>
        /// The contents of the login data file.
        /// </summary>
        private class LoginData
        {
            /// <summary>
            /// The login program's current version by trade function.
            /// </summary>
            public Dictionary<string, string> LoginVersion = new Dictionary<string, string>();
            /// <summary>
            /// The packaged programs that every client must download again (IsForcedUpdate 1).
            /// </summary>
            public List<string> ForcedUpdate = new List<string>();
        }

        private string loginDataPath;
        private string projectsPath;
        private string recordsPath;
        /// <summary>
        /// The decrypted Winvest key.
        /// </summary>
        private string winvestKey;

        private void RegisterLogin()
        {
            string[] args = Environment.GetCommandLineArgs();
            loginDataPath = Program.Setting(args, "logindata", true);
            projectsPath = Program.Setting(args, "projects", true);
            recordsPath = Program.Setting(args, "records", true);
            winvestKey = SecurityUtil.Decode3DES(Program.Setting(args, "winvestkey", false), "w");

            routes["Api/GetLoginVersion"] = context => Answer<WebApiModel.LoginVersionReq, WebApiModel.LoginVersionResp>(context, encyptKey, GetLoginVersion);
            routes["Api/Login"] = context => Answer<WebApiModel.ApiLoginIn, WebApiModel.ApiLoginOut>(context, encyptKey, Login);
            routes["Api/GetProjectVersion"] = context => Answer<ProjectRequest, ProjectVersion>(context, winvestKey, GetProjectVersion);
            routes["api/DownloadProjectZip"] = DownloadProjectZip;
            routes["Api/LogSysStackTrace"] = context => Answer<SysStackTrace, ApiModelBase>(context, winvestKey, LogSysStackTrace);
            routes["bot" + Program.Setting(args, "telegramtoken", false) + "/sendMessage"] = TelegramSendMessage;
        }

        private void GetLoginVersion(WebApiModel.LoginVersionReq request, WebApiModel.LoginVersionResp response)
        {
            response.TradeFunction = request.TradeFunction;
            LoginData data = JsonConvert.DeserializeObject<LoginData>(File.ReadAllText(loginDataPath));
            if (!data.LoginVersion.TryGetValue(request.TradeFunction ?? "", out string version))
            {
                throw new Exception("查無交易功能: " + request.TradeFunction);
            }
            response.Version = version;
        }

        /// <summary>
        /// The member by login id, then its subscription for the account and trade function that
        /// has started and not ended; the latest ending one when there are several.
        /// </summary>
        private void Login(WebApiModel.ApiLoginIn request, WebApiModel.ApiLoginOut response)
        {
            int? userId = db.QueryFirstOrDefault<int?>("SELECT UserId FROM Aut01 WHERE UserLoginId = @UserLoginId", new { request.UserLoginId });
            if (userId == null)
            {
                throw new Exception("查無會員: " + request.UserLoginId);
            }
            string useEndTime = db.QueryFirstOrDefault<string>(
                "SELECT UseEndTime FROM Order01 WHERE UserId = @UserId AND FutureAcct = @FutureAcct AND TradeFunction = @TradeFunction"
                + " AND UseStartTime <= @Now AND UseEndTime >= @Now ORDER BY UseEndTime DESC",
                new { UserId = userId, request.FutureAcct, request.TradeFunction, Now = DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture) });
            if (useEndTime == null)
            {
                throw new Exception("期貨帳號 " + request.FutureAcct + " 無使用中的訂閱");
            }
            response.UserId = userId.ToString();
            response.UseEndTime = DateTime.ParseExact(useEndTime, DateFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The ProductVersion of the packaged program's exe.
        /// </summary>
        private void GetProjectVersion(ProjectRequest request, ProjectVersion response)
        {
            string exe = Path.Combine(projectsPath, request.ProjectName ?? "", request.ProjectName + ".exe");
            if (!File.Exists(exe))
            {
                throw new Exception("查無程式: " + request.ProjectName);
            }
            response.Version = FileVersionInfo.GetVersionInfo(exe).ProductVersion;
            response.IsForcedUpdate = JsonConvert.DeserializeObject<LoginData>(File.ReadAllText(loginDataPath)).ForcedUpdate.Contains(request.ProjectName) ? 1 : 0;
        }

        /// <summary>
        /// The packaged program's folder as a zip, its entries under {ProjectName}/, written to the
        /// response as it is built (so each entry's size follows its data); a bad token or an
        /// unknown program gets 403 or 404.
        /// </summary>
        private void DownloadProjectZip(HttpListenerContext context)
        {
            string projectName = context.Request.QueryString["ProjectName"] ?? "";
            string folder = Path.Combine(projectsPath, projectName);
            string errMsg = WebApiUtil.ValidToken(context.Request.QueryString["Token"], winvestKey);
            context.Response.StatusCode = errMsg != "" ? 403 : projectName == "" || !Directory.Exists(folder) ? 404 : 200;
            if (context.Response.StatusCode != 200)
            {
                return;
            }
            context.Response.ContentType = "application/zip";
            context.Response.SendChunked = true;
            using (ZipArchive archive = new ZipArchive(context.Response.OutputStream, ZipArchiveMode.Create, true))
            {
                foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                {
                    string name = projectName + "/" + file.Substring(folder.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/');
                    using (Stream entry = archive.CreateEntry(name).Open())
                    using (FileStream source = File.OpenRead(file))
                    {
                        source.CopyTo(entry);
                    }
                }
            }
        }

        private void LogSysStackTrace(SysStackTrace request, ApiModelBase response)
        {
            Record("Api/LogSysStackTrace", new Dictionary<string, string> { { "SysCode", request.SysCode }, { "NotifyType", request.NotifyType }, { "StackTrace", request.StackTrace } });
        }

        /// <summary>
        /// Takes the form fields chat_id and text, as the Telegram Bot API does.
        /// </summary>
        private void TelegramSendMessage(HttpListenerContext context)
        {
            string form;
            using (StreamReader reader = new StreamReader(context.Request.InputStream))
            {
                form = reader.ReadToEnd();
            }
            var fields = System.Web.HttpUtility.ParseQueryString(form);
            Record("sendMessage", new Dictionary<string, string> { { "chat_id", fields["chat_id"] }, { "text", fields["text"] } });
            WriteModel(context, new { ok = true });
        }

        /// <summary>
        /// Appends one JSON line: the endpoint, the time and what it was sent.
        /// </summary>
        private void Record(string endpoint, Dictionary<string, string> sent)
        {
            sent["Endpoint"] = endpoint;
            sent["Time"] = DateUtil.GetNowDateTime();
            File.AppendAllText(recordsPath, JsonConvert.SerializeObject(sent) + Environment.NewLine);
        }

        /// <summary>
        /// GetProjectZipIn as the login program posts it.
        /// </summary>
        private class ProjectRequest : ApiModelBase
        {
            public string ProjectName { get; set; }
        }

        /// <summary>
        /// GetProjectVersionOut as the login program reads it.
        /// </summary>
        private class ProjectVersion : ApiModelBase
        {
            public string Version { get; set; }
            public int IsForcedUpdate { get; set; }
        }
    }
}
