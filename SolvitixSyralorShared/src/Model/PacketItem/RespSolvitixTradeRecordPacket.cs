using JalbeBex.Base;
using Solvitix.Syralor.Shared.Model.Table;
using System.Collections.Generic;

namespace Solvitix.Syralor.Shared.Model.PacketItem
{
    /// <summary>
    /// 取得交易委託紀錄
    /// </summary>
    public class RespSolvitixTradeRecordPacket : PacketBase
    {
        /// <summary>
        /// 盤口資料
        /// </summary>
        public List<Trade10Join> listTradeRecord = new List<Trade10Join>();
    }
}
