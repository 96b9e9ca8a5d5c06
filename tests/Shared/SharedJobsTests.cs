using JalbeBex.Setting;
using Solvitix.Syralor.Shared.Business.Trade;
using Solvitix.Syralor.Shared.Model.Table;
using Solvitix.Syralor.Shared.Setting;
using Xunit;

namespace Tests.Shared
{
    public class SharedJobsTests
    {
        [Fact]
        public void GetSampleAcctList_GivesTheFixedSellerAccounts()
        {
            var list = SharedSetting.GetSampleAcctList();

            Assert.Equal(new[] { "35", "40", "100", "Test" }, list.Select(a => a.Id));
            Assert.All(list, a => Assert.Equal("Seller", a.TradeFunction));
            Assert.Equal(3, list.Count(a => a.UserId == 3));
            Assert.Equal(4, list.Select(a => a.FutureAcct).Distinct().Count());
        }

        /// <summary>
        /// The entrust time is given as days from today and a clock time, since IsExpiredTrade
        /// compares with DateTime.Now.
        /// </summary>
        [Theory]
        [InlineData(-3, "09:00", "委託", true)]    // day session, cutoff 13:45 that day has passed
        [InlineData(1, "13:45", "委託", false)]    // day session of tomorrow
        [InlineData(-3, "22:30", "委託", true)]    // night session, cutoff 05:00 next day has passed
        [InlineData(0, "15:00", "委託", false)]    // tonight's session runs to 05:00 tomorrow
        [InlineData(-3, "01:10", "委託", true)]    // after midnight, cutoff 05:00 that day has passed
        [InlineData(1, "05:00", "委託", false)]    // after midnight tomorrow
        [InlineData(-3, "14:00", "委託", false)]   // between sessions: never expired
        [InlineData(-3, "09:00", "取消", true)]
        [InlineData(-3, "09:00", "成交", false)]   // other statuses are not checked
        public void IsExpiredTrade_BySessionAndStatus(int days, string time, string status, bool expired)
        {
            TradeBusiness business = new TradeBusiness(new BusinessSetting());
            Trade10Join trade = new Trade10Join
            {
                TradeStatus = status,
                EntrustTime = DateTime.Today.AddDays(days).Add(TimeSpan.Parse(time))
            };

            Assert.Equal(expired, business.IsExpiredTrade(trade));
        }
    }
}
