/*
 * Checks the rules that the database manager applies to every business call, through
 * SettingBusiness on Setting01 rows. These are paging with a total count, the audit columns
 * written on insert and update, refusal of an update or delete with no condition, and UpdateTime
 * acting as a row-version check. The remaining tests cover gateway failures surfacing as
 * exceptions and CacheTime serving a repeated select. A helper seeds rows of one PhraseType and
 * returns a business object already filtered to it, and every later select sets its filter again
 * first.
 */
using JalbeBex.Model;
using Solvitix.Syralor.Shared.Base;
using Solvitix.Syralor.Shared.Business.Setting;
using Solvitix.Syralor.Shared.Model.Table;
using Xunit;

namespace Tests.Db
{
    /// <summary>
    /// WebApiDbManager's own rules, seen through SettingBusiness on Setting01; each test keeps to
    /// its own PhraseType.
    /// </summary>
    [Collection("Db")]
    public class DbManagerRulesTests
    {
        readonly DbFixture db;

        public DbManagerRulesTests(DbFixture db)
        {
            this.db = db;
        }

        /// <summary>
        /// Inserts one row per key into Setting01 under the given PhraseType, each with PhraseValue
        /// "v" plus the key (key "a" gives "va"), then sets PhraseType on the returned object so
        /// its next select sees only these rows.
        /// </summary>
        SettingBusiness Phrases(string type, params string[] keys)
        {
            SettingBusiness bus = new SettingBusiness(db.Setting);
            foreach (string key in keys)
            {
                bus.InsertSetting01(new Setting01Entity { PhraseType = type, PhraseKey = key, PhraseValue = "v" + key });
            }
            bus.PhraseType = type;
            return bus;
        }

        [Fact]
        public void Paging_GivesThePageAndTheTotalCount()
        {
            SettingBusiness bus = Phrases("Page", "e", "a", "d", "b", "c");
            bus.PageNo = 2;
            bus.PageSize = 2;
            // Sorted by key the five rows are a, b, c, d, e; with 2 rows a page, page 2 skips a
            // and b and gives c and d, while TotalRowCount still counts all 5 matching rows.
            Assert.Equal(new[] { "c", "d" }, bus.SelectSetting01<Setting01Join>().Select(r => r.PhraseKey));
            Assert.Equal(5, bus.TotalRowCount);

            bus.PhraseType = "Page";
            // Page 3 of size 2 starts at the fifth row, so only e is left.
            bus.PageNo = 3;
            bus.PageSize = 2;
            Assert.Equal(new[] { "e" }, bus.SelectSetting01<Setting01Join>().Select(r => r.PhraseKey));
        }

        [Fact]
        public void AuditColumns_AreFilledOnInsertAndUpdate()
        {
            // Taken one second early because the stored time keeps whole seconds only, so a write
            // in the current second could parse to just before DateTime.Now.
            DateTime before = DateTime.Now.AddSeconds(-1);
            SettingBusiness bus = Phrases("Audit", "a");
            Setting01Join row = Assert.Single(bus.SelectSetting01<Setting01Join>());
            // The user and function come from db.Setting, which built the inserting object.
            Assert.Equal(new[] { "tester", "DbTests" }, new[] { row.UpdateUserId, row.UpdateFunction });
            // UpdateDate and UpdateTime are separate strings, joined here to read back the moment
            // of the write.
            DateTime written = DateTime.ParseExact(row.UpdateDate + " " + row.UpdateTime, "yyyy/MM/dd HH:mm:ss", null);
            Assert.InRange(written, before, DateTime.Now);

            // A second Setting with user "editor" and db.EncyptKey; the update it makes must
            // record that user in UpdateUserId.
            SettingBusiness editor = new SettingBusiness(db.NewSetting("editor", db.EncyptKey));
            editor.PhraseType = "Audit";
            editor.PhraseKey = "a";
            editor.PhraseValue = "changed";
            // The UpdateTime read back is passed in so the update matches the stored row.
            editor.UpdateTime = row.UpdateTime;
            Assert.Equal(1, editor.UpdateSetting01());
            bus.PhraseType = "Audit";
            Assert.Equal("editor", Assert.Single(bus.SelectSetting01<Setting01Join>()).UpdateUserId);
        }

