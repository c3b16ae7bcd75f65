// Stand-in für combit List & Label 18 (combit.ListLabel18.Dom, nicht erhältlich):
// die Tabelle eines Berichtscontainers, ihre Zeilen (Kopf, Daten, Fuß, Gruppen) und Felder.
using System.Collections.Generic;
using System.Linq;

namespace combit.ListLabel18.Dom
{
    public class SubItemTable : DomItem
    {
        public SubItemTable(DomCollection<SubItemTable> subItems)
        {
            Lines = new TableLines();
            subItems.Einfuegen(this, -1);
        }

        public PropertyFrame DefaultFrame { get { return new PropertyFrame(this, "DefaultFrame."); } }
        public TableLines Lines { get; private set; }

        internal override IEnumerable<DomItem> Kinder
        {
            get
            {
                return Lines.Header.Cast<DomItem>().Concat(Lines.Data).Concat(Lines.Footer)
                    .Concat(Lines.GroupHeader).Concat(Lines.GroupFooter);
            }
        }
    }

    public class TableLines
    {
        public DomCollection<TableLineHeader> Header { get; } = new DomCollection<TableLineHeader>();
        public DomCollection<TableLineData> Data { get; } = new DomCollection<TableLineData>();
        public CollectionTableLinesFooter Footer { get; } = new CollectionTableLinesFooter();
        public DomCollection<TableLineGroupHeader> GroupHeader { get; } = new DomCollection<TableLineGroupHeader>();
        public DomCollection<TableLineGroupFooter> GroupFooter { get; } = new DomCollection<TableLineGroupFooter>();
    }

    public class CollectionTableLinesFooter : DomCollection<TableLineFooter> { }

    #region Zeilen
    public abstract class TableLineBase : DomItem
    {
        internal TableLineBase() { Fields = new CollectionTableFields(); }

        public string Name { get { return Get("Name"); } set { Set("Name", value); } }
        public string Condition { get { return Get("Condition"); } set { Set("Condition", value); } }
        public CollectionTableFields Fields { get; private set; }
        internal override IEnumerable<DomItem> Kinder { get { return Fields; } }
    }

    public class TableLineHeader : TableLineBase
    {
        public TableLineHeader(DomCollection<TableLineHeader> header) { header.Einfuegen(this, -1); }
        public PropertyReservedSpace ReservedSpace { get { return new PropertyReservedSpace(this, "ReservedSpace."); } }
    }

    public class TableLineData : TableLineBase
    {
        public TableLineData(DomCollection<TableLineData> data) { data.Einfuegen(this, -1); }
    }

    public class TableLineFooter : TableLineBase
    {
        public TableLineFooter(CollectionTableLinesFooter footer) : this(footer, -1) { }

        /// <summary>
        /// Neue Fußzeile an der Stelle index
        /// </summary>
        public TableLineFooter(CollectionTableLinesFooter footer, int index) { footer.Einfuegen(this, index); }

        public PropertyReservedSpace ReservedSpace { get { return new PropertyReservedSpace(this, "ReservedSpace."); } }
        public PropertyFont DefaultFont { get { return new PropertyFont(this, "DefaultFont."); } }
    }

    public class TableLineGroupHeader : TableLineBase
    {
        internal TableLineGroupHeader(DomCollection<TableLineGroupHeader> groupHeader) { groupHeader.Einfuegen(this, -1); }
        public string GroupBy { get { return Get("GroupBy"); } set { Set("GroupBy", value); } }
        public string GroupSums { get { return Get("GroupSums"); } set { Set("GroupSums", value); } }
    }

    public class TableLineGroupFooter : TableLineBase
    {
        internal TableLineGroupFooter(DomCollection<TableLineGroupFooter> groupFooter) { groupFooter.Einfuegen(this, -1); }
        public string GroupBy { get { return Get("GroupBy"); } set { Set("GroupBy", value); } }
        public string GroupSums { get { return Get("GroupSums"); } set { Set("GroupSums", value); } }
    }
    #endregion

    #region Felder
    public class CollectionTableFields : DomCollection<TableFieldBase>
    {
        /// <summary>
        /// Hängt ein neues Textfeld an
        /// </summary>
        public TableFieldText AddNewText() { return new TableFieldText(this); }
    }

    public abstract class TableFieldBase : DomItem
    {
        internal TableFieldBase(CollectionTableFields fields, int index) { fields.Einfuegen(this, index); }

        public string Name { get { return Get("Name"); } set { Set("Name", value); } }
        public string Condition { get { return Get("Condition"); } set { Set("Condition", value); } }
        public string Width { get { return Get("Width"); } set { Set("Width", value); } }
        public PropertyFilling Filling { get { return new PropertyFilling(this, "Filling."); } }
        public PropertyFrame Frame { get { return new PropertyFrame(this, "Frame."); } }
    }

    public class TableFieldText : TableFieldBase
    {
        public TableFieldText(CollectionTableFields fields) : base(fields, -1) { }

        public string Contents { get { return Get("Text"); } set { Set("Text", value); } }
        public PropertyAlignment AlignmentHorizontal { get { return new PropertyAlignment(this, "AlignmentHorizontal."); } }
    }

    public class TableFieldRtf : TableFieldBase
    {
        public TableFieldRtf(CollectionTableFields fields) : base(fields, -1) { }

        /// <summary>
        /// Neues RTF-Feld an der Stelle index
        /// </summary>
        public TableFieldRtf(CollectionTableFields fields, int index) : base(fields, index) { }

        public string Contents { get { return Get("Text"); } set { Set("Text", value); } }
    }
    #endregion
}
