namespace Solvitix.Syralor.Shared.Model.Table
{
    /// <summary>
    /// 交易委託記錄
    /// </summary>
    public class Trade10Join : Trade10Entity
    {
        /// <summary>
        /// 原委託交易編號
        /// </summary>
        public string oriTradeId { get; set; }
        /// <summary>
        /// 期貨商委託書號
        /// </summary>
        public string myOrderSeqNo { get; set; } = "";
        /// <summary>
        /// 是否為止澗模式單
        /// </summary>
        public bool IsStopOrder { get; set; }
        /// <summary>
        /// 及時點數
        /// </summary>
        public double? NowPrice { get; set; }
        /// <summary>
        /// 獲利點數
        /// </summary>
        public double? ProfitPoint { get; set; }
        /// <summary>
        /// 獲利比率
        /// </summary>
        public double? ProfitPercent { get; set; }
        /// <summary>
        /// 距離最高/低價
        /// </summary>
        public int? Distance { get; set; }
        /// <summary>
        /// 是否傳送回報
        /// </summary>
        public bool IsSendReplyCheck { get; set; }
        /// <summary>
        /// 委託基準價
        /// </summary>
        public double PriceBenchmark { get; set; }
    }

}
