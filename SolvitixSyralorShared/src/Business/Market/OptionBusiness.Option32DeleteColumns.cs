/*
 * Deletes rows from the Option32 table and exposes that table's fields as properties that all
 * share one column store, htColumn. DeleteOption32 logs its own name first. It then passes five of
 * those properties (UpdateTime, Exchange, AssetType, SymbolCode and ContractDate) through GenWhere
 * to build the WHERE text and its parameter object. Both go to dbManager.Delete along with the
 * table name, and ResetColumn runs before Delete's value is returned. Each property reads and
 * writes htColumn under a key spelled exactly like the property name. Callers therefore assign the
 * filter properties first and call DeleteOption32 afterwards. DeleteOption32 reads only those five
 * properties.
 */
using System.Text;

using JalbeBex.Base;
using JalbeBex.DB;

namespace Solvitix.Syralor.Shared.Business.Market
{
    public partial class OptionBusiness : BusinessBase
    {
        #region Function

        /// <summary>
        /// The filter values are read from the properties at the moment of the call, so they must
        /// be assigned beforehand. The value returned by dbManager.Delete is handed back to the
        /// caller unchanged.
        /// </summary>
        public Int32 DeleteOption32()
        {
            // Logging happens before any filter is read or any database call is made. The log
            // entry is therefore written even if building the WHERE text or the delete itself
            // throws later.
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            // sbWhere collects the WHERE text and whereParam collects the matching parameter values.
            // GenWhere fills both together, so they have to stay in step.
            StringBuilder sbWhere = new StringBuilder();
            // An ExpandoObject can gain members at run time, which is what allows parameter values
            // to be attached to it by name. Declaring it dynamic means those members need no
            // compile-time type.
            dynamic whereParam = new System.Dynamic.ExpandoObject();

            // Each call pairs a column name with the "=" operator and the current property value.
            // All five calls pass "=", and none of the _S or _E range properties declared below is
            // used here. The delete therefore filters only by equality on these columns.
            GenWhere(sbWhere, whereParam, "UpdateTime", "=", UpdateTime);
            GenWhere(sbWhere, whereParam, "Exchange", "=", Exchange);
            GenWhere(sbWhere, whereParam, "AssetType", "=", AssetType);
            GenWhere(sbWhere, whereParam, "SymbolCode", "=", SymbolCode);
            // The single ContractDate value is used, not ContractDate_E. A contract-month range
            // cannot be expressed through this method.
            GenWhere(sbWhere, whereParam, "ContractDate", "=", ContractDate);

            // sbWhere is converted to a string only here, after all five GenWhere calls have run.
            // Its text and whereParam then reflect every filter together when they reach
            // dbManager.Delete with the literal table name "Option32".
            Int32 result = dbManager.Delete("Option32", sbWhere.ToString(), whereParam);

            // ResetColumn runs only after Delete returns normally. There is no try/finally, so if
            // Delete throws, this line is skipped and the property values stay as they were set.
            ResetColumn();

            // Holding Delete's value in result lets ResetColumn run after the delete while still
            // handing that same value back to the caller.
            return result;
        }
        #endregion Function

        #region DataBase Property
        /// <summary>
        /// 交易所
        /// </summary>
        public object Exchange
        {
            // Exchange is one of the five delete filters. The getter and setter both use the key
            // "Exchange"; if the two strings ever differed, a value that was set could no longer
            // be read back through the getter.
            get
            {
                return htColumn["Exchange"];
            }
            set
            {
                htColumn["Exchange"] = value;
            }
        }

        /// <summary>
        /// 產品類型
        /// </summary>
        public object AssetType
        {
            // AssetType is another delete filter. Because the property is typed object, no
            // conversion or checking happens here. Whatever the caller stores reaches GenWhere as
            // it is.
            get
            {
                return htColumn["AssetType"];
            }
            set
            {
                htColumn["AssetType"] = value;
            }
        }

