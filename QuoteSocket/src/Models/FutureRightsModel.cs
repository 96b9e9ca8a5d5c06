namespace QuoteSocket.Models
{
    /// <summary>
    /// 權益數
    /// </summary>
    public class FutureRightsModel
    {
        /// <summary>
        /// 權益總值
        /// </summary>
        public int Equity { get; set; }
        /// <summary>
        /// 可動用授權額度
        /// </summary>
        public int AbleAmt { get; set; }
    }
}
