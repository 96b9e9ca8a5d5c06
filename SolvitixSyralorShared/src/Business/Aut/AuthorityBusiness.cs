/*
 * Builds and runs read-only SELECT queries over the Aut tables and returns the rows as List<T>.
 * Callers first set the filter properties, which are stored in the inherited htColumn, along with
 * the inherited OrderBy, paging and cache settings, and then call one Select method. Each method
 * logs its name and builds the SQL from a base statement plus the GenWhere conditions and a sort
 * clause. It then reads the result from appCache or dbManager and calls ResetColumn before
 * returning.
 */
using JalbeBex.Base;
using JalbeBex.Setting;
using Newtonsoft.Json;
using System.Dynamic;
using System.Text;

namespace Solvitix.Syralor.Shared.Business.Aut;

/// <summary>
///Aut Business
/// </summary>
public class AuthorityBusiness(BusinessSetting setting) : BusinessBase(setting)
{
    /// <summary>
    ///Aut21 Service
    /// </summary>

    public List<T> SelectAut21<T>()
    {
        // Records this method in the log trail before any SQL is built, so the entry exists even
        // if the query later throws.
        logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

        #region 1.Set SQL Statement
        var sbSql = new StringBuilder();
        sbSql.Append("SELECT M.* ");
        sbSql.Append("FROM Aut21 M ");
        // WHERE 1=1 is always true, so with no filter set the query returns every row and only the
        // appended conditions narrow it.
        sbSql.Append("WHERE 1=1 ");

        var sbWhere = new StringBuilder();
        dynamic param = new ExpandoObject();

        // The condition text goes into sbWhere and its value goes into param, so the SQL string
        // and its parameters are built together.
        GenWhere(sbWhere, param, "M.MenuTitleId", "=", MenuTitleId);


        sbSql.Append(sbWhere);
        #endregion

        #region 2.Set Sort
        // A non-null OrderBy replaces the default sort and is appended to the SQL exactly as
        // given.
        if (OrderBy == null)
            sbSql.Append("ORDER BY MenuTitleId");
        else
            sbSql.Append("ORDER BY " + OrderBy);
        #endregion

        List<T> data;

        #region 3.Execute SQL
        // Caching is used only for unpaged queries with a positive CacheTime, for example
        // CacheTime=60, PageNo=0, PageSize=0; any paged request always goes to the database.
        if (CacheTime > 0 && PageNo == 0 && PageSize == 0)
        {
            //Read Cache
            string key = logUtil.GetCurrentMethodName() + ";" + sbSql.ToString() + ";" + JsonConvert.SerializeObject(param);
            // The key joins the method name, the full SQL and the JSON of the parameters, so a
            // different filter value or sort order gets its own cache entry.
            if (appCache.IsSet(key))
            {
                // On a cache hit the database is not called, so this call leaves TotalRowCount
                // unchanged.
                data = (List<T>)appCache.Get(key);
            }
            else
            {
                data = dbManager.GetDataEntity<T>(sbSql.ToString(), param, PageNo, PageSize, ref TotalRowCount);

                // Only database results are stored, with CacheExpiration and CacheTime passed to
                // the cache unchanged.
                appCache.Set(key, data, CacheExpiration, CacheTime);
            }
        }
        else
        {
            data = dbManager.GetDataEntity<T>(sbSql.ToString(), param, PageNo, PageSize, ref TotalRowCount);
        }
        #endregion

        // Runs on the cache path and on the database path alike, after the data is obtained and
        // before it is returned.
        ResetColumn();
        return data;
    }




    /// <summary>
    ///Aut14 Service
    /// </summary>

    public List<T> SelectAut14<T>()
    {
        logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

        #region 1.Set SQL Statement
        var sbSql = new StringBuilder();
        sbSql.Append("SELECT M.* ");
        sbSql.Append("FROM Aut14 M ");
        sbSql.Append("WHERE 1=1 ");

        var sbWhere = new StringBuilder();
        dynamic param = new ExpandoObject();

        // UserId and MenuId are each passed through GenWhere, which can add a condition on
        // M.UserId, M.MenuId, both, or neither.
        GenWhere(sbWhere, param, "M.UserId", "=", UserId);
        GenWhere(sbWhere, param, "M.MenuId", "=", MenuId);


        sbSql.Append(sbWhere);
        #endregion

        #region 2.Set Sort
        if (OrderBy == null)
            sbSql.Append("ORDER BY UserId,MenuId");
        else
            sbSql.Append("ORDER BY " + OrderBy);
        #endregion

        List<T> data;

        #region 3.Execute SQL
        if (CacheTime > 0 && PageNo == 0 && PageSize == 0)
        {
            //Read Cache
            string key = logUtil.GetCurrentMethodName() + ";" + sbSql.ToString() + ";" + JsonConvert.SerializeObject(param);
            if (appCache.IsSet(key))
            {
                data = (List<T>)appCache.Get(key);
            }
            else
            {
                data = dbManager.GetDataEntity<T>(sbSql.ToString(), param, PageNo, PageSize, ref TotalRowCount);

                appCache.Set(key, data, CacheExpiration, CacheTime);
            }
        }
        else
        {
            data = dbManager.GetDataEntity<T>(sbSql.ToString(), param, PageNo, PageSize, ref TotalRowCount);
        }
        #endregion

        ResetColumn();
        return data;
    }


