// Stand-in für combit List & Label 18 (combit.ListLabel18.Dom, nicht erhältlich):
// die Objekte eines Projekts (Text, RTF, Zeichnung, Berichtscontainer), ihre Absätze,
// die Ebenen (Layer) und die Summenvariablen.
using System.Collections.Generic;

namespace combit.ListLabel18.Dom
{
    #region Objekte
    public class CollectionObjects : DomCollection<ObjectBase>
    {
        /// <summary>
        /// Objekt nach Name, null wenn keines so heißt
        /// </summary>
        public ObjectBase this[string name] { get { return Liste.Find(o => o.Name == name); } }
    }

    public abstract class ObjectBase : DomItem
    {
        internal ObjectBase(CollectionObjects objects) { objects.Einfuegen(this, -1); }

        public string Name { get { return Get("Name"); } set { Set("Name", value); } }
        public string Condition { get { return Get("Condition"); } set { Set("Condition", value); } }
        public int LayerId
        {
            get { int id; int.TryParse(Get("LayerId"), out id); return id; }
            set { Set("LayerId", value.ToString()); }
        }
        public PropertyPosition Position { get { return new PropertyPosition(this, "Position."); } }
        public PropertyFilling Filling { get { return new PropertyFilling(this, "Filling."); } }
    }

    public class ObjectText : ObjectBase
    {
        public ObjectText(CollectionObjects objects) : base(objects) { Paragraphs = new DomCollection<Paragraph>(); }

        public DomCollection<Paragraph> Paragraphs { get; private set; }
        internal override IEnumerable<DomItem> Kinder { get { return Paragraphs; } }
    }

    public class Paragraph : DomItem
    {
        public Paragraph(DomCollection<Paragraph> paragraphs) { paragraphs.Einfuegen(this, -1); }

        public string Contents { get { return Get("Text"); } set { Set("Text", value); } }
        public string Condition { get { return Get("Condition"); } set { Set("Condition", value); } }
        public PropertyFont Font { get { return new PropertyFont(this, "Font."); } }
    }

    public class ObjectRtf : ObjectBase
    {
        internal ObjectRtf(CollectionObjects objects) : base(objects) { }

        public string AllowPageBreak { get { return Get("AllowPageBreak"); } set { Set("AllowPageBreak", value); } }
        public PropertyRtfSource Source { get { return new PropertyRtfSource(this, "Source."); } }
    }

    public class PropertyRtfSource : PropertyGroup
    {
        internal PropertyRtfSource(DomItem item, string praefix) : base(item, praefix) { }
        /// <summary>
        /// RTF-Text; Felder stehen zwischen «» (im RTF \'ab ... \'bb)
        /// </summary>
        public string Text { get { return Get("Text"); } set { Set("Text", value); } }
    }

    public class ObjectDrawing : ObjectBase
    {
        internal ObjectDrawing(CollectionObjects objects) : base(objects) { }

        public PropertyDrawingSource Source { get { return new PropertyDrawingSource(this, "Source."); } }
    }

    public class PropertyDrawingSource : PropertyGroup
    {
        internal PropertyDrawingSource(DomItem item, string praefix) : base(item, praefix) { }
        /// <summary>
        /// Herkunft des Bildes ("0" = Datei)
        /// </summary>
        public string Mode { get { return Get("Mode"); } set { Set("Mode", value); } }
        public PropertyFileInfo FileInfo { get { return new PropertyFileInfo(Item, Praefix + "FileInfo."); } }
    }

    public class PropertyFileInfo : PropertyGroup
    {
        internal PropertyFileInfo(DomItem item, string praefix) : base(item, praefix) { }
        public string FileName { get { return Get("FileName"); } set { Set("FileName", value); } }
    }

    public class ObjectReportContainer : ObjectBase
    {
        public ObjectReportContainer(CollectionObjects objects) : base(objects) { SubItems = new DomCollection<SubItemTable>(); }

        public PropertyFont DefaultFont { get { return new PropertyFont(this, "DefaultFont."); } }
        public DomCollection<SubItemTable> SubItems { get; private set; }
        internal override IEnumerable<DomItem> Kinder { get { return SubItems; } }
    }
    #endregion

    #region Ebenen und Summenvariablen
    public class CollectionLayers : DomCollection<Layer>
    {
        /// <summary>
        /// Ebene nach Name, null wenn keine so heißt
        /// </summary>
        public Layer this[string name] { get { return Liste.Find(l => l.Name == name); } }
    }

    public class Layer : DomItem
    {
        /// <summary>
        /// Neue Ebene mit der nächsten freien Nummer (0 ist die Basisebene)
        /// </summary>
        public Layer(CollectionLayers layers)
        {
            int max = 0, id;
            foreach (Layer l in layers)
                if (int.TryParse(l.LayerId, out id) && id > max) max = id;
            Set("LayerId", (max + 1).ToString());
            layers.Einfuegen(this, -1);
        }

        public string LayerId { get { return Get("LayerId"); } }
        public string Name { get { return Get("Name"); } set { Set("Name", value); } }
        public string Visible { get { return Get("Visible"); } set { Set("Visible", value); } }
        public string Condition { get { return Get("Condition"); } set { Set("Condition", value); } }
        public string Color { get { return Get("Color"); } set { Set("Color", value); } }
    }

    public class SumVariable : DomItem
    {
        public SumVariable(DomCollection<SumVariable> sumVariables) { sumVariables.Einfuegen(this, -1); }

        public string Name { get { return Get("Name"); } set { Set("Name", value); } }
        public string Contents { get { return Get("Contents"); } set { Set("Contents", value); } }
    }
    #endregion
}
