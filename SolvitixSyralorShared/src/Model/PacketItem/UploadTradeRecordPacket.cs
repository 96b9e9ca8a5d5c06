using JalbeBex.Base;
using Solvitix.Syralor.Shared.Model.Table;

namespace Solvitix.Syralor.Shared.Model.PacketItem
{
    /// <summary>
    /// 上傳交易紀錄
    /// </summary>
    public class UploadTradeRecordPacket : PacketBase
    {
        /// <summary>
        /// 交易委託資料
        /// </summary>
        public Trade10Join TradeRecord = new Trade10Join();
    }
}
