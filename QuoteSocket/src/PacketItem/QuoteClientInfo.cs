/*
 * Connection record for one client: its TCP client, user id, connection count, source IP, and the
 * linked UDP socket id and endpoint.
 */
using JalbeBex.Base;
using System.Net;
using System.Net.Sockets;

namespace QuoteSocket.PacketItem
{
    public class QuoteClientInfo : PacketBase
    {
        /// <summary>
        /// Serializers that honor NonSerializedAttribute leave out the live TcpClient.
        /// </summary>
        [NonSerialized]
        public TcpClient Client;

        public string UserId { get; set; }
        public int ConnQty { get; set; }

        public string SourceIp { get; set; }

        public string UdpSocketId { get; set; }

        public IPEndPoint UdpEndPoint { get; set; }
        /// <summary>
        /// Stores the given id in the inherited SocketId.
        /// </summary>
        public QuoteClientInfo(string id) : base()
        {
            this.SocketId = id;
        }
    }
}
