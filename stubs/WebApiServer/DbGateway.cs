// Part of the WebApiServer stand-in (see Program.cs): the DB gateway that WebApiDbManager posts to.
// Api/GetSqlData and Api/ExecuteSql check the caller's time token, run its SQL with its JSON
// parameters on SQLite and answer with a fresh token. The SQL is SQL Server's; ToSqlite rewrites
// only the few constructs of it that 004's SQL uses and SQLite lacks. Every date is kept as text in
// DateFormat, so that =, >= and <= on dates compare as the dates do.
using Dapper;
using JalbeBex.Base;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Solvitix.Syralor.Shared.Model.Api;
using System.Globalization;
using System.Text.RegularExpressions;

namespace WebApiServer
{
    public partial class ApiServer
    {
        /// <summary>
        /// The one text format of the dates in the database.
        /// </summary>
        public const string DateFormat = "yyyy/MM/dd HH:mm:ss";

        /// <summary>
        /// Api/GetSqlData answers the rows of a select, as a JSON array of column-to-value objects,
        /// in resultMsg; Api/ExecuteSql runs an insert, update or delete and answers in cnt the
        /// number of rows it touched.
        /// </summary>
        private void RegisterDbGateway()
        {
            routes["Api/GetSqlData"] = context => Answer<WebApiModel.GetSqlDataIn, ApiModelBase>(context, encyptKey, (request, response) =>
                response.resultMsg = JsonConvert.SerializeObject(db.Query(ToSqlite(request.sql), ToParameters(request.sParam))));
            routes["Api/ExecuteSql"] = context => Answer<WebApiModel.ExecuteSqlIn, WebApiModel.ExecuteSqlOut>(context, encyptKey, (request, response) =>
            {
                try
                {
                    response.cnt = db.Execute(ToSqlite(request.sql), ToParameters(request.sParam));
                }
                catch (SqliteException ex) when (ex.SqliteExtendedErrorCode == PrimaryKeyFailed)
                {
                    // A duplicate key is told in SQL Server's words, which the callers match.
                    string table = Regex.Match(ex.Message, @"failed: (\w+)\.").Groups[1].Value;
                    throw new InvalidOperationException($"Violation of PRIMARY KEY constraint 'PK_{table}'. Cannot insert duplicate key in object 'dbo.{table}'.");
                }
            });
        }

        /// <summary>
        /// SQLite's extended result code of a failed primary key (the schema has no other unique
        /// constraint).
        /// </summary>
        private const int PrimaryKeyFailed = 1555;

        /// <summary>
        /// The caller's parameter bag. A DateTime arrives as the ISO 8601 text that JSON.NET writes
        /// for it, which the JSON reader reads back as a date (any text of that exact form does):
        /// it is bound as text in DateFormat, like the stored dates.
        /// </summary>
        private static DynamicParameters ToParameters(string sParam)
        {
            DynamicParameters parameters = new DynamicParameters();
            if (JsonConvert.DeserializeObject(sParam ?? "") is JObject bag)
            {
                foreach (JProperty property in bag.Properties())
                {
                    object value = property.Value is JValue plain ? plain.Value : property.Value.ToString();
                    if (value is DateTime date)
                    {
                        value = date.ToString(DateFormat, CultureInfo.InvariantCulture);
                    }
                    parameters.Add(property.Name, value);
                }
            }
            return parameters;
        }

        /// <summary>
        /// Rewrites for SQLite, and leaves the rest as it is: STUFF((SELECT ',' + x FROM ... FOR
        /// XML PATH('')), 1, 1, '') becomes a group_concat subquery; a + '-' + b joins with ||;
        /// CONVERT(varchar(n), x, 111) and (..., 108) take the date and the time part of the date
        /// text; DatePart(year, x) its year; SELECT TOP n ends its select with LIMIT n.
        /// </summary>
        public static string ToSqlite(string sql)
        {
            RegexOptions options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
            sql = Regex.Replace(sql, @"STUFF\(\(SELECT\s+'([^']*)'\s*\+\s*(.+?)\s+FROM\s+(.+?)\s+FOR\s+XML\s+PATH\(''\)\)\s*,\s*1\s*,\s*1\s*,\s*''\)",
                "(SELECT group_concat($2, '$1') FROM $3)", options);
            sql = Regex.Replace(sql, @"([\w.]+)\s*\+\s*('[^']*')\s*\+\s*([\w.]+)", "$1 || $2 || $3");
            sql = Regex.Replace(sql, @"CONVERT\(\s*varchar\s*\(\s*\d+\s*\)\s*,\s*([\w.]+)\s*,\s*111\s*\)", "substr($1, 1, 10)", options);
            sql = Regex.Replace(sql, @"CONVERT\(\s*varchar\s*\(\s*\d+\s*\)\s*,\s*([\w.]+)\s*,\s*108\s*\)", "substr($1, 12, 8)", options);
            sql = Regex.Replace(sql, @"DatePart\(\s*year\s*,\s*([\w.]+)\s*\)", "CAST(substr($1, 1, 4) AS INTEGER)", options);
            Match top;
            while ((top = Regex.Match(sql, @"\bSELECT\s+TOP\s*\(?\s*(\d+)\s*\)?\s+", RegexOptions.IgnoreCase)).Success)
            {
                // This select ends at the bracket that closes its subquery, or at the end of the SQL.
                int end = top.Index + top.Length;
                for (int depth = 0; end < sql.Length; end++)
                {
                    if (sql[end] == '(')
                    {
                        depth++;
                    }
                    else if (sql[end] == ')' && depth-- == 0)
                    {
                        break;
                    }
                }
                sql = sql.Substring(0, top.Index) + "SELECT " + sql.Substring(top.Index + top.Length, end - top.Index - top.Length)
                    + " LIMIT " + top.Groups[1].Value + sql.Substring(end);
            }
            return sql;
        }
    }
}
