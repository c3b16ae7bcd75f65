// Stand-in for ComponentFactory.Krypton.Toolkit (Krypton Toolkit, not available here):
// only the types, members and enum values that JalreLia's MainForm uses. Palette values are
// stored; panels take their back colour from the global palette, there is no custom painting.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    #region Enums

    public enum ButtonStyle { Standalone, Alternate, LowProfile }
    public enum InheritBool { Inherit, True, False }
    public enum PaletteBackStyle { PanelClient, PanelAlternate, PanelCustom1, ControlClient }
    public enum PaletteColorStyle { Inherit, Solid, Linear, Sigma, Rounded, GlassFade }
    [Flags] public enum PaletteDrawBorders { Inherit = -1, None = 0, Top = 1, Bottom = 2, Left = 4, Right = 8 }
    public enum PaletteGraphicsHint { Inherit, None, AntiAlias }
    public enum PaletteModeManager { ProfessionalSystem, Custom }
    public enum PaletteRelativeAlign { Inherit, Near, Center, Far }
    public enum PaletteTextHint { Inherit, AntiAlias }

    #endregion

    #region Controls

    /// <summary>Form with the Krypton look (here a plain Form).</summary>
    public class KryptonForm : Form
    {
        /// <summary>
        /// Font scaling is not done: the Designer's sizes are those of its font on Windows (6 x 13), Mono measures
        /// the font that stands in for Microsoft Sans Serif larger (7 x 14) and would push the controls out of the
        /// window size that MainForm sets.
        /// </summary>
        public new AutoScaleMode AutoScaleMode
        {
            get { return base.AutoScaleMode; }
            set { base.AutoScaleMode = value == AutoScaleMode.Font ? AutoScaleMode.None : value; }
        }
    }

    /// <summary>Panel whose back colour comes from the palette style named by PanelBackStyle.</summary>
    public class KryptonPanel : Panel, ISupportInitialize
    {
        private PaletteBackStyle _panelBackStyle = PaletteBackStyle.PanelClient;

        public PaletteBackStyle PanelBackStyle
        {
            get { return _panelBackStyle; }
            set { _panelBackStyle = value; ApplyPalette(); }
        }

        public void BeginInit() { }

        public void EndInit() { ApplyPalette(); }

        private void ApplyPalette()
        {
            KryptonPalette palette = KryptonManager.CurrentGlobalPalette;
            if (palette == null)
                return;

            PaletteStates style = palette.PanelStyles.Get(_panelBackStyle.ToString());
            if (style != null && !style.StateCommon.Color1.IsEmpty)
                BackColor = style.StateCommon.Color1;
        }
    }

    /// <summary>Button showing Values.Text and Values.Image.</summary>
    public class KryptonButton : Button
    {
        public KryptonButton()
        {
            Values = new ButtonValues(this);
            TextImageRelation = TextImageRelation.ImageBeforeText;
            ImageAlign = ContentAlignment.MiddleLeft;
        }

        public ButtonStyle ButtonStyle { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ButtonValues Values { get; private set; }
    }

    public class ButtonValues
    {
        private readonly Button _owner;

        public ButtonValues(Button owner) { _owner = owner; }

        public string Text
        {
            get { return _owner.Text; }
            set { _owner.Text = value; }
        }

        public Image Image
        {
            get { return _owner.Image; }
            set { _owner.Image = value; }
        }
    }

    #endregion

    #region Manager and palette

    /// <summary>Holds the palette that all Krypton controls use.</summary>
    public class KryptonManager : Component
    {
        internal static KryptonPalette CurrentGlobalPalette;
        private KryptonPalette _globalPalette;

        public KryptonManager() { }

        public KryptonManager(IContainer container) { container.Add(this); }

        public KryptonPalette GlobalPalette
        {
            get { return _globalPalette; }
            set { _globalPalette = value; CurrentGlobalPalette = value; }
        }

        public PaletteModeManager GlobalPaletteMode { get; set; }
    }

    /// <summary>Custom palette: the style values are only stored.</summary>
    public class KryptonPalette : Component
    {
        public KryptonPalette() { }

        public KryptonPalette(IContainer container) { container.Add(this); }

        public PaletteStyles ButtonStyles { get; } = new PaletteStyles();
        public PaletteStyles ControlStyles { get; } = new PaletteStyles();
        public PaletteStyles FormStyles { get; } = new PaletteStyles();
        public PaletteStyles GridStyles { get; } = new PaletteStyles();
        public PaletteStyles HeaderStyles { get; } = new PaletteStyles();
        public PaletteStyles InputControlStyles { get; } = new PaletteStyles();
        public PaletteStyles LabelStyles { get; } = new PaletteStyles();
        public PaletteStyles PanelStyles { get; } = new PaletteStyles();
        public PaletteStyles TabStyles { get; } = new PaletteStyles();
        public PaletteStates Common { get; } = new PaletteStates();
        public PaletteStates ContextMenu { get; } = new PaletteStates();
        public PaletteStates Navigator { get; } = new PaletteStates();
    }

    /// <summary>A group of named styles (ButtonStyles, PanelStyles, ...), one holder for all groups.</summary>
    public class PaletteStyles
    {
        private readonly System.Collections.Generic.Dictionary<string, PaletteStates> _styles =
            new System.Collections.Generic.Dictionary<string, PaletteStates>();

        internal PaletteStates Get(string name)
        {
            PaletteStates states;
            if (!_styles.TryGetValue(name, out states))
                _styles[name] = states = new PaletteStates();
            return states;
        }

        public PaletteStates ButtonAlternate { get { return Get("ButtonAlternate"); } }
        public PaletteStates ButtonLowProfile { get { return Get("ButtonLowProfile"); } }
        public PaletteStates ButtonStandalone { get { return Get("ButtonStandalone"); } }
        public PaletteStates ControlToolTip { get { return Get("ControlToolTip"); } }
        public PaletteStates FormMain { get { return Get("FormMain"); } }
        public PaletteStates GridList { get { return Get("GridList"); } }
        public PaletteStates HeaderForm { get { return Get("HeaderForm"); } }
        public PaletteStates InputControlRibbon { get { return Get("InputControlRibbon"); } }
        public PaletteStates InputControlStandalone { get { return Get("InputControlStandalone"); } }
        public PaletteStates LabelCommon { get { return Get("LabelCommon"); } }
        public PaletteStates LabelToolTip { get { return Get("LabelToolTip"); } }
        public PaletteStates PanelAlternate { get { return Get("PanelAlternate"); } }
        public PaletteStates PanelClient { get { return Get("PanelClient"); } }
        public PaletteStates PanelCustom1 { get { return Get("PanelCustom1"); } }
        public PaletteStates PanelRibbonInactive { get { return Get("PanelRibbonInactive"); } }
        public PaletteStates TabCustom2 { get { return Get("TabCustom2"); } }
    }

    /// <summary>The states of one style.</summary>
    public class PaletteStates
    {
        public PaletteState StateCommon { get; } = new PaletteState();
        public PaletteState StateActive { get; } = new PaletteState();
        public PaletteState StateInactive { get; } = new PaletteState();
        public PaletteState StateNormal { get; } = new PaletteState();
        public PaletteState StateDisabled { get; } = new PaletteState();
        public PaletteState StatePressed { get; } = new PaletteState();
        public PaletteState StateTracking { get; } = new PaletteState();
        public PaletteState StateSelected { get; } = new PaletteState();
        public PaletteState StateHighlight { get; } = new PaletteState();
        public PaletteState OverrideDefault { get; } = new PaletteState();
    }

    /// <summary>Values of one state; its parts (Back, Border, Content, ...) are created when first used.</summary>
    public class PaletteState : PaletteBack
    {
        private PaletteBack _back, _background;
        private PaletteBorder _border;
        private PaletteContent _content;
        private PaletteText _shortText;
        private PaletteState _controlInner, _controlOuter, _itemHighlight, _dataCell, _headerColumn;
        private PaletteBar _bar;

        public PaletteBack Back { get { return _back ?? (_back = new PaletteBack()); } }
        public PaletteBack Background { get { return _background ?? (_background = new PaletteBack()); } }
        public PaletteBorder Border { get { return _border ?? (_border = new PaletteBorder()); } }
        public PaletteContent Content { get { return _content ?? (_content = new PaletteContent()); } }
        public PaletteText ShortText { get { return _shortText ?? (_shortText = new PaletteText()); } }
        public PaletteState ControlInner { get { return _controlInner ?? (_controlInner = new PaletteState()); } }
        public PaletteState ControlOuter { get { return _controlOuter ?? (_controlOuter = new PaletteState()); } }
        public PaletteState ItemHighlight { get { return _itemHighlight ?? (_itemHighlight = new PaletteState()); } }
        public PaletteState DataCell { get { return _dataCell ?? (_dataCell = new PaletteState()); } }
        public PaletteState HeaderColumn { get { return _headerColumn ?? (_headerColumn = new PaletteState()); } }
        public PaletteBar Bar { get { return _bar ?? (_bar = new PaletteBar()); } }
        public PaletteBackStyle BackStyle { get; set; }
    }

    public class PaletteBack
    {
        public Color Color1 { get; set; }
        public Color Color2 { get; set; }
        public PaletteColorStyle ColorStyle { get; set; }
        public InheritBool Draw { get; set; }
    }

    public class PaletteBorder : PaletteBack
    {
        public PaletteBorder() { DrawBorders = PaletteDrawBorders.Inherit; Rounding = -1; Width = -1; }

        public PaletteDrawBorders DrawBorders { get; set; }
        public PaletteGraphicsHint GraphicsHint { get; set; }
        public int Rounding { get; set; }
        public int Width { get; set; }
    }

    public class PaletteText
    {
        public Color Color1 { get; set; }
        public Color Color2 { get; set; }
        public Font Font { get; set; }
        public PaletteTextHint Hint { get; set; }
        public PaletteRelativeAlign TextH { get; set; }
    }

    public class PaletteContent : PaletteText
    {
        private PaletteText _shortText;
        private PaletteImage _image;

        public PaletteText ShortText { get { return _shortText ?? (_shortText = new PaletteText()); } }
        public PaletteImage Image { get { return _image ?? (_image = new PaletteImage()); } }
        public Padding Padding { get; set; } = new Padding(-1);
    }

    public class PaletteImage
    {
        public PaletteRelativeAlign ImageH { get; set; }
    }

    public class PaletteBar
    {
        public Padding BarPaddingOutside { get; set; } = new Padding(-1);
        public int CheckButtonGap { get; set; } = -1;
    }

    #endregion
}
