/*
 * Deletes Option21 rows that match the object's current UpdateTime, Exchange, AssetType,
 * SymbolCode and RecordDatetime values. It builds the WHERE clause and its parameters together,
 * then calls ResetColumn before returning the Delete result.
 */
using System.Dynamic;
using System.Text;
using JalbeBex.Base;
using Newtonsoft.Json;
using JalbeBex.DB;
using System.Net.Sockets;
using System.Collections.Concurrent;

namespace Solvitix.Syralor.Shared.Business.Market
{
    public partial class OptionBusiness : BusinessBase
    {
        public int DeleteOption21()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

            StringBuilder sbWhere = new StringBuilder();
            dynamic parameters = new ExpandoObject();

            // Each GenWhere call adds to the same builder and parameter object, so the clause text
            // and the parameter values stay paired.
            GenWhere(sbWhere, parameters, "UpdateTime", "=", UpdateTime);
            GenWhere(sbWhere, parameters, "Exchange", "=", Exchange);
            GenWhere(sbWhere, parameters, "AssetType", "=", AssetType);
            GenWhere(sbWhere, parameters, "SymbolCode", "=", SymbolCode);
            GenWhere(sbWhere, parameters, "RecordDatetime", "=", RecordDatetime);

            int result = dbManager.Delete("Option21", sbWhere.ToString(), parameters);

            ResetColumn();

            return result;
        }
    }
}
