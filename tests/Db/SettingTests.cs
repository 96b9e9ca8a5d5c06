/*
 * Tests SettingBusiness on Setting01, Setting02 and Setting04, the pick lists of SelectBusiness,
 * and SysBusiness.SelectTableData, all against the shared database fixture. The Setting04 rows
 * also feed ProjectBase.SetExchangeHoliday, which fills the static ExchangeUtil.listHoliday and
 * writes it to listHoliday.cache. The test saves and restores that static list so code running
 * later sees it unchanged.
 */
using JalbeBex.Model;
using JalbeBex.Util;
using Newtonsoft.Json;
using Solvitix.Syralor.Shared.Base;
using Solvitix.Syralor.Shared.Business.Aut;
using Solvitix.Syralor.Shared.Business.Order;
using Solvitix.Syralor.Shared.Business.Setting;
using Solvitix.Syralor.Shared.Model.Table;
using Xunit;

namespace Tests.Db
{
    /// <summary>
    /// SettingBusiness, SelectBusiness and SysBusiness through WebApiDbManager and the stand-in.
    /// </summary>
    [Collection("Db")]
    public class SettingTests
    {
        /// <summary>
        /// Value and Text receive the two columns that the pick-list selects return.
        /// </summary>
        public class PickItem
        {
            public string Value { get; set; }
            public string Text { get; set; }
        }

        /// <summary>
        /// Receives the Holiday column of Setting02 rows.
        /// </summary>
        public class Setting02Row
        {
            public DateTime Holiday { get; set; }
        }

        readonly DbFixture db;

        public SettingTests(DbFixture db)
        {
            this.db = db;
        }

        [Fact]
        public void Setting01_InsertSelectUpdateDelete()
        {
            SettingBusiness bus = new SettingBusiness(db.Setting);
            Assert.Equal(1, bus.InsertSetting01(new Setting01Entity { PhraseType = "S01", PhraseKey = "A", PhraseValue = "Alpha", PhraseSort = 1, IsUse = 1 }));
            bus.InsertSetting01(new Setting01Entity { PhraseType = "S01", PhraseKey = "B", PhraseValue = "Beta" });

            bus.PhraseType = "S01";
            bus.PhraseKey = "A";
            Setting01Join row = Assert.Single(bus.SelectSetting01<Setting01Join>());
            Assert.Equal("Alpha", row.PhraseValue);

            bus.PhraseType = "S01";
            bus.PhraseKey = "A";
            bus.PhraseValue = "Gamma";
            // Passing the UpdateTime just read lets the update find the row.
            bus.UpdateTime = row.UpdateTime;
            Assert.Equal(1, bus.UpdateSetting01());

            bus.PhraseType = "S01";
            List<Setting01Join> rows = bus.SelectSetting01<Setting01Join>();
            // The changed A row is listed before B, so rows[0] below is A.
            Assert.Equal(new[] { "Gamma", "Beta" }, rows.Select(r => r.PhraseValue));

            bus.PhraseType = "S01";
            bus.PhraseKey = "A";
            bus.UpdateTime = rows[0].UpdateTime;
            Assert.Equal(1, bus.DeleteSetting01());
            bus.PhraseType = "S01";
            Assert.Equal(new[] { "B" }, bus.SelectSetting01<Setting01Join>().Select(r => r.PhraseKey));
        }

        [Fact]
        public void SelectSetting02_ByHolidayAndByYear()
        {
            foreach (DateTime day in new[] { new DateTime(2001, 1, 1), new DateTime(2001, 2, 9), new DateTime(2002, 1, 1) })
            {
                // Setting02 has no insert method here, so its rows go in through raw SQL.
                db.Execute("INSERT INTO Setting02 (Holiday) VALUES (@Holiday)", new { Holiday = day });
            }
            SettingBusiness bus = new SettingBusiness(db.Setting);

            bus.Year = 2001;
            // Year picks both 2001 dates and leaves out 2002.
            Assert.Equal(new[] { new DateTime(2001, 1, 1), new DateTime(2001, 2, 9) }, bus.SelectSetting02<Setting02Row>().Select(r => r.Holiday));
            bus.Holiday = new DateTime(2002, 1, 1);
            // Holiday matches one exact date.
            Assert.Single(bus.SelectSetting02<Setting02Row>());
        }

