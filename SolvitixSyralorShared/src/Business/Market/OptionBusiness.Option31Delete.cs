/*
 * Deletes the Option31 rows matching this object's key values, resets column state and returns the
 * delete call's result.
 */
using JalbeBex.Base;
using System.Dynamic;
using System.Text;

namespace Solvitix.Syralor.Shared.Business.Market
{
    public partial class OptionBusiness : BusinessBase
    {
        public int DeleteOption31()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

            var wheresb = new StringBuilder();
            dynamic whereobj = new ExpandoObject();
            // Each GenWhere call gets the same builder and dynamic object, so the where text and
            // its values are built together before both go to Delete.
            GenWhere(wheresb, whereobj, "UpdateTime", "=", UpdateTime);
            GenWhere(wheresb, whereobj, "Exchange", "=", Exchange);
            GenWhere(wheresb, whereobj, "AssetType", "=", AssetType);
            GenWhere(wheresb, whereobj, "SymbolCode", "=", SymbolCode);
            GenWhere(wheresb, whereobj, "LastTradeDay", "=", LastTradeDay);
            GenWhere(wheresb, whereobj, "StrikePrice", "=", StrikePrice);

            int result = dbManager.Delete("Option31", wheresb.ToString(), whereobj);

            // This runs only after Delete returns, so a throwing Delete skips it.
            ResetColumn();
            return result;
        }
    }
}
