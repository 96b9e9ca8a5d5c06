/*
 * Builds SQL for the Service10 table and passes it to dbManager to select, insert, update or
 * delete rows. Values for update and delete come from the object-typed properties at the end,
 * which read and write entries of the inherited htColumn table. Inserts take their values from an
 * entity instead. Callers set those properties, plus inherited settings such as OrderBy, PageNo,
 * PageSize and CacheTime, and then call one operation. Each operation calls ResetColumn before it
 * returns.
 */
using System.Text;
using System.Text.RegularExpressions;
using JalbeBex.Base;
using JalbeBex.Setting;
using Newtonsoft.Json;
using Solvitix.Syralor.Shared.Model.Table;


namespace Solvitix.Syralor.Shared.Business.Service
{
    public class ServiceBusiness : BusinessBase
    {
        public ServiceBusiness(BusinessSetting setting) : base(setting)
        {

        }
        #region "Service10 Select"

        public List<T> SelectService10<T>()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

            StringBuilder sbSql = new StringBuilder();

            sbSql.Append("SELECT M.* ");
            sbSql.Append("FROM Service10 M ");
            // WHERE 1=1 keeps the statement valid with sbWhere appended after it. Here sbWhere
            // stays empty, so every row is selected.
            sbSql.Append("WHERE 1=1 ");

            StringBuilder sbWhere = new StringBuilder();
            dynamic dbArgs = new System.Dynamic.ExpandoObject();

            sbSql.Append(sbWhere);
            // OrderBy is used only if it is a comma-separated list of names made of word
            // characters, dots or brackets, each optionally followed by ASC or DESC. For example,
            // "CreateTime DESC, UserName" passes. A null value, or text with a semicolon or
            // parenthesis, falls back to newest CreateTime first.
            if (OrderBy == null || !Regex.IsMatch(OrderBy, @"^\s*[\w\.\[\]]+(\s+(ASC|DESC))?(\s*,\s*[\w\.\[\]]+(\s+(ASC|DESC))?)*\s*$", RegexOptions.IgnoreCase))
            {
                sbSql.Append("ORDER BY CreateTime Desc");
            }
            else
            {
                sbSql.Append("ORDER BY " + OrderBy);
            }

            List<T> lsRes;
            // Results are cached only for unpaged reads, where PageNo and PageSize are both 0. The
            // key joins the method name, the full SQL and the serialized arguments, so each
            // distinct ORDER BY gets its own cache entry.
            if (CacheTime > 0 && PageNo == 0 && PageSize == 0)
            {
                var strCacheKey = logUtil.GetCurrentMethodName() + ";" + sbSql.ToString() + ";" + JsonConvert.SerializeObject(dbArgs);
                if (appCache.IsSet(strCacheKey))
                {
                    lsRes = (List<T>)appCache.Get(strCacheKey);
                }
                else
                {
                    // TotalRowCount is passed by ref so dbManager can set it along with the
                    // returned rows.
                    lsRes = dbManager.GetDataEntity<T>(sbSql.ToString(), dbArgs, PageNo, PageSize, ref TotalRowCount);
                    appCache.Set(strCacheKey, lsRes, CacheExpiration, CacheTime);
                }
            }
            else
            {
                lsRes = dbManager.GetDataEntity<T>(sbSql.ToString(), dbArgs, PageNo, PageSize, ref TotalRowCount);
            }

            // ResetColumn runs on both the cached and the uncached path, just before the result is
            // returned.
            ResetColumn();
            return lsRes;
        }

        public int InsertService10(Service10Entity ent)
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

            StringBuilder sbColumn = new();
            StringBuilder sbValue = new();

            dynamic dbArgs = new System.Dynamic.ExpandoObject();
            // Every public property of the entity is handed to GenInsert with its current value,
            // so the column list follows the entity's property names.
            var props = ent.GetType().GetProperties();
            foreach (var prop in props)
            {
                GenInsert(sbColumn, sbValue, dbArgs, prop.Name, prop.GetValue(ent));
            }
            int iResult = dbManager.Insert("Service10", sbColumn.ToString(), sbValue.ToString(), dbArgs);
            ResetColumn();
            return iResult;
        }

        public int UpdateService10()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

            StringBuilder sbColumn = new StringBuilder();
            StringBuilder sbWhere = new StringBuilder();
            dynamic dbArgs = new System.Dynamic.ExpandoObject();

            // Only these six columns are set. MallOrderId, UserId and UnsubscribeReason are never
            // written by this update.
            GenUpdate(sbColumn, dbArgs, "UserName", UserName);
            GenUpdate(sbColumn, dbArgs, "UserEmail", UserEmail);
            GenUpdate(sbColumn, dbArgs, "UserTel", UserTel);
            GenUpdate(sbColumn, dbArgs, "MessageType", MessageType);
            GenUpdate(sbColumn, dbArgs, "UserMessage", UserMessage);
            GenUpdate(sbColumn, dbArgs, "CreateTime", CreateTime);
            
            // The rows to change are picked by equality on UpdateTime, taken from the UpdateTime
            // property.
            GenWhere(sbWhere, dbArgs, "UpdateTime", "=", UpdateTime);

            int iResult = dbManager.Update("Service10", sbColumn.ToString(), sbWhere.ToString(), dbArgs);
            ResetColumn();

            return iResult;
        }

        public int DeleteService10()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

            StringBuilder sbWhere = new StringBuilder();
            dynamic dbArgs = new System.Dynamic.ExpandoObject();

            // Delete uses the same UpdateTime equality filter as UpdateService10.
            GenWhere(sbWhere, dbArgs, "UpdateTime", "=", UpdateTime);

            int iResult = dbManager.Delete("Service10", sbWhere.ToString(), dbArgs);
            ResetColumn();
            return iResult;
        }

        #endregion
        #region "htColumn"
        /// <summary>
        /// Each of these properties stores its value under the htColumn key with the same name.
        /// Being typed object, they accept any value, including null.
        /// </summary>
        public object UserName {
            get { return htColumn["UserName"]; }
            set { htColumn["UserName"] = value; }
        }
        public object UserEmail {
            get { return htColumn["UserEmail"]; }
            set { htColumn["UserEmail"] = value; }
        }
        public object UserTel {
            get { return htColumn["UserTel"]; }
            set { htColumn["UserTel"] = value; }
        }
        public object MessageType {
            get { return htColumn["MessageType"]; }
            set { htColumn["MessageType"] = value; }
        }
        public object UserMessage {
            get { return htColumn["UserMessage"]; }
            set { htColumn["UserMessage"] = value; }
        }
        public object CreateTime {
            get { return htColumn["CreateTime"]; }
            set { htColumn["CreateTime"] = value; }
        }
        public object MallOrderId {
            get { return htColumn["MallOrderId"]; }
            set { htColumn["MallOrderId"] = value; }
        }
        public object UserId {
            get { return htColumn["UserId"]; }
            set { htColumn["UserId"] = value; }
        }
        public object UnsubscribeReason {
            get { return htColumn["UnsubscribeReason"]; }
            set { htColumn["UnsubscribeReason"] = value; }
        }
        #endregion
    }
}
