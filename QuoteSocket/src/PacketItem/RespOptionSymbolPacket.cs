/*
 * Reply that lists OptionSymbol rows for a product and last trade day; the list starts empty.
 */
using JalbeBex.Base;
using QuoteSocket.Models;

namespace QuoteSocket.PacketItem
{
    public class RespOptionSymbolPacket : PacketBase
    {
        public string Product { get; set; }
        public string LastTradeDay { get; set; }

        public List<OptionSymbol> listOptionSymbol { get; set; } = new List<OptionSymbol>();
    }
}
