/*
 * Loads application settings, logs failures and turns known database errors into short messages.
 * OnInitSystem reads appSettings.json and projectSettings.json unless configurations were already
 * assigned, decrypts the stored keys with PasswordSalt, picks the web service address by ExeEnv,
 * and builds logUtil and the Telegram notify settings. OnException then builds a detailed report
 * in completeMsg, maps the error text to a friendly message where it can, and logs and queues
 * reports it does not recognise. OnServiceExecuted flushes the log and clears isError. OnException
 * logs nothing until OnInitSystem has created logUtil.
 */
using JalbeBex.Model;
using JalbeBex.Util;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace JalbeBex.Base
{
    public class WinFormNotDbBase
    {

        /// <summary>
        /// Holds the full report of each unrecognised error that OnException handles, in arrival
        /// order.
        /// </summary>
        public Queue<string> queLineError = new Queue<string>();

        /// <summary>
        /// OnException sets this and OnServiceExecuted clears it, so it marks a failure since the
        /// last flush.
        /// </summary>
        public bool isError = false;
        /// <summary>
        /// Cleared at the start of each OnException call, so it holds only the latest report.
        /// </summary>
        public StringBuilder completeMsg = new StringBuilder();
        public LogUtil logUtil = null;
        public IConfiguration appConfig = null;
        public IConfiguration projectConfig = null;
        public string SysCode = "";
        public string SysName = "";
        public string EncyptKey = "";
        /// <summary>
        /// Decryption key for the EncyptKey and RaltetixEncyptKey settings, which appSettings
        /// stores 3DES-encoded.
        /// </summary>
        public string PasswordSalt = "PASSWORD_SALT_PLACEHOLDER";
        public bool IsTestMode = false;
        public NotifyModel TelegramMars;
        public string RaltetixWebApi = "";
        public string RaltetixEncyptKey = "";
        public string ExeEnv = "";
        public void OnInitSystem()
        {
            // The null checks let a caller assign its own configuration before calling this.
            if (appConfig == null)
            {
                appConfig = new ConfigurationBuilder()
                .AddJsonFile("appSettings.json")
                .Build();
            }

            if (projectConfig == null)
            {
                projectConfig = new ConfigurationBuilder()
               .AddJsonFile("projectSettings.json")
               .Build();
            }

            SysCode = StrUtil.CheckNull(appConfig.GetSection("SysCode").Value, "");
            SysName = StrUtil.CheckNull(appConfig.GetSection("SysName").Value, "");

            this.EncyptKey = StrUtil.CheckNull(appConfig.GetSection("EncyptKey").Value, "");
            this.EncyptKey = SecurityUtil.Decode3DES(this.EncyptKey, this.PasswordSalt);

            // Convert.ToBoolean returns false for a missing (null) setting and throws
            // FormatException for text other than true or false.
            this.IsTestMode = Convert.ToBoolean(appConfig.GetSection("IsTestMode").Value);

            this.ExeEnv = StrUtil.CheckNull(appConfig.GetSection("ExeEnv").Value, "");

            this.RaltetixWebApi = StrUtil.CheckNull(appConfig.GetSection("RaltetixWebApi").Value, "");
            this.RaltetixEncyptKey = StrUtil.CheckNull(appConfig.GetSection("RaltetixEncyptKey").Value, "");
            this.RaltetixEncyptKey = SecurityUtil.Decode3DES(this.RaltetixEncyptKey, this.PasswordSalt);

            // The Local environment replaces the web service address with LocalRaltetixWebApi, even
            // when that setting is empty.
            if (this.ExeEnv == ExecEnvEnum.Local.ToString())
            {
                this.RaltetixWebApi = StrUtil.CheckNull(appConfig.GetSection("LocalRaltetixWebApi").Value, "");
            }

            // The logger also receives the decrypted EncyptKey below.
            logUtil = new LogUtil(this.SysCode, StrUtil.CheckNull(appConfig.GetSection("LogOutputPath").Value, ""), "", "", "");
            logUtil.LogOutputEncode = Convert.ToBoolean(appConfig.GetSection("LogOutputEncode").Value);

            this.logUtil.encyptKey = this.EncyptKey;

            TelegramMars = new NotifyModel();
            TelegramMars.ChatId = StrUtil.CheckNull(appConfig.GetSection("TelegramMars")["ChatId"], "");
            TelegramMars.Token = StrUtil.CheckNull(appConfig.GetSection("TelegramMars")["Token"], "");
        }

        public string OnException(ExceptionModel exModel)
        {
            this.isError = true;
            completeMsg.Length = 0;

            string strExMsg = "";
            if (exModel.Message != null)
            {
                strExMsg = exModel.Message;
            }
            if (exModel.Ex != null)
            {
                if (strExMsg != "")
                {
                    // Example: a Message of "Save failed" and an Ex.Message of "timeout" give
                    // "Save failed；timeout".
                    strExMsg += "；";
                }

                strExMsg += exModel.Ex.Message;
            }

            if (exModel.SysVer != null)
            {
                completeMsg.AppendLine("SysVer: " + exModel.SysVer);
            }
            if (exModel.UserId != null)
            {
                completeMsg.AppendLine("UserId: " + exModel.UserId);
            }

            if (exModel.Action != null)
            {
                // The action goes before the text, so the model's Message filled below carries it too.
                strExMsg = exModel.Action + "\n" + strExMsg;
            }

            if (exModel.Param != null)
            {
                completeMsg.AppendLine("Param: " + exModel.Param);
            }

            // Text the caller supplied is kept. Only an empty Message gets the combined text.
            if (exModel.Message == null)
            {
                exModel.Message = strExMsg;
            }
            completeMsg.AppendLine("Exception.Message: " + strExMsg);

            if (exModel.Ex != null)
            {
                completeMsg.AppendLine("Exception.Type: " + exModel.Ex.GetType().Name);
                completeMsg.AppendLine("Exception.TargetSite: " + exModel.Ex.TargetSite?.ToString());
                completeMsg.AppendLine("Exception.StackTrace: " + exModel.Ex.StackTrace);
            }

            // Starts as true, and each branch below that knows the error clears it.
            bool isUnrecognisedError = true;
            if (logUtil != null)
            {
                logUtil.IsLog = true;

                // The case-sensitive search runs on the combined text, including any Action
                // prefix. The first branch that matches wins, so text that holds both PRIMARY KEY
                // and FOREIGN KEY gets the duplicate-data message.
                if (strExMsg.IndexOf("PRIMARY KEY") > -1
                   || strExMsg.IndexOf("唯一索引") > -1
                   || strExMsg.IndexOf("UNIQUE KEY") > -1)
                {
                    strExMsg = "新增資料重覆";
                    isUnrecognisedError = false;
                    logUtil.Append(strExMsg);
                }
                else if (strExMsg.IndexOf("FOREIGN KEY") > -1)
                {
                    strExMsg = "相關連資料未先建立";
                    isUnrecognisedError = false;
                    logUtil.Append(strExMsg);
                }
                else if (strExMsg.IndexOf("REFERENCE") > -1)
                {
                    strExMsg = "該資料已被使用，不可異動";
                    isUnrecognisedError = false;
                    logUtil.Append(strExMsg);
                }
                else if (strExMsg.IndexOf("讀取序列化路徑錯誤") > -1
                    || strExMsg.IndexOf("必須設定環境變數") > -1)
                {
                    // Throws instead of returning, so isError stays set and this call does not log
                    // or queue the report.
                    throw new Exception("系統初始化錯誤，請先執行 Init");
                }
                else if (strExMsg.IndexOf("__RequestVerificationToken") > -1)
                {
                    // Verification-token and AuthCheckError texts are returned unchanged and kept
                    // out of the error log and queue.
                    isUnrecognisedError = false;
                }
                else if (strExMsg.IndexOf("AuthCheckError") > -1)
                {
                    isUnrecognisedError = false;
                }

                if (isUnrecognisedError)
                {
                    // Only unrecognised errors write the full report, with its stack trace, to the
                    // error log.
                    logUtil.AppendErr(completeMsg.ToString());
                    this.queLineError.Enqueue(completeMsg.ToString());
                }
            }

            // Returns the mapped message, or the combined raw text when no branch matched.
            return strExMsg;
        }

        public void OnServiceExecuted()
        {
            if (logUtil != null)
            {
                // Writes out what OnException appended, then resets isError for the next service
                // call.
                logUtil.OutputLog();
            }
            this.isError = false;
        }
    }
}
