/*
 * Builds a SELECT over Option11, filtered by this object's exchange, asset type, symbol code and
 * announcement date properties, runs it paged through dbManager, then calls ResetColumn.
 */
using JalbeBex.Base;
using System.Dynamic;
using System.Text;
using System.Text.RegularExpressions;
using Dapper;

namespace Solvitix.Syralor.Shared.Business.Market
{
    public partial class OptionBusiness : BusinessBase
	{
        #region 方法

        #region SelectOption11

        public List<T> SelectOption11<T>()
		{
			logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

			StringBuilder queryCmd = new StringBuilder();
			queryCmd.Append("SELECT M.* ");
			queryCmd.Append("FROM Option11 M ");

			queryCmd.Append("WHERE 1=1 ");
			StringBuilder whereStr = new StringBuilder();
			dynamic whereObj = new ExpandoObject();
			GenWhere(whereStr, whereObj, "M.Exchange", "=", Exchange);
			GenWhere(whereStr, whereObj, "M.AssetType", "=", AssetType);
			GenWhere(whereStr, whereObj, "M.SymbolCode", "=", SymbolCode);
			GenWhere(whereStr, whereObj, "M.AnnoDate", "=", AnnoDate);
			GenWhere(whereStr, whereObj, "M.AnnoDate", ">=", AnnoDate_S);
			GenWhere(whereStr, whereObj, "M.AnnoDate", "<=", AnnoDate_E);
			queryCmd.Append(whereStr);

            // OrderBy is used as given only when it is non-null and made only of word characters,
            // whitespace, commas, dots and square brackets. For example, "M.AnnoDate DESC" passes,
            // while "AnnoDate;x" falls back to the default order.
            if (OrderBy == null || !Regex.IsMatch(OrderBy, @"^[\w\s,.\[\]]+$"))
                queryCmd.Append("ORDER BY Exchange,AssetType,SymbolCode,AnnoDate");
            else
                queryCmd.Append("ORDER BY " + OrderBy);

            // TotalRowCount is passed by ref, so this call can write to it.
            List<T> data = dbManager.GetDataEntity<T>(queryCmd.ToString(), whereObj, PageNo, PageSize, ref TotalRowCount);
			ResetColumn();

			return data;
		}

		#endregion SelectOption11

		#endregion 方法
	}
}
