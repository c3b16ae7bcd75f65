using System;
using System.IO;
using System.Linq;
using WelleNex.BusinessLayer.ActionLog;
using WelleNex.BusinessLayer.Common;
using Xunit;
using Typ = WelleNex.BusinessLayer.ActionLog.ActionLogger.DocumentTyp;
using Task = WelleNex.BusinessLayer.ActionLog.ActionLogger.Task;

namespace WelleNex.Tests
{
    public class ActionLogTests : IDisposable
    {
        private readonly TestDatabase db = new TestDatabase();
        private readonly ActionLogger logger;

        public ActionLogTests()
        {
            logger = new ActionLogger(db.MdbPath);
        }

        public void Dispose()
        {
            db.Dispose();
        }

        /// <summary> wie DatabaseUpdater.DbUpdateVersion3 </summary>
        private void CreateTable()
        {
            db.Execute("Create Table ActionLog (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,Task long,FromTyp long,FromID long,ToTyp long,ToID long,ActionTime DATETIME DEFAULT NOW() NOT NULL)");
        }

        [Fact]
        public void Actions_between_documents_are_logged_read_and_deleted()
        {
            CreateTable();
            var time = new DateTime(2024, 2, 3, 10, 11, 12);
            logger.Log(Task.Buchung, Typ.Offer, 5, Typ.Invoice, 9, time);
            logger.Log(Task.Copy, Typ.Invoice, 9, Typ.CreditNote, 2, time);
            logger.Log(Task.Print, Typ.Order, 1, Typ.None, 0, time);

            var log = logger.GetFrom(Typ.Offer, 5).Single();
            Assert.Equal(new object[] { Task.Buchung, Typ.Offer, 5, Typ.Invoice, 9, time },
                new object[] { log.Task, log.FromTyp, log.FromID, log.ToTyp, log.ToID, log.ActionTime });
            Assert.Equal(log.ID, logger.GetTo(Typ.Invoice, 9).Single().ID);
            Assert.Equal(Task.Copy, logger.Get(logger.GetTo(Typ.CreditNote, 2).Single().ID).Task);
            Assert.Equal(2, logger.Get(Typ.Invoice, 9).Count);
            Assert.Equal(3, logger.Get().Count);

            Assert.Equal(2, logger.Delete(Typ.Invoice, 9));
            Assert.True(logger.Delete(logger.Get().Single().ID));
            logger.Log(Task.Print, Typ.Order, 1, Typ.None, 0, time);
            logger.Clear();
            Assert.Empty(logger.Get());
        }

        [Fact]
        public void Verfolge_walks_back_through_all_predecessors()
        {
            CreateTable();
            logger.Log(Task.Buchung, Typ.Offer, 1, Typ.Contract, 2, DateTime.Now);
            logger.Log(Task.Buchung, Typ.Contract, 2, Typ.Invoice, 3, DateTime.Now);
            logger.Log(Task.Buchung, Typ.Offer, 7, Typ.Contract, 8, DateTime.Now);
            logger.Log(Task.Copy, Typ.Invoice, 3, Typ.Invoice, 4, DateTime.Now);

            logger.Verfolge(new ActionLog { FromTyp = Typ.Invoice, FromID = 3 });

            Assert.Equal(new[] { "Contract 2", "Offer 1" }, logger.Result.Select(l => l.FromTyp + " " + l.FromID));
        }

        [Fact]
        public void Without_the_table_errors_are_logged_not_thrown()
        {
            CommonCode.WELLENEX_LOGFILES_FOLDER = db.Folder;
            logger.Log(Task.Print, Typ.Invoice, 1, Typ.None, 0, DateTime.Now);

            Assert.Empty(logger.Get());
            Assert.Null(logger.Get(1));
            Assert.False(logger.Delete(1));
            Assert.Contains("ActionLogger.Get(int)", File.ReadAllText(Path.Combine(db.Folder, "log.txt")));
        }
    }
}
