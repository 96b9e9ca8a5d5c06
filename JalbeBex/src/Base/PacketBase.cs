namespace JalbeBex.Base
{
    /// <summary>
    /// Base of every packet sent over the TCP/UDP sockets; the wire name is the class name.
    /// </summary>
    public class PacketBase
    {
        /// <summary>
        /// Identifies the socket session that the packet belongs to.
        /// </summary>
        public string SocketId { get; set; }
    }
}
