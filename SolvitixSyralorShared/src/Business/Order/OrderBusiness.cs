/*
 * Builds and runs SQL against the Order01 table for a filtered select, an insert, an update and a
 * delete. Callers first set the public properties, which store their values in the inherited
 * htColumn table under the property's own name. Each method reads those values, turns them into
 * WHERE or SET fragments through the inherited GenWhere, GenUpdate or GenInsert helpers, and
 * passes the SQL text plus an ExpandoObject of parameters to dbManager. The select also adds user
 * and status-phrase columns, checks any caller-supplied ORDER BY, and may answer from appCache.
 * Every method calls ResetColumn just before returning its result.
 */
using JalbeBex.Setting;
using JalbeBex.Base;
using System.Text;
using System.Text.RegularExpressions;
using System.Dynamic;
using Solvitix.Syralor.Shared.Model.Table;
using Newtonsoft.Json;
using System.Collections.Generic;
namespace Solvitix.Syralor.Shared.Business.Order
{
    public class OrderBusiness : BusinessBase
    {
        public OrderBusiness(BusinessSetting setting) : base(setting)
        {

        }
        /// <summary>
        /// Returns Order01 rows with the user's login id and name, plus the status name looked up
        /// in Setting01. The joins are LEFT JOINs, so an order with no matching user or phrase is
        /// still returned, with nulls in those columns.
        /// </summary>
        public List<T> SelectOrder01<T>()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            StringBuilder sbSQLCommand = new StringBuilder();
            sbSQLCommand.Append("SELECT M.* ");
            sbSQLCommand.Append(",R1.UserLoginId, R1.UserName ");
            sbSQLCommand.Append(", N1.PhraseValue AS OrderStatusName ");
            sbSQLCommand.Append("FROM Order01 M ");
            sbSQLCommand.Append("LEFT JOIN Aut01 R1 ON R1.UserId = M.UserId ");
            sbSQLCommand.Append("LEFT JOIN Setting01 N1 ON N1.PhraseType = 'OrderStatus' AND N1.PhraseKey = M.OrderStatus ");
            // 1=1 is always true, so this clause filters nothing by itself.
            sbSQLCommand.Append("WHERE 1=1 ");
            StringBuilder sbWhere = new StringBuilder();
            dynamic whereParam = new ExpandoObject();

            GenWhere(sbWhere, whereParam, "M.OrderId", "=", OrderId);
            GenWhere(sbWhere, whereParam, "M.UserId", "=", UserId);
            GenWhere(sbWhere, whereParam, "M.FutureAcct", "=", FutureAcct);
            GenWhere(sbWhere, whereParam, "M.TradeFunction", "=", TradeFunction);
            // These two range conditions keep orders whose use period overlaps the window from
            // UseEndTime_S to UseStartTime_E. For example, with the window 10:00 to 12:00, an
            // order running 09:00 to 10:30 matches, but one ending at 09:30 does not.
            GenWhere(sbWhere, whereParam, "M.UseStartTime", "<=", UseStartTime_E);
            GenWhere(sbWhere, whereParam, "M.UseEndTime", ">=", UseEndTime_S);
            GenWhere(sbWhere, whereParam, "M.OrderStatus", "=", OrderStatus);

            sbSQLCommand.Append(sbWhere);

            // OrderBy is appended as raw text only if it consists solely of word characters, dots,
            // whitespace, commas and square brackets. "OrderId DESC, UserId" passes, while
            // "OrderId;" or an empty string falls back to ordering by OrderId.
            if (OrderBy == null || !Regex.IsMatch(OrderBy, @"^[\w\.\s,\[\]]+$"))
            {
                sbSQLCommand.Append("ORDER BY OrderId");
            }
            else
            {
                sbSQLCommand.Append("ORDER BY " + OrderBy);
            }

