using JalbeBex.Base;

namespace QuoteSocket.Models
{
    /// <summary>
    /// Container for the option chain analytics types nested below.
    /// </summary>
    public class QuoteModel
    {
        /// <summary>
        /// Full option chain push: header prices, one row per strike, and aggregate statistics.
        /// </summary>
        public class OptionSmartQuoteModel : PacketBase
        {
            /// <summary>
            /// Each part is created non-null, so consumers can read fields without null checks.
            /// </summary>
            public OptionSymbolPrice optionSymbolPrice { get; set; } = new OptionSymbolPrice();
            /// <summary>
            /// 行使價1張最新資訊
            /// </summary>
            public List<OptionSmartQuotePriceModel> listOptionSmartPrice { get; set; } = new List<OptionSmartQuotePriceModel>();

            public OptionQuoteStatModel optionQuoteStat { get; set; } = new OptionQuoteStatModel();
        }

        /// <summary>
        /// Header for one option product and contract week, with the underlying future's prices.
        /// </summary>
        public class OptionSymbolPrice : PacketBase
        {
            /// <summary>
            /// 選擇權商品
            /// </summary>
            public string OptionProduct { get; set; }
            /// <summary>
            /// 契約年月
            /// </summary>
            public DateTime ContractDate { get; set; }
            /// <summary>
            /// 契約週數
            /// </summary>
            public string ContractWeek { get; set; }
            /// <summary>
            /// 期貨合約
            /// </summary>
            public string FutureSymbol { get; set; }
            /// <summary>
            /// 期貨最新成交價
            /// </summary>
            public int FuturePriceAvg { get; set; }

            /// <summary>
            /// 期貨收盤價
            /// </summary>
            public double FuturePriceClose { get; set; }

            /// <summary>
            /// 期貨漲跌
            /// </summary>
            public double FuturePriceChange { get; set; }
            /// <summary>
            /// 昨日收價
            /// </summary>
            public double YesterdayClose { get; set; }
            /// <summary>
            /// 最佳買進委託價
            /// </summary>
            public double Bid1Price { get; set; }
            /// <summary>
            /// 最佳賣出委託價
            /// </summary>
            public double Ask1Price { get; set; }
            /// <summary>
            /// 期貨與call、put行使價均分最小值
            /// </summary>
            public double FutureMinPutCallSum { get; set; }
            /// <summary>
            /// 最新資料時間
            /// </summary>
            public DateTime PriceDatetime { get; set; }
        }

        /// <summary>
        /// 單一行使價最新的報價資訊
        /// </summary>
        public class OptionSmartQuotePriceModel
        {
            /// <summary>
            /// 履約價
            /// </summary>
            public int StrikePrice { get; set; }

            /// <summary>
            /// 履約價名稱
            /// </summary>
            public string StrikePriceCss { get; set; } = "";


            /// <summary>
            /// CALL商品代號
            /// </summary>
            public string CallSymbol { get; set; } = "";

            /// <summary>
            /// CALL成交價
            /// </summary>
            public double CallPrice { get; set; }

            /// <summary>
            /// CALL最佳買
            /// </summary>
            public double CallBid { get; set; }

            /// <summary>
            /// CALL最佳賣
            /// </summary>
            public double CallAsk { get; set; }

            /// <summary>
            /// CALL價格均
            /// </summary>
            public double CallAvg { get; set; }

            /// <summary>
            /// CALL差價
            /// </summary>
            public double? CallSpread100 { get; set; }

            /// <summary>
            /// CALL差價百分比
            /// </summary>
            public string? CallSpread100Css { get; set; }

            /// <summary>
            /// CALL內外盤
            /// </summary>
            public int CallInOutQty { get; set; }

            /// <summary>
            /// CALL內外盤比
            /// </summary>
            public int CallInOutRatio { get; set; }

            /// <summary>
            /// CALL內外盤比排名
            /// </summary>
            public int CallInOutRatioRank { get; set; }

            /// <summary>
            /// CALL成交量
            /// </summary>
            public int CallTotalQty { get; set; }

            /// <summary>
            /// CALL未平倉量
            /// </summary>
            public int CallOpenInterest { get; set; }

            /// <summary>
            /// CALL未平倉最大量
            /// </summary>
            public int CallOpenInterestMax { get; set; }

            /// <summary>
            /// CALL估計口數
            /// </summary>
            public int CallEstimateOpenQty { get; set; }

            /// <summary>
            /// CALL估計比指
            /// </summary>
            public int CallEstimateOpenRatio { get; set; }

            /// <summary>
            /// CALL估計比指排名
            /// </summary>
            public int CallEstimateOpenRank { get; set; }

            /// <summary>
            /// CALL時間價值
            /// </summary>
            public double CallTimeValue { get; set; }


            /// <summary>
            /// PUT商品代號
            /// </summary>
            public string PutSymbol { get; set; } = "";

            /// <summary>
            /// PUT成交價
            /// </summary>
            public double PutPrice { get; set; }

