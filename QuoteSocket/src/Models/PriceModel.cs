/*
 * Price snapshot for one symbol: average, close, best bid, best ask and daily change, all as
 * doubles.
 */
namespace QuoteSocket.Models
{
    public class PriceModel
    {
        public string Symbol { get; set; }
        public double PriceAvg { get; set; }
        public double PriceClose { get; set; }
        public double Bid1Price { get; set; }
        public double Ask1Price { get; set; }
        public double DailyChange { get; set; }

    }

}
