using JalbeBex.Base;
using System;

namespace Solvitix.Syralor.Shared.Model.PacketItem
{
    /// <summary>
    /// 損益統計
    /// </summary>
    public class SolvitixAllProfitStatistPacket : PacketBase
    {
        /// <summary>
        /// 自動換月
        /// </summary>
        public string AutoExchangeContract { get; set; }
        /// <summary>
        /// 交易商品年月
        /// </summary>
        public DateTime ContractDate { get; set; }
        /// <summary>
        /// 最高利潤
        /// </summary>
        public double HighestProfit { get; set; }
        /// <summary>
        /// 平均獲利
        /// </summary>
        public double AvgProfit { get; set; }
        /// <summary>
        /// 平均虧損
        /// </summary>
        public double AvgLoss { get; set; }
        /// <summary>
        /// 最高虧損
        /// </summary>
        public double HighestLoss { get; set; }
        /// <summary>
        /// 利潤損失比率
        /// </summary>
        public string ProfitLossRatio { get; set; }
        /// <summary>
        /// 統計時間
        /// </summary>
        public DateTime CalcTime { get; set; } = DateTime.Now;
    }
}
