namespace Solvitix.Syralor.Client.Buyer.Login.Classes
{
    /// <summary>
    /// The member signed in through this program; passed on in the start token.
    /// </summary>
    public static class UserProfile
    {
        public static string UserId = "";
        public static string UserLoginId = "";
        public static string UserLoginPwd = "";
        public static string UserCaPath = "";
        public static string UserCaPwd = "";
        public static string UserFutureAcct = "";
        /// <summary>
        /// yyyy/MM/dd
        /// </summary>
        public static string UseEndTime = "";
        public static string TradeFunction = "";
    }
}
