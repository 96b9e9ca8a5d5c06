/*
 * Request that lists symbols with the NeedQuote, NeedTick and NeedBest5 flags; the constructor
 * sets the inherited SocketId from id.
 */
using JalbeBex.Base;

namespace QuoteSocket.PacketItem
{
    public class RequestQuotePacket : PacketBase
    {
        public List<string> Symbol { get; set; } = new List<string>();
        public bool NeedQuote { get; set; }
        public bool NeedTick { get; set; }
        public bool NeedBest5 { get; set; }

        public RequestQuotePacket(string id) : base()
        {
            this.SocketId = id;
        }
    }
}