        /// <summary>
        /// 商品
        /// </summary>
        public object SymbolCode
        {
            // SymbolCode is the fourth delete filter. It is stored under its own key, separate
            // from FutureSymbolCode, CallSymbol and PutSymbol, so setting those has no effect on
            // which rows DeleteOption32 matches.
            get
            {
                return htColumn["SymbolCode"];
            }
            set
            {
                htColumn["SymbolCode"] = value;
            }
        }

        /// <summary>
        /// 法人動態
        /// </summary>
        public object AnnoDate
        {
            // AnnoDate, AnnoDate_S and AnnoDate_E use three separate keys. Setting a start or end
            // bound leaves AnnoDate untouched and vice versa, and DeleteOption32 reads none of the
            // three.
            get
            {
                return htColumn["AnnoDate"];
            }
            set
            {
                htColumn["AnnoDate"] = value;
            }
        }

        /// <summary>
        /// 法人動態起
        /// </summary>
        public object AnnoDate_S
        {
            get
            {
                return htColumn["AnnoDate_S"];
            }
            set
            {
                htColumn["AnnoDate_S"] = value;
            }
        }

        /// <summary>
        /// 法人動態迄
        /// </summary>
        public object AnnoDate_E
        {
            get
            {
                return htColumn["AnnoDate_E"];
            }
            set
            {
                htColumn["AnnoDate_E"] = value;
            }
        }

        /// <summary>
        /// 外資淨口數
        /// </summary>
        public object ForeignLongShortQty
        {
            // ForeignLongShortQty and its Diff sibling live under separate keys. Nothing in this
            // class derives the Diff from the base value, so both hold exactly what was assigned.
            get
            {
                return htColumn["ForeignLongShortQty"];
            }
            set
            {
                htColumn["ForeignLongShortQty"] = value;
            }
        }

        /// <summary>
        /// 外資淨口數較前日增減
        /// </summary>
        public object ForeignLongShortQtyDiff
        {
            get
            {
                return htColumn["ForeignLongShortQtyDiff"];
            }
            set
            {
                htColumn["ForeignLongShortQtyDiff"] = value;
            }
        }

        /// <summary>
        /// 外資淨金額
        /// </summary>
        public object ForeignLongShortAmt
        {
            // The amount pair follows the quantity pair: two independent keys, each stored as
            // given, with no arithmetic between them.
            get
            {
                return htColumn["ForeignLongShortAmt"];
            }
            set
            {
                htColumn["ForeignLongShortAmt"] = value;
            }
        }

        /// <summary>
        /// 外資淨金額較前日增減
        /// </summary>
        public object ForeignLongShortAmtDiff
        {
            get
            {
                return htColumn["ForeignLongShortAmtDiff"];
            }
            set
            {
                htColumn["ForeignLongShortAmtDiff"] = value;
            }
        }

        /// <summary>
        /// 投信淨口數
        /// </summary>
        public object InvestTrustLongShortQty
        {
            // The InvestTrust group repeats the Foreign pattern key for key, using an InvestTrust
            // prefix. Changing one group's value never touches the other's entry.
            get
            {
                return htColumn["InvestTrustLongShortQty"];
            }
            set
            {
                htColumn["InvestTrustLongShortQty"] = value;
            }
        }

        /// <summary>
        /// 投信淨口數較前日增減
        /// </summary>
        public object InvestTrustLongShortQtyDiff
        {
            get
            {
                return htColumn["InvestTrustLongShortQtyDiff"];
            }
            set
            {
                htColumn["InvestTrustLongShortQtyDiff"] = value;
            }
        }

        /// <summary>
        /// 投信淨金額
        /// </summary>
        public object InvestTrustLongShortAmt
        {
            get
            {
                return htColumn["InvestTrustLongShortAmt"];
            }
            set
            {
                htColumn["InvestTrustLongShortAmt"] = value;
            }
        }

        /// <summary>
        /// Like every property here, this one has a getter that returns htColumn under its own name
        /// and a setter that overwrites that same entry, with no validation, conversion or change
        /// tracking.
        /// </summary>
        public object InvestTrustLongShortAmtDiff
        {
            get
            {
                return htColumn["InvestTrustLongShortAmtDiff"];
            }
            set
            {
                htColumn["InvestTrustLongShortAmtDiff"] = value;
            }
        }