            /// <summary>
            /// PUT最佳買
            /// </summary>
            public double PutBid { get; set; }

            /// <summary>
            /// PUT最佳賣
            /// </summary>
            public double PutAsk { get; set; }

            /// <summary>
            /// PUT價格均
            /// </summary>
            public double PutAvg { get; set; }

            /// <summary>
            /// PUT差價
            /// </summary>
            public double? PutSpread100 { get; set; }

            /// <summary>
            /// PUT差價百分比
            /// </summary>
            public string? PutSpread100Css { get; set; }

            /// <summary>
            /// PUT內外盤
            /// </summary>
            public int PutInOutQty { get; set; }

            /// <summary>
            /// PUT內外盤比
            /// </summary>
            public int PutInOutRatio { get; set; }

            /// <summary>
            /// PUT內外盤比排名
            /// </summary>
            public int PutInOutRatioRank { get; set; }

            /// <summary>
            /// PUT成交量
            /// </summary>
            public int PutTotalQty { get; set; }

            /// <summary>
            /// PUT未平倉量
            /// </summary>
            public int PutOpenInterest { get; set; }

            /// <summary>
            /// PUT未平倉最大量
            /// </summary>
            public int PutOpenInterestMax { get; set; }

            /// <summary>
            /// PUT估計口數
            /// </summary>
            public int PutEstimateOpenQty { get; set; }

            /// <summary>
            /// PUT估計比指
            /// </summary>
            public int PutEstimateOpenRatio { get; set; }

            /// <summary>
            /// PUT估計比指排名
            /// </summary>
            public int PutEstimateOpenRank { get; set; }

            /// <summary>
            /// PUT時間價值
            /// </summary>
            public double PutTimeValue { get; set; }

            /// <summary>
            /// PUT CALL均
            /// </summary>
            public double PutCallSum { get; set; }

            /// <summary>
            /// 更新時間
            /// </summary>
            public DateTime UpdateTime { get; set; }



        }


        /// <summary>
        /// Chain-wide totals and time-value figures; the two focus lists start empty.
        /// </summary>
        public class OptionQuoteStatModel
        {

            /// <summary>
            /// Call內外盤
            /// </summary>
            public int CallInOutQtyTotal { get; set; }

            /// <summary>
            /// Put內外盤
            /// </summary>
            public int PutInOutQtyTotal { get; set; }

            /// <summary>
            /// Call內外盤累計
            /// </summary>
            public int CallInOutQtyAccu { get; set; }

            /// <summary>
            /// Put內外盤累計
            /// </summary>
            public int PutInOutQtyAccu { get; set; }


            /// <summary>
            /// 辨別多空走勢的行情資訊
            /// </summary>
            public double Temperature { get; set; }

            /// <summary>
            /// 選擇權週選時間價值
            /// </summary>
            public int TimeValue { get; set; }

            /// <summary>
            /// 前一筆週選時間價值
            /// </summary>
            public int TimeValuePrevious { get; set; }

            /// <summary>
            /// 時間價值換手率
            /// </summary>
            public double TimeValuePreviousRate { get; set; }

            /// <summary>
            /// 該週選時間價值
            /// </summary>
            public double WeekTimeValue { get; set; }

            /// <summary>
            /// 時間價值平均
            /// </summary>
            public double WeekTimeValueAvg { get; set; }

            /// <summary>
            /// 時間價值平均變化率
            /// </summary>
            public double WeekTimeValueAvgChangeRate { get; set; }

            /// <summary>
            /// 買進權重排行
            /// </summary>
            public List<OptionQuoteFocusModel> CallQuoteFocus { get; set; } = new List<OptionQuoteFocusModel>();

            /// <summary>
            /// 賣出權重排行
            /// </summary>
            public List<OptionQuoteFocusModel> PutQuoteFocus { get; set; } = new List<OptionQuoteFocusModel>();
        }


        /// <summary>
        /// Ranked strike entry used in the call and put focus lists.
        /// </summary>
        public class OptionQuoteFocusModel
        {
            /// <summary>
            /// 履約價
            /// </summary>
            public int StrikePrice { get; set; }

            /// <summary>
            /// 履約價名稱 (DOWN_PRICE, UP_PRICE, BUY_PRICE, SELL_PRICE)
            /// </summary>
            public string StrikePriceCss { get; set; } = "";

            /// <summary>
            /// 內外盤比排名
            /// </summary>
            public int InOutRatioRank { get; set; }

            /// <summary>
            /// 估計比指排名
            /// </summary>
            public int EstimateOpenRank { get; set; }

            /// <summary>
            /// 價格均
            /// </summary>
            public double PriceAvg { get; set; }

            /// <summary>
            /// 差價比
            /// </summary>
            public double? Spread100 { get; set; }

            /// <summary>
            /// 差價比狀態 (SPREAD_SMALL, SPREAD_BIG)
            /// </summary>
            public string? Spread100Css { get; set; }
        }
    }
}
