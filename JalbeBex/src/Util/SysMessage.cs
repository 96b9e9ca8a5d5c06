namespace JalbeBex.Util
{
    /// <summary>
    /// Shared message texts.
    /// </summary>
    public static class SysMessage
    {
        public const string MissingRequiredParameters = "缺少必要參數";
    }
}
