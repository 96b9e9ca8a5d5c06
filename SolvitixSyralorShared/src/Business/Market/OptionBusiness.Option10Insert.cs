/*
 * Inserts one row into the Option10 table from this object's current property values. Each
 * property's name and value go to GenInsert along with the same two string builders and dynamic
 * parameter object, so all calls share them. These are then passed to dbManager.Insert, and
 * ResetColumn runs before the insert's result is returned.
 */
using JalbeBex.Base;
using System.Linq.Expressions;
using System.Text;
using static Dapper.SqlMapper;
using Microsoft.Extensions.Configuration;

namespace Solvitix.Syralor.Shared.Business.Market
{
    public partial class OptionBusiness : BusinessBase
    {
        /// <summary>
        /// Returns the int that dbManager.Insert gives back. Every property value is read at call
        /// time, so the properties must be set before calling.
        /// </summary>
        public int InsertOption10()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            StringBuilder columns = new StringBuilder();
            StringBuilder values = new StringBuilder();

            // ExpandoObject lets members be added by name at runtime, which suits a parameter
            // object filled one property at a time.
            dynamic param = new System.Dynamic.ExpandoObject();
            // nameof supplies the property name as text, for example "Exchange", so the name
            // passed stays in step with any property rename.
            GenInsert(columns, values, param, nameof(Exchange), Exchange);
            GenInsert(columns, values, param, nameof(AssetType), AssetType);
            GenInsert(columns, values, param, nameof(SymbolCode), SymbolCode);
            GenInsert(columns, values, param, nameof(AnnoDate), AnnoDate);
            GenInsert(columns, values, param, nameof(ForeignLongShortQty), ForeignLongShortQty);
            GenInsert(columns, values, param, nameof(ForeignLongShortQtyDiff), ForeignLongShortQtyDiff);
            GenInsert(columns, values, param, nameof(ForeignLongShortAmt), ForeignLongShortAmt);
            GenInsert(columns, values, param, nameof(ForeignLongShortAmtDiff), ForeignLongShortAmtDiff);
            GenInsert(columns, values, param, nameof(InvestTrustLongShortQty), InvestTrustLongShortQty);
            GenInsert(columns, values, param, nameof(InvestTrustLongShortQtyDiff), InvestTrustLongShortQtyDiff);
            GenInsert(columns, values, param, nameof(InvestTrustLongShortAmt), InvestTrustLongShortAmt);
            GenInsert(columns, values, param, nameof(InvestTrustLongShortAmtDiff), InvestTrustLongShortAmtDiff);
            GenInsert(columns, values, param, nameof(DealerLongShortQty), DealerLongShortQty);
            GenInsert(columns, values, param, nameof(DealerLongShortQtyDiff), DealerLongShortQtyDiff);
            GenInsert(columns, values, param, nameof(DealerLongShortAmt), DealerLongShortAmt);
            GenInsert(columns, values, param, nameof(DealerLongShortAmtDiff), DealerLongShortAmtDiff);

            // The Sum totals use the same pattern, after the foreign, investment trust and dealer
            // groups.
            GenInsert(columns, values, param, nameof(SumLongShortQty), SumLongShortQty);
            GenInsert(columns, values, param, nameof(SumLongShortQtyDiff), SumLongShortQtyDiff);
            GenInsert(columns, values, param, nameof(SumLongShortAmt), SumLongShortAmt);
            GenInsert(columns, values, param, nameof(SumLongShortAmtDiff), SumLongShortAmtDiff);

            // The table name is a fixed literal; the columns, values and parameters come from the
            // calls above.
            int insertResult = dbManager.Insert("Option10", columns.ToString(), values.ToString(), param);
            // This runs only after Insert has returned, so the insert uses the built strings and
            // parameters first.
            ResetColumn();
            return insertResult;
        }
    }
}
