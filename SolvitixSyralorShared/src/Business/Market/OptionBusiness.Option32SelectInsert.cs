/*
 * Builds and runs a filtered, ordered SELECT over the Option32 table and inserts one
 * Option32Entity row. SelectOption32 reads the instance's Exchange, AssetType, SymbolCode,
 * ContractDate, OrderBy, paging and cache settings, and hands the SQL and an ExpandoObject of
 * parameters to dbManager. A caller-supplied OrderBy is checked against Option32Entity's property
 * names before it is concatenated into the SQL. Both public methods call ResetColumn after the
 * database call.
 */
using System.Text;
using Dapper;
using JalbeBex.DB;
using JalbeBex.Util;
using Newtonsoft.Json;
using Solvitix.Syralor.Shared.Model.Table;
using System.Dynamic;
using System.Reflection;

namespace Solvitix.Syralor.Shared.Business.Market
{
    public partial class OptionBusiness : JalbeBex.Base.BusinessBase
    {
        public List<T> SelectOption32<T>()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            
            var sb = new StringBuilder();
            sb.Append("SELECT M.* ");
            sb.Append("FROM Option32 M ");
            // The constant condition keeps the WHERE clause valid whether or not any filter is
            // appended after it.
            sb.Append("WHERE 1=1 ");

            var whereString = new StringBuilder();
            dynamic whereParams = new ExpandoObject();
            GenWhere(whereString, whereParams, "M.Exchange", "=", this.Exchange);
            GenWhere(whereString, whereParams, "M.AssetType", "=", this.AssetType);
            GenWhere(whereString, whereParams, "M.SymbolCode", "=", this.SymbolCode);
            GenWhere(whereString, whereParams, "M.ContractDate", "=", this.ContractDate);
            
            sb.Append(whereString);

            // A null OrderBy uses the default key order, and any other value must pass
            // ValidateOption32OrderBy or the method throws before querying.
            if (this.OrderBy == null)
            {
                sb.Append("ORDER BY Exchange,AssetType,SymbolCode,ContractDate");
            }
            else
            {
                sb.Append("ORDER BY " + ValidateOption32OrderBy(this.OrderBy));
            }

            List<T>? rtnData = null;
            // The cache is used only for unpaged queries, so a page request always goes to the
            // database.
            if (this.CacheTime > 0 && this.PageNo == 0 && this.PageSize == 0)
            {
                // The key joins the method name, the full SQL and the serialized parameters, so
                // two calls share an entry only when both their filters and their ordering match.
                var cacheKey = logUtil.GetCurrentMethodName() + ";" + sb.ToString() + ";" + JsonConvert.SerializeObject(whereParams);
                if (appCache.IsSet(cacheKey))
                {
                    rtnData = (List<T>)appCache.Get(cacheKey);
                }
                else
                {
                    rtnData = dbManager.GetDataEntity<T>(sb.ToString(), whereParams, this.PageNo, this.PageSize, ref TotalRowCount);
                    appCache.Set(cacheKey, rtnData, this.CacheExpiration, this.CacheTime);
                }
            }
            else
            {
                rtnData = dbManager.GetDataEntity<T>(sb.ToString(), whereParams, this.PageNo, this.PageSize, ref TotalRowCount);
            }

            ResetColumn();
            return rtnData;
        }
        
        public int InsertOption32(Option32Entity ent)
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

            var sbColumn = new StringBuilder();
            var sbValue = new StringBuilder();
            dynamic param = new ExpandoObject();
    
            PropertyInfo[] properties = ent.GetType().GetProperties();
            for (int i = 0; i < properties.Length; i++)
            {
                // Every public property of the entity is passed as a column name with its current
                // value.
                GenInsert(sbColumn, sbValue, param, properties[i].Name, properties[i].GetValue(ent));
            }

            int rtn = dbManager.Insert("Option32", sbColumn.ToString(), sbValue.ToString(), param);
            ResetColumn();
            return rtn;
        }

        private static string ValidateOption32OrderBy(string? orderBy)
        {
            // Allowed sort names are the public property names of Option32Entity, compared without
            // regard to case.
            PropertyInfo[] columns = typeof(Option32Entity).GetProperties();
            // A null input becomes a single empty term, which fails the length check and throws.
            // That is why the return line can assert non-null.
            foreach (var term in (orderBy ?? string.Empty).Split(','))
            {
                var parts = term.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // Each term must be a name alone or a name plus ASC or DESC. For example,
                // "Exchange, SymbolCode desc" passes, while "Exchange," throws because the empty
                // term after the comma has no parts.
                if (parts.Length == 0 || parts.Length > 2
                    || (parts.Length == 2 && !parts[1].Equals("ASC", StringComparison.OrdinalIgnoreCase) && !parts[1].Equals("DESC", StringComparison.OrdinalIgnoreCase)))
                {
                    throw new ArgumentException("Invalid sort expression.", nameof(orderBy));
                }

                var name = parts[0];
                // "M.[SymbolCode]" becomes "SymbolCode" here and in the next step. A bare "[]" is
                // left unstripped because its length is only 2, so it then fails the name match.
                if (name.StartsWith("M.", StringComparison.OrdinalIgnoreCase))
                {
                    name = name.Substring(2);
                }
                if (name.Length > 2 && name.StartsWith("[") && name.EndsWith("]"))
                {
                    name = name.Substring(1, name.Length - 2);
                }

                bool known = false;
                foreach (var column in columns)
                {
                    if (string.Equals(column.Name, name, StringComparison.OrdinalIgnoreCase))
                    {
                        known = true;
                        break;
                    }
                }
                if (!known)
                {
                    throw new ArgumentException("Invalid sort column.", nameof(orderBy));
                }
            }
            // The caller's text is returned as given, with prefixes and brackets kept, only after
            // every term has passed.
            return orderBy!;
        }
    }
}
