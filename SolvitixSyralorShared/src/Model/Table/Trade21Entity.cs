using System;
using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Model.Table
{
    /// <summary>
    /// 開平倉交易保留當前狀態
    /// </summary>
    public class Trade21Entity : EntityBase
    {
        /// <summary>
        /// 會員編號 (代理者編號)
        /// </summary>
        public int UserId { get; set; }
        /// <summary>
        /// 理貨事業帳號 (代理者帳號)
        /// </summary>
        public string FutureAcct { get; set; }
        /// <summary>
        /// 交易商品
        /// </summary>
        public string TradeFunction { get; set; }
        /// <summary>
        /// 記錄時間
        /// </summary>
        public DateTime RecordTime { get; set; }
        /// <summary>
        /// 交易商品年月
        /// </summary>
        public DateTime ContractDate { get; set; }
        /// <summary>
        /// 商品類型
        /// </summary>
        public string OptionProduct { get; set; }
        /// <summary>
        /// 開倉溫度    開倉時的溫度
        /// </summary>
        public double OpenTemperature { get; set; }
        /// <summary>
        /// 收盤實際權益 (日/夜)
        /// </summary>
        public double? EquityProfit { get; set; }
        /// <summary>
        /// 開倉比率
        /// </summary>
        public int? AbleAmtRatio { get; set; }
    }
}
