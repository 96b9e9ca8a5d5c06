/*
 * Holds the state for one service or web run: configuration, logger, database manager, cache and
 * business settings, all built by OnInitSystem from appSettings.json. OnInitProject then adds the
 * Winvest web API address and key from projectSettings.json. OnInitSystem must run before the
 * other methods, because they rely on ExeEnv, logUtil and dbManager. When a run fails, OnException
 * sets isError, rolls back and turns constraint messages into user text. OnServiceExecuted or
 * OnWebExecuted then commits only if isError is false, flushes the log and clears isError so the
 * instance can take the next run.
 */
using JalbeBex.Base;
using JalbeBex.DB;
using JalbeBex.Form;
using JalbeBex.Model;
using JalbeBex.Network;
using JalbeBex.Setting;
using JalbeBex.Util;
using Microsoft.Extensions.Configuration;
using Solvitix.Syralor.Shared.Business.Setting;
using Solvitix.Syralor.Shared.Model.Table;
using System.Text;
using static System.Net.Mime.MediaTypeNames;

namespace Solvitix.Syralor.Shared.Base
{
    public class ProjectBase
    {
        /// <summary>
        /// Loaded from appSettings.json only when nothing was assigned before OnInitSystem runs.
        /// </summary>
        public IConfiguration? appConfig;
        /// <summary>
        /// Loaded from projectSettings.json only when nothing was assigned before OnInitProject
        /// runs.
        /// </summary>
        public IConfiguration? projectConfig;
        public LogUtil? logUtil;
        public DBManager? dbManager;
        public AppCache? appCache;
        public BusinessSetting? businessSetting;
        /// <summary>
        /// Set from configuration; when true, OnWebExecuted keeps queued messages instead of
        /// sending them.
        /// </summary>
        public bool IsTestMode = false;

        public string SysCode = "Contoso";
        public string SysName = "";
        public string ExeEnv = "";
        public string dbConnStr = "";
        /// <summary>
        /// Decoded key: it decodes the database password in OnInitSystem and is passed to logUtil.
        /// </summary>
        public string EncyptKey = "";
        /// <summary>
        /// Used to decode EncyptKey and WinvestEncyptKey as they are read from configuration.
        /// </summary>
        public string PasswordSalt = "w";

        public string WinvestWebApi = "";
        public string WinvestEncyptKey = "";

        public string HostIp = "";
        /// <summary>
        /// Set by OnException and cleared by both end-of-run methods; while true, the end-of-run
        /// methods skip the commit.
        /// </summary>
        public bool isError = false;

        /// <summary>
        /// Filled by OnException only for errors it does not classify, and sent by OnWebExecuted
        /// with NotifyType "Error".
        /// </summary>
        public Queue<string> queLineError = new Queue<string>();
        /// <summary>
        /// Sent by OnWebExecuted with NotifyType "SolvitixOperation".
        /// </summary>
        public Queue<string> queLineOperation = new Queue<string>();

        /// <summary>
        /// Cleared at the start of each OnException call, so it only holds details of the latest
        /// exception.
        /// </summary>
        public StringBuilder completeMsg = new StringBuilder();

