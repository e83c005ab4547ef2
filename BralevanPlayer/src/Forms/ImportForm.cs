/*
 * Lists a set of audio files, runs an Identifier over them and lets the user choose which matched
 * files to import. The constructor checks its arguments, sorts a copy of the file list and
 * subscribes to the identifier's three status events. Load calls Initialise, reads GroupCount to
 * size the progress bar, then calls Go. As groups and files complete, their rows are built or
 * refreshed in a grouped list view with checkboxes, and status messages go to a log list box that
 * shares the results panel's space. A context menu lets the user force another album or track,
 * look albums up by barcode or ask for more candidates, and Import passes the checked rows' files
 * to DoImport inside a handler transaction.
 */
namespace Bralevan.Player.Forms
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Text;
  using System.Windows.Forms;
  using Bralevan.Player.Controls;
  using Bralevan.Player.Data;
  using Bralevan.Player.Data.Define;
  using AMG.Lasso;
  using Bralevan.Player.BralevanServiceRef;
  using Bralevan.Player.Identifier;
  using Bralevan.Player.Properties;
  using Track = Bralevan.Player.Data.Define.Track;
  using Album = Bralevan.Player.Data.Define.Album;
  using Work = Bralevan.Player.Data.Define.Work;


  /// <summary>
  /// The identifier holds the matching state, while the form keeps the list view rows, whose Tag is
  /// the IdentifierFile each shows, and a counter of completed groups.
  /// </summary>
  public class ImportForm : System.Windows.Forms.Form
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ListView lv;
    private System.Windows.Forms.ImageList il;
    public System.Windows.Forms.ColumnHeader colFile;
    public System.Windows.Forms.ColumnHeader colAlbum;
    public System.Windows.Forms.ColumnHeader colWork;
    public System.Windows.Forms.ColumnHeader colTrack;
    public System.Windows.Forms.ColumnHeader colSequence;
    public System.Windows.Forms.ColumnHeader colView;
    public System.Windows.Forms.ColumnHeader colEdit;

    #region properties

    /// <summary>
    /// Created once with the form and returned by ImportedIds as this same instance, not a copy.
    /// </summary>
    readonly IList<long> _imported = new List<long>();
    public IList<long> ImportedIds
    {
      get { return _imported; }
    }

    #endregion // properties


    #region fields

    /// <summary>
    /// Private sorted copy of the caller's file names, handed to the identifier; sorting it leaves
    /// the caller's collection in its own order.
    /// </summary>
    readonly List<string> _files;
    readonly Handler _handler;
    /// <summary>
    /// Does the matching work and raises the status events handled below; each menu action is
    /// passed on to it.
    /// </summary>
    readonly Bralevan.Player.Identifier.Identifier _identifier;
    private System.Windows.Forms.ContextMenuStrip menu;
    private System.Windows.Forms.ToolStripMenuItem menuItemChangeAlbum;
    private System.Windows.Forms.ToolStripMenuItem menuItemChangeTrack;
    private Bralevan.Player.Controls.RoundedPanel panelResults;
    private Bralevan.Player.Controls.CommandButton buttonImport;
    private System.Windows.Forms.ProgressBar pbProgress;
    private System.Windows.Forms.LinkLabel linkLog;
    private Bralevan.Player.Controls.RoundedPanel panelLog;
    private System.Windows.Forms.ListBox boxUpdate;
    /// <summary>
    /// Number of distinct groups completed so far. Each group owns a band of 100 progress units and
    /// this counter picks the band, so with 3 groups the bar runs from 0 to 300.
    /// </summary>
    int _currentGroup = 0;

    #endregion

    #region ctor

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportForm));
      System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("Please wait...");
      this.il = new System.Windows.Forms.ImageList(this.components);
      this.menu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.menuItemChangeAlbum = new System.Windows.Forms.ToolStripMenuItem();
      this.menuItemChangeTrack = new System.Windows.Forms.ToolStripMenuItem();
      this.pbProgress = new System.Windows.Forms.ProgressBar();
      this.linkLog = new System.Windows.Forms.LinkLabel();
      this.buttonImport = new Bralevan.Player.Controls.CommandButton();
      this.panelResults = new Bralevan.Player.Controls.RoundedPanel();
      this.lv = new System.Windows.Forms.ListView();
      this.colFile = new System.Windows.Forms.ColumnHeader();
      this.colView = new System.Windows.Forms.ColumnHeader();
      this.colEdit = new System.Windows.Forms.ColumnHeader();
      this.colAlbum = new System.Windows.Forms.ColumnHeader();
      this.colWork = new System.Windows.Forms.ColumnHeader();
      this.colSequence = new System.Windows.Forms.ColumnHeader();
      this.colTrack = new System.Windows.Forms.ColumnHeader();
      this.panelLog = new Bralevan.Player.Controls.RoundedPanel();
      this.boxUpdate = new System.Windows.Forms.ListBox();
      this.menu.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.buttonImport)).BeginInit();
      this.panelResults.SuspendLayout();
      this.panelLog.SuspendLayout();
      this.SuspendLayout();
      // 
      // il
      // 
      this.il.Images.AddStrip(new System.Drawing.Bitmap(112, 16));
      this.il.TransparentColor = System.Drawing.Color.Transparent;
      this.il.Images.SetKeyName(0, "P");
      this.il.Images.SetKeyName(1, "L");
      this.il.Images.SetKeyName(2, "D");
      this.il.Images.SetKeyName(3, "Q");
      this.il.Images.SetKeyName(4, "R");
      this.il.Images.SetKeyName(5, "A");
      this.il.Images.SetKeyName(6, "G");
      // 
      // menu
      // 
      this.menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemChangeAlbum,
            this.menuItemChangeTrack});
      this.menu.Name = "menu";
      this.menu.Size = new System.Drawing.Size(154, 48);
      this.menu.Opened += new System.EventHandler(this.menu_Opened);
      this.menu.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.menu_Closed);
      // 
      // menuItemChangeAlbum
      // 
      this.menuItemChangeAlbum.Name = "menuItemChangeAlbum";
      this.menuItemChangeAlbum.Size = new System.Drawing.Size(153, 22);
      this.menuItemChangeAlbum.Text = "Change album";
      // 
      // menuItemChangeTrack
      // 
      this.menuItemChangeTrack.Name = "menuItemChangeTrack";
      this.menuItemChangeTrack.Size = new System.Drawing.Size(153, 22);
      this.menuItemChangeTrack.Text = "Change track";
      // 
      // pbProgress
      // 
      this.pbProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.pbProgress.Location = new System.Drawing.Point(12, 234);
      this.pbProgress.Maximum = 1;
      this.pbProgress.Name = "pbProgress";
      this.pbProgress.Size = new System.Drawing.Size(616, 20);
      this.pbProgress.Step = 1;
      this.pbProgress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
      this.pbProgress.TabIndex = 5;
      // 
      // linkLog
      // 
      this.linkLog.ActiveLinkColor = System.Drawing.Color.Black;
      this.linkLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.linkLog.BackColor = System.Drawing.Color.Black;
      this.linkLog.ForeColor = System.Drawing.Color.Black;
      this.linkLog.LinkColor = System.Drawing.Color.Black;
      this.linkLog.Location = new System.Drawing.Point(679, -1);
      this.linkLog.Name = "linkLog";
      this.linkLog.Size = new System.Drawing.Size(63, 13);
      this.linkLog.TabIndex = 6;
      this.linkLog.TabStop = true;
      this.linkLog.Text = "Toggle log";
      this.linkLog.TextAlign = System.Drawing.ContentAlignment.TopRight;
      this.linkLog.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLog_LinkClicked);
      // 
      // buttonImport
      // 
      this.buttonImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonImport.DialogResult = System.Windows.Forms.DialogResult.None;
      this.buttonImport.Location = new System.Drawing.Point(634, 228);
      this.buttonImport.MaximumSize = new System.Drawing.Size(96, 26);
      this.buttonImport.MinimumSize = new System.Drawing.Size(96, 26);
      this.buttonImport.Name = "buttonImport";
      this.buttonImport.Shadow = false;
      this.buttonImport.Size = new System.Drawing.Size(96, 26);
      this.buttonImport.TabIndex = 5;
      this.buttonImport.TabStop = false;
      this.buttonImport.Text = "Import";
      this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
      // 
      // panelResults
      // 
      this.panelResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panelResults.BackColor = System.Drawing.SystemColors.Control;
      this.panelResults.Controls.Add(this.lv);
      this.panelResults.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(36)))), ((int)(((byte)(43)))));
      this.panelResults.Location = new System.Drawing.Point(12, 12);
      this.panelResults.Name = "panelResults";
      this.panelResults.Padding = new System.Windows.Forms.Padding(3);
      this.panelResults.Size = new System.Drawing.Size(718, 210);
      this.panelResults.TabIndex = 4;
      // 
      // lv
      // 
      this.lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFile,
            this.colView,
            this.colEdit,
            this.colAlbum,
            this.colWork,
            this.colSequence,
            this.colTrack});
      this.lv.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lv.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lv.FullRowSelect = true;
      this.lv.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this.lv.HideSelection = false;
      listViewItem1.StateImageIndex = 0;
      this.lv.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
      this.lv.Location = new System.Drawing.Point(3, 3);
      this.lv.MultiSelect = false;
      this.lv.Name = "lv";
      this.lv.ShowItemToolTips = true;
      this.lv.Size = new System.Drawing.Size(712, 204);
      this.lv.SmallImageList = this.il;
      this.lv.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this.lv.TabIndex = 0;
      this.lv.UseCompatibleStateImageBehavior = false;
      this.lv.View = System.Windows.Forms.View.Details;
      this.lv.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lv_MouseUp);
      // 
      // colFile
      // 
      this.colFile.Text = "File";
      this.colFile.Width = 90;
      // 
      // colView
      // 
      this.colView.Text = "";
      this.colView.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.colView.Width = 40;
      // 
      // colEdit
      // 
      this.colEdit.Text = "";
      this.colEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.colEdit.Width = 40;
      // 
      // colAlbum
      // 
      this.colAlbum.Text = "Album";
      this.colAlbum.Width = 146;
      // 
      // colWork
      // 
      this.colWork.Text = "Work";
      this.colWork.Width = 159;
      // 
      // colSequence
      // 
      this.colSequence.Text = "#";
      this.colSequence.Width = 41;
      // 
      // colTrack
      // 
      this.colTrack.Text = "Track";
      this.colTrack.Width = 173;
      // 
      // panelLog
      // 
      this.panelLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panelLog.BackColor = System.Drawing.SystemColors.Control;
      this.panelLog.Controls.Add(this.boxUpdate);
      this.panelLog.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(36)))), ((int)(((byte)(43)))));
      this.panelLog.Location = new System.Drawing.Point(12, 12);
      this.panelLog.Name = "panelLog";
      this.panelLog.Padding = new System.Windows.Forms.Padding(3);
      this.panelLog.Size = new System.Drawing.Size(718, 210);
      this.panelLog.TabIndex = 5;
      // 
      // boxUpdate
      // 
      this.boxUpdate.Dock = System.Windows.Forms.DockStyle.Fill;
      this.boxUpdate.FormattingEnabled = true;
      this.boxUpdate.IntegralHeight = false;
      this.boxUpdate.Location = new System.Drawing.Point(3, 3);
      this.boxUpdate.Name = "boxUpdate";
      this.boxUpdate.Size = new System.Drawing.Size(712, 204);
      this.boxUpdate.TabIndex = 2;
      // 
      // ImportForm
      // 
      this.BackColor = System.Drawing.Color.Black;
      this.ClientSize = new System.Drawing.Size(742, 266);
      this.Controls.Add(this.buttonImport);
      this.Controls.Add(this.pbProgress);
      this.Controls.Add(this.panelResults);
      this.Controls.Add(this.linkLog);
      this.Controls.Add(this.panelLog);
      this.MinimumSize = new System.Drawing.Size(750, 300);
      this.Name = "ImportForm2";
      this.Text = "Import";
      this.Load += new System.EventHandler(this.ImportForm_Load);
      this.menu.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.buttonImport)).EndInit();
      this.panelResults.ResumeLayout(false);
      this.panelLog.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // The components container owns the image list and context menu built in
      // InitializeComponent, so disposing it releases them with the form.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Initialises a new instance of the <see cref="ImportForm"/> class.
    /// </summary>
    /// <param name="handler">The handler.</param>
    /// <param name="engine">The engine.</param>
    /// <param name="files">The files.</param>
    public ImportForm(Handler handler, Engine engine, ICollection<string> files)
      : this(handler, engine, files, false) { }

    /// <summary>
    /// Initialises a new instance of the <see cref="ImportForm"/> class.
    /// </summary>
    /// <param name="handler">The handler.</param>
    /// <param name="engine">The engine.</param>
    /// <param name="files">The files.</param>
    /// <param name="bypass">if set to <c>true</c> [bypass].</param>
    public ImportForm(Handler handler, Engine engine, ICollection<string> files, bool bypass)
    {
      // The arguments are checked before InitializeComponent, so a bad call throws before any
      // control is built.
      if (handler == null)
      {
        throw new ArgumentNullException("handler");
      }
      if (engine == null)
      {
        throw new ArgumentNullException("engine");
      }
      if (files == null)
      {
        throw new ArgumentNullException("files");
      }
      if (files.Count == 0)
      {
        throw new InvalidOperationException("No files");
      }
      // With bypass true the TrackUI.Validate check is skipped, and the same flag is passed on to
      // the Identifier; otherwise a failed check stops construction with NotValidatedException.
      if (!bypass && !TrackUI.Validate(handler, null))
      {
        throw new MusicVault.NotValidatedException("Web services cannot be used until your email address has been validated.");
      }

      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      this._handler = handler;
      this._files = new List<string>(files);
      // Sorted with the default string comparer, so the identifier receives the files in name
      // order.
      this._files.Sort();
      this._identifier = new Bralevan.Player.Identifier.Identifier(handler, engine, this._files, this, bypass);
      // The handlers are attached here, before ImportForm_Load calls Go, so they are in place for
      // every update raised during the run.
      this._identifier.StatusUpdate += new EventHandler<StatusUpdateEventArgs>(this.identifier_StatusUpdate);
      this._identifier.FileStatusUpdate += new EventHandler<FileStatusUpdateEventArgs>(this.identifier_FileStatusUpdate);
      this._identifier.GroupStatusUpdate += new EventHandler<GroupStatusUpdateEventArgs>(this.identifier_GroupStatusUpdate);
    }

    // The identifier raises its updates on worker threads, so each handler hands itself over to
    // the UI thread before touching controls.
    void identifier_GroupStatusUpdate(object sender, GroupStatusUpdateEventArgs e)
    {
      if (this.InvokeRequired)
      {
        // BeginInvoke queues this handler with the same arguments and returns at once, so the
        // raising thread does not wait for the UI.
        this.BeginInvoke(new EventHandler<GroupStatusUpdateEventArgs>(this.identifier_GroupStatusUpdate), sender, e);
        return;
      }
      // Every update is logged whatever its type, and TopIndex moves to the newest entry so the
      // log stays scrolled to the bottom.
      this.boxUpdate.Items.Add("Group: " + e.Entry);
      this.boxUpdate.TopIndex = this.boxUpdate.Items.Count - 1;
      // Progress is offset by the current band: with _currentGroup 1 and Progress 40 the bar shows
      // 140. Values of -1 or below are skipped.
      if (e.UpdateType == StatusUpdateType.Progress && e.Progress > -1)
      {
        pbProgress.Value = _currentGroup * 100 + e.Progress;
      }
      if (e.UpdateType == StatusUpdateType.Complete)
      {
        // The group counter advances before the rows are refreshed, so later progress events land
        // in the next group's band. A group that completes again (a forced album) is not counted.
        if (this.lv.Groups[e.Group.Name] == null) _currentGroup++;
        this.UpdateGroup(e.Group);
      }
    }

    void identifier_FileStatusUpdate(object sender, FileStatusUpdateEventArgs e)
    {
      if (this.InvokeRequired)
      {
        this.BeginInvoke(new EventHandler<FileStatusUpdateEventArgs>(this.identifier_FileStatusUpdate), sender, e);
        return;
      }
      this.boxUpdate.Items.Add("File: " + e.Entry);
      this.boxUpdate.TopIndex = this.boxUpdate.Items.Count - 1;
      // A file completion refreshes only that file's row; UpdateFile finds the row through its
      // group, so the group must already be in the list view.
      if (e.UpdateType == StatusUpdateType.Complete)
      {
        this.UpdateFile(e.File);
      }
    }

    void identifier_StatusUpdate(object sender, StatusUpdateEventArgs e)
    {
      if (this.InvokeRequired)
      {
        this.BeginInvoke(new EventHandler<StatusUpdateEventArgs>(this.identifier_StatusUpdate), sender, e);
        return;
      }
      // General messages are logged without the "Group: " or "File: " prefix used by the other two
      // handlers.
      this.boxUpdate.Items.Add(e.Entry);
      this.boxUpdate.TopIndex = this.boxUpdate.Items.Count - 1;
      if (e.UpdateType == StatusUpdateType.Complete)
      {
        // Clears the wait cursor set in ImportForm_Load once the run reports Complete.
        this.Cursor = Cursors.Default;
      }
    }
    #endregion

    void ImportForm_Load(object sender, EventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
      Bralevan.Player.Controls.Utils.DoubleBufferListView(this.lv);
      this._identifier.Initialise();
      this.pbProgress.Minimum = 0;
      // Each group gets 100 units, matching the offset in identifier_GroupStatusUpdate; this
      // replaces the designer's Maximum of 1.
      this.pbProgress.Maximum = this._identifier.GroupCount * 100;
      // Go is called only after the bar is sized, so progress values fall inside the new range.
      this._identifier.Go();
    }

    void linkLog_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // Both panels share the same bounds, and the one sent to the back is hidden. Tag starts
      // null, so the first click sets it to panelResults and sends the results back, showing the
      // log; the next click sends the log back and shows the results again.
      if (this.linkLog.Tag == this.panelResults)
      {
        this.linkLog.Tag = this.panelLog;
      }
      else
      {
        this.linkLog.Tag = this.panelResults;
      }
      ((Control) this.linkLog.Tag).SendToBack();
    }

    void UpdateGroup(IdentifierGroup group)
    {
      // No groups yet means this is the first completed group: the "Please wait..." row is
      // removed, checkboxes are turned on for choosing what to import, and the File column is
      // narrowed to 30.
      if (this.lv.Groups.Count == 0)
      {
        lv.Items.Clear();
        lv.CheckBoxes = true;
        lv.Columns[colFile.Index].Width = 30;
      }
      // List view groups are keyed by the identifier group's Name, show its DisplayName as header,
      // and keep the IdentifierGroup in Tag.
      var lg = lv.Groups[group.Name];
      if (lg == null)
      {
        lg = new ListViewGroup(group.Name, group.DisplayName);
        lg.Tag = group;
        lv.Groups.Add(lg);
      }
      // BeginUpdate and EndUpdate bracket the refresh so the list redraws once; the finally keeps
      // them paired even if a file update throws.
      this.lv.BeginUpdate();
      try
      {
        foreach (IdentifierFile file in group.Files)
        {
          this.UpdateFile(file);
        }
      }
      finally
      {
        this.lv.EndUpdate();
      }
    }

    void UpdateFile(IdentifierFile file)
    {
      var listGroup = this.lv.Groups[file.Group.Name];
      // Rows are found by filename within the file's group, so a repeated update reuses the
      // existing row instead of adding a second one.
      ListViewItem lvi = listGroup.Items[file.Filename];
      if (lvi == null)
      {
        // The filename is both key and text, and with ascending sorting new rows take their place
        // by name.
        lvi = this.lv.Items.Add(file.Filename, file.Filename, null);
        // Turned off so the per-cell fonts and colours set below are used instead of the row's
        // style.
        lvi.UseItemStyleForSubItems = false;
        // One blank sub-item for each further column, 6 for the 7 columns, so every
        // SubItems[col.Index] below is in range.
        for (int i = 1; i < this.lv.Columns.Count; i++)
        {
          lvi.SubItems.Add("");
        }
        lvi.Tag = file;
        listGroup.Items.Add(lvi);        
      }
      // Only files with a matched remote track get filled in and checked. New rows start
      // unchecked, so files with no match are left out of the import. With no remote track id
      // the lookup is skipped, as filtering on null would match local-only tracks.
      var remoteTrack = file.RemoteTrackId.HasValue ? this._handler.Track.GetOne(Track.Field.RemoteId, file.RemoteTrackId) : null;
      if (remoteTrack != null)
      {
        Proxy<Work.Field> pw = remoteTrack.FirstSpecificProxy<Work.Field>();
        Proxy<Album.Field> pa = remoteTrack.FirstSpecificProxy<Album.Field>();
        // Edit and View are drawn as red underlined text, and lv_MouseUp treats clicks on these
        // cells as links.
        lvi.SubItems[colEdit.Index].Text = "Edit";
        lvi.SubItems[colEdit.Index].ForeColor = Colors.Red;
        lvi.SubItems[colEdit.Index].Font = new Font(lvi.Font, FontStyle.Underline);
        lvi.SubItems[colView.Index].Text = "View";
        lvi.SubItems[colView.Index].ForeColor = Colors.Red;
        lvi.SubItems[colView.Index].Font = new Font(lvi.Font, FontStyle.Underline);
        lvi.SubItems[colAlbum.Index].Text = pa.ValueString(Album.Field.Title);
        lvi.SubItems[colWork.Index].Text = pw.ValueString(Work.Field.Title);
        // The local sequence and disc may be missing, so they stay nullable, while the remote
        // values are read with .Value.
        var locTrack = file.LocalTrack;
        var localSequence = locTrack.ValueLong(Track.Field.Sequence);
        var localDiscNo = locTrack.ValueLong(Track.Field.DiscNumber);
        long remSequence, remDiscNo;
        // The cell shows the remote sequence then disc, for example "4-1" for sequence 4 on disc
        // 1.
        lvi.SubItems[colSequence.Index].Text = (remSequence = remoteTrack.ValueLong(Track.Field.Sequence).Value) + "-" + (remDiscNo = remoteTrack.ValueLong(Track.Field.DiscNumber).Value);
        // sequenceDiffers is true when a local value is present and differs from the remote one. Local
        // sequence 3 against remote 4 highlights the cell, while a missing local value never does.
        var sequenceDiffers = (localSequence.HasValue && localSequence.Value != remSequence) || (localDiscNo.HasValue && localDiscNo.Value != remDiscNo);
        lvi.SubItems[colSequence.Index].Font = sequenceDiffers ? new Font(lvi.Font, FontStyle.Bold) : lvi.Font;
        lvi.SubItems[colSequence.Index].BackColor = sequenceDiffers ? Colors.Red : lv.BackColor;
        lvi.SubItems[colTrack.Index].Text = remoteTrack.ValueString(Track.Field.Title);
        // Rows are only checked here, never unchecked, so a row the user unchecked is checked
        // again if its file completes again.
        if (!lvi.Checked)
        {
          lvi.Checked = true;
        }
      }
    }

    void buttonImport_Click(object sender, EventArgs e)
    {
      // Only checked rows are imported. The placeholder row cannot be among them, as checkboxes
      // are turned on only when it is removed.
      IList<IdentifierFile> files = new List<IdentifierFile>();
      foreach (ListViewItem lvi in this.lv.Items)
      {
        if (lvi.Checked)
        {
          // do import
          files.Add((IdentifierFile)lvi.Tag);
        }
      }

      // DoImport runs inside the handler's transaction, and the delegate returns whether DoImport
      // returned any entries.
      this._handler.InTransaction(delegate { return this._identifier.DoImport(files).Count > 0; });

      // The form closes with OK however many files were imported.
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    #region menu stuff

    void menu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
    {
      // Puts the window colour back on the rows tinted when the menu opened.
      this.SetSelectedGroupBackColor(SystemColors.Window);
    }

    void menu_Opened(object sender, EventArgs e)
    {
      // Tints every row in the selected row's group, since the album choices in the menu act on
      // the whole group.
      this.SetSelectedGroupBackColor(Color.LightPink);
    }

    private void SetSelectedGroupBackColor(Color c)
    {
      if (this.lv.SelectedItems.Count > 0)
      {
        foreach (ListViewItem row in lv.SelectedItems[0].Group.Items)
        {
          row.BackColor = c;
        }
      }
    }

    private void ShowMenu(ListViewItem lvi, Point p)
    {
      // The "Please wait..." row has no file, so it has no menu.
      if (lvi != null && lvi.Tag != null)
      {
        IdentifierFile file = (IdentifierFile) lvi.Tag;
        // Both submenus are cleared and rebuilt on each opening, so they show the clicked row and
        // the group's current candidates.
        menuItemChangeAlbum.DropDownItems.Clear();
        ToolStripLabelTextBoxMenuItem getByBarcode = new ToolStripLabelTextBoxMenuItem();
        getByBarcode.LabelText = "Enter barcode:";
        getByBarcode.Click += new EventHandler(getByBarcode_Click);
        getByBarcode.Tag = lvi;
        menuItemChangeAlbum.DropDownItems.Add(getByBarcode);
        // The Tag carries the row so the click handler can reach its file and group.
        menuItemChangeAlbum.DropDownItems.Add("Get more...", null, new EventHandler(getMoreAlbumsItem_Click)).Tag = lvi;
        foreach (PossibleAlbum pa in file.Group.PossibleAlbums)
        {
          // Candidates without album details are skipped; each shown entry lists artist, full
          // name, label, parent label and album code, one per line, leaving out empty ones.
          if (pa.album != null)
          {
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(pa.album.artist)) sb.AppendLine(pa.album.artist);
            if (!string.IsNullOrEmpty(pa.album.full_name)) sb.AppendLine(pa.album.full_name);
            if (!string.IsNullOrEmpty(pa.album.label)) sb.AppendLine(pa.album.label);
            if (!string.IsNullOrEmpty(pa.album.parent_label)) sb.AppendLine(pa.album.parent_label);
            if (!string.IsNullOrEmpty(pa.album_code)) sb.AppendLine(pa.album_code);
            ToolStripAlbumMenuItem item = new ToolStripAlbumMenuItem();
            item.ItemText = sb.ToString();
            item.Click += new EventHandler(changeAlbumItem_Click);
            // Tag pairs the row with the album id, unpacked by changeAlbumItem_Click.
            item.Tag = new object[] { lvi, pa.album_id };
            // Marks the album the file is matched to now; a file with no remote album marks none.
            item.ItemSelected = pa.album_id == file.RemoteAlbumId && file.RemoteAlbumId.HasValue;
            item.ImageLocation = pa.album.album_image_url.Replace("XXX", "75");
            this.menuItemChangeAlbum.DropDownItems.Add(item);
          }
        }
        menuItemChangeTrack.DropDownItems.Clear();
        // The track submenu stays disabled unless the matched album is found locally and has at
        // least one track.
        menuItemChangeTrack.Enabled = false;
        if (file.RemoteAlbumId.HasValue && file.RemoteAlbumId.Value > 0)
        {
          // Looks up the local album by its remote id, with a Null extended value on the track
          // file path as a second condition.
          Dictionary<object, object> filter = new Dictionary<object, object>(2);
          filter.Add(Album.Field.RemoteId, file.RemoteAlbumId.Value);
          filter.Add(Track.Field.FilePath, new ExtendedValue(ExtendedValueType.Null, ExtendedValueOperation.None));
          Proxy<Album.Field> pa = this._handler.Album.GetOne(filter);
          if (pa != null)
          {
            var pts = pa.SpecificProxies<Track.Field>();
            if (pts != null && pts.Count > 0)
            {
              foreach (Proxy<Track.Field> pt in pts)
              {
                Proxy<Work.Field> pw = pt.FirstSpecificProxy<Work.Field>();
                var sb = new StringBuilder();
                // Entries read "sequence-disc, work: name", for example "3-1, Symphony No. 5:
                // Allegro". Any part that is missing is left out along with its separator.
                var l = pt.ValueLong(Track.Field.Sequence);
                if (l.HasValue)
                {
                  sb.Append(l.Value + "-");
                }
                l = pt.ValueLong(Track.Field.DiscNumber);
                if (l.HasValue)
                {
                  sb.Append(l.Value);
                }
                if (sb.Length > 0)
                {
                  sb.Append(", ");
                }
                if (pw != null && !string.IsNullOrEmpty(pw.ValueString(Work.Field.Title)))
                {
                  sb.Append(pw.ValueString(Work.Field.Title) + ": ");
                }
                sb.Append(pt.ValueString(Track.Field.Title));
                // Adding by text creates a ToolStripMenuItem, which the cast below relies on to
                // set Checked.
                ToolStripItem tsi = this.menuItemChangeTrack.DropDownItems.Add(sb.ToString());
                tsi.Click += new EventHandler(this.changeTrackItem_Click);
                // Tag pairs the row with the track's remote id for changeTrackItem_Click, and the
                // check marks the track the file is matched to now.
                tsi.Tag = new object[] { lvi, pt.ValueLong(Track.Field.RemoteId).Value };
                ((ToolStripMenuItem) tsi).Checked = (pt.ValueLong(Track.Field.RemoteId).Value == file.RemoteTrackId);
              }
              this.menuItemChangeTrack.Enabled = true;
            }
          }
        }
        menu.Show(p);
      }
    }

    void lv_MouseUp(object sender, MouseEventArgs e)
    {
      // HitTest finds the row and the cell under the pointer; both are null over empty space.
      ListViewItem lvi = this.lv.HitTest(e.Location).Item;
      ListViewItem.ListViewSubItem lvsi = this.lv.HitTest(e.Location).SubItem;
      // A right click opens the menu; ShowMenu ignores empty space and the placeholder row.
      if (e.Button == MouseButtons.Right)
      {
        this.ShowMenu(lvi, this.lv.PointToScreen(e.Location));
      }
      else if (lvsi != null && lvi.Tag != null)
      {
        // A left click on the Edit cell opens the same menu at the pointer.
        if (lvsi.Equals(lvi.SubItems[colEdit.Index]))
        {
          this.ShowMenu(lvi, this.lv.PointToScreen(e.Location));
        }
        else if (lvsi.Equals(lvi.SubItems[colView.Index]) && ((IdentifierFile)lvi.Tag).RemoteTrackId.HasValue)
        {
          // The View cell maps the remote track id to the local track Id and opens that track in
          // EditAlbumForm as a modal dialog; nothing opens if no local track has that remote id.
          var l = this._handler.Track.GetFieldOne<long>(Track.Field.Id, Track.Field.RemoteId, ((IdentifierFile)lvi.Tag).RemoteTrackId.Value);
          if (l.HasValue)
          {
            // The wait cursor covers only building the dialog and is reset before it is shown.
            this.Cursor = Cursors.WaitCursor;
            using (EditAlbumForm eaf = new EditAlbumForm(this._handler, EditingItem.Track, l.Value, true))
            {
              this.Cursor = Cursors.Default;
              eaf.ShowDialog(this);
            }
          }
        }
      }
    }

    void getByBarcode_Click(object sender, EventArgs e)
    {
      var barcodeItem = (ToolStripLabelTextBoxMenuItem)sender;
      // The barcode typed into the menu's text box is used as entered, for the whole group of the
      // clicked row.
      var barcode = barcodeItem.TextBoxText;
      var lvi = (ListViewItem)barcodeItem.Tag;
      var file = (IdentifierFile)lvi.Tag;
      this._identifier.InsertIntoPossibleAlbumsByBarcode(file.Group, barcode);
    }

    void changeTrackItem_Click(object sender, EventArgs e)
    {
      var tsmi = (ToolStripDropDownItem)sender;
      object[] vals = (object[])tsmi.Tag;
      var lvi = (ListViewItem)vals[0];
      // ShowMenu stored the row and the remote track id in this Tag.
      var trackId = (long)vals[1];
      IdentifierFile file = (IdentifierFile)lvi.Tag;
      this._identifier.ForceTrack(file, trackId);
    }

    void getMoreAlbumsItem_Click(object sender, EventArgs e)
    {
      ToolStripDropDownItem tsmi = (ToolStripDropDownItem)sender;
      ListViewItem lvi = (ListViewItem)tsmi.Tag;
      var file = (IdentifierFile)lvi.Tag;
      // The album submenu is rebuilt from PossibleAlbums on each opening, so any candidates the
      // identifier adds show up the next time the menu opens.
      this._identifier.GetMorePossibleAlbums(file.Group);
    }

    void changeAlbumItem_Click(object sender, EventArgs e)
    {
      var tsmi = (ToolStripAlbumMenuItem)sender;
      object[] vals = (object[])tsmi.Tag;
      var lvi = (ListViewItem)vals[0];
      // Convert.ToInt64 reads the stored album id whatever integer type it was boxed as.
      var albumId = Convert.ToInt64(vals[1]);
      var file = (IdentifierFile)lvi.Tag;
      // The forced album applies to the file's whole group, not only the clicked row.
      this._identifier.ForceAlbum(file.Group, albumId);
    }
    #endregion
  }
}
