/*
 * Deletes rows from the Option12 table that match this object's filter properties. Each GenWhere
 * call adds a condition to the WHERE text and a value to a dynamic parameter object, and
 * dbManager.Delete receives both.
 */
using System.Text;
using Newtonsoft.Json;
using JalbeBex;
using System.Linq.Expressions;
using Dapper;

namespace Solvitix.Syralor.Shared.Business.Market
{
    public partial class OptionBusiness : JalbeBex.Base.BusinessBase
    {

        public int DeleteOption12()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            // Each GenWhere call writes to both sWhere and where, so the condition text and its
            // values stay paired.
            StringBuilder sWhere = new StringBuilder();
            dynamic where = new System.Dynamic.ExpandoObject();
            GenWhere(sWhere, where, "UpdateTime", "=", base.UpdateTime);
            GenWhere(sWhere, where, "Exchange", "=", Exchange);
            GenWhere(sWhere, where, "AssetType", "=", AssetType);
            GenWhere(sWhere, where, "SymbolCode", "=", SymbolCode);
            GenWhere(sWhere, where, "AnnoDate", "=", AnnoDate);
            // AnnoDate_E adds a second, "<=" condition on AnnoDate.
            GenWhere(sWhere, where, "AnnoDate", "<=", AnnoDate_E);
            GenWhere(sWhere, where, "ContractMonthWeek", "=", ContractMonthWeek);
            GenWhere(sWhere, where, "ContractDate", "=", ContractDate);
            GenWhere(sWhere, where, "ContractDate", "<=", ContractDate_E);
            GenWhere(sWhere, where, "StrikePrice", "=", StrikePrice);
            GenWhere(sWhere, where, "CallPut", "=", CallPut);
            int result = dbManager.Delete("Option12", sWhere.ToString(), where);
            // ResetColumn runs only after the delete has used the filter values, and the saved
            // count is returned.
            ResetColumn();
            return result;
        }
    }
}
