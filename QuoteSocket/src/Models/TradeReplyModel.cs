namespace QuoteSocket.Models
{
    /// <summary>
    /// 成交回報回覆Model
    /// </summary>
    public class TradeReplyModel
    {
        /// <summary>
        /// 帳號
        /// </summary>
        public string futureAcct { get; set; } = "";
        /// <summary>
        /// 委託長編號
        /// </summary>
        public string orderNo { get; set; } = "";
        /// <summary>
        /// 成交回報狀態
        /// </summary>
        public string tradeStatus { get; set; } = "";
        /// <summary>
        /// 單一交易所成交時間
        /// </summary>
        public DateTime tradeTime { get; set; }
        /// <summary>
        /// 單一交易所成交價格
        /// </summary>
        public double? tradePrice { get; set; }
        /// <summary>
        /// 返回訊息，有可能為成交之後被HFT內的風控減單時返回的訊息
        /// </summary>
        public string? tradeMsg { get; set; }
        /// <summary>
        /// 用戶委託書編號
        /// </summary>
        public string myOrderSeqNo { get; set; } = "";

    }
}