        /// <summary>
        /// The Dealer group repeats the same four-key pattern as the Foreign and InvestTrust
        /// groups. Each key is independent, and none of them feeds the delete filter.
        /// </summary>
        public object DealerLongShortQty
        {
            get
            {
                return htColumn["DealerLongShortQty"];
            }
            set
            {
                htColumn["DealerLongShortQty"] = value;
            }
        }

        public object DealerLongShortQtyDiff
        {
            get
            {
                return htColumn["DealerLongShortQtyDiff"];
            }
            set
            {
                htColumn["DealerLongShortQtyDiff"] = value;
            }
        }

        public object DealerLongShortAmt
        {
            get
            {
                return htColumn["DealerLongShortAmt"];
            }
            set
            {
                htColumn["DealerLongShortAmt"] = value;
            }
        }
        /// <summary>
        /// 自營商淨金額較前日增減
        /// </summary>
        public object DealerLongShortAmtDiff
        {
            get
            {
                return htColumn["DealerLongShortAmtDiff"];
            }
            set
            {
                htColumn["DealerLongShortAmtDiff"] = value;
            }
        }

        /// <summary>
        /// PutOpenInterest and CallOpenInterest are stored as given. PutCallRatio below is not
        /// computed from them here, so keeping the ratio consistent with the two open-interest
        /// values is up to whoever sets them.
        /// </summary>
        public object PutOpenInterest
        {
            get
            {
                return htColumn["PutOpenInterest"];
            }
            set
            {
                htColumn["PutOpenInterest"] = value;
            }
        }

        /// <summary>
        /// 賣權未沖銷口數較前日增減
        /// </summary>
        public object PutOpenInterestDiff
        {
            get
            {
                return htColumn["PutOpenInterestDiff"];
            }
            set
            {
                htColumn["PutOpenInterestDiff"] = value;
            }
        }

        /// <summary>
        /// 買權未沖銷口數
        /// </summary>
        public object CallOpenInterest
        {
            get
            {
                return htColumn["CallOpenInterest"];
            }
            set
            {
                htColumn["CallOpenInterest"] = value;
            }
        }

        /// <summary>
        /// 買權未沖銷口數較前日增減
        /// </summary>
        public object CallOpenInterestDiff
        {
            get
            {
                return htColumn["CallOpenInterestDiff"];
            }
            set
            {
                htColumn["CallOpenInterestDiff"] = value;
            }
        }

        /// <summary>
        /// P/C Ratio口數比
        /// </summary>
        public object PutCallRatio
        {
            // PutCallRatio and PutCallRatioDiff are plain stored values under their own keys.
            // Nothing in this class calculates either of them.
            get
            {
                return htColumn["PutCallRatio"];
            }
            set
            {
                htColumn["PutCallRatio"] = value;
            }
        }

        /// <summary>
        /// P/C Ratio口數比較前日增減
        /// </summary>
        public object PutCallRatioDiff
        {
            get
            {
                return htColumn["PutCallRatioDiff"];
            }
            set
            {
                htColumn["PutCallRatioDiff"] = value;
            }
        }

        /// <summary>
        /// 契約月份週別
        /// </summary>
        public object ContractMonthWeek
        {
            // ContractMonthWeek uses a key separate from ContractDate. Only ContractDate takes
            // part in the delete filter.
            get
            {
                return htColumn["ContractMonthWeek"];
            }
            set
            {
                htColumn["ContractMonthWeek"] = value;
            }
        }

        /// <summary>
        /// 契約月份
        /// </summary>
        public object ContractDate
        {
            // ContractDate is the fifth delete filter. ContractDate_E below is a different key,
            // and setting it does not narrow or widen the delete.
            get
            {
                return htColumn["ContractDate"];
            }
            set
            {
                htColumn["ContractDate"] = value;
            }
        }

