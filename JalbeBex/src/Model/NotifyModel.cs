namespace JalbeBex.Model
{
    /// <summary>
    /// A Telegram target: the bot token and the chat to post to.
    /// </summary>
    public class NotifyModel
    {
        public string ChatId { get; set; } = "";
        public string Token { get; set; } = "";
    }
}
