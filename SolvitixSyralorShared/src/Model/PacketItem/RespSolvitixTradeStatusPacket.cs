using JalbeBex.Base;
using Solvitix.Syralor.Shared.Model.Table;

namespace Solvitix.Syralor.Shared.Model.PacketItem
{
    /// <summary>
    /// 回傳交易狀態
    /// </summary>
    public class RespSolvitixTradeStatusPacket : PacketBase
    {
        /// <summary>
        /// 回傳交易狀態
        /// </summary>
        /// <param name="id">登入封包的 Id</param>
        public RespSolvitixTradeStatusPacket(string id) 
        {
            // SocketId is set from the id passed in. TradeOverview starts as an empty Trade20Join,
            // so it is never null unless it is reassigned.
            SocketId = id;
        }

        /// <summary>
        /// HubConnId
        /// </summary>
        public string HubConnId { get; set; }

        /// <summary>
        /// 交易總覽
        /// </summary>
        public Trade20Join TradeOverview { get; set; } = new Trade20Join();

    }
}
