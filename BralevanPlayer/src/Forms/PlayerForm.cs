/*
 * Declares the state of a Windows Forms player window: the controls, menus, image lists, tooltip,
 * tray icon and timer it is built from, together with references to an engine, a handler, a
 * player, the current view, a list of displayed proxies, a ripper window and a position-dragging
 * flag. As a partial class, its other members live in further parts of the same class. Disposal
 * releases the component container before handing off to the base form.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using AMG.Lasso;
using Bralevan.Player.Controls;
using Bralevan.Player.Data;
using Bralevan.Player.Data.Define;
using Track = Bralevan.Player.Data.Define.Track;
using Timer = System.Windows.Forms.Timer;

namespace Bralevan.Player.Forms
{
    public partial class PlayerForm : Form
    {
        #region UI

        /// <summary>
        /// Container for non-control components such as timers, tooltips and image lists; disposing
        /// the form disposes everything registered in it, so a component added here needs no
        /// separate cleanup.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TextBox textSearch;
        private PictureBox picLogo;
        private GradientPanel panelMyCollectionPlayer;
        private CheckBox checkMyCollectionFilterGroupByCategory;
        private ComboBoxEx comboMyCollectionFilterCategory;
        private ComboBoxEx comboMyCollectionFilterPeriod;
        private ImageList imlPlaylistTree;
        /// <summary>
        /// The only control field declared public, so code outside the form can reach the playlist
        /// tree directly.
        /// </summary>
        public TreeView treePlaylist;
        private ContextMenuStrip menuPlaylistTreeContext;
        private ToolStripMenuItem menuPlaylistTreeContextEdit;
        private ToolStripMenuItem menuPlaylistTreeContextDelete;
        private ContextMenuStrip menuPlaylistTreeClick;
        private ToolStripMenuItem menuPlaylistTreeClickNew;
        private ToolTip tip;
        private PictureBox picBannerAd;
        private ContextMenuStrip menuTrack;
        private ToolStripMenuItem menuTrackDelete;
        private WebBrowser webMainLeft;
        private Controls.RoundedPanel panelBannerAd;
        private Controls.RoundedPanel panelLogo;
        private Controls.RoundedPanel panelMain;
        private CommandButton commandManageCollectionAbout;
        private CommandButton commandManageCollectionPurgeDatabase;
        private Controls.RoundedPanel panelOptions;
        private Label labelOptionsStartupView;
        private ComboBox comboOptionsStartupView;
        private Label labelOptionsStartupTab;
        private ComboBox comboOptionsStartupTab;
        private Label labelOptionsMusicFolder;
        private Label labelOptionsSendPlaylists;
        private Label labelOptionsRipFolder;
        private Label labelOptionsRipFormat;
        private Label labelOptionsSendImportedTracks;
        private Label labelOptionsSendRatings;
        private CheckBox checkOptionsSendImportedTracks;
        private CheckBox checkOptionsSendRatings;
        private CheckBox checkOptionsSendPlaylists;
        private ComboBox comboOptionsRipFormat;
        private TextBox textOptionsRipFolder;
        private TextBox textOptionsMusicFolder;
        private Button buttonOptionsRipFolder;
        private Button buttonOptionsMusicFolder;
        private ToolStripMenuItem menuTrackEdit;
        private Panel panelHomeContainer;
        private Panel panelCollectionContainer;
        private Panel panelContent;
        private StackPanel panelTopLeft;
        private SplitContainerEx splitCollection;
        private SplitContainerEx splitCollectionLeft;
        private SplitContainerEx splitCollectionRight;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private StackPanel panelTopRight;
        private ListView lvBottomLeft;
        private ColumnHeader lvBottomLeftColumnHeader1;
        private ColumnHeader lvBottomLeftColumnHeader2;
        private PictureBox picTabHome;
        private PictureBox picTabCollection;
        private ImageButton buttonSearch;
        private ImageButton buttonRip;
        private Dotnetrix.Controls.TrackBar trackVolume;
        private Controls.RoundedPanel panelMainLeftContainer;
        private RadioButton radioFilterCd;
        private RadioButton radioFilterPlaylist;
        private RadioButton radioFilterWork;
        private RadioButton radioFilterAlbum;
        private RadioButton radioFilterPlaying;
        private FlowLayoutPanel flowFilterRight;
        private FlowLayoutPanel flowFilterLeft;
        private TableLayoutPanel tableFilter;
        private ImageButton buttonPlay;
        private ImageButton buttonPause;
        private Label labelStatus;
        private Dotnetrix.Controls.TrackBar trackPosition;
        /// <summary>
        /// Because of the Timer alias above, this is the Windows Forms timer, whose Tick runs on
        /// the UI thread, so handlers may touch controls without marshalling.
        /// </summary>
        private Timer timerPosition;
        private Label labelPosition;
        private ImageButton buttonSkipBack;
        private ImageButton buttonSkipForward;
        private ContextMenuStrip menuTray;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem playToolStripMenuItem;
        private ToolStripMenuItem pauseToolStripMenuItem;
        private ToolStripMenuItem backToolStripMenuItem;
        private ToolStripMenuItem forwardToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem menuItemTrayManageCollection;
        private ToolStripMenuItem ripCDToolStripMenuItem;
        private TableLayoutPanel tableMainPanelContainer;
        private Controls.RoundedPanel panelMainMiddleContainer;
        private WebBrowser webMainMiddle;
        private Controls.RoundedPanel panelMainBottomRightContainer;
        private WebBrowser webMainRight;
        private LinkLabel linkUserGuide;
        private HeadedPanel headedPanelBottomLeft;
        private HeadedPanelPlaylist headedPanelBottomRight;
        private HeadedPanel headedPanelTopRight;
        private HeadedPanelMain headedPanelTopLeft;
        private DropZone dropZone;
        private PictureBox picVolume;
        private StarRatingControl ratingQuality;
        private StarRatingControl ratingPerformance;
        private Panel panelRatings;
        private Label labelPerformance;
        private Label labelQuality;
        private PictureBox picHelp;
        private LinkLabel linkSurvey;

        #endregion UI

        private Data.View _view;
        /// <summary>
        /// Readonly: the engine, handler and player references can be set only in a declaration or
        /// constructor and stay fixed for the form's lifetime, though the objects themselves may
        /// still change.
        /// </summary>
        private readonly Engine _engine;
        private readonly Handler _handler;
        private readonly PlayerBase _player;
        /// <summary>
        /// Proxies keyed by Track.Field, where Track is the alias for
        /// Bralevan.Player.Data.Define.Track; not readonly, so the whole list may be swapped rather
        /// than edited in place.
        /// </summary>
        private List<Proxy<Track.Field>> _displayed;

        /// <summary>
        /// Holds a RipperForm instance; stays null until assigned.
        /// </summary>
        private RipperForm _ripper;
        /// <summary>
        /// A bool field, false until some code sets it.
        /// </summary>
        private bool _draggingPosition;

        /// <summary>
        /// disposing is true when called through Dispose() and false from a finalizer; managed
        /// components are released only in the first case, while the base call runs in both.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components stays null if it was never created, so the check keeps disposal from
            // throwing a NullReferenceException.
            if (disposing && (components != null))
                components.Dispose();

            // Called after the components are released so the base Form can still free its window
            // handle and child controls.
            base.Dispose(disposing);
        }
    }
}
