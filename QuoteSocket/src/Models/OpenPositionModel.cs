namespace QuoteSocket.Models
{
    /// <summary>
    /// 回覆未平倉委託明細陣列
    /// </summary>
    public class OpenPositionModel
    {
        /// <summary>
        /// 帳號
        /// </summary>
        public string FutureAcct { get; set; } = "";
        /// <summary>
        /// 委託單號
        /// </summary>
        public string TradeId { get; set; } = "";
        /// <summary>
        /// 契約年月
        /// </summary>
        public DateTime ContractDate { get; set; }
        /// <summary>
        /// 委託時間
        /// </summary>
        public DateTime EntrustTime { get; set; }
        /// <summary>
        /// 商品代號
        /// </summary>
        public string OptionProduct { get; set; } = "";
        /// <summary>
        /// 商品類別
        /// </summary>
        public string CommType { get; set; } = "";
        /// <summary>
        /// 商品代號
        /// </summary>
        public string SymbolCode { get; set; } = "";
        /// <summary>
        /// 商品代號2
        /// </summary>
        public string? SymbolCode2 { get; set; }

        /// <summary>
        /// 買賣別
        /// </summary>
        public string BuySell { get; set; } = "";

        /// <summary>
        /// 買賣別2
        /// </summary>
        public string? BuySell2 { get; set; }
        /// <summary>
        /// 買賣別名稱
        /// </summary>
        public string BuySellName { get; set; } = "";

        /// <summary>
        /// 委託價類別
        /// </summary>
        public string EntrustType { get; set; } = "";
        /// <summary>
        /// 開平倉旗標
        /// </summary>
        public string EntrustNewClose { get; set; } = "";
        /// <summary>
        /// 履約價
        /// </summary>
        public int? StrikePrice { get; set; }
        /// <summary>
        /// 履約價2
        /// </summary>
        public int? StrikePrice2 { get; set; }

        /// <summary>
        /// 差價點位 -1 出現 1 被壓
        /// </summary>
        public int? SpreadPoint { get; set; }
        /// <summary>
        /// 委託數量
        /// </summary>
        public int Qty { get; set; }
        /// <summary>
        /// 委託觸發價
        /// </summary>
        public double TriggerPrice { get; set; }
        /// <summary>
        /// 委託價格
        /// </summary>
        public double EntrustPrice { get; set; }
        /// <summary>
        /// 委託單號
        /// </summary>
        public string EntrustNo { get; set; }
        /// <summary>
        /// 回覆簡碼
        /// </summary>
        public string TradeStatus { get; set; }
        /// <summary>
        /// 回覆成交價
        /// </summary>
        public double? TradePrice { get; set; }
        /// <summary>
        /// 回覆成交時間
        /// </summary>
        public DateTime? TradeTime { get; set; }
        /// <summary>
        /// 取消單操作時的操作類別名稱
        /// </summary>
        public string? ActionName { get; set; }
        /// <summary>
        /// 是否已送出平倉單
        /// </summary>
        public bool isSendCloseOrder { get; set; }
    }
}
