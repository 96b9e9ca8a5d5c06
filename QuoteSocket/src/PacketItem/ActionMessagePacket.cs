/*
 * Packet that carries an action name with a free-text message.
 */
using JalbeBex.Base;
using System.Net.Sockets;

namespace QuoteSocket.PacketItem
{
    public class ActionMessagePacket : PacketBase
    {
        public string Action { get; set; }
        public string Message { get; set; }
    }
}
