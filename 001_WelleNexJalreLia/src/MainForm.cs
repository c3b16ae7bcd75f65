/*
 * Drives a small window with three tasks: backup, restore from a zip, and database optimisation.
 * ManageControls switches between four panels that share the same corner, so only the panel for
 * the current step is visible. MainForm_Shown must run before any task button is used, because it
 * loads the application info, the connection string and the KingNotes flags. The first CallTask
 * creates the BackupManager and copies these values into Generic's static fields once. The actual
 * work is then handed to Generic.CreateBackup, Generic.Recovery or Generic.OptimizeDatabase.
 * Closing the form is refused while Generic reports a backup in progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;

using System.Windows.Forms;



using Microsoft.Win32;

using WelleNex.JalreLia.Code;
using ComponentFactory.Krypton.Toolkit;

using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

using WelleNex.JalreLia.WaitWatcher;
using System.Runtime.InteropServices;

namespace WelleNex.JalreLia
{
  public partial class MainForm : KryptonForm
  {
    /// <summary>
    /// Passed as the source name to every PublicCode.WriteErrorLog call in this class.
    /// </summary>
    const string MODUL_NAME = "WelleNex.JalreLia.MainForm";

    /// <summary>
    /// The constructor argument. The value "KingNotes" turns off the WelleNex data backup and makes
    /// KingNotes count as present without checking for its file.
    /// </summary>
    private readonly string StartParameter = "";
    private bool BackupWelleNexData = true;

    /// <summary>
    /// Set in MainForm_Shown. Each flag triggers its own warning box there.
    /// </summary>
    private bool ApplicationGenericTrouble = false;
    private bool WelleNexDatenbankTrouble = false;
    private bool KingNotesExist = false;

    /// <summary>
    /// Created lazily by the first CallTask and shared with Generic.BackupMan.
    /// </summary>
    private BackupManager BackMan;
    /// <summary>
    /// Stays empty unless MainForm_Shown finds the WelleNex database. It is used for
    /// GetDefaultOrder and is handed to Generic.
    /// </summary>
    private string ConnectionString = "";

    /// <summary>
    /// Set by ChooseRecoveryFiles to the chosen zip, or to "" for an invalid one. While it is null
    /// or empty, btnNextRecovery does nothing.
    /// </summary>
    private string ZipRecoveryPath;

    /// <summary>
    /// Maps each client entry shown in clbRecoveryList to its number. It is rebuilt every time a
    /// WelleNex zip is listed.
    /// </summary>
    private Dictionary<string, string> mandantMap = new Dictionary<string, string>();

    public MainForm(string parameter)
    {
      InitializeComponent();

      // At exactly 120 DPI the form is made 650x460. At any other DPI it is made 500x385.
      if (DpiCheck())
      {
        this.Height = 460;
        this.Width = 650;
      }
      else
      {
        this.Height = 385; 
        this.Width = 500; 
      }


      // Puts picSuccess and progressIndicator1 on the same point as picFailure, so all three take
      // the same slot on the progress panel.
      picSuccess.Location = new System.Drawing.Point(20, 83);
      progressIndicator1.Location = new System.Drawing.Point(20, 83);


      // All three flags false leaves only the start panel visible.
      ManageControls(false, false, false);

      this.StartParameter = parameter;
      CenterForm();
    }

    private bool DpiCheck()
    {
      bool result = false;

      System.Drawing.Graphics gx = this.CreateGraphics();
      // Returns true only when both axes report exactly 120.
      if (gx.DpiX == 120 && gx.DpiY == 120)
      {
        result = true;
      }

      gx.Dispose();

      return result;
    }


    private void MainForm_Shown(object sender, EventArgs e)
    {

      try
      {
        // Must run before MainInfo is read below.
        PublicCode.SetApplicationInfos(new string[] {"KingNotes"});

        if (PublicCode.MainInfo.WelleNexDatabaseExist)
        {
          ConnectionString = string.Format(PublicConst.WELLENEX_DB_PROVIDER, PublicCode.MainInfo.WelleNexDatabasePath + @"\main.mdb");
        }
        else
        {
          WelleNexDatenbankTrouble = true;
        }

      }
      catch (Exception ex)
      {
        // Any exception here, including one from SetApplicationInfos, lands in this flag and not
        // in the database flag.
        ApplicationGenericTrouble = true;

        PublicCode.WriteErrorLog(ex.Message, MODUL_NAME, "MainForm_Shown");
      }

      if (WelleNexDatenbankTrouble)
      {
        MessageBox.Show("Achtung, die WelleNex-Datenbank wurde nicht gefunden.", "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      }

      if (ApplicationGenericTrouble)
      {
        MessageBox.Show("Achtung, es ist ein Fehler aufgetreten.\n" +
                        "Eine genauere Beschreibung des Fehlers wurde in die Datei " + PublicConst.APPLICATION_LOG_FILE + " eingetragen.", "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      }

      // CallTask copies this into Generic only when BackMan is first created, so the value must be
      // set before the first task button is clicked.
      this.BackupWelleNexData = this.StartParameter != "KingNotes";
      
      KingNotesExist = CheckIfKingNotesExist();

      // The checkbox starts checked in the designer. It is only hidden here, so btnNextBackup also
      // tests KingNotesExist.
      chkKingNotes.Visible = KingNotesExist;
    }

    private bool CheckIfKingNotesExist()
    {
      // Test, ob KingNotes vorhanden ist
      bool exist = false;
      if (this.StartParameter == "KingNotes")
      {
        exist = true;
      }
      else
      {
        string pathKingNotes = Generic.GetApplicationPath("KingNotes");

        string kingnotesApp = Path.Combine(pathKingNotes, "KingNotes.exe");

        exist = File.Exists(kingnotesApp);
      }


      return exist;
    }

    private void MainForm_Closing(object sender, FormClosingEventArgs e)
    {
      // Only the IsBackuping state blocks closing. Every other state lets the form close.
      if (Generic.CurrentProgressState == TaskState.IsBackuping)
      {
        e.Cancel = true;
      }
    }

    private void btnBackup_Click(object sender, EventArgs e)
    {
      CallTask(ApplicationTask.Backup);
    }

    private void btnRecovery_Click(object sender, EventArgs e)
    {
      CallTask(ApplicationTask.Recovery);
    }

    private void btnOptimizeDB_Click(object sender, EventArgs e)
    {
      CallTask(ApplicationTask.Optimize);
    }

    private void btnCancelBackup_Click(object sender, EventArgs e)
    {
      CancelClick();
    }

    private void btnCancelRecovery_Click(object sender, EventArgs e)
    {
      CancelClick();
    }

    private void btnNextBackup_Click(object sender, EventArgs e)
    {
      // Keeps asking until the folder exists. Cancelling the dialog leaves without starting a
      // backup. An empty path also fails Directory.Exists, so it lands here.
      while (!Directory.Exists(this.txtBackupPath.Text))
      {
        FolderBrowserDialog folder = new FolderBrowserDialog();
        folder.Description = "Der ausgewählte Ordner konnte nicht gefunden werden. Bitte wählen Sie einen anderen Ordner aus.";
        if (folder.ShowDialog() == DialogResult.OK)
        {
          txtBackupPath.Text = folder.SelectedPath;
        }
        else
        {
          return;
        }
      }

      UserDirectoryAccessRights directoryRights = new UserDirectoryAccessRights(txtBackupPath.Text);
      // Rights are re-evaluated for each newly picked folder. Cancel aborts the backup.
      while (!directoryRights.CanWrite)
      {
        FolderBrowserDialog folder = new FolderBrowserDialog();
        folder.Description = "Im ausgewählten Ordner haben Sie keine Schreibrechte. Bitte wählen Sie einen anderen Ordner aus.";
        if (folder.ShowDialog() == DialogResult.OK)
        {
          txtBackupPath.Text = folder.SelectedPath;
          directoryRights = new UserDirectoryAccessRights(txtBackupPath.Text);
        }
        else
        {
          return;
        }
      }



      // A hidden checkbox can still be checked, so the KingNotes existence flag gates it.
      bool zipKingNotes = (this.KingNotesExist && this.chkKingNotes.Checked);
      Generic.CreateBackup(txtBackupPath.Text, zipKingNotes);
    }

    private void btnNextRecovery_Click(object sender, EventArgs e)
    {
      if (!string.IsNullOrEmpty(ZipRecoveryPath))
      {
        if (clbRecoveryList.CheckedItems.Count > 0)
        {
          string module = "";
          bool zipNetwork = false;

          // A zip whose file name contains "kingnotes", in any case, takes the KingNotes branch.
          // All other zips are treated as WelleNex.
          if (!Path.GetFileName(ZipRecoveryPath).ToLower().Contains("kingnotes"))
          {
            module = "WelleNex";
            bool zipLocalData = false;
            bool zipLocalTemplate = false;
            var mand = new List<Tuple<string, bool>>();

            for (int n = 0; n < clbRecoveryList.CheckedItems.Count; n++)
            {
              string name = clbRecoveryList.CheckedItems[n].ToString();
              if (name == "Lokale Sicherung: Daten")
              {
                zipLocalData = true;
              }
              else if (name == "Lokale Sicherung: Druckvorlage")
              {
                zipLocalTemplate = true;
              }
              else if (name == "Netzwerk Sicherung")
              {
                zipNetwork = true;
              }
              else
              {
                // The last word of the entry decides the network flag. For example, "Mandant Alpha
                // Netzwerk" gives (number, true). A local tuple already collected for the same
                // number is dropped in favour of the network one.
                var tuple = Tuple.Create(mandantMap[name], name.Substring(name.LastIndexOf(' ') + 1) == "Netzwerk");
                if (tuple.Item2 && mand.Contains(Tuple.Create(mandantMap[name], false)))
                {
                  mand.Remove(Tuple.Create(mandantMap[name], false));
                }
                mand.Add(tuple);
              }
            }

            // Data alone gives "Data" and Template alone gives "Template". Both give "All",
            // because the last assignment wins.
            if (zipLocalData || zipLocalTemplate)
            {
              string typedata = "";
              if (zipLocalData == true)
              {
                typedata = "Data";
              }

              if (zipLocalTemplate == true)
              {
                typedata = "Template";
              }

              if (zipLocalData == true && zipLocalTemplate == true)
              {
                typedata = "All";
              }

              // zipNetwork reaches Generic only through this call. For WelleNex, it therefore
              // takes effect only when a local item is also checked.
              Generic.Recovery(ZipRecoveryPath, module, typedata, zipNetwork, null, "");
            }


            string pathOrdner = Path.Combine(PublicConst.WELLENEX_APP_PATH, "mandanten.ini");
            // Each tuple from mandanten.ini is matched on Item1. Item2 goes into the name prefix,
            // Item3 is passed to Recovery, and a null Item4 blocks a network restore.
            var list = Generic.GetMandanten(pathOrdner);

            foreach (var tuple in mand)
            {
              string nr = tuple.Item1;
              bool server = tuple.Item2;

              var mandant = list.FirstOrDefault(m => m.Item1 == nr);

              if (mandant == null)
              {
                // An unknown client number is reported and skipped, and the remaining clients are
                // still restored.
                MessageBox.Show("Mandant nicht gefunden! Nr: " + tuple.Item1);
                continue;
              }

              // A network request for a client without Item4 falls back to a local restore after
              // telling the user.
              if (server && mandant.Item4 == null)
              {
                MessageBox.Show("Mandant hat keinen Netzwerkpfad");
                server = false;
              }


              // The prefix "Mandant_<nr>_<name>_" mirrors the zip entry names that
              // ChooseRecoveryFiles parses.
              Generic.Recovery(ZipRecoveryPath, module, "All", server, mandant.Item3, "Mandant_" + mandant.Item1 + "_" + mandant.Item2 + "_");
            }
          }
          else if (Path.GetFileName(ZipRecoveryPath).ToLower().Contains("kingnotes"))
          {
            module = "KingNotes";
            // Stays empty when only the network item is checked.
            string type = "";

            for (int n = 0; n < clbRecoveryList.CheckedItems.Count; n++)
            {
              if (clbRecoveryList.CheckedItems[n].ToString() == "Lokale Sicherung")
              {
                type = "All";
              }

              if (clbRecoveryList.CheckedItems[n].ToString() == "Netzwerk Sicherung")
              {
                zipNetwork = true;
              }
            }

            Generic.Recovery(ZipRecoveryPath, module, type, zipNetwork, null, "");
          }
        }
      }
    }

    private void btnCloseAll_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    private void btnChooseBackupPath_Click(object sender, EventArgs e)
    {
      string path = this.ShowFolderDialog(this.txtBackupPath.Text);

      if (!String.IsNullOrEmpty(path))
      {
        txtBackupPath.Text = path;
      }
      
    }

    private void clbRecoveryList_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Enables Weiter only while at least one item is checked.
      btnNextRecovery.Enabled = (clbRecoveryList.CheckedItems.Count > 0);
    }


    private void CancelClick()
    {
      // Clears the list and returns to the start panel. ZipRecoveryPath keeps its last value.
      this.clbRecoveryList.Items.Clear();
      ManageControls(false, false, false);
    }

    public void ManageControls(bool ProgressStatus, bool RecoveryStatus, bool FolderChooseStatus)
    {
      System.Drawing.Point temppoint = new System.Drawing.Point(0, 0);

      // The start panel shows only when all three flags are false. Each other panel follows its
      // own flag, so passing several true values shows several overlapping panels.
      pnlStart.Visible = (!ProgressStatus && !RecoveryStatus && !FolderChooseStatus);
      pnlProgress.Visible = (ProgressStatus);
      pnlRecovery.Visible = (RecoveryStatus);
      pnlBackup.Visible = (FolderChooseStatus);

      // The designer spreads the panels apart. Moving all of them to 0,0 makes the visible one
      // always appear in the same place.
      pnlStart.Location = temppoint;
      pnlProgress.Location = temppoint;
      pnlRecovery.Location = temppoint;
      pnlBackup.Location = temppoint;
    }

    private void CenterForm()
    {
      System.Drawing.Rectangle rect_screen = Screen.GetBounds(this.Bounds);

      // The screen size is halved, minus half the client size. For example, a 1920x1080 screen and
      // a 480x350 client give x = 960 - 240 = 720 and y = 540 - 175 = 365.
      int x = rect_screen.Width / 2 - this.ClientSize.Width / 2;
      int y = rect_screen.Height / 2 - this.ClientSize.Height / 2;

      this.Location = new System.Drawing.Point(x, y);
    }

    private void CallTask(ApplicationTask Task)
    {
      // Runs only once, so the Generic fields keep the values from the first click.
      if (BackMan == null)
      {
        BackMan = new BackupManager();
        Generic.BackupMan = BackMan;

        Generic.ConnectionString = ConnectionString;
        Generic.mainForm = this;
        Generic.BackupWelleNexData = BackupWelleNexData;
      }

      switch(Task)
      {
        case ApplicationTask.Backup:
          ChooseBackupFolder();
          break;

        case ApplicationTask.Recovery:
          // The list is cleared before the dialog, so cancelling the dialog leaves it empty.
          clbRecoveryList.Items.Clear();
          var filepath = this.GetZipRecoveryFile();
          if (!string.IsNullOrEmpty(filepath))
          {
            ChooseRecoveryFiles(filepath);
          }
          break;

        case ApplicationTask.Optimize:
          OptimizeDb();
          break;
      }
    }

    public string GetZipRecoveryFile()
    {
      string result = "";
      try
      {
        OpenFileDialog openFileDialog1 = new OpenFileDialog();
        string defaultOrder = PublicCode.GetDefaultOrder("Backup", ConnectionString);

        // With no stored default, the dialog opens at C:\.
        if (defaultOrder == "")
        {
          defaultOrder = @"C:\";
        }

        openFileDialog1.InitialDirectory = defaultOrder;
        openFileDialog1.Filter = "Zip Datei (*.zip)|*.zip";
        if (openFileDialog1.ShowDialog() == DialogResult.OK)
        {
          result = openFileDialog1.FileName;
        }
      }
      catch (Exception ex)
      {
        // Logged under the name "GetBackupFolder". On error the result stays "", which CallTask
        // treats like a cancelled dialog.
        PublicCode.WriteErrorLog(ex.Message, MODUL_NAME, "GetBackupFolder");
      }

      return result;
    }

    public void ChooseBackupFolder()
    {
      try
      {
        // The backup panel is shown before the path is resolved, so the panel appears even if an
        // exception follows.
        ManageControls(false, false, true);
        string defaultOrder = "";

        defaultOrder = PublicCode.GetDefaultOrder("Backup", ConnectionString);

        if (defaultOrder != "")
        {
          // If the stored folder no longer exists, the user is asked to pick one. Cancelling
          // leaves the path empty, and btnNextBackup's loop then asks again.
          if (!Directory.Exists(defaultOrder))
          {
            FolderBrowserDialog folder = new FolderBrowserDialog();
            if (folder.ShowDialog() == DialogResult.OK)
            {
              defaultOrder = folder.SelectedPath;
            }
            else
            {
              defaultOrder = "";
            }
          }
        }
        else
        {
          defaultOrder = @"C:\";
        }

        txtBackupPath.Text = defaultOrder;
      }
      catch (Exception ex)
      {
        PublicCode.WriteErrorLog(ex.Message, MODUL_NAME, "ChooseBackupFolder");
      }
    }

    /// <summary>
    /// Returns the chosen path, or "" on cancel or error. btnChooseBackupPath then keeps the old
    /// text.
    /// </summary>
    public string ShowFolderDialog(string DefaultOrder)
    {
      FolderBrowserDialog folderdialog = new FolderBrowserDialog();

      try
      {
        folderdialog.Description = "Wo wollen Sie die Sicherung anlegen?";
        folderdialog.SelectedPath = DefaultOrder;

        if (folderdialog.ShowDialog() == DialogResult.OK)
        {
          return folderdialog.SelectedPath;
        }
      }
      catch (Exception ex)
      {
        PublicCode.WriteErrorLog(ex.Message, MODUL_NAME, "ShowFolderDialog");
      }

      return "";
    }

    private void ChooseRecoveryFiles(string ZipRecoveryFile)
    {
      var list = this.BackMan.CheckInternalZips(ZipRecoveryFile);
      // A null or empty entry list from CheckInternalZips marks the zip as invalid.
      if (list != null && list.Count > 0)
      {
        this.ManageControls(false, true, false);
        // The list is disabled while it is filled. A WelleNex zip always re-enables it. A
        // KingNotes zip re-enables it only when the network item is added, otherwise the list
        // stays disabled with its local item checked.
        this.clbRecoveryList.Enabled = false;
        this.ZipRecoveryPath = ZipRecoveryFile;
        bool isKingNotes = Path.GetFileName(ZipRecoveryFile).ToLower().Contains("kingnotes");
        // False only when the zip holds a Netzwerk part and no network path is configured. Only
        // that case shows the notice below.
        bool networkEnabled = !list.Contains("Netzwerk") || PublicCode.MainInfo.NetworkPath != "";
        
        
        if (!isKingNotes)
        {
          #region WelleNex
          
          clbRecoveryList.Items.Add("Lokale Sicherung: Daten");
          clbRecoveryList.Items.Add("Lokale Sicherung: Druckvorlage");
          // Both local items are checked at indices 0 and 1 before any client entries are added.
          clbRecoveryList.SetItemChecked(0, true);
          clbRecoveryList.SetItemChecked(1, true);

          this.mandantMap.Clear();

          foreach (var item in list)
          {

            if (item.StartsWith("Mandant_"))
            {
              // For example, "Mandant_12_Alpha_Netzwerk" gives temp "Alpha_Netzwerk", number "12",
              // name "Alpha", client "Netzwerk" and the key "Mandant Alpha Netzwerk".
              string temp = item.Substring(item.IndexOf('_', 8) + 1);
              string number = item.Substring(8, item.IndexOf('_', 8) - 8);
              string name = temp.Substring(0, temp.LastIndexOf('_'));
              string client = temp.Substring(temp.LastIndexOf('_') + 1);

              var key = "Mandant " + name + " " + client;

              // Dictionary.Add throws if two entries produce the same key.
              this.mandantMap.Add(key, number);

              clbRecoveryList.Items.Add(key);
            }
          }

          clbRecoveryList.Enabled = true;

          if (list.Contains("Netzwerk"))
          {
            if (networkEnabled)
            {
              clbRecoveryList.Items.Add("Netzwerk Sicherung");
              // The network item is appended last, so its index is Count - 1.
              clbRecoveryList.SetItemChecked(clbRecoveryList.Items.Count - 1, true);
            }
          }
          #endregion
        }
        else
        {
          #region KingNotes
          clbRecoveryList.Items.Add("Lokale Sicherung");
          clbRecoveryList.SetItemChecked(0, true);

          if (list.Contains("Netzwerk"))
          {
            if (networkEnabled)
            {
              clbRecoveryList.Items.Add("Netzwerk Sicherung");
              clbRecoveryList.SetItemChecked(1, true);
              clbRecoveryList.Enabled = true;
            }
          }
          #endregion
        }

        if (!networkEnabled)
        {
          MessageBox.Show(
                "Sie verwenden momentan kein Netzwerk" + Environment.NewLine +
                "Es wird nur die lokale Wiederherstellung vorgenommen",
                "Hinweis",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }
      }
      else
      {
        // For an invalid zip, the progress panel shows the error through
        // Generic.ProgressControlsData instead of the recovery panel.
        ManageControls(true, false, false);
        this.ZipRecoveryPath = "";
        string msg = "Hinweis:" + Environment.NewLine + Environment.NewLine + "Dies ist keine gültige WelleNex-Sicherung!";

        Generic.ProgressControlsData(ApplicationTask.Recovery, TaskState.FinishedWithError, this.KingNotesExist, msg);
      }

    }

    private void OptimizeDb()
    {
      // The progress panel is made visible before Generic.OptimizeDatabase is called.
      ManageControls(true, false, false);

      Generic.OptimizeDatabase(this.KingNotesExist);
    }
  }
}
