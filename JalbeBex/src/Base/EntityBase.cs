namespace JalbeBex.Base
{
    /// <summary>
    /// Base of table rows. The audit columns (DBManager.TableFixedColumn) are filled by the
    /// database manager on insert and update; a caller hands UpdateTime back as the concurrency
    /// guard of its next update or delete.
    /// </summary>
    public class EntityBase
    {
        public string UpdateUserId { get; set; }
        public string UpdateDate { get; set; }
        public string UpdateTime { get; set; }
        public string UpdateFunction { get; set; }
    }
}