        public void OnInitSystem(string entryFileName, string hostIp, string browser)
        {
            if (appConfig == null)
            {
                appConfig = new ConfigurationBuilder()
                    .AddJsonFile("appSettings.json")
                    .Build();
            }
            SysCode = StrUtil.CheckNull(appConfig.GetSection("SysCode").Value, "");
            SysName = StrUtil.CheckNull(appConfig.GetSection("SysName").Value, "");
            // Convert.ToBoolean returns false for a missing setting (null) and throws
            // FormatException for text other than true or false.
            IsTestMode = Convert.ToBoolean((appConfig.GetSection("IsTestMode").Value));

            // EncyptKey must be decoded before the password at the end of the environment branch,
            // because it is the key for that decode.
            EncyptKey = SecurityUtil.Decode3DES(StrUtil.CheckNull(appConfig.GetSection("EncyptKey").Value, ""), PasswordSalt);

            ExeEnv = StrUtil.CheckNull(appConfig.GetSection("ExeEnv").Value, "");
            string password = "";
            // ExeEnv must exactly match an ExecEnvEnum name. Prod reads the ProdSqlServer entries,
            // Test and Local share the TestSqlServer entries, and any other value throws.
            if (ExeEnv == ExecEnvEnum.Prod.ToString())
            {
                //正式站
                dbConnStr = StrUtil.CheckNull(appConfig.GetConnectionString("ProdSqlServer"), "");
                password = StrUtil.CheckNull(appConfig.GetSection("DatabasePassword")["ProdSqlServer"], "");
            }
            else if (ExeEnv == ExecEnvEnum.Test.ToString() || ExeEnv == ExecEnvEnum.Local.ToString())
            {
                dbConnStr = StrUtil.CheckNull(appConfig.GetConnectionString("TestSqlServer"), "");
                password = StrUtil.CheckNull(appConfig.GetSection("DatabasePassword")["TestSqlServer"], "");
            }
            else
            {
                throw new Exception("ExeEnv 設定錯誤: " + ExeEnv);
            }
            password = SecurityUtil.Decode3DES(password, EncyptKey);
            // The stored connection string holds a {Password} placeholder. For example,
            // "...;Password={Password}" becomes "...;Password=" followed by the decoded password.
            dbConnStr = dbConnStr.Replace("{Password}", password);

            logUtil = new LogUtil(SysCode, StrUtil.CheckNull(appConfig.GetSection("LogOutputPath").Value, ""), entryFileName, hostIp, browser);
            logUtil.LogOutputEncode = Convert.ToBoolean(appConfig.GetSection("LogOutputEncode").Value);
            logUtil.encyptKey = EncyptKey;
            // This DBManager and the one passed to businessSetting are the same object, so they
            // share one connection and one transaction.
            dbManager = new DBManager(logUtil, dbConnStr);
            appCache = new AppCache(logUtil);
            appCache.IdNameStart = SysCode + ";";
            businessSetting = new BusinessSetting();
            businessSetting.logUtil = logUtil;
            businessSetting.appCache = appCache;

            businessSetting.SequenceTableName = StrUtil.CheckNull(appConfig.GetSection("TableName:Sequence")["Name"], "");
            // Binding returns null when the TableName:Sequence:Column section is missing.
            businessSetting.SequenceColumns = appConfig.GetSection("TableName:Sequence:Column").Get<List<string>>();
            businessSetting.ColumnDefineTableName = StrUtil.CheckNull(appConfig.GetSection("TableName:ColumnDefine")["Name"], "");
            //業務設定初始化
            businessSetting.dbManager = dbManager;

            HostIp = hostIp;
            // Makes the legacy code-page encodings available on .NET, which does not expose them
            // by default.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// ExeEnv comes from OnInitSystem. If OnInitSystem has not run, ExeEnv is empty and the
        /// base WinvestWebApi value is kept.
        /// </summary>
        public void OnInitProject()
        {
            if (projectConfig == null)
            {
                projectConfig = new ConfigurationBuilder()
                    .AddJsonFile("projectSettings.json")
                    .Build();
            }
            WinvestWebApi = StrUtil.CheckNull(projectConfig.GetSection("WinvestWebApi").Value, "");
            // Decoded with PasswordSalt, not with EncyptKey.
            WinvestEncyptKey = SecurityUtil.Decode3DES(StrUtil.CheckNull(projectConfig.GetSection("WinvestEncyptKey").Value, ""), PasswordSalt);

            // Test and Local replace the address with their own entries, and Prod keeps
            // WinvestWebApi. An empty entry leaves the address empty.
            if (ExeEnv == ExecEnvEnum.Test.ToString())
            {
                WinvestWebApi = StrUtil.CheckNull(projectConfig.GetSection("TestWinvestWebApi").Value, "");
            }
            else if (ExeEnv == ExecEnvEnum.Local.ToString())
            {
                WinvestWebApi = StrUtil.CheckNull(projectConfig.GetSection("LocalWinvestWebApi").Value, "");
            }
        }

        /// <summary>
        /// Rebuilds the static holiday list in ExchangeUtil from the settings rows of calendar type
        /// Holiday, then writes the list as JSON to listHoliday.cache in the working directory.
        /// </summary>
        public void SetExchangeHoliday(SettingBusiness busSetting)
        {
            if (ExchangeUtil.listHoliday == null)
            {
                ExchangeUtil.listHoliday = new List<HolidayModel>();
            }
            ExchangeUtil.listHoliday.Clear();
            // This changes the caller's SettingBusiness object, and CalendarType stays "Holiday"
            // after the method returns.
            busSetting.CalendarType = "Holiday";
            foreach (Setting04Join row in busSetting.SelectSetting04<Setting04Join>())
            {
                HolidayModel model = new HolidayModel();
                model.CalendarDate = row.CalendarDate;
                model.CalendarDuration = row.CalendarDuration;
                ExchangeUtil.listHoliday.Add(model);
            }

            // With append set to false, each call overwrites the file and does not add to it.
            StreamWriter streamWriter = new StreamWriter("listHoliday.cache", false, System.Text.Encoding.UTF8);
            streamWriter.WriteLine(Newtonsoft.Json.JsonConvert.SerializeObject(ExchangeUtil.listHoliday));
            streamWriter.Flush();
            streamWriter.Close();
        }

        /// <summary>
        /// Posts one message to the WinvestWebApi log endpoint. Any exception during the post is
        /// caught and dropped, so the caller never fails because of it.
        /// </summary>
        public void WinvestLogSysStackTrace(string trace, string NotifyType)
        {
            try
            {
                SysStackTrace post = new SysStackTrace();
                // The token is the current date and time encrypted with WinvestEncyptKey.
                post.Token = SecurityUtil.Encode3DES(DateUtil.GetNowDateTime(), WinvestEncyptKey);
                post.SysCode = SysCode;
                post.StackTrace = trace;
                post.NotifyType = NotifyType;
                // The path is appended directly, so WinvestWebApi must end with a slash. The reply
                // is not checked.
                WebApiUtil.CallPostModel<ApiModelBase>(WinvestWebApi + "Api/LogSysStackTrace", post);
            }
            catch (Exception ex)
            {
                //不影響運作
                string msg = ex.Message;
            }
        }

        /// <summary>
        /// Builds the user message and the full log text. Example: Message "Insert failed", an
        /// exception "Violation of PRIMARY KEY..." and Action "Save" give "Save\nInsert
        /// failed；Violation of PRIMARY KEY...". That message matches the first rule, so the method
        /// returns the duplicate-data text and nothing is queued.
        /// </summary>
        public string OnException(ExceptionModel exModel)
        {
            isError = true;
            try
            {
                if (dbManager != null)
                {
                    dbManager.Rollback();
                }
            }
            catch (Exception ex)
            {
                // A rollback failure is added to Message, so it also appears in errMsg.
                exModel.Message += "\nRollback Exception: " + ex.Message;
            }

            completeMsg.Length = 0;

            string errMsg = "";
            if (exModel.Message != null)
            {
                errMsg = exModel.Message;
            }
            if (exModel.Ex != null)
            {
                if (errMsg != "")
                    errMsg += "；";
                errMsg += exModel.Ex.Message;
            }

            if (exModel.SysVer != null)
            {
                completeMsg.AppendLine($"SysVer: {exModel.SysVer}");
            }
            if (exModel.UserId != null)
            {
                completeMsg.AppendLine("UserId: " + exModel.UserId);
            }

            // The Action is added in front only after both messages are joined, so a null Message
            // is replaced below by text that includes the Action.
            if (exModel.Action != null)
            {
                errMsg = exModel.Action + "\n" + errMsg;
            }
            if (exModel.Param != null)
            {
                completeMsg.AppendLine("Param: " + exModel.Param);
            }
            if (exModel.Message == null)
            {
                exModel.Message = errMsg;
            }
            if (HostIp != "")
            {
                completeMsg.AppendLine("Host IP: " + HostIp);
            }

            completeMsg.AppendLine("Exception.Message: " + errMsg);
            if (exModel.Ex != null)
            {
                completeMsg.AppendLine("Exception.Type: " + exModel.Ex.GetType().Name);
                completeMsg.AppendLine("Exception.TargetSite: " + exModel.Ex.TargetSite);
                completeMsg.AppendLine("Exception.StackTrace: " + exModel.Ex.StackTrace);
            }

            bool ret = true;
            // The mapping and logging below run only when logUtil exists. Without logUtil, the raw
            // errMsg is returned and nothing is queued.
            if (logUtil != null)
            {
                logUtil.IsLog = true;
                // The order of these tests matters. A message that contains both FOREIGN KEY and
                // REFERENCE takes the foreign-key branch.
                if (errMsg.IndexOf("PRIMARY KEY") > -1 || errMsg.IndexOf("唯一索引") > -1 || errMsg.IndexOf("UNIQUE KEY") > -1)
                {
                    errMsg = "新增資料重覆";
                    ret = false;
                    logUtil.Append(errMsg);
                }
                else if (errMsg.IndexOf("FOREIGN KEY") > -1)
                {
                    errMsg = "相關連資料未先建立";
                    ret = false;
                    logUtil.Append(errMsg);
                }
                else if (errMsg.IndexOf("REFERENCE") > -1)
                {
                    errMsg = "該資料已被使用，不可異動";
                    ret = false;
                    logUtil.Append(errMsg);
                }
                else if (errMsg.IndexOf("讀取序列化路徑錯誤") > -1 || errMsg.IndexOf("必須設定環境變數") > -1)
                {
                    // This throws out of OnException. completeMsg is then neither logged nor
                    // queued.
                    throw new Exception("系統初始化錯誤，請先執行 Init");
                }
                else if (errMsg.IndexOf("__RequestVerificationToken") > -1)
                {
                    // Errors about the verification token are returned unchanged but are not
                    // logged as errors.
                    ret = false;
                }
                else
                {
                    if (errMsg.IndexOf("AuthCheckError") > -1)
                    {
                        ret = false;
                    }
                }
                // Only errors that match none of the rules reach the error log and the queue that
                // OnWebExecuted sends.
                if (ret)
                {
                    logUtil.AppendErr(completeMsg.ToString());
                    queLineError.Enqueue(completeMsg.ToString());
                }
            }
            return errMsg;
        }
        /// <summary>
        /// Unlike OnWebExecuted, this keeps the connection open and does not send the queues, so
        /// queued items wait for a later OnWebExecuted.
        /// </summary>
        public void OnServiceExecuted()
        {
            if (!isError)
            {
                if (dbManager != null)
                {
                    dbManager.Commit();
                }
            }
            if (logUtil != null)
            {
                logUtil.OutputLog();
            }
            isError = false;
        }
        /// <summary>
        /// Finishes a web request: commits unless it failed, closes the connection, flushes the log
        /// and, outside test mode, sends every queued message.
        /// </summary>
        public void OnWebExecuted()
        {
            if (!isError)
            {
                if (dbManager != null)
                {
                    dbManager.Commit();
                }
            }
            if (dbManager != null)
            {
                dbManager.Close();
            }
            if (logUtil != null)
            {
                logUtil.OutputLog();
            }
            if (!IsTestMode)
            {
                // Each item is removed from the queue before it is posted, and post failures are
                // dropped, so an item that fails to send is lost.
                while (queLineError.Count > 0)
                {
                    WinvestLogSysStackTrace(queLineError.Dequeue(), "Error");
                }
                while (queLineOperation.Count > 0)
                {
                    WinvestLogSysStackTrace(queLineOperation.Dequeue(), "SolvitixOperation");
                }
            }
            isError = false;
        }
    }
}
