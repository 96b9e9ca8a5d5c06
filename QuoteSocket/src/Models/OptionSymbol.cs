/*
 * One strike price row that pairs the call and put symbols for a product and last trade day; its
 * strings default to empty.
 */
namespace QuoteSocket.Models
{
    /// <summary>
    /// J1,N1,O1,R$ 商品不用跟隨當月週選的規則
    /// </summary>
    public class OptionSymbol
    {
        public int StrikePrice { get; set; }
        public string Product { get; set; } = "";
        public string CallSymbol { get; set; } = "";
        public string PutSymbol { get; set; } = "";
        public string LastTradeDay { get; set; } = "";
    }
}
