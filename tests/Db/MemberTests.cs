/*
 * Runs insert, select, update and delete through MemberBusiness on Aut01 and Aut11,
 * AuthorityBusiness on the menu tables, OrderBusiness on Order01 and ServiceBusiness on Service10.
 * Each test seeds its own ids so the shared database does not mix their rows. Menu tables with no
 * insert method here are filled with raw SQL through db.Execute. Each update or delete passes back
 * the UpdateTime of the row it read.
 */
using Solvitix.Syralor.Shared.Business.Aut;
using Solvitix.Syralor.Shared.Business.Order;
using Solvitix.Syralor.Shared.Business.Service;
using Solvitix.Syralor.Shared.Business.Setting;
using Solvitix.Syralor.Shared.Model.Table;
using Xunit;

namespace Tests.Db
{
    /// <summary>
    /// MemberBusiness (Aut01, Aut11), AuthorityBusiness (Aut21, Aut14, the member menu),
    /// OrderBusiness (Order01, the subscriptions) and ServiceBusiness (Service10).
    /// </summary>
    [Collection("Db")]
    public class MemberTests
    {
        readonly DbFixture db;

        public MemberTests(DbFixture db)
        {
            this.db = db;
        }

        [Fact]
        public void Aut01_InsertSelectWithRolesUpdate()
        {
            MemberBusiness bus = new MemberBusiness(db.Setting);
            // InsertAut01 returns the number of rows written.
            Assert.Equal(1, bus.InsertAut01(new Aut01Entity { UserId = 401, UserLoginId = "m401", UserName = "Mary", UserLoginPwdSha256 = "h1" }));
            bus.InsertAut01(new Aut01Entity { UserId = 402, UserLoginId = "m402", UserName = "Nick" });
            // Two roles for member 401 and none for 402.
            bus.InsertAut11(new Aut11Entity { UserId = 401, UserRole = 2 });
            bus.InsertAut11(new Aut11Entity { UserId = 401, UserRole = 5 });

            bus.UserLoginId = "m401";
            Aut01Join member = Assert.Single(bus.SelectAut01<Aut01Join>());
            // SelectAut01 joins the member's roles into one comma-separated string; they are
            // sorted here so the check does not depend on their order.
            Assert.Equal(new[] { "2", "5" }, member.UserRoles.Split(',').OrderBy(r => r));
            bus.UserId = 402;
            // A member with no Aut11 rows gets null, not an empty string.
            Assert.Null(Assert.Single(bus.SelectAut01<Aut01Join>()).UserRoles);

            bus.UserId = 401;
            bus.UserLoginId = "m401";
            bus.UserName = "Maria";
            bus.LoginErrorTimes = 3;
            // The UpdateTime read above must match the stored one for the update to reach the row.
            bus.UpdateTime = member.UpdateTime;
            Assert.Equal(1, bus.UpdateAut01());

            // "ari" finds "Maria", so the UserName filter matches part of a name.
            bus.UserName = "ari";
            member = Assert.Single(bus.SelectAut01<Aut01Join>());
            // UserLoginPwdSha256 keeps "h1" although the update did not set it, so the update
            // leaves unset columns as they were.
            Assert.Equal(new object[] { 401, "Maria", 3, "h1" }, new object[] { member.UserId, member.UserName, member.LoginErrorTimes, member.UserLoginPwdSha256 });
        }

        [Fact]
        public void Aut11_InsertSelectUpdateDelete()
        {
            MemberBusiness bus = new MemberBusiness(db.Setting);
            bus.InsertAut11(new Aut11Entity { UserId = 403, UserRole = 1 });
            bus.InsertAut11(new Aut11Entity { UserId = 403, UserRole = 3 });

            bus.UserId = 403;
            // Roles come back in ascending order, so roles[0] is role 1 and roles[1] is role 3.
            List<Aut11Join> roles = bus.SelectAut11<Aut11Join>();
            Assert.Equal(new[] { 1, 3 }, roles.Select(r => r.UserRole));

            bus.UserId = 403;
            bus.UserRole = 1;
            bus.UpdateTime = roles[0].UpdateTime;
            Assert.Equal(1, bus.UpdateAut11());

            bus.UserId = 403;
            bus.UserRole = 3;
            bus.UpdateTime = roles[1].UpdateTime;
            // Removes role 3, leaving role 1 only.
            Assert.Equal(1, bus.DeleteAut11());
            bus.UserId = 403;
            Assert.Equal(new[] { 1 }, bus.SelectAut11<Aut11Join>().Select(r => r.UserRole));
        }

