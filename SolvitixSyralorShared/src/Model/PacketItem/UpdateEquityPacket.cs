using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Model.PacketItem
{
    /// <summary>
    /// 強制更新總權益(限測試階段使用)
    /// </summary>
    public class UpdateEquityPacket : PacketBase
    {
        /// <summary>
        /// 會員編號(代理者編號)
        /// </summary>
        public int UserId { get; set; }
        /// <summary>
        /// 理貨事業帳號
        /// </summary>
        public string FutureAcct { get; set; }
        /// <summary>
        /// 交易商品
        /// </summary>
        public string TradeFunction { get; set; }
    }
}
