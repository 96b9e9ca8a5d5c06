using FubonTradeApi;
using JalbeBex.Util;
using Xunit;

namespace Tests.Broker
{
    public class SessionTests
    {
        [Fact]
        public void NeoLogin_RightCredentials_LogsInWithTheUsersAccounts()
        {
            FubonTradeApiShared api = new FubonTradeApiShared();
            var response = api.NeoLogin(StandIn.UserId, StandIn.Password, StandIn.CaPath, StandIn.CaPassword);
            Assert.True(response.isSuccess);
            Assert.True(api.isLogin);
            // The account number is branchNo and account joined, as StandIn.FutOptAccount holds
            // it.
            Assert.Contains(response.data, a => a.accountType == "futopt" && a.branchNo + a.account == StandIn.FutOptAccount);
        }

        /// <summary>
        /// An empty user id with the other arguments present must throw with
        /// SysMessage.MissingRequiredParameters rather than answer a failed response.
        /// </summary>
        [Theory]
        [InlineData("", StandIn.Password, true, StandIn.CaPassword)]
        public void NeoLogin_MissingArgument_Refused(string userId, string pwd, bool withCa, string caPwd)
        {
            FubonTradeApiShared api = new FubonTradeApiShared();
            var ex = Assert.Throws<Exception>(() => api.NeoLogin(userId, pwd, withCa ? StandIn.CaPath : "", caPwd));
            Assert.Equal(SysMessage.MissingRequiredParameters, ex.Message);
        }

        [Theory]
        [InlineData("wrong", StandIn.CaPassword, true)]
        public void NeoLogin_WrongCredentials_LeavesLoggedOut(string pwd, string caPwd, bool caExists)
        {
            FubonTradeApiShared api = new FubonTradeApiShared();
            // A false caExists points the path at the certificate name with .missing added.
            string caPath = caExists ? StandIn.CaPath : StandIn.CaPath + ".missing";
            // Wrong credentials answer a failed response with a message instead of throwing, and
            // leave isLogin false.
            var response = api.NeoLogin(StandIn.UserId, pwd, caPath, caPwd);
            Assert.False(response.isSuccess);
            Assert.False(string.IsNullOrEmpty(response.message));
            Assert.False(api.isLogin);
        }

        [Fact]
        public void NeoLogout_AfterLogin_ClearsIsLogin()
        {
            FubonTradeApiShared api = StandIn.LoggedIn();
            Assert.True(api.NeoLogout());
            Assert.False(api.isLogin);
        }

        [Fact]
        public void GetFutureRights_AnswersNtdEquityOncePerMinute()
        {
            // Without a login there are no rights.
            Assert.Null(new FubonTradeApiShared().GetFutureRights());
            FubonTradeApiShared api = StandIn.LoggedIn();
            var rights = api.GetFutureRights();
            // NTD row: today's equity 1250000 plus option value -35500.
            Assert.Equal(1214500, rights.Equity);
            Assert.Equal(980000, rights.AbleAmt);
            // A second call right after the first is expected to give null, as rights are answered
            // once per minute.
            Assert.Null(api.GetFutureRights());
        }
    }
}
