namespace JalbeBex.Model
{
    /// <summary>
    /// What OnException reports: the action that failed, a message, the exception and who ran it.
    /// </summary>
    public class ExceptionModel
    {
        public string Action { get; set; }
        public string Message { get; set; }
        public Exception Ex { get; set; }
        public string SysVer { get; set; }
        public string UserId { get; set; }
        public string Param { get; set; }
    }
}
