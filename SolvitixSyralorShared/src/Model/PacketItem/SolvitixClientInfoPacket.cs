using JalbeBex.Base;
using System;

namespace Solvitix.Syralor.Shared.Model.PacketItem
{
    /// <summary>
    /// 客戶端的登入資訊
    /// </summary>
    public class SolvitixClientInfoPacket : PacketBase
    {
        /// <summary>
        /// The live TcpClient is kept out of Newtonsoft JSON, so a deserialized copy of this packet
        /// always has Client null. UserId is a string here but an int in the other packets.
        /// </summary>
        [NonSerialized]
        [Newtonsoft.Json.JsonIgnore]
        public System.Net.Sockets.TcpClient Client; //連線的客戶端

        /// <summary>
        /// 使用者ID
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 客戶端得登入資訊
        /// </summary>
        /// <param name="id">登入封包的 Id</param>
        public SolvitixClientInfoPacket(string id)
        {
            // The only constructor requires the id and stores it in SocketId, so the packet starts
            // out tagged with the login packet's id.
            SocketId = id;
        }
    }
}
