using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Model.PacketItem
{
    /// <summary>
    /// 發送Hub端連線送值
    /// </summary>
    public class ReqHubClientDisconnectPacket : PacketBase
    {
        /// <summary>
        /// signalr連線Id
        /// </summary>
        public string HubConnId { get; set; }
    }
}
