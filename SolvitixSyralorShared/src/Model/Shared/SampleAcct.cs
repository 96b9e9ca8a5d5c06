using System;

namespace Solvitix.Syralor.Shared.Model.Shared
{
    /// <summary>
    /// 範本帳號記錄
    /// </summary>
    public class SampleAcct
    {
        /// <summary>
        /// Id is a string here, while UserId is an int. ContractDate, EquityProfit, AbleAmtRatio
        /// and OpenTemperature are nullable, unlike the same fields in Trade21Entity, so a snapshot
        /// can leave them unset.
        /// </summary>
        public string Id { get; set; }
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
        public DateTime? ContractDate { get; set; }
        /// <summary>
        /// 商品類型(日/夜)
        /// </summary>
        public string OptionProduct { get; set; }
        /// <summary>
        /// 收盤實際權益 (日/夜)
        /// </summary>
        public double? EquityProfit { get; set; }
        /// <summary>
        /// 開倉比率
        /// </summary>
        public int? AbleAmtRatio { get; set; }
        /// <summary>
        /// 開倉溫度
        /// </summary>
        public double? OpenTemperature { get; set; }
    }
}
