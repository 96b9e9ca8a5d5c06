/*
 * Option symbol request for a product and last trade day; the constructor stores the given id as
 * SocketId.
 */
using JalbeBex.Base;

namespace QuoteSocket.PacketItem
{
    public class ReqOptionSymbolPacket : PacketBase
    {
        public string Product { get; set; }
        public string LastTradeDay { get; set; }

        public ReqOptionSymbolPacket(string id) : base()
        {
            this.SocketId = id;
        }
    }
}
