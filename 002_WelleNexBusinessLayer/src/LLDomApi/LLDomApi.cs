/*
 * Adds a block of down-payment footer lines to a List & Label report project through its DOM API.
 * The constructor only creates the ListLabel instance and its ProjectList and stores the file
 * path; Anzahlung then opens that file read-write, looks up the report container "Artikelliste"
 * and takes its first sub-item as the table. If the table footer has no line named "Anzahlung"
 * yet, three lines are inserted directly after the first footer line that has a text field
 * containing exactly "BruttoSumme". The project is then saved, and it is closed even when an error
 * occurs.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using System.ComponentModel;
using SD = System.Drawing;
using SP = System.IO;
using combit.ListLabel18.Dom;

namespace WelleNex.BusinessLayer.LLDomApi
{
    /// <summary>
    /// Each call to Anzahlung works on the same ListLabel instance and project list, and opens and
    /// closes the file passed to the constructor again.
    /// </summary>
    public class LLDomApi
    {
        /// <summary>
        /// Memeber ListLabel Object
        /// </summary>
        private readonly combit.ListLabel18.ListLabel LL;

        /// <summary>
        /// Member Dom Project List
        /// </summary>
        private readonly combit.ListLabel18.Dom.ProjectList proj;

        /// <summary>
        /// Member Listenname
        /// </summary>
        private readonly string _LLFile;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="pLLFile"></param>
        public LLDomApi(string pLLFile)
        {

            LL = new combit.ListLabel18.ListLabel();
            // The ProjectList is bound to the ListLabel instance, so that instance has to be
            // created first.
            proj = new combit.ListLabel18.Dom.ProjectList(LL);
            LL.LicensingInfo = "YOUR_LICENSING_INFO";

            // Only the path is kept here; the file is not read until Anzahlung opens it.
            _LLFile = pLLFile;
        }

        #region Anzahlung
        /// <summary>
        /// Block Anzahung
        /// </summary>
        public void Anzahlung()
        {
            // Report Container
            ObjectReportContainer cont = null;

            // Tabelle im Report Container
            SubItemTable tbl = null;

            // The open happens before the try, so the finally block calls Close only after the
            // open has succeeded.
            proj.Open(_LLFile, LlDomFileMode.Open, LlDomAccessMode.ReadWrite, true);
            try
            {

            // das Object "Artikelliste" holen
            cont = (ObjectReportContainer)proj.Objects["Artikelliste"];

            // falls das Object "Artikelliste" gefunden wird
            if (cont != null)
            {
                // This try covers both a missing first sub-item and a sub-item that is not a
                // table; either one is wrapped in a single exception.
                try
                {
                    // erste table holen
                    tbl = (SubItemTable)cont.SubItems[0];
                }
                catch (Exception ex)
                {
                    // ausgeben
                    throw new Exception("Fehler in 'tabelle'", ex);
                }
            }
            else
                throw new Exception("Das Objekt 'Artikelliste' wurde nicht gefunden");

            // Fusszeile holen
            CollectionTableLinesFooter footer = tbl.Lines.Footer;
            
            #region Fusszeile Editieren
            // The flag carries the "inserted" result out of the inner field loop so that the outer
            // row loop can stop as well.
            bool exit_loop_flag = false;
            int i = 0;
            bool Pos_anzahung_flag = false;

            // exsitiert schon eine Zeile Anzahlung
            foreach (TableLineFooter row in footer)
            {
                // Exact, case-sensitive name match; because of this check a second run leaves the
                // footer unchanged instead of adding the block again.
                if (row.Name.Equals("Anzahlung"))
                    Pos_anzahung_flag = true;
            }

            // PosAnzahung existiert noch nicht dann fügen wir sie ein
            if(!Pos_anzahung_flag)
            {

                foreach (TableLineFooter row in footer)
                {
                    // i is incremented before the row's fields are scanned, so for the row at
                    // zero-based index k it holds k+1. For example, a BruttoSumme row at index 2
                    // gives i = 3, and the new lines are inserted at 3, 4 and 5, right below it.
                    i++;

                    // über alle Spalten / Fields gehen
                    foreach (TableFieldBase fb in row.Fields)
                    {
                        TableFieldText ftxt = fb as TableFieldText;

                        if (ftxt != null)
                        {
                            
                            // Only a field whose contents are exactly the formula BruttoSumme
                            // counts as a match; any longer expression that uses it does not.
                            if (ftxt.Contents.Equals("BruttoSumme"))
                            {
                                try
                                {
                                    TableLineFooter lf_new = new TableLineFooter(footer, (i ));
                                    lf_new.Name = "AnzahlungTitel";
                                    lf_new.ReservedSpace.Top = "3000";
                                    lf_new.ReservedSpace.Bottom = "1000";
                                    lf_new.DefaultFont.SetFont(new System.Drawing.Font("Arial", 12, FontStyle.Bold));
                                    // In the formula strings, quoted text such as "Bisher
                                    // erhaltene Zahlungen" is a literal and unquoted names such as
                                    // AnzahlungWert are report variables. This title line and the
                                    // "AnzahlungOffen" line are printed only when AnzahlungWert is
                                    // not empty, while the middle "Anzahlung" line has no
                                    // condition.
                                    lf_new.Condition = "AnzahlungWert<>\"\"";

                                    TableFieldText ft_new = lf_new.Fields.AddNewText();
                                    ft_new.Contents = "\"Bisher erhaltene Zahlungen\"";
                                    ft_new.Width = "80000";
                                    ft_new.Frame.Left.Space = "0";

                                    TableLineFooter lp2 = new TableLineFooter(footer, (i + 1));
                                    lp2.Name = "Anzahlung";

                                    TableFieldText ftatxt = lp2.Fields.AddNewText();
                                    ftatxt.Contents = "AnzahlungText";
                                    ftatxt.Width = "80000";

                                    TableFieldText ft_m1 = lp2.Fields.AddNewText();
                                    ft_m1.Contents = "AnzahlungWert";
                                    ft_m1.Width = "25000";
                                    ft_m1.AlignmentHorizontal.Alignment = "2";


                                    TableLineFooter lp3 = new TableLineFooter(footer, (i + 2));
                                    lp3.Name = "AnzahlungOffen";
                                    lp3.DefaultFont.SetFont(new System.Drawing.Font("Arial", 12, FontStyle.Bold));
                                    lp3.Condition = "AnzahlungWert<>\"\"";
                                    lp3.ReservedSpace.Bottom = "3000";

                                    TableFieldText ftb3 = lp3.Fields.AddNewText();
                                    ftb3.Contents = "\"Offener Betrag\"";
                                    ftb3.Width = "80000";
                                    ftb3.Frame.Default = "false";
                                    ftb3.Frame.Top.Line.Visible = "true";
                                    ftb3.Frame.Bottom.Line.Visible = "false";
                                    ftb3.Frame.Left.Line.Visible = "false";
                                    ftb3.Frame.Right.Line.Visible = "false";
                                    ftb3.Frame.Left.Space = "1000";

                                    TableFieldText ft_m3 = lp3.Fields.AddNewText();
                                    // Shows the open amount followed by a space and the currency
                                    // variable Waehrung.
                                    ft_m3.Contents = "AnzahlungOffen + \" \" + Waehrung";
                                    ft_m3.Width = "25000";
                                    ft_m3.AlignmentHorizontal.Alignment = "2";
                                    ft_m3.Frame.Default = "false";
                                    ft_m3.Frame.Top.Line.Visible = "true";
                                    ft_m3.Frame.Bottom.Line.Visible = "false";
                                    ft_m3.Frame.Left.Line.Visible = "false";
                                    ft_m3.Frame.Right.Line.Visible = "false";
                                    ft_m3.Frame.Right.Space = "1000";
                                }
                                catch (Exception ex)
                                {
                                    throw ex;
                                }
                                
                                //exit
                                exit_loop_flag = true;
                            }
                        }


                        // The footer has just been changed, so both loops stop here rather than
                        // keep enumerating it.
                        if (exit_loop_flag)
                        {
                            break;
                        }
                    }

                    if (exit_loop_flag)
                    {
                        break;
                    }
                }
                #endregion
            }
            // Runs even when no line was inserted, either because "Anzahlung" already existed or
            // because no BruttoSumme field was found.
            proj.Save(_LLFile);
            }
            finally
            {
                proj.Close();
            }
        }
        #endregion
    }
}
