/*
 * Reads and writes the Setting01, Setting02 and Setting04 tables by building SQL text and a
 * dynamic parameter object, then passing both to dbManager. Callers first set the filter and value
 * properties at the end of the class. Each of these properties reads and writes an entry of the
 * inherited htColumn table under its own name, and the query methods take their values from there.
 * Selects can be answered from appCache, keyed on the method name, SQL and parameters. Setting02
 * has only a select here; Setting01 and Setting04 also have insert, update and delete.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using JalbeBex.Base;
using JalbeBex.DB;
using JalbeBex.Setting;
using Dapper;
using Newtonsoft.Json;
using Solvitix.Syralor.Shared.Model.Table;

namespace Solvitix.Syralor.Shared.Business.Setting
{
	public class SettingBusiness : BusinessBase
	{
    /// <summary>
    /// All connection, cache and logging members come from BusinessBase, built from the given
    /// setting.
    /// </summary>
    public SettingBusiness(BusinessSetting setting) : base(setting)
		{
		}
    /// <summary>
    /// Returns Setting01 rows filtered by the PhraseType and PhraseKey properties, ordered by
    /// base.OrderBy when it is set, else by PhraseType then PhraseKey.
    /// </summary>
    public List<T> SelectSetting01<T>()
		{
			logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

			StringBuilder sbSql = new StringBuilder();
			sbSql.Append("SELECT M.* ");
			sbSql.Append("FROM Setting01 M ");
			// The always-true 1=1 lets the filter text gathered in sbWhere follow WHERE directly.
			sbSql.Append("WHERE 1=1 ");

			StringBuilder sbWhere = new StringBuilder();
			dynamic dyParam = new System.Dynamic.ExpandoObject();
			this.GenWhere(sbWhere, dyParam, "M.PhraseType", "=", PhraseType);

			this.GenWhere(sbWhere, dyParam, "M.PhraseKey", "=", PhraseKey);

			sbSql.Append(sbWhere);
			// A non-null OrderBy is appended to the SQL exactly as given.
			if(base.OrderBy == null)
			{
				sbSql.Append("ORDER BY PhraseType,PhraseKey");
			}
			else
			{
				sbSql.Append("ORDER BY " + base.OrderBy);
			}
			List<T> items = null;
      // The cache is used only when CacheTime is positive and PageNo and PageSize are both 0. A
      // paged call, or any call with CacheTime 0, always goes to the database.
      if (base.CacheTime > 0 && base.PageNo == 0 && base.PageSize == 0)
			{
				// The key joins the method name, the full SQL and the JSON form of the parameters.
				// Two calls that differ in any filter value or in OrderBy therefore get different
				// keys.
				string keySQL = logUtil.GetCurrentMethodName() + ";" + sbSql.ToString() + ";" + JsonConvert.SerializeObject(dyParam);
        string keyCache = appCache.GenKey(keySQL);
        if (appCache.IsSet(keyCache))
        {
          // A cache hit does not pass TotalRowCount to the database call, so TotalRowCount keeps
          // the value it had before this call.
          items = (List<T>)appCache.Get(keyCache);
        }
        else
        {
          // On a miss, the fetched list is stored with the cache expiration settings from the base
          // class, so later identical calls read it from the cache.
          items = dbManager.GetDataEntity<T>(sbSql.ToString(), dyParam, base.PageNo, base.PageSize, ref TotalRowCount);
					appCache.Set(keyCache, items, base.CacheExpiration, base.CacheTime);
				}
			}
      else
			{
        items = dbManager.GetDataEntity<T>(sbSql.ToString(), dyParam, base.PageNo, base.PageSize, ref TotalRowCount);
			}
      // ResetColumn runs on every path, after the database or cache step and before the list is
      // returned.
      ResetColumn();
			return items;
		}

    /// <summary>
    /// Builds the column list, value list and parameters from every public property of ent, so each
    /// property becomes one inserted column under its own name. Returns the row count from
    /// dbManager.Insert.
    /// </summary>
    public int InsertSetting01(Setting01Entity ent)
		{
			logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

			StringBuilder sbColumn = new StringBuilder();
			StringBuilder sbData = new StringBuilder();
			dynamic dyParam = new System.Dynamic.ExpandoObject();

			System.Reflection.PropertyInfo[] props = ent.GetType().GetProperties();
			for (int i = 0; i < props.Length; i++)
			{
			  this.GenInsert(sbColumn, sbData, dyParam, props[i].Name, props[i].GetValue(ent));
			}
      int rowCount = dbManager.Insert("Setting01", sbColumn.ToString(), sbData.ToString(), dyParam);
      ResetColumn();
      return rowCount;
		}

    /// <summary>
    /// Sets PhraseValue, PhraseSort and IsUse on the Setting01 row chosen by PhraseType, PhraseKey
    /// and UpdateTime, and returns the affected row count.
    /// </summary>
    public int UpdateSetting01()
		{
			logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

			StringBuilder sbSet = new StringBuilder();
			StringBuilder sbWhere = new StringBuilder();
			dynamic dyParam = new System.Dynamic.ExpandoObject();

			this.GenUpdate(sbSet, dyParam, "PhraseValue", PhraseValue);

			this.GenUpdate(sbSet, dyParam, "PhraseSort", PhraseSort);

			this.GenUpdate(sbSet, dyParam, "IsUse", IsUse);

			// With UpdateTime among the conditions, a row whose stored UpdateTime differs from
			// base.UpdateTime does not match, and the call returns 0 for it.
			this.GenWhere(sbWhere, dyParam, "UpdateTime", "=", base.UpdateTime);

			this.GenWhere(sbWhere, dyParam, "PhraseType", "=", PhraseType);

			this.GenWhere(sbWhere, dyParam, "PhraseKey", "=", PhraseKey);

      int rowCount = dbManager.Update("Setting01", sbSet.ToString(), sbWhere.ToString(), dyParam);
      ResetColumn();
      return rowCount;
		}

    /// <summary>
    /// Deletes the Setting01 row matching UpdateTime, PhraseType and PhraseKey, using the same
    /// conditions as UpdateSetting01, and returns the affected row count.
    /// </summary>
    public int DeleteSetting01()
		{
			logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

			StringBuilder sbWhere = new StringBuilder();
			dynamic dyParam = new System.Dynamic.ExpandoObject();

			this.GenWhere(sbWhere, dyParam, "UpdateTime", "=", base.UpdateTime);

			this.GenWhere(sbWhere, dyParam, "PhraseType", "=", PhraseType);

			this.GenWhere(sbWhere, dyParam, "PhraseKey", "=", PhraseKey);

      int rowCount = dbManager.Delete("Setting01", sbWhere.ToString(), dyParam);
      ResetColumn();
      return rowCount;
		}

    /// <summary>
    /// Same select-and-cache flow as SelectSetting01, over Setting02, ordered by Holiday by
    /// default.
    /// </summary>
    public List<T> SelectSetting02<T>()
		{
			logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

			StringBuilder sbSql = new StringBuilder();
			sbSql.Append("SELECT M.* ");
			sbSql.Append("FROM Setting02 M ");
			sbSql.Append("WHERE 1=1 ");

			StringBuilder sbWhere = new StringBuilder();
			dynamic dyParam = new System.Dynamic.ExpandoObject();
			this.GenWhere(sbWhere, dyParam, "M.Holiday", "=", Holiday);

			// Year is compared with the year part of each Holiday date, so one Year value selects
			// all rows in that year. Holiday alone matches one exact date.
			this.GenWhere(sbWhere, dyParam, "DatePart(year, M.Holiday)", "=", Year);

			sbSql.Append(sbWhere);
			if(base.OrderBy == null)
			{
				sbSql.Append("ORDER BY Holiday");
			}
			else
			{
				sbSql.Append("ORDER BY " + base.OrderBy);
			}
			List<T> items = null;
      if (base.CacheTime > 0 && base.PageNo == 0 && base.PageSize == 0)
			{
				string keySQL = logUtil.GetCurrentMethodName() + ";" + sbSql.ToString() + ";" + JsonConvert.SerializeObject(dyParam);
        string keyCache = appCache.GenKey(keySQL);
        if (appCache.IsSet(keyCache))
        {
          items = (List<T>)appCache.Get(keyCache);
        }
        else
        {
          items = dbManager.GetDataEntity<T>(sbSql.ToString(), dyParam, base.PageNo, base.PageSize, ref TotalRowCount);
					appCache.Set(keyCache, items, base.CacheExpiration, base.CacheTime);
				}
			}
      else
			{
        items = dbManager.GetDataEntity<T>(sbSql.ToString(), dyParam, base.PageNo, base.PageSize, ref TotalRowCount);
			}
      ResetColumn();
			return items;
		}

    /// <summary>
    /// Same select-and-cache flow over Setting04, with five possible filters and a default order of
    /// date, name, type, then duration.
    /// </summary>
    public List<T> SelectSetting04<T>()
		{
			logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

			StringBuilder sbSql = new StringBuilder();
			sbSql.Append("SELECT M.* ");
			sbSql.Append("FROM Setting04 M ");
			sbSql.Append("WHERE 1=1 ");

			StringBuilder sbWhere = new StringBuilder();
			dynamic dyParam = new System.Dynamic.ExpandoObject();
			this.GenWhere(sbWhere, dyParam, "M.CalendarDate", "=", CalendarDate);

			this.GenWhere(sbWhere, dyParam, "M.CalendarName", "=", CalendarName);

			this.GenWhere(sbWhere, dyParam, "M.CalendarType", "=", CalendarType);

			this.GenWhere(sbWhere, dyParam, "M.CalendarDuration", "=", CalendarDuration);

			// HolidayYear filters on the year part of CalendarDate, the way Year does for
			// Setting02.
			this.GenWhere(sbWhere, dyParam, "DatePart(year, M.CalendarDate)", "=", HolidayYear);

			sbSql.Append(sbWhere);
			if(base.OrderBy == null)
			{
				sbSql.Append("ORDER BY CalendarDate,CalendarName,CalendarType,CalendarDuration");
			}
			else
			{
				sbSql.Append("ORDER BY " + base.OrderBy);
			}
			List<T> items = null;
      if (base.CacheTime > 0 && base.PageNo == 0 && base.PageSize == 0)
			{
				string keySQL = logUtil.GetCurrentMethodName() + ";" + sbSql.ToString() + ";" + JsonConvert.SerializeObject(dyParam);
        string keyCache = appCache.GenKey(keySQL);
        if (appCache.IsSet(keyCache))
        {
          items = (List<T>)appCache.Get(keyCache);
        }
        else
        {
          items = dbManager.GetDataEntity<T>(sbSql.ToString(), dyParam, base.PageNo, base.PageSize, ref TotalRowCount);
					appCache.Set(keyCache, items, base.CacheExpiration, base.CacheTime);
				}
			}
      else
			{
        items = dbManager.GetDataEntity<T>(sbSql.ToString(), dyParam, base.PageNo, base.PageSize, ref TotalRowCount);
			}
      ResetColumn();
			return items;
		}

    /// <summary>
    /// Inserts every public property of ent as a Setting04 column, like InsertSetting01.
    /// </summary>
    public int InsertSetting04(Setting04Entity ent)
		{
			logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

			StringBuilder sbColumn = new StringBuilder();
			StringBuilder sbData = new StringBuilder();
			dynamic dyParam = new System.Dynamic.ExpandoObject();

			System.Reflection.PropertyInfo[] props = ent.GetType().GetProperties();
			for (int i = 0; i < props.Length; i++)
			{
			  this.GenInsert(sbColumn, sbData, dyParam, props[i].Name, props[i].GetValue(ent));
			}
      int rowCount = dbManager.Insert("Setting04", sbColumn.ToString(), sbData.ToString(), dyParam);
      ResetColumn();
      return rowCount;
		}

    /// <summary>
    /// Sets CalendarName and CalendarDuration on the Setting04 row chosen by CalendarDate,
    /// CalendarType and UpdateTime, and returns the affected row count.
    /// </summary>
    public int UpdateSetting04()
		{
			logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

			StringBuilder sbSet = new StringBuilder();
			StringBuilder sbWhere = new StringBuilder();
			dynamic dyParam = new System.Dynamic.ExpandoObject();

			this.GenUpdate(sbSet, dyParam, "CalendarName", CalendarName);

			this.GenUpdate(sbSet, dyParam, "CalendarDuration", CalendarDuration);

			this.GenWhere(sbWhere, dyParam, "UpdateTime", "=", base.UpdateTime);

			this.GenWhere(sbWhere, dyParam, "CalendarDate", "=", CalendarDate);

			this.GenWhere(sbWhere, dyParam, "CalendarType", "=", CalendarType);

      int rowCount = dbManager.Update("Setting04", sbSet.ToString(), sbWhere.ToString(), dyParam);
      ResetColumn();
      return rowCount;
		}

    /// <summary>
    /// Deletes the Setting04 row matching UpdateTime, CalendarDate and CalendarType, and returns
    /// the affected row count.
    /// </summary>
    public int DeleteSetting04()
		{
			logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

			StringBuilder sbWhere = new StringBuilder();
			dynamic dyParam = new System.Dynamic.ExpandoObject();

			this.GenWhere(sbWhere, dyParam, "UpdateTime", "=", base.UpdateTime);

			this.GenWhere(sbWhere, dyParam, "CalendarDate", "=", CalendarDate);

			this.GenWhere(sbWhere, dyParam, "CalendarType", "=", CalendarType);

      int rowCount = dbManager.Delete("Setting04", sbWhere.ToString(), dyParam);
      ResetColumn();
      return rowCount;
		}

    /// <summary>
    /// Every property below stores its value in htColumn under its own name, and the query methods
    /// read them from there. They are typed as object, so any value type can be set.
    /// </summary>
    public object PhraseType
    {
      get { return htColumn["PhraseType"]; }
      set { htColumn["PhraseType"] = value; }
    }

    public object PhraseKey
    {
      get { return htColumn["PhraseKey"]; }
      set { htColumn["PhraseKey"] = value; }
    }

    public object PhraseValue
    {
      get { return htColumn["PhraseValue"]; }
      set { htColumn["PhraseValue"] = value; }
    }

    public object PhraseSort
    {
      get { return htColumn["PhraseSort"]; }
      set { htColumn["PhraseSort"] = value; }
    }

    public object Holiday
    {
      get { return htColumn["Holiday"]; }
      set { htColumn["Holiday"] = value; }
    }

    /// <summary>
    /// Year is used only as the Setting02 year filter and is never written to a column.
    /// </summary>
    public object Year
    {
      get { return htColumn["Year"]; }
      set { htColumn["Year"] = value; }
    }

    public object CalendarDate
    {
      get { return htColumn["CalendarDate"]; }
      set { htColumn["CalendarDate"] = value; }
    }

    public object CalendarName
    {
      get { return htColumn["CalendarName"]; }
      set { htColumn["CalendarName"] = value; }
    }

    public object CalendarType
    {
      get { return htColumn["CalendarType"]; }
      set { htColumn["CalendarType"] = value; }
    }

    /// <summary>
    /// HolidayYear is used only as the Setting04 year filter.
    /// </summary>
    public object HolidayYear
    {
      get { return htColumn["HolidayYear"]; }
      set { htColumn["HolidayYear"] = value; }
    }

    public object CalendarDuration
    {
      get { return htColumn["CalendarDuration"]; }
      set { htColumn["CalendarDuration"] = value; }
    }

    /// <summary>
    /// IsUse is written only by UpdateSetting01.
    /// </summary>
    public object IsUse
    {
      get { return htColumn["IsUse"]; }
      set { htColumn["IsUse"] = value; }
    }

	}
}
