using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Model.PacketItem
{
    /// <summary>
    /// 取得交易選項設定
    /// </summary>
    public class ReqSolvitixTradeSettingPacket : PacketBase
    {
        /// <summary>
        /// 取得交易選項設定
        /// </summary>
        /// <param name="id">登入封包的 Id</param>
        public ReqSolvitixTradeSettingPacket(string id)
        {
            // SocketId is set from the login packet's id. The request names the account by UserId,
            // UserLoginId, FutureAcct and TradeFunction, the same key fields that Trade01Entity
            // holds.
            SocketId = id;
        }
        /// <summary>
        /// 会员编号(代理者编号)
        /// </summary>
        public int UserId { get; set; }
        /// <summary>
        /// 会员登入账号
        /// </summary>
        public string UserLoginId { get; set; }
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
