/*
 * Stores and reads reminder-style status notes attached to business documents, each row tied to a
 * document by its ID plus a DocumentFlag type, and also looks up or changes the documents those
 * notes refer to. Every database method follows the same pattern on the inherited LowDA: open the
 * connection, optionally begin a transaction, run one formatted SQL string, commit, and close the
 * connection in finally. Failures are passed to Handler.HandleException rather than thrown, so
 * callers get an empty list, null or no effect instead of an exception. Read queries turn their
 * rows into DocumentStatus objects through the shared TableToObjects mapper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.ExceptionHandler;

using Invoice = WelleNex.BusinessLayer.Invoice;
using Order = WelleNex.BusinessLayer.DokumentBestellung;
using CreditNote = WelleNex.BusinessLayer.DokumentGutschrift;
using DeliveryNote = WelleNex.BusinessLayer.DokumentLieferschein;
using Offer = WelleNex.BusinessLayer.DokumenteAngebot;
using Contract = WelleNex.BusinessLayer.DokumenteAuftrag;

namespace WelleNex.BusinessLayer.DocumentStatus
{
    /// <summary>
    /// Data access for the DocumentStatus table; the database string given to the constructor goes
    /// to BaseManager, which provides LowDA.
    /// </summary>
    public class DocumentStatusAccess : BaseManager
    {
        public DocumentStatusAccess(string database) : base(database) { }

        /// <summary>
        /// Inserts one status row inside a transaction; the new row's ID is not read back into the
        /// status object.
        /// </summary>
        public void Save(DocumentStatus status) {
            string cmd = String.Empty;

            try {
                LowDA.OpenConnection();
                LowDA.BeginTrans();

                // ID is left out of the column list, so the database assigns it; a later Update or
                // Delete needs an ID obtained from one of the Get methods.
                cmd = "insert into DocumentStatus (DocumentID,DocumentType,Comment,CreateTime,RememberMe,RememberDate)" +
                    " values ({0},{1},'{2}',{3},{4},{5})";
                // Only Comment is quoted and passed through CleanSql; the dates are written in the
                // form produced by ToSQLDateLong. RememberMe is inserted by String.Format as the
                // text True or False.
                cmd = String.Format(cmd, status.DocumentID, ((int)status.DocumentType), status.Comment.CleanSql(), status.CreateTime.ToSQLDateLong(), status.RememberMe, status.RememberDate.ToSQLDateLong());
                LowDA.InsertTransactionData(cmd);

                LowDA.CommitTrans();
            } catch (Exception ex) {
                // Rollback undoes the open transaction so a failed insert leaves no partial write
                // before the error is reported.
                LowDA.Rollback();
                Handler.HandleException("Exception on DocumentStatusAccess->Save(DocumentStatus)", ex, false);
                
            } finally {
                LowDA.CloseConnection();
            }
        }

        /// <summary>
        /// Returns every status note for one document, newest first; the list stays empty when
        /// there are no rows or the query fails.
        /// </summary>
        public List<DocumentStatus> Get(int documentID, DocumentFlag type) {
            List<DocumentStatus> list = new List<DocumentStatus>();
            string cmd = String.Empty;

            try {
                LowDA.OpenConnection();

                cmd = "select * from DocumentStatus where DocumentID={0} AND DocumentType={1} order by CreateTime desc";
                cmd = String.Format(cmd, documentID, ((int)type));
                DataTable table = LowDA.GetDataTable(cmd);

                list = TableToObjects(table);

            } catch (Exception ex) {
                Handler.HandleException("Exception on DocumentStatusAccess->Get(int,DocumentFlag)", ex, false);
                
            } finally {
                LowDA.CloseConnection();
            }

            return list;
        }

        /// <summary>
        /// Returns all notes of one document type, newest first. DocumentFlag.None drops the where
        /// clause and returns every row in the table.
        /// </summary>
        public List<DocumentStatus> Get(DocumentFlag type) {
            List<DocumentStatus> list = new List<DocumentStatus>();
            string cmd = String.Empty;

            try
            {
                LowDA.OpenConnection();

                cmd = "select * from DocumentStatus{0} order by CreateTime desc";
                // For example, None yields "select * from DocumentStatus order by CreateTime
                // desc", and a type whose int value is 3 inserts " where DocumentType=3" before
                // the order clause.
                cmd = String.Format(cmd, (type == DocumentFlag.None) ? String.Empty : String.Format(" where DocumentType={0}", ((int)type)));
                DataTable table = LowDA.GetDataTable(cmd);
                
                list = TableToObjects(table);
            }
            catch (Exception ex)
            {
                Handler.HandleException("Exception on DocumentStatusAccess->Get(DocumentFlag)", ex, false);
                
            }
            finally
            {
                LowDA.CloseConnection();
            }

            return list;
        }

        /// <summary>
        /// Looks up a single note by its primary key and returns null when no row matches or the
        /// query fails.
        /// </summary>
        public DocumentStatus Get(int id) {
            DocumentStatus status = null;
            string cmd = String.Empty;

            try {
                LowDA.OpenConnection();

                cmd = "select * from DocumentStatus where ID={0}";
                cmd = String.Format(cmd, id);
                DataTable table = LowDA.GetDataTable(cmd);
                List<DocumentStatus> list = TableToObjects(table);

                // The null check covers the mapper's result; the Count test avoids indexing an
                // empty list when the ID does not exist.
                if (list != null) {
                    if (list.Count > 0) status = list[0];
                }
            } catch (Exception ex) {
                Handler.HandleException("Exception on DocumentStatusAccess->Get(int)", ex, false);
            } finally {
                LowDA.CloseConnection();
            }

            return status;
        }

        /// <summary>
        /// Runs the delete without a transaction; deleting an ID that does not exist affects no
        /// rows and raises no error here.
        /// </summary>
        public void Delete(int id) {
            string cmd = String.Empty;

            try {
                LowDA.OpenConnection();

                cmd = "delete from DocumentStatus where ID={0}";
                cmd = String.Format(cmd, id);
                LowDA.ExecuteNonQuery(cmd);
            } catch (Exception ex) {
                Handler.HandleException("Exception on DocumentStatusAccess->Delete(int)", ex, false);
            } finally {
                LowDA.CloseConnection();
            }
        }

        /// <summary>
        /// Rewrites every column of the row whose ID equals status.ID, so the object should come
        /// from one of the Get methods; an unknown ID changes nothing.
        /// </summary>
        public void Update(DocumentStatus status) {
            string cmd = String.Empty;

            try {
                LowDA.OpenConnection();
                LowDA.BeginTrans();

                cmd = "update DocumentStatus set DocumentID={0},DocumentType={1},Comment='{2}',CreateTime={3},RememberMe={4},RememberDate={5} where ID={6}";
                cmd = String.Format(cmd, status.DocumentID, ((int)status.DocumentType), status.Comment.CleanSql(), status.CreateTime.ToSQLDateLong(), status.RememberMe, status.RememberDate.ToSQLDateLong(), status.ID);
                LowDA.ExecuteTransactionNonQuery(cmd);

                LowDA.CommitTrans();
            } catch (Exception ex) {
                LowDA.Rollback();
                Handler.HandleException("Exception on DocumentStatusAccess.Update(DocumentStatus)", ex, false);
                
            } finally {
                LowDA.CloseConnection();
            }
        }

        /// <summary>
        /// Returns notes flagged for reminding whose remember date has passed, latest date first.
        /// Unlike the other reads it returns null, not an empty list, if the query fails.
        /// </summary>
        public List<DocumentStatus> StatusRemembers() {
            List<DocumentStatus> list = null;
            string cmd = String.Empty;

            try {
                LowDA.OpenConnection();

                // True and the #-delimited date literal follow Access SQL syntax, so the query
                // text depends on that dialect.
                cmd = "select * from DocumentStatus where RememberMe=True AND RememberDate <#{0}# order by RememberDate desc";
                // The cutoff is the moment one day from now, formatted with ToSQLDateShort; the
                // strict "<" then takes reminders dated before that cutoff, so ones due today and
                // overdue ones are included.
                cmd = String.Format(cmd, DateTime.Now.AddDays(1).ToSQLDateShort());

                DataTable table = LowDA.GetDataTable(cmd);
                list = TableToObjects(table);
            } catch (Exception ex) {
                Handler.HandleException("Excption on DocumentStatusAccess->StatusRemembers()", ex, false);
            } finally {
                LowDA.CloseConnection();
            }

            return list;
        }

        /// <summary>
        /// Loads the full document a note points to by choosing the matching access class for the
        /// type. Each branch builds its own access object on CommonCode.FullPathDataSource rather
        /// than on this instance's database.
        /// </summary>
        public Document.Document GetDocument(int documentID, DocumentFlag type)
        {
            Document.Document doc = null;
            try
            {
                switch (type)
                {
                    case DocumentFlag.Invoice:
                        Invoice.InvoiceAccess inv = new Invoice.InvoiceAccess(CommonCode.FullPathDataSource);
                        doc = inv.GetInvoiceByID(documentID);
                        break;
                    case DocumentFlag.Contract:
                        Contract.ContractAccess contract = new Contract.ContractAccess(CommonCode.FullPathDataSource);
                        doc = contract.GetContractById(documentID);
                        break;
                    case DocumentFlag.CreditNote:
                        CreditNote.CreditNoteAccess cn = new CreditNote.CreditNoteAccess(CommonCode.FullPathDataSource);
                        doc = cn.GetCreditNoteById(documentID);
                        break;
                    case DocumentFlag.DeliveryNote:
                        DeliveryNote.DeliveryNoteAccess dn = new DeliveryNote.DeliveryNoteAccess(CommonCode.FullPathDataSource);
                        doc = dn.GetDeliveryNoteById(documentID);
                        break;
                    case DocumentFlag.Offer:
                        Offer.OfferAccess offer = new Offer.OfferAccess(CommonCode.FullPathDataSource);
                        doc = offer.GetOfferByID(documentID);
                        break;
                    case DocumentFlag.Order:
                        Order.OrderAccess order = new Order.OrderAccess(CommonCode.FullPathDataSource);
                        doc = order.GetOrderById(documentID);
                        break;
                    // None or any unlisted flag leaves doc null.
                    default:
                        break;
                }
            }
            catch
            {

            }
            return doc;
        }

        /// <summary>
        /// Writes a new status value into the document's own table. The table and column name are
        /// picked per type and put into one shared update template.
        /// </summary>
        public void UpdateDocumentStatus(int documentID, DocumentFlag type, DocumentStatusFlag status)
        {
            string cmd = "update {0} set {1}={2} where ID={3}";
            string execCmd = null;
            switch (type)
            {
                case DocumentFlag.Contract:
                    execCmd = string.Format(cmd, "DokumentAuftrag", "Status", (int)status, documentID);
                    break;
                case DocumentFlag.CreditNote:
                    execCmd = string.Format(cmd, "DokumentGutschrift", "Status", (int)status, documentID);
                    break;
                case DocumentFlag.DeliveryNote:
                    execCmd = string.Format(cmd, "DokumentLieferschein", "Status", (int)status, documentID);
                    break;
                case DocumentFlag.Offer:
                    // Offers use the table Offers and the column Stat, unlike the other document
                    // tables, which share the column name Status.
                    execCmd = string.Format(cmd, "Offers", "Stat", (int)status, documentID);
                    break;
                case DocumentFlag.Order:
                    execCmd = string.Format(cmd, "DokumentBestellung", "Status", (int)status, documentID);
                    break;
                // Invoice and any other unlisted type leave execCmd null, so the method returns
                // without touching the database.
                default:
                    break;
            }

            if (execCmd != null)
            {
                try
                {
                    LowDA.OpenConnection();
                    LowDA.BeginTrans();

                    LowDA.ExecuteTransactionNonQuery(execCmd);

                    LowDA.CommitTrans();
                }
                catch (Exception ex)
                {
                    LowDA.Rollback();
                    Handler.HandleException("Exception on UpdateDocumentStatus(int, DocumentFlag, DocumentStatusFlag)", ex, false);
                }
                finally
                {
                    LowDA.CloseConnection();
                }
            }
        }

        /// <summary>
        /// Maps each row to a DocumentStatus by direct casts; a DBNull or a column of another type
        /// makes a cast throw. The rethrow sends the error to the calling method's catch, which
        /// reports it and returns its default result.
        /// </summary>
        private List<DocumentStatus> TableToObjects(DataTable table) {
            List<DocumentStatus> list = new List<DocumentStatus>();

            try {
                foreach (DataRow row in table.Rows) {
                    DocumentStatus obj = new DocumentStatus();

                    obj.ID = (int)row["ID"];
                    obj.Comment = (string)row["Comment"];
                    obj.CreateTime = (DateTime)row["CreateTime"];
                    obj.DocumentID = (int)row["DocumentID"];
                    // The stored integer is cast straight to DocumentFlag without checking that it
                    // is a defined member.
                    obj.DocumentType = ((DocumentFlag)row["DocumentType"]);
                    obj.RememberDate = (DateTime)row["RememberDate"];
                    obj.RememberMe = (bool)row["RememberMe"];

                    list.Add(obj);
                }
            } catch (Exception ex) {
                throw ex;
            }

            return list;
        }
    }
}
