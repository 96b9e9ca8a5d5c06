using JalbeBex.Base;

namespace QuoteSocket.PacketItem
{
    /// <summary>
    /// Best five bid/ask push (RequestSource.Best5); no field of it is read here.
    /// </summary>
    public class Best5Packet : PacketBase
    {
    }
}