        /// <summary>
        /// 契約月份(迄)
        /// </summary>
        public object ContractDate_E
        {
            get
            {
                return htColumn["ContractDate_E"];
            }
            set
            {
                htColumn["ContractDate_E"] = value;
            }
        }

        /// <summary>
        /// 契約週商品履約價
        /// </summary>
        public object StrikePrice
        {
            // StrikePrice, StrikePrice_S and StrikePrice_E are three independent keys. Assigning
            // the bounds does not set StrikePrice itself.
            get
            {
                return htColumn["StrikePrice"];
            }
            set
            {
                htColumn["StrikePrice"] = value;
            }
        }

        /// <summary>
        /// 契約週商品履約價(起)
        /// </summary>
        public object StrikePrice_S
        {
            get
            {
                return htColumn["StrikePrice_S"];
            }
            set
            {
                htColumn["StrikePrice_S"] = value;
            }
        }

        /// <summary>
        /// 契約週商品履約價(迄)
        /// </summary>
        public object StrikePrice_E
        {
            get
            {
                return htColumn["StrikePrice_E"];
            }
            set
            {
                htColumn["StrikePrice_E"] = value;
            }
        }

        /// <summary>
        /// 買賣權別
        /// </summary>
        public object CallPut
        {
            // CallPut accepts any object. No restriction on its values is enforced here.
            get
            {
                return htColumn["CallPut"];
            }
            set
            {
                htColumn["CallPut"] = value;
            }
        }

        /// <summary>
        /// 未沖銷口數
        /// </summary>
        public object OpenInterest
        {
            // OpenInterest and OpenInterestDiff are separate from the Put and Call open-interest
            // keys above. Writing one set does not update the other.
            get
            {
                return htColumn["OpenInterest"];
            }
            set
            {
                htColumn["OpenInterest"] = value;
            }
        }
        /// <summary>
        /// 未沖銷口數較前日增減
        /// </summary>
        public object OpenInterestDiff
        {
            get
            {
                return htColumn["OpenInterestDiff"];
            }
            set
            {
                htColumn["OpenInterestDiff"] = value;
            }
        }

        /// <summary>
        /// 三大法人買賣權淨王口數的加總
        /// </summary>
        public object SumLongShortQty
        {
            // The four Sum values are stored directly and are not summed here from the Foreign,
            // InvestTrust and Dealer properties. If they are set independently, they can disagree
            // with those properties.
            get
            {
                return htColumn["SumLongShortQty"];
            }
            set
            {
                htColumn["SumLongShortQty"] = value;
            }
        }

        /// <summary>
        /// 淨王口數較前日的加總
        /// </summary>
        public object SumLongShortQtyDiff
        {
            get
            {
                return htColumn["SumLongShortQtyDiff"];
            }
            set
            {
                htColumn["SumLongShortQtyDiff"] = value;
            }
        }

        /// <summary>
        /// 三大法人買賣權淨金額的加總
        /// </summary>
        public object SumLongShortAmt
        {
            get
            {
                return htColumn["SumLongShortAmt"];
            }
            set
            {
                htColumn["SumLongShortAmt"] = value;
            }
        }

        /// <summary>
        /// 淨金額較前日增減的加總
        /// </summary>
        public object SumLongShortAmtDiff
        {
            get
            {
                return htColumn["SumLongShortAmtDiff"];
            }
            set
            {
                htColumn["SumLongShortAmtDiff"] = value;
            }
        }

        /// <summary>
        /// 最後交易日
        /// </summary>
        public object LastTradeDay
        {
            // LastTradeDay and its _S and _E bounds are three separate entries. DeleteOption32
            // reads none of them.
            get
            {
                return htColumn["LastTradeDay"];
            }
            set
            {
                htColumn["LastTradeDay"] = value;
            }
        }

        /// <summary>
        /// 最後交易日(起)
        /// </summary>
        public object LastTradeDay_S
        {
            get
            {
                return htColumn["LastTradeDay_S"];
            }
            set
            {
                htColumn["LastTradeDay_S"] = value;
            }
        }

