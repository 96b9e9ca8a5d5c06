using JalbeBex.Base;
using System;

namespace Solvitix.Syralor.Shared.Model.PacketItem
{
    /// <summary>
    /// 取得交易委託紀錄
    /// </summary>
    public class ReqSolvitixTradeRecordPacket : PacketBase
    {
        /// <summary>
        /// 取得交易委託紀錄
        /// </summary>
        /// <param name="id">登入封包的 Id</param>
        public ReqSolvitixTradeRecordPacket(string id)
        {
            // SocketId is set from the login packet's id. ContractDate is a non-nullable DateTime,
            // so an unset request sends DateTime.MinValue rather than null.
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
        /// <summary>
        /// 交易商品年月
        /// </summary>
        public DateTime ContractDate { get; set; }

    }
}
