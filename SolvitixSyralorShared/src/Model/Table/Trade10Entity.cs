using System;
using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Model.Table
{
    /// <summary>
    /// 交易委託歷史紀錄
    /// </summary>
    public class Trade10Entity : EntityBase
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
        /// 期貨流水號(每次交易獨立編號)
        /// </summary>
        public string TradeId { get; set; }
        /// <summary>
        /// 交易商品年月
        /// </summary>
        public DateTime ContractDate { get; set; }
        /// <summary>
        /// 商品類型
        /// </summary>
        public string OptionProduct { get; set; }
        /// <summary>
        /// 交易類型 0:OFFER 委託 1:BID 成交 2:ASK 委託修改 3:取消訂單
        /// </summary>
        public string CommType { get; set; }
        /// <summary>
        /// 委託時間
        /// </summary>
        public DateTime EntrustTime { get; set; }
        /// <summary>
        /// 合約代碼
        /// </summary>
        public string SymbolCode { get; set; }
        /// <summary>
        /// 合約代碼 價買合約代碼
        /// </summary>
        public string SymbolCode2 { get; set; }
        /// <summary>
        /// B:買進 S:賣出
        /// </summary>
        public string BuySell { get; set; }
        /// <summary>
        /// 合約代碼 買賣方向 價買合約代碼
        /// </summary>
        public string BuySell2 { get; set; }
        /// <summary>
        /// 買賣名稱
        /// </summary>
        public string BuySellName { get; set; }
        /// <summary>
        /// 履約價 選商品代碼
        /// </summary>
        public int? StrikePrice { get; set; }
        /// <summary>
        /// 履約價 價賣合約代碼
        /// </summary>
        public int? StrikePrice2 { get; set; }
        /// <summary>
        /// 價差 買賣價差
        /// </summary>
        public int? SpreadPoint { get; set; }
        /// <summary>
        /// 下單數量
        /// </summary>
        public int Qty { get; set; }
        /// <summary>
        /// 停損價
        /// </summary>
        public double TriggerPrice { get; set; }
        /// <summary>
        /// 委託價
        /// </summary>
        public double EntrustPrice { get; set; }
        /// <summary>
        /// 委託書類型 N庫存單 F非庫存單 
        /// </summary>
        public string EntrustType { get; set; }
        /// <summary>
        /// 新平倉別 N新 C平倉
        /// </summary>
        public string EntrustNewClose { get; set; }
        /// <summary>
        /// 親委託書號
        /// </summary>
        public string EntrustNo { get; set; }
        /// <summary>
        /// 委託狀態 WAIT-COMMIT A-20已送出,全部成交 A-30已送出, 待成交 C-10期貨商改價掛單 C-20期貨商刪單 B-A062:預約單尚未啟動
        /// </summary>
        public string TradeStatus { get; set; }
        /// <summary>
        /// 成交均價
        /// </summary>
        public double? TradePrice { get; set; }
        /// <summary>
        /// 成交日期時間
        /// </summary>
        public DateTime? TradeTime { get; set; }
        /// <summary>
        /// 委託訊息
        /// </summary>
        public string TradeMsg { get; set; }
        /// <summary>
        /// 是否為委託交易錯誤 0:成功 1:失敗
        /// </summary>
        public int? IsTradeError { get; set; }
        /// <summary>
        /// 平倉基準價
        /// </summary>
        public double? StopPrice { get; set; }
        /// <summary>
        /// 平倉日期時間
        /// </summary>
        public DateTime? StopTime { get; set; }
        /// <summary>
        /// 交易類別名稱
        /// </summary>
        public string ActionName { get; set; }
    }
}
