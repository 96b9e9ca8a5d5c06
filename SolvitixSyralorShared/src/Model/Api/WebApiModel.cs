using System;
using System.Collections.Generic;
using JalbeBex.Base;
using Solvitix.Syralor.Shared.Model.Shared;

namespace Solvitix.Syralor.Shared.Model.Api
{
    /// <summary>
    /// Only a container for the nested request and response types; it has no members of its own.
    /// </summary>
    public class WebApiModel
    {
        /// <summary>
        /// 取得版本
        /// </summary>
        public class LoginVersionReq : ApiModelBase
        {
            /// <summary>
            /// Names the product whose version is requested.
            /// </summary>
            public string TradeFunction { get; set; }
        }

        /// <summary>
        /// Reply to LoginVersionReq.
        /// </summary>
        public class LoginVersionResp : ApiModelBase
        {
            /// <summary>
            /// The version is carried as a string, so any comparison against it is textual unless
            /// the caller parses it.
            /// </summary>
            public string Version { get; set; }

            /// <summary>
            /// Repeats the TradeFunction of the request, so the reply can be matched to its
            /// product.
            /// </summary>
            public string TradeFunction { get; set; }
        }

        /// <summary>
        /// 登入輸入
        /// </summary>
        public class ApiLoginIn : ApiModelBase
        {
            /// <summary>
            /// 會員登入代號
            /// </summary>
            public string UserLoginId { get; set; }
            /// <summary>
            /// 期貨商帳號
            /// </summary>
            public string FutureAcct { get; set; }
            /// <summary>
            /// 交易商品
            /// </summary>
            public string TradeFunction { get; set; }
        }

        /// <summary>
        /// 登入輸出
        /// </summary>
        public class ApiLoginOut : ApiModelBase
        {
            /// <summary>
            /// 會員編號
            /// </summary>
            public string UserId { get; set; }
            /// <summary>
            /// 使用截止時間
            /// </summary>
            public DateTime UseEndTime { get; set; }
            /// <summary>
            /// 祝日清單
            /// </summary>
            public List<JalbeBex.Model.HolidayModel> listHoliday { get; set; }
        }

        /// <summary>
        /// 根據SQL字串取得 DataTable Json資料
        /// </summary>
        public class GetSqlDataIn : ApiModelBase
        {
            /// <summary>
            /// SQL
            /// </summary>
            public string sql { get; set; }
            /// <summary>
            /// SqlParameters參數 Json
            /// </summary>
            public string sParam { get; set; }
        }

        /// <summary>
        /// 資料庫執行SQL字串
        /// </summary>
        public class ExecuteSqlIn : ApiModelBase
        {
            /// <summary>
            /// SQL
            /// </summary>
            public string sql { get; set; }
            /// <summary>
            /// SqlParameters參數 Json
            /// </summary>
            public string sParam { get; set; }
        }
        /// <summary>
        /// 資料庫執行SQL字串
        /// </summary>
        public class ExecuteSqlOut : ApiModelBase
        {
            /// <summary>
            /// 影響筆數
            /// </summary>
            public int cnt { get; set; }
        }
    }
}
