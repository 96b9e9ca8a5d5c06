/*
 * Quote snapshot for one symbol: close, best bid and ask, average, open, high, low, yesterday's
 * close, change, quantities and a timestamp.
 */
using JalbeBex.Base;

namespace QuoteSocket.PacketItem
{
    public class QuotePacket : PacketBase
    {
        public string Symbol { get; set; } = "";
        public double Close { get; set; }
        public double Bid1Price { get; set; }
        public double Ask1Price { get; set; }
        public double PriceAvg { get; set; }

        public int Qty { get; set; }

        public double Open { get; set; }

        public double High { get; set; }

        public double Low { get; set; }

        public double YesterdayClose { get; set; }

        /// <summary>
        /// TodayChange and TodayChangePercent are stored as they are set; nothing here derives them
        /// from Close and YesterdayClose.
        /// </summary>
        public double TodayChange { get; set; }

        public double TodayChangePercent { get; set; }

        public int TotalQty { get; set; }

        public DateTime Datetime { get; set; }
        /// <summary>
        /// 內外盤數量 負數表外盤正數內盤
        /// </summary>
        public int InOutQty { get; set; }
    }
}
