/*
 * Response that echoes the product and last trade day, with an option symbol list that starts
 * empty rather than null.
 */
using JalbeBex.Base;

namespace QuoteSocket.Models
{
    public class GetListOptionSymbolOut : ApiModelBase
    {
        public string Product { get; set; }
        public string LastTradeDay { get; set; }
        public List<OptionSymbol> listOptionSymbol { get; set; } = new List<OptionSymbol>();
    }
}
