/*
 * Inserts one Option12Entity as a row of the Option12 table by passing each public property's name
 * and value to GenInsert, which builds the column list, value list and dynamic parameters that
 * dbManager.Insert then uses; the inserted row count is returned.
 */
using System.Text;
using JalbeBex.Base;
using Solvitix.Syralor.Shared.Model.Table;

namespace Solvitix.Syralor.Shared.Business.Market
{
    public partial class OptionBusiness : BusinessBase
    {
        public int InsertOption12(Option12Entity ent)
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

            StringBuilder strColumn = new StringBuilder();
            StringBuilder strData = new StringBuilder();

            dynamic para = new System.Dynamic.ExpandoObject();

            foreach (var property in ent.GetType().GetProperties())
            {
                GenInsert(strColumn, strData, para, property.Name, property.GetValue(ent));
            }

            int realInsertRows = dbManager.Insert(
                "Option12",
                strColumn.ToString(),
                strData.ToString(),
                para
                );

            // This runs only after Insert returns, so it is skipped if Insert throws.
            ResetColumn();

            return realInsertRows;
        }
    }
}
