/*
 * Inserts an Option20Entity into the Option20 table. It reads each public property through
 * reflection and hands its name and value to GenInsert, along with the shared column, value and
 * parameter holders. It then passes all three to dbManager.Insert and returns that call's result.
 */
using JalbeBex.Base;
using JalbeBex.DB;
using Solvitix.Syralor.Shared.Model;
using Solvitix.Syralor.Shared.Model.Table;
using System.Data.Common;
using System.Text;
using static Dapper.SqlMapper;

namespace Solvitix.Syralor.Shared.Business.Market
{
    public partial class OptionBusiness : BusinessBase
    {
        public int InsertOption20(Option20Entity ent)
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            StringBuilder columns = new StringBuilder();
            StringBuilder values = new StringBuilder();
            dynamic dbObj = new System.Dynamic.ExpandoObject();
            // GetType reads the runtime type rather than typeof(Option20Entity), so properties
            // that a subclass adds are visited too.
            foreach (var p in ent.GetType().GetProperties())
                GenInsert(columns,values,dbObj,p.Name,p.GetValue(ent));
            int rtn = dbManager.Insert( "Option20" ,columns.ToString(),values.ToString(),dbObj);
            base.ResetColumn();
            return rtn;
        }
    }
}
