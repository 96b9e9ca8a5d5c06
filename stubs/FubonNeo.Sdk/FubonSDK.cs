// Stand-in for the broker's SDK and host (sign-in, order routing, accounting), which cannot be
// had here. Users, accounts, margin equity and positions come from a JSON data file; orders are
// kept in memory and reported back through the events.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;

namespace FubonNeo.Sdk
{
    public class FubonSDK
    {
        /// <summary>
        /// Data file with the users and their accounts. Set here, or through the environment
        /// variable FUBONNEO_SDK_DATA; otherwise FubonNeo.Sdk.data.json beside this assembly.
        /// </summary>
        public static string DataPath { get; set; }

        public event Action<string, FutOptOrderResult> OnFutoptOrder;
#pragma warning disable CS0067 // the stand-in changes no orders, sends no host events and trades no stocks
        public event Action<string, FutOptOrderResult> OnFutoptOrderChanged;
        public event Action<string, string> OnEvent;
        public event Action<string, FilledData> OnFilled;
#pragma warning restore CS0067
        public event Action<string, FutOptFilledData> OnFutoptFilled;

        public FutOptTrading FutOpt { get; }
        public FutOptAccountingService FutOptAccounting { get; }

        internal UserData loginUser;
        static int lastOrderNo;

        public FubonSDK()
        {
            FutOpt = new FutOptTrading(this);
            FutOptAccounting = new FutOptAccountingService(this);
        }

        static string ResolveDataPath()
        {
            if (!string.IsNullOrEmpty(DataPath))
                return DataPath;
            string env = Environment.GetEnvironmentVariable("FUBONNEO_SDK_DATA");
            if (!string.IsNullOrEmpty(env))
                return env;
            // CodeBase rather than Location: a test runner may run a shadow copy of the assembly.
            string assemblyPath = new Uri(typeof(FubonSDK).Assembly.CodeBase).LocalPath;
            return Path.Combine(Path.GetDirectoryName(assemblyPath), "FubonNeo.Sdk.data.json");
        }

        public LoginResponse Login(string id, string pwd, string caPath, string caPwd)
        {
            var file = JsonConvert.DeserializeObject<DataFile>(File.ReadAllText(ResolveDataPath()));
            var user = file.users?.FirstOrDefault(u => u.userId == id && u.password == pwd);
            if (user == null)
                return new LoginResponse { isSuccess = false, message = "Login failed: wrong user id or password" };
            if (string.IsNullOrEmpty(caPath) || !File.Exists(caPath))
                return new LoginResponse { isSuccess = false, message = "Login failed: certificate file not found" };
            if (user.certPassword != caPwd)
                return new LoginResponse { isSuccess = false, message = "Login failed: wrong certificate password" };
            loginUser = user;
            var accounts = user.accounts.Select(a => new Account { branchNo = a.branchNo, account = a.account, accountType = a.accountType }).ToList();
            return new LoginResponse { isSuccess = true, data = accounts };
        }

        public bool Logout()
        {
            if (loginUser == null)
                return false;
            loginUser = null;
            return true;
        }

        /// <summary>
        /// The logged-in user's account with the same branch and account number, or null.
        /// </summary>
        internal AccountData FindAccount(Account account)
        {
            if (loginUser == null || account == null)
                return null;
            return loginUser.accounts.FirstOrDefault(a => a.branchNo == account.branchNo && a.account == account.account);
        }

        internal static string NextOrderNo()
        {
            return "S" + Interlocked.Increment(ref lastOrderNo).ToString("D6");
        }

        internal void RaiseOrder(FutOptOrderResult order)
        {
            OnFutoptOrder?.Invoke("0", order);
        }

        internal void RaiseFilled(FutOptFilledData filled)
        {
            OnFutoptFilled?.Invoke("0", filled);
        }
    }

    public class FutOptTrading
    {
        readonly FubonSDK sdk;

        internal FutOptTrading(FubonSDK sdk)
        {
            this.sdk = sdk;
        }

        /// <summary>
        /// Accepts the order at once and raises its order report, then its fill at the order
        /// price (001 sends limit orders only), both before returning (isAsync changes nothing
        /// here).
        /// </summary>
        public FutOptOrderResponse PlaceOrder(Account account, FutOptOrder order, bool isAsync)
        {
            var acct = sdk.FindAccount(account);
            if (acct == null)
                return new FutOptOrderResponse { isSuccess = false, message = "Account not logged in" };
            if (!double.TryParse(order.price, NumberStyles.Float, CultureInfo.InvariantCulture, out double price))
                return new FutOptOrderResponse { isSuccess = false, message = "Invalid price: " + order.price };
            if (order.lot <= 0)
                return new FutOptOrderResponse { isSuccess = false, message = "Invalid lot: " + order.lot };

            DateTime now = DateTime.Now;
            var result = new FutOptOrderResult(order)
            {
                functionType = 10,
                date = now.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture),
                lastTime = now.ToString("HH:mm:ss", CultureInfo.InvariantCulture),
                branchNo = acct.branchNo,
                account = acct.account,
                orderNo = FubonSDK.NextOrderNo()
            };
            sdk.RaiseOrder(result);
            sdk.RaiseFilled(new FutOptFilledData
            {
                date = result.date,
                filledTime = result.lastTime,
                branchNo = result.branchNo,
                account = result.account,
                orderNo = result.orderNo,
                filledLots = result.lot,
                filledAvgPrice = price,
                userDef = result.userDef
            });
            return new FutOptOrderResponse { isSuccess = true, data = result };
        }
    }

    public class FutOptAccountingService
    {
        readonly FubonSDK sdk;

        internal FutOptAccountingService(FubonSDK sdk)
        {
            this.sdk = sdk;
        }

        public QueryResponse<MarginEquity> QueryMarginEquity(Account account)
        {
            var acct = sdk.FindAccount(account);
            if (acct == null)
                return new QueryResponse<MarginEquity> { isSuccess = false, message = "Account not logged in" };
            return new QueryResponse<MarginEquity> { isSuccess = true, data = acct.marginEquity ?? new List<MarginEquity>() };
        }

        public QueryResponse<HybridPosition> QueryHybridPosition(Account account)
        {
            var acct = sdk.FindAccount(account);
            if (acct == null)
                return new QueryResponse<HybridPosition> { isSuccess = false, message = "Account not logged in" };
            var positions = acct.hybridPositions ?? new List<HybridPosition>();
            foreach (var position in positions)
            {
                position.branchNo = acct.branchNo;
                position.account = acct.account;
            }
            return new QueryResponse<HybridPosition> { isSuccess = true, data = positions };
        }
    }

    class DataFile
    {
        public List<UserData> users { get; set; }
    }

    class UserData
    {
        public string userId { get; set; }
        public string password { get; set; }
        public string certPassword { get; set; }
        public List<AccountData> accounts { get; set; }
    }

    class AccountData
    {
        public string branchNo { get; set; }
        public string account { get; set; }
        public string accountType { get; set; }
        public List<MarginEquity> marginEquity { get; set; }
        public List<HybridPosition> hybridPositions { get; set; }
    }
}
