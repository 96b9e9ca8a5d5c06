using JalbeBex.Base;
using Solvitix.Syralor.Shared.Model.Table;

namespace Solvitix.Syralor.Shared.Model.PacketItem
{
    /// <summary>
    /// 回應 交易選項設定
    /// </summary>
    public class RespSolvitixTradeSettingPacket : PacketBase
    {
        /// <summary>
        /// 交易設定
        /// </summary>
        public Trade01Join TradeSetting { get; set; } = new Trade01Join();

        /// <summary>
        /// 回傳來源
        /// </summary>
        public string UpdateSource { get; set; }
    }
}