        [Fact]
        public void Setting04_CrudAndSetExchangeHoliday()
        {
            SettingBusiness bus = new SettingBusiness(db.Setting);
            foreach (var (date, name, type, days) in new[] { ("2003/01/01", "New Year", "Holiday", 1), ("2003/01/30", "Spring", "Holiday", 5), ("2004/01/01", "Next", "Holiday", 1), ("2003/02/08", "Make-up", "Workday", 1) })
            {
                bus.InsertSetting04(new Setting04Entity { CalendarDate = DateTime.Parse(date), CalendarName = name, CalendarType = type, CalendarDuration = days });
            }

            bus.HolidayYear = 2003;
            bus.CalendarType = "Holiday";
            // Year 2003 with type Holiday leaves out the 2004 row and the Workday row.
            List<Setting04Join> rows = bus.SelectSetting04<Setting04Join>();
            Assert.Equal(new[] { "New Year", "Spring" }, rows.Select(r => r.CalendarName));

            // rows[1] is Spring, whose duration goes from 5 to 6; rows[0], New Year, is deleted
            // after it.
            bus.CalendarDate = rows[1].CalendarDate;
            bus.CalendarType = "Holiday";
            bus.CalendarDuration = 6;
            bus.UpdateTime = rows[1].UpdateTime;
            Assert.Equal(1, bus.UpdateSetting04());
            bus.CalendarDate = rows[0].CalendarDate;
            bus.CalendarType = "Holiday";
            bus.UpdateTime = rows[0].UpdateTime;
            Assert.Equal(1, bus.DeleteSetting04());

            List<HolidayModel> saved = ExchangeUtil.listHoliday;
            try
            {
                // Cleared so SetExchangeHoliday loads the list again from Setting04.
                ExchangeUtil.listHoliday = null;
                new ProjectBase().SetExchangeHoliday(new SettingBusiness(db.Setting));
                // The list holds the Holiday rows of every year, here Spring with 6 days and the
                // 2004 row; the Workday row and the deleted New Year are not in it.
                Assert.Equal(new[] { "2003/01/30 6", "2004/01/01 1" }, ExchangeUtil.listHoliday.Select(h => h.CalendarDate.ToString("yyyy/MM/dd") + " " + h.CalendarDuration));
                // The cache file holds the same list as JSON.
                Assert.Equal(JsonConvert.SerializeObject(ExchangeUtil.listHoliday), File.ReadAllText("listHoliday.cache").Trim());
            }
            finally
            {
                // Restores the static list for other tests.
                ExchangeUtil.listHoliday = saved;
            }
        }

        [Fact]
        public void SelectBusiness_PickLists()
        {
            new SettingBusiness(db.Setting).InsertSetting01(new Setting01Entity { PhraseType = "Pick", PhraseKey = "03", PhraseValue = "Banner", PhraseSort = 1, IsUse = 1 });
            new SettingBusiness(db.Setting).InsertSetting01(new Setting01Entity { PhraseType = "Pick", PhraseKey = "04", PhraseValue = "Off", PhraseSort = 2, IsUse = 0 });
            new MemberBusiness(db.Setting).InsertAut01(new Aut01Entity { UserId = 301, UserLoginId = "pick301", UserName = "Pat" });
            foreach (string acct in new[] { "F2", "F1", "F2" })
            {
                new OrderBusiness(db.Setting).InsertOrder01(new Order01Entity { OrderId = "P-" + Guid.NewGuid(), UserId = 301, FutureAcct = acct, TradeFunction = "Buyer" });
            }
            SelectBusiness bus = new SelectBusiness(db.Setting);

            // With IsUse unset only phrases in use are listed; passing true puts the key before
            // the text, as "03-Banner".
            Assert.Equal(new[] { "03 Banner" }, bus.SelectPhrase<PickItem>("Pick", false).Select(i => i.Value + " " + i.Text));
            Assert.Equal(new[] { "03 03-Banner" }, bus.SelectPhrase<PickItem>("Pick", true).Select(i => i.Value + " " + i.Text));
            bus.IsUse = 0;
            // IsUse 0 lists the phrase that is out of use instead.
            Assert.Equal(new[] { "04" }, bus.SelectPhrase<PickItem>("Pick", false).Select(i => i.Value));
            // User pick items carry the id as Value and the login id, a dash and the name as Text.
            Assert.Contains(bus.SelectUserId<PickItem>(), i => i.Value == "301" && i.Text == "pick301-Pat");
            bus.UserId = 301;
            // The three orders use F2, F1, F2; the list has each account once, sorted.
            Assert.Equal(new[] { "F1", "F2" }, bus.SelectFutureAcct<PickItem>().Select(i => i.Text));
        }

        [Fact]
        public void SelectTableData_TopRowsAndABadTableName()
        {
            new OrderBusiness(db.Setting).InsertOrder01(new Order01Entity { OrderId = "T-1", UserId = 302, FutureAcct = "F302" });
            new OrderBusiness(db.Setting).InsertOrder01(new Order01Entity { OrderId = "T-2", UserId = 302, FutureAcct = "F302" });
            SysBusiness bus = new SysBusiness(db.Setting);

            bus.UserId = 302;
            bus.FutureAcct = "F302";
            // The filters set on the object apply to the table named by the argument.
            Assert.Equal(2, bus.SelectTableData<Order01Join>("Order01").Count);
            bus.UserId = 302;
            bus.SelectTop = "TOP 1";
            Assert.Single(bus.SelectTableData<Order01Join>("Order01"));
            // A table name carrying further SQL is refused with ArgumentException before any query
            // runs.
            Assert.Throws<ArgumentException>(() => bus.SelectTableData<Order01Join>("Order01; DELETE FROM Order01"));
            // Ordered by the audit columns, which every table has.
            Assert.Empty(new SysBusiness(db.Setting).SelectTableData<PickItem>("ColumnDefine"));
        }
    }
}
