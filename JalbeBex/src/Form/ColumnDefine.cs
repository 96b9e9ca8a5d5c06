namespace JalbeBex.Form
{
    /// <summary>
    /// Holds the column definitions read from the configured ColumnDefine table.
    /// </summary>
    public class ColumnDefine
    {
        public static List<ColumnDefineEntity> list;
    }

    /// <summary>
    /// One row of the ColumnDefine table.
    /// </summary>
    public class ColumnDefineEntity
    {
        public string TableName { get; set; }
        public string ColumnName { get; set; }
        public string ColumnTitle { get; set; }
    }
}
