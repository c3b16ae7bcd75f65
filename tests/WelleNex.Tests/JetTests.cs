using System;
using System.Data;
using System.IO;
using WelleNex.BusinessLayer.Access.Code;
using Xunit;

namespace WelleNex.Tests
{
    /// <summary>The Jet rules the DALs rest on, through OleDbDataAccess on a fresh main.mdb.</summary>
    public class JetTests
    {
        [Fact]
        public void AutonumberIdentityAndValueTypes()
        {
            using (var db = new TestDatabase())
            {
                db.Execute("CREATE TABLE Posten (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY, Menge long, Preis decimal(9,4), Datum DATETIME NOT NULL DEFAULT NOW(), Erledigt YESNO)",
                           "ALTER TABLE Posten ADD COLUMN [Name] text(50), Notiz memo");
                OleDbDataAccess da = db.Open();
                try
                {
                    Assert.Equal(1, da.InsertDataAndGetIdentity("INSERT INTO Posten (Menge, Preis, Datum, Erledigt, [Name]) VALUES (3, 1.5, #3/4/2024 5:06:07#, True, 'a');"));
                    Assert.Equal(2, da.InsertDataAndGetIdentity("INSERT INTO Posten (Menge) VALUES (4)"));
                    Assert.Equal(2, da.GetSingleResult("SELECT count(*) FROM Posten"));

                    DataRow row = da.GetDataTable("SELECT * FROM Posten WHERE Datum = #3/4/2024 5:06:07#").Rows[0];
                    Assert.Equal(1, row["ID"]);
                    Assert.Equal(3, row["Menge"]);
                    Assert.Equal(1.5m, row["Preis"]);
                    Assert.Equal(new DateTime(2024, 3, 4, 5, 6, 7), row["Datum"]);
                    Assert.Equal(true, row["Erledigt"]);
                    Assert.IsType<DateTime>(da.GetSingleResult("SELECT Datum FROM Posten WHERE ID = 2"));
                }
                finally
                {
                    da.CloseConnection();
                }
            }
        }

        [Fact]
        public void ScalarTopAndIif()
        {
            using (var db = new TestDatabase())
            {
                db.Execute("INSERT INTO Settings ([Section],[Key],[Val]) VALUES ('Folder','Sicherung',NULL)",
                           "INSERT INTO Settings ([Section],[Key],[Val]) VALUES ('Folder','Ziel','x')");
                OleDbDataAccess da = db.Open();
                try
                {
                    Assert.Null(da.GetSingleResult("SELECT [Val] FROM Settings WHERE [Key]='Fehlt'"));
                    Assert.Equal(DBNull.Value, da.GetSingleResult("SELECT [Val] FROM Settings WHERE [Section]='folder' AND [Key]='SICHERUNG'"));
                    Assert.Equal("leer", da.GetSingleResult("SELECT TOP 1 IIF([Val] IS NULL, 'leer', [Val]) FROM Settings ORDER BY [Key]"));
                }
                finally
                {
                    da.CloseConnection();
                }
            }
        }

        [Fact]
        public void TransactionsAndTableExist()
        {
            using (var db = new TestDatabase())
            {
                OleDbDataAccess da = db.Open();
                try
                {
                    da.BeginTrans();
                    da.ExecuteTransactionNonQuery("INSERT INTO DokumentAuftrag (ID) VALUES (7)");
                    da.Rollback();
                    da.BeginTrans();
                    Assert.Equal(8, da.InsertTransactionDataAndGetIdentity("INSERT INTO DokumentAuftrag (ID) VALUES (8)"));
                    da.CommitTrans();
                    Assert.Equal(1, da.GetSingleResult("SELECT count(*) FROM DokumentAuftrag"));
                    Assert.True(da.table_exist("DokumentAuftrag"));
                    Assert.False(da.table_exist("Fehlt"));
                }
                finally
                {
                    da.CloseConnection();
                }
            }
        }

        [Fact]
        public void MissingDatabaseFailsOnOpen()
        {
            var da = new OleDbDataAccess(string.Format(OleDbDataAccess.CONNECTION_STRING_TEMPLATE, Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mdb")));
            Assert.Throws<GenericDalException>(() => da.OpenConnection());
        }
    }
}