            List<T> result;
            // Caching applies only when CacheTime is positive and no paging is requested, meaning
            // PageNo and PageSize are both 0.
            if (CacheTime > 0 && PageNo == 0 && PageSize == 0)
            {
                // The key joins the method name, the full SQL text and the serialized parameter
                // values, so different filter values get separate entries. On a cache hit,
                // TotalRowCount is not set by this call.
                string cacheKey = base.logUtil.GetCurrentMethodName() + ";" + sbSQLCommand.ToString() + ";" + JsonConvert.SerializeObject(whereParam);
                if (appCache.IsSet(cacheKey))
                {
                    result = (List<T>)appCache.Get(cacheKey);
                }
                else
                {
                    result = dbManager.GetDataEntity<T>(sbSQLCommand.ToString(), whereParam, PageNo, PageSize, ref TotalRowCount);
                    appCache.Set(cacheKey, result, CacheExpiration, CacheTime);
                }
            }
            else
            {
                result = dbManager.GetDataEntity<T>(sbSQLCommand.ToString(), whereParam, PageNo, PageSize, ref TotalRowCount);
            }
            ResetColumn();
            return result;

        }
        public int InsertOrder01(Order01Entity ent)
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            StringBuilder sbColumns = new StringBuilder();
            StringBuilder sbValues = new StringBuilder();
            dynamic insertParam = new ExpandoObject();
            // Every public property of the entity is passed to GenInsert, in whatever order
            // reflection returns them, including properties whose value is null.
            foreach (var pr in ent.GetType().GetProperties())
            {
                GenInsert(sbColumns, sbValues, insertParam, pr.Name, pr.GetValue(ent));
            }
            int result = dbManager.Insert("Order01", sbColumns.ToString(), sbValues.ToString(), insertParam);
            ResetColumn();
            return result;

        }
        public int UpdateOrder01()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            StringBuilder sbSetCommand = new StringBuilder();
            dynamic setParam = new ExpandoObject();
            GenUpdate(sbSetCommand, setParam, "UserId", UserId);
            GenUpdate(sbSetCommand, setParam, "FutureAcct", FutureAcct);
            GenUpdate(sbSetCommand, setParam, "UseStartTime", UseStartTime);
            GenUpdate(sbSetCommand, setParam, "UseEndTime", UseEndTime);
            GenUpdate(sbSetCommand, setParam, "OrderAmt", OrderAmt);
            GenUpdate(sbSetCommand, setParam, "OrderStatus", OrderStatus);
            GenUpdate(sbSetCommand, setParam, "TradeFunction", TradeFunction);
            StringBuilder sbWhere = new StringBuilder(); 
            // whereParam is the same object as setParam, so the SET values and the WHERE values
            // are passed to Update in a single parameter bag.
            dynamic whereParam = setParam;

            // A row is matched only when both UpdateTime and OrderId equal the values that were
            // set.
            GenWhere(sbWhere, whereParam, "UpdateTime", "=", UpdateTime);


            GenWhere(sbWhere, whereParam, "OrderId", "=", OrderId);



            int result = dbManager.Update("Order01", sbSetCommand.ToString(), sbWhere.ToString(), whereParam);
            ResetColumn();
            return result;
        }
        public int DeleteOrder01()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            StringBuilder sbWhere = new StringBuilder(); 
            dynamic whereParam = new ExpandoObject();

            // As in the update, the row must match on both UpdateTime and OrderId.
            GenWhere(sbWhere, whereParam, "UpdateTime", "=", UpdateTime);
            GenWhere(sbWhere, whereParam, "OrderId", "=", OrderId);
            int result = dbManager.Delete("Order01", sbWhere.ToString(), whereParam);
            ResetColumn();
            return result;
        }
        /// <summary>
        /// Each property reads and writes the htColumn entry named after the property itself.
        /// </summary>
        public object OrderId
        {
            get { return htColumn[nameof(OrderId)]; }
            set { htColumn[nameof(OrderId)] = value; }
        }


        public object UserId
        {
            get { return htColumn[nameof(UserId)]; }
            set { htColumn[nameof(UserId)] = value; }
        }


        public object FutureAcct
        {
            get { return htColumn[nameof(FutureAcct)]; }
            set { htColumn[nameof(FutureAcct)] = value; }
        }


        public object UseStartTime
        {
            get { return htColumn[nameof(UseStartTime)]; }
            set { htColumn[nameof(UseStartTime)] = value; }
        }
        /// <summary>
        /// UseStartTime_E is the upper bound compared against UseStartTime, and is used only in
        /// SelectOrder01.
        /// </summary>
        public object UseStartTime_E
        {
            get { return htColumn[nameof(UseStartTime_E)]; }
            set { htColumn[nameof(UseStartTime_E)] = value; }
        }


        public object UseEndTime
        {
            get { return htColumn[nameof(UseEndTime)]; }
            set { htColumn[nameof(UseEndTime)] = value; }
        }
        /// <summary>
        /// UseEndTime_S is the lower bound compared against UseEndTime, and is used only in
        /// SelectOrder01.
        /// </summary>
        public object UseEndTime_S
        {
            get { return htColumn[nameof(UseEndTime_S)]; }
            set { htColumn[nameof(UseEndTime_S)] = value; }
        }


        public object OrderAmt
        {
            get { return htColumn[nameof(OrderAmt)]; }
            set { htColumn[nameof(OrderAmt)] = value; }
        }


        public object OrderStatus
        {
            get { return htColumn[nameof(OrderStatus)]; }
            set { htColumn[nameof(OrderStatus)] = value; }
        }


        public object TradeFunction
        {
            get { return htColumn[nameof(TradeFunction)]; }
            set { htColumn[nameof(TradeFunction)] = value; }
        }


    }
}