    /// <summary>
    ///SelectMemberMenu Service
    /// </summary>

    public List<T> SelectMemberMenu<T>()
    {
        logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

        #region 1.Set SQL Statement
        var sbSql = new StringBuilder();
        // DISTINCT drops duplicate rows that the joins can produce, for example when several
        // matching Aut13 rows share the same MenuId.
        sbSql.Append("SELECT DISTINCT R1.*, R2.MenuTitleName, R2.MenuTitleIcon, M.Orderby ");
        sbSql.Append("FROM   Aut13 M ");
        // The inner joins keep only Aut13 rows whose MenuId exists in Aut22 and whose Aut22
        // MenuTitleId exists in Aut21.
        sbSql.Append("INNER JOIN Aut22 R1 ON R1.MenuId = M.MenuId ");
        sbSql.Append("INNER JOIN Aut21 R2 ON R2.MenuTitleId = R1.MenuTitleId ");
        sbSql.Append("WHERE  1 = 1 ");

        var sbWhere = new StringBuilder();
        dynamic param = new ExpandoObject();

        // UserRole is passed with the IN operator, unlike the other filters, which use equality.
        GenWhere(sbWhere, param, "M.UserRole", "IN", UserRole);
        GenWhere(sbWhere, param, "M.MenuId", "=", MenuId);
        GenWhere(sbWhere, param, "R1.IsUse", "=", IsUse);


        sbSql.Append(sbWhere);
        #endregion

        #region 2.Set Sort
        // The default sort uses M.Orderby, the column from Aut13 that is also selected above.
        if (OrderBy == null)
            sbSql.Append("ORDER BY M.Orderby");
        else
            sbSql.Append("ORDER BY " + OrderBy);
        #endregion

        List<T> data;

        #region 3.Execute SQL
        if (CacheTime > 0 && PageNo == 0 && PageSize == 0)
        {
            //Read Cache
            string key = logUtil.GetCurrentMethodName() + ";" + sbSql.ToString() + ";" + JsonConvert.SerializeObject(param);
            if (appCache.IsSet(key))
            {
                data = (List<T>)appCache.Get(key);
            }
            else
            {
                data = dbManager.GetDataEntity<T>(sbSql.ToString(), param, PageNo, PageSize, ref TotalRowCount);

                appCache.Set(key, data, CacheExpiration, CacheTime);
            }
        }
        else
        {
            data = dbManager.GetDataEntity<T>(sbSql.ToString(), param, PageNo, PageSize, ref TotalRowCount);
        }
        #endregion

        ResetColumn();
        return data;
    }






    #region 屬性(動態取得欄位AP_INFO-->dic傳回兼容舊的DataTable操作)

    /// <summary>
    /// Each property reads and writes htColumn under its own name, so values set before a Select
    /// call become that call's filters.
    /// </summary>
    public object MenuTitleId
    {
        get
        {
            return htColumn["MenuTitleId"];
        }
        set
        {
            htColumn["MenuTitleId"] = value;
        }
    }

    public object MenuTitleName
    {
        get
        {
            return htColumn["MenuTitleName"];
        }
        set
        {
            htColumn["MenuTitleName"] = value;
        }
    }

    public object MenuTitleIcon
    {
        get
        {
            return htColumn["MenuTitleIcon"];
        }
        set
        {
            htColumn["MenuTitleIcon"] = value;
        }
    }

    public object UserRole
    {
        get
        {
            return htColumn["UserRole"];
        }
        set
        {
            htColumn["UserRole"] = value;
        }
    }

    public object IsUse
    {
        get
        {
            return htColumn["IsUse"];
        }
        set
        {
            htColumn["IsUse"] = value;
        }
    }

    public object MenuId
    {
        get
        {
            return htColumn["MenuId"];
        }
        set
        {
            htColumn["MenuId"] = value;
        }
    }

    public object UserId
    {
        get
        {
            return htColumn["UserId"];
        }
        set
        {
            htColumn["UserId"] = value;
        }
    }


    #endregion
}
