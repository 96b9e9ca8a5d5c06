/*
 * Kline reply carrying the asset type, symbol code, date and a list of KlineModel entries, which
 * starts empty.
 */
using JalbeBex.Base;
using QuoteSocket.Models;

namespace QuoteSocket.PacketItem
{
    public class RespKlinePacket : PacketBase
    {
        /// <summary>
        ///  期貨:future  選擇權:option
        /// </summary>
        public string AssetType { get; set; } = "";

        public List<KlineModel> listKline { get; set; } = new List<KlineModel>();
        public string SymbolCode { get; set; } = "";

        public DateTime Date { get; set; }

        /// <summary>
        /// KlinePeriod is 1 unless the sender sets another value.
        /// </summary>
        public int KlinePeriod { get; set; } = 1;
    }
}
