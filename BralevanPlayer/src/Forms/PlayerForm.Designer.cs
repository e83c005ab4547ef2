using System;
using System.Drawing;
using System.Threading;
using System.Web.Services;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using Dotnetrix.Controls;

using Bralevan.Player.Controls;

namespace Bralevan.Player.Forms {
	public partial class PlayerForm : System.Windows.Forms.Form {

		/// <summary>
		/// Designer-built layout: the home and collection panels share one content area and
		/// overlap.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlayerForm));
			this.menuPlaylistTreeClick = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuPlaylistTreeClickNew = new System.Windows.Forms.ToolStripMenuItem();
			this.imlPlaylistTree = new System.Windows.Forms.ImageList(this.components);
			this.menuPlaylistTreeContext = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuPlaylistTreeContextEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.menuPlaylistTreeContextDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.tip = new System.Windows.Forms.ToolTip(this.components);
			this.menuTrack = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuTrackEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.menuTrackDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.panelHomeContainer = new System.Windows.Forms.Panel();
			this.panelMain = new Bralevan.Player.Controls.RoundedPanel();
			this.tableMainPanelContainer = new System.Windows.Forms.TableLayoutPanel();
			this.panelMainBottomRightContainer = new Bralevan.Player.Controls.RoundedPanel();
			this.webMainRight = new System.Windows.Forms.WebBrowser();
			this.panelMainLeftContainer = new Bralevan.Player.Controls.RoundedPanel();
			this.webMainLeft = new System.Windows.Forms.WebBrowser();
			this.panelMainMiddleContainer = new Bralevan.Player.Controls.RoundedPanel();
			this.webMainMiddle = new System.Windows.Forms.WebBrowser();
			this.panelOptions = new Bralevan.Player.Controls.RoundedPanel();
			this.commandManageCollectionPurgeDatabase = new Bralevan.Player.Controls.CommandButton();
			this.commandManageCollectionAbout = new Bralevan.Player.Controls.CommandButton();
			this.buttonOptionsRipFolder = new System.Windows.Forms.Button();
			this.buttonOptionsMusicFolder = new System.Windows.Forms.Button();
			this.labelOptionsMusicFolder = new System.Windows.Forms.Label();
			this.labelOptionsSendPlaylists = new System.Windows.Forms.Label();
			this.labelOptionsRipFolder = new System.Windows.Forms.Label();
			this.labelOptionsRipFormat = new System.Windows.Forms.Label();
			this.labelOptionsSendImportedTracks = new System.Windows.Forms.Label();
			this.labelOptionsSendRatings = new System.Windows.Forms.Label();
			this.checkOptionsSendImportedTracks = new System.Windows.Forms.CheckBox();
			this.checkOptionsSendRatings = new System.Windows.Forms.CheckBox();
			this.checkOptionsSendPlaylists = new System.Windows.Forms.CheckBox();
			this.comboOptionsRipFormat = new System.Windows.Forms.ComboBox();
			this.textOptionsRipFolder = new System.Windows.Forms.TextBox();
			this.textOptionsMusicFolder = new System.Windows.Forms.TextBox();
			this.labelOptionsStartupView = new System.Windows.Forms.Label();
			this.comboOptionsStartupView = new System.Windows.Forms.ComboBox();
			this.labelOptionsStartupTab = new System.Windows.Forms.Label();
			this.comboOptionsStartupTab = new System.Windows.Forms.ComboBox();
			this.panelCollectionContainer = new System.Windows.Forms.Panel();
			this.splitCollection = new Bralevan.Player.Controls.SplitContainerEx();
			this.splitCollectionLeft = new Bralevan.Player.Controls.SplitContainerEx();
			this.headedPanelTopLeft = new Bralevan.Player.Controls.HeadedPanelMain();
			this.panelTopLeft = new Bralevan.Player.Controls.StackPanel();
			this.headedPanelBottomLeft = new Bralevan.Player.Controls.HeadedPanel();
			this.panelRatings = new System.Windows.Forms.Panel();
			this.labelPerformance = new System.Windows.Forms.Label();
			this.labelQuality = new System.Windows.Forms.Label();
			this.ratingQuality = new Bralevan.Player.Controls.StarRatingControl();
			this.ratingPerformance = new Bralevan.Player.Controls.StarRatingControl();
			this.lvBottomLeft = new System.Windows.Forms.ListView();
			this.lvBottomLeftColumnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.lvBottomLeftColumnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.splitCollectionRight = new Bralevan.Player.Controls.SplitContainerEx();
			this.headedPanelTopRight = new Bralevan.Player.Controls.HeadedPanel();
			this.panelTopRight = new Bralevan.Player.Controls.StackPanel();
			this.dropZone = new Bralevan.Player.Controls.DropZone();
			this.headedPanelBottomRight = new Bralevan.Player.Controls.HeadedPanelPlaylist();
			this.treePlaylist = new System.Windows.Forms.TreeView();
			this.panelContent = new System.Windows.Forms.Panel();
			this.checkMyCollectionFilterGroupByCategory = new System.Windows.Forms.CheckBox();
			this.textSearch = new System.Windows.Forms.TextBox();
			this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.menuTray = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuItemTrayManageCollection = new System.Windows.Forms.ToolStripMenuItem();
			this.ripCDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.playToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pauseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.backToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.forwardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.picTabHome = new System.Windows.Forms.PictureBox();
			this.picTabCollection = new System.Windows.Forms.PictureBox();
			this.radioFilterCd = new System.Windows.Forms.RadioButton();
			this.radioFilterPlaylist = new System.Windows.Forms.RadioButton();
			this.radioFilterWork = new System.Windows.Forms.RadioButton();
			this.radioFilterAlbum = new System.Windows.Forms.RadioButton();
			this.radioFilterPlaying = new System.Windows.Forms.RadioButton();
			this.flowFilterRight = new System.Windows.Forms.FlowLayoutPanel();
			this.linkUserGuide = new System.Windows.Forms.LinkLabel();
			this.flowFilterLeft = new System.Windows.Forms.FlowLayoutPanel();
			this.comboMyCollectionFilterCategory = new Bralevan.Player.Controls.ComboBoxEx();
			this.comboMyCollectionFilterPeriod = new Bralevan.Player.Controls.ComboBoxEx();
			this.tableFilter = new System.Windows.Forms.TableLayoutPanel();
			this.timerPosition = new System.Windows.Forms.Timer(this.components);
			this.picHelp = new System.Windows.Forms.PictureBox();
			this.buttonSearch = new Bralevan.Player.Controls.ImageButton();
			this.panelLogo = new Bralevan.Player.Controls.RoundedPanel();
			this.picLogo = new System.Windows.Forms.PictureBox();
			this.panelBannerAd = new Bralevan.Player.Controls.RoundedPanel();
			this.picBannerAd = new System.Windows.Forms.PictureBox();
			this.panelMyCollectionPlayer = new Bralevan.Player.Controls.GradientPanel();
			this.picVolume = new System.Windows.Forms.PictureBox();
			this.buttonSkipForward = new Bralevan.Player.Controls.ImageButton();
			this.buttonSkipBack = new Bralevan.Player.Controls.ImageButton();
			this.labelPosition = new System.Windows.Forms.Label();
			this.trackPosition = new Dotnetrix.Controls.TrackBar();
			this.labelStatus = new System.Windows.Forms.Label();
			this.buttonPause = new Bralevan.Player.Controls.ImageButton();
			this.buttonPlay = new Bralevan.Player.Controls.ImageButton();
			this.trackVolume = new Dotnetrix.Controls.TrackBar();
			this.buttonRip = new Bralevan.Player.Controls.ImageButton();
			this.linkSurvey = new System.Windows.Forms.LinkLabel();
			this.menuPlaylistTreeClick.SuspendLayout();
			this.menuPlaylistTreeContext.SuspendLayout();
			this.menuTrack.SuspendLayout();
			this.panelHomeContainer.SuspendLayout();
			this.panelMain.SuspendLayout();
			this.tableMainPanelContainer.SuspendLayout();
			this.panelMainBottomRightContainer.SuspendLayout();
			this.panelMainLeftContainer.SuspendLayout();
			this.panelMainMiddleContainer.SuspendLayout();
			this.panelOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.commandManageCollectionPurgeDatabase)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.commandManageCollectionAbout)).BeginInit();
			this.panelCollectionContainer.SuspendLayout();
			this.splitCollection.Panel1.SuspendLayout();
			this.splitCollection.Panel2.SuspendLayout();
			this.splitCollection.SuspendLayout();
			this.splitCollectionLeft.Panel1.SuspendLayout();
			this.splitCollectionLeft.Panel2.SuspendLayout();
			this.splitCollectionLeft.SuspendLayout();
			this.headedPanelTopLeft.SuspendLayout();
			this.headedPanelBottomLeft.SuspendLayout();
			this.panelRatings.SuspendLayout();
			this.splitCollectionRight.Panel1.SuspendLayout();
			this.splitCollectionRight.Panel2.SuspendLayout();
			this.splitCollectionRight.SuspendLayout();
			this.headedPanelTopRight.SuspendLayout();
			this.headedPanelBottomRight.SuspendLayout();
			this.panelContent.SuspendLayout();
			this.menuTray.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picTabHome)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picTabCollection)).BeginInit();
			this.flowFilterRight.SuspendLayout();
			this.flowFilterLeft.SuspendLayout();
			this.tableFilter.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picHelp)).BeginInit();
			this.panelLogo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
			this.panelBannerAd.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picBannerAd)).BeginInit();
			this.panelMyCollectionPlayer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picVolume)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackPosition)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackVolume)).BeginInit();
			this.SuspendLayout();
			// 
			// menuPlaylistTreeClick
			// 
			this.menuPlaylistTreeClick.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuPlaylistTreeClickNew});
			this.menuPlaylistTreeClick.Name = "TreeMenu";
			this.menuPlaylistTreeClick.Size = new System.Drawing.Size(143, 26);
			this.menuPlaylistTreeClick.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.TreeMenu_ItemClicked);
			// 
			// menuPlaylistTreeClickNew
			// 
			this.menuPlaylistTreeClickNew.Name = "menuPlaylistTreeClickNew";
			this.menuPlaylistTreeClickNew.Size = new System.Drawing.Size(142, 22);
			this.menuPlaylistTreeClickNew.Text = "New playlist";
			// 
			// imlPlaylistTree
			// 
			this.imlPlaylistTree.Images.Add(global::Bralevan.Player.Properties.Resources.p_2);
			this.imlPlaylistTree.TransparentColor = System.Drawing.Color.Transparent;
			this.imlPlaylistTree.Images.SetKeyName(0, "p2.ico");
			// 
			// menuPlaylistTreeContext
			// 
			this.menuPlaylistTreeContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuPlaylistTreeContextEdit,
            this.menuPlaylistTreeContextDelete});
			this.menuPlaylistTreeContext.Name = "TreeNodeMenu";
			this.menuPlaylistTreeContext.ShowImageMargin = false;
			this.menuPlaylistTreeContext.Size = new System.Drawing.Size(92, 48);
			this.menuPlaylistTreeContext.Text = "Edit";
			this.menuPlaylistTreeContext.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.TreeNodeMenu_ItemClicked);
			// 
			// menuPlaylistTreeContextEdit
			// 
			this.menuPlaylistTreeContextEdit.Name = "menuPlaylistTreeContextEdit";
			this.menuPlaylistTreeContextEdit.Size = new System.Drawing.Size(91, 22);
			this.menuPlaylistTreeContextEdit.Text = "Edit";
			// 
			// menuPlaylistTreeContextDelete
			// 
			this.menuPlaylistTreeContextDelete.Name = "menuPlaylistTreeContextDelete";
			this.menuPlaylistTreeContextDelete.Size = new System.Drawing.Size(91, 22);
			this.menuPlaylistTreeContextDelete.Text = "Delete";
			// 
			// tip
			// 
			this.tip.AutomaticDelay = 0;
			this.tip.AutoPopDelay = 5000;
			this.tip.InitialDelay = 0;
			this.tip.IsBalloon = true;
			this.tip.ReshowDelay = 100;
			this.tip.ShowAlways = true;
			// 
			// menuTrack
			// 
			this.menuTrack.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuTrackEdit,
            this.menuTrackDelete});
			this.menuTrack.Name = "contextMenuTrack";
			this.menuTrack.Size = new System.Drawing.Size(150, 48);
			// 
			// menuTrackEdit
			// 
			this.menuTrackEdit.Name = "menuTrackEdit";
			this.menuTrackEdit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Alt)));
			this.menuTrackEdit.Size = new System.Drawing.Size(149, 22);
			this.menuTrackEdit.Text = "&Edit...";
			this.menuTrackEdit.Click += new System.EventHandler(this.MenuItemTrack_Click);
			// 
			// menuTrackDelete
			// 
			this.menuTrackDelete.Name = "menuTrackDelete";
			this.menuTrackDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.menuTrackDelete.Size = new System.Drawing.Size(149, 22);
			this.menuTrackDelete.Text = "&Delete";
			this.menuTrackDelete.Click += new System.EventHandler(this.MenuItemTrack_Click);
			// 
			// panelHomeContainer
			// 
			this.panelHomeContainer.Controls.Add(this.panelMain);
			this.panelHomeContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelHomeContainer.Location = new System.Drawing.Point(0, 0);
			this.panelHomeContainer.Margin = new System.Windows.Forms.Padding(0);
			this.panelHomeContainer.Name = "panelHomeContainer";
			this.panelHomeContainer.Size = new System.Drawing.Size(1015, 415);
			this.panelHomeContainer.TabIndex = 37;
			// 
			// panelMain
			// 
			this.panelMain.BackColor = System.Drawing.Color.Black;
			this.panelMain.Controls.Add(this.tableMainPanelContainer);
			this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelMain.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(36)))), ((int)(((byte)(43)))));
			this.panelMain.Location = new System.Drawing.Point(0, 0);
			this.panelMain.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.panelMain.Name = "panelMain";
			this.panelMain.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.panelMain.Size = new System.Drawing.Size(1015, 415);
			this.panelMain.TabIndex = 1;
			// 
			// tableMainPanelContainer
			// 
			this.tableMainPanelContainer.ColumnCount = 3;
			this.tableMainPanelContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableMainPanelContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableMainPanelContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableMainPanelContainer.Controls.Add(this.panelMainBottomRightContainer, 2, 1);
			this.tableMainPanelContainer.Controls.Add(this.panelMainLeftContainer, 0, 0);
			this.tableMainPanelContainer.Controls.Add(this.panelMainMiddleContainer, 1, 0);
			this.tableMainPanelContainer.Controls.Add(this.panelOptions, 2, 0);
			this.tableMainPanelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableMainPanelContainer.Location = new System.Drawing.Point(2, 3);
			this.tableMainPanelContainer.Name = "tableMainPanelContainer";
			this.tableMainPanelContainer.RowCount = 2;
			this.tableMainPanelContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableMainPanelContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableMainPanelContainer.Size = new System.Drawing.Size(1011, 409);
			this.tableMainPanelContainer.TabIndex = 5;
			// 
			// panelMainBottomRightContainer
			// 
			this.panelMainBottomRightContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panelMainBottomRightContainer.Controls.Add(this.webMainRight);
			this.panelMainBottomRightContainer.Location = new System.Drawing.Point(560, 256);
			this.panelMainBottomRightContainer.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.panelMainBottomRightContainer.Name = "panelMainBottomRightContainer";
			this.panelMainBottomRightContainer.Padding = new System.Windows.Forms.Padding(4);
			this.panelMainBottomRightContainer.Size = new System.Drawing.Size(449, 351);
			this.panelMainBottomRightContainer.TabIndex = 6;
			// 
			// webMainRight
			// 
			this.webMainRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webMainRight.IsWebBrowserContextMenuEnabled = false;
			this.webMainRight.Location = new System.Drawing.Point(4, 4);
			this.webMainRight.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.webMainRight.MinimumSize = new System.Drawing.Size(20, 20);
			this.webMainRight.Name = "webMainRight";
			this.webMainRight.ScriptErrorsSuppressed = true;
			this.webMainRight.ScrollBarsEnabled = false;
			this.webMainRight.Size = new System.Drawing.Size(441, 343);
			this.webMainRight.TabIndex = 0;
			// 
			// panelMainLeftContainer
			// 
			this.panelMainLeftContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panelMainLeftContainer.Controls.Add(this.webMainLeft);
			this.panelMainLeftContainer.Location = new System.Drawing.Point(2, 3);
			this.panelMainLeftContainer.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.panelMainLeftContainer.Name = "panelMainLeftContainer";
			this.panelMainLeftContainer.Padding = new System.Windows.Forms.Padding(4);
			this.tableMainPanelContainer.SetRowSpan(this.panelMainLeftContainer, 2);
			this.panelMainLeftContainer.Size = new System.Drawing.Size(275, 604);
			this.panelMainLeftContainer.TabIndex = 3;
			// 
			// webMainLeft
			// 
			this.webMainLeft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webMainLeft.IsWebBrowserContextMenuEnabled = false;
			this.webMainLeft.Location = new System.Drawing.Point(4, 4);
			this.webMainLeft.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.webMainLeft.MinimumSize = new System.Drawing.Size(20, 20);
			this.webMainLeft.Name = "webMainLeft";
			this.webMainLeft.ScriptErrorsSuppressed = true;
			this.webMainLeft.ScrollBarsEnabled = false;
			this.webMainLeft.Size = new System.Drawing.Size(267, 596);
			this.webMainLeft.TabIndex = 0;
			// 
			// panelMainMiddleContainer
			// 
			this.panelMainMiddleContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panelMainMiddleContainer.Controls.Add(this.webMainMiddle);
			this.panelMainMiddleContainer.Location = new System.Drawing.Point(281, 3);
			this.panelMainMiddleContainer.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.panelMainMiddleContainer.Name = "panelMainMiddleContainer";
			this.panelMainMiddleContainer.Padding = new System.Windows.Forms.Padding(4);
			this.tableMainPanelContainer.SetRowSpan(this.panelMainMiddleContainer, 2);
			this.panelMainMiddleContainer.Size = new System.Drawing.Size(275, 604);
			this.panelMainMiddleContainer.TabIndex = 4;
			// 
			// webMainMiddle
			// 
			this.webMainMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webMainMiddle.IsWebBrowserContextMenuEnabled = false;
			this.webMainMiddle.Location = new System.Drawing.Point(4, 4);
			this.webMainMiddle.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.webMainMiddle.MinimumSize = new System.Drawing.Size(20, 20);
			this.webMainMiddle.Name = "webMainMiddle";
			this.webMainMiddle.ScriptErrorsSuppressed = true;
			this.webMainMiddle.ScrollBarsEnabled = false;
			this.webMainMiddle.Size = new System.Drawing.Size(267, 596);
			this.webMainMiddle.TabIndex = 0;
			// 
			// panelOptions
			// 
			this.panelOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.panelOptions.BackColor = System.Drawing.Color.Black;
			this.panelOptions.Controls.Add(this.commandManageCollectionPurgeDatabase);
			this.panelOptions.Controls.Add(this.commandManageCollectionAbout);
			this.panelOptions.Controls.Add(this.buttonOptionsRipFolder);
			this.panelOptions.Controls.Add(this.buttonOptionsMusicFolder);
			this.panelOptions.Controls.Add(this.labelOptionsMusicFolder);
			this.panelOptions.Controls.Add(this.labelOptionsSendPlaylists);
			this.panelOptions.Controls.Add(this.labelOptionsRipFolder);
			this.panelOptions.Controls.Add(this.labelOptionsRipFormat);
			this.panelOptions.Controls.Add(this.labelOptionsSendImportedTracks);
			this.panelOptions.Controls.Add(this.labelOptionsSendRatings);
			this.panelOptions.Controls.Add(this.checkOptionsSendImportedTracks);
			this.panelOptions.Controls.Add(this.checkOptionsSendRatings);
			this.panelOptions.Controls.Add(this.checkOptionsSendPlaylists);
			this.panelOptions.Controls.Add(this.comboOptionsRipFormat);
			this.panelOptions.Controls.Add(this.textOptionsRipFolder);
			this.panelOptions.Controls.Add(this.textOptionsMusicFolder);
			this.panelOptions.Controls.Add(this.labelOptionsStartupView);
			this.panelOptions.Controls.Add(this.comboOptionsStartupView);
			this.panelOptions.Controls.Add(this.labelOptionsStartupTab);
			this.panelOptions.Controls.Add(this.comboOptionsStartupTab);
			this.panelOptions.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(36)))), ((int)(((byte)(43)))));
			this.panelOptions.Location = new System.Drawing.Point(564, 3);
			this.panelOptions.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.panelOptions.MaximumSize = new System.Drawing.Size(445, 275);
			this.panelOptions.MinimumSize = new System.Drawing.Size(445, 200);
			this.panelOptions.Name = "panelOptions";
			this.panelOptions.Padding = new System.Windows.Forms.Padding(4);
			this.panelOptions.Size = new System.Drawing.Size(445, 247);
			this.panelOptions.TabIndex = 2;
			// 
			// commandManageCollectionPurgeDatabase
			// 
			this.commandManageCollectionPurgeDatabase.DialogResult = System.Windows.Forms.DialogResult.None;
			this.commandManageCollectionPurgeDatabase.ErrorImage = null;
			this.commandManageCollectionPurgeDatabase.InitialImage = null;
			this.commandManageCollectionPurgeDatabase.Location = new System.Drawing.Point(240, 214);
			this.commandManageCollectionPurgeDatabase.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.commandManageCollectionPurgeDatabase.MaximumSize = new System.Drawing.Size(96, 26);
			this.commandManageCollectionPurgeDatabase.MinimumSize = new System.Drawing.Size(96, 26);
			this.commandManageCollectionPurgeDatabase.Name = "commandManageCollectionPurgeDatabase";
			this.commandManageCollectionPurgeDatabase.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.commandManageCollectionPurgeDatabase.Shadow = false;
			this.commandManageCollectionPurgeDatabase.Size = new System.Drawing.Size(96, 26);
			this.commandManageCollectionPurgeDatabase.TabIndex = 15;
			this.commandManageCollectionPurgeDatabase.TabStop = false;
			this.commandManageCollectionPurgeDatabase.Text = "Purge database";
			this.commandManageCollectionPurgeDatabase.Click += new System.EventHandler(this.commandManageCollectionPurgeDatabase_Click);
			// 
			// commandManageCollectionAbout
			// 
			this.commandManageCollectionAbout.DialogResult = System.Windows.Forms.DialogResult.None;
			this.commandManageCollectionAbout.ErrorImage = null;
			this.commandManageCollectionAbout.InitialImage = null;
			this.commandManageCollectionAbout.Location = new System.Drawing.Point(340, 214);
			this.commandManageCollectionAbout.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.commandManageCollectionAbout.MaximumSize = new System.Drawing.Size(96, 26);
			this.commandManageCollectionAbout.MinimumSize = new System.Drawing.Size(96, 26);
			this.commandManageCollectionAbout.Name = "commandManageCollectionAbout";
			this.commandManageCollectionAbout.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.commandManageCollectionAbout.Shadow = false;
			this.commandManageCollectionAbout.Size = new System.Drawing.Size(96, 26);
			this.commandManageCollectionAbout.TabIndex = 20;
			this.commandManageCollectionAbout.TabStop = false;
			this.commandManageCollectionAbout.Text = "About";
			this.commandManageCollectionAbout.Click += new System.EventHandler(this.commandManageCollectionAbout_Click);
			// 
			// buttonOptionsRipFolder
			// 
			this.buttonOptionsRipFolder.BackColor = System.Drawing.SystemColors.Control;
			this.buttonOptionsRipFolder.Location = new System.Drawing.Point(413, 81);
			this.buttonOptionsRipFolder.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.buttonOptionsRipFolder.Name = "buttonOptionsRipFolder";
			this.buttonOptionsRipFolder.Size = new System.Drawing.Size(23, 23);
			this.buttonOptionsRipFolder.TabIndex = 19;
			this.buttonOptionsRipFolder.Text = "...";
			this.buttonOptionsRipFolder.UseVisualStyleBackColor = false;
			this.buttonOptionsRipFolder.Click += new System.EventHandler(this.buttonOptionsRipFolder_Click);
			// 
			// buttonOptionsMusicFolder
			// 
			this.buttonOptionsMusicFolder.BackColor = System.Drawing.SystemColors.Control;
			this.buttonOptionsMusicFolder.Location = new System.Drawing.Point(413, 57);
			this.buttonOptionsMusicFolder.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.buttonOptionsMusicFolder.Name = "buttonOptionsMusicFolder";
			this.buttonOptionsMusicFolder.Size = new System.Drawing.Size(23, 23);
			this.buttonOptionsMusicFolder.TabIndex = 18;
			this.buttonOptionsMusicFolder.Text = "...";
			this.buttonOptionsMusicFolder.UseVisualStyleBackColor = false;
			this.buttonOptionsMusicFolder.Click += new System.EventHandler(this.buttonOptionsMusicFolder_Click);
			// 
			// labelOptionsMusicFolder
			// 
			this.labelOptionsMusicFolder.AutoSize = true;
			this.labelOptionsMusicFolder.ForeColor = System.Drawing.Color.White;
			this.labelOptionsMusicFolder.Location = new System.Drawing.Point(6, 62);
			this.labelOptionsMusicFolder.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.labelOptionsMusicFolder.Name = "labelOptionsMusicFolder";
			this.labelOptionsMusicFolder.Size = new System.Drawing.Size(142, 13);
			this.labelOptionsMusicFolder.TabIndex = 17;
			this.labelOptionsMusicFolder.Text = "Default music folder location";
			// 
			// labelOptionsSendPlaylists
			// 
			this.labelOptionsSendPlaylists.AutoSize = true;
			this.labelOptionsSendPlaylists.ForeColor = System.Drawing.Color.White;
			this.labelOptionsSendPlaylists.Location = new System.Drawing.Point(6, 190);
			this.labelOptionsSendPlaylists.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.labelOptionsSendPlaylists.Name = "labelOptionsSendPlaylists";
			this.labelOptionsSendPlaylists.Size = new System.Drawing.Size(123, 13);
			this.labelOptionsSendPlaylists.TabIndex = 16;
			this.labelOptionsSendPlaylists.Text = "Send us playlist contents";
			// 
			// labelOptionsRipFolder
			// 
			this.labelOptionsRipFolder.AutoSize = true;
			this.labelOptionsRipFolder.ForeColor = System.Drawing.Color.White;
			this.labelOptionsRipFolder.Location = new System.Drawing.Point(6, 86);
			this.labelOptionsRipFolder.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.labelOptionsRipFolder.Name = "labelOptionsRipFolder";
			this.labelOptionsRipFolder.Size = new System.Drawing.Size(148, 13);
			this.labelOptionsRipFolder.TabIndex = 15;
			this.labelOptionsRipFolder.Text = "Default ripping folder location";
			// 
			// labelOptionsRipFormat
			// 
			this.labelOptionsRipFormat.AutoSize = true;
			this.labelOptionsRipFormat.ForeColor = System.Drawing.Color.White;
			this.labelOptionsRipFormat.Location = new System.Drawing.Point(6, 110);
			this.labelOptionsRipFormat.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.labelOptionsRipFormat.Name = "labelOptionsRipFormat";
			this.labelOptionsRipFormat.Size = new System.Drawing.Size(128, 13);
			this.labelOptionsRipFormat.TabIndex = 14;
			this.labelOptionsRipFormat.Text = "Default ripping file format";
			// 
			// labelOptionsSendImportedTracks
			// 
			this.labelOptionsSendImportedTracks.AutoSize = true;
			this.labelOptionsSendImportedTracks.ForeColor = System.Drawing.Color.White;
			this.labelOptionsSendImportedTracks.Location = new System.Drawing.Point(6, 136);
			this.labelOptionsSendImportedTracks.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.labelOptionsSendImportedTracks.Name = "labelOptionsSendImportedTracks";
			this.labelOptionsSendImportedTracks.Size = new System.Drawing.Size(171, 13);
			this.labelOptionsSendImportedTracks.TabIndex = 13;
			this.labelOptionsSendImportedTracks.Text = "Send us imported track information";
			// 
			// labelOptionsSendRatings
			// 
			this.labelOptionsSendRatings.AutoSize = true;
			this.labelOptionsSendRatings.ForeColor = System.Drawing.Color.White;
			this.labelOptionsSendRatings.Location = new System.Drawing.Point(6, 163);
			this.labelOptionsSendRatings.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.labelOptionsSendRatings.Name = "labelOptionsSendRatings";
			this.labelOptionsSendRatings.Size = new System.Drawing.Size(102, 13);
			this.labelOptionsSendRatings.TabIndex = 12;
			this.labelOptionsSendRatings.Text = "Send us work ratings";
			// 
			// checkOptionsSendImportedTracks
			// 
			this.checkOptionsSendImportedTracks.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkOptionsSendImportedTracks.Location = new System.Drawing.Point(195, 133);
			this.checkOptionsSendImportedTracks.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.checkOptionsSendImportedTracks.Name = "checkOptionsSendImportedTracks";
			this.checkOptionsSendImportedTracks.Size = new System.Drawing.Size(211, 21);
			this.checkOptionsSendImportedTracks.TabIndex = 11;
			this.checkOptionsSendImportedTracks.UseVisualStyleBackColor = true;
			this.checkOptionsSendImportedTracks.CheckedChanged += new System.EventHandler(this.checkOptionsSendImportedTracks_CheckedChanged);
			// 
			// checkOptionsSendRatings
			// 
			this.checkOptionsSendRatings.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkOptionsSendRatings.Location = new System.Drawing.Point(195, 160);
			this.checkOptionsSendRatings.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.checkOptionsSendRatings.Name = "checkOptionsSendRatings";
			this.checkOptionsSendRatings.Size = new System.Drawing.Size(211, 21);
			this.checkOptionsSendRatings.TabIndex = 10;
			this.checkOptionsSendRatings.UseVisualStyleBackColor = true;
			this.checkOptionsSendRatings.CheckedChanged += new System.EventHandler(this.checkOptionsSendRatings_CheckedChanged);
			// 
			// checkOptionsSendPlaylists
			// 
			this.checkOptionsSendPlaylists.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkOptionsSendPlaylists.Location = new System.Drawing.Point(195, 187);
			this.checkOptionsSendPlaylists.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.checkOptionsSendPlaylists.Name = "checkOptionsSendPlaylists";
			this.checkOptionsSendPlaylists.Size = new System.Drawing.Size(211, 21);
			this.checkOptionsSendPlaylists.TabIndex = 9;
			this.checkOptionsSendPlaylists.UseVisualStyleBackColor = true;
			this.checkOptionsSendPlaylists.CheckedChanged += new System.EventHandler(this.checkOptionsSendPlaylists_CheckedChanged);
			// 
			// comboOptionsRipFormat
			// 
			this.comboOptionsRipFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboOptionsRipFormat.FormattingEnabled = true;
			this.comboOptionsRipFormat.Items.AddRange(new object[] {
            "mp3",
            "flac",
            "wav"});
			this.comboOptionsRipFormat.Location = new System.Drawing.Point(196, 107);
			this.comboOptionsRipFormat.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.comboOptionsRipFormat.Name = "comboOptionsRipFormat";
			this.comboOptionsRipFormat.Size = new System.Drawing.Size(210, 20);
			this.comboOptionsRipFormat.TabIndex = 8;
			this.comboOptionsRipFormat.SelectedIndexChanged += new System.EventHandler(this.comboOptionsRipFormat_SelectedIndexChanged);
			// 
			// textOptionsRipFolder
			// 
			this.textOptionsRipFolder.Location = new System.Drawing.Point(196, 83);
			this.textOptionsRipFolder.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.textOptionsRipFolder.Name = "textOptionsRipFolder";
			this.textOptionsRipFolder.Size = new System.Drawing.Size(210, 18);
			this.textOptionsRipFolder.TabIndex = 7;
			// 
			// textOptionsMusicFolder
			// 
			this.textOptionsMusicFolder.Location = new System.Drawing.Point(196, 59);
			this.textOptionsMusicFolder.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.textOptionsMusicFolder.Name = "textOptionsMusicFolder";
			this.textOptionsMusicFolder.Size = new System.Drawing.Size(210, 18);
			this.textOptionsMusicFolder.TabIndex = 6;
			// 
			// labelOptionsStartupView
			// 
			this.labelOptionsStartupView.AutoSize = true;
			this.labelOptionsStartupView.ForeColor = System.Drawing.Color.White;
			this.labelOptionsStartupView.Location = new System.Drawing.Point(6, 36);
			this.labelOptionsStartupView.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.labelOptionsStartupView.Name = "labelOptionsStartupView";
			this.labelOptionsStartupView.Size = new System.Drawing.Size(141, 13);
			this.labelOptionsStartupView.TabIndex = 3;
			this.labelOptionsStartupView.Text = "Default \"My Collection\" view";
			// 
			// comboOptionsStartupView
			// 
			this.comboOptionsStartupView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboOptionsStartupView.FormattingEnabled = true;
			this.comboOptionsStartupView.Items.AddRange(new object[] {
            "Album",
            "Work",
            "Playlist"});
			this.comboOptionsStartupView.Location = new System.Drawing.Point(196, 33);
			this.comboOptionsStartupView.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.comboOptionsStartupView.Name = "comboOptionsStartupView";
			this.comboOptionsStartupView.Size = new System.Drawing.Size(210, 20);
			this.comboOptionsStartupView.TabIndex = 2;
			this.comboOptionsStartupView.SelectedIndexChanged += new System.EventHandler(this.comboOptionsStartupView_SelectedIndexChanged);
			// 
			// labelOptionsStartupTab
			// 
			this.labelOptionsStartupTab.AutoSize = true;
			this.labelOptionsStartupTab.ForeColor = System.Drawing.Color.White;
			this.labelOptionsStartupTab.Location = new System.Drawing.Point(6, 10);
			this.labelOptionsStartupTab.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.labelOptionsStartupTab.Name = "labelOptionsStartupTab";
			this.labelOptionsStartupTab.Size = new System.Drawing.Size(113, 13);
			this.labelOptionsStartupTab.TabIndex = 1;
			this.labelOptionsStartupTab.Text = "Tab to show on startup";
			// 
			// comboOptionsStartupTab
			// 
			this.comboOptionsStartupTab.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboOptionsStartupTab.FormattingEnabled = true;
			this.comboOptionsStartupTab.Location = new System.Drawing.Point(196, 7);
			this.comboOptionsStartupTab.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.comboOptionsStartupTab.Name = "comboOptionsStartupTab";
			this.comboOptionsStartupTab.Size = new System.Drawing.Size(210, 20);
			this.comboOptionsStartupTab.TabIndex = 0;
			this.comboOptionsStartupTab.SelectedIndexChanged += new System.EventHandler(this.comboOptionsStartupTab_SelectedIndexChanged);
			// 
			// panelCollectionContainer
			// 
			this.panelCollectionContainer.Controls.Add(this.splitCollection);
			this.panelCollectionContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelCollectionContainer.Location = new System.Drawing.Point(0, 0);
			this.panelCollectionContainer.Margin = new System.Windows.Forms.Padding(0);
			this.panelCollectionContainer.Name = "panelCollectionContainer";
			this.panelCollectionContainer.Size = new System.Drawing.Size(1015, 415);
			this.panelCollectionContainer.TabIndex = 38;
			// 
			// splitCollection
			// 
			this.splitCollection.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitCollection.Location = new System.Drawing.Point(0, 0);
			this.splitCollection.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.splitCollection.Name = "splitCollection";
			// 
			// splitCollection.Panel1
			// 
			this.splitCollection.Panel1.Controls.Add(this.splitCollectionLeft);
			this.splitCollection.Panel1MinSize = 350;
			// 
			// splitCollection.Panel2
			// 
			this.splitCollection.Panel2.Controls.Add(this.splitCollectionRight);
			this.splitCollection.Size = new System.Drawing.Size(1015, 415);
			this.splitCollection.SplitImage = global::Bralevan.Player.Properties.Resources.Slide_V;
			this.splitCollection.SplitterDistance = 426;
			this.splitCollection.SplitterWidth = 9;
			this.splitCollection.TabIndex = 37;
			// 
			// splitCollectionLeft
			// 
			this.splitCollectionLeft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitCollectionLeft.Location = new System.Drawing.Point(0, 0);
			this.splitCollectionLeft.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.splitCollectionLeft.Name = "splitCollectionLeft";
			this.splitCollectionLeft.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitCollectionLeft.Panel1
			// 
			this.splitCollectionLeft.Panel1.BackColor = System.Drawing.Color.White;
			this.splitCollectionLeft.Panel1.Controls.Add(this.headedPanelTopLeft);
			// 
			// splitCollectionLeft.Panel2
			// 
			this.splitCollectionLeft.Panel2.BackColor = System.Drawing.Color.White;
			this.splitCollectionLeft.Panel2.Controls.Add(this.headedPanelBottomLeft);
			this.splitCollectionLeft.Size = new System.Drawing.Size(426, 415);
			this.splitCollectionLeft.SplitImage = global::Bralevan.Player.Properties.Resources.Slide_H;
			this.splitCollectionLeft.SplitterDistance = 273;
			this.splitCollectionLeft.SplitterWidth = 9;
			this.splitCollectionLeft.TabIndex = 35;
			// 
			// headedPanelTopLeft
			// 
			this.headedPanelTopLeft.Controls.Add(this.panelTopLeft);
			this.headedPanelTopLeft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.headedPanelTopLeft.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.headedPanelTopLeft.HeaderText = "Albums";
			this.headedPanelTopLeft.LinkColor = System.Drawing.Color.Gray;
			this.headedPanelTopLeft.LinkVisibleIdentifyAll = true;
			this.headedPanelTopLeft.Location = new System.Drawing.Point(0, 0);
			this.headedPanelTopLeft.Name = "headedPanelTopLeft";
			this.headedPanelTopLeft.Size = new System.Drawing.Size(426, 273);
			this.headedPanelTopLeft.TabIndex = 1;
			this.headedPanelTopLeft.LinkClickedIdentifyAll += new System.EventHandler(this.headedPanelTopLeft_LinkClickedIdentifyAll);
			// 
			// panelTopLeft
			// 
			this.panelTopLeft.AutoHeight = false;
			this.panelTopLeft.AutoScroll = true;
			this.panelTopLeft.BackColor = System.Drawing.Color.White;
			this.panelTopLeft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelTopLeft.Location = new System.Drawing.Point(0, 17);
			this.panelTopLeft.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.panelTopLeft.Name = "panelTopLeft";
			this.panelTopLeft.Size = new System.Drawing.Size(426, 256);
			this.panelTopLeft.TabIndex = 0;
			// 
			// headedPanelBottomLeft
			// 
			this.headedPanelBottomLeft.Controls.Add(this.panelRatings);
			this.headedPanelBottomLeft.Controls.Add(this.lvBottomLeft);
			this.headedPanelBottomLeft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.headedPanelBottomLeft.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.headedPanelBottomLeft.HeaderText = "Additional information";
			this.headedPanelBottomLeft.Location = new System.Drawing.Point(0, 0);
			this.headedPanelBottomLeft.Name = "headedPanelBottomLeft";
			this.headedPanelBottomLeft.Padding = new System.Windows.Forms.Padding(1);
			this.headedPanelBottomLeft.Size = new System.Drawing.Size(426, 133);
			this.headedPanelBottomLeft.TabIndex = 1;
			// 
			// panelRatings
			// 
			this.panelRatings.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panelRatings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelRatings.Controls.Add(this.labelPerformance);
			this.panelRatings.Controls.Add(this.labelQuality);
			this.panelRatings.Controls.Add(this.ratingQuality);
			this.panelRatings.Controls.Add(this.ratingPerformance);
			this.panelRatings.Location = new System.Drawing.Point(3, 21);
			this.panelRatings.Name = "panelRatings";
			this.panelRatings.Size = new System.Drawing.Size(420, 44);
			this.panelRatings.TabIndex = 3;
			// 
			// labelPerformance
			// 
			this.labelPerformance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.labelPerformance.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelPerformance.Location = new System.Drawing.Point(3, 24);
			this.labelPerformance.Name = "labelPerformance";
			this.labelPerformance.Size = new System.Drawing.Size(308, 15);
			this.labelPerformance.TabIndex = 4;
			this.labelPerformance.Text = "Performance rating";
			// 
			// labelQuality
			// 
			this.labelQuality.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.labelQuality.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelQuality.Location = new System.Drawing.Point(4, 3);
			this.labelQuality.Name = "labelQuality";
			this.labelQuality.Size = new System.Drawing.Size(307, 15);
			this.labelQuality.TabIndex = 3;
			this.labelQuality.Text = "Quality rating";
			// 
			// ratingQuality
			// 
			this.ratingQuality.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ratingQuality.BottomMargin = 2;
			this.ratingQuality.HoverColor = System.Drawing.Color.Yellow;
			this.ratingQuality.LeftMargin = 2;
			this.ratingQuality.Location = new System.Drawing.Point(317, 3);
			this.ratingQuality.Name = "ratingQuality";
			this.ratingQuality.OutlineColor = System.Drawing.Color.DarkGray;
			this.ratingQuality.OutlineThickness = 1;
			this.ratingQuality.RightMargin = 2;
			this.ratingQuality.SelectedColor = System.Drawing.Color.RoyalBlue;
			this.ratingQuality.SelectedStar = 0;
			this.ratingQuality.Size = new System.Drawing.Size(100, 15);
			this.ratingQuality.StarCount = 5;
			this.ratingQuality.StarSpacing = 8;
			this.ratingQuality.TabIndex = 2;
			this.ratingQuality.Text = "starRatingControl2";
			this.ratingQuality.TopMargin = 2;
			this.ratingQuality.Click += new System.EventHandler(this.ratingQuality_Click);
			// 
			// ratingPerformance
			// 
			this.ratingPerformance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ratingPerformance.BottomMargin = 2;
			this.ratingPerformance.HoverColor = System.Drawing.Color.Yellow;
			this.ratingPerformance.LeftMargin = 2;
			this.ratingPerformance.Location = new System.Drawing.Point(317, 24);
			this.ratingPerformance.Name = "ratingPerformance";
			this.ratingPerformance.OutlineColor = System.Drawing.Color.DarkGray;
			this.ratingPerformance.OutlineThickness = 1;
			this.ratingPerformance.RightMargin = 2;
			this.ratingPerformance.SelectedColor = System.Drawing.Color.RoyalBlue;
			this.ratingPerformance.SelectedStar = 0;
			this.ratingPerformance.Size = new System.Drawing.Size(100, 15);
			this.ratingPerformance.StarCount = 5;
			this.ratingPerformance.StarSpacing = 8;
			this.ratingPerformance.TabIndex = 1;
			this.ratingPerformance.Text = "starRatingControl1";
			this.ratingPerformance.TopMargin = 2;
			this.ratingPerformance.Click += new System.EventHandler(this.ratingPerformance_Click);
			// 
			// lvBottomLeft
			// 
			this.lvBottomLeft.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvBottomLeft.BackColor = System.Drawing.SystemColors.Window;
			this.lvBottomLeft.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvBottomLeft.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.lvBottomLeftColumnHeader1,
            this.lvBottomLeftColumnHeader2});
			this.lvBottomLeft.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lvBottomLeft.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvBottomLeft.Location = new System.Drawing.Point(3, 67);
			this.lvBottomLeft.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.lvBottomLeft.Name = "lvBottomLeft";
			this.lvBottomLeft.Size = new System.Drawing.Size(419, 66);
			this.lvBottomLeft.TabIndex = 0;
			this.lvBottomLeft.UseCompatibleStateImageBehavior = false;
			this.lvBottomLeft.View = System.Windows.Forms.View.Details;
			// 
			// lvBottomLeftColumnHeader1
			// 
			this.lvBottomLeftColumnHeader1.Text = "";
			this.lvBottomLeftColumnHeader1.Width = 6;
			// 
			// lvBottomLeftColumnHeader2
			// 
			this.lvBottomLeftColumnHeader2.Text = "";
			this.lvBottomLeftColumnHeader2.Width = 12;
			// 
			// splitCollectionRight
			// 
			this.splitCollectionRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitCollectionRight.Location = new System.Drawing.Point(0, 0);
			this.splitCollectionRight.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.splitCollectionRight.Name = "splitCollectionRight";
			this.splitCollectionRight.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitCollectionRight.Panel1
			// 
			this.splitCollectionRight.Panel1.BackColor = System.Drawing.Color.White;
			this.splitCollectionRight.Panel1.Controls.Add(this.headedPanelTopRight);
			// 
			// splitCollectionRight.Panel2
			// 
			this.splitCollectionRight.Panel2.BackColor = System.Drawing.Color.White;
			this.splitCollectionRight.Panel2.Controls.Add(this.dropZone);
			this.splitCollectionRight.Panel2.Controls.Add(this.headedPanelBottomRight);
			this.splitCollectionRight.Size = new System.Drawing.Size(580, 415);
			this.splitCollectionRight.SplitImage = global::Bralevan.Player.Properties.Resources.Slide_H;
			this.splitCollectionRight.SplitterDistance = 273;
			this.splitCollectionRight.SplitterWidth = 9;
			this.splitCollectionRight.TabIndex = 37;
			// 
			// headedPanelTopRight
			// 
			this.headedPanelTopRight.Controls.Add(this.panelTopRight);
			this.headedPanelTopRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.headedPanelTopRight.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.headedPanelTopRight.HeaderText = "Tracks";
			this.headedPanelTopRight.Location = new System.Drawing.Point(0, 0);
			this.headedPanelTopRight.Name = "headedPanelTopRight";
			this.headedPanelTopRight.Size = new System.Drawing.Size(580, 273);
			this.headedPanelTopRight.TabIndex = 1;
			// 
			// panelTopRight
			// 
			this.panelTopRight.AutoHeight = false;
			this.panelTopRight.AutoScroll = true;
			this.panelTopRight.BackColor = System.Drawing.Color.White;
			this.panelTopRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelTopRight.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.panelTopRight.Location = new System.Drawing.Point(0, 17);
			this.panelTopRight.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.panelTopRight.Name = "panelTopRight";
			this.panelTopRight.Size = new System.Drawing.Size(580, 256);
			this.panelTopRight.TabIndex = 0;
			// 
			// dropZone
			// 
			this.dropZone.AllowDrop = true;
			this.dropZone.BackColor = System.Drawing.Color.Red;
			this.dropZone.Dock = System.Windows.Forms.DockStyle.Right;
			this.dropZone.Location = new System.Drawing.Point(430, 0);
			this.dropZone.Name = "dropZone";
			this.dropZone.Size = new System.Drawing.Size(150, 133);
			this.dropZone.TabIndex = 24;
			this.dropZone.ClickedFolder += new System.EventHandler(this.dropZone_ClickedFolder);
			this.dropZone.DragDrop += new System.Windows.Forms.DragEventHandler(this.dropZone_DragDrop);
			this.dropZone.ClickedZip += new System.EventHandler(this.dropZone_ClickedZip);
			this.dropZone.ClickedFile += new System.EventHandler(this.dropZone_ClickedFile);
			this.dropZone.DragEnter += new System.Windows.Forms.DragEventHandler(this.dropZone_DragEnter);
			// 
			// headedPanelBottomRight
			// 
			this.headedPanelBottomRight.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.headedPanelBottomRight.Controls.Add(this.treePlaylist);
			this.headedPanelBottomRight.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.headedPanelBottomRight.HeaderText = "Playlists";
			this.headedPanelBottomRight.LinkColor = System.Drawing.Color.Gray;
			this.headedPanelBottomRight.Location = new System.Drawing.Point(0, 0);
			this.headedPanelBottomRight.Name = "headedPanelBottomRight";
			this.headedPanelBottomRight.Padding = new System.Windows.Forms.Padding(1);
			this.headedPanelBottomRight.Size = new System.Drawing.Size(429, 133);
			this.headedPanelBottomRight.TabIndex = 24;
			this.headedPanelBottomRight.LinkClickedImport += new System.EventHandler(this.headedPanelBottomRight_LinkClickedImport);
			this.headedPanelBottomRight.LinkClickedExport += new System.EventHandler(this.headedPanelBottomRight_LinkClickedExport);
			// 
			// treePlaylist
			// 
			this.treePlaylist.AllowDrop = true;
			this.treePlaylist.BackColor = System.Drawing.Color.White;
			this.treePlaylist.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.treePlaylist.ContextMenuStrip = this.menuPlaylistTreeClick;
			this.treePlaylist.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treePlaylist.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.treePlaylist.FullRowSelect = true;
			this.treePlaylist.HideSelection = false;
			this.treePlaylist.HotTracking = true;
			this.treePlaylist.ImageIndex = 0;
			this.treePlaylist.ImageList = this.imlPlaylistTree;
			this.treePlaylist.Location = new System.Drawing.Point(1, 18);
			this.treePlaylist.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.treePlaylist.Name = "treePlaylist";
			this.treePlaylist.SelectedImageIndex = 0;
			this.treePlaylist.Size = new System.Drawing.Size(427, 114);
			this.treePlaylist.TabIndex = 23;
			this.treePlaylist.DragDrop += new System.Windows.Forms.DragEventHandler(this.PlayTreeView_DragDrop);
			this.treePlaylist.DragEnter += new System.Windows.Forms.DragEventHandler(this.PlayTreeView_DragEnter);
			this.treePlaylist.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.PlayTreeView_NodeMouseClick);
			// 
			// panelContent
			// 
			this.panelContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panelContent.Controls.Add(this.panelCollectionContainer);
			this.panelContent.Controls.Add(this.panelHomeContainer);
			this.panelContent.Location = new System.Drawing.Point(1, 82);
			this.panelContent.Margin = new System.Windows.Forms.Padding(1);
			this.panelContent.Name = "panelContent";
			this.panelContent.Size = new System.Drawing.Size(1015, 415);
			this.panelContent.TabIndex = 39;
			// 
			// checkMyCollectionFilterGroupByCategory
			// 
			this.checkMyCollectionFilterGroupByCategory.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkMyCollectionFilterGroupByCategory.AutoSize = true;
			this.checkMyCollectionFilterGroupByCategory.BackColor = System.Drawing.Color.Transparent;
			this.checkMyCollectionFilterGroupByCategory.Checked = true;
			this.checkMyCollectionFilterGroupByCategory.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkMyCollectionFilterGroupByCategory.Dock = System.Windows.Forms.DockStyle.Fill;
			this.checkMyCollectionFilterGroupByCategory.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.checkMyCollectionFilterGroupByCategory.FlatAppearance.CheckedBackColor = System.Drawing.Color.DimGray;
			this.checkMyCollectionFilterGroupByCategory.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(36)))), ((int)(((byte)(43)))));
			this.checkMyCollectionFilterGroupByCategory.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.checkMyCollectionFilterGroupByCategory.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.checkMyCollectionFilterGroupByCategory.Font = new System.Drawing.Font("Arial", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.checkMyCollectionFilterGroupByCategory.ForeColor = System.Drawing.Color.White;
			this.checkMyCollectionFilterGroupByCategory.Location = new System.Drawing.Point(205, 1);
			this.checkMyCollectionFilterGroupByCategory.Margin = new System.Windows.Forms.Padding(1);
			this.checkMyCollectionFilterGroupByCategory.Name = "checkMyCollectionFilterGroupByCategory";
			this.checkMyCollectionFilterGroupByCategory.Size = new System.Drawing.Size(103, 25);
			this.checkMyCollectionFilterGroupByCategory.TabIndex = 35;
			this.checkMyCollectionFilterGroupByCategory.Text = "&Group by category";
			this.checkMyCollectionFilterGroupByCategory.UseVisualStyleBackColor = false;
			this.checkMyCollectionFilterGroupByCategory.CheckedChanged += new System.EventHandler(this.checkMyCollectionFilterGroupByCategory_CheckedChanged);
			// 
			// textSearch
			// 
			this.textSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.textSearch.BackColor = System.Drawing.Color.Black;
			this.textSearch.ForeColor = System.Drawing.Color.White;
			this.textSearch.Location = new System.Drawing.Point(354, 3);
			this.textSearch.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.textSearch.Name = "textSearch";
			this.textSearch.Size = new System.Drawing.Size(408, 18);
			this.textSearch.TabIndex = 26;
			this.textSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textMyCollectionSearch_KeyUp);
			// 
			// notifyIcon
			// 
			this.notifyIcon.ContextMenuStrip = this.menuTray;
			this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
			this.notifyIcon.Text = "Bralevan Player";
			this.notifyIcon.Visible = true;
			this.notifyIcon.MouseUp += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseUp);
			// 
			// menuTray
			// 
			this.menuTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemTrayManageCollection,
            this.toolStripMenuItem1,
            this.playToolStripMenuItem,
            this.pauseToolStripMenuItem,
            this.backToolStripMenuItem,
            this.forwardToolStripMenuItem,
            this.toolStripMenuItem2,
            this.exitToolStripMenuItem});
			this.menuTray.Name = "menuTray";
			this.menuTray.Size = new System.Drawing.Size(183, 148);
			// 
			// menuItemTrayManageCollection
			// 
			this.menuItemTrayManageCollection.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ripCDToolStripMenuItem});
			this.menuItemTrayManageCollection.Name = "menuItemTrayManageCollection";
			this.menuItemTrayManageCollection.Size = new System.Drawing.Size(182, 22);
			this.menuItemTrayManageCollection.Text = "Manage collection";
			// 
			// ripCDToolStripMenuItem
			// 
			this.ripCDToolStripMenuItem.Name = "ripCDToolStripMenuItem";
			this.ripCDToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
			this.ripCDToolStripMenuItem.Text = "Rip CD...";
			this.ripCDToolStripMenuItem.Click += new System.EventHandler(this.buttonRip_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(179, 6);
			// 
			// playToolStripMenuItem
			// 
			this.playToolStripMenuItem.Name = "playToolStripMenuItem";
			this.playToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control)));
			this.playToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
			this.playToolStripMenuItem.Text = "Play";
			this.playToolStripMenuItem.Click += new System.EventHandler(this.buttonPlay_Click);
			// 
			// pauseToolStripMenuItem
			// 
			this.pauseToolStripMenuItem.Name = "pauseToolStripMenuItem";
			this.pauseToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control)));
			this.pauseToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
			this.pauseToolStripMenuItem.Text = "Pause";
			this.pauseToolStripMenuItem.Click += new System.EventHandler(this.buttonPause_Click);
			// 
			// backToolStripMenuItem
			// 
			this.backToolStripMenuItem.Name = "backToolStripMenuItem";
			this.backToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control)));
			this.backToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
			this.backToolStripMenuItem.Text = "Back";
			this.backToolStripMenuItem.Click += new System.EventHandler(this.buttonSkipBack_Click);
			// 
			// forwardToolStripMenuItem
			// 
			this.forwardToolStripMenuItem.Name = "forwardToolStripMenuItem";
			this.forwardToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.RButton) 
            | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control)));
			this.forwardToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
			this.forwardToolStripMenuItem.Text = "Forward";
			this.forwardToolStripMenuItem.Click += new System.EventHandler(this.buttonSkipForward_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(179, 6);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Alt)));
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
			this.exitToolStripMenuItem.Text = "E&xit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// picTabHome
			// 
			this.picTabHome.Image = global::Bralevan.Player.Properties.Resources.HomeBlack;
			this.picTabHome.Location = new System.Drawing.Point(152, 1);
			this.picTabHome.Margin = new System.Windows.Forms.Padding(0);
			this.picTabHome.Name = "picTabHome";
			this.picTabHome.Size = new System.Drawing.Size(100, 25);
			this.picTabHome.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picTabHome.TabIndex = 47;
			this.picTabHome.TabStop = false;
			this.picTabHome.Click += new System.EventHandler(this.picHome_Click);
			// 
			// picTabCollection
			// 
			this.picTabCollection.Image = global::Bralevan.Player.Properties.Resources.MyCollectionBlack;
			this.picTabCollection.Location = new System.Drawing.Point(252, 1);
			this.picTabCollection.Margin = new System.Windows.Forms.Padding(0);
			this.picTabCollection.Name = "picTabCollection";
			this.picTabCollection.Size = new System.Drawing.Size(100, 25);
			this.picTabCollection.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picTabCollection.TabIndex = 48;
			this.picTabCollection.TabStop = false;
			this.picTabCollection.Click += new System.EventHandler(this.picMyCollection_Click);
			// 
			// radioFilterCd
			// 
			this.radioFilterCd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.radioFilterCd.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioFilterCd.AutoSize = true;
			this.radioFilterCd.BackColor = System.Drawing.Color.Transparent;
			this.radioFilterCd.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.radioFilterCd.FlatAppearance.CheckedBackColor = System.Drawing.Color.DimGray;
			this.radioFilterCd.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(36)))), ((int)(((byte)(43)))));
			this.radioFilterCd.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.radioFilterCd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioFilterCd.ForeColor = System.Drawing.Color.White;
			this.radioFilterCd.Location = new System.Drawing.Point(230, 1);
			this.radioFilterCd.Margin = new System.Windows.Forms.Padding(1);
			this.radioFilterCd.Name = "radioFilterCd";
			this.radioFilterCd.Size = new System.Drawing.Size(33, 25);
			this.radioFilterCd.TabIndex = 50;
			this.radioFilterCd.TabStop = true;
			this.radioFilterCd.Text = "&CD";
			this.radioFilterCd.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.radioFilterCd.UseVisualStyleBackColor = false;
			this.radioFilterCd.CheckedChanged += new System.EventHandler(this.radioFilter_CheckedChanged);
			// 
			// radioFilterPlaylist
			// 
			this.radioFilterPlaylist.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.radioFilterPlaylist.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioFilterPlaylist.AutoSize = true;
			this.radioFilterPlaylist.BackColor = System.Drawing.Color.Transparent;
			this.radioFilterPlaylist.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.radioFilterPlaylist.FlatAppearance.CheckedBackColor = System.Drawing.Color.DimGray;
			this.radioFilterPlaylist.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(36)))), ((int)(((byte)(43)))));
			this.radioFilterPlaylist.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.radioFilterPlaylist.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioFilterPlaylist.ForeColor = System.Drawing.Color.White;
			this.radioFilterPlaylist.Location = new System.Drawing.Point(175, 1);
			this.radioFilterPlaylist.Margin = new System.Windows.Forms.Padding(1);
			this.radioFilterPlaylist.Name = "radioFilterPlaylist";
			this.radioFilterPlaylist.Size = new System.Drawing.Size(53, 25);
			this.radioFilterPlaylist.TabIndex = 49;
			this.radioFilterPlaylist.TabStop = true;
			this.radioFilterPlaylist.Text = "Play&list";
			this.radioFilterPlaylist.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.radioFilterPlaylist.UseVisualStyleBackColor = false;
			this.radioFilterPlaylist.CheckedChanged += new System.EventHandler(this.radioFilter_CheckedChanged);
			// 
			// radioFilterWork
			// 
			this.radioFilterWork.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.radioFilterWork.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioFilterWork.AutoSize = true;
			this.radioFilterWork.BackColor = System.Drawing.Color.Transparent;
			this.radioFilterWork.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.radioFilterWork.FlatAppearance.CheckedBackColor = System.Drawing.Color.DimGray;
			this.radioFilterWork.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(36)))), ((int)(((byte)(43)))));
			this.radioFilterWork.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.radioFilterWork.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioFilterWork.ForeColor = System.Drawing.Color.White;
			this.radioFilterWork.Location = new System.Drawing.Point(53, 1);
			this.radioFilterWork.Margin = new System.Windows.Forms.Padding(1);
			this.radioFilterWork.Name = "radioFilterWork";
			this.radioFilterWork.Size = new System.Drawing.Size(41, 25);
			this.radioFilterWork.TabIndex = 48;
			this.radioFilterWork.TabStop = true;
			this.radioFilterWork.Text = "&Work";
			this.radioFilterWork.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.radioFilterWork.UseVisualStyleBackColor = false;
			this.radioFilterWork.CheckedChanged += new System.EventHandler(this.radioFilter_CheckedChanged);
			// 
			// radioFilterAlbum
			// 
			this.radioFilterAlbum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.radioFilterAlbum.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioFilterAlbum.AutoSize = true;
			this.radioFilterAlbum.BackColor = System.Drawing.Color.Transparent;
			this.radioFilterAlbum.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.radioFilterAlbum.FlatAppearance.CheckedBackColor = System.Drawing.Color.DimGray;
			this.radioFilterAlbum.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(36)))), ((int)(((byte)(43)))));
			this.radioFilterAlbum.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.radioFilterAlbum.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioFilterAlbum.ForeColor = System.Drawing.Color.White;
			this.radioFilterAlbum.Location = new System.Drawing.Point(1, 1);
			this.radioFilterAlbum.Margin = new System.Windows.Forms.Padding(1);
			this.radioFilterAlbum.Name = "radioFilterAlbum";
			this.radioFilterAlbum.Size = new System.Drawing.Size(50, 25);
			this.radioFilterAlbum.TabIndex = 47;
			this.radioFilterAlbum.TabStop = true;
			this.radioFilterAlbum.Text = "&Album";
			this.radioFilterAlbum.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.radioFilterAlbum.UseVisualStyleBackColor = false;
			this.radioFilterAlbum.CheckedChanged += new System.EventHandler(this.radioFilter_CheckedChanged);
			// 
			// radioFilterPlaying
			// 
			this.radioFilterPlaying.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.radioFilterPlaying.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioFilterPlaying.AutoSize = true;
			this.radioFilterPlaying.BackColor = System.Drawing.Color.Transparent;
			this.radioFilterPlaying.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.radioFilterPlaying.FlatAppearance.CheckedBackColor = System.Drawing.Color.DimGray;
			this.radioFilterPlaying.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(36)))), ((int)(((byte)(43)))));
			this.radioFilterPlaying.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.radioFilterPlaying.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioFilterPlaying.ForeColor = System.Drawing.Color.White;
			this.radioFilterPlaying.Location = new System.Drawing.Point(96, 1);
			this.radioFilterPlaying.Margin = new System.Windows.Forms.Padding(1);
			this.radioFilterPlaying.Name = "radioFilterPlaying";
			this.radioFilterPlaying.Size = new System.Drawing.Size(77, 25);
			this.radioFilterPlaying.TabIndex = 51;
			this.radioFilterPlaying.TabStop = true;
			this.radioFilterPlaying.Text = "&Now playing";
			this.radioFilterPlaying.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.radioFilterPlaying.UseVisualStyleBackColor = false;
			this.radioFilterPlaying.CheckedChanged += new System.EventHandler(this.radioFilter_CheckedChanged);
			// 
			// flowFilterRight
			// 
			this.flowFilterRight.AutoSize = true;
			this.flowFilterRight.Controls.Add(this.radioFilterAlbum);
			this.flowFilterRight.Controls.Add(this.radioFilterWork);
			this.flowFilterRight.Controls.Add(this.radioFilterPlaying);
			this.flowFilterRight.Controls.Add(this.radioFilterPlaylist);
			this.flowFilterRight.Controls.Add(this.radioFilterCd);
			this.flowFilterRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowFilterRight.Location = new System.Drawing.Point(0, 0);
			this.flowFilterRight.Margin = new System.Windows.Forms.Padding(0);
			this.flowFilterRight.Name = "flowFilterRight";
			this.flowFilterRight.Size = new System.Drawing.Size(708, 26);
			this.flowFilterRight.TabIndex = 52;
			// 
			// linkUserGuide
			// 
			this.linkUserGuide.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.linkUserGuide.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.linkUserGuide.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.linkUserGuide.LinkColor = System.Drawing.Color.White;
			this.linkUserGuide.Location = new System.Drawing.Point(785, 30);
			this.linkUserGuide.Name = "linkUserGuide";
			this.linkUserGuide.Size = new System.Drawing.Size(78, 25);
			this.linkUserGuide.TabIndex = 52;
			this.linkUserGuide.TabStop = true;
			this.linkUserGuide.Text = "User Guide";
			this.linkUserGuide.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.linkUserGuide.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkUserGuide_LinkClicked);
			// 
			// flowFilterLeft
			// 
			this.flowFilterLeft.Controls.Add(this.comboMyCollectionFilterCategory);
			this.flowFilterLeft.Controls.Add(this.comboMyCollectionFilterPeriod);
			this.flowFilterLeft.Controls.Add(this.checkMyCollectionFilterGroupByCategory);
			this.flowFilterLeft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowFilterLeft.Location = new System.Drawing.Point(0, 26);
			this.flowFilterLeft.Margin = new System.Windows.Forms.Padding(0);
			this.flowFilterLeft.Name = "flowFilterLeft";
			this.flowFilterLeft.Size = new System.Drawing.Size(708, 26);
			this.flowFilterLeft.TabIndex = 53;
			// 
			// comboMyCollectionFilterCategory
			// 
			this.comboMyCollectionFilterCategory.BackColor = System.Drawing.Color.Black;
			this.comboMyCollectionFilterCategory.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboMyCollectionFilterCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboMyCollectionFilterCategory.FlatOrPopupStyleBorderColor = new System.Nullable<System.Drawing.Color>(System.Drawing.Color.Black);
			this.comboMyCollectionFilterCategory.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.comboMyCollectionFilterCategory.ForcedHeight = new System.Nullable<int>(19);
			this.comboMyCollectionFilterCategory.ForeColor = System.Drawing.Color.White;
			this.comboMyCollectionFilterCategory.FormattingEnabled = true;
			this.comboMyCollectionFilterCategory.HoverColor = new System.Nullable<System.Drawing.Color>(System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64))))));
			this.comboMyCollectionFilterCategory.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.comboMyCollectionFilterCategory.Location = new System.Drawing.Point(1, 1);
			this.comboMyCollectionFilterCategory.Margin = new System.Windows.Forms.Padding(1);
			this.comboMyCollectionFilterCategory.Name = "comboMyCollectionFilterCategory";
			this.comboMyCollectionFilterCategory.Size = new System.Drawing.Size(100, 25);
			this.comboMyCollectionFilterCategory.TabIndex = 18;
			this.comboMyCollectionFilterCategory.SelectedIndexChanged += new System.EventHandler(this.comboMyCollectionFilterCategory_SelectedIndexChanged);
			// 
			// comboMyCollectionFilterPeriod
			// 
			this.comboMyCollectionFilterPeriod.BackColor = System.Drawing.Color.Black;
			this.comboMyCollectionFilterPeriod.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboMyCollectionFilterPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboMyCollectionFilterPeriod.FlatOrPopupStyleBorderColor = new System.Nullable<System.Drawing.Color>(System.Drawing.Color.Black);
			this.comboMyCollectionFilterPeriod.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.comboMyCollectionFilterPeriod.ForcedHeight = new System.Nullable<int>(19);
			this.comboMyCollectionFilterPeriod.ForeColor = System.Drawing.Color.White;
			this.comboMyCollectionFilterPeriod.FormattingEnabled = true;
			this.comboMyCollectionFilterPeriod.HoverColor = new System.Nullable<System.Drawing.Color>(System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64))))));
			this.comboMyCollectionFilterPeriod.Location = new System.Drawing.Point(103, 1);
			this.comboMyCollectionFilterPeriod.Margin = new System.Windows.Forms.Padding(1);
			this.comboMyCollectionFilterPeriod.Name = "comboMyCollectionFilterPeriod";
			this.comboMyCollectionFilterPeriod.Size = new System.Drawing.Size(100, 25);
			this.comboMyCollectionFilterPeriod.TabIndex = 19;
			this.comboMyCollectionFilterPeriod.SelectedIndexChanged += new System.EventHandler(this.comboMyCollectionFilterPeriod_SelectedIndexChanged);
			// 
			// tableFilter
			// 
			this.tableFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tableFilter.ColumnCount = 1;
			this.tableFilter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableFilter.Controls.Add(this.flowFilterRight, 0, 0);
			this.tableFilter.Controls.Add(this.flowFilterLeft, 0, 1);
			this.tableFilter.Font = new System.Drawing.Font("Arial", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tableFilter.Location = new System.Drawing.Point(155, 29);
			this.tableFilter.Margin = new System.Windows.Forms.Padding(0);
			this.tableFilter.Name = "tableFilter";
			this.tableFilter.RowCount = 2;
			this.tableFilter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableFilter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableFilter.Size = new System.Drawing.Size(708, 52);
			this.tableFilter.TabIndex = 54;
			// 
			// timerPosition
			// 
			this.timerPosition.Enabled = true;
			this.timerPosition.Tick += new System.EventHandler(this.timerPosition_Tick);
			// 
			// picHelp
			// 
			this.picHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.picHelp.Image = global::Bralevan.Player.Properties.Resources.help_2_;
			this.picHelp.Location = new System.Drawing.Point(762, 29);
			this.picHelp.Name = "picHelp";
			this.picHelp.Size = new System.Drawing.Size(26, 27);
			this.picHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picHelp.TabIndex = 55;
			this.picHelp.TabStop = false;
			// 
			// buttonSearch
			// 
			this.buttonSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSearch.ImageDisabled = null;
			this.buttonSearch.ImageHover = global::Bralevan.Player.Properties.Resources.Search;
			this.buttonSearch.ImageNormal = global::Bralevan.Player.Properties.Resources.Search;
			this.buttonSearch.ImagePressed = global::Bralevan.Player.Properties.Resources.Search_2;
			this.buttonSearch.Location = new System.Drawing.Point(765, 3);
			this.buttonSearch.Margin = new System.Windows.Forms.Padding(1);
			this.buttonSearch.Name = "buttonSearch";
			this.buttonSearch.Size = new System.Drawing.Size(100, 25);
			this.buttonSearch.TabIndex = 49;
			this.buttonSearch.Text = "&Search";
			this.buttonSearch.UseVisualStyleBackColor = true;
			this.buttonSearch.Click += new System.EventHandler(this.picSearch_Click);
			// 
			// panelLogo
			// 
			this.panelLogo.BackColor = System.Drawing.Color.Black;
			this.panelLogo.Controls.Add(this.picLogo);
			this.panelLogo.ForeColor = System.Drawing.Color.Black;
			this.panelLogo.Location = new System.Drawing.Point(1, 1);
			this.panelLogo.Margin = new System.Windows.Forms.Padding(1);
			this.panelLogo.Name = "panelLogo";
			this.panelLogo.Size = new System.Drawing.Size(150, 80);
			this.panelLogo.TabIndex = 36;
			// 
			// picLogo
			// 
			this.picLogo.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picLogo.ErrorImage = global::Bralevan.Player.Properties.Resources.logo;
			this.picLogo.InitialImage = null;
			this.picLogo.Location = new System.Drawing.Point(5, 5);
			this.picLogo.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.picLogo.Name = "picLogo";
			this.picLogo.Size = new System.Drawing.Size(140, 70);
			this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picLogo.TabIndex = 18;
			this.picLogo.TabStop = false;
			this.picLogo.Click += new System.EventHandler(this.picLogo_Click);
			// 
			// panelBannerAd
			// 
			this.panelBannerAd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.panelBannerAd.BackColor = System.Drawing.Color.Black;
			this.panelBannerAd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.panelBannerAd.Controls.Add(this.picBannerAd);
			this.panelBannerAd.ForeColor = System.Drawing.Color.Black;
			this.panelBannerAd.Location = new System.Drawing.Point(866, 1);
			this.panelBannerAd.Margin = new System.Windows.Forms.Padding(0);
			this.panelBannerAd.Name = "panelBannerAd";
			this.panelBannerAd.Size = new System.Drawing.Size(150, 80);
			this.panelBannerAd.TabIndex = 34;
			// 
			// picBannerAd
			// 
			this.picBannerAd.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picBannerAd.ErrorImage = global::Bralevan.Player.Properties.Resources.logo;
			this.picBannerAd.InitialImage = null;
			this.picBannerAd.Location = new System.Drawing.Point(5, 5);
			this.picBannerAd.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.picBannerAd.Name = "picBannerAd";
			this.picBannerAd.Size = new System.Drawing.Size(140, 70);
			this.picBannerAd.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picBannerAd.TabIndex = 33;
			this.picBannerAd.TabStop = false;
			this.picBannerAd.Click += new System.EventHandler(this.picBannerAd_Click);
			// 
			// panelMyCollectionPlayer
			// 
			this.panelMyCollectionPlayer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panelMyCollectionPlayer.BackColor = System.Drawing.Color.Black;
			this.panelMyCollectionPlayer.Controls.Add(this.picVolume);
			this.panelMyCollectionPlayer.Controls.Add(this.buttonSkipForward);
			this.panelMyCollectionPlayer.Controls.Add(this.buttonSkipBack);
			this.panelMyCollectionPlayer.Controls.Add(this.labelPosition);
			this.panelMyCollectionPlayer.Controls.Add(this.trackPosition);
			this.panelMyCollectionPlayer.Controls.Add(this.labelStatus);
			this.panelMyCollectionPlayer.Controls.Add(this.buttonPause);
			this.panelMyCollectionPlayer.Controls.Add(this.buttonPlay);
			this.panelMyCollectionPlayer.Controls.Add(this.trackVolume);
			this.panelMyCollectionPlayer.Controls.Add(this.buttonRip);
			this.panelMyCollectionPlayer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(36)))), ((int)(((byte)(43)))));
			this.panelMyCollectionPlayer.LeftOrTopColor = System.Drawing.Color.Black;
			this.panelMyCollectionPlayer.Location = new System.Drawing.Point(1, 498);
			this.panelMyCollectionPlayer.Margin = new System.Windows.Forms.Padding(0);
			this.panelMyCollectionPlayer.Name = "panelMyCollectionPlayer";
			this.panelMyCollectionPlayer.Orientation = Bralevan.Player.Controls.GradientPanelOrientation.TopToBottom;
			this.panelMyCollectionPlayer.RightOrBottomColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.panelMyCollectionPlayer.Size = new System.Drawing.Size(1015, 54);
			this.panelMyCollectionPlayer.TabIndex = 12;
			// 
			// picVolume
			// 
			this.picVolume.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.picVolume.BackColor = System.Drawing.Color.Transparent;
			this.picVolume.ErrorImage = null;
			this.picVolume.Image = global::Bralevan.Player.Properties.Resources.Volume;
			this.picVolume.InitialImage = null;
			this.picVolume.Location = new System.Drawing.Point(870, 37);
			this.picVolume.Name = "picVolume";
			this.picVolume.Size = new System.Drawing.Size(24, 14);
			this.picVolume.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picVolume.TabIndex = 59;
			this.picVolume.TabStop = false;
			// 
			// buttonSkipForward
			// 
			this.buttonSkipForward.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonSkipForward.ImageDisabled")));
			this.buttonSkipForward.ImageHover = ((System.Drawing.Image)(resources.GetObject("buttonSkipForward.ImageHover")));
			this.buttonSkipForward.ImageNormal = ((System.Drawing.Image)(resources.GetObject("buttonSkipForward.ImageNormal")));
			this.buttonSkipForward.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonSkipForward.ImagePressed")));
			this.buttonSkipForward.Location = new System.Drawing.Point(111, 3);
			this.buttonSkipForward.Name = "buttonSkipForward";
			this.buttonSkipForward.Size = new System.Drawing.Size(48, 48);
			this.buttonSkipForward.TabIndex = 58;
			this.buttonSkipForward.Text = "imageButton1";
			this.buttonSkipForward.UseVisualStyleBackColor = true;
			this.buttonSkipForward.Click += new System.EventHandler(this.buttonSkipForward_Click);
			// 
			// buttonSkipBack
			// 
			this.buttonSkipBack.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonSkipBack.ImageDisabled")));
			this.buttonSkipBack.ImageHover = ((System.Drawing.Image)(resources.GetObject("buttonSkipBack.ImageHover")));
			this.buttonSkipBack.ImageNormal = ((System.Drawing.Image)(resources.GetObject("buttonSkipBack.ImageNormal")));
			this.buttonSkipBack.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonSkipBack.ImagePressed")));
			this.buttonSkipBack.Location = new System.Drawing.Point(3, 3);
			this.buttonSkipBack.Name = "buttonSkipBack";
			this.buttonSkipBack.Size = new System.Drawing.Size(48, 48);
			this.buttonSkipBack.TabIndex = 57;
			this.buttonSkipBack.Text = "imageButton1";
			this.buttonSkipBack.UseVisualStyleBackColor = true;
			this.buttonSkipBack.Click += new System.EventHandler(this.buttonSkipBack_Click);
			// 
			// labelPosition
			// 
			this.labelPosition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.labelPosition.BackColor = System.Drawing.Color.Transparent;
			this.labelPosition.ForeColor = System.Drawing.Color.White;
			this.labelPosition.Location = new System.Drawing.Point(784, 38);
			this.labelPosition.Name = "labelPosition";
			this.labelPosition.Size = new System.Drawing.Size(80, 13);
			this.labelPosition.TabIndex = 56;
			// 
			// trackPosition
			// 
			this.trackPosition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.trackPosition.AutoSize = false;
			this.trackPosition.BackColor = System.Drawing.Color.Transparent;
			this.trackPosition.LargeChange = 15;
			this.trackPosition.Location = new System.Drawing.Point(165, 38);
			this.trackPosition.Maximum = 100;
			this.trackPosition.Name = "trackPosition";
			this.trackPosition.OwnerDrawParts = ((Dotnetrix.Controls.TrackBarOwnerDrawParts)((Dotnetrix.Controls.TrackBarOwnerDrawParts.Thumb | Dotnetrix.Controls.TrackBarOwnerDrawParts.Channel)));
			this.trackPosition.Size = new System.Drawing.Size(613, 16);
			this.trackPosition.TabIndex = 55;
			this.trackPosition.TickFrequency = 30;
			this.trackPosition.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trackPosition_MouseDown);
			this.trackPosition.DrawThumb += new Dotnetrix.Controls.TrackBarDrawItemEventHandler(this.trackbars_DrawThumb);
			this.trackPosition.DrawChannel += new Dotnetrix.Controls.TrackBarDrawItemEventHandler(this.trackbars_DrawChannel);
			this.trackPosition.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trackPosition_MouseUp);
			this.trackPosition.EnabledChanged += new System.EventHandler(this.trackPosition_EnabledChanged);
			// 
			// labelStatus
			// 
			this.labelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.labelStatus.AutoEllipsis = true;
			this.labelStatus.BackColor = System.Drawing.Color.Transparent;
			this.labelStatus.ForeColor = System.Drawing.Color.White;
			this.labelStatus.Location = new System.Drawing.Point(165, 2);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(847, 33);
			this.labelStatus.TabIndex = 54;
			this.labelStatus.Text = "Ready and waiting.";
			this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelStatus.UseMnemonic = false;
			// 
			// buttonPause
			// 
			this.buttonPause.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonPause.ImageDisabled")));
			this.buttonPause.ImageHover = ((System.Drawing.Image)(resources.GetObject("buttonPause.ImageHover")));
			this.buttonPause.ImageNormal = ((System.Drawing.Image)(resources.GetObject("buttonPause.ImageNormal")));
			this.buttonPause.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonPause.ImagePressed")));
			this.buttonPause.Location = new System.Drawing.Point(57, 3);
			this.buttonPause.Name = "buttonPause";
			this.buttonPause.Size = new System.Drawing.Size(48, 48);
			this.buttonPause.TabIndex = 53;
			this.buttonPause.Text = "imageButton2";
			this.buttonPause.UseVisualStyleBackColor = true;
			this.buttonPause.Click += new System.EventHandler(this.buttonPause_Click);
			// 
			// buttonPlay
			// 
			this.buttonPlay.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonPlay.ImageDisabled")));
			this.buttonPlay.ImageHover = ((System.Drawing.Image)(resources.GetObject("buttonPlay.ImageHover")));
			this.buttonPlay.ImageNormal = ((System.Drawing.Image)(resources.GetObject("buttonPlay.ImageNormal")));
			this.buttonPlay.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonPlay.ImagePressed")));
			this.buttonPlay.Location = new System.Drawing.Point(57, 3);
			this.buttonPlay.Name = "buttonPlay";
			this.buttonPlay.Size = new System.Drawing.Size(48, 48);
			this.buttonPlay.TabIndex = 52;
			this.buttonPlay.Text = "imageButton1";
			this.buttonPlay.UseVisualStyleBackColor = true;
			this.buttonPlay.Click += new System.EventHandler(this.buttonPlay_Click);
			// 
			// trackVolume
			// 
			this.trackVolume.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.trackVolume.AutoSize = false;
			this.trackVolume.BackColor = System.Drawing.Color.Transparent;
			this.trackVolume.LargeChange = 10;
			this.trackVolume.Location = new System.Drawing.Point(900, 37);
			this.trackVolume.Maximum = 100;
			this.trackVolume.Name = "trackVolume";
			this.trackVolume.OwnerDrawParts = ((Dotnetrix.Controls.TrackBarOwnerDrawParts)((Dotnetrix.Controls.TrackBarOwnerDrawParts.Thumb | Dotnetrix.Controls.TrackBarOwnerDrawParts.Channel)));
			this.trackVolume.Size = new System.Drawing.Size(48, 16);
			this.trackVolume.SmallChange = 2;
			this.trackVolume.TabIndex = 51;
			this.trackVolume.TickFrequency = 10;
			this.trackVolume.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackVolume.ValueChanged += new System.EventHandler(this.trackVolume_ValueChanged);
			this.trackVolume.DrawThumb += new Dotnetrix.Controls.TrackBarDrawItemEventHandler(this.trackbars_DrawThumb);
			this.trackVolume.DrawChannel += new Dotnetrix.Controls.TrackBarDrawItemEventHandler(this.trackbars_DrawChannel);
			// 
			// buttonRip
			// 
			this.buttonRip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonRip.ImageDisabled = global::Bralevan.Player.Properties.Resources.RipCD_2;
			this.buttonRip.ImageHover = global::Bralevan.Player.Properties.Resources.RipCD_1;
			this.buttonRip.ImageNormal = global::Bralevan.Player.Properties.Resources.RipCD_1;
			this.buttonRip.ImagePressed = global::Bralevan.Player.Properties.Resources.RipCD_2;
			this.buttonRip.Location = new System.Drawing.Point(954, 37);
			this.buttonRip.Name = "buttonRip";
			this.buttonRip.Size = new System.Drawing.Size(58, 14);
			this.buttonRip.TabIndex = 50;
			this.buttonRip.Text = "&Manage";
			this.buttonRip.UseVisualStyleBackColor = true;
			this.buttonRip.Click += new System.EventHandler(this.buttonRip_Click);
			// 
			// linkSurvey
			// 
			this.linkSurvey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.linkSurvey.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.linkSurvey.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.linkSurvey.LinkColor = System.Drawing.Color.White;
			this.linkSurvey.Location = new System.Drawing.Point(807, 54);
			this.linkSurvey.Name = "linkSurvey";
			this.linkSurvey.Size = new System.Drawing.Size(56, 25);
			this.linkSurvey.TabIndex = 56;
			this.linkSurvey.TabStop = true;
			this.linkSurvey.Text = "Survey";
			this.linkSurvey.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.linkSurvey.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkSurvey_LinkClicked);
			// 
			// PlayerForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(1017, 553);
			this.Controls.Add(this.linkSurvey);
			this.Controls.Add(this.linkUserGuide);
			this.Controls.Add(this.picTabCollection);
			this.Controls.Add(this.picTabHome);
			this.Controls.Add(this.textSearch);
			this.Controls.Add(this.buttonSearch);
			this.Controls.Add(this.picHelp);
			this.Controls.Add(this.panelContent);
			this.Controls.Add(this.panelLogo);
			this.Controls.Add(this.panelBannerAd);
			this.Controls.Add(this.panelMyCollectionPlayer);
			this.Controls.Add(this.tableFilter);
			this.Font = new System.Drawing.Font("Arial", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.MinimumSize = new System.Drawing.Size(700, 348);
			this.Name = "PlayerForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Bralevan Player";
			this.Load += new System.EventHandler(this.PlayerForm_Load);
			this.Resize += new System.EventHandler(this.PlayerForm_Resize);
			this.menuPlaylistTreeClick.ResumeLayout(false);
			this.menuPlaylistTreeContext.ResumeLayout(false);
			this.menuTrack.ResumeLayout(false);
			this.panelHomeContainer.ResumeLayout(false);
			this.panelMain.ResumeLayout(false);
			this.tableMainPanelContainer.ResumeLayout(false);
			this.panelMainBottomRightContainer.ResumeLayout(false);
			this.panelMainLeftContainer.ResumeLayout(false);
			this.panelMainMiddleContainer.ResumeLayout(false);
			this.panelOptions.ResumeLayout(false);
			this.panelOptions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.commandManageCollectionPurgeDatabase)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.commandManageCollectionAbout)).EndInit();
			this.panelCollectionContainer.ResumeLayout(false);
			this.splitCollection.Panel1.ResumeLayout(false);
			this.splitCollection.Panel2.ResumeLayout(false);
			this.splitCollection.ResumeLayout(false);
			this.splitCollectionLeft.Panel1.ResumeLayout(false);
			this.splitCollectionLeft.Panel2.ResumeLayout(false);
			this.splitCollectionLeft.ResumeLayout(false);
			this.headedPanelTopLeft.ResumeLayout(false);
			this.headedPanelTopLeft.PerformLayout();
			this.headedPanelBottomLeft.ResumeLayout(false);
			this.panelRatings.ResumeLayout(false);
			this.splitCollectionRight.Panel1.ResumeLayout(false);
			this.splitCollectionRight.Panel2.ResumeLayout(false);
			this.splitCollectionRight.ResumeLayout(false);
			this.headedPanelTopRight.ResumeLayout(false);
			this.headedPanelBottomRight.ResumeLayout(false);
			this.headedPanelBottomRight.PerformLayout();
			this.panelContent.ResumeLayout(false);
			this.menuTray.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picTabHome)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picTabCollection)).EndInit();
			this.flowFilterRight.ResumeLayout(false);
			this.flowFilterRight.PerformLayout();
			this.flowFilterLeft.ResumeLayout(false);
			this.flowFilterLeft.PerformLayout();
			this.tableFilter.ResumeLayout(false);
			this.tableFilter.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picHelp)).EndInit();
			this.panelLogo.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
			this.panelBannerAd.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picBannerAd)).EndInit();
			this.panelMyCollectionPlayer.ResumeLayout(false);
			this.panelMyCollectionPlayer.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picVolume)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackPosition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackVolume)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
