/*
 * Returns the column definition rows, reading the whole table named by tableName through Dapper on
 * the first call and then serving later calls from appCache.
 */
using Dapper;
using JalbeBex.Form;

namespace Solvitix.Syralor.Shared.Base
{
    public class MyColumnDefine : ColumnDefine
    {
        public static List<ColumnDefineEntity> SetList1(AppCache appCache, string sysName, string connStr, string tableName)
        {
            // The key does not include tableName, sysName or connStr, so after the first load
            // every call gets that cached list whatever table it names.
            string key = "ColumnDefine";
            if (appCache.IsSet(key))
            {
                list = (List<ColumnDefineEntity>)appCache.Get(key);
            }
            else
            {
                string sql = "SELECT * FROM " + tableName;
                using (var cnn = new System.Data.SqlClient.SqlConnection(connStr))
                {
                    list = cnn.Query<ColumnDefineEntity>(sql).ToList();
                }
                appCache.Set(key, list);
            }
            return list;
        }
    }
}
