/*
 * Links a UDP client record to a TCP socket id; the constructor sets SocketId.
 */
using JalbeBex.Base;

namespace QuoteSocket.PacketItem
{
    public class UdpClientInfo : PacketBase
    {
        public string TcpSocketId { get; set; }
        public UdpClientInfo(string socketId) : base()
        {
            SocketId = socketId;
        }
    }
}