        [Fact]
        public void Authority_Aut21_Aut14_AndTheMemberMenu()
        {
            // Each object after the SQL text supplies one row's parameters, so this inserts two
            // menu titles.
            db.Execute("INSERT INTO Aut21 (MenuTitleId, MenuTitleName) VALUES (@MenuTitleId, @MenuTitleName)",
                new { MenuTitleId = 41, MenuTitleName = "Trade" }, new { MenuTitleId = 42, MenuTitleName = "Report" });
            db.Execute("INSERT INTO Aut22 (MenuTitleId, MenuId, MenuName, IsUse) VALUES (@MenuTitleId, @MenuId, @MenuName, @IsUse)",
                new { MenuTitleId = 41, MenuId = 411, MenuName = "Orders", IsUse = 1 }, new { MenuTitleId = 42, MenuId = 421, MenuName = "Daily", IsUse = 1 },
                new { MenuTitleId = 42, MenuId = 422, MenuName = "Old", IsUse = 0 });
            // Role 7 sees menus 421 then 411, and role 8 sees 411 then 422; Orderby sets the order
            // of the member menu.
            db.Execute("INSERT INTO Aut13 (UserRole, MenuId, Orderby) VALUES (@UserRole, @MenuId, @Orderby)",
                new { UserRole = 7, MenuId = 421, Orderby = 1 }, new { UserRole = 7, MenuId = 411, Orderby = 2 }, new { UserRole = 8, MenuId = 411, Orderby = 3 }, new { UserRole = 8, MenuId = 422, Orderby = 4 });
            db.Execute("INSERT INTO Aut14 (UserId, MenuId) VALUES (@UserId, @MenuId)",
                new { UserId = 404, MenuId = 411 }, new { UserId = 404, MenuId = 421 }, new { UserId = 405, MenuId = 411 });
            AuthorityBusiness bus = new AuthorityBusiness(db.Setting);

            bus.MenuTitleId = 42;
            Assert.Equal("Report", Assert.Single(bus.SelectAut21<Aut21Join>()).MenuTitleName);
            bus.UserId = 404;
            // Member 404 has two Aut14 rows; the row of 405 is not counted.
            Assert.Equal(2, bus.SelectAut14<System.Collections.Hashtable>().Count);

            // UserRole takes an array of roles here and a single string below.
            bus.UserRole = new[] { "7", "8" };
            bus.IsUse = 1;
            List<Aut22Join> menu = bus.SelectMemberMenu<Aut22Join>();
            // Roles 7 and 8 give Daily (Orderby 1), Orders (2) and Orders again (3); menu 422 is
            // dropped because IsUse is 1 and its IsUse is 0. A menu granted to two roles appears
            // once per role.
            Assert.Equal(new[] { "Daily", "Orders", "Orders" }, menu.Select(m => m.MenuName));
            bus.UserRole = "8";
            // IsUse is not set for this call, so the unused menu Old is listed too.
            Assert.Equal(new[] { "Orders", "Old" }, bus.SelectMemberMenu<Aut22Join>().Select(m => m.MenuName));
        }

