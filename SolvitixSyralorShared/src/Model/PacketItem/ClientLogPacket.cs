using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Model.PacketItem
{
    /// <summary>
    /// 啟動客戶端資訊
    /// </summary>
    public class ClientLogPacket : PacketBase
    {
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
        /// 交易行为
        /// </summary>
        public string ActionName { get; set; }
        /// <summary>
        /// 記錄時間
        /// </summary>
        public string LogTime { get; set; }
        /// <summary>
        /// 紀錄
        /// </summary>
        public string Message { get; set; }
    }
}
