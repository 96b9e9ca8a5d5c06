/*
 * Reads and writes user rows in table Aut01 and user-role rows in Aut11, building SQL text plus a
 * dynamic parameter object from values held in the properties at the bottom of the class. A caller
 * sets those properties, then calls one select, insert, update or delete method. Each method
 * passes property values to the inherited GenWhere, GenUpdate or GenInsert helpers along with its
 * StringBuilders and ExpandoObject, then hands the text and parameters to dbManager. Unpaged
 * select results can be kept in appCache, and InsertAut01, UpdateAut01, InsertAut11 and
 * DeleteAut11 call appCache.RemoveFind with a table name after writing. Every method calls
 * ResetColumn before returning.
 */
using JalbeBex.Base;
using JalbeBex.Setting;
using Newtonsoft.Json;
using Solvitix.Syralor.Shared.Model.Table;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Solvitix.Syralor.Shared.Business.Aut
{
    /// <summary>
    /// Aut01查詢條件
    /// </summary>
    public class MemberBusiness : BusinessBase
    {
        /// <summary>
        /// 建構
        /// </summary>
        /// <param name="setting"></param>
        public MemberBusiness(BusinessSetting setting) : base(setting)
        {

        }

        /// <summary>
        /// 依輸入條件，取得Aut01清單資料
        /// </summary>        
        /// <returns>List</returns>
        public List<T> SelectAut01<T>()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT M.* ");
            // The subquery joins all Aut11 roles of the outer row's UserId into one string: FOR
            // XML PATH('') concatenates ",1" and ",3" into ",1,3", and STUFF deletes the first
            // character to give "1,3". A user with no Aut11 rows gets NULL in UserRoles.
            sb.Append(", STUFF((SELECT ',' + CAST(S1.UserRole AS NVARCHAR) ");
            sb.Append("FROM   Aut11 S1 ");
            sb.Append("WHERE  S1.UserId = M.UserId ");
            sb.Append("FOR XML PATH('')), ");
            sb.Append("1, 1, '') AS UserRoles ");

            sb.Append("FROM Aut01 M ");
            // 1=1 is always true, so the statement stays valid whatever sbWhere adds after it,
            // including nothing.
            sb.Append("WHERE 1=1 ");

            StringBuilder sbWhere = new StringBuilder();
            dynamic param = new System.Dynamic.ExpandoObject();

            // UserName is compared with LIKE while the ids use "=", so any wildcard characters
            // must already be in the value the caller set.
            this.GenWhere(sbWhere, param, "M.UserId", "=", UserId);
            this.GenWhere(sbWhere, param, "M.UserLoginId", "=", UserLoginId);
            this.GenWhere(sbWhere, param, "M.UserName", "LIKE", UserName);

            sb.Append(sbWhere);
            // OrderBy is spliced into the SQL as raw text, so it is used only when it consists
            // entirely of letters, digits, underscores, whitespace, commas and periods.
            // "M.UserName DESC, UserId" passes; "UserId;" or an empty string fails and the default
            // order is used.
            if (this.OrderBy == null || !Regex.IsMatch(this.OrderBy, @"^[\w\s,.]+$"))
            {
                sb.Append("ORDER BY UserId");
            }
            else
            {
                sb.Append("ORDER BY " + this.OrderBy);
            }

            List<T> resultList;
            // Only unpaged queries (PageNo and PageSize both 0) are cached, and only when
            // CacheTime is positive; paged calls always reach the database.
            if (CacheTime > 0 && PageNo == 0 && PageSize == 0)
            {
                // The key combines the method name, the full SQL text and the JSON of the
                // parameters, so two calls share an entry only when both their filters and their
                // parameter values are identical.
                String cacheKey = logUtil.GetCurrentMethodName() + ";" + sb.ToString() + ";" + JsonConvert.SerializeObject(param);
                if (appCache.IsSet(cacheKey))
                {
                    resultList = (List<T>)appCache.Get(cacheKey);
                }
                else
                {
                    // On a cache miss the freshly read list is stored under the key before being
                    // returned, using CacheExpiration and CacheTime.
                    resultList = dbManager.GetDataEntity<T>(sb.ToString(), param, this.PageNo, this.PageSize, ref TotalRowCount);
                    appCache.Set(cacheKey, resultList, CacheExpiration, CacheTime);
                }
            }
            else
            {
                resultList = dbManager.GetDataEntity<T>(sb.ToString(), param, this.PageNo, this.PageSize, ref TotalRowCount);
            }

            this.ResetColumn();
            return resultList;
        }

        /// <summary>
        /// 新建Aut01
        /// </summary>
        /// <param name="ent"></param>
        /// <returns></returns>
        public int InsertAut01(Aut01Entity ent)
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            StringBuilder columns = new StringBuilder();
            StringBuilder values = new StringBuilder();
            dynamic param = new System.Dynamic.ExpandoObject();
            // 使用反射獲取 Entity 類別的屬性清單
            var properties = ent.GetType().GetProperties();
            // 遍歷屬性清單，產生新增欄位
            foreach (var property in properties)
            {
                this.GenInsert(columns, values, param, property.Name, property.GetValue(ent));
            }

            int result = dbManager.Insert("Aut01", columns.ToString(), values.ToString(), param);
            this.ResetColumn();
            // Keys built by SelectAut01 and SelectAut11 contain their SQL text, so "Aut01" here is
            // the string matched against those keys after the table changes.
            appCache.RemoveFind("Aut01");
            return result;
        }

        /// <summary>
        /// 修改某使用者登入資訊
        /// </summary>
        /// <returns>影響筆數</returns>
        public int UpdateAut01()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            StringBuilder sbSet = new StringBuilder();
            StringBuilder sbWhere = new StringBuilder();
            dynamic param = new System.Dynamic.ExpandoObject();

            // The SET list holds only UserName, LoginErrorTimes and UserLoginPwdSha256; any other
            // Aut01 column is left as it is.
            this.GenUpdate(sbSet, param, "UserName", UserName);
            this.GenUpdate(sbSet, param, "LoginErrorTimes", LoginErrorTimes);
            this.GenUpdate(sbSet, param, "UserLoginPwdSha256", UserLoginPwdSha256);



            // UpdateTime sits in the WHERE text next to UserId and UserLoginId, so a row is
            // updated only if its stored UpdateTime matches the value the caller set.
            this.GenWhere(sbWhere, param, "UpdateTime", "=", this.UpdateTime);
            this.GenWhere(sbWhere, param, "UserId", "=", UserId);
            this.GenWhere(sbWhere, param, "UserLoginId", "=", UserLoginId);


            // The returned count is the number of rows the UPDATE affected, so 0 means no row met
            // every condition in sbWhere.
            int result = dbManager.Update("Aut01", sbSet.ToString(), sbWhere.ToString(), param);
            this.ResetColumn();
            appCache.RemoveFind("Aut01");
            return result;

        }

        /// <summary>
        /// 依輸入條件，取得SelectAut11清單資料
        /// </summary>        
        /// <returns>List</returns>
        public List<T> SelectAut11<T>()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT M.* ");

            sb.Append("FROM Aut11 M ");
            sb.Append("WHERE 1=1 ");

            StringBuilder sbWhere = new StringBuilder();
            dynamic param = new System.Dynamic.ExpandoObject();

            this.GenWhere(sbWhere, param, "M.UserId", "=", UserId);
            this.GenWhere(sbWhere, param, "M.UserRole", "=", UserRole);

            sb.Append(sbWhere);
            // Same OrderBy check as SelectAut01; the default order here sorts roles within each
            // user.
            if (this.OrderBy == null || !Regex.IsMatch(this.OrderBy, @"^[\w\s,.]+$"))
            {
                sb.Append("ORDER BY UserId,UserRole");
            }
            else
            {
                sb.Append("ORDER BY " + this.OrderBy);
            }

            List<T> resultList;
            // Caching follows the same rules as SelectAut01, with this method's own name at the
            // front of the key.
            if (CacheTime > 0 && PageNo == 0 && PageSize == 0)
            {
                String cacheKey = logUtil.GetCurrentMethodName() + ";" + sb.ToString() + ";" + JsonConvert.SerializeObject(param);
                if (appCache.IsSet(cacheKey))
                {
                    resultList = (List<T>)appCache.Get(cacheKey);
                }
                else
                {
                    resultList = dbManager.GetDataEntity<T>(sb.ToString(), param, this.PageNo, this.PageSize, ref TotalRowCount);
                    appCache.Set(cacheKey, resultList, CacheExpiration, CacheTime);
                }
            }
            else
            {
                resultList = dbManager.GetDataEntity<T>(sb.ToString(), param, this.PageNo, this.PageSize, ref TotalRowCount);
            }

            this.ResetColumn();
            return resultList;
        }

        /// <summary>
        /// 新建Aut11
        /// </summary>
        /// <param name="ent"></param>
        /// <returns></returns>
        public int InsertAut11(Aut11Entity ent)
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            StringBuilder columns = new StringBuilder();
            StringBuilder values = new StringBuilder();
            dynamic param = new System.Dynamic.ExpandoObject();
            // 使用反射獲取 Entity 類別的屬性清單
            var properties = ent.GetType().GetProperties();
            // 遍歷屬性清單，產生新增欄位
            foreach (var property in properties)
            {
                this.GenInsert(columns, values, param, property.Name, property.GetValue(ent));
            }

            int result = dbManager.Insert("Aut11", columns.ToString(), values.ToString(), param);
            this.ResetColumn();
            // Cached SelectAut11 lists and the UserRoles of cached SelectAut01 lists both hold "Aut11".
            appCache.RemoveFind("Aut11");
            return result;
        }

        /// <summary>
        /// 修改Aut11
        /// </summary>
        /// <returns>影響筆數</returns>
        public int UpdateAut11()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            StringBuilder sbSet = new StringBuilder();
            StringBuilder sbWhere = new StringBuilder();
            dynamic param = new System.Dynamic.ExpandoObject();
            // The WHERE text matches on UpdateTime, UserId and UserRole, the same three conditions
            // used by DeleteAut11.
            this.GenWhere(sbWhere, param, "UpdateTime", "=", this.UpdateTime);


            this.GenWhere(sbWhere, param, "UserId", "=", UserId);
            this.GenWhere(sbWhere, param, "UserRole", "=", UserRole);



            // Unlike the other write methods, this one does not call appCache.RemoveFind after the
            // update.
            int result = dbManager.Update("Aut11", sbSet.ToString(), sbWhere.ToString(), param);
            this.ResetColumn();
            return result;

        }

        /// <summary>
        /// 刪除Aut11
        /// </summary>
        /// <returns>影響筆數</returns>
        public int DeleteAut11()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            StringBuilder sbWhere = new StringBuilder();
            dynamic param = new System.Dynamic.ExpandoObject();

            // UpdateTime is part of the delete condition, so a row is deleted only if its stored
            // UpdateTime matches the value the caller set.
            this.GenWhere(sbWhere, param, "UpdateTime", "=", this.UpdateTime);


            this.GenWhere(sbWhere, param, "UserId", "=", UserId);
            this.GenWhere(sbWhere, param, "UserRole", "=", UserRole);


            int result = dbManager.Delete("Aut11", sbWhere.ToString(), param);
            this.ResetColumn();
            // Removing by "Aut11" drops cached SelectAut11 lists and also cached SelectAut01
            // lists, whose SQL text names Aut11 in its role subquery.
            appCache.RemoveFind("Aut11");
            return result;

        }

        /// <summary>
        /// UserId
        /// </summary>
        public object UserId
        {
            // Each property reads and writes the htColumn entry keyed by its own column name;
            // UserId filters both select methods and is a WHERE condition in every update and in
            // the delete.
            set { htColumn["UserId"] = value; }
            get { return htColumn["UserId"]; }
        }

        /// <summary>
        /// UserLoginId
        /// </summary>
        public object UserLoginId
        {
            // UserLoginId is an "=" filter in SelectAut01 and a WHERE condition in UpdateAut01.
            set { htColumn["UserLoginId"] = value; }
            get { return htColumn["UserLoginId"]; }
        }

        /// <summary>
        /// UserName
        /// </summary>
        public object UserName
        {
            // UserName is a LIKE filter in SelectAut01 and a SET column in UpdateAut01.
            set { htColumn["UserName"] = value; }
            get { return htColumn["UserName"]; }
        }

        /// <summary>
        /// LoginErrorTimes
        /// </summary>
        public object LoginErrorTimes
        {
            // LoginErrorTimes is written only through the SET list of UpdateAut01.
            set { htColumn["LoginErrorTimes"] = value; }
            get { return htColumn["LoginErrorTimes"]; }
        }

        /// <summary>
        /// FutureAcct
        /// </summary>
        public object FutureAcct
        {
            set { htColumn["FutureAcct"] = value; }
            get { return htColumn["FutureAcct"]; }
        }

        /// <summary>
        /// UserRole
        /// </summary>
        public object UserRole
        {
            // UserRole is an "=" filter in SelectAut11 and a WHERE condition in UpdateAut11 and
            // DeleteAut11.
            set { htColumn["UserRole"] = value; }
            get { return htColumn["UserRole"]; }
        }

        /// <summary>
        /// UserLoginPwdSha256
        /// </summary>
        public object UserLoginPwdSha256
        {
            // UserLoginPwdSha256 is written only through the SET list of UpdateAut01; the value is
            // stored as given.
            set { htColumn["UserLoginPwdSha256"] = value; }
            get { return htColumn["UserLoginPwdSha256"]; }
        }
    }
}