        [Fact]
        public void Order01_SelectWithMemberAndStatus_UpdateDelete()
        {
            // The Setting01 row of type OrderStatus and key 2 supplies OrderStatusName "Paid" for
            // orders with status 2.
            new SettingBusiness(db.Setting).InsertSetting01(new Setting01Entity { PhraseType = "OrderStatus", PhraseKey = "2", PhraseValue = "Paid" });
            new MemberBusiness(db.Setting).InsertAut01(new Aut01Entity { UserId = 501, UserLoginId = "o501", UserName = "Olga" });
            OrderBusiness bus = new OrderBusiness(db.Setting);
            DateTime start = new DateTime(2024, 3, 1, 9, 0, 0);
            bus.InsertOrder01(new Order01Entity { OrderId = "O-501-1", UserId = 501, FutureAcct = "F501", TradeFunction = "Buyer", UseStartTime = start, UseEndTime = start.AddMonths(1), OrderAmt = 100, OrderStatus = 2 });
            bus.InsertOrder01(new Order01Entity { OrderId = "O-501-2", UserId = 501, FutureAcct = "F501", TradeFunction = "Buyer", UseStartTime = start.AddMonths(2), UseEndTime = start.AddMonths(3), OrderStatus = 1 });

            // Orders whose period overlaps 2024/03/15 to 2024/04/15.
            bus.UserId = 501;
            bus.UseEndTime_S = new DateTime(2024, 3, 15);
            bus.UseStartTime_E = new DateTime(2024, 4, 15);
            // O-501-1 runs from 2024/03/01 to 2024/04/01 and overlaps the range; O-501-2 starts
            // 2024/05/01, after 2024/04/15, so it is left out.
            Order01Join order = Assert.Single(bus.SelectOrder01<Order01Join>());
            // The select joins Aut01 for the login id and user name.
            Assert.Equal(new object[] { "O-501-1", "o501", "Olga", "Paid", start }, new object[] { order.OrderId, order.UserLoginId, order.UserName, order.OrderStatusName, order.UseStartTime });

            bus.OrderId = "O-501-1";
            bus.OrderAmt = 250;
            bus.UseEndTime = start.AddMonths(6);
            bus.UpdateTime = order.UpdateTime;
            Assert.Equal(1, bus.UpdateOrder01());
            bus.OrderId = "O-501-1";
            order = Assert.Single(bus.SelectOrder01<Order01Join>());
            // Both changed columns read back with their new values.
            Assert.Equal(new object[] { 250, start.AddMonths(6) }, new object[] { order.OrderAmt, order.UseEndTime });

            bus.OrderId = "O-501-1";
            bus.UpdateTime = order.UpdateTime;
            Assert.Equal(1, bus.DeleteOrder01());
            bus.UserId = 501;
            // Only the second order is left for member 501.
            Assert.Equal(new[] { "O-501-2" }, bus.SelectOrder01<Order01Join>().Select(o => o.OrderId));
        }

        [Fact]
        public void Service10_InsertSelectUpdateDelete()
        {
            ServiceBusiness bus = new ServiceBusiness(db.Setting);
            DateTime created = new DateTime(2024, 5, 6, 7, 8, 9);
            Assert.Equal(1, bus.InsertService10(new Service10Entity { UserName = "Sam", UserEmail = "sam@example.com", MessageType = 1, UserMessage = "Hello", CreateTime = created, SourceIp = "127.0.0.1" }));

            // Selected with no filter, so the check holds only while no other test writes
            // Service10.
            Service10Join message = Assert.Single(bus.SelectService10<Service10Join>());
            Assert.Equal(new object[] { "Sam", "Hello", created }, new object[] { message.UserName, message.UserMessage, message.CreateTime });

            bus.UserMessage = "Hello again";
            bus.UpdateTime = message.UpdateTime;
            Assert.Equal(1, bus.UpdateService10());
            message = Assert.Single(bus.SelectService10<Service10Join>());
            Assert.Equal("Hello again", message.UserMessage);

            // The delete passes the UpdateTime of the row re-read after the update.
            bus.UpdateTime = message.UpdateTime;
            Assert.Equal(1, bus.DeleteService10());
            Assert.Empty(bus.SelectService10<Service10Join>());
        }
    }
}
