/*
 * Deletes rows from the Option20 table using filters built from this object's property values,
 * returns the count that dbManager.Delete gives back, then calls ResetColumn.
 */
using JalbeBex.Base;
using System.Data.SqlClient;
using System.Dynamic;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;

namespace Solvitix.Syralor.Shared.Business.Market
{
    public partial class OptionBusiness:BusinessBase
    {
        public int DeleteOption20()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

            // Each GenWhere call fills strWhere and dyParams together, so the clause text and its
            // parameters passed to Delete stay matched.
            var strWhere = new StringBuilder();
            dynamic dyParams = new ExpandoObject();
            GenWhere(strWhere, dyParams, nameof(UpdateTime), "=", UpdateTime);
            GenWhere(strWhere, dyParams, nameof(Exchange), "=", Exchange);
            GenWhere(strWhere, dyParams, nameof(AssetType), "=", AssetType);
            GenWhere(strWhere, dyParams, nameof(SymbolCode), "=", SymbolCode);
            GenWhere(strWhere, dyParams, nameof(LastTradeDay), "=", LastTradeDay);
            GenWhere(strWhere, dyParams, nameof(RecordDatetime), "=", RecordDatetime);
            // RecordDatetime is filtered twice: by equality with RecordDatetime, and with
            // RecordDatetime_E as an inclusive upper bound.
            GenWhere(strWhere, dyParams, nameof(RecordDatetime), "<=", RecordDatetime_E);

            int iRc = dbManager.Delete("Option20", strWhere.ToString(), dyParams);
            ResetColumn();
            return iRc;
        }
    }
}
