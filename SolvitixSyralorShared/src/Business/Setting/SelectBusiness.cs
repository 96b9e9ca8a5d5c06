/*
 * Builds lookup queries that return Value/Text pairs for selection lists, drawn from the phrase
 * settings table, the user table and the order table. Query methods assemble SQL text, add filter
 * conditions through GenWhere, and read the rows from the database or from the application cache.
 * Filters are stored in the inherited htColumn table, so callers set them before calling a query
 * method.
 */
using JalbeBex.Base;
using JalbeBex.Setting;
using System.Text;

namespace Solvitix.Syralor.Shared.Business.Setting
{
    public class SelectBusiness : BusinessBase
    {
        public SelectBusiness(BusinessSetting setting) : base(setting)
        {
        }

        /// <summary>
        /// InBanner 中文名稱：訊息Banner；資料格式:03
        /// IsCodeConn
        ///    true:代號-名稱
        ///    false:只有名稱
        /// </summary>
        public List<T> SelectPhrase<T>(string PhraseType,bool IsCodeConn)
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

            StringBuilder sbSQL = new StringBuilder();
            // Text is the phrase value alone by default. With IsCodeConn true, key "K1" and value
            // "News" give the Text "K1-News".
            string SelectASTextStr = "M.PhraseValue";
            if (IsCodeConn)
            {
                SelectASTextStr = "M.PhraseKey + '-' + M.PhraseValue";
            }
            sbSQL.Append($"SELECT M.PhraseKey as Value, {SelectASTextStr} as Text ");// 要依情況帶出代號
            sbSQL.Append("FROM Setting01 M ");
            // The always-true condition lets the conditions from sqlWhere follow it directly. It
            // also keeps the statement valid when no condition is added.
            sbSQL.Append("WHERE 1=1 ");
            StringBuilder sqlWhere = new StringBuilder();
            // dbPars collects the parameter values for the conditions in sqlWhere. It is passed to
            // the database call and serialized into the cache key.
            dynamic dbPars = new System.Dynamic.ExpandoObject();
            // PhraseType 輸入頁為資訊Banner 01，參數設定為資訊Banner 03
            this.GenWhere(sqlWhere, dbPars, "M.PhraseType", "=", PhraseType);
            this.GenWhere(sqlWhere, dbPars, "M.PhraseKey", "IN", PhraseKey);
            this.GenWhere(sqlWhere, dbPars, "M.IsUse", "IN", IsUse);

            sbSQL.Append(sqlWhere);
            sbSQL.Append("ORDER BY PhraseSort,PhraseKey");



            List<T> list;
            // Paged requests, where PageNo or PageSize is non-zero, always go to the database.
            // Only full, unpaged lists are cached.
            if (CacheTime > 0 && PageNo == 0 && PageSize == 0)
            {
                // The key joins the method name, the SQL text and the serialized parameters. Calls
                // with a different PhraseType or other filter values therefore get separate
                // entries, even when the SQL text is the same.
                string key = logUtil.GetCurrentMethodName() + ";" + sbSQL.ToString() + ";" + Newtonsoft.Json.JsonConvert.SerializeObject(dbPars);
                if (appCache.IsSet(key))
                {
                    list = (List<T>)appCache.Get(key);
                }
                else
                {
                    list = dbManager.GetDataEntity<T>(sbSQL.ToString(), dbPars, PageNo, PageSize, ref TotalRowCount);
                    appCache.Set(key, list, CacheExpiration, CacheTime);
                }
            }
            else
            {
                list = dbManager.GetDataEntity<T>(sbSQL.ToString(), dbPars, PageNo, PageSize, ref TotalRowCount);
            }

            // Runs on both the cached and the uncached path, after the query has used the filter
            // values.
            ResetColumn();
            return list;
        }

