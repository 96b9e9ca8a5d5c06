namespace Solvitix.Syralor.Shared.Model.Table
{
    /// <summary>
    /// 客戶端委託交易選項參數
    /// </summary>
    public class Trade01Join : Trade01Entity
    {

    }
}