        /// <summary>
        /// 最後交易日(迄)
        /// </summary>
        public object LastTradeDay_E
        {
            get
            {
                return htColumn["LastTradeDay_E"];
            }
            set
            {
                htColumn["LastTradeDay_E"] = value;
            }
        }

        /// <summary>
        /// 建檔時間
        /// </summary>
        public object RecordDatetime
        {
            // RecordDatetime and its _S and _E bounds follow the same three-key pattern as
            // LastTradeDay. Each bound is independent of the base value.
            get
            {
                return htColumn["RecordDatetime"];
            }
            set
            {
                htColumn["RecordDatetime"] = value;
            }
        }

        /// <summary>
        /// 建檔時間(起)
        /// </summary>
        public object RecordDatetime_S
        {
            get
            {
                return htColumn["RecordDatetime_S"];
            }
            set
            {
                htColumn["RecordDatetime_S"] = value;
            }
        }

        /// <summary>
        /// 建檔時間(迄)
        /// </summary>
        public object RecordDatetime_E
        {
            get
            {
                return htColumn["RecordDatetime_E"];
            }
            set
            {
                htColumn["RecordDatetime_E"] = value;
            }
        }

        /// <summary>
        /// 建檔時間
        /// </summary>
        public object Record_Time
        {
            // Record_Time has its own key, distinct from RecordDatetime even though the two
            // summaries match. Writing one does not update the other.
            get
            {
                return htColumn["Record_Time"];
            }
            set
            {
                htColumn["Record_Time"] = value;
            }
        }

        /// <summary>
        /// 內含價值
        /// </summary>
        public object TimeValue
        {
            // TimeValue, CallTimeValue, PutTimeValue, WeekTimeValue and NextWeekTimeValue are five
            // different keys. None is derived from another in this class.
            get
            {
                return htColumn["TimeValue"];
            }
            set
            {
                htColumn["TimeValue"] = value;
            }
        }

        /// <summary>
        /// 買權Symbol
        /// </summary>
        public object CallSymbol
        {
            // CallSymbol and PutSymbol are kept apart from SymbolCode. Setting them leaves the
            // SymbolCode delete filter as it was.
            get
            {
                return htColumn["CallSymbol"];
            }
            set
            {
                htColumn["CallSymbol"] = value;
            }
        }

        /// <summary>
        /// 賣權Symbol
        /// </summary>
        public object PutSymbol
        {
            get
            {
                return htColumn["PutSymbol"];
            }
            set
            {
                htColumn["PutSymbol"] = value;
            }
        }

        /// <summary>
        /// 選用價
        /// </summary>
        public object StrikePriceCss
        {
            // StrikePriceCss uses its own key, separate from the three StrikePrice keys.
            get
            {
                return htColumn["StrikePriceCss"];
            }
            set
            {
                htColumn["StrikePriceCss"] = value;
            }
        }

        /// <summary>
        /// 買權成交均價
        /// </summary>
        public object CallAvg
        {
            // The Call group, from CallAvg through CallTimeValue, stores each figure under its own
            // key. Ratios and ranks are held as assigned, not computed from the quantities.
            get
            {
                return htColumn["CallAvg"];
            }
            set
            {
                htColumn["CallAvg"] = value;
            }
        }

        /// <summary>
        /// 買權下單口數
        /// </summary>
        public object CallInOutQty
        {
            get
            {
                return htColumn["CallInOutQty"];
            }
            set
            {
                htColumn["CallInOutQty"] = value;
            }
        }

        /// <summary>
        /// 買權進出比
        /// </summary>
        public object CallInOutRatio
        {
            get
            {
                return htColumn["CallInOutRatio"];
            }
            set
            {
                htColumn["CallInOutRatio"] = value;
            }
        }

        /// <summary>
        /// 買權進出比排名
        /// </summary>
        public object CallInOutRatioRank
        {
            get
            {
                return htColumn["CallInOutRatioRank"];
            }
            set
            {
                htColumn["CallInOutRatioRank"] = value;
            }
        }

