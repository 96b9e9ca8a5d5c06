using System;

namespace Solvitix.Syralor.Shared.Model.Table
{
    /// <summary>
    /// 交易當前狀態
    /// </summary>
    public class Trade20Join : Trade20Entity
    {
        /// <summary>
        /// SocketId
        /// </summary>
        public string SocketId { get; set; }
        /// <summary>
        /// 是否取得期貨商帳密
        /// </summary>
        public string IsOrderConn { get; set; }
        /// <summary>
        /// 開倉比率
        /// </summary>
        public int AbleAmtRatio { get; set; }
        /// <summary>
        /// 記錄時間
        /// </summary>
        public DateTime RecordTime { get; set; }
        /// <summary>
        /// 檢視客戶端數目
        /// </summary>
        public int WebViews { get; set; } = 0;
        /// <summary>
        /// 啟用狀態
        /// </summary>
        public int ClientStartStatus { get; set; } = 0;
        /// <summary>
        /// 買方統計>交易回報率(%)
        /// </summary>
        public double? BuyerProfitRatio { get; set; }
        /// <summary>
        /// /買方卷商買進日期
        /// </summary>
        public DateTime? BuyerContractDate { get; set; }
        /// <summary>
        /// 買方卷商設定每囗成本
        /// </summary>
        public double? BuyerMaxCostPoint { get; set; }
    }
}
