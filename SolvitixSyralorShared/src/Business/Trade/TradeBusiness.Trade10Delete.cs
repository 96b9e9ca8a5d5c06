/*
 * Deletes rows from the Trade10 table that match conditions built from this object's filter
 * properties, then calls ResetColumn and returns the int that dbManager.Delete gave back.
 */
#nullable disable
using JalbeBex.Base;
using JalbeBex.Util;
using System.ComponentModel.Design;

namespace Solvitix.Syralor.Shared.Business.Trade;

public partial class TradeBusiness : BusinessBase
{
    #region Method

    #region Trade10
    public int DeleteTrade10()
    {
        logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

        // The condition text and its value object are passed together to each GenWhere call and
        // then to Delete.
        var whereSb = new System.Text.StringBuilder();
        dynamic whereDynamic = new System.Dynamic.ExpandoObject();

        GenWhere(whereSb, whereDynamic, "UpdateTime", "=", UpdateTime);
        GenWhere(whereSb, whereDynamic, "UserId", "=", UserId);
        GenWhere(whereSb, whereDynamic, "FutureAcct", "=", FutureAcct);
        GenWhere(whereSb, whereDynamic, "TradeFunction", "=", TradeFunction);
        GenWhere(whereSb, whereDynamic, "TradeId", "=", TradeId);
        GenWhere(whereSb, whereDynamic, "ContractDate", "=", ContractDate);
        // ContractDate gets a second condition, "<=" against ContractDate_E, besides the "="
        // condition above.
        GenWhere(whereSb, whereDynamic, "ContractDate", "<=", ContractDate_E);

        int eff = dbManager.Delete("Trade10", whereSb.ToString(), whereDynamic);

        // ResetColumn runs only after Delete has used the filter properties.
        ResetColumn();

        return eff;
    }
    #endregion

    #endregion
}
