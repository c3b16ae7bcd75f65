using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.Access.Code;
using WelleNex.BusinessLayer.Apps.KingReminderBUS.Class;
using WelleNex.BusinessLayer.Apps.KingPaymentsBUS.DataAccess;

namespace WelleNex.BusinessLayer.Apps.KingReminderBUS.DataAccess
{
    public class CreditDataDefaultImpl : ICreditData
    {
        #region private / protected stuff 

        private string _ConnectionString;

        private readonly OleDbDataAccess LowDA = new OleDbDataAccess();
        private string ModulName = "CreditDataDefaultImpl";

        /// <summary>
        /// Mahnstufen 0..4; ein MahnStatus darüber ist die ECP-Aktnummer
        /// </summary>
        private const int AnzahlMahnstufen = 5;

        /// <summary>
        /// Offene Rechnungen mit den Spaltennamen, die der DataController liest
        /// </summary>
        private const string CreditSQLString = "SELECT Invoices.ID AS InvoiceID, Invoices.ReNr AS InvoiceReNr, Invoices.KundeID AS InvoiceKundeID, " +
                       "Invoices.KundeName AS InvoiceKundeName, Invoices.GesamtBetrag AS InvoiceGesamtBetrag, Invoices.OffeneBetrag AS InvoiceOffeneBetrag, " +
                       "Invoices.MahnStatus AS InvoiceMahnStatus, Invoices.NextMahnDatum AS InvoiceNextMahnDatum FROM Invoices WHERE Invoices.Stat = '0'";

        private const string ReminderLogSQLString = "SELECT ReminderLogs.ID, ReminderLogs.REID, ReminderLogs.KundeID, ReminderLogs.Datum, ReminderLogs.Betreff, " +
                       "ReminderLogs.Bezeichnung, ReminderLogs.Kommentar, ReminderLogs.Variablen, ReminderLogs.Felder, ReminderLogs.Versandtyp, ReminderLogs.Status, " +
                       "(SELECT Invoices.KundeName FROM Invoices WHERE Invoices.ID = ReminderLogs.REID) AS KundeName FROM ReminderLogs";

        #endregion

        #region Constructors

        public CreditDataDefaultImpl(string connectionString)
        {
            _ConnectionString = connectionString;
        }

        #endregion

        #region ICreditData Members

        #region CreditClass

        public Credit GetCreditByID(int InvoiceID)
        {
            DataTable Result = GetAllCredits("Invoices.ID = " + InvoiceID);
            return Result.Rows.Count == 0 ? null : GetCreditFromRow(Result.Rows[0]);
        }

