using JalbeBex.Base;

namespace JalbeBex.Model
{
    /// <summary>
    /// An error or operation report posted to the Winvest Api/LogSysStackTrace.
    /// </summary>
    public class SysStackTrace : ApiModelBase
    {
        public string SysCode { get; set; }
        public string StackTrace { get; set; }
        public string NotifyType { get; set; }
    }
}
