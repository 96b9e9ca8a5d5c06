using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Model.PacketItem
{
    /// <summary>
    /// 重啟，已有客戶端登入，是否要強停
    /// </summary>
    public class NotifyClientHasHubOnlinePacket : PacketBase
    {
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
