using JalbeBex.DB;
using JalbeBex.Form;
using JalbeBex.Util;

namespace JalbeBex.Setting
{
    /// <summary>
    /// What every business class is built from: the logger, the cache and the database manager.
    /// </summary>
    public class BusinessSetting
    {
        public LogUtil logUtil;
        public AppCache appCache;
        public DBManager dbManager;
        public string SequenceTableName = "";
        public List<string> SequenceColumns;
        public string ColumnDefineTableName = "";
    }
}
