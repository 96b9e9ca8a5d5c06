using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Model.PacketItem
{
    /// <summary>
    /// 通知客戶端收單/啟用開倉按鈕
    /// </summary>
    public class NotifyClientDetailOpenStatusPacket : PacketBase
    {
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
        /// <summary>
        /// 啟用開倉明細區
        /// 啟用下單交易=false 開啟明細視窗僅看明細變化=true
        /// </summary>
        public bool DetailIsShow { get; set; }
    }
}