        public Credit GetCreditFromRow(DataRow row)
        {
            return new Credit
            {
                InvoiceID = row["InvoiceID"].DBNullInt32(),
                InvoiceMahnStatus = row["InvoiceMahnStatus"].DBNullInt32(),
                InvoiceNextMahnDatum = row["InvoiceNextMahnDatum"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(row["InvoiceNextMahnDatum"]),
                InvoiceOffeneBetrag = row["InvoiceOffeneBetrag"].DBNullDecimal()
            };
        }

        /// <summary>
        /// Schreibt Mahnstatus, nächstes Mahndatum und offenen Betrag der Rechnung
        /// </summary>
        public bool UpdateCredit(Credit credit)
        {
            string NextMahnDatum = credit.InvoiceNextMahnDatum == DateTime.MinValue ? "NULL" : credit.InvoiceNextMahnDatum.ToSQLDateLong();
            string SQLString = "UPDATE Invoices SET MahnStatus = " + credit.InvoiceMahnStatus + ", NextMahnDatum = " + NextMahnDatum +
                               ", OffeneBetrag = " + credit.InvoiceOffeneBetrag.CleanSql() + " WHERE ID = " + credit.InvoiceID;

            try
            {
                OpenConnection();
                return LowDA.ExecuteNonQuery(SQLString) > 0;
            }
            catch (Exception ex)
            {
                PublicCode.WriteErrorLog(ex.Message, ModulName, "UpdateCredit");
                return false;
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }

        /// <summary>
        /// Offene Rechnungen (Stat '0'), Filter: zusätzliche SQL-Bedingung oder ""
        /// </summary>
        public DataTable GetAllCredits(string Filter)
        {
            string SQLString = CreditSQLString + (string.IsNullOrEmpty(Filter) ? "" : " AND " + Filter) + " ORDER BY Invoices.ReNr";

            try
            {
                OpenConnection();

                LowDA.TableName = "Credits";
                return LowDA.GetDataTable(SQLString);
            }
            catch (Exception ex)
            {
                PublicCode.WriteErrorLog(ex.Message, ModulName, "GetAllCredits");
                throw new Exception(ex.Message);
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }

        #endregion

        #region Reminder

        /// <summary>
        /// Die Mahnstufen 0..4 nach Stufe; eine Stufe ohne Zeile ist leer
        /// </summary>
        public List<Reminder> GetAllReminders()
        {
            try
            {
                OpenConnection();

                DataTable Result = LowDA.GetDataTable("SELECT Stufe, Bezeichnung, Betreff, Mahntext, Frist, Gebuehr FROM Reminders");
                return Enumerable.Range(0, AnzahlMahnstufen).Select(i =>
                {
                    DataRow Row = Result.Rows.Cast<DataRow>().FirstOrDefault(r => r["Stufe"].DBNullInt32() == i);
                    return Row == null ? new Reminder { Bezeichnung = "", Betreff = "", Mahntext = "" } : new Reminder
                    {
                        Bezeichnung = Row["Bezeichnung"].DBNullStr(),
                        Betreff = Row["Betreff"].DBNullStr(),
                        Mahntext = Row["Mahntext"].DBNullStr(),
                        Frist = Row["Frist"].DBNullInt32(),
                        Gebuehr = Row["Gebuehr"].DBNullDecimal()
                    };
                }).ToList();
            }
            catch (Exception ex)
            {
                PublicCode.WriteErrorLog(ex.Message, ModulName, "GetAllReminders");
                throw new Exception(ex.Message);
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }

        /// <summary>
        /// Ersetzt alle Mahnstufen (Stufe = Index in der Liste); liefert die Anzahl gespeicherter Stufen, -1 bei Fehler
        /// </summary>
        public int UpdateAllReminders(List<Reminder> reminders)
        {
            try
            {
                OpenConnection();
                LowDA.BeginTrans();

                LowDA.ExecuteTransactionNonQuery("DELETE FROM Reminders");
                for (int i = 0; i < reminders.Count; i++)
                {
                    LowDA.ExecuteTransactionNonQuery(string.Format("INSERT INTO Reminders (Stufe, Bezeichnung, Betreff, Mahntext, Frist, Gebuehr) VALUES ({0}, '{1}', '{2}', '{3}', {4}, {5})",
                        i, reminders[i].Bezeichnung.CleanSql(), reminders[i].Betreff.CleanSql(), reminders[i].Mahntext.CleanSql(), reminders[i].Frist, reminders[i].Gebuehr.CleanSql()));
                }

                LowDA.CommitTrans();
                return reminders.Count;
            }
            catch (Exception ex)
            {
                LowDA.Rollback();
                PublicCode.WriteErrorLog(ex.Message, ModulName, "UpdateAllReminders");
                return -1;
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }

        #endregion

        #region RemiderLog

        /// <summary>
        /// Die Werte der offenen Rechnung (Spaltenname - Wert) für das Mahnschreiben; leer, wenn sie nicht offen ist
        /// </summary>
        public Hashtable GetAppInfo(int InvoiceID)
        {
            var Info = new Hashtable();
            DataTable Result = GetAllCredits("Invoices.ID = " + InvoiceID);

            if (Result.Rows.Count > 0)
                foreach (DataColumn Column in Result.Columns)
                    Info[Column.ColumnName] = Result.Rows[0][Column];

            return Info;
        }

        /// <summary>
        /// Zahlungseingänge der Rechnung: Datum, Betrag, Skonto, Bemerkungen
        /// </summary>
        public DataTable GetPayments(int InvoiceID)
        {
            return new InvoiceDataDefaultImpl(_ConnectionString).GetPayments(InvoiceID);
        }

        /// <summary>
        /// Speichert einen neuen Eintrag; liefert die neue ID, -1 bei Fehler
        /// </summary>
        public int SaveReminderLog(ReminderLog reminderLog)
        {
            string SQLString = string.Format("INSERT INTO ReminderLogs (REID, KundeID, Datum, Betreff, Bezeichnung, Kommentar, Variablen, Felder, Versandtyp, Status) " +
                                             "VALUES ({0}, {1}, {2}, '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', {9})",
                reminderLog.RechnungID, reminderLog.KundeID, reminderLog.Datum.ToSQLDateLong(), reminderLog.Betreff.CleanSql(), reminderLog.Bezeichnung.CleanSql(),
                reminderLog.Kommentar.CleanSql(), reminderLog.Variablen.CleanSql(), reminderLog.Felder.CleanSql(), reminderLog.Versandtyp.CleanSql(), reminderLog.Status);

            try
            {
                OpenConnection();
                reminderLog.ID = LowDA.InsertDataAndGetIdentity(SQLString);
                return reminderLog.ID;
            }
            catch (Exception ex)
            {
                PublicCode.WriteErrorLog(ex.Message, ModulName, "SaveReminderLog");
                return -1;
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }

        /// <summary>
        /// Ändert einen Eintrag; liefert die Anzahl geänderter Zeilen, -1 bei Fehler
        /// </summary>
        public int UpdateReminderLog(ReminderLog reminderLog)
        {
            string SQLString = string.Format("UPDATE ReminderLogs SET REID = {0}, KundeID = {1}, Datum = {2}, Betreff = '{3}', Bezeichnung = '{4}', Kommentar = '{5}', " +
                                             "Variablen = '{6}', Felder = '{7}', Versandtyp = '{8}', Status = {9} WHERE ID = {10}",
                reminderLog.RechnungID, reminderLog.KundeID, reminderLog.Datum.ToSQLDateLong(), reminderLog.Betreff.CleanSql(), reminderLog.Bezeichnung.CleanSql(),
                reminderLog.Kommentar.CleanSql(), reminderLog.Variablen.CleanSql(), reminderLog.Felder.CleanSql(), reminderLog.Versandtyp.CleanSql(), reminderLog.Status, reminderLog.ID);

            try
            {
                OpenConnection();
                return LowDA.ExecuteNonQuery(SQLString);
            }
            catch (Exception ex)
            {
                PublicCode.WriteErrorLog(ex.Message, ModulName, "UpdateReminderLog");
                return -1;
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }

        public ReminderLog GetReminderLogByID(int ID)
        {
            DataTable Result = GetReminderLogTable(" WHERE ReminderLogs.ID = " + ID);
            return Result.Rows.Count == 0 ? null : GetRemLogFromRow(Result.Rows[0], ID);
        }

        public ReminderLog GetRemLogFromRow(DataRow row, int ID)
        {
            return new ReminderLog
            {
                ID = ID,
                RechnungID = row["REID"].DBNullInt32(),
                KundeID = row["KundeID"].DBNullInt32(),
                Datum = row["Datum"].DBNullDate(),
                Betreff = row["Betreff"].DBNullStr(),
                Bezeichnung = row["Bezeichnung"].DBNullStr(),
                Kommentar = row["Kommentar"].DBNullStr(),
                Variablen = row["Variablen"].DBNullStr(),
                Felder = row["Felder"].DBNullStr(),
                Versandtyp = row["Versandtyp"].DBNullStr(),
                Status = row["Status"].DBNullInt32()
            };
        }

        public List<ReminderLog> GetAllReminderLog()
        {
            return GetReminderLogData().Rows.Cast<DataRow>().Select(r => GetRemLogFromRow(r, r["ID"].DBNullInt32())).ToList();
        }

        /// <summary>
        /// Alle Einträge, neueste zuerst, mit dem Kundennamen der Rechnung (KundeName)
        /// </summary>
        public DataTable GetReminderLogData()
        {
            return GetReminderLogTable(" ORDER BY ReminderLogs.Datum DESC, ReminderLogs.ID DESC");
        }

        #endregion

        #region Exortable

        /// <summary>
        /// Gibt es die Tabellen der Mahnstufen und der Mahnungen?
        /// </summary>
        public bool CheckWorkTable()
        {
            LowDA.ConnString = _ConnectionString;
            return LowDA.table_exist("Reminders") && LowDA.table_exist("ReminderLogs");
        }

        #endregion

        #region Misc

        public object GetSingleResult(string SQLString)
        {
            try
            {
                OpenConnection();
                return LowDA.GetSingleResult(SQLString);
            }
            catch (Exception ex)
            {
                PublicCode.WriteErrorLog(ex.Message, ModulName, "GetSingleResult");
                throw new Exception(ex.Message);
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }

        /// <summary>
        /// Löscht den Eintrag; liefert 1, -1 bei Fehler oder wenn es ihn nicht gibt
        /// </summary>
        public int DeleteReminderLog(ReminderLog log)
        {
            try
            {
                OpenConnection();
                int Deleted = LowDA.ExecuteNonQuery("DELETE FROM ReminderLogs WHERE ID = " + log.ID);
                return Deleted == 0 ? -1 : Deleted;
            }
            catch (Exception ex)
            {
                PublicCode.WriteErrorLog(ex.Message, ModulName, "DeleteReminderLog");
                return -1;
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }

        #endregion

        #endregion

        #region private methods

        private DataTable GetReminderLogTable(string SQLFilter)
        {
            try
            {
                OpenConnection();

                LowDA.TableName = "ReminderLogs";
                return LowDA.GetDataTable(ReminderLogSQLString + SQLFilter);
            }
            catch (Exception ex)
            {
                PublicCode.WriteErrorLog(ex.Message, ModulName, "GetReminderLogData");
                throw new Exception(ex.Message);
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }

        private void OpenConnection()
        {
            LowDA.ConnString = _ConnectionString;
            string Result = LowDA.OpenConnection();

            if (Result.Length != 0)
            {
                PublicCode.WriteErrorLog(Result, ModulName, "OpenConnection");
            }
        }

        #endregion
    }
}
