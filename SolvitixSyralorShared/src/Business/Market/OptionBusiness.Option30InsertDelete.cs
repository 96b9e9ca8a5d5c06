/*
 * Writes option volume rows to the Option30 table and deletes earlier ones. The insert builds its
 * column list, value list and parameters from every public property of the entity passed in. The
 * delete builds its WHERE clause from filter members of this class, so callers set those before
 * calling. Both hand the SQL fragments to dbManager and call ResetColumn afterwards.
 */
using System.Dynamic;
using System.Text;
using Dapper;
using JalbeBex.Base;
using Solvitix.Syralor.Shared.Model.Table;

namespace Solvitix.Syralor.Shared.Business.Market;

public partial class OptionBusiness : BusinessBase
{
    #region InsertOption30(InsertOption30 發送選擇權30檔的成交量新增到DB資料庫)
    /// <summary>
    /// InsertOption30 發送選擇權30檔的成交量新增到DB資料庫
    /// </summary>
    public int InsertOption30(Option30Entity ent)
    {
        logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
        StringBuilder sbColumn = new StringBuilder();
        StringBuilder sbValue = new StringBuilder();
        dynamic dyParam = new ExpandoObject();
        // Reflection uses the entity's runtime type, so each public property becomes one column,
        // with its value as a parameter.
        var properties = ent.GetType().GetProperties();
        for (var i = 0; i < properties.Length; i++)
        {
            GenInsert(sbColumn, sbValue, dyParam, properties[i].Name, properties[i].GetValue(ent));
        }

        int iResult = dbManager.Insert("Option30", sbColumn.ToString(), sbValue.ToString(), dyParam);
        ResetColumn();
        return iResult;
    }


    #endregion



    #region DeleteOption30(要刪除、更新以前的檔 DeleteOption30)
    /// <summary>
    /// DeleteOption30 要刪除、更新以前的檔 DeleteOption30
    /// </summary>
    public int DeleteOption30()
    {
        logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
        StringBuilder sbWhere = new StringBuilder();
        dynamic dyParam = new ExpandoObject();

        // The filters are instance members, not arguments, so they must be set before this call.
        GenWhere(sbWhere, dyParam, nameof(UpdateTime), "=", UpdateTime);


        GenWhere(sbWhere, dyParam, nameof(Exchange), "=", Exchange);
        GenWhere(sbWhere, dyParam, nameof(AssetType), "=", AssetType);
        GenWhere(sbWhere, dyParam, nameof(SymbolCode), "=", SymbolCode);
        GenWhere(sbWhere, dyParam, nameof(LastTradeDay), "=", LastTradeDay);
        // This is a second condition on the LastTradeDay column, comparing with "<=" against
        // LastTradeDay_E.
        GenWhere(sbWhere, dyParam, nameof(LastTradeDay), "<=", LastTradeDay_E);
        GenWhere(sbWhere, dyParam, nameof(RecordDatetime), "=", RecordDatetime);

        int iResult = dbManager.Delete("Option30", sbWhere.ToString(), dyParam);
        // ResetColumn runs only after Delete returns, so the filters are still in place while the
        // query is built.
        ResetColumn();
        return iResult;
    }
    #endregion
}
