using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Model.PacketItem
{
    /// <summary>
    /// 取得交易狀態
    /// </summary>
    public class ReqSolvitixTradeStatusPacket : PacketBase
    {
        /// <summary>
        /// 取得交易狀態
        /// </summary>
        /// <param name="id">登入封包的 Id</param>
        public ReqSolvitixTradeStatusPacket(string id)
        {
            // SocketId is set from the login packet's id. HubConnId is carried as well, so the
            // request can be tied to both the socket and the hub connection.
            SocketId = id;
        }

        /// <summary>
        /// HubConnId
        /// </summary>
        public string HubConnId { get; set; }

        /// <summary>
        /// 会员编号(代理者编号)
        /// </summary>
        public int UserId { get; set; }
        /// <summary>
        /// 理货事业帐号
        /// </summary>
        public string FutureAcct { get; set; }
        /// <summary>
        /// 交易商品
        /// </summary>
        public string TradeFunction { get; set; }
    }
}
