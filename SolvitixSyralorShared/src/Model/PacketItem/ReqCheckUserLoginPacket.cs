using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Model.PacketItem
{
    /// <summary>
    /// 執行登入檢查
    /// </summary>
    public class ReqCheckUserLoginPacket : PacketBase
    {
        /// <summary>
        /// 執行登入檢查
        /// </summary>
        /// <param name="id">登入封包的 Id</param>
        public ReqCheckUserLoginPacket(string id)
        {
            // SocketId comes from the login packet's id. HubConnId and the credentials are set
            // separately, and the password travels in the packet as a plain string property.
            SocketId = id;
        }

        /// <summary>
        /// HubConnId
        /// </summary>
        public string HubConnId { get; set; }

        /// <summary>
        /// 会员登入账号
        /// </summary>
        public string UserLoginId { get; set; }
        /// <summary>
        /// 会员登入密码
        /// </summary>
        public string UserLoginPwd { get; set; }
    }
}
