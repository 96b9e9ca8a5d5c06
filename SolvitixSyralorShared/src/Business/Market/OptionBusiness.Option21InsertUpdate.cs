/*
 * Writes rows of the Option21 table: inserting takes its values from an entity passed in, while
 * updating reads values already set on this business object. Both build SQL fragments and one
 * dynamic parameter bag through the Gen helpers, pass them to dbManager, call ResetColumn and
 * return dbManager's count.
 */
using System.Data;
using System.Dynamic;
using System.Text;
using JalbeBex.Base;
using JalbeBex.DB;
using Solvitix.Syralor.Shared.Model.Table;

namespace Solvitix.Syralor.Shared.Business.Market
{
    public partial class OptionBusiness : BusinessBase
    {
        public int InsertOption21(Option21Entity ent)
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

            StringBuilder cols = new StringBuilder();
            StringBuilder paras = new StringBuilder();
            dynamic parameter = new ExpandoObject();
            // Every public property of the entity's runtime type becomes a column, so a property
            // added to Option21Entity joins the insert.
            foreach (var x in ent.GetType().GetProperties()) GenInsert(cols, paras, parameter, x.Name, x.GetValue(ent));

            int count = dbManager.Insert("Option21", cols.ToString(), paras.ToString(), parameter);
            ResetColumn();

            return count;
        }

        public int UpdateOption21()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

            StringBuilder set = new StringBuilder();
            StringBuilder where = new StringBuilder();
            dynamic parameter = new ExpandoObject();
            GenUpdate(set, parameter, "WeekTimeValue", WeekTimeValue);
            GenUpdate(set, parameter, "NextWeekTimeValue", NextWeekTimeValue);
            GenUpdate(set, parameter, "FuturePrice", FuturePrice);

            // Five equality conditions on this object's own members pick the rows, so they need
            // values before the call.
            GenWhere(where, parameter, "UpdateTime", "=", UpdateTime);
            GenWhere(where, parameter, "Exchange", "=", Exchange);
            GenWhere(where, parameter, "AssetType", "=", AssetType);
            GenWhere(where, parameter, "SymbolCode", "=", SymbolCode);
            GenWhere(where, parameter, "RecordDatetime", "=", RecordDatetime);

            int count = dbManager.Update("Option21", set.ToString(), where.ToString(), parameter);
            ResetColumn();

            return count;
        }
    }
}
