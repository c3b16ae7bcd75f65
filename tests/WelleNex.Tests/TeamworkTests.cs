using System;
using System.Linq;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.Teamwork;
using Xunit;

namespace WelleNex.Tests
{
    public class TeamworkTests : IDisposable
    {
        private readonly TestDatabase db = new TestDatabase();

        public TeamworkTests()
        {
            CommonCode.FullPathDataSource = db.MdbPath;
        }

        public void Dispose()
        {
            db.Dispose();
        }

        [Fact]
        public void Categories_are_saved_updated_read_and_deleted()
        {
            var access = new TeamworkCategoryAccess(db.MdbPath);
            int id = access.save_get_identity(new TeamworkCategory { Name = "Support", Index = 2, Icon = TeamworkIcon.gear });
            Assert.Equal(1, access.save(new TeamworkCategory { Name = "Büro's", Index = 1, Icon = TeamworkIcon.pencil }));

            access.update(new TeamworkCategory { ID = id, Name = "Hotline", Index = 3, Icon = TeamworkIcon.bell3 });
            var read = access.get(id);
            Assert.Equal(new object[] { "Hotline", 3, TeamworkIcon.bell3 }, new object[] { read.Name, read.Index, read.Icon });

            Assert.Equal(1, access.try_update_save(new TeamworkCategory { Name = "Neu", Icon = TeamworkIcon.add }));
            Assert.Equal(new[] { "Hotline", "Büro's", "Neu" }, access.get().Select(c => c.Name));
            Assert.Equal(3, access.get_table().Rows.Count);

            Assert.Equal(1, access.delete(id));
            Assert.Equal(0, access.get(id).ID);
        }

        [Fact]
        public void Entry_is_read_with_category_solutions_and_assignments_and_deleted_with_them()
        {
            int cat = new TeamworkCategoryAccess(db.MdbPath).save_get_identity(new TeamworkCategory { Name = "Support", Icon = TeamworkIcon.gear });
            var access = new TeamworkEntryAccess(db.MdbPath);
            int id = access.save_get_identity(new TeamworkEntry
            {
                Name = "Drucker", Description = "druckt nicht", Status = StatusFlag.Open,
                Category = new TeamworkCategory { ID = cat }, Urgent = true, Editor_ID = 4
            });
            int other = access.save_get_identity(new TeamworkEntry { Name = "Andere", Description = "" });
            new TeamworkSolutionAccess(db.MdbPath);
            new TeamZuordnungAccess(db.MdbPath);
            db.Execute("insert into TeamworkSolution (Entry_ID,Description) values (" + id + ",'Toner')");
            db.Execute("insert into TeamworkSolution (Entry_ID,Description) values (" + other + ",'Neustart')");
            db.Execute("insert into TeamZuordnung (Entry_ID,Community) values (" + id + ",2)");

            var entry = access.get(id);
            Assert.Equal(new object[] { "Drucker", "druckt nicht", StatusFlag.Open, true, 4, "Support" },
                new object[] { entry.Name, entry.Description, entry.Status, entry.Urgent, entry.Editor_ID, entry.Category.Name });
            Assert.Equal("Toner", entry.Solutions.Single().Description);
            Assert.Equal(Communitys.CustomerGroup, entry.Communitys.Single());

            entry.Status = StatusFlag.Done;
            Assert.Equal(1, access.try_update_save(entry));
            Assert.Equal(StatusFlag.Done, access.get(id).Status);
            Assert.Equal(2, access.get().Count);

            Assert.Equal(1, access.delete(id));
            Assert.Null(access.get(id));
            Assert.Empty(new TeamworkSolutionAccess(db.MdbPath).get_entry_solutions(id));
            Assert.Empty(new TeamZuordnungAccess(db.MdbPath).get(id));
            Assert.Single(new TeamworkSolutionAccess(db.MdbPath).get_entry_solutions(other));
            Assert.Equal(1, access.get_table().Rows.Count);
        }