        /// <summary>
        /// Lists every user, with UserId as Value and the login id and name as Text, ordered by
        /// login id. No filter is added, so the cache key ends with an empty serialized object.
        /// </summary>
        public List<T> SelectUserId<T>()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

            StringBuilder sbSQL = new StringBuilder();
            sbSQL.Append("SELECT M.UserId as Value, M.UserLoginId + '-' + M.UserName as Text ");
            sbSQL.Append("FROM Aut01 M ");
            sbSQL.Append("WHERE 1=1 ");
            StringBuilder sqlWhere = new StringBuilder();
            dynamic dbPars = new System.Dynamic.ExpandoObject();
            
            sbSQL.Append(sqlWhere);
            sbSQL.Append("ORDER BY UserLoginId");

            List<T> list;
            if (CacheTime > 0 && PageNo == 0 && PageSize == 0)
            {
                string key = logUtil.GetCurrentMethodName() + ";" + sbSQL.ToString() + ";" + Newtonsoft.Json.JsonConvert.SerializeObject(dbPars);
                if (appCache.IsSet(key))
                {
                    list = (List<T>)appCache.Get(key);
                }
                else
                {
                    list = dbManager.GetDataEntity<T>(sbSQL.ToString(), dbPars, PageNo, PageSize, ref TotalRowCount);
                    appCache.Set(key, list, CacheExpiration, CacheTime);
                }
            }
            else
            {
                list = dbManager.GetDataEntity<T>(sbSQL.ToString(), dbPars, PageNo, PageSize, ref TotalRowCount);
            }
            return list;
        }


        /// <summary>
        /// Lists each account number found in the order rows once, using it as both Value and Text,
        /// filtered by UserId.
        /// </summary>
        public List<T> SelectFutureAcct<T>()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

            StringBuilder sbSQL = new StringBuilder();
            sbSQL.Append("SELECT Distinct M.FutureAcct as Value, M.FutureAcct as Text ");
            sbSQL.Append("FROM Order01 M ");
            sbSQL.Append("WHERE 1=1 ");
            StringBuilder sqlWhere = new StringBuilder();
            dynamic dbPars = new System.Dynamic.ExpandoObject();

            // UserId is read from htColumn, so the caller sets it before this call.
            this.GenWhere(sqlWhere, dbPars, "M.UserId", "=", UserId);

            sbSQL.Append(sqlWhere);
            sbSQL.Append("ORDER BY FutureAcct");

            List<T> list;
            if (CacheTime > 0 && PageNo == 0 && PageSize == 0)
            {
                string key = logUtil.GetCurrentMethodName() + ";" + sbSQL.ToString() + ";" + Newtonsoft.Json.JsonConvert.SerializeObject(dbPars);
                if (appCache.IsSet(key))
                {
                    list = (List<T>)appCache.Get(key);
                }
                else
                {
                    list = dbManager.GetDataEntity<T>(sbSQL.ToString(), dbPars, PageNo, PageSize, ref TotalRowCount);
                    appCache.Set(key, list, CacheExpiration, CacheTime);
                }
            }
            else
            {
                list = dbManager.GetDataEntity<T>(sbSQL.ToString(), dbPars, PageNo, PageSize, ref TotalRowCount);
            }
            ResetColumn();
            return list;
        }

        /// <summary>
        /// Filter properties read and write htColumn under their own names, which is where the
        /// query methods get their condition values.
        /// </summary>
        public object PhraseKey
        {
            get { return htColumn["PhraseKey"]; }
            set { htColumn["PhraseKey"] = value; }
        }

        public object IsUse
        {
            // A null entry reads as 1, so SelectPhrase filters on IsUse 1 unless the caller sets
            // another value.
            get { if (htColumn["IsUse"] == null) { return 1; } else { return htColumn["IsUse"]; } }
            set { htColumn["IsUse"] = value; }
        }


        public object UserId
        {
            get { return htColumn["UserId"]; }
            set { htColumn["UserId"] = value; }
        }

    }
}
