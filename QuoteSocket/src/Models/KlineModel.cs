namespace QuoteSocket.Models
{
    /// <summary>
    /// One candlestick bar of RespKlinePacket.listKline; no field of it is read here.
    /// </summary>
    public class KlineModel
    {
    }
}
