/*
 * Shows a dialog that finds candidate albums for the disc in the given drive and lets the user
 * pick one, or type a barcode and disc number instead, then stores a local Disc row that links the
 * FreeDB id to the remote album. On Load, Query reads the disc's table of contents, asks the
 * engine for matches, fills the scrolling panel with one selectable item per album that has an id,
 * and sets Result to NoMatch, NoInfo or OK. Clicking an item selects only that item, and a
 * double-click acts like OK. OK uses the barcode path when both text boxes are filled and
 * otherwise the selected item. Either path downloads the album info through TrackUI before it
 * creates the disc row, and the caller reads Result, DiscId and BralevanId once the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AMG.Lasso;
using LassoCdToc=AMG.Lasso.CdToc;
using LassoAlbum=AMG.Lasso.Album;
using Bralevan.Player.Data;
using Bralevan.Player.Controls;
using System.IO;
using Bralevan.Player.Data.Define;

namespace Bralevan.Player.Forms
{
    /// <summary>
    /// A form for identifying a disc using All-Music Guide and Bralevan.
    /// </summary>
    public partial class IdentifyDiscForm : Form
    {
        /// <summary>
        /// Fixed pixel height of each album item; Query stacks the items at index * ITEM_HEIGHT, so
        /// the third listed item (index 2) sits at y = 200.
        /// </summary>
        private const int ITEM_HEIGHT = 100;

        private readonly Engine _engine;
        private readonly Handler _handler;
        private readonly char _drive;
        /// <summary>
        /// May be null when the three-argument constructor is used; it is written into every new
        /// disc row and is the key the DiscId lookup uses.
        /// </summary>
        private readonly string _freeDbDiscId;

        /// <summary>
        /// Keeps its default value until Query runs; Query sets it from the lookup, and OK updates
        /// it on the barcode path or when no Bralevan ID is found.
        /// </summary>
        private TrackUI.DiscIdResult _result;
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="engine">The instance of the <see cref="AMG.Lasso.Engine"/> to use.</param>
        /// <param name="drive">The letter of the drive containing the disc.</param>
        public IdentifyDiscForm(Handler handler, Engine engine, char drive) : this(handler, engine, drive, null) {
            return;
        }

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="engine">The instance of the <see cref="AMG.Lasso.Engine"/> to use.</param>
        /// <param name="drive">The letter of the drive containing the disc.</param>
        /// <param name="freeDbDiscId">The FreeDB Disc Id to use.</param>
        public IdentifyDiscForm(Handler handler, Engine engine, char drive, string freeDbDiscId) {
            // Handler and engine are both used later by Query and OK, so they are checked here;
            // the drive letter and the FreeDB id are not checked.
            if (handler == null) {
                throw new ArgumentNullException("handler");
            }
            if (engine == null) {
                throw new ArgumentNullException("engine");
            }

            _handler = handler;
            _engine = engine;
            _drive = drive;
            _freeDbDiscId = freeDbDiscId;

            // Runs after the fields are set; the designer code hooks Load to
            // IdentifyDiscForm_Load, which starts the lookup.
            InitializeComponent();
        }

        /// <summary>
        /// Gets the identification result.
        /// </summary>
        public TrackUI.DiscIdResult Result {
            get { return _result; }
        }

        /// <summary>
        /// Gets the local ID of the disc.
        /// </summary>
        public long DiscId {
            get {
                // Takes the Id of the Disc row whose FreeDbDiscId matches this form's id, so it
                // returns -1 until such a row exists, for example before OK has created one.
                long? result = _handler.Disc.GetFieldOne<long>(Disc.Field.Id, Disc.Field.FreeDbDiscId, _freeDbDiscId);
                if (!result.HasValue) {
                    return -1;
                } else {
                    return result.Value;
                }
            }
        }

        /// <summary>
        /// -1 means the ID has not been resolved for the current selection; item_ItemClick resets
        /// it to -1.
        /// </summary>
        private long _bralevanId = -1;
        /// <summary>
        /// Gets the selected Bralevan ID.
        /// </summary>
        public long BralevanId {
            get {
                if (SelectedItem == null) {
                    return -1;
                }
                // Only a cached -1 triggers a service call; if the reply is not a number, the
                // cache stays -1, the property returns -1 and the next read asks the service
                // again.
                if (_bralevanId == -1) {
                    using (Bralevan.Player.BralevanServiceRef.MusicVault vault = new Player.BralevanServiceRef.MusicVault(_handler, this)) {
                        // The item's Tag holds the AlbumResponse that Query attached, so the
                        // lookup key is that album's engine id.
                        String id = vault.getBralevanAlbumID(((AlbumResponse)SelectedItem.Tag).Album.Id);
                        long result;
                        if (long.TryParse(id, out result)) {
                            _bralevanId = result;
                        }
                    }
                }
                return _bralevanId;
            }
        }

        private void IdentifyDiscForm_Load(object sender, EventArgs e) {
            // Query runs on the UI thread during Load, so the form is shown first to let the user
            // see the placeholder while the lookup blocks.
            this.Visible = true;
            this.Query();
        }

        private void Query() {
            panel.Controls.Clear();

            Label label = new Label();
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Dock = DockStyle.Fill;
            label.Text = "Please wait...";
            panel.Controls.Add(label);
            // Forces the "Please wait..." label to paint before the blocking table-of-contents
            // read and engine lookup.
            this.Refresh();

            AlbumRequest request;
            IList<AlbumResponse> albums;
            using (BusyForm form = new BusyForm("Please wait...", "Retrieving possible albums...")) {
                request = new AlbumRequest();
                // The table of contents is read from the drive letter alone, e.g. "D".
                request.CdToc = LassoCdToc.Generate(_drive.ToString());
                // The result may be null or empty; both cases are handled below as NoMatch.
                albums = _engine.Lookup(request, 3);
            }

            panel.SuspendLayout();
            panel.Controls.Clear();
            if (albums == null || albums.Count == 0) {
                _result = TrackUI.DiscIdResult.NoMatch;
            }
            else {
                int index = 0;
                foreach (AlbumResponse response in albums) {
                    LassoAlbum album = response.Album;
                    // Responses without an album id are skipped and do not advance index, so the
                    // shown items stay stacked without gaps.
                    if (!String.IsNullOrEmpty(album.Id)) {
                        UserSelectAlbumItem item = new UserSelectAlbumItem();
                        item.Location = new Point(0, index * ITEM_HEIGHT);
                        item.Size = new Size(panel.Width, ITEM_HEIGHT);
                        item.Tag = response;

                        StringBuilder builder = new StringBuilder();
                        builder.AppendLine(album.Title);
                      	// The disc number defaults to 1 when the album lists no discs; with
                      	// Discs[0].Number 2 and DiscCount 3 the line reads "Disk 2 of 3".
                      	int num = 1;
                        if (album.Discs != null && album.Discs.Count > 0) {
                        	num = album.Discs[0].Number;
                        }
                        builder.AppendLine("Disk " + num + " of " + album.DiscCount);
                        if (album.Artist != null) {
                            builder.AppendLine(album.Artist.Name);
                        }
                        if (!String.IsNullOrEmpty(album.Copyright)) {
                            builder.AppendLine(album.Copyright);
                        }
                        if (album.ClassicalData != null && (!String.IsNullOrEmpty(album.ClassicalData.CatalogId))) {
                            builder.AppendLine(album.ClassicalData.CatalogId);
                        }
                        if (!String.IsNullOrEmpty(album.Date)) {
                        	builder.AppendLine(album.Date);
                        }
                        item.Text = builder.ToString();
                        String imageLocation = album.ImageUri;
                        // The cover address keeps the part of ImageUri from "/cov75" onward behind
                        // a fixed prefix, and a URI without that segment leaves the item without
                        // an image.
                        if (!String.IsNullOrEmpty(imageLocation) && imageLocation.Contains("/cov75")) {
                            item.ImageLocation = "http://media.musicstore.example/cover/amg/class" + imageLocation.Substring(imageLocation.IndexOf("/cov75"));
                        }
                        // The first shown item is preselected, so OK works without a click.
                        item.Selected = index == 0;
                        index++;
                        item.ItemDoubleClick += new EventHandler(item_ItemDoubleClick);
                        item.ItemClick += new EventHandler(item_ItemClick);
                        panel.Controls.Add(item);
                    }
                }

                // If albums came back but none had an id, nothing was added and Result becomes
                // NoInfo.
                _result = panel.Controls.Count > 0 ? TrackUI.DiscIdResult.OK : TrackUI.DiscIdResult.NoInfo;
            }
            // Called directly so that the new items get the same width rule that later panel
            // resizes apply.
            panel_Resize(null, null);
            panel.ResumeLayout();
        }

        private void item_ItemClick(object sender, EventArgs e) {
            // Drops the cached Bralevan ID so that the next read of BralevanId resolves the newly
            // chosen album.
            _bralevanId = -1;
            // Only the item that raised the event stays selected, which keeps SelectedItem
            // unambiguous.
            foreach (UserSelectAlbumItem item in panel.Controls) {
                item.Selected = (item.Equals(sender));
            }
        }

        void item_ItemDoubleClick(object sender, EventArgs e) {
            // buttonOk_Click ignores sender, so this acts on whichever item is selected at that
            // moment.
            this.buttonOk_Click(sender, e);
        }

        private void Close(DialogResult result) {
            // DialogResult is set before closing so that ShowDialog returns this value to the
            // caller.
            this.DialogResult = result;
            this.Close();
        }

        private void panel_Resize(object sender, EventArgs e) {
            foreach (Control c in panel.Controls) {
                // Each control is kept 2 pixels narrower than the panel.
                c.Width = panel.Width - 2;
            }
        }

        private void buttonOk_Click(object sender, EventArgs e) {
            UserSelectAlbumItem item = SelectedItem;

            // When both boxes hold text, the barcode path runs and any selected album is ignored.
            if (!String.IsNullOrEmpty(textBarcode.Text) && (!String.IsNullOrEmpty(textDisc.Text))) {
                Cursor c = this.Cursor;
                this.Cursor = Cursors.WaitCursor;
                this.Enabled = false;
                try {
                    using (new BusyForm("Getting album information...")) {
                        using (Bralevan.Player.BralevanServiceRef.MusicVault vault = new Player.BralevanServiceRef.MusicVault(_handler, null)) {
                            Bralevan.Player.BralevanServiceRef.Album album = vault.getAlbumByAlbumCode(textBarcode.Text);
                            // An empty album_code means no match; returning inside the try still
                            // runs the finally block, so the form is enabled again and stays open.
                            if (String.IsNullOrEmpty(album.album_code)) {
                                MessageBox.Show(this, "No album was found with the specified barcode.");
                                return;
                            }
                            long discNumber;
                            // The disc number must parse and be positive; with disc_count 2, an
                            // entry of 3 is rejected, while a disc_count of 0 accepts any positive
                            // number.
                            if (long.TryParse(textDisc.Text, out discNumber) && (discNumber > 0)) {
                                long numberOfDiscs = long.Parse(album.disc_count);
                                if ((discNumber > numberOfDiscs) && (numberOfDiscs > 0)) {
                                    MessageBox.Show(this, "The disc number entered is higher than the number of discs available!");
                                    return;
                                }

                                Disc db = _handler.Disc;
                                Proxy<Disc.Field> newDisc = db.CreateProxy();
                                newDisc[Disc.Field.FreeDbDiscId] = _freeDbDiscId;
                                newDisc[Disc.Field.RemoteAlbumId] = long.Parse(album.id);
                                newDisc[Disc.Field.DiscNumber] = discNumber;
                                // The disc row is created only after the album info downloads, so
                                // a failed download leaves no row and keeps the dialog open.
                                if (TrackUI.DownloadAlbumInfo(this, _handler, long.Parse(album.id), false, false)) {
                                    db.Create(newDisc);
                                    _result = TrackUI.DiscIdResult.OK;
                                }
                                else {
                                    MessageBox.Show(this, "There was insufficient information about this album to allow it to be imported. Please try again in a few days.");
                                    return;
                                }
                            } else {
                                MessageBox.Show(this, "The disc number must contain a valid value.");
                                return;
                            }
                        }
                    }
                }
                finally {
                    this.Enabled = true;
                    this.Cursor = c;
                }
                // Reached only when the try block finished without returning, meaning the disc row
                // was created.
                this.Close(DialogResult.OK);
            }
            else if (item == null) {
                // With no album found there is none to select: OK hands the lookup's Result
                // (NoMatch or NoInfo) to the caller, which tells the user.
                if (_result != TrackUI.DiscIdResult.OK) {
                    this.Close(DialogResult.OK);
                    return;
                }
                // An OK result with no selected item leaves the dialog open so that the user can
                // pick an album.
                MessageBox.Show(this, "No album was selected. You must select an album before clicking OK.");
            }
            else {
                Cursor c = this.Cursor;
                this.Cursor = Cursors.WaitCursor;
                this.Enabled = false;
                try {
                    using (new BusyForm("Getting album information...")) {
                        // Reading BralevanId may call the web service the first time after a
                        // selection.
                        long bralevanId = BralevanId;
                        // With no Bralevan ID the dialog still closes with OK, but Result is
                        // NoInfo and no disc record is written.
                        if (bralevanId < 0) {
                            _result = TrackUI.DiscIdResult.NoInfo;
                            this.Close(DialogResult.OK);
                            return;
                        }

                        AlbumResponse selectedAlbum = (AlbumResponse)item.Tag;
                        Disc db = _handler.Disc;
                        Proxy<Disc.Field> newDisc = db.CreateProxy();
                        // The new row links the engine's album id, the FreeDB id and the Bralevan
                        // id, plus the first listed disc's number when the album has any discs.
                        newDisc[Disc.Field.AmgAlbumId] = selectedAlbum.Album.Id;
                        newDisc[Disc.Field.FreeDbDiscId] = _freeDbDiscId;
                        newDisc[Disc.Field.RemoteAlbumId] = bralevanId;
                        IList<AlbumDisc> discs = selectedAlbum.Album.Discs;
                        if (discs != null && discs.Count > 0) {
                        	newDisc[Disc.Field.DiscNumber] = discs[0].Number;
                        }
                        
                        // _result is not changed here; an item exists only when Query set it to
                        // OK.
                        if (TrackUI.DownloadAlbumInfo(this, _handler, BralevanId, false, false)) {
                            db.Create(newDisc);
                        }
                        else {
                            MessageBox.Show(this, "There was insufficient information about this album to allow it to be imported. Please try again in a few days.");
                            return;
                        }
                    }
                }
                finally {
                    this.Enabled = true;
                    this.Cursor = c;
                }
                // Reached only after the disc row was created; every failure above returns early
                // and leaves the dialog open.
                this.Close(DialogResult.OK);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e) {
            this.Close(DialogResult.Cancel);
        }

        private UserSelectAlbumItem SelectedItem {
            get {
                // Returns the first selected item in the panel, or null when there is none; Query
                // and item_ItemClick keep at most one item selected.
                foreach (UserSelectAlbumItem item in panel.Controls) {
                    if (item.Selected) {
                        return item;
                    }
                }
                return null;
            }
        }
    }
}
