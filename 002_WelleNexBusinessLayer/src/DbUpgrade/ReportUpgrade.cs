/*
 * Rewrites report project files through the combit.ListLabel18 DOM and, in MigrateTo2012, also as
 * raw text after saving. add_reminder_layer opens a project and, when it has no layer named
 * "Mahnung", adds that layer and calls create_reminder_subject and create_reminder_table to build
 * objects on it. MigrateTo2012 first empties the [UsedIdentifiers] section with
 * ClearUsedIndetifiers. It then opens the project, renames identifiers in texts, RTF objects,
 * table lines and sum variables using the old/new pairs from Migration2012Values, saves and
 * closes, and edits the saved file with plain string replacements. SearchAndReplace,
 * SearchAndReplaceRTF and SearchAndReplaceText share that pair list: the first skips quoted
 * literals, the second only touches text between two RTF escapes, and the third applies every pair
 * in list order. Both public entry points save and close the project in a finally block, so edits
 * made before an exception are still written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using combit.ListLabel18;
using combit.ListLabel18.Dom;

namespace WelleNex.BusinessLayer.DbUpgrade
{
    /// <summary>
    /// Has no fields and keeps no state between calls; every method works only on the ProjectList
    /// or file path passed to it.
    /// </summary>
    public static class ReportUpgrade
    {
        /// <summary>
        /// Creates the reminder subject.
        /// </summary>
        /// <param name="proj">The project.</param>
        /// <param name="layer_id">The layer id.</param>
        /// <returns></returns>
        public static bool create_reminder_subject(ProjectList proj, int layer_id)
        {
            bool s_exists = false;
            int i = 0;
            object o;
            // Scans every object. A text object named "Mahnbetreff" makes the method return false
            // at once. That early return also skips the three condition updates further down, so a
            // second call on the same project changes nothing.
            for (i = 0; i < proj.Objects.Count; i++)
            {
                o = proj.Objects[i];
                if (o is ObjectText)
                {
                    if (((ObjectText)o).Name == "Mahnbetreff") return false;

                }

                }
            if (!s_exists)
            {
                // The new text object is attached to proj.Objects through its constructor
                // argument. Position values are strings in the DOM's own units. The table from
                // create_reminder_table starts at top 115000, which is this box's top plus its
                // height (100000 + 15000).
                ObjectText s = new ObjectText(proj.Objects);
                s.Name = "Mahnbetreff";
                s.Position.Left = "18000";
                s.Position.Top = "100000";
                s.Position.Width = "160000";
                s.Position.Height = "15000";
                // With this condition the box prints only when DokumentTyp.Mahnung is true. The
                // loops below give "Artikelliste", "Dokument-Nummer" and "Rechnungsnummer" the
                // negated condition, so a document shows either this box or those objects.
                s.Condition = "DokumentTyp.Mahnung";
                s.Filling.Style = "0";
                // -1 leaves LayerId at whatever the DOM gave the new object; add_reminder_layer
                // passes the id it parsed from the new layer.
                if (layer_id > -1) s.LayerId = layer_id;
                //Bold 
                Paragraph m = new Paragraph(s.Paragraphs);
                // Two paragraphs with the same font settings: bold, size 11, Font.Default "False".
                // The first shows the Mahnung.Betreff field; the second joins Betreff, the quoted
                // literal " vom " and Mahnung.Rechnungsdatum in one formula.
                m.Contents = "Mahnung.Betreff";
                m.Font.Bold = "True";
                m.Font.Default = "False";
                m.Font.Size = "11";

                Paragraph mi = new Paragraph(s.Paragraphs);
                mi.Contents = "Betreff + \" vom \" + Mahnung.Rechnungsdatum";
                mi.Font.Bold = "True";
                mi.Font.Default = "False";
                mi.Font.Size = "11";
            }
            // Every report container named "Artikelliste" gets the negated condition, overwriting
            // any condition it had.
            for (i = 0; i < proj.Objects.Count; i++)
            {
                o = proj.Objects[i];
                if (o is ObjectReportContainer)
                {
                    if (((ObjectReportContainer)o).Name == "Artikelliste")
                    {
                        ((ObjectReportContainer)o).Condition = "not DokumentTyp.Mahnung";
                    }

                }
            }
            // The same overwrite applies to text objects named "Dokument-Nummer" here and
            // "Rechnungsnummer" in the next loop. Count is read again on each pass, and nothing is
            // removed while these loops run.
            for (i = 0; i < proj.Objects.Count; i++)
            {
                o = proj.Objects[i];
                if (o is ObjectText)
                {
                    if (((ObjectText)o).Name == "Dokument-Nummer")
                    {
                        ((ObjectText)o).Condition = "not DokumentTyp.Mahnung";
                    }

                }
            }
            for (i = 0; i < proj.Objects.Count; i++)
            {
                o = proj.Objects[i];
                if (o is ObjectText)
                {
                    if (((ObjectText)o).Name == "Rechnungsnummer")
                    {
                        ((ObjectText)o).Condition = "not DokumentTyp.Mahnung";
                    }

                }
            }
            
            //OK
            return true;
        }

        /// <summary>
        /// Creates the reminder table.
        /// </summary>
        /// <returns></returns>
        public static bool create_reminder_table(ProjectList proj, int layer_id)
        {
            bool s_exists = false;
            // Any report container already named "Mahnung" makes the method return false without
            // touching it, so an existing table is never rebuilt here. add_reminder_layer removes
            // such an object before calling this method.
            for (int i = 0; i < proj.Objects.Count; i++)
            {
                object o = proj.Objects[i];
                if (o is ObjectReportContainer)
                {
                    if (((ObjectReportContainer)o).Name == "Mahnung")
                    {
                        return false;
                    }

                }
            }

            if (!s_exists)
            {
                // Create a new object
                ObjectReportContainer reportContainer = new
                ObjectReportContainer(proj.Objects);

                // Left 18000 matches the subject box. Top 115000 is where the subject box ends
                // (100000 + 15000). Width 176000 is also the width given to each single-field
                // header and footer line below.
                reportContainer.Name = "Mahnung";
                reportContainer.Position.Left = "18000";
                reportContainer.Position.Top = "115000";
                reportContainer.Position.Width = "176000";
                reportContainer.Position.Height = "145000";
                reportContainer.DefaultFont.Default = "False";
                reportContainer.DefaultFont.Size = "11";
                // The same condition as the subject box, so the whole table prints only for
                // DokumentTyp.Mahnung.
                reportContainer.Condition = "DokumentTyp.Mahnung";
                reportContainer.Filling.Style = "0";
                if (layer_id > -1) reportContainer.LayerId = layer_id;
                // Add a new SubItem object to this report container
                SubItemTable subItemTable =
                new SubItemTable(reportContainer.SubItems);
                // All four default frame lines of the table are hidden. The RTF fields that
                // MigrateTo2012 creates switch off their own frame lines in the same way.
                subItemTable.DefaultFrame.Top.Line.Visible = "False";
                subItemTable.DefaultFrame.Right.Line.Visible = "False";
                subItemTable.DefaultFrame.Bottom.Line.Visible = "False";
                subItemTable.DefaultFrame.Left.Line.Visible = "False";
                // Create a table header
                TableLineHeader tableHeaderVortext =
                new TableLineHeader(subItemTable.Lines.Header);
                // Header line "Vortext" holds one RTF field spanning the full 176000. Its
                // «Vortext» contents match what MigrateTo2012 writes when it converts a ShortText
                // text field.
                tableHeaderVortext.Name = "Vortext";
                // The same bottom reserve of 5000 is set on the "Offener Betrag" and "Offene
                // Forderung" footer lines; no other line here sets one.
                tableHeaderVortext.ReservedSpace.Bottom = "5000";
                // Add a Rtf data field to this header line object
                TableFieldRtf th1_RtfField =
                new TableFieldRtf(tableHeaderVortext.Fields);
                th1_RtfField.Contents = "«Vortext»";
                th1_RtfField.Width = "176000";
                th1_RtfField.Filling.Style = "0";

                 TableLineHeader tableHeaderBisherigeZahlungen =
                new TableLineHeader(subItemTable.Lines.Header);
                tableHeaderBisherigeZahlungen.Name = "Bisherige Zahlungen";
                // Cond(Mahnung.SummeEingaenge = "", False, True) is False when
                // Mahnung.SummeEingaenge is empty, so this heading line prints only when that
                // field has a value.
                tableHeaderBisherigeZahlungen.Condition = "Cond(Mahnung.SummeEingaenge = \"\",False,True)";
                TableFieldText th1_bisherige_zahlungen_txtF =
                new TableFieldText(tableHeaderBisherigeZahlungen.Fields);
                // Contents are formulas. The escaped quotes make "Bisherige Zahlungen" a string
                // literal instead of a field name, and the same holds for every label field below.
                th1_bisherige_zahlungen_txtF.Contents = "\"Bisherige Zahlungen\"";
                th1_bisherige_zahlungen_txtF.Width = "176000";
                th1_bisherige_zahlungen_txtF.Filling.Style = "0";

                // One data line named like the header above. It has two fields,
                // Mahnung.EingangsDatum and Mahnung.EingangsBetrag, and neither has a width set.
                // The amount field gets alignment "2", like every amount field in the footers.
                TableLineData data1_bisherige_zahlungen_DataLine =
                new TableLineData(subItemTable.Lines.Data);
                data1_bisherige_zahlungen_DataLine.Name = "Bisherige Zahlungen";

                TableFieldText data1_bisherige_zahlungen_txtEF =
                new TableFieldText(data1_bisherige_zahlungen_DataLine.Fields);
                data1_bisherige_zahlungen_txtEF.Contents = "Mahnung.EingangsDatum";
                data1_bisherige_zahlungen_txtEF.Filling.Style = "0";
                TableFieldText data1_bisherige_zahlungen_txtBF =
                new TableFieldText(data1_bisherige_zahlungen_DataLine.Fields);
                data1_bisherige_zahlungen_txtBF.Contents = "Mahnung.EingangsBetrag";
                data1_bisherige_zahlungen_txtBF.Filling.Style = "0";
                data1_bisherige_zahlungen_txtBF.AlignmentHorizontal.Alignment = "2";
              
                //Footer
                TableLineFooter tableFooterRechnungsbetrag =
                new TableLineFooter(subItemTable.Lines.Footer);
                // Each amount footer line follows one pattern: left reserve 100000, a 46000-wide
                // label literal, then a value field built as Waehrung + " " + a Mahnung field.
                // That takes 100000 + 46000 = 146000 of the container's 176000 before the value
                // field, which has no width of its own.
                tableFooterRechnungsbetrag.Name = "Rechnungsbetrag";
                tableFooterRechnungsbetrag.ReservedSpace.Left = "100000";
                TableFieldText footr_rechnungsabetrag_txtF =
                new TableFieldText(tableFooterRechnungsbetrag.Fields);
                footr_rechnungsabetrag_txtF.Contents = "\"Rechnungsbetrag\"";
                footr_rechnungsabetrag_txtF.Width = "46000";
                footr_rechnungsabetrag_txtF.Filling.Style = "0";
                TableFieldText footer_rechnungsabetrag_txtF =
                new TableFieldText(tableFooterRechnungsbetrag.Fields);
                footer_rechnungsabetrag_txtF.Contents = "Waehrung + \" \" + Mahnung.Rechnungsbetrag";
                footer_rechnungsabetrag_txtF.Filling.Style = "0";
                footer_rechnungsabetrag_txtF.AlignmentHorizontal.Alignment = "2";


                // Amount line for Mahnung.SummeEingaenge, using the same layout as
                // "Rechnungsbetrag".
                TableLineFooter tableFooterEingang =
                new TableLineFooter(subItemTable.Lines.Footer);
                tableFooterEingang.Name = "Summe Eingänge";
                tableFooterEingang.ReservedSpace.Left = "100000";
                TableFieldText footer_bisherige_zahlungen_txtF =
                new TableFieldText(tableFooterEingang.Fields);
                footer_bisherige_zahlungen_txtF.Contents = "\"Summe Eingänge\"";
                footer_bisherige_zahlungen_txtF.Width = "46000";
                footer_bisherige_zahlungen_txtF.Filling.Style = "0";
                TableFieldText footr_bisherige_zahlungen_txtF =
                new TableFieldText(tableFooterEingang.Fields);
                footr_bisherige_zahlungen_txtF.Contents = "Waehrung + \" \" + Mahnung.SummeEingaenge";
                footr_bisherige_zahlungen_txtF.Filling.Style = "0";
                footr_bisherige_zahlungen_txtF.AlignmentHorizontal.Alignment = "2";

                // Amount line for Mahnung.OffenerBetrag. Unlike the two lines before it, it also
                // reserves 5000 at the bottom.
                TableLineFooter tableFooterOffenerbetrag =
                new TableLineFooter(subItemTable.Lines.Footer);
                tableFooterOffenerbetrag.Name = "Offener Betrag";
                tableFooterOffenerbetrag.ReservedSpace.Left = "100000";
                tableFooterOffenerbetrag.ReservedSpace.Bottom = "5000";
                TableFieldText footr_offener_betrag_txtF =
                new TableFieldText(tableFooterOffenerbetrag.Fields);
                footr_offener_betrag_txtF.Contents = "\"Offener Betrag\"";
                footr_offener_betrag_txtF.Width = "46000";
                footr_offener_betrag_txtF.Filling.Style = "0";
                TableFieldText footer_offener_betrag_txtF =
                new TableFieldText(tableFooterOffenerbetrag.Fields);
                footer_offener_betrag_txtF.Contents = "Waehrung + \" \" + Mahnung.OffenerBetrag";
                footer_offener_betrag_txtF.Filling.Style = "0";
                footer_offener_betrag_txtF.AlignmentHorizontal.Alignment = "2";


                //FFussteile Offene Forderung
                TableLineFooter tableFooterMahnspesen =
                new TableLineFooter(subItemTable.Lines.Footer);
                // Amount line for Mahnung.Mahnspesen, laid out like the lines above without a
                // bottom reserve.
                tableFooterMahnspesen.Name = "Mahnspesen";
                tableFooterMahnspesen.ReservedSpace.Left = "100000";
                TableFieldText footer_mahnspesen_txtF =
                new TableFieldText(tableFooterMahnspesen.Fields);
                footer_mahnspesen_txtF.Contents = "\"Mahnspesen\"";
                footer_mahnspesen_txtF.Width = "46000";
                footer_mahnspesen_txtF.Filling.Style = "0";
                TableFieldText footer_mahnspesen1_txtF =
                new TableFieldText(tableFooterMahnspesen.Fields);
                footer_mahnspesen1_txtF.Contents = "Waehrung + \" \" + Mahnung.Mahnspesen";
                footer_mahnspesen1_txtF.Filling.Style = "0";
                footer_mahnspesen1_txtF.AlignmentHorizontal.Alignment = "2";


                // Amount line for Mahnung.Verzugszinsen.
                TableLineFooter tableFooterVerzugszinsen =
                new TableLineFooter(subItemTable.Lines.Footer);
                tableFooterVerzugszinsen.Name = "Verzugszinsen";
                tableFooterVerzugszinsen.ReservedSpace.Left = "100000";
                TableFieldText footer_verzugszinsen_txtF =
                new TableFieldText(tableFooterVerzugszinsen.Fields);
                footer_verzugszinsen_txtF.Contents = "\"Verzugszinsen\"";
                footer_verzugszinsen_txtF.Width = "46000";
                footer_verzugszinsen_txtF.Filling.Style = "0";
                TableFieldText footer_verzugszinsen1_txtF =
                new TableFieldText(tableFooterVerzugszinsen.Fields);
                footer_verzugszinsen1_txtF.Contents = "Waehrung + \" \" + Mahnung.Verzugszinsen";
                footer_verzugszinsen1_txtF.Filling.Style = "0";
                footer_verzugszinsen1_txtF.AlignmentHorizontal.Alignment = "2";

                //Offene Forderung
                TableLineFooter tableFooterOffeneForderung =
                new TableLineFooter(subItemTable.Lines.Footer);
                // Amount line for Mahnung.OffeneForderung, again with a bottom reserve of 5000.
                tableFooterOffeneForderung.Name = "Offene Forderung";
                tableFooterOffeneForderung.ReservedSpace.Left = "100000";
                tableFooterOffeneForderung.ReservedSpace.Bottom = "5000";
                TableFieldText footer_offene_forderung_txtF =
                new TableFieldText(tableFooterOffeneForderung.Fields);
                footer_offene_forderung_txtF.Contents = "\"Offene Forderung\"";
                footer_offene_forderung_txtF.Width = "46000";
                footer_offene_forderung_txtF.Filling.Style = "0";
                TableFieldText footer_offene_forderung1_txtF =
                new TableFieldText(tableFooterOffeneForderung.Fields);
                footer_offene_forderung1_txtF.Contents = "Waehrung + \" \" + Mahnung.OffeneForderung";
                footer_offene_forderung1_txtF.Filling.Style = "0";
                footer_offene_forderung1_txtF.AlignmentHorizontal.Alignment = "2";

                TableLineFooter tableFooterFaelligkeitsdatum =
                new TableLineFooter(subItemTable.Lines.Footer);
                tableFooterFaelligkeitsdatum.Name = "Fälligkeitsdatum";
                // Prints only when FaelligkeitsDatum is not empty. Its single full-width field
                // prefixes the literal "Fällig am: " to the date.
                tableFooterFaelligkeitsdatum.Condition = "FaelligkeitsDatum<>\"\"";

                TableFieldText footer_zeigefaelligkeits_txtF =
                new TableFieldText(tableFooterFaelligkeitsdatum.Fields);
                footer_zeigefaelligkeits_txtF.Contents = "\"Fällig am: \" + FaelligkeitsDatum";
                footer_zeigefaelligkeits_txtF.Width = "176000";
                footer_zeigefaelligkeits_txtF.Filling.Style = "0";

                // The last footer is an RTF field with the «Zahlungsbedingungen» marker. It is the
                // same field MigrateTo2012 puts in place of a PayConditions text field.
                TableLineFooter tableFooterZahlungsbedingungen =
                new TableLineFooter(subItemTable.Lines.Footer);
                tableFooterZahlungsbedingungen.Name = "Zahlungsbedingungen";

                TableFieldRtf footer_pay_txtR =
                new TableFieldRtf(tableFooterZahlungsbedingungen.Fields);
                footer_pay_txtR.Contents = "«Zahlungsbedingungen»";
                footer_pay_txtR.Width = "176000";
                footer_pay_txtR.Filling.Style = "0";


            }

            // true is returned only after the container was built; the existing-name exit above
            // returns false.
            return true;
        }

        /// <summary>
        /// Adds the reminder layer.
        /// </summary>
        /// <param name="file">The file.</param>
        public static void add_reminder_layer(string file)
        {
            ListLabel listlabel = null;
            ProjectList proj = null;
            try
            {
                listlabel = new ListLabel();
                proj = new ProjectList(listlabel);
                listlabel.LicensingInfo = "YOUR_LICENSING_INFO";
                proj.Open(file, LlDomFileMode.Open, LlDomAccessMode.ReadWrite, true);
                // The layer named "Mahnung" acts as the marker. When it exists, nothing is changed
                // and the finally block only saves and closes, so a second run leaves the objects
                // as they are.
                Layer layer = proj.Layers["Mahnung"];
                if (layer == null)
                {
                    //Entferne bestehende Mahnbetreff
                    ObjectBase ob1 = proj.Objects["Mahnbetreff"];
                    // Objects named "Mahnbetreff" and "Mahnung" are removed first.
                    // create_reminder_subject and create_reminder_table return false without
                    // building when they find those names, which would leave the old objects off
                    // the new layer.
                    if (ob1 != null)
                    {
                        proj.Objects.Remove(ob1);
                    }
                    ObjectBase ob = proj.Objects["Mahnung"];
                    //Entferne bestehende Mahnung
                    if (ob != null )
                    {
                        proj.Objects.Remove(ob);
                    }
                    int ix;
                    // The new layer has Visible "0", color "255,0,0" and the condition
                    // DokumentTyp.Mahnung. That condition is the same one given to the objects
                    // placed on it.
                    Layer l = new Layer(proj.Layers);
                    l.Name = "Mahnung";
                    l.Visible = "0";
                    l.Condition = "DokumentTyp.Mahnung";
                    l.Color = "255,0,0";
                    // LayerId is a string. When it does not parse, TryParse sets ix to 0, so the
                    // objects are then assigned layer 0 rather than keeping their default, which
                    // only -1 does.
                    int.TryParse(l.LayerId, out ix);
                    // The subject call also sets the condition not DokumentTyp.Mahnung on
                    // "Artikelliste", "Dokument-Nummer" and "Rechnungsnummer". The table call adds
                    // the container "Mahnung" below the subject box.
                    create_reminder_subject(proj, ix);
                    create_reminder_table(proj, ix);
                    
                }
            }
            finally
            {
                // Runs after success and after an exception alike. Whenever proj was constructed,
                // Save and Close are attempted, so edits made before a failure reach the file. An
                // error from Save or Close propagates to the caller.
                if (proj != null)
                {
                    try
                    {
                        proj.Save();
                        proj.Close();
                    }
                    catch
                    {
                        throw;
                    }

                }
            }
        }

        /// <summary>
        /// Migrates to V 2012.
        /// (Ordercofirmation, Invoice, Deliverynote, Credit, Reminder)
        /// </summary>
        /// <param name="file">The file.</param>
        public static void MigrateTo2012(string file)
        {
            ListLabel listlabel = null;
            ProjectList proj = null;
            try
            {
                // The [UsedIdentifiers] body is removed from the raw file before the DOM opens it.
                // Otherwise the project would be loaded with that old list still in place.
                ClearUsedIndetifiers(file);
                listlabel = new ListLabel();
                proj = new ProjectList(listlabel);
                listlabel.LicensingInfo = "YOUR_LICENSING_INFO";
                //Open project
                proj.Open(file, LlDomFileMode.Open, LlDomAccessMode.ReadWrite, true);
                //------- change all project parameters
                proj.ProjectParameters[LlProjectParameter.MailSubject].Contents = "\"Betreff\"";
                // Project parameters are overwritten without regard to what they held before.
                proj.ProjectParameters[LlProjectParameter.MailTo].Contents = "\"Kunde.Email\"";
                proj.ProjectParameters[LlProjectParameter.ProjectDescription].Contents = "Druckvorlage für WelleNex 2013";
                //------- change all labels
                for (int i = 0; i < proj.Objects.Count; i++)
                {
                    object o = proj.Objects[i];
                    if (o is ObjectText)
                    {
                        // First pass: only text objects named "Dokument-Nummer" get the negated
                        // reminder condition; all other objects are passed over.
                        if (((ObjectText)o).Name != "Dokument-Nummer") 
                        {
                            continue;
                        }
                            ((ObjectText)o).Condition = "not DokumentTyp.Mahnung";
                    }

                }
                //------- change all labels
                for (int i = 0; i < proj.Objects.Count; i++)
                {
                    // Second pass over all objects. Text objects, RTF objects and report
                    // containers each have their own branch below, and any other object type is
                    // left as it is.
                    object o = proj.Objects[i];
                    if (o is ObjectText)
                    {
                        //---remove footer label
                        if (((ObjectText)o).Name == "Fußzeile")
                        {
                            // After Remove, the next object moves into index i, so i-- stops the
                            // loop from skipping it. continue avoids rewriting paragraphs of the
                            // removed object.
                            proj.Objects.Remove((ObjectText)o);
                            i--;
                            continue;
                        }
                        // Contents and Condition of each paragraph go through SearchAndReplace,
                        // which renames only outside quoted literals. For example, Phone + "
                        // Phone" becomes Kunde.Telefon + " Phone".
                        foreach (Paragraph p in ((ObjectText)o).Paragraphs)
                        {
                            p.Contents = p.Contents.SearchAndReplace(Migration2012Values());
                            p.Condition = p.Condition.SearchAndReplace(Migration2012Values());

                        }

                    }

                    // The RTF source goes through SearchAndReplaceRTF, so only text between the
                    // escaped markers is renamed and RTF control words elsewhere stay untouched.
                    // AllowPageBreak is then set to "False" on every RTF object.
                    if (o is ObjectRtf)
                    {
                        ((ObjectRtf)o).Source.Text = ((ObjectRtf)o).Source.Text.SearchAndReplaceRTF(Migration2012Values());
                        ((ObjectRtf)o).Condition = ((ObjectRtf)o).Condition.SearchAndReplace(Migration2012Values());
                        ((ObjectRtf)o).AllowPageBreak = "False";
                    }

                    if (o is ObjectReportContainer)
                    {
                       
                        // For containers other than "Artikelliste", only the first sub-item is
                        // looked at, and only when it is a SubItemTable. Its data and header
                        // fields are renamed, while line conditions, footers and group lines stay
                        // as they are.
                        if (((ObjectReportContainer)o).Name != "Artikelliste")
                        {
                            //--- no artikellist or the subitem doesn't exist thats fine
                            if (((ObjectReportContainer)o).SubItems.Count <= 0) continue;
                            SubItemTable si = ((ObjectReportContainer)o).SubItems[0] as SubItemTable;
                            if (si == null) continue;
                            //----- Fix all table rows
                            foreach (TableLineData tp in si.Lines.Data)
                            {
                                foreach (TableFieldBase tf in tp.Fields)
                                {
                                    // Only TableFieldRtf and TableFieldText fields are rewritten
                                    // in this branch; fields of other types pass unchanged.
                                    if (tf is TableFieldRtf)
                                    {
                                        ((TableFieldRtf)tf).Contents = ((TableFieldRtf)tf).Contents.SearchAndReplaceRTF(Migration2012Values());
                                        tf.Condition = tf.Condition.SearchAndReplace(Migration2012Values());
                                    }
                                    if (tf is TableFieldText)
                                    {
                                        ((TableFieldText)tf).Contents = ((TableFieldText)tf).Contents.SearchAndReplace(Migration2012Values());
                                        tf.Condition = tf.Condition.SearchAndReplace(Migration2012Values());
                                    }
                                }
                            }
                            //----- Fix all table headers
                            foreach (TableLineHeader tp in si.Lines.Header)
                            {
                                foreach (TableFieldBase tf in tp.Fields)
                                {
                                    if (tf is TableFieldRtf)
                                    {
                                        ((TableFieldRtf)tf).Contents = ((TableFieldRtf)tf).Contents.SearchAndReplaceRTF(Migration2012Values());
                                        tf.Condition = tf.Condition.SearchAndReplace(Migration2012Values());
                                    }
                                    if (tf is TableFieldText)
                                    {
                                        ((TableFieldText)tf).Contents = ((TableFieldText)tf).Contents.SearchAndReplace(Migration2012Values());
                                        tf.Condition = tf.Condition.SearchAndReplace(Migration2012Values());
                                    }
                                }
                            }
                            
                        }

                        // The item list gets the negated reminder condition plus a deeper rewrite:
                        // line conditions, conversion of chosen text fields to RTF fields, and
                        // renaming of every field's Contents, Condition and Name.
                        if (((ObjectReportContainer)o).Name == "Artikelliste")
                        {
                            ((ObjectReportContainer)o).Condition = "not DokumentTyp.Mahnung";
                            //--- no artikellist or the subitem doesn't exist thats fine
                            if (((ObjectReportContainer)o).SubItems.Count <= 0) continue;
                            SubItemTable si = ((ObjectReportContainer)o).SubItems[0] as SubItemTable;
                            if (si == null) continue;
                            //----- Fix all table rows
                            foreach (TableLineData tp in si.Lines.Data)
                            {
                                // Unlike the branch above, the data line's own condition is
                                // renamed too.
                                tp.Condition = tp.Condition.SearchAndReplace(Migration2012Values());
                                
                                #region convert description
                                //---convert artikelbeschreibung from TextField to RTFField
                                for(int l=0;l<tp.Fields.Count;l++)
                                {
                                    // Conversion runs before the renaming below because it matches
                                    // the old name "Description". ObjectReflection would turn that
                                    // name into "Artikelbeschreibung", and the match would then
                                    // fail.
                                    if (tp.Fields[l] is TableFieldText)
                                    {
                                        if (((TableFieldText)tp.Fields[l]).Contents.Contains("Description"))
                                        {
                                            // Condition, width and filling style are read before
                                            // RemoveAt, since the old field is gone afterwards.
                                            // The RTF field is inserted at the same index l, so
                                            // the column order is kept.
                                            string cond = tp.Fields[l].Condition;
                                            string width = tp.Fields[l].Width;
                                            string style = tp.Fields[l].Filling.Style;
                                            tp.Fields.RemoveAt(l);
                                            TableFieldRtf artbesch;
                                            artbesch = new TableFieldRtf(tp.Fields, l);
                                            artbesch.Name = "Artikelbeschreibung";
                                            artbesch.Contents = "«Artikelbeschreibung»";
                                            artbesch.Condition = cond;
                                            artbesch.Width = width;
                                            artbesch.Filling.Style = style;
                                            // Frame.Default is switched off and all four frame
                                            // lines are hidden, the same as in the
                                            // Zahlungsbedingungen and Vortext conversions below.
                                            artbesch.Frame.Default = "false";
                                            artbesch.Frame.Top.Line.Visible = "false";
                                            artbesch.Frame.Right.Line.Visible = "false";
                                            artbesch.Frame.Bottom.Line.Visible = "false";
                                            artbesch.Frame.Left.Line.Visible = "false";
                                            // continue is required because the field now at index
                                            // l is a TableFieldRtf. Falling through would reset
                                            // its copied condition to "True".
                                            continue;
                                        }
                                    }
                                    // Any RTF field already in an item data line, including one
                                    // converted on an earlier run, is renamed to
                                    // Artikelbeschreibung with that marker and condition "True".
                                    // Whatever it showed before is overwritten.
                                    if (tp.Fields[l] is TableFieldRtf)
                                    {
                                        tp.Fields[l].Name = "Artikelbeschreibung";
                                        ((TableFieldRtf)tp.Fields[l]).Contents = "«Artikelbeschreibung»";
                                        tp.Fields[l].Condition = "True";
                                    }
                                }
                                #endregion
                                // ObjectReflection looks each property up by name. Fields whose
                                // type has a string Contents, Condition or Name are renamed, and
                                // the others are skipped without an error.
                                foreach (TableFieldBase tf in tp.Fields)
                                {
                                    ObjectReflection(tf, "Contents", Migration2012Values());
                                    ObjectReflection(tf, "Condition", Migration2012Values());
                                    ObjectReflection(tf, "Name", Migration2012Values());
                                }
                            }
                          
                            //----- Fix all table footers
                            foreach (TableLineFooter tp in si.Lines.Footer)
                            {
                                // Footer lines: the line condition is renamed first, then
                                // PayConditions text fields are converted, then the expiry check
                                // runs, and the generic renaming comes last.
                                tp.Condition = tp.Condition.SearchAndReplace(Migration2012Values());
                                //Payconditions muss eine RTF sein
                                #region Bedingungen as RTF
                                for (int l = 0; l < tp.Fields.Count; l++)
                                {
                                    if (tp.Fields[l] is TableFieldText)
                                    {
                                        // Same copy, remove and insert sequence as for
                                        // Description, keyed on the old name "PayConditions" and
                                        // producing the "Zahlungsbedingungen" RTF field.
                                        if (((TableFieldText)tp.Fields[l]).Contents.Contains("PayConditions"))
                                        {
                                            string cond = tp.Fields[l].Condition;
                                            string width = tp.Fields[l].Width;
                                            string style = tp.Fields[l].Filling.Style;
                                            tp.Fields.RemoveAt(l);
                                            TableFieldRtf pay;
                                            pay = new TableFieldRtf(tp.Fields, l);
                                            pay.Name = "Zahlungsbedingungen";
                                            pay.Contents = "«Zahlungsbedingungen»";
                                            pay.Condition = cond;
                                            pay.Width = width;
                                            pay.Filling.Style = style;
                                            pay.Frame.Default = "false";
                                            pay.Frame.Top.Line.Visible = "false";
                                            pay.Frame.Right.Line.Visible = "false";
                                            pay.Frame.Bottom.Line.Visible = "false";
                                            pay.Frame.Left.Line.Visible = "false";
                                            continue;
                                        }
                                    }
                                }
                                #endregion
                                #region ValExpireRate condition
                                // The scan must run before the renaming below, because
                                // "valExpiryDate" becomes "FaelligkeitsDatum". A match replaces
                                // the whole line condition with LastPage() AND
                                // FaelligkeitsDatum<>"", dropping the condition renamed just
                                // before.
                                for (int l = 0; l < tp.Fields.Count; l++)
                                {
                                    if (tp.Fields[l] is TableFieldText)
                                    {
                                        if (((TableFieldText)tp.Fields[l]).Contents.Contains("valExpiryDate"))
                                        {
                                            tp.Condition = "LastPage() AND FaelligkeitsDatum<>\"\"";
                                        }
                                    }
                                }
                                #endregion
                                foreach (TableFieldBase tf in tp.Fields)
                                {
                                    ObjectReflection(tf, "Contents", Migration2012Values());
                                    ObjectReflection(tf, "Condition", Migration2012Values());
                                    ObjectReflection(tf, "Name", Migration2012Values());
                                }
                            }
                            //----- Fix all table headers
                            foreach (TableLineHeader tp in si.Lines.Header)
                            {
                                tp.Condition = tp.Condition.SearchAndReplace(Migration2012Values());
                                #region Vortext as RTF
                                //Vortext muss eine RTF sein
                                for (int l = 0; l < tp.Fields.Count; l++)
                                {
                                    if (tp.Fields[l] is TableFieldText)
                                    {
                                        // ShortText text fields in header lines become the
                                        // "Vortext" RTF field through the same copy, remove and
                                        // insert sequence.
                                        if (((TableFieldText)tp.Fields[l]).Contents.Contains("ShortText"))
                                        {
                                            string cond = tp.Fields[l].Condition;
                                            string width = tp.Fields[l].Width;
                                            string style = tp.Fields[l].Filling.Style;
                                            tp.Fields.RemoveAt(l);
                                            TableFieldRtf vtxt;
                                            vtxt = new TableFieldRtf(tp.Fields, l);
                                            vtxt.Name = "Vortext";
                                            vtxt.Contents = "«Vortext»";
                                            vtxt.Condition = cond;
                                            vtxt.Width = width;
                                            vtxt.Filling.Style = style;
                                            vtxt.Frame.Default = "false";
                                            vtxt.Frame.Top.Line.Visible = "false";
                                            vtxt.Frame.Right.Line.Visible = "false";
                                            vtxt.Frame.Bottom.Line.Visible = "false";
                                            vtxt.Frame.Left.Line.Visible = "false";
                                            continue;
                                        }
                                    }
                                }
                                #endregion
                                foreach (TableFieldBase tf in tp.Fields)
                                {
                                    ObjectReflection(tf, "Contents", Migration2012Values());
                                    ObjectReflection(tf, "Condition", Migration2012Values());
                                    ObjectReflection(tf, "Name", Migration2012Values());
                                }
                            }

                            //----- Fix all table group header
                            foreach (TableLineGroupHeader tp in si.Lines.GroupHeader)
                            {
                                // Group header and footer lines carry GroupBy and GroupSums
                                // formulas as well as a condition. All three are renamed, but no
                                // field is converted to RTF.
                                tp.Condition = tp.Condition.SearchAndReplace(Migration2012Values());
                                tp.GroupBy = tp.GroupBy.SearchAndReplace(Migration2012Values());
                                tp.GroupSums = tp.GroupSums.SearchAndReplace(Migration2012Values());
                                foreach (TableFieldBase tf in tp.Fields)
                                {
                                    ObjectReflection(tf, "Contents", Migration2012Values());
                                    ObjectReflection(tf, "Condition", Migration2012Values());
                                    ObjectReflection(tf, "Name", Migration2012Values());
                                }
                            }
                            //----- Fix all table group footers
                            foreach (TableLineGroupFooter tp in si.Lines.GroupFooter)
                            {
                                tp.Condition = tp.Condition.SearchAndReplace(Migration2012Values());
                                tp.GroupBy = tp.GroupBy.SearchAndReplace(Migration2012Values());
                                tp.GroupSums = tp.GroupSums.SearchAndReplace(Migration2012Values());
                                foreach (TableFieldBase tf in tp.Fields)
                                {
                                    ObjectReflection(tf, "Contents", Migration2012Values());
                                    ObjectReflection(tf, "Condition", Migration2012Values());
                                    ObjectReflection(tf, "Name", Migration2012Values());
                                }
                            }
                           
                        }
                  }

                }

                // uv collects every sum variable name so the check below can tell whether
                // "@Kapitelsumme" already exists.
                List<string> uv = new List<string>();
                //---------- create neue variablen
                foreach (SumVariable sv in proj.SumVariables)
                {
                    uv.Add(sv.Name);
                    // Both variables get the contents Summe, replacing whatever they summed
                    // before.
                    if ((sv.Name == "@Übertrag") || (sv.Name == "@Kapitelsumme"))
                    {
                        sv.Contents = "Summe";
                    }
                }
                // The variable is added only when missing, so repeated runs don't create a second
                // "@Kapitelsumme".
                if (!uv.Exists(x => x == "@Kapitelsumme"))
                {
                    //---------- Kapitelsumme
                    SumVariable kapitelsummeVariable = new SumVariable(proj.SumVariables);
                    kapitelsummeVariable.Name = "@Kapitelsumme";
                    kapitelsummeVariable.Contents = "Summe";
                }

            }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    
                // Runs whether or not the DOM pass failed. A failure there still propagates after
                // Save and Close; if Save or Close throws as well, that later exception is the one
                // the caller sees.
                if (proj != null)
                {
                    try
                    {
                        proj.Save();
                        proj.Close();
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                }
            }
                // Raw pass on the saved file. It must follow Close, or the DOM's own save would
                // overwrite these edits. It sits outside the try and finally above, so it runs
                // only when the DOM pass succeeded. Unlike SearchAndReplace, it also changes text
                // inside quoted literals.
                try
                {
                    // ISO-8859-1 maps each byte to one char and back. Reading and writing with it
                    // keeps non-ASCII bytes, such as ä or ß in names, as they were.
                    string fileStr = File.ReadAllText(file, Encoding.GetEncoding("iso-8859-1"));
                    // Text=Description and Text=PayConditions are cut to Text=, and Text=Product
                    // is treated the same way further down.
                    fileStr = fileStr.Replace("Text=Description", "Text=");
                    fileStr = fileStr.Replace("Text=PayConditions", "Text=");
                    fileStr = fileStr.Replace("ShowLogo", "ZeigeLogo");
                    // ClientNr, ShowLogo, IsDeliveryReceipt, DeliveryAddress and UIDNr also appear
                    // in Migration2012Values. Here they are replaced in every occurrence left
                    // anywhere in the file.
                    fileStr = fileStr.Replace("ClientNr", "Kunde.Nummer");
                    //----IsDeliveryReceipt
                    fileStr = fileStr.Replace("IsDeliveryReceipt", "DokumentTyp.Lieferschein");
                    fileStr = fileStr.Replace("DeliveryAddress", "Kunde.Lieferadresse");
                    fileStr = fileStr.Replace("UIDNr", "Kunde.UID");
                    //---------- Curency formating
                    fileStr = fileStr.Replace(", Summe", ", Fstr$(Summe,\"-##,###,##&.##\")");
                    // Both spellings, with and without a space after the comma, become ,
                    // Fstr$(Summe,"-##,###,##&.##"). For example, Cond(x,"",Summe) turns into
                    // Cond(x,"", Fstr$(Summe,"-##,###,##&.##")). The spaced form's output contains
                    // no ",Summe", so nothing is wrapped twice in one run.
                    fileStr = fileStr.Replace(",Summe", ", Fstr$(Summe,\"-##,###,##&.##\")");
                    //---------- Text=Product
                    fileStr = fileStr.Replace("Text=Product", "Text=");
                    // Category<>"" becomes the literal False, so any condition containing exactly
                    // that text now tests False in its place.
                    fileStr = fileStr.Replace("Category<>\"\"", "False");
                    //---------- fax
                    fileStr = fileStr.Replace("(Fax", "(Kunde.Fax");
                    // Fax is renamed only in the forms "(Fax" and "+ Fax)". The last replacement
                    // in this block then collapses any Kunde.Kunde.Fax into Kunde.Fax, whichever
                    // step produced it.
                    fileStr = fileStr.Replace("+ Fax)", "+ Kunde.Fax)");
                    //---------- Kunde-themen
                    fileStr = fileStr.Replace("Cond(Empty (Phone),\"\",\" Telefon: \" + Phone)", "«Cond(Empty (Kunde.Telefon),\"\",\" Telefon: \" + Kunde.Telefon)»");
                    fileStr = fileStr.Replace("Cond(Empty (EmailTo),\"\",\" eMail: \" + EmailTo)", "«Cond(Empty (Kunde.Email),\"\",\" eMail: \" + Kunde.Email)»");
                    fileStr = fileStr.Replace("Kunde.Kunde.Fax", "Kunde.Fax");
                    // Written back with the same encoding it was read with, replacing the whole
                    // file.
                    File.WriteAllText(file, fileStr, Encoding.GetEncoding("iso-8859-1"));
                }
                catch (Exception ex)
                {
                    throw ex;
                }

        }
        /// <summary>
        /// Deletes the body of the [UsedIdentifiers] section but keeps its header, from just after
        /// the header up to the next "[" or the end of the file. For example,
        /// "[UsedIdentifiers]\r\nA=1\r\n[Next]" becomes "[UsedIdentifiers][Next]". A file without
        /// the section is not rewritten, and any exception is swallowed, so the caller proceeds
        /// without a signal.
        /// </summary>
        public static void ClearUsedIndetifiers(string file)
        {
            try
            {
                string section = "[UsedIdentifiers]";
                string fileStr = File.ReadAllText(file, Encoding.GetEncoding("iso-8859-1"));
                int i1 = fileStr.IndexOf(section);
                if (i1 == -1) return;
                // The first "[" after the header ends the removed range, wherever it stands; with
                // none left, the range runs to the end of the text.
                int i2 = fileStr.IndexOf("[", i1 + section.Length);
                if (i2 == -1)
                {
                    i2 = fileStr.Length;
                }
                // i1 moves past the header so that Remove deletes only the body, i2 - i1 chars
                // long.
                i1 += section.Length;
                fileStr = fileStr.Remove(i1, i2 - i1);
                File.WriteAllText(file, fileStr, Encoding.GetEncoding("iso-8859-1"));
            }
            catch
            {
            }
        }
        /// <summary>
        /// Renames the string property named propertyName on obj through reflection, so one call
        /// works for any field type. A missing property is skipped. A non-string value fails the
        /// cast and a null value fails inside SearchAndReplace, and in both cases the catch leaves
        /// the property unchanged.
        /// </summary>
        private static void ObjectReflection(object obj, string propertyName, List<KeyValuePair<string, string>> values)
        {
            try
            {
                System.Reflection.PropertyInfo p = obj.GetType().GetProperty(propertyName);
                if (p != null)
                {
                    string cur = (string)p.GetValue(obj, null);
                    cur = cur.SearchAndReplace(values);
                    p.SetValue(obj, cur, null);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Splits value at double quotes and applies SearchAndReplaceText only to the unquoted
        /// runs, so string literals keep their text. For example, Phone + " Phone" yields
        /// Kunde.Telefon + " Phone". The result is built by string concatenation, one char at a
        /// time.
        /// </summary>
        private static string SearchAndReplace(this string value, List<KeyValuePair<string, string>> values)
        {
            bool text = false;
            string ret = "";
            string ls = "";
            for (int i = 0; i < value.Length; i++)
            {
                // A quote flips text. On entering a literal, the unquoted run collected in ls is
                // renamed and flushed to ret. The opening quote is appended raw, while the closing
                // quote lands in ls after the flip and is flushed with the next unquoted run.
                if (value[i].Equals('"'))
                {
                    text = !text;
                    if (text)
                    {
                        ls = ls.SearchAndReplaceText(values);
                        ret += ls;
                        ls = "";
                    }

                }
                if (text)
                {
                    ret += value[i];
                }
                else { ls += value[i]; }
            }
            // Flushes the trailing unquoted run. With an odd number of quotes, everything after
            // the last quote counts as literal and is copied unrenamed.
            ls = ls.SearchAndReplaceText(values);
            ret += ls;
            return ret;
        }
        /// <summary>
        /// Renames only the text between the RTF hex escapes \'ab and \'bb, passing each such
        /// middle through SearchAndReplace. Everything else in the RTF, including control words, is
        /// copied as it stands.
        /// </summary>
        private static string SearchAndReplaceRTF(this string value, List<KeyValuePair<string, string>> values)
        {
            string find1 = "\\'ab";
            string find2 = "\\'bb";
            string ret = value;

            int i = 0;
            int j = 0;
            try
            {
                do
                {
                    // Finds the next opening escape, searching from just past the previous one;
                    // the first pass starts at 0. If no further opening or closing escape is
                    // found, the text rewritten so far is returned.
                    i = ret.IndexOf(find1, (i > 0 ? (i + find1.Length) : 0));
                    if (i < 0) return ret;
                    j = ret.IndexOf(find2, (j > 0 ? (i + find1.Length) : 0));
                    if (j < 0) return ret;
                    // le is the length of the middle. In "x\'abPhone\'bb" the opening escape is at
                    // 1, the middle starts at 5 and the closing escape is at 10, so le = 5 and
                    // "Phone" becomes "Kunde.Telefon".
                    int le = j - (i + find1.Length);
                    string repl = ret.Substring(i + find1.Length, le); // get middle
                    ret = ret.Remove(i + find1.Length, le); // remove middle
                    // Remove and Insert at the same start replace the middle in place, even when
                    // the new text is longer; quoted literals inside it are kept by
                    // SearchAndReplace.
                    repl = repl.SearchAndReplace(values); // fix middle
                    ret = ret.Insert(i + find1.Length, repl); //write middle
                }
                while (i > -1);
                return ret;
            }
            catch
            {
                // Any exception, such as a negative length when a closing escape comes before the
                // opening one, returns the text as rewritten up to that point.
                return ret;
            }
        }
         /// <summary>
         /// Applies every pair in list order with String.Replace, which is ordinal and
         /// case-sensitive, each pair working on the output of the previous one. Order therefore
         /// matters: "SubCategory" precedes "Category", or "SubCategory" would become
         /// "SubKapitelname".
         /// </summary>
         private static string SearchAndReplaceText(this string value, List<KeyValuePair<string, string>> values)
        {
            string ret = value;
            // Keys listed twice, such as "ShowLogo", "UIDNr" or "txtExpiryDate", take effect
            // through their first entry. By the time the second is reached, the key text has
            // already been replaced.
            foreach (KeyValuePair<string, string> rv in values)
            {
                ret = ret.Replace(rv.Key, rv.Value);
            }
            return ret;
        }
       
       
        /// <summary>
        /// Migration2012s the values.
        /// </summary>
        /// <returns></returns>
        private static List<KeyValuePair<string, string>> Migration2012Values()
        {
            //old / new
            return new List<KeyValuePair<string, string>>() 
        {
                                    new KeyValuePair<string, string>("SubCategory" ,"Unterkapitel"),
                                    new KeyValuePair<string, string>("Category","Kapitelname"),
                                    new KeyValuePair<string, string>("Discount" , "Rabatt"),
                                    new KeyValuePair<string, string>("PosNr" , "Positionsnummer"),
                                    new KeyValuePair<string, string>("ProdBarCodeNr" , "Barcode"),
                                    new KeyValuePair<string, string>("ProdCodeNr" ,"Artikelnummer"),
                                    new KeyValuePair<string, string>("ProdComment" , "Kommentar"),
                                    new KeyValuePair<string, string>("ProdPicturePath" , "Artikelbild"),
                                    new KeyValuePair<string, string>("Quantity" , "Menge"),
                                    new KeyValuePair<string, string>("Unit" , "Einheit"),
                                    new KeyValuePair<string, string>("VatID" , "MwSt"),
                                    new KeyValuePair<string, string>("Product.Field1" , "Zusatzfeld1") ,
                                    new KeyValuePair<string, string>("Product.Field2" , "Zusatzfeld2"),   		
                                    new KeyValuePair<string, string>("Product.Field3" , "Zusatzfeld3"),
                                    new KeyValuePair<string, string>("Product.Field4" , "Zusatzfeld4"),
                                    new KeyValuePair<string, string>("Product.Field5" , "Zusatzfeld5"),	
                                    new KeyValuePair<string, string>("Product.DistributorProductNr" , "ArtikelnummerLieferant"),	
                                    new KeyValuePair<string, string>("Product" , "Artikelname"),
                                    new KeyValuePair<string, string>("TaxSumme1" , "MwSt.NettoSumme1"),
                                    new KeyValuePair<string, string>("TaxSumme2" , "MwSt.NettoSumme2"),
                                    new KeyValuePair<string, string>("TaxSumme3" , "MwSt.NettoSumme3"),
                                    new KeyValuePair<string, string>("valTax1" , "MwSt.Wert1"),
                                    new KeyValuePair<string, string>("valTax2" , "MwSt.Wert2"),
                                    new KeyValuePair<string, string>("valTax3" , "MwSt.Wert3"),
                                    new KeyValuePair<string, string>("txtTax1" , "MwSt.Text1"),
                                    new KeyValuePair<string, string>("txtTax2" , "MwSt.Text2"),
                                    new KeyValuePair<string, string>("txtTax3" , "MwSt.Text3"),
                                    new KeyValuePair<string, string>("valTaxSum" , "MwSt.Summe"),
                                    new KeyValuePair<string, string>("txtTaxSum" , "MwSt.Text"),
                                    new KeyValuePair<string, string>("txtSum" , "NettoText"),
                                    new KeyValuePair<string, string>("valSum" , "NettoSumme"),
                                    new KeyValuePair<string, string>("txtTotalPrice" , "BruttoText"),
                                    new KeyValuePair<string, string>("valTotalPrice" , "BruttoSumme"),	
                                    new KeyValuePair<string, string>("txtExpiryDate" ,"\"Fällig am: \""),
                                    new KeyValuePair<string, string>("valExpiryDate" , "FaelligkeitsDatum"),	
                                    new KeyValuePair<string, string>("ClientNr" , "Kunde.Nummer"),
                                    new KeyValuePair<string, string>("Company" , "Kunde.Firma"),
                                    new KeyValuePair<string, string>("Country" , "Kunde.Land"),
                                    new KeyValuePair<string, string>("DeliveryAddress" , "Kunde.Lieferadresse"),
                                    new KeyValuePair<string, string>("Address" , "Kunde.Adresse"),
                                    new KeyValuePair<string, string>("EmailTo" , "Kunde.Email"),		
                                    new KeyValuePair<string, string>("Fax" , "Kunde.Fax"),
                                    new KeyValuePair<string, string>("HomePhone" , "Kunde.TelefonPrivat"),
                                    new KeyValuePair<string, string>("MobilePhone" , "Kunde.Mobil"),
                                    new KeyValuePair<string, string>("Phone" , "Kunde.Telefon"),
                                    new KeyValuePair<string, string>("PostCode_City" , "Kunde.Plz + \" \" + Kunde.Ort"),
		                            new KeyValuePair<string, string>("ReceiverTitel" , "Kunde.Titel"),
                                    new KeyValuePair<string, string>("Receiver" , "Kunde.Kontaktperson"),
                                    new KeyValuePair<string, string>("Salutation" , "Kunde.Anrede + \" \" + Kunde.Titel"),
                                    new KeyValuePair<string, string>("StNr" , "Kunde.Steuernummer"),
                                    new KeyValuePair<string, string>("UIDNr" , "Kunde.UID"),
                                    new KeyValuePair<string, string>("Administrator" , "Bearbeiter"),
                                    new KeyValuePair<string, string>("CurSymbol" , "Waehrung"),
                                    new KeyValuePair<string, string>("Bank" , "Schlusstext"),
                                    new KeyValuePair<string, string>("DocDate" , "Datum"),
                                    new KeyValuePair<string, string>("GroupName" , "Kapitel.Name"),
                                    new KeyValuePair<string, string>("GroupNr" , "Kapitel.Nummer"),
                                    new KeyValuePair<string, string>("GroupSum" , "Kapitel.Summe"),
                                    new KeyValuePair<string, string>("lblDiscount" , "RabattKopfzeile"),
                                    new KeyValuePair<string, string>("lblTaxID" , "MwSt.Kopfzeile"),
                                    new KeyValuePair<string, string>("MicroEnterprice" , "IstKleinstunternehmer"),
                                    new KeyValuePair<string, string>("PayConditions" , "Zahlungsbedingungen"),
                                    new KeyValuePair<string, string>("Period" , "Leistungszeitraum"),
                                    new KeyValuePair<string, string>("PrinterCopy" , "DruckKopie"),
                                    new KeyValuePair<string, string>("ShortText" , "Vortext"),
                                    new KeyValuePair<string, string>("ShowLogo" , "ZeigeLogo"),
	                                new KeyValuePair<string, string>("IsDeliveryReceipt" , "DokumentTyp.Lieferschein"),
	                                new KeyValuePair<string, string>("DeliveryReceipt" , "\"\""),
                                    new KeyValuePair<string, string>("txtVersandkosten" , "VersandkostenText"),
                                    new KeyValuePair<string, string>("valVersandkosten" , "VersandkostenWert"),
                                    new KeyValuePair<string, string>("txtRabatt" ,"RabattText"),
                                    new KeyValuePair<string, string>("valRabatt" , "RabattWert"),
                                    new KeyValuePair<string, string>("txtAbschlag" , "AbschlagText"),
                                    new KeyValuePair<string, string>("valAbschlag" , "AbschlagWert"),
                                    new KeyValuePair<string, string>("AnzahlungOffen" , "AnzahlungOffen"),
                                    new KeyValuePair<string, string>("AnzahlungTxt" , "AnzahlungText"),
                                    new KeyValuePair<string, string>("AnzahlungVal" , "AnzahlungWert"),
		                            new KeyValuePair<string, string>("PreSubject" , "Mahnung.Betreff"),
		                            new KeyValuePair<string, string>("InvoiceDate" , "Mahnung.Rechnungsdatum"),
		                            new KeyValuePair<string, string>("ChargeAmount" , "Mahnung.EingangsBetrag"),
		                            new KeyValuePair<string, string>("ChargeDate" , "Mahnung.EingangsDatum"),
		                            new KeyValuePair<string, string>("Amount" , "Mahnung.OffenerBetrag"),
		                            new KeyValuePair<string, string>("Charge" , "Mahnung.Mahnspesen"),
		                            new KeyValuePair<string, string>("ExtraTextCaption" ,"ExtraTextTitel"),
		                            new KeyValuePair<string, string>("ExtraTextValue" , "ExtraText"),
		                            new KeyValuePair<string, string>("Outstanding" ,"Mahnung.Rechnungsbetrag"),
		                            new KeyValuePair<string, string>("ShowExpiryDate" , "ZeigeFaelligkeitsDatum"),
		                            new KeyValuePair<string, string>("ShowLogo" , "ZeigeLogo"),
		                            new KeyValuePair<string, string>("Subject" , "Betreff"),
		                            new KeyValuePair<string, string>("Tax" , "Mahnung.Verzugszinsen"),
		                            new KeyValuePair<string, string>("ToPay" , "Mahnung.OffeneForderung"),
		                            new KeyValuePair<string, string>("TotalPayed","Mahnung.SummeEingaenge"),
		                            new KeyValuePair<string, string>("txtExpiryDate" , "Fällig am: "),
		                            new KeyValuePair<string, string>("UIDNr" , "Kunde.UID"),
		                            new KeyValuePair<string, string>("valExpiryDate" , "FaelligkeitsDatum"),
		                            new KeyValuePair<string,string>("TotPrice" , "Summe"),
		                            new KeyValuePair<string,string>("CurSymbol" , "Waehrung"),
		                            new KeyValuePair<string,string>("Price", "Einzelpreis"),
		                            new KeyValuePair<string,string>("Description", "Artikelbeschreibung"),
                                    new KeyValuePair<string,string>("Subject", "Betreff"),
		                            new KeyValuePair<string,string>("lblRabatt", "RabattKopfzeile"),
                                    new KeyValuePair<string,string>("Cond(Val(Einzelpreis)=0,\"\",Summe))","Cond(Einzelpreis=\"0\",\"\",Fstr$(Summe,\"-##,###,##&.##\")))")
                                };
        }
    }
}