        /// <summary>
        /// 買權未沖銷口數最大
        /// </summary>
        public object CallOpenInterestMax
        {
            get
            {
                return htColumn["CallOpenInterestMax"];
            }
            set
            {
                htColumn["CallOpenInterestMax"] = value;
            }
        }

        /// <summary>
        /// 買權估計未沖銷口數
        /// </summary>
        public object CallEstimateOpenQty
        {
            // CallEstimateOpenQty, CallEstimateOpenRatio and CallEstimateOpenRank are independent
            // entries. Changing the quantity does not recompute the ratio or rank.
            get
            {
                return htColumn["CallEstimateOpenQty"];
            }
            set
            {
                htColumn["CallEstimateOpenQty"] = value;
            }
        }

        /// <summary>
        /// 買權估計未沖銷口數比
        /// </summary>
        public object CallEstimateOpenRatio
        {
            get
            {
                return htColumn["CallEstimateOpenRatio"];
            }
            set
            {
                htColumn["CallEstimateOpenRatio"] = value;
            }
        }

        /// <summary>
        /// 買權估計未沖銷口數比排名
        /// </summary>
        public object CallEstimateOpenRank
        {
            get
            {
                return htColumn["CallEstimateOpenRank"];
            }
            set
            {
                htColumn["CallEstimateOpenRank"] = value;
            }
        }

        /// <summary>
        /// 買權內含價值
        /// </summary>
        public object CallTimeValue
        {
            get
            {
                return htColumn["CallTimeValue"];
            }
            set
            {
                htColumn["CallTimeValue"] = value;
            }
        }

        /// <summary>
        /// 賣權成交均價
        /// </summary>
        public object PutAvg
        {
            // The Put group mirrors the Call group key for key, with a Put prefix in place of
            // Call. The two groups never share an entry.
            get
            {
                return htColumn["PutAvg"];
            }
            set
            {
                htColumn["PutAvg"] = value;
            }
        }

        /// <summary>
        /// 賣權下單口數
        /// </summary>
        public object PutInOutQty
        {
            get
            {
                return htColumn["PutInOutQty"];
            }
            set
            {
                htColumn["PutInOutQty"] = value;
            }
        }

        /// <summary>
        /// 賣權進出比
        /// </summary>
        public object PutInOutRatio
        {
            get
            {
                return htColumn["PutInOutRatio"];
            }
            set
            {
                htColumn["PutInOutRatio"] = value;
            }
        }

        /// <summary>
        /// 賣權進出比排名
        /// </summary>
        public object PutInOutRatioRank
        {
            get
            {
                return htColumn["PutInOutRatioRank"];
            }
            set
            {
                htColumn["PutInOutRatioRank"] = value;
            }
        }

        /// <summary>
        /// 賣權未沖銷口數最大
        /// </summary>
        public object PutOpenInterestMax
        {
            get
            {
                return htColumn["PutOpenInterestMax"];
            }
            set
            {
                htColumn["PutOpenInterestMax"] = value;
            }
        }

        /// <summary>
        /// 賣權估計未沖銷口數
        /// </summary>
        public object PutEstimateOpenQty
        {
            // The Put estimate quantity, ratio and rank are independent stored values, just like
            // their Call counterparts.
            get
            {
                return htColumn["PutEstimateOpenQty"];
            }
            set
            {
                htColumn["PutEstimateOpenQty"] = value;
            }
        }

        /// <summary>
        /// 賣權估計未沖銷口數比
        /// </summary>
        public object PutEstimateOpenRatio
        {
            get
            {
                return htColumn["PutEstimateOpenRatio"];
            }
            set
            {
                htColumn["PutEstimateOpenRatio"] = value;
            }
        }

        /// <summary>
        /// 賣權估計未沖銷口數比排名
        /// </summary>
        public object PutEstimateOpenRank
        {
            get
            {
                return htColumn["PutEstimateOpenRank"];
            }
            set
            {
                htColumn["PutEstimateOpenRank"] = value;
            }
        }

