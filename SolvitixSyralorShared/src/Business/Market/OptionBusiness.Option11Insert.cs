/*
 * Inserts one row into the Option11 table from the class's current property values. Ten GenInsert
 * calls each pass one column's name and value, together with two shared string builders and an
 * ExpandoObject. These three are then handed to dbManager.Insert, and ResetColumn runs afterwards.
 */
using System.Collections.Concurrent;
using System.Dynamic;
using System.Runtime;
using System.Text;
using Dapper;
using JalbeBex.Base;
using Newtonsoft.Json.Linq;

namespace Solvitix.Syralor.Shared.Business.Market;
public partial class OptionBusiness : BusinessBase
{
    public int InsertOption11()
    {
        logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
        // The same three objects go into every GenInsert call below, which keeps column names and
        // parameters gathered in one place.
        StringBuilder keyName = new StringBuilder();
        StringBuilder valName = new StringBuilder();
        dynamic parameter = new ExpandoObject();
        GenInsert(keyName, valName, parameter, nameof(Exchange), Exchange);
        GenInsert(keyName, valName, parameter, nameof(AssetType), AssetType);
        GenInsert(keyName, valName, parameter, nameof(SymbolCode), SymbolCode);
        GenInsert(keyName, valName, parameter, nameof(AnnoDate), AnnoDate);
        GenInsert(keyName, valName, parameter, nameof(PutOpenInterest), PutOpenInterest);
        GenInsert(keyName, valName, parameter, nameof(PutOpenInterestDiff), PutOpenInterestDiff);
        GenInsert(keyName, valName, parameter, nameof(CallOpenInterest), CallOpenInterest);
        GenInsert(keyName, valName, parameter, nameof(CallOpenInterestDiff), CallOpenInterestDiff);
        GenInsert(keyName, valName, parameter, nameof(PutCallRatio), PutCallRatio);
        GenInsert(keyName, valName, parameter, nameof(PutCallRatioDiff), PutCallRatioDiff);
        // The int returned by Insert is passed back to the caller unchanged.
        int result = dbManager.Insert("Option11", keyName.ToString(), valName.ToString(), parameter);
        // ResetColumn is skipped if Insert throws, because it runs only after Insert returns.
        ResetColumn();
        return result;
    }
}
