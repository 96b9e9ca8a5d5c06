namespace FubonTradeApi.Models
{
    public class TradeEnums
    {
        /// <summary>
        /// Values are compared by name through ToString when orders are built, so renaming a member
        /// changes which orders count as New or Close.
        /// </summary>
        public enum TradeActionEnum
        {
            None = 0,   //無
            New = 1,    //新倉
            Close = 2,  //結倉
            Protect = 3,//保護存單
        }
        public enum OptionTradeStrategyEnum
        {
            None = 0,  //無
            SC = 1,    //SC
            SP = 2,    //SP
            SCBC = 3,  //SC_BC
            SPBP = 4,  //SP_BP
            StopProfit = 5, //停利
            StopLoss = 6    //停損

        }
    }
}
