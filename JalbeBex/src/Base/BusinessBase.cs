using JalbeBex.DB;
using JalbeBex.Form;
using JalbeBex.Setting;
using JalbeBex.Util;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;

namespace JalbeBex.Base
{
    /// <summary>
    /// Base of the business classes: filters are kept in htColumn and cleared by ResetColumn after
    /// each call; GenWhere, GenUpdate and GenInsert build the SQL pieces and their parameters.
    /// </summary>
    public class BusinessBase
    {
        protected LogUtil logUtil;
        protected AppCache appCache;
        protected DBManager dbManager;
        /// <summary>
        /// Filter and column values by name; an unset name reads null.
        /// </summary>
        protected Hashtable htColumn = new Hashtable();

        /// <summary>
        /// Sort text pasted after ORDER BY; null means the method's default order.
        /// </summary>
        public string OrderBy { get; set; }
        /// <summary>
        /// "TOP n" text pasted after SELECT; empty selects every row.
        /// </summary>
        public string SelectTop { get; set; } = "";
        /// <summary>
        /// 0 and 0 mean no paging.
        /// </summary>
        public int PageNo { get; set; }
        public int PageSize { get; set; }
        /// <summary>
        /// Row count of the last query; ResetColumn keeps it.
        /// </summary>
        public int TotalRowCount;
        /// <summary>
        /// Seconds an unpaged select stays cached; 0 means no cache.
        /// </summary>
        public int CacheTime { get; set; }
        public AppCacheExpiration CacheExpiration { get; set; } = AppCacheExpiration.Absolute;

        /// <summary>
        /// The UpdateTime the caller last read: the guard of an update or delete.
        /// </summary>
        public object UpdateTime
        {
            get { return htColumn["UpdateTime"]; }
            set { htColumn["UpdateTime"] = value; }
        }

        public BusinessBase(BusinessSetting setting)
        {
            logUtil = setting.logUtil;
            appCache = setting.appCache;
            dbManager = setting.dbManager;
        }

        /// <summary>
        /// Clears the filters, sort and paging of the last call; TotalRowCount stays.
        /// </summary>
        public void ResetColumn()
        {
            htColumn.Clear();
            OrderBy = null;
            SelectTop = "";
            PageNo = 0;
            PageSize = 0;
        }

        /// <summary>
        /// Adds "AND column op @name " to where, with the value in param under a name unique to the
        /// bag. A null or empty value adds nothing. IN takes a list, a comma-separated text or one
        /// value; LIKE matches the value anywhere in the column.
        /// </summary>
        protected void GenWhere(StringBuilder where, object param, string column, string op, object value)
        {
            if (value == null || value == DBNull.Value || value as string == "")
            {
                return;
            }
            IDictionary<string, object> dict = (IDictionary<string, object>)param;
            op = op.Trim().ToUpper();
            if (op == "IN")
            {
                IEnumerable items = value is string text ? text.Split(',') : value as IEnumerable ?? new[] { value };
                List<string> names = new List<string>();
                foreach (object item in items)
                {
                    names.Add("@" + AddParam(dict, "W_", column, item));
                }
                if (names.Count > 0)
                {
                    where.Append($"AND {column} IN ({string.Join(",", names)}) ");
                }
                return;
            }
            if (op == "LIKE")
            {
                value = "%" + value + "%";
            }
            where.Append($"AND {column} {op} @{AddParam(dict, "W_", column, value)} ");
        }

        /// <summary>
        /// Adds "column = @name" to set, comma-joined; a null value is not written.
        /// </summary>
        protected void GenUpdate(StringBuilder set, object param, string column, object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return;
            }
            if (set.Length > 0)
            {
                set.Append(",");
            }
            set.Append($"{column} = @{AddParam((IDictionary<string, object>)param, "U_", column, value)}");
        }

        /// <summary>
        /// Adds the column and its value to an insert, comma-joined; null values and the audit
        /// columns, which the database manager fills, are left out.
        /// </summary>
        protected void GenInsert(StringBuilder cols, StringBuilder vals, object param, string column, object value)
        {
            if (value == null || value == DBNull.Value || dbManager.TableFixedColumn.Split(',').Contains(column))
            {
                return;
            }
            if (cols.Length > 0)
            {
                cols.Append(",");
                vals.Append(",");
            }
            cols.Append(column);
            vals.Append("@" + AddParam((IDictionary<string, object>)param, "I_", column, value));
        }

        private static string AddParam(IDictionary<string, object> dict, string prefix, string column, object value)
        {
            string name = prefix + Regex.Replace(column, @"\W", "_") + "_" + dict.Count;
            dict.Add(name, value);
            return name;
        }
    }
}
