namespace Solvitix.Syralor.Shared.Model.Table
{
    /// <summary>
    /// 開平倉交易保留當前狀態
    /// </summary>
    public class Trade21Join : Trade21Entity
    {

    }
}
