namespace JalbeBex.Base
{
    /// <summary>
    /// Common fields of every web API request and reply: the time token, the server's error text
    /// (empty when the call succeeded) and the JSON text of result rows.
    /// </summary>
    public class ApiModelBase
    {
        public string Token { get; set; } = "";
        public string errMsg { get; set; } = "";
        public string resultMsg { get; set; } = "";
    }
}
