/*
 * Kline request for one asset type, symbol code and date; the constructor keeps the caller's id in
 * the inherited SocketId.
 */
using JalbeBex.Base;

namespace QuoteSocket.PacketItem
{
    public class ReqKlinePacket : PacketBase
    {
        /// <summary>
        ///  期貨:future  選擇權:option
        /// </summary>
        public string AssetType { get; set; }

        public string SymbolCode { get; set; } = "";

        public DateTime Date { get; set; }

        public ReqKlinePacket(string id) : base()
        {
            this.SocketId = id;
        }
    }
}
