using JalbeBex.Base;
using Solvitix.Syralor.Shared.Model.Table;

namespace Solvitix.Syralor.Shared.Model.PacketItem
{
    /// <summary>
    /// 顯示 交易紀錄
    /// </summary>
    public class ShowTradeRecordPacket : PacketBase
    {
        /// <summary>
        /// SignalR ConnectionId
        /// </summary>
        public string HubConnId { get; set; }
        /// <summary>
        /// 交易資訊
        /// </summary>
        public Trade10Join trade { get; set; }
    }
}
