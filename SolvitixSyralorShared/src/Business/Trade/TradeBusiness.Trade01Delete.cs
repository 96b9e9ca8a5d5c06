/*
 * Deletes Trade01 rows matching this object's UpdateTime, UserId and FutureAcct, passing the where
 * text and its parameters to dbManager.Delete and returning its integer result.
 */
using JalbeBex.Base;
using JalbeBex.DB;
using System.Dynamic;

namespace Solvitix.Syralor.Shared.Business.Trade;

public partial class TradeBusiness : BusinessBase
{
    public int DeleteTrade01()
    {
        logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
        var sbWhere = new System.Text.StringBuilder();
        dynamic paras = new ExpandoObject();
        GenWhere(sbWhere, paras, "UpdateTime", "=", UpdateTime);
        GenWhere(sbWhere, paras, "UserId", "=", UserId);
        GenWhere(sbWhere, paras, "FutureAcct", "=", FutureAcct);
        int iResult = dbManager.Delete("Trade01", sbWhere.ToString(), paras);
        // ResetColumn runs only after Delete has used the current property values.
        ResetColumn();
        return iResult;
    }
}
