namespace WelleNex.JalreLia
{
  partial class MainForm
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
      this.kryptonManager = new ComponentFactory.Krypton.Toolkit.KryptonManager(this.components);
      this.WelleNex2010Palette = new ComponentFactory.Krypton.Toolkit.KryptonPalette(this.components);
      this.kryptonPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
      this.panelTop = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
      this.btnOptimizeDB = new ComponentFactory.Krypton.Toolkit.KryptonButton();
      this.btnRecovery = new ComponentFactory.Krypton.Toolkit.KryptonButton();
      this.btnBackup = new ComponentFactory.Krypton.Toolkit.KryptonButton();
      this.pnlContainer = new System.Windows.Forms.Panel();
      this.pnlStart = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
      this.lblStarttext = new System.Windows.Forms.Label();
      this.kryptonPanel4 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
      this.pnlProgress = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
      this.btnCloseAll = new ComponentFactory.Krypton.Toolkit.KryptonButton();
      this.progressIndicator1 = new WelleNex.JalreLia.WaitWatcher.ProgressIndicator();
      this.picFailure = new System.Windows.Forms.PictureBox();
      this.picSuccess = new System.Windows.Forms.PictureBox();
      this.kryptonPanel2 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
      this.lblProgressHeader = new System.Windows.Forms.Label();
      this.lblProgressInfo = new System.Windows.Forms.Label();
      this.pnlRecovery = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
      this.clbRecoveryList = new System.Windows.Forms.CheckedListBox();
      this.lblWarning = new System.Windows.Forms.Label();
      this.pictureBox = new System.Windows.Forms.PictureBox();
      this.kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
      this.btnNextRecovery = new ComponentFactory.Krypton.Toolkit.KryptonButton();
      this.label1 = new System.Windows.Forms.Label();
      this.btnCancelRecovery = new ComponentFactory.Krypton.Toolkit.KryptonButton();
      this.label2 = new System.Windows.Forms.Label();
      this.pnlBackup = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
      this.panelBorder = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
      this.btnNextBackup = new ComponentFactory.Krypton.Toolkit.KryptonButton();
      this.lblHeader = new System.Windows.Forms.Label();
      this.btnCancelBackup = new ComponentFactory.Krypton.Toolkit.KryptonButton();
      this.btnChooseBackupPath = new ComponentFactory.Krypton.Toolkit.KryptonButton();
      this.lblText = new System.Windows.Forms.Label();
      this.txtBackupPath = new System.Windows.Forms.TextBox();
      this.chkKingNotes = new System.Windows.Forms.CheckBox();
      ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).BeginInit();
      this.kryptonPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.panelTop)).BeginInit();
      this.panelTop.SuspendLayout();
      this.pnlContainer.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pnlStart)).BeginInit();
      this.pnlStart.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel4)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pnlProgress)).BeginInit();
      this.pnlProgress.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.picFailure)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.picSuccess)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pnlRecovery)).BeginInit();
      this.pnlRecovery.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pnlBackup)).BeginInit();
      this.pnlBackup.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.panelBorder)).BeginInit();
      this.SuspendLayout();
      // 
      // kryptonManager
      // 
      this.kryptonManager.GlobalPalette = this.WelleNex2010Palette;
      this.kryptonManager.GlobalPaletteMode = ComponentFactory.Krypton.Toolkit.PaletteModeManager.Custom;
      // 
      // WelleNex2010Palette
      // 
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.OverrideDefault.Back.Color1 = System.Drawing.Color.White;
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.OverrideDefault.Back.Color2 = System.Drawing.Color.FromArgb(224, 224, 224);
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.OverrideDefault.Border.Color1 = System.Drawing.Color.FromArgb(0, 74, 144);
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.OverrideDefault.Border.Color2 = System.Drawing.Color.FromArgb(0, 74, 144);
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.OverrideDefault.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right;
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.StateCommon.Back.Color1 = System.Drawing.Color.White;
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.StateCommon.Back.Color2 = System.Drawing.Color.FromArgb(224, 224, 224);
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.StateCommon.Back.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.Linear;
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.StateCommon.Border.Color1 = System.Drawing.Color.FromArgb(0, 23, 99);
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.StateCommon.Border.Color2 = System.Drawing.Color.FromArgb(0, 23, 99);
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.StateCommon.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right;
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.StateCommon.Border.Rounding = 3;
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.StateCommon.Border.Width = 1;
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.StateCommon.Content.Image.ImageH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.StateCommon.Content.Padding = new System.Windows.Forms.Padding(5, -1, -1, -1);
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.StateCommon.Content.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.StateDisabled.Back.Color1 = System.Drawing.Color.FromArgb(240, 240, 240);
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.StateDisabled.Back.Color2 = System.Drawing.Color.FromArgb(240, 240, 240);
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.StateDisabled.Border.Color1 = System.Drawing.Color.FromArgb(255, 200, 0);
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.StateDisabled.Border.Color2 = System.Drawing.Color.FromArgb(255, 227, 0);
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.StateDisabled.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right;
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.StateDisabled.Content.ShortText.Color2 = System.Drawing.Color.Gray;
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(240, 240, 240);
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.StatePressed.Back.Color2 = System.Drawing.Color.FromArgb(240, 240, 240);
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.StatePressed.Border.Color1 = System.Drawing.Color.FromArgb(255, 200, 0);
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.StatePressed.Border.Color2 = System.Drawing.Color.FromArgb(255, 227, 0);
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.StatePressed.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right;
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.StateTracking.Border.Color1 = System.Drawing.Color.FromArgb(255, 200, 0);
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.StateTracking.Border.Color2 = System.Drawing.Color.FromArgb(255, 227, 0);
      this.WelleNex2010Palette.ButtonStyles.ButtonAlternate.StateTracking.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right;
      this.WelleNex2010Palette.ButtonStyles.ButtonLowProfile.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
      this.WelleNex2010Palette.ButtonStyles.ButtonLowProfile.StatePressed.Back.Color2 = System.Drawing.Color.FromArgb(224, 224, 224);
      this.WelleNex2010Palette.ButtonStyles.ButtonLowProfile.StatePressed.Border.Color1 = System.Drawing.Color.FromArgb(255, 207, 0);
      this.WelleNex2010Palette.ButtonStyles.ButtonLowProfile.StatePressed.Border.Color2 = System.Drawing.Color.FromArgb(255, 207, 0);
      this.WelleNex2010Palette.ButtonStyles.ButtonLowProfile.StatePressed.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right;
      this.WelleNex2010Palette.ButtonStyles.ButtonLowProfile.StatePressed.Border.Width = 1;
      this.WelleNex2010Palette.ButtonStyles.ButtonLowProfile.StateTracking.Back.Color1 = System.Drawing.Color.White;
      this.WelleNex2010Palette.ButtonStyles.ButtonLowProfile.StateTracking.Back.Color2 = System.Drawing.Color.FromArgb(224, 224, 224);
      this.WelleNex2010Palette.ButtonStyles.ButtonLowProfile.StateTracking.Back.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.Linear;
      this.WelleNex2010Palette.ButtonStyles.ButtonLowProfile.StateTracking.Border.Color1 = System.Drawing.Color.FromArgb(0, 74, 144);
      this.WelleNex2010Palette.ButtonStyles.ButtonLowProfile.StateTracking.Border.Color2 = System.Drawing.Color.FromArgb(0, 74, 144);
      this.WelleNex2010Palette.ButtonStyles.ButtonLowProfile.StateTracking.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right;
      this.WelleNex2010Palette.ButtonStyles.ButtonLowProfile.StateTracking.Border.Width = 1;
      this.WelleNex2010Palette.ButtonStyles.ButtonStandalone.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.WelleNex2010Palette.Common.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Black;
      this.WelleNex2010Palette.Common.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.WelleNex2010Palette.Common.StateCommon.Content.ShortText.Hint = ComponentFactory.Krypton.Toolkit.PaletteTextHint.AntiAlias;
      this.WelleNex2010Palette.ContextMenu.StateCommon.ControlInner.Back.Color1 = System.Drawing.Color.FromArgb(255, 255, 191);
      this.WelleNex2010Palette.ContextMenu.StateCommon.ControlInner.Back.Color2 = System.Drawing.Color.FromArgb(255, 255, 191);
      this.WelleNex2010Palette.ContextMenu.StateCommon.ControlInner.Back.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.Solid;
      this.WelleNex2010Palette.ContextMenu.StateCommon.ControlInner.Back.Draw = ComponentFactory.Krypton.Toolkit.InheritBool.True;
      this.WelleNex2010Palette.ContextMenu.StateCommon.ControlInner.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right;
      this.WelleNex2010Palette.ContextMenu.StateCommon.ControlInner.Border.Width = 0;
      this.WelleNex2010Palette.ContextMenu.StateCommon.ControlOuter.Border.Color1 = System.Drawing.Color.FromArgb(65, 131, 193);
      this.WelleNex2010Palette.ContextMenu.StateCommon.ControlOuter.Border.Color2 = System.Drawing.Color.FromArgb(65, 131, 193);
      this.WelleNex2010Palette.ContextMenu.StateCommon.ControlOuter.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right;
      this.WelleNex2010Palette.ContextMenu.StateCommon.ControlOuter.Border.Rounding = 5;
      this.WelleNex2010Palette.ContextMenu.StateCommon.ControlOuter.Border.Width = 1;
      this.WelleNex2010Palette.ContextMenu.StateHighlight.ItemHighlight.Back.Color1 = System.Drawing.Color.FromArgb(255, 255, 191);
      this.WelleNex2010Palette.ContextMenu.StateHighlight.ItemHighlight.Back.Color2 = System.Drawing.Color.FromArgb(255, 207, 0);
      this.WelleNex2010Palette.ContextMenu.StateHighlight.ItemHighlight.Back.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.Linear;
      this.WelleNex2010Palette.ControlStyles.ControlToolTip.StateCommon.Back.Color1 = System.Drawing.Color.FromArgb(255, 255, 191);
      this.WelleNex2010Palette.ControlStyles.ControlToolTip.StateCommon.Back.Color2 = System.Drawing.Color.FromArgb(255, 255, 191);
      this.WelleNex2010Palette.ControlStyles.ControlToolTip.StateCommon.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right;
      this.WelleNex2010Palette.ControlStyles.ControlToolTip.StateCommon.Border.Rounding = 3;
      this.WelleNex2010Palette.FormStyles.FormMain.StateActive.Back.Color1 = System.Drawing.Color.FromArgb(65, 131, 193);
      this.WelleNex2010Palette.FormStyles.FormMain.StateActive.Back.Color2 = System.Drawing.Color.FromArgb(65, 131, 193);
      this.WelleNex2010Palette.FormStyles.FormMain.StateActive.Back.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.Solid;
      this.WelleNex2010Palette.FormStyles.FormMain.StateActive.Back.Draw = ComponentFactory.Krypton.Toolkit.InheritBool.True;
      this.WelleNex2010Palette.FormStyles.FormMain.StateActive.Border.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
      this.WelleNex2010Palette.FormStyles.FormMain.StateActive.Border.Color2 = System.Drawing.Color.FromArgb(224, 224, 224);
      this.WelleNex2010Palette.FormStyles.FormMain.StateActive.Border.Draw = ComponentFactory.Krypton.Toolkit.InheritBool.True;
      this.WelleNex2010Palette.FormStyles.FormMain.StateActive.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right;
      this.WelleNex2010Palette.FormStyles.FormMain.StateActive.Border.Rounding = 5;
      this.WelleNex2010Palette.FormStyles.FormMain.StateActive.Border.Width = 1;
      this.WelleNex2010Palette.FormStyles.FormMain.StateCommon.Back.Color1 = System.Drawing.Color.FromArgb(65, 131, 193);
      this.WelleNex2010Palette.FormStyles.FormMain.StateCommon.Back.Color2 = System.Drawing.Color.FromArgb(65, 131, 193);
      this.WelleNex2010Palette.FormStyles.FormMain.StateCommon.Back.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.Linear;
      this.WelleNex2010Palette.FormStyles.FormMain.StateCommon.Back.Draw = ComponentFactory.Krypton.Toolkit.InheritBool.True;
      this.WelleNex2010Palette.FormStyles.FormMain.StateCommon.Border.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
      this.WelleNex2010Palette.FormStyles.FormMain.StateCommon.Border.Color2 = System.Drawing.Color.FromArgb(224, 224, 224);
      this.WelleNex2010Palette.FormStyles.FormMain.StateCommon.Border.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.Solid;
      this.WelleNex2010Palette.FormStyles.FormMain.StateCommon.Border.Draw = ComponentFactory.Krypton.Toolkit.InheritBool.True;
      this.WelleNex2010Palette.FormStyles.FormMain.StateCommon.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right;
      this.WelleNex2010Palette.FormStyles.FormMain.StateCommon.Border.Rounding = 5;
      this.WelleNex2010Palette.FormStyles.FormMain.StateCommon.Border.Width = 1;
      this.WelleNex2010Palette.FormStyles.FormMain.StateInactive.Border.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
      this.WelleNex2010Palette.FormStyles.FormMain.StateInactive.Border.Color2 = System.Drawing.Color.FromArgb(224, 224, 224);
      this.WelleNex2010Palette.FormStyles.FormMain.StateInactive.Border.Draw = ComponentFactory.Krypton.Toolkit.InheritBool.True;
      this.WelleNex2010Palette.FormStyles.FormMain.StateInactive.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right;
      this.WelleNex2010Palette.FormStyles.FormMain.StateInactive.Border.Rounding = 5;
      this.WelleNex2010Palette.FormStyles.FormMain.StateInactive.Border.Width = 1;
      this.WelleNex2010Palette.GridStyles.GridList.StateCommon.Background.Color1 = System.Drawing.Color.Gray;
      this.WelleNex2010Palette.GridStyles.GridList.StateCommon.Background.Color2 = System.Drawing.Color.Gray;
      this.WelleNex2010Palette.GridStyles.GridList.StateCommon.Background.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.Solid;
      this.WelleNex2010Palette.GridStyles.GridList.StateCommon.BackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlClient;
      this.WelleNex2010Palette.GridStyles.GridList.StateCommon.DataCell.Border.Color1 = System.Drawing.Color.FromArgb(200, 200, 200);
      this.WelleNex2010Palette.GridStyles.GridList.StateCommon.DataCell.Border.Color2 = System.Drawing.Color.FromArgb(200, 200, 200);
      this.WelleNex2010Palette.GridStyles.GridList.StateCommon.DataCell.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom;
      this.WelleNex2010Palette.GridStyles.GridList.StateCommon.DataCell.Border.Width = 1;
      this.WelleNex2010Palette.GridStyles.GridList.StateCommon.DataCell.Content.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.WelleNex2010Palette.GridStyles.GridList.StateCommon.DataCell.Content.Hint = ComponentFactory.Krypton.Toolkit.PaletteTextHint.AntiAlias;
      this.WelleNex2010Palette.GridStyles.GridList.StateCommon.HeaderColumn.Back.Color1 = System.Drawing.Color.FromArgb(236, 233, 216);
      this.WelleNex2010Palette.GridStyles.GridList.StateCommon.HeaderColumn.Back.Color2 = System.Drawing.Color.Gray;
      this.WelleNex2010Palette.GridStyles.GridList.StateCommon.HeaderColumn.Back.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.Rounded;
      this.WelleNex2010Palette.GridStyles.GridList.StateCommon.HeaderColumn.Border.Color1 = System.Drawing.Color.Gray;
      this.WelleNex2010Palette.GridStyles.GridList.StateCommon.HeaderColumn.Border.Color2 = System.Drawing.Color.Gray;
      this.WelleNex2010Palette.GridStyles.GridList.StateCommon.HeaderColumn.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right;
      this.WelleNex2010Palette.GridStyles.GridList.StateCommon.HeaderColumn.Border.Width = 1;
      this.WelleNex2010Palette.GridStyles.GridList.StateCommon.HeaderColumn.Content.Color1 = System.Drawing.Color.Black;
      this.WelleNex2010Palette.GridStyles.GridList.StateCommon.HeaderColumn.Content.Color2 = System.Drawing.Color.Black;
      this.WelleNex2010Palette.GridStyles.GridList.StateCommon.HeaderColumn.Content.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.WelleNex2010Palette.GridStyles.GridList.StateCommon.HeaderColumn.Content.Hint = ComponentFactory.Krypton.Toolkit.PaletteTextHint.AntiAlias;
      this.WelleNex2010Palette.GridStyles.GridList.StatePressed.HeaderColumn.Back.Color1 = System.Drawing.Color.FromArgb(254, 231, 138);
      this.WelleNex2010Palette.GridStyles.GridList.StatePressed.HeaderColumn.Back.Color2 = System.Drawing.Color.FromArgb(255, 255, 191);
      this.WelleNex2010Palette.GridStyles.GridList.StatePressed.HeaderColumn.Back.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.Rounded;
      this.WelleNex2010Palette.GridStyles.GridList.StatePressed.HeaderColumn.Content.Color1 = System.Drawing.Color.Black;
      this.WelleNex2010Palette.GridStyles.GridList.StatePressed.HeaderColumn.Content.Color2 = System.Drawing.Color.Black;
      this.WelleNex2010Palette.GridStyles.GridList.StateSelected.DataCell.Back.Color1 = System.Drawing.Color.FromArgb(255, 255, 191);
      this.WelleNex2010Palette.GridStyles.GridList.StateSelected.DataCell.Back.Color2 = System.Drawing.Color.FromArgb(254, 231, 138);
      this.WelleNex2010Palette.GridStyles.GridList.StateSelected.DataCell.Back.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.Rounded;
      this.WelleNex2010Palette.GridStyles.GridList.StateTracking.HeaderColumn.Back.Color1 = System.Drawing.Color.FromArgb(255, 255, 191);
      this.WelleNex2010Palette.GridStyles.GridList.StateTracking.HeaderColumn.Back.Color2 = System.Drawing.Color.FromArgb(254, 231, 138);
      this.WelleNex2010Palette.GridStyles.GridList.StateTracking.HeaderColumn.Back.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.Rounded;
      this.WelleNex2010Palette.HeaderStyles.HeaderForm.StateCommon.Back.Color1 = System.Drawing.Color.FromArgb(43, 114, 206);
      this.WelleNex2010Palette.HeaderStyles.HeaderForm.StateCommon.Back.Color2 = System.Drawing.Color.FromArgb(0, 23, 99);
      this.WelleNex2010Palette.HeaderStyles.HeaderForm.StateCommon.Back.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.Linear;
      this.WelleNex2010Palette.HeaderStyles.HeaderForm.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
      this.WelleNex2010Palette.HeaderStyles.HeaderForm.StateCommon.Content.ShortText.Color2 = System.Drawing.Color.White;
      this.WelleNex2010Palette.HeaderStyles.HeaderForm.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.WelleNex2010Palette.HeaderStyles.HeaderForm.StateCommon.Content.ShortText.Hint = ComponentFactory.Krypton.Toolkit.PaletteTextHint.AntiAlias;
      this.WelleNex2010Palette.HeaderStyles.HeaderForm.StateNormal.Back.Color1 = System.Drawing.Color.FromArgb(43, 114, 206);
      this.WelleNex2010Palette.HeaderStyles.HeaderForm.StateNormal.Back.Color2 = System.Drawing.Color.FromArgb(0, 23, 99);
      this.WelleNex2010Palette.HeaderStyles.HeaderForm.StateNormal.Back.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.Linear;
      this.WelleNex2010Palette.HeaderStyles.HeaderForm.StateNormal.Back.Draw = ComponentFactory.Krypton.Toolkit.InheritBool.True;
      this.WelleNex2010Palette.HeaderStyles.HeaderForm.StateNormal.Content.ShortText.Color1 = System.Drawing.Color.White;
      this.WelleNex2010Palette.HeaderStyles.HeaderForm.StateNormal.Content.ShortText.Color2 = System.Drawing.Color.White;
      this.WelleNex2010Palette.HeaderStyles.HeaderForm.StateNormal.Content.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.WelleNex2010Palette.HeaderStyles.HeaderForm.StateNormal.Content.ShortText.Hint = ComponentFactory.Krypton.Toolkit.PaletteTextHint.AntiAlias;
      this.WelleNex2010Palette.InputControlStyles.InputControlRibbon.StateActive.Back.Color1 = System.Drawing.Color.White;
      this.WelleNex2010Palette.InputControlStyles.InputControlRibbon.StateActive.Content.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F);
      this.WelleNex2010Palette.InputControlStyles.InputControlRibbon.StateActive.Content.ShortText.Hint = ComponentFactory.Krypton.Toolkit.PaletteTextHint.AntiAlias;
      this.WelleNex2010Palette.InputControlStyles.InputControlRibbon.StateCommon.Back.Color1 = System.Drawing.Color.White;
      this.WelleNex2010Palette.InputControlStyles.InputControlRibbon.StateCommon.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right;
      this.WelleNex2010Palette.InputControlStyles.InputControlRibbon.StateCommon.Border.Rounding = 3;
      this.WelleNex2010Palette.InputControlStyles.InputControlRibbon.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F);
      this.WelleNex2010Palette.InputControlStyles.InputControlRibbon.StateCommon.Content.ShortText.Hint = ComponentFactory.Krypton.Toolkit.PaletteTextHint.AntiAlias;
      this.WelleNex2010Palette.InputControlStyles.InputControlRibbon.StateNormal.Content.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F);
      this.WelleNex2010Palette.InputControlStyles.InputControlStandalone.StateCommon.Border.Color1 = System.Drawing.Color.FromArgb(0, 23, 99);
      this.WelleNex2010Palette.InputControlStyles.InputControlStandalone.StateCommon.Border.Color2 = System.Drawing.Color.FromArgb(0, 23, 99);
      this.WelleNex2010Palette.InputControlStyles.InputControlStandalone.StateCommon.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right;
      this.WelleNex2010Palette.InputControlStyles.InputControlStandalone.StateCommon.Border.GraphicsHint = ComponentFactory.Krypton.Toolkit.PaletteGraphicsHint.None;
      this.WelleNex2010Palette.InputControlStyles.InputControlStandalone.StateCommon.Border.Rounding = 3;
      this.WelleNex2010Palette.InputControlStyles.InputControlStandalone.StateCommon.Border.Width = 1;
      this.WelleNex2010Palette.LabelStyles.LabelCommon.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.WelleNex2010Palette.LabelStyles.LabelToolTip.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
      this.WelleNex2010Palette.LabelStyles.LabelToolTip.StateCommon.ShortText.Color2 = System.Drawing.Color.Black;
      this.WelleNex2010Palette.LabelStyles.LabelToolTip.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.WelleNex2010Palette.LabelStyles.LabelToolTip.StateCommon.ShortText.Hint = ComponentFactory.Krypton.Toolkit.PaletteTextHint.AntiAlias;
      this.WelleNex2010Palette.Navigator.StateCommon.Bar.BarPaddingOutside = new System.Windows.Forms.Padding(-1, 30, -1, -1);
      this.WelleNex2010Palette.Navigator.StateCommon.Bar.CheckButtonGap = 10;
      this.WelleNex2010Palette.PanelStyles.PanelAlternate.StateCommon.Color1 = System.Drawing.Color.DimGray;
      this.WelleNex2010Palette.PanelStyles.PanelAlternate.StateCommon.Color2 = System.Drawing.Color.Transparent;
      this.WelleNex2010Palette.PanelStyles.PanelAlternate.StateCommon.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.GlassFade;
      this.WelleNex2010Palette.PanelStyles.PanelClient.StateCommon.Color1 = System.Drawing.Color.White;
      this.WelleNex2010Palette.PanelStyles.PanelClient.StateCommon.Color2 = System.Drawing.Color.FromArgb(224, 224, 224);
      this.WelleNex2010Palette.PanelStyles.PanelClient.StateCommon.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.Linear;
      this.WelleNex2010Palette.PanelStyles.PanelCustom1.StateCommon.Color1 = System.Drawing.Color.FromArgb(208, 220, 255);
      this.WelleNex2010Palette.PanelStyles.PanelCustom1.StateCommon.Color2 = System.Drawing.Color.FromArgb(65, 131, 193);
      this.WelleNex2010Palette.PanelStyles.PanelCustom1.StateCommon.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.Sigma;
      this.WelleNex2010Palette.PanelStyles.PanelRibbonInactive.StateCommon.Color1 = System.Drawing.Color.Gray;
      this.WelleNex2010Palette.PanelStyles.PanelRibbonInactive.StateCommon.Color2 = System.Drawing.Color.Gray;
      this.WelleNex2010Palette.TabStyles.TabCustom2.StateCommon.Back.Color1 = System.Drawing.Color.FromArgb(208, 220, 255);
      this.WelleNex2010Palette.TabStyles.TabCustom2.StateCommon.Back.Color2 = System.Drawing.Color.FromArgb(208, 220, 255);
      this.WelleNex2010Palette.TabStyles.TabCustom2.StateCommon.Back.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.Solid;
      this.WelleNex2010Palette.TabStyles.TabCustom2.StateCommon.Border.Color1 = System.Drawing.Color.FromArgb(65, 131, 193);
      this.WelleNex2010Palette.TabStyles.TabCustom2.StateCommon.Border.Color2 = System.Drawing.Color.FromArgb(65, 131, 193);
      this.WelleNex2010Palette.TabStyles.TabCustom2.StateCommon.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right;
      this.WelleNex2010Palette.TabStyles.TabCustom2.StateCommon.Border.Width = 1;
      this.WelleNex2010Palette.TabStyles.TabCustom2.StateSelected.Back.Color1 = System.Drawing.Color.FromArgb(65, 131, 193);
      this.WelleNex2010Palette.TabStyles.TabCustom2.StateSelected.Back.Color2 = System.Drawing.Color.FromArgb(187, 206, 230);
      this.WelleNex2010Palette.TabStyles.TabCustom2.StateSelected.Back.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.GlassFade;
      this.WelleNex2010Palette.TabStyles.TabCustom2.StateSelected.Content.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.WelleNex2010Palette.TabStyles.TabCustom2.StateTracking.Back.Color1 = System.Drawing.Color.Silver;
      this.WelleNex2010Palette.TabStyles.TabCustom2.StateTracking.Back.Color2 = System.Drawing.Color.White;
      this.WelleNex2010Palette.TabStyles.TabCustom2.StateTracking.Back.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.GlassFade;
      // 
      // kryptonPanel
      // 
      this.kryptonPanel.Controls.Add(this.panelTop);
      this.kryptonPanel.Controls.Add(this.pnlContainer);
      this.kryptonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.kryptonPanel.Location = new System.Drawing.Point(0, 0);
      this.kryptonPanel.Name = "kryptonPanel";
      this.kryptonPanel.Size = new System.Drawing.Size(1077, 712);
      this.kryptonPanel.TabIndex = 0;
      // 
      // panelTop
      // 
      this.panelTop.Controls.Add(this.btnOptimizeDB);
      this.panelTop.Controls.Add(this.btnRecovery);
      this.panelTop.Controls.Add(this.btnBackup);
      this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelTop.Location = new System.Drawing.Point(0, 0);
      this.panelTop.Name = "panelTop";
      this.panelTop.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelCustom1;
      this.panelTop.Size = new System.Drawing.Size(1077, 69);
      this.panelTop.TabIndex = 4;
      // 
      // btnOptimizeDB
      // 
      this.btnOptimizeDB.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.Alternate;
      this.btnOptimizeDB.Location = new System.Drawing.Point(279, 12);
      this.btnOptimizeDB.Name = "btnOptimizeDB";
      this.btnOptimizeDB.Size = new System.Drawing.Size(120, 45);
      this.btnOptimizeDB.TabIndex = 8;
      this.btnOptimizeDB.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnOptimizeDB.Values.Image")));
      this.btnOptimizeDB.Values.Text = "Optimieren";
      this.btnOptimizeDB.Click += new System.EventHandler(this.btnOptimizeDB_Click);
      // 
      // btnRecovery
      // 
      this.btnRecovery.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.Alternate;
      this.btnRecovery.Location = new System.Drawing.Point(138, 12);
      this.btnRecovery.Name = "btnRecovery";
      this.btnRecovery.Size = new System.Drawing.Size(135, 45);
      this.btnRecovery.TabIndex = 7;
      this.btnRecovery.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnRecovery.Values.Image")));
      this.btnRecovery.Values.Text = "Wiederherstellen";
      this.btnRecovery.Click += new System.EventHandler(this.btnRecovery_Click);
      // 
      // btnBackup
      // 
      this.btnBackup.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.Alternate;
      this.btnBackup.Location = new System.Drawing.Point(12, 12);
      this.btnBackup.Name = "btnBackup";
      this.btnBackup.Size = new System.Drawing.Size(120, 45);
      this.btnBackup.TabIndex = 6;
      this.btnBackup.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnBackup.Values.Image")));
      this.btnBackup.Values.Text = "Sichern";
      this.btnBackup.Click += new System.EventHandler(this.btnBackup_Click);
      // 
      // pnlContainer
      // 
      this.pnlContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.pnlContainer.BackColor = System.Drawing.Color.Gray;
      this.pnlContainer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.pnlContainer.Controls.Add(this.pnlStart);
      this.pnlContainer.Controls.Add(this.pnlProgress);
      this.pnlContainer.Controls.Add(this.pnlRecovery);
      this.pnlContainer.Controls.Add(this.pnlBackup);
      this.pnlContainer.Location = new System.Drawing.Point(0, 69);
      this.pnlContainer.Name = "pnlContainer";
      this.pnlContainer.Size = new System.Drawing.Size(1077, 643);
      this.pnlContainer.TabIndex = 2;
      // 
      // pnlStart
      // 
      this.pnlStart.Controls.Add(this.lblStarttext);
      this.pnlStart.Controls.Add(this.kryptonPanel4);
      this.pnlStart.Location = new System.Drawing.Point(541, 332);
      this.pnlStart.Name = "pnlStart";
      this.pnlStart.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelCustom1;
      this.pnlStart.Size = new System.Drawing.Size(494, 299);
      this.pnlStart.TabIndex = 35;
      // 
      // lblStarttext
      // 
      this.lblStarttext.AutoSize = true;
      this.lblStarttext.BackColor = System.Drawing.Color.Transparent;
      this.lblStarttext.ForeColor = System.Drawing.Color.Black;
      this.lblStarttext.Location = new System.Drawing.Point(56, 78);
      this.lblStarttext.Name = "lblStarttext";
      this.lblStarttext.Size = new System.Drawing.Size(299, 26);
      this.lblStarttext.TabIndex = 1;
      this.lblStarttext.Text = "Das Wichtigste überhaupt sind Ihre Daten – eine regelmäßige \r\nkorrekte Sicherung ist daher für jedes Unternehmen ein Muss.";
      // 
      // kryptonPanel4
      // 
      this.kryptonPanel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.kryptonPanel4.Location = new System.Drawing.Point(0, 0);
      this.kryptonPanel4.Name = "kryptonPanel4";
      this.kryptonPanel4.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelAlternate;
      this.kryptonPanel4.Size = new System.Drawing.Size(494, 15);
      this.kryptonPanel4.TabIndex = 0;
      // 
      // pnlProgress
      // 
      this.pnlProgress.Controls.Add(this.btnCloseAll);
      this.pnlProgress.Controls.Add(this.progressIndicator1);
      this.pnlProgress.Controls.Add(this.picFailure);
      this.pnlProgress.Controls.Add(this.picSuccess);
      this.pnlProgress.Controls.Add(this.kryptonPanel2);
      this.pnlProgress.Controls.Add(this.lblProgressHeader);
      this.pnlProgress.Controls.Add(this.lblProgressInfo);
      this.pnlProgress.Location = new System.Drawing.Point(541, 16);
      this.pnlProgress.Name = "pnlProgress";
      this.pnlProgress.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelCustom1;
      this.pnlProgress.Size = new System.Drawing.Size(494, 299);
      this.pnlProgress.TabIndex = 34;
      // 
      // btnCloseAll
      // 
      this.btnCloseAll.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.Alternate;
      this.btnCloseAll.Location = new System.Drawing.Point(374, 232);
      this.btnCloseAll.Name = "btnCloseAll";
      this.btnCloseAll.Size = new System.Drawing.Size(100, 40);
      this.btnCloseAll.TabIndex = 32;
      this.btnCloseAll.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnCloseAll.Values.Image")));
      this.btnCloseAll.Values.Text = "Schließen";
      this.btnCloseAll.Visible = false;
      this.btnCloseAll.Click += new System.EventHandler(this.btnCloseAll_Click);
      // 
      // progressIndicator1
      // 
      this.progressIndicator1.BackColor = System.Drawing.Color.Transparent;
      this.progressIndicator1.CircleColor = System.Drawing.Color.White;
      this.progressIndicator1.Location = new System.Drawing.Point(30, 217);
      this.progressIndicator1.Name = "progressIndicator1";
      this.progressIndicator1.Size = new System.Drawing.Size(128, 128);
      this.progressIndicator1.TabIndex = 31;
      this.progressIndicator1.Text = "progressIndicator1";
      this.progressIndicator1.UseWaitCursor = true;
      // 
      // picFailure
      // 
      this.picFailure.BackColor = System.Drawing.Color.Transparent;
      this.picFailure.Image = ((System.Drawing.Image)(resources.GetObject("picFailure.Image")));
      this.picFailure.Location = new System.Drawing.Point(20, 83);
      this.picFailure.Name = "picFailure";
      this.picFailure.Size = new System.Drawing.Size(128, 128);
      this.picFailure.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
      this.picFailure.TabIndex = 29;
      this.picFailure.TabStop = false;
      // 
      // picSuccess
      // 
      this.picSuccess.BackColor = System.Drawing.Color.Transparent;
      this.picSuccess.Image = ((System.Drawing.Image)(resources.GetObject("picSuccess.Image")));
      this.picSuccess.Location = new System.Drawing.Point(199, 171);
      this.picSuccess.Name = "picSuccess";
      this.picSuccess.Size = new System.Drawing.Size(128, 128);
      this.picSuccess.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
      this.picSuccess.TabIndex = 31;
      this.picSuccess.TabStop = false;
      // 
      // kryptonPanel2
      // 
      this.kryptonPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.kryptonPanel2.Location = new System.Drawing.Point(0, 0);
      this.kryptonPanel2.Name = "kryptonPanel2";
      this.kryptonPanel2.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelAlternate;
      this.kryptonPanel2.Size = new System.Drawing.Size(494, 15);
      this.kryptonPanel2.TabIndex = 0;
      // 
      // lblProgressHeader
      // 
      this.lblProgressHeader.AutoSize = true;
      this.lblProgressHeader.BackColor = System.Drawing.Color.Transparent;
      this.lblProgressHeader.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblProgressHeader.Location = new System.Drawing.Point(174, 83);
      this.lblProgressHeader.Name = "lblProgressHeader";
      this.lblProgressHeader.Size = new System.Drawing.Size(240, 19);
      this.lblProgressHeader.TabIndex = 27;
      this.lblProgressHeader.Text = "Es ist ein Fehler aufgetreten";
      // 
      // lblProgressInfo
      // 
      this.lblProgressInfo.BackColor = System.Drawing.Color.Transparent;
      this.lblProgressInfo.Location = new System.Drawing.Point(175, 127);
      this.lblProgressInfo.Name = "lblProgressInfo";
      this.lblProgressInfo.Size = new System.Drawing.Size(299, 102);
      this.lblProgressInfo.TabIndex = 28;
      this.lblProgressInfo.Text = "Message";
      // 
      // pnlRecovery
      // 
      this.pnlRecovery.Controls.Add(this.clbRecoveryList);
      this.pnlRecovery.Controls.Add(this.lblWarning);
      this.pnlRecovery.Controls.Add(this.pictureBox);
      this.pnlRecovery.Controls.Add(this.kryptonPanel1);
      this.pnlRecovery.Controls.Add(this.btnNextRecovery);
      this.pnlRecovery.Controls.Add(this.label1);
      this.pnlRecovery.Controls.Add(this.btnCancelRecovery);
      this.pnlRecovery.Controls.Add(this.label2);
      this.pnlRecovery.Location = new System.Drawing.Point(12, 315);
      this.pnlRecovery.Name = "pnlRecovery";
      this.pnlRecovery.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelCustom1;
      this.pnlRecovery.Size = new System.Drawing.Size(494, 299);
      this.pnlRecovery.TabIndex = 33;
      // 
      // clbRecoveryList
      // 
      this.clbRecoveryList.CheckOnClick = true;
      this.clbRecoveryList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.clbRecoveryList.FormattingEnabled = true;
      this.clbRecoveryList.Location = new System.Drawing.Point(24, 95);
      this.clbRecoveryList.Name = "clbRecoveryList";
      this.clbRecoveryList.Size = new System.Drawing.Size(275, 94);
      this.clbRecoveryList.Sorted = true;
      this.clbRecoveryList.TabIndex = 33;
      this.clbRecoveryList.SelectedIndexChanged += new System.EventHandler(this.clbRecoveryList_SelectedIndexChanged);
      // 
      // lblWarning
      // 
      this.lblWarning.AutoSize = true;
      this.lblWarning.BackColor = System.Drawing.Color.Transparent;
      this.lblWarning.Location = new System.Drawing.Point(199, 212);
      this.lblWarning.Name = "lblWarning";
      this.lblWarning.Size = new System.Drawing.Size(245, 13);
      this.lblWarning.TabIndex = 32;
      this.lblWarning.Text = "Der aktuelle Datenstand wird damit überschrieben!";
      // 
      // pictureBox
      // 
      this.pictureBox.BackColor = System.Drawing.Color.Transparent;
      this.pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox.Image")));
      this.pictureBox.Location = new System.Drawing.Point(450, 201);
      this.pictureBox.Name = "pictureBox";
      this.pictureBox.Size = new System.Drawing.Size(24, 24);
      this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
      this.pictureBox.TabIndex = 31;
      this.pictureBox.TabStop = false;
      // 
      // kryptonPanel1
      // 
      this.kryptonPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.kryptonPanel1.Location = new System.Drawing.Point(0, 0);
      this.kryptonPanel1.Name = "kryptonPanel1";
      this.kryptonPanel1.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelAlternate;
      this.kryptonPanel1.Size = new System.Drawing.Size(494, 15);
      this.kryptonPanel1.TabIndex = 0;
      // 
      // btnNextRecovery
      // 
      this.btnNextRecovery.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.Alternate;
      this.btnNextRecovery.Location = new System.Drawing.Point(374, 232);
      this.btnNextRecovery.Name = "btnNextRecovery";
      this.btnNextRecovery.Size = new System.Drawing.Size(100, 40);
      this.btnNextRecovery.TabIndex = 30;
      this.btnNextRecovery.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnNextRecovery.Values.Image")));
      this.btnNextRecovery.Values.Text = "Weiter";
      this.btnNextRecovery.Click += new System.EventHandler(this.btnNextRecovery_Click);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.BackColor = System.Drawing.Color.Transparent;
      this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label1.Location = new System.Drawing.Point(20, 30);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(279, 19);
      this.label1.TabIndex = 27;
      this.label1.Text = "Datensicherung wiederherstellen";
      // 
      // btnCancelRecovery
      // 
      this.btnCancelRecovery.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.Alternate;
      this.btnCancelRecovery.Location = new System.Drawing.Point(24, 232);
      this.btnCancelRecovery.Name = "btnCancelRecovery";
      this.btnCancelRecovery.Size = new System.Drawing.Size(100, 40);
      this.btnCancelRecovery.TabIndex = 29;
      this.btnCancelRecovery.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnCancelRecovery.Values.Image")));
      this.btnCancelRecovery.Values.Text = "Abbrechen";
      this.btnCancelRecovery.Click += new System.EventHandler(this.btnCancelRecovery_Click);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.BackColor = System.Drawing.Color.Transparent;
      this.label2.Location = new System.Drawing.Point(21, 59);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(275, 13);
      this.label2.TabIndex = 28;
      this.label2.Text = "Welche Teile der Sicherung wollen Sie wiederherstellen?";
      // 
      // pnlBackup
      // 
      this.pnlBackup.Controls.Add(this.panelBorder);
      this.pnlBackup.Controls.Add(this.btnNextBackup);
      this.pnlBackup.Controls.Add(this.lblHeader);
      this.pnlBackup.Controls.Add(this.btnCancelBackup);
      this.pnlBackup.Controls.Add(this.btnChooseBackupPath);
      this.pnlBackup.Controls.Add(this.lblText);
      this.pnlBackup.Controls.Add(this.txtBackupPath);
      this.pnlBackup.Controls.Add(this.chkKingNotes);
      this.pnlBackup.Location = new System.Drawing.Point(12, 6);
      this.pnlBackup.Name = "pnlBackup";
      this.pnlBackup.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelCustom1;
      this.pnlBackup.Size = new System.Drawing.Size(494, 299);
      this.pnlBackup.TabIndex = 32;
      this.pnlBackup.Visible = false;
      // 
      // panelBorder
      // 
      this.panelBorder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panelBorder.Location = new System.Drawing.Point(0, 0);
      this.panelBorder.Name = "panelBorder";
      this.panelBorder.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelAlternate;
      this.panelBorder.Size = new System.Drawing.Size(494, 15);
      this.panelBorder.TabIndex = 0;
      // 
      // btnNextBackup
      // 
      this.btnNextBackup.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.Alternate;
      this.btnNextBackup.Location = new System.Drawing.Point(374, 232);
      this.btnNextBackup.Name = "btnNextBackup";
      this.btnNextBackup.Size = new System.Drawing.Size(100, 40);
      this.btnNextBackup.TabIndex = 30;
      this.btnNextBackup.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnNextBackup.Values.Image")));
      this.btnNextBackup.Values.Text = "Weiter";
      this.btnNextBackup.Click += new System.EventHandler(this.btnNextBackup_Click);
      // 
      // lblHeader
      // 
      this.lblHeader.AutoSize = true;
      this.lblHeader.BackColor = System.Drawing.Color.Transparent;
      this.lblHeader.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblHeader.Location = new System.Drawing.Point(20, 30);
      this.lblHeader.Name = "lblHeader";
      this.lblHeader.Size = new System.Drawing.Size(374, 19);
      this.lblHeader.TabIndex = 27;
      this.lblHeader.Text = "Wo wollen Sie Ihre Datensicherung ablegen?";
      // 
      // btnCancelBackup
      // 
      this.btnCancelBackup.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.Alternate;
      this.btnCancelBackup.Location = new System.Drawing.Point(24, 232);
      this.btnCancelBackup.Name = "btnCancelBackup";
      this.btnCancelBackup.Size = new System.Drawing.Size(100, 40);
      this.btnCancelBackup.TabIndex = 29;
      this.btnCancelBackup.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnCancelBackup.Values.Image")));
      this.btnCancelBackup.Values.Text = "Abbrechen";
      this.btnCancelBackup.Click += new System.EventHandler(this.btnCancelBackup_Click);
      // 
      // btnChooseBackupPath
      // 
      this.btnChooseBackupPath.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.Alternate;
      this.btnChooseBackupPath.Location = new System.Drawing.Point(425, 106);
      this.btnChooseBackupPath.Name = "btnChooseBackupPath";
      this.btnChooseBackupPath.Size = new System.Drawing.Size(49, 40);
      this.btnChooseBackupPath.TabIndex = 24;
      this.btnChooseBackupPath.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnChooseBackupPath.Values.Image")));
      this.btnChooseBackupPath.Values.Text = "";
      this.btnChooseBackupPath.Click += new System.EventHandler(this.btnChooseBackupPath_Click);
      // 
      // lblText
      // 
      this.lblText.AutoSize = true;
      this.lblText.BackColor = System.Drawing.Color.Transparent;
      this.lblText.Location = new System.Drawing.Point(21, 59);
      this.lblText.Name = "lblText";
      this.lblText.Size = new System.Drawing.Size(371, 13);
      this.lblText.TabIndex = 28;
      this.lblText.Text = "Bitte wählen Sie den Ordner, in dem die Datensicherung angelegt werden soll";
      // 
      // txtBackupPath
      // 
      this.txtBackupPath.Enabled = false;
      this.txtBackupPath.ForeColor = System.Drawing.Color.Black;
      this.txtBackupPath.Location = new System.Drawing.Point(24, 126);
      this.txtBackupPath.Name = "txtBackupPath";
      this.txtBackupPath.ReadOnly = true;
      this.txtBackupPath.Size = new System.Drawing.Size(395, 20);
      this.txtBackupPath.TabIndex = 25;
      this.txtBackupPath.Text = "S:\\Programme\\WelleNex40";
      // 
      // chkKingNotes
      // 
      this.chkKingNotes.AutoSize = true;
      this.chkKingNotes.BackColor = System.Drawing.Color.Transparent;
      this.chkKingNotes.Checked = true;
      this.chkKingNotes.CheckState = System.Windows.Forms.CheckState.Checked;
      this.chkKingNotes.Location = new System.Drawing.Point(24, 152);
      this.chkKingNotes.Name = "chkKingNotes";
      this.chkKingNotes.Size = new System.Drawing.Size(171, 17);
      this.chkKingNotes.TabIndex = 26;
      this.chkKingNotes.Text = "KingNotes Daten auch sichern";
      this.chkKingNotes.UseVisualStyleBackColor = false;
      // 
      // MainForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1077, 712);
      this.Controls.Add(this.kryptonPanel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "MainForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "JalreLia";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_Closing);
      this.Shown += new System.EventHandler(this.MainForm_Shown);
      ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
      this.kryptonPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.panelTop)).EndInit();
      this.panelTop.ResumeLayout(false);
      this.pnlContainer.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pnlStart)).EndInit();
      this.pnlStart.ResumeLayout(false);
      this.pnlStart.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel4)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pnlProgress)).EndInit();
      this.pnlProgress.ResumeLayout(false);
      this.pnlProgress.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.picFailure)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.picSuccess)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pnlRecovery)).EndInit();
      this.pnlRecovery.ResumeLayout(false);
      this.pnlRecovery.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pnlBackup)).EndInit();
      this.pnlBackup.ResumeLayout(false);
      this.pnlBackup.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.panelBorder)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private ComponentFactory.Krypton.Toolkit.KryptonManager kryptonManager;
    private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel;
    private ComponentFactory.Krypton.Toolkit.KryptonPalette WelleNex2010Palette;
    private System.Windows.Forms.Panel pnlContainer;
    private ComponentFactory.Krypton.Toolkit.KryptonPanel pnlBackup;
    private ComponentFactory.Krypton.Toolkit.KryptonPanel panelBorder;
    private ComponentFactory.Krypton.Toolkit.KryptonButton btnNextBackup;
    private System.Windows.Forms.Label lblHeader;
    private ComponentFactory.Krypton.Toolkit.KryptonButton btnCancelBackup;
    private ComponentFactory.Krypton.Toolkit.KryptonButton btnChooseBackupPath;
    private System.Windows.Forms.Label lblText;
    private System.Windows.Forms.TextBox txtBackupPath;
    private System.Windows.Forms.CheckBox chkKingNotes;
    private ComponentFactory.Krypton.Toolkit.KryptonPanel panelTop;
    private ComponentFactory.Krypton.Toolkit.KryptonButton btnOptimizeDB;
    private ComponentFactory.Krypton.Toolkit.KryptonButton btnRecovery;
    private ComponentFactory.Krypton.Toolkit.KryptonButton btnBackup;
    private ComponentFactory.Krypton.Toolkit.KryptonPanel pnlRecovery;
    private System.Windows.Forms.CheckedListBox clbRecoveryList;
    private System.Windows.Forms.Label lblWarning;
    private System.Windows.Forms.PictureBox pictureBox;
    private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel1;
    private ComponentFactory.Krypton.Toolkit.KryptonButton btnNextRecovery;
    private System.Windows.Forms.Label label1;
    private ComponentFactory.Krypton.Toolkit.KryptonButton btnCancelRecovery;
    private System.Windows.Forms.Label label2;
    private ComponentFactory.Krypton.Toolkit.KryptonPanel pnlProgress;
    private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel2;
    public System.Windows.Forms.Label lblProgressHeader;
    public System.Windows.Forms.Label lblProgressInfo;
    public WelleNex.JalreLia.WaitWatcher.ProgressIndicator progressIndicator1;
    public System.Windows.Forms.PictureBox picFailure;
    public System.Windows.Forms.PictureBox picSuccess;
    public ComponentFactory.Krypton.Toolkit.KryptonButton btnCloseAll;
    private ComponentFactory.Krypton.Toolkit.KryptonPanel pnlStart;
    private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel4;
    private System.Windows.Forms.Label lblStarttext;
  }
}
