using JalbeBex.Base;
using System;

namespace Solvitix.Syralor.Shared.Model.PacketItem
{
    /// <summary>
    /// 交易訊息
    /// </summary>
    public class SolvitixActionMessagePacket : PacketBase
    {
        /// <summary>
        /// 動作
        /// </summary>
        public string Action { get; set; }
        /// <summary>
        /// 訊息
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// SignalR ConnectionId
        /// </summary>
        public string HubConnId { get; set; }
    }
}