        /// <summary>
        /// 賣權內含價值
        /// </summary>
        public object PutTimeValue
        {
            get
            {
                return htColumn["PutTimeValue"];
            }
            set
            {
                htColumn["PutTimeValue"] = value;
            }
        }

        /// <summary>
        /// 期貨商品
        /// </summary>
        public object FutureSymbolCode
        {
            // FutureSymbolCode is separate from SymbolCode, so setting it does not affect which
            // rows DeleteOption32 matches.
            get
            {
                return htColumn["FutureSymbolCode"];
            }
            set
            {
                htColumn["FutureSymbolCode"] = value;
            }
        }

        /// <summary>
        /// 期貨基本
        /// </summary>
        public object FuturePriceAvg
        {
            // FuturePriceAvg, FuturePriceChange and FuturePrice at the end of the class are three
            // distinct keys. None is calculated from the others here.
            get
            {
                return htColumn["FuturePriceAvg"];
            }
            set
            {
                htColumn["FuturePriceAvg"] = value;
            }
        }

        /// <summary>
        /// 期貨標的現貨上漲點數
        /// </summary>
        public object FuturePriceChange
        {
            get
            {
                return htColumn["FuturePriceChange"];
            }
            set
            {
                htColumn["FuturePriceChange"] = value;
            }
        }

        /// <summary>
        /// 買賣方總下單口數
        /// </summary>
        public object CallInOutQtyTotal
        {
            // CallInOutQtyTotal and PutInOutQtyTotal share the same summary text but use different
            // keys. Each must be set on its own.
            get
            {
                return htColumn["CallInOutQtyTotal"];
            }
            set
            {
                htColumn["CallInOutQtyTotal"] = value;
            }
        }

        /// <summary>
        /// 買賣方總下單口數
        /// </summary>
        public object PutInOutQtyTotal
        {
            get
            {
                return htColumn["PutInOutQtyTotal"];
            }
            set
            {
                htColumn["PutInOutQtyTotal"] = value;
            }
        }

        /// <summary>
        /// 溫度
        /// </summary>
        public object Temperature
        {
            // Temperature is an ordinary stored entry with no range or unit checks in this class.
            get
            {
                return htColumn["Temperature"];
            }
            set
            {
                htColumn["Temperature"] = value;
            }
        }

        /// <summary>
        /// 本周月份內涵價值均值
        /// </summary>
        public object WeekTimeValueAvg
        {
            // WeekTimeValueAvg and WeekTimeValueAvgChangeRate are stored separately. The change
            // rate is not computed from the average here.
            get
            {
                return htColumn["WeekTimeValueAvg"];
            }
            set
            {
                htColumn["WeekTimeValueAvg"] = value;
            }
        }

        /// <summary>
        /// 於/月份內涵價值均值較前日增減(%)
        /// </summary>
        public object WeekTimeValueAvgChangeRate
        {
            get
            {
                return htColumn["WeekTimeValueAvgChangeRate"];
            }
            set
            {
                htColumn["WeekTimeValueAvgChangeRate"] = value;
            }
        }

        /// <summary>
        /// 本周月份內涵價值
        /// </summary>
        public object WeekTimeValue
        {
            // WeekTimeValue and NextWeekTimeValue are independent keys. Setting one does not shift
            // or copy a value into the other.
            get
            {
                return htColumn["WeekTimeValue"];
            }
            set
            {
                htColumn["WeekTimeValue"] = value;
            }
        }

        /// <summary>
        /// 下周月份內涵價值
        /// </summary>
        public object NextWeekTimeValue
        {
            get
            {
                return htColumn["NextWeekTimeValue"];
            }
            set
            {
                htColumn["NextWeekTimeValue"] = value;
            }
        }

        /// <summary>
        /// FuturePrice is the last entry in the store and has its own key. It does not overlap with
        /// FuturePriceAvg or FuturePriceChange.
        /// </summary>
        public object FuturePrice
        {
            get
            {
                return htColumn["FuturePrice"];
            }
            set
            {
                htColumn["FuturePrice"] = value;
            }
        }
        #endregion DataBase Property
    }
}
