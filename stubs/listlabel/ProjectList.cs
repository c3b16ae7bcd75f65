// Stand-in für combit List & Label 18 (combit.ListLabel18.Dom, nicht erhältlich):
// das Projekt einer Liste (.lst). Es liest und schreibt die Datei als Text (iso-8859-1) in
// INI-Form: je Element eine Sektion "[Typname]" mit "Schlüssel=Wert"-Zeilen, Unterelemente
// folgen ihrem Element (ein Absatz gehört zum letzten Textobjekt, eine Zeile zur letzten
// Tabelle, ein Feld zur letzten Zeile). Zeilenumbrüche in Werten werden als Folgezeilen mit
// Tabulator geschrieben. Fremde Sektionen (z. B. [UsedIdentifiers]) bleiben unverändert erhalten.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace combit.ListLabel18.Dom
{
    public enum LlDomFileMode { Open }

    public enum LlDomAccessMode { ReadOnly, ReadWrite }

    public enum LlProjectParameter { MailSubject, MailTo, ProjectDescription }

    public class ProjectList : DomItem
    {
        private static readonly Encoding Kodierung = Encoding.GetEncoding("iso-8859-1");

        private readonly ListLabel listLabel;
        private readonly List<string> fremdeZeilen = new List<string>();
        private string datei;

        public ProjectList(ListLabel listLabel)
        {
            this.listLabel = listLabel;
            Leeren();
        }

        public CollectionObjects Objects { get; private set; }
        public CollectionLayers Layers { get; private set; }
        public DomCollection<SumVariable> SumVariables { get; private set; }
        public ProjectParameterCollection ProjectParameters { get { return new ProjectParameterCollection(this); } }

        private void Leeren()
        {
            Werte.Clear();
            fremdeZeilen.Clear();
            Objects = new CollectionObjects();
            Layers = new CollectionLayers();
            SumVariables = new DomCollection<SumVariable>();
            datei = null;
        }

        /// <summary>
        /// Liest das Projekt aus der Datei; option wird nicht ausgewertet
        /// </summary>
        public void Open(string file, LlDomFileMode mode, LlDomAccessMode access, bool option)
        {
            string[] zeilen = File.ReadAllText(file, Kodierung).Split('\n');
            Leeren();
            DomItem aktuell = null;
            string schluessel = null;
            ObjectText text = null;
            ObjectReportContainer container = null;
            SubItemTable tabelle = null;
            TableLineBase zeile = null;

            foreach (string roh in zeilen)
            {
                string z = roh.EndsWith("\r") ? roh.Substring(0, roh.Length - 1) : roh;
                if (z.StartsWith("\t") && schluessel != null)
                {
                    // Folgezeile eines Werts
                    aktuell.Set(schluessel, aktuell.Get(schluessel) + "\n" + z.Substring(1));
                    continue;
                }
                // Sektionsköpfe, auch mehrere in einer Zeile
                while (z.StartsWith("[") && z.IndexOf(']') > 0)
                {
                    string name = z.Substring(1, z.IndexOf(']') - 1);
                    z = z.Substring(z.IndexOf(']') + 1);
                    schluessel = null;
                    switch (name)
                    {
                        case "ProjectList": aktuell = this; break;
                        case "Layer": aktuell = new Layer(Layers); break;
                        case "SumVariable": aktuell = new SumVariable(SumVariables); break;
                        case "ObjectText": aktuell = text = new ObjectText(Objects); break;
                        case "ObjectRtf": aktuell = new ObjectRtf(Objects); break;
                        case "ObjectDrawing": aktuell = new ObjectDrawing(Objects); break;
                        case "ObjectReportContainer": aktuell = container = new ObjectReportContainer(Objects); break;
                        case "Paragraph": aktuell = new Paragraph(text.Paragraphs); break;
                        case "SubItemTable": aktuell = tabelle = new SubItemTable(container.SubItems); break;
                        case "TableLineHeader": aktuell = zeile = new TableLineHeader(tabelle.Lines.Header); break;
                        case "TableLineData": aktuell = zeile = new TableLineData(tabelle.Lines.Data); break;
                        case "TableLineFooter": aktuell = zeile = new TableLineFooter(tabelle.Lines.Footer); break;
                        case "TableLineGroupHeader": aktuell = zeile = new TableLineGroupHeader(tabelle.Lines.GroupHeader); break;
                        case "TableLineGroupFooter": aktuell = zeile = new TableLineGroupFooter(tabelle.Lines.GroupFooter); break;
                        case "TableFieldText": aktuell = new TableFieldText(zeile.Fields); break;
                        case "TableFieldRtf": aktuell = new TableFieldRtf(zeile.Fields); break;
                        default:
                            aktuell = null;
                            fremdeZeilen.Add("[" + name + "]");
                            break;
                    }
                }
                if (z.Length == 0)
                    continue;
                if (aktuell == null)
                {
                    fremdeZeilen.Add(z);
                    continue;
                }
                int gleich = z.IndexOf('=');
                if (gleich < 0)
                    continue;
                schluessel = z.Substring(0, gleich);
                aktuell.Set(schluessel, z.Substring(gleich + 1));
            }
            datei = file;
        }

        /// <summary>
        /// Speichert in die geöffnete Datei
        /// </summary>
        public void Save()
        {
            Save(datei);
        }

        public void Save(string file)
        {
            StringBuilder sb = new StringBuilder();
            Schreiben(sb, this);
            foreach (string z in fremdeZeilen)
                sb.Append(z).Append("\r\n");
            foreach (Layer l in Layers)
                Schreiben(sb, l);
            foreach (SumVariable v in SumVariables)
                Schreiben(sb, v);
            foreach (ObjectBase o in Objects)
                Schreiben(sb, o);
            File.WriteAllText(file, sb.ToString(), Kodierung);
        }

        public void Close()
        {
            Leeren();
        }

        private static void Schreiben(StringBuilder sb, DomItem item)
        {
            sb.Append('[').Append(item.GetType().Name).Append("]\r\n");
            foreach (DictionaryEntry e in item.Werte)
            {
                string wert = (string)e.Value;
                if (wert.Length > 0)
                    sb.Append(e.Key).Append('=').Append(wert.Replace("\n", "\r\n\t")).Append("\r\n");
            }
            foreach (DomItem kind in item.Kinder)
                Schreiben(sb, kind);
        }
    }

    public class ProjectParameterCollection
    {
        private readonly ProjectList projekt;

        internal ProjectParameterCollection(ProjectList projekt) { this.projekt = projekt; }

        public ProjectParameter this[LlProjectParameter parameter]
        {
            get { return new ProjectParameter(projekt, parameter + "."); }
        }
    }

    public class ProjectParameter : PropertyGroup
    {
        internal ProjectParameter(DomItem item, string praefix) : base(item, praefix) { }
        public string Contents { get { return Get("Contents"); } set { Set("Contents", value); } }
    }
}
