/*
 * Request model naming the option product and last trade day to look up.
 */
using JalbeBex.Base;

namespace QuoteSocket.Models
{
    public class GetListOptionSymbolIn : ApiModelBase
    {
        public string Product { get; set; }
        public string LastTradeDay { get; set; }
    }
}
