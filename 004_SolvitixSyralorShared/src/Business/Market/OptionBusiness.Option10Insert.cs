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
        /// Builds and runs one insert into Option10 from the current field values, then clears
        /// them, returning what dbManager.Insert returns.
        /// </summary>
        public int InsertOption10()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            StringBuilder _strCol = new StringBuilder();
            StringBuilder _strVal = new StringBuilder();

            // One ExpandoObject collects every value passed to GenInsert, and the same object is
            // handed to dbManager.Insert with the column and value text.
            dynamic organiFildObj = new System.Dynamic.ExpandoObject();
            // Each call names its column with nameof, so renaming a property also renames the
            // column it is written to.
            GenInsert(_strCol, _strVal, organiFildObj, nameof(Exchange), Exchange);
            GenInsert(_strCol, _strVal, organiFildObj, nameof(AssetType), AssetType);
            GenInsert(_strCol, _strVal, organiFildObj, nameof(SymbolCode), SymbolCode);
            GenInsert(_strCol, _strVal, organiFildObj, nameof(AnnoDate), AnnoDate);
            GenInsert(_strCol, _strVal, organiFildObj, nameof(ForeignLongShortQty), ForeignLongShortQty);
            GenInsert(_strCol, _strVal, organiFildObj, nameof(ForeignLongShortQtyDiff), ForeignLongShortQtyDiff);
            GenInsert(_strCol, _strVal, organiFildObj, nameof(ForeignLongShortAmt), ForeignLongShortAmt);
            GenInsert(_strCol, _strVal, organiFildObj, nameof(ForeignLongShortAmtDiff), ForeignLongShortAmtDiff);
            GenInsert(_strCol, _strVal, organiFildObj, nameof(InvestTrustLongShortQty), InvestTrustLongShortQty);
            GenInsert(_strCol, _strVal, organiFildObj, nameof(InvestTrustLongShortQtyDiff), InvestTrustLongShortQtyDiff);
            GenInsert(_strCol, _strVal, organiFildObj, nameof(InvestTrustLongShortAmt), InvestTrustLongShortAmt);
            GenInsert(_strCol, _strVal, organiFildObj, nameof(InvestTrustLongShortAmtDiff), InvestTrustLongShortAmtDiff);
            GenInsert(_strCol, _strVal, organiFildObj, nameof(DealerLongShortQty), DealerLongShortQty);
            GenInsert(_strCol, _strVal, organiFildObj, nameof(DealerLongShortQtyDiff), DealerLongShortQtyDiff);
            GenInsert(_strCol, _strVal, organiFildObj, nameof(DealerLongShortAmt), DealerLongShortAmt);
            GenInsert(_strCol, _strVal, organiFildObj, nameof(DealerLongShortAmtDiff), DealerLongShortAmtDiff);

            // The Sum fields are inserted as they are set, not worked out here from the three
            // investor groups.
            GenInsert(_strCol, _strVal, organiFildObj, nameof(SumLongShortQty), SumLongShortQty);
            GenInsert(_strCol, _strVal, organiFildObj, nameof(SumLongShortQtyDiff), SumLongShortQtyDiff);
            GenInsert(_strCol, _strVal, organiFildObj, nameof(SumLongShortAmt), SumLongShortAmt);
            GenInsert(_strCol, _strVal, organiFildObj, nameof(SumLongShortAmtDiff), SumLongShortAmtDiff);

            int insertResult = dbManager.Insert("Option10", _strCol.ToString(), _strVal.ToString(), organiFildObj);
            // ResetColumn runs only after Insert returns, so if Insert throws, the field values
            // are left as they were.
            ResetColumn();
            return insertResult;
        }
    }
}