        [Fact]
        public void Time_sheet_of_an_employee_and_his_holidays()
        {
            var access = new TeamworkTimeAccess(db.MdbPath);
            var day = new DateTime(2024, 3, 4);
            int id = access.save_get_identity(new TeamworkTime
            {
                Employee_ID = 7, Date = day, Category = TeamworkTimeCategory.Arbeit,
                Start = day.AddHours(8), End = day.AddHours(16.5), Break = new TimeSpan(0, 30, 0), Work = "Inventur"
            });
            access.save(new TeamworkTime { Employee_ID = 7, Date = day.AddDays(1), Category = TeamworkTimeCategory.Urlaub, Start = day, End = day, Work = "" });
            access.save(new TeamworkTime { Employee_ID = 8, Date = day, Category = TeamworkTimeCategory.Urlaub, Start = day, End = day, Work = "" });

            var time = access.get(id);
            Assert.Equal(new object[] { 7, day, TeamworkTimeCategory.Arbeit, day.AddHours(8), day.AddHours(16.5), new TimeSpan(0, 30, 0), "Inventur" },
                new object[] { time.Employee_ID, time.Date, time.Category, time.Start, time.End, time.Break, time.Work });
            Assert.Equal(2, access.get_employee(7).Count);
            Assert.Equal(day.AddDays(1), access.get_employee_urlaub(7).Single().Date);
            Assert.Equal(3, access.GetAllTimes().Count);

            time.Break = new TimeSpan(1, 15, 0);
            Assert.Equal(1, access.try_update_save(time));
            Assert.Equal(new TimeSpan(1, 15, 0), access.get(id).Break);
            Assert.Equal(1, access.delete(id));
            Assert.Null(access.get(id));
            Assert.Equal(2, access.get_table().Rows.Count);
        }

        [Fact]
        public void Times_booked_on_entries_are_detached_from_their_bill()
        {
            var access = new TeamworkTimePerEntryAccess(db.MdbPath);
            var day = new DateTime(2024, 5, 6);
            int id = access.save_get_identity(new TeamworkTimePerEntry
            {
                Entry_ID = 1, Employee_ID = 7, Date = day, Peroid = new TimeSpan(2, 45, 0), Work = "Montage", Cleared = true, Bill_ID = 12
            });
            access.save(new TeamworkTimePerEntry { Entry_ID = 1, Employee_ID = 8, Date = day, Peroid = new TimeSpan(1, 0, 0), Cleared = true, Bill_ID = 13 });
            access.save(new TeamworkTimePerEntry { Entry_ID = 2, Employee_ID = 7, Date = day, Peroid = new TimeSpan(0, 20, 0), Cleared = true, Bill_ID = 12 });

            var time = access.get(id);
            Assert.Equal(new object[] { 1, 7, day, new TimeSpan(2, 45, 0), "Montage", true, 12 },
                new object[] { time.Entry_ID, time.Employee_ID, time.Date, time.Peroid, time.Work, time.Cleared, time.Bill_ID });
            Assert.Equal(2, access.get_entry_times(1).Count);
            Assert.Equal(new[] { 1, 2 }, access.get_entry_times_employee(7).Select(t => t.Entry_ID));

            Assert.Equal(2, access.updateBillIdAndCleared(12));
            Assert.All(access.get_entry_times_employee(7), t => Assert.Equal(new object[] { -1, false }, new object[] { t.Bill_ID, t.Cleared }));
            Assert.Equal(1, access.updateBillId(13));
            time = access.get_entry_times_employee(8).Single();
            Assert.Equal(new object[] { -1, true }, new object[] { time.Bill_ID, time.Cleared });

            time.Work = "Wartung";
            Assert.Equal(1, access.try_update_save(time));
            Assert.Equal("Wartung", access.get(time.ID).Work);
            Assert.Equal(1, access.delete(id));
            Assert.Equal(2, access.get_table().Rows.Count);
        }

        [Fact]
        public void Database_made_before_Bill_ID_gets_the_column_on_the_first_read()
        {
            db.Execute("create table TeamworkTimePerEntry (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,Entry_ID long,Employee_ID long,[Date] DATETIME NOT NULL,[Period] text(15),[Work] text(255),[Cleared] YESNO)");
            db.Execute("insert into TeamworkTimePerEntry (Entry_ID,Employee_ID,[Date],[Period],[Work],[Cleared]) values (3,7,#5/6/2024 0:0:0#,'1:30','Alt',True)");
            var access = new TeamworkTimePerEntryAccess(db.MdbPath);

            var time = access.get_entry_times(3).Single();
            Assert.Equal(new object[] { new TimeSpan(1, 30, 0), -1, true }, new object[] { time.Peroid, time.Bill_ID, time.Cleared });
            Assert.Equal(-1, access.get(time.ID).Bill_ID);
            Assert.Equal(0, access.updateBillId(5));
        }
    }
}
