/*
 * Holds a packet together with an IPEndPoint, as public fields.
 */
using JalbeBex.Base;
using System.Net;
using System.Net.Sockets;

namespace QuoteSocket.Models
{
    public class UdpReceivePacketEndPointModel
    {
        public PacketBase packet;
        public IPEndPoint endPoint;
    }
}
