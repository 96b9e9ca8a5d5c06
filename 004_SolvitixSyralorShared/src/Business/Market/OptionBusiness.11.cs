using System.Text;
using Newtonsoft.Json;
using JalbeBex;
using System.Linq.Expressions;
using Dapper;

namespace Solvitix.Syralor.Shared.Business.Market
{
    /// <summary>
    /// Each public property is one optional delete filter passed to GenWhere; the base class
    /// supplies UpdateTime.
    /// </summary>
    public class OptionBusiness : JalbeBex.Base.BusinessBase
    {
        public object Exchange { get; set; }
        public object AssetType { get; set; }
        public object SymbolCode { get; set; }
        public object AnnoDate { get; set; }
        public object AnnoDate_E { get; set; }
        public object ContractMonthWeek { get; set; }
        public object ContractDate { get; set; }
        public object ContractDate_E { get; set; }
        public object StrikePrice { get; set; }
        public object CallPut { get; set; }

        public int DeleteOption12()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            StringBuilder sWhere = new StringBuilder();
            dynamic where = new System.Dynamic.ExpandoObject();
            // Each call pairs a column and operator with a value; the same builder and parameter
            // object collect every condition before the delete runs.
            GenWhere(sWhere, where, $"UpdateTime", "=", base.UpdateTime);
            GenWhere(sWhere, where, $"Exchange", "=", Exchange);
            GenWhere(sWhere, where, $"AssetType", "=", AssetType);
            GenWhere(sWhere, where, $"SymbolCode", "=", SymbolCode);
            GenWhere(sWhere, where, $"AnnoDate", "=", AnnoDate);
            // AnnoDate is passed twice, once with "=" and once with "<=" AnnoDate_E, so both
            // conditions can reach the filter together.
            GenWhere(sWhere, where, $"AnnoDate", "<=", AnnoDate_E);
            GenWhere(sWhere, where, $"ContractMonthWeek", "=", ContractMonthWeek);
            GenWhere(sWhere, where, $"ContractDate", "=", ContractDate);
            GenWhere(sWhere, where, $"ContractDate", "<=", ContractDate_E);
            GenWhere(sWhere, where, $"StrikePrice", "=", StrikePrice);
            GenWhere(sWhere, where, $"CallPut", "=", CallPut);
            int result = dbManager.Delete("Option12", sWhere.ToString(), where);
            // ResetColumn runs only after the delete has returned its count.
            ResetColumn();
            return result;
        }
    }
}