        [Fact]
        public void UpdateOrDelete_WithoutAWhereClause_IsRefused()
        {
            SettingBusiness bus = Phrases("NoWhere", "a");
            // With PhraseType cleared no key column is set, so the update and delete would carry
            // no condition at all, and the manager throws instead of touching every row.
            bus.PhraseType = null;
            bus.PhraseValue = "all";
            Assert.Equal("警告：修改資料未帶條件", Assert.ThrowsAny<Exception>(() => bus.UpdateSetting01()).Message);
            Assert.Equal("警告：刪除資料未帶條件", Assert.ThrowsAny<Exception>(() => bus.DeleteSetting01()).Message);

            bus.PhraseType = "NoWhere";
            Assert.Equal("va", Assert.Single(bus.SelectSetting01<Setting01Join>()).PhraseValue);
        }

        [Fact]
        public void StaleUpdateTime_MatchesNoRow()
        {
            SettingBusiness bus = Phrases("Stale", "a");
            bus.PhraseKey = "a";
            bus.PhraseValue = "changed";
            // A time no row can hold; since UpdateTime joins the condition, nothing matches and
            // both calls return 0 rather than throwing.
            bus.UpdateTime = "00:00:99";
            Assert.Equal(0, bus.UpdateSetting01());
            bus.PhraseType = "Stale";
            bus.PhraseKey = "a";
            bus.UpdateTime = "00:00:99";
            Assert.Equal(0, bus.DeleteSetting01());

            bus.PhraseType = "Stale";
            Assert.Equal("va", Assert.Single(bus.SelectSetting01<Setting01Join>()).PhraseValue);
        }

        [Fact]
        public void GatewayErrors_ComeBackAsExceptions()
        {
            // Built with "another key" instead of the fixture's key, so its calls fail; reads and
            // writes fail with different prefixes, GetDataEntity and CallApiGatewayCommand.
            SettingBusiness stranger = new SettingBusiness(db.NewSetting("tester", "another key"));
            stranger.PhraseType = "Token";
            Assert.StartsWith("GetDataEntity Error: Token", Assert.ThrowsAny<Exception>(() => stranger.SelectSetting01<Setting01Join>()).Message);
            Assert.StartsWith("CallApiGatewayCommand Error: Token", Assert.ThrowsAny<Exception>(() => stranger.InsertSetting01(new Setting01Entity { PhraseType = "Token", PhraseKey = "a" })).Message);

            SettingBusiness bus = Phrases("Token", "a");
            // Inserting the same PhraseType and key twice throws; OnException maps that exception
            // to its duplicate-row message, and the count below shows nothing was added.
            Exception duplicate = Assert.ThrowsAny<Exception>(() => bus.InsertSetting01(new Setting01Entity { PhraseType = "Token", PhraseKey = "a" }));
            Assert.Equal("新增資料重覆", new ProjectBase { logUtil = db.Setting.logUtil }.OnException(new ExceptionModel { Ex = duplicate }));
            Assert.Single(bus.SelectSetting01<Setting01Join>());
        }

        [Fact]
        public void CacheTime_ServesARepeatedSelectFromAppCache()
        {
            SettingBusiness bus = Phrases("Cache", "a");
            // CacheTime 60 stores this result in the app cache.
            bus.CacheTime = 60;
            Assert.Single(bus.SelectSetting01<Setting01Join>());
            // Adds key b through a new business object, so the table now holds two Cache rows.
            Phrases("Cache", "b");

            bus.PhraseType = "Cache";
            bus.CacheTime = 60;
            // The same query with CacheTime 60 is served from the cache and still shows one row;
            // CacheTime 0 goes to the database and sees both.
            Assert.Single(bus.SelectSetting01<Setting01Join>());
            bus.PhraseType = "Cache";
            bus.CacheTime = 0;
            Assert.Equal(2, bus.SelectSetting01<Setting01Join>().Count);
        }
    }
}
