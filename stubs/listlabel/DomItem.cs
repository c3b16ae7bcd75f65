// Stand-in für combit List & Label 18 (combit.ListLabel18.Dom, nicht erhältlich):
// Basis der DOM-Elemente, ihre Sammlungen und Eigenschaftsgruppen. Jede Eigenschaft ist ein Text
// unter ihrem Namen (Unterobjekte mit Punkt, z. B. "Position.Left"); so schreibt ProjectList sie
// als "Schlüssel=Wert"-Zeilen in die .lst-Datei; der Inhalt (Contents) von Absätzen und Tabellenfeldern
// steht wie in List & Label in "Text="-Zeilen, die ReportUpgrade danach als Text bearbeitet.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;

namespace combit.ListLabel18.Dom
{
    /// <summary>
    /// Ein Element der .lst-Datei: eine Sektion mit Eigenschaften und Unterelementen
    /// </summary>
    public abstract class DomItem
    {
        internal readonly OrderedDictionary Werte = new OrderedDictionary();

        internal string Get(string key) { return (string)Werte[key] ?? ""; }
        internal void Set(string key, string value) { Werte[key] = value ?? ""; }

        /// <summary>
        /// Unterelemente in Dateireihenfolge
        /// </summary>
        internal virtual IEnumerable<DomItem> Kinder { get { yield break; } }
    }

    /// <summary>
    /// Geordnete Sammlung von DOM-Elementen; neue Elemente tragen sich im Konstruktor ein
    /// </summary>
    public class DomCollection<T> : IEnumerable<T> where T : DomItem
    {
        internal readonly List<T> Liste = new List<T>();

        internal void Einfuegen(T item, int index)
        {
            if (index < 0) Liste.Add(item); else Liste.Insert(index, item);
        }

        public int Count { get { return Liste.Count; } }
        public T this[int index] { get { return Liste[index]; } }
        public bool Remove(T item) { return Liste.Remove(item); }
        public void RemoveAt(int index) { Liste.RemoveAt(index); }
        public IEnumerator<T> GetEnumerator() { return Liste.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    #region Eigenschaftsgruppen
    /// <summary>
    /// Eigenschaften eines Elements unter einem Präfix (z. B. "Frame.Top.")
    /// </summary>
    public abstract class PropertyGroup
    {
        internal readonly DomItem Item;
        internal readonly string Praefix;

        internal PropertyGroup(DomItem item, string praefix) { Item = item; Praefix = praefix; }

        internal string Get(string key) { return Item.Get(Praefix + key); }
        internal void Set(string key, string value) { Item.Set(Praefix + key, value); }
    }

    public class PropertyPosition : PropertyGroup
    {
        internal PropertyPosition(DomItem item, string praefix) : base(item, praefix) { }
        public string Left { get { return Get("Left"); } set { Set("Left", value); } }
        public string Top { get { return Get("Top"); } set { Set("Top", value); } }
        public string Width { get { return Get("Width"); } set { Set("Width", value); } }
        public string Height { get { return Get("Height"); } set { Set("Height", value); } }
    }

    public class PropertyFilling : PropertyGroup
    {
        internal PropertyFilling(DomItem item, string praefix) : base(item, praefix) { }
        public string Style { get { return Get("Style"); } set { Set("Style", value); } }
    }

    public class PropertyFont : PropertyGroup
    {
        internal PropertyFont(DomItem item, string praefix) : base(item, praefix) { }
        public string Default { get { return Get("Default"); } set { Set("Default", value); } }
        public string Bold { get { return Get("Bold"); } set { Set("Bold", value); } }
        public string Size { get { return Get("Size"); } set { Set("Size", value); } }

        /// <summary>
        /// Übernimmt Name, Größe und Stil einer Windows-Schrift
        /// </summary>
        public void SetFont(System.Drawing.Font font)
        {
            Default = "False";
            Set("FaceName", font.OriginalFontName ?? font.Name);
            Size = font.SizeInPoints.ToString(CultureInfo.InvariantCulture);
            Bold = font.Bold ? "True" : "False";
            Set("Italic", font.Italic ? "True" : "False");
        }
    }

    public class PropertyReservedSpace : PropertyGroup
    {
        internal PropertyReservedSpace(DomItem item, string praefix) : base(item, praefix) { }
        public string Top { get { return Get("Top"); } set { Set("Top", value); } }
        public string Bottom { get { return Get("Bottom"); } set { Set("Bottom", value); } }
        public string Left { get { return Get("Left"); } set { Set("Left", value); } }
    }

    public class PropertyAlignment : PropertyGroup
    {
        internal PropertyAlignment(DomItem item, string praefix) : base(item, praefix) { }
        public string Alignment { get { return Get("Alignment"); } set { Set("Alignment", value); } }
    }

    public class PropertyFrame : PropertyGroup
    {
        internal PropertyFrame(DomItem item, string praefix) : base(item, praefix) { }
        public string Default { get { return Get("Default"); } set { Set("Default", value); } }
        public PropertyFrameSide Top { get { return new PropertyFrameSide(Item, Praefix + "Top."); } }
        public PropertyFrameSide Bottom { get { return new PropertyFrameSide(Item, Praefix + "Bottom."); } }
        public PropertyFrameSide Left { get { return new PropertyFrameSide(Item, Praefix + "Left."); } }
        public PropertyFrameSide Right { get { return new PropertyFrameSide(Item, Praefix + "Right."); } }
    }

    public class PropertyFrameSide : PropertyGroup
    {
        internal PropertyFrameSide(DomItem item, string praefix) : base(item, praefix) { }
        public string Space { get { return Get("Space"); } set { Set("Space", value); } }
        public PropertyLine Line { get { return new PropertyLine(Item, Praefix + "Line."); } }
    }

    public class PropertyLine : PropertyGroup
    {
        internal PropertyLine(DomItem item, string praefix) : base(item, praefix) { }
        public string Visible { get { return Get("Visible"); } set { Set("Visible", value); } }
    }
    #endregion
}
