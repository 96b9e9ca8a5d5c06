using System;
using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Model.Table
{
    /// <summary>
    /// 交易當前狀態
    /// </summary>
    public class Trade20Entity : EntityBase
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
        /// 交易商品年月
        /// </summary>
        public DateTime ContractDate { get; set; }
        /// <summary>
        /// 商品類型
        /// </summary>
        public string OptionProduct { get; set; }
        /// <summary>
        /// 總權益數
        /// </summary>
        public int Equity { get; set; }
        /// <summary>
        /// 可下單數
        /// </summary>
        public int AbleAmt { get; set; }
        /// <summary>
        /// 平倉獲利點數
        /// </summary>
        public double ProfitPoint { get; set; }
        /// <summary>
        /// 每口投資成本
        /// </summary>
        public double OpenCost { get; set; }
        /// <summary>
        /// 及時委託點數
        /// </summary>
        public double NowPoint { get; set; }
        /// <summary>
        /// 賣超購買差 大於0時做賣超 小於0時做購超
        /// </summary>
        public double ScPoint { get; set; }
        /// <summary>
        /// 溫度
        /// </summary>
        public double SpPoint { get; set; }
        /// <summary>
        /// 開倉溫度
        /// </summary>
        public double OpenTemperature { get; set; }
        /// <summary>
        /// SC平倉出場筆數
        /// </summary>
        public int ScCnt { get; set; }
        /// <summary>
        /// SP平倉出場筆數
        /// </summary>
        public int SpCnt { get; set; }
        /// <summary>
        /// BC買沽平倉出場筆數
        /// </summary>
        public int BcCnt { get; set; }
        /// <summary>
        /// BP買平倉出場筆數
        /// </summary>
        public int BpCnt { get; set; }
        /// <summary>
        /// 止損平倉交易次數 (SC)
        /// </summary>
        public int StopLossCnt { get; set; }
        /// <summary>
        /// 止盈平倉交易次數 (SP)
        /// </summary>
        public int StopProfitCnt { get; set; }
        /// <summary>
        /// 收盤實際權益 (日/夜)
        /// </summary>
        public double? EquityProfit { get; set; }
        /// <summary>
        /// 平倉後獲利點數
        /// </summary>
        public double? CloseProfitPoint { get; set; }
        /// <summary>
        /// 預計收盤總權益
        /// </summary>
        public double? ExpectedTotalProfit { get; set; }
        /// <summary>
        /// 內扣-結算月
        /// </summary>
        public DateTime? FinalSettleContractDate { get; set; }
        /// <summary>
        /// 協助單 > 自動換約
        /// </summary>
        public string StatistAutoExchangeContract { get; set; }
        /// <summary>
        /// 協助單 > 內扣-每口投資成本
        /// </summary>
        public int? StatistInvestCost { get; set; }
        /// <summary>
        /// 協助單 > 內扣-交易啟動設定
        /// </summary>
        public int? StatistStatus { get; set; }
        /// <summary>
        /// 協助單 > 內扣-交易商品年月
        /// </summary>
        public DateTime? StatistContractDate { get; set; }
    }
}
