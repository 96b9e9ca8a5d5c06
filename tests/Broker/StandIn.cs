using System.IO;
using FubonTradeApi;

namespace Tests.Broker
{
    /// <summary>
    /// The user in stubs/FubonNeo.Sdk/FubonNeo.Sdk.data.json, and a certificate file for it.
    /// </summary>
    static class StandIn
    {
        public const string UserId = "A123456789";
        public const string Password = "Passw0rd";
        public const string CaPassword = "ca1234";
        public const string FutOptAccount = "F0201234567";
        public static readonly string CaPath = CreateCertificate();

        static string CreateCertificate()
        {
            string path = Path.Combine(Path.GetTempPath(), "tests-broker-ca.pfx");
            File.WriteAllBytes(path, new byte[] { 1 });
            return path;
        }

        /// <summary>
        /// Logs in and uses the first futures/options account, as the login program does.
        /// </summary>
        public static FubonTradeApiShared LoggedIn()
        {
            FubonTradeApiShared api = new FubonTradeApiShared();
            var login = api.NeoLogin(UserId, Password, CaPath, CaPassword);
            api.SetUseAccount(login.data.First(a => a.accountType == "futopt"));
            return api;
        }
    }
}
