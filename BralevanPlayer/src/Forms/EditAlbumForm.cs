/*
 * Shows one album as a tree of its works and tracks next to an editing panel, so the stored fields
 * of the album, a work or a track can be compared with the remote catalogue's copy and saved. The
 * constructor resolves the album, and the work and track when they are given, from a local id. It
 * then loads the cover and builds the tree. Selecting a node reloads its record, fetches the
 * remote record through the service client and rebuilds the panel with one row per editable field.
 * A dirty flag holds back a selection change or closing until the user saves, discards or cancels,
 * and Save writes only the fields that differ from the loaded record.
 */
namespace Bralevan.Player.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    using Bralevan.Player.Data;
    using Bralevan.Player.Data.Define;

    /// <summary>
    /// Which kind of item the local id given to EditAlbumForm names.
    /// </summary>
    public enum EditingItem
    {
        Album,
        Work,
        Track
    }

    /// <summary>
    /// After the form closes, HasDataChanged tells the caller whether any save wrote to the store.
    /// </summary>
    public class EditAlbumForm : Form
    {
        /// <summary>
        /// Opens the form in editable mode.
        /// </summary>
        public EditAlbumForm(Handler handler, EditingItem item, long localId) : this(handler, item, localId, false) { }

        /// <summary>
        /// localId must be 1 or more. For a work or a track, the album (and the work) are found
        /// through the proxies attached to it, and a missing attachment throws DataException.
        /// </summary>
        public EditAlbumForm(Handler handler, EditingItem item, long localId, bool readOnly)
        {
            if (handler == null) throw new ArgumentNullException("handler");
            if (localId < 1) throw new ArgumentOutOfRangeException("localId");

            this._mv = new BralevanServiceRef.MusicVault(handler, this);

            this.InitializeComponent();

            this._handler = handler;
            this._readOnly = readOnly;

            // Stays null for an album with no remote id, which leads to the placeholder image.
            long? albumRemoteId = null;
            switch (item)
            {
                case EditingItem.Album:
                    this._localAlbumId = localId;
                    albumRemoteId = this._handler.Album.GetFieldOne<long>(Album.Field.RemoteId, Album.Field.Id, this._localAlbumId);
                    break;
                case EditingItem.Work:
                    var work = this._handler.Work.GetOne(Work.Field.Id, localId);
                    if (work == null) throw new ArgumentException("Work does not exist", "localId");
                    var album = work.FirstSpecificProxy<Album.Field>();
                    if (album == null) throw new DataException("Work not attached to an album");
                    this._localAlbumId = album.ValueLong(Album.Field.Id).Value;
                    this._localWorkId = localId;
                    albumRemoteId = album.ValueLong(Album.Field.RemoteId);
                    break;
                case EditingItem.Track:
                    var track = this._handler.Track.GetOne(Track.Field.Id, localId);
                    if (track == null) throw new ArgumentException("Track does not exist", "localId");
                    var trackWork = track.FirstSpecificProxy<Work.Field>();
                    if (trackWork == null) throw new DataException("Track not attached to a work");                    
                    var trackAlbum = track.FirstSpecificProxy<Album.Field>();
                    if (trackAlbum == null) throw new DataException("Track not attached to an album");
                    this._localAlbumId = trackAlbum.ValueLong(Album.Field.Id).Value;
                    this._localWorkId = trackWork.ValueLong(Work.Field.Id).Value;
                    this._localTrackId = localId;
                    albumRemoteId = trackAlbum.ValueLong(Album.Field.RemoteId);
                    break;
            }

            if (albumRemoteId != null)
            {
                // The cover file is named after the remote id, so remote id 42 gives 42Large.jpg
                // in the album image folder.
                string path = Path.Combine(Filenames.AlbumImageFolder, albumRemoteId.Value + "Large.jpg");
                this.pic.Image = File.Exists(path) ? Image.FromFile(path) : Properties.Resources.NoImage;
            }
            else
            {
                this.pic.Image = Properties.Resources.NoImage;
            }

            // Must run after the ids above are set, because the tree picks its initial node from
            // them.
            this.PopulateTree();

            // In read-only mode this sets Checked to true, which raises CheckedChanged and
            // rebuilds the tree with the empty entries kept.
            this.checkEmpties.Checked = this._readOnly;
            this.checkEmpties.Visible = !this._readOnly;
            this.buttonSave.Visible = !this._readOnly;
        }

        /// <summary>
        /// Rebuilds the tree from the store: the album node labelled with its artist, one node per
        /// work, and each work's tracks placed in three passes. Entries with nothing local behind
        /// them are then greyed or removed according to checkEmpties. The node matching the
        /// constructor's ids is selected, or the album node if none matches. The try/finally
        /// re-enables drawing even if a lookup throws.
        /// </summary>
        private void PopulateTree()
        {
            try
            {
                this.tv.BeginUpdate();
                this.tv.Nodes.Clear();

                TreeNode selectNode = null;

                Proxy<Album.Field> album = this._handler.Album.Get(Album.Field.Id, this._localAlbumId)[0];
                TreeNode albumNode = new TreeNode(album.ValueString(Album.Field.Artist));
                albumNode.Tag = album;
                this.tv.Nodes.Add(albumNode);
                
                foreach (Proxy<Work.Field> work in album.SpecificProxies<Work.Field>())
                {
                    TreeNode workNode = new TreeNode(work.ValueString(Work.Field.Title));
                    workNode.Tag = work;
                    albumNode.Nodes.Add(workNode);

                    long? localWorkId = work.ValueLong(Work.Field.Id);
                    if (localWorkId.HasValue && localWorkId.Value == this._localWorkId) selectNode = workNode;

                    IList<Proxy<Track.Field>> tracks = work.SpecificProxies<Track.Field>();                    
                    // A work with no tracks is greyed and skips the track passes. Having no child
                    // nodes, it is then greyed or removed by the album-level sweep below.
                    if (tracks == null || tracks.Count == 0)
                    {
                        workNode.ForeColor = SystemColors.GrayText;
                        continue;
                    }
                        
                    // Pass one: tracks with no remote id are local files, shown by file name with
                    // the full path as tooltip.
                    foreach (Proxy<Track.Field> track in tracks)
                    {
                        if (track.ValueLong(Track.Field.RemoteId) != null) continue;

                        string filename = track.ValueString(Track.Field.FilePath);
                        TreeNode filenameNode = new TreeNode(new FileInfo(filename).Name);
                        filenameNode.ToolTipText = filename;
                        filenameNode.Tag = track;
                        workNode.Nodes.Add(filenameNode);

                        long? localTrackId = track.ValueLong(Track.Field.Id);
                        if (localTrackId != null && localTrackId == this._localTrackId) selectNode = filenameNode;
                    }
                    
                    // Pass two: catalogue tracks with a remote id but no file path, shown by
                    // title.
                    foreach (Proxy<Track.Field> track in tracks)
                    {
                        if (!String.IsNullOrEmpty(track.ValueString(Track.Field.FilePath))) continue;
                        if (track.ValueLong(Track.Field.RemoteId) == null) continue;

                        TreeNode contentidNode = new TreeNode(track.ValueString(Track.Field.Title));
                        contentidNode.Tag = track;
                        workNode.Nodes.Add(contentidNode);

                        long? localTrackId = track.ValueLong(Track.Field.Id);
                        if (localTrackId != null && localTrackId == this._localTrackId) { selectNode = contentidNode; }
                    }

                    // Pass three: tracks with both a file path and a remote id are nested under
                    // the pass-two node whose track has the same remote id. For example, a file
                    // with remote id 7 goes under the catalogue node with remote id 7. A track
                    // that matches no node gets no node at all.
                    foreach (Proxy<Track.Field> track in tracks)
                    {
                        if (String.IsNullOrEmpty(track.ValueString(Track.Field.FilePath))) continue;

                        long? contentId = track.ValueLong(Track.Field.RemoteId);
                        if (contentId == null) continue;

                        foreach (TreeNode node in workNode.Nodes)
                        {
                            Proxy<Track.Field> catalogueTrack = (Proxy<Track.Field>)node.Tag;
                            // Pass-one nodes carry a null remote id, so they never match here.
                            if (!(catalogueTrack.ValueLong(Track.Field.RemoteId).Equals(track.ValueLong(Track.Field.RemoteId)))) continue;

                            string filename = track.ValueString(Track.Field.FilePath);
                            TreeNode filenameNode = new TreeNode(new FileInfo(filename).Name);
                            filenameNode.ToolTipText = filename;
                            filenameNode.Tag = track;
                            node.Nodes.Add(filenameNode);

                            long? localTrackId = track.ValueLong(Track.Field.Id);
                            // The loop stops at the first matching node whether or not this track
                            // is the one to select.
                            if (localTrackId == null || localTrackId != this._localTrackId) break;

                            selectNode = filenameNode;
                            break;
                        }
                    }

                    // The loop runs backward, so removing a child does not shift the children not
                    // yet visited. It affects only leaves with no file path, that is, catalogue
                    // tracks with no file under them. These are shown greyed when checkEmpties is
                    // on (not greyed in read-only mode) and removed otherwise.
                    for (int i = workNode.Nodes.Count - 1; i >= 0; i--)
                    {
                        TreeNode child = workNode.Nodes[i];
                        if (child.Nodes.Count != 0) continue;
                        if (!String.IsNullOrEmpty(((Proxy<Track.Field>)child.Tag).ValueString(Track.Field.FilePath))) continue;
                        if (this.checkEmpties.Checked)
                        {
                            if (!this._readOnly) child.ForeColor = SystemColors.GrayText;
                        }
                        else
                        {
                            child.Remove();
                        }
                    }
                }

                // The same backward sweep is applied to works left with no child nodes.
                for (int i = albumNode.Nodes.Count - 1; i >= 0; i--)
                {
                    TreeNode child = albumNode.Nodes[i];
                    if (child.Nodes.Count != 0) continue;
                    if (this.checkEmpties.Checked)
                    {
                        child.ForeColor = SystemColors.GrayText;
                    }
                    else
                    {
                        child.Remove();
                    }
                }
                
                this.tv.ExpandAll();
                this.SelectNode(selectNode ?? albumNode);

            }
            finally
            {
                this.tv.EndUpdate();
            }
        }           
        
        private void SelectNode(TreeNode node)
        {
            // The selection moves first, so a save prompt it raises saves the node the panel shows;
            // a cancelled prompt keeps that node and its unsaved panel.
            this.tv.SelectedNode = node;
            if (this.tv.SelectedNode != node) return;
            this._selectedNode = node;

            // A null node clears the selection and leaves the panel as it was.
            if (node == null) return;

            // For each kind of node, the Tag is replaced by a fresh copy from the store, so the
            // panel and Save work against current data. The remote id comes from the previous Tag.
            // A null remote id leaves _server null, and the panel then shows no remote values.
            if (node.Tag is Proxy<Track.Field>)
            {
                Proxy<Track.Field> localTrack = (Proxy<Track.Field>)this._selectedNode.Tag;
                this._selectedNode.Tag = this._handler.Track.GetOne(Track.Field.Id, localTrack.ValueLong(Track.Field.Id));
                long? contentId = localTrack.ValueLong(Track.Field.RemoteId);
                this._server = contentId == null ? null : TrackUI.TrackResultToProxy(this._mv.getTrackById(contentId.ToString()));
                this.ConstructPanel<Track.Field>();
                return;
            }

            if (node.Tag is Proxy<Work.Field>)
            {
                Proxy<Work.Field> localWork = (Proxy<Work.Field>)this._selectedNode.Tag;
                this._selectedNode.Tag = this._handler.Work.GetOne(Work.Field.Id, localWork.ValueLong(Work.Field.Id));
                long? contentId = localWork.ValueLong(Work.Field.RemoteId);
                this._server = contentId == null ? null : TrackUI.WorkResultToProxy(this._mv.getWorkById(contentId.ToString()));
                this.ConstructPanel<Work.Field>();
                return;
            }

            if (node.Tag is Proxy<Album.Field>)
            {
                Proxy<Album.Field> localAlbum = (Proxy<Album.Field>)this._selectedNode.Tag;
                this._selectedNode.Tag = this._handler.Album.GetOne(Album.Field.Id, localAlbum.ValueLong(Album.Field.Id));
                long? contentId = localAlbum.ValueLong(Album.Field.RemoteId);
                this._server = contentId == null ? null : TrackUI.AlbumResultToProxy(this._mv.getAlbumById(contentId.ToString()));
                this.ConstructPanel<Album.Field>();
                return;
            }

            // Any other Tag type cannot be edited.
            throw new NotEditableException();
        }

        /// <summary>
        /// Rebuilds the panel for record type T with one table row per key of EditableFields.
        /// Column 0 is a label whose Tag is the field key. Column 1 is a text box. Column 2, in
        /// editable mode only, is a checkbox bound to the flag field that EditableFields maps the
        /// key to. Save reads the rows back by these cell positions.
        /// </summary>
        private void ConstructPanel<T>() where T : struct
        {           
            var panel = this.group;
            panel.SuspendLayout();
            panel.Controls.Clear();

            // Null when the record has no remote copy, in which case the remote values stay empty.
            Proxy<T> server = Proxy.ToGeneric<T>(this._server);

            TableLayoutPanel table = new TableLayoutPanel();
            table.SuspendLayout();            
            table.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            table.AutoScroll = true;
            // The table is placed inside the panel's display area, offset by the panel's padding.
            // Its size is set at the end, once layout has run.
            var p = panel.DisplayRectangle.Location;
            p.Offset(panel.Padding.Left, panel.Padding.Top);
            table.Location = p;
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            if (!this._readOnly) table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20));            
            table.ColumnCount = this._readOnly ? 2 : 3;            
            panel.Controls.Add(table);

            Proxy<T> localProxy = (Proxy<T>)this._selectedNode.Tag;
            DbEditable<T> db = localProxy.DbEditable;
            Dictionary<T, T> editable = db.EditableFields();

            int j = 0;
            foreach (T i in editable.Keys)
            {
                Label label = new Label();
                label.Text = db.Label(i);
                label.TextAlign = ContentAlignment.MiddleLeft;
                label.AutoSize = true;
                label.Margin = new Padding(3);
                label.Padding = new Padding(3);

                label.Tag = i;
                table.Controls.Add(label, 0, j);

                TextBox text = new TextBox();
                text.Dock = DockStyle.Fill;
                text.ForeColor = Colors.Black;
                table.Controls.Add(text, 1, j);

                // Null local values and missing remote values become empty strings. Booleans and
                // integers use ToString, so true is shown as "True".
                string textText = String.Empty;
                string textTag = String.Empty;
                switch (db.Type(i))
                {
                    case DataType.Boolean:
                        var localFlag = localProxy.ValueBool(i);
                        if (localFlag.HasValue) textText = localFlag.Value.ToString();
                        if (server != null)
                        {
                            var serverFlag = server.ValueBool(i);
                            if (serverFlag != null) textTag = serverFlag.Value.ToString();
                        }
                        break;
                    case DataType.Integer:
                        var number = localProxy.ValueLong(i);
                        if (number.HasValue) textText = number.Value.ToString();
                        if (server != null)
                        {
                            number = server.ValueLong(i);
                            if (number != null) textTag = number.Value.ToString();
                        }
                        break;
                    case DataType.Text:
                        textText = localProxy.ValueString(i);
                        if (server != null) textTag = server.ValueString(i);
                        break;
                }
                text.Text = textText;
                // The remote value is kept in Tag, and c_CheckedChanged swaps it with Text.
                text.Tag = textTag;         
                // The handler is attached after Text is set, so filling the box does not mark the
                // data as changed.
                text.TextChanged +=new EventHandler(this.text_TextChanged);

                if (this._readOnly)
                {
                    // A text box is passed rather than a checkbox, so the field is made grey and
                    // read-only.
                    this.UpdateFromCheckState(text);
                }
                else
                {
                    CheckBox c = new CheckBox();
                    // Shows the record's edit flag for this field. Its handler is attached after
                    // Checked is set, so setting it here does not swap the values.
                    c.Checked = localProxy.ValueBool(editable[i]).Value;
                    c.AutoSize = true;
                    c.Padding = new Padding(0, 3, 0, 3);
                    c.CheckedChanged +=new EventHandler(this.c_CheckedChanged);
                    table.Controls.Add(c, 2, j);

                    this.UpdateFromCheckState(c);
                }

                table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                j++;
            }

            // For an album in editable mode, a note goes into the next free cell and spans every
            // column.
            if (!this._readOnly && localProxy is Proxy<Album.Field>)
            {
                Label label = new Label();
                label.Dock = DockStyle.Fill;
                label.Margin = new Padding(3);
                label.Padding = new Padding(3);
                label.Text = "To update artist information in album view, edit the information for the individual works within the album.";
                table.Controls.Add(label);
                table.RowCount++;
                table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                table.SetColumnSpan(label, table.ColumnCount);
            }

            // RowCount ends up equal to the number of field rows, which is the range Save reads
            // back.
            table.RowCount = j;            
            table.ResumeLayout(false);
            table.PerformLayout();

            panel.ResumeLayout(false);
            panel.PerformLayout();

            // Sized after layout so it fills the panel's display area minus the padding.
            table.Size = new Size(panel.DisplayRectangle.Size.Width - panel.Padding.Horizontal, panel.DisplayRectangle.Size.Height - panel.Padding.Vertical);

            // A freshly built panel has no unsaved edits.
            this.DataChanged = false;
        }

        /// <summary>
        /// Any edit marks the panel dirty, including the swap done by c_CheckedChanged.
        /// </summary>
        private void text_TextChanged(object sender, EventArgs e)
        {
            this.DataChanged = true;
        }

        /// <summary>
        /// The table built by ConstructPanel is the group's only control. This returns null before
        /// any panel exists.
        /// </summary>
        private TableLayoutPanel Table
        {
            get
            {               
                if (this.group.Controls.Count <= 0) return null;
                return (TableLayoutPanel)this.group.Controls[0];
            }
        }

        private int Row(Control c)
        {
            return this.Table.GetRow(c);
        } 

        /// <summary>
        /// Toggling a field's checkbox swaps the text box's Text with its Tag. For example, a local
        /// "Smith" and a remote "Smyth" trade places, so the box shows the other version.
        /// UpdateFromCheckState runs first to decide whether the box can be typed in.
        /// </summary>
        private void c_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox c = (CheckBox)sender;
            this.UpdateFromCheckState(c);
            TextBox t = (TextBox)this.Table.GetControlFromPosition(1, this.Row(c));
            string x = t.Text;
            t.Text = (string)t.Tag;
            t.Tag = x;

            this.DataChanged = true;   
        }
        
        /// <summary>
        /// A checked checkbox makes its row's text box writable with a white background. An
        /// unchecked checkbox, or a text box passed directly in read-only mode, makes the box
        /// read-only and grey.
        /// </summary>
        private void UpdateFromCheckState(Control x)
        {
            TextBox t = (TextBox)this.Table.GetControlFromPosition(1, this.Row(x));
            if (x is CheckBox && ((CheckBox)x).Checked)
            {
                t.ReadOnly = false;
                t.BackColor = Colors.White;
            }
            else
            {
                t.BackColor = Colors.Grey;
                t.ReadOnly = true;
            }
        }   
        
        /// <summary>
        /// Keeps the current node selected when the user cancels the save prompt or a save fails
        /// validation.
        /// </summary>
        private void tv_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (this._selectedNode != null && this.DataChanged && !this.SaveToContinue()) e.Cancel = true;
        }

        private void tv_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this.SelectNode(((TreeView)sender).SelectedNode);
        }

        /// <summary>
        /// The rebuild ends in SelectNode, whose selection change goes through tv_BeforeSelect, so
        /// pending edits bring up the save prompt.
        /// </summary>
        private void checkEmpties_CheckedChanged(object sender, EventArgs e)
        {
            PopulateTree();
        }

        /// <summary>
        /// Keeps the Save button enabled exactly while edits are unsaved.
        /// </summary>
        private bool DataChanged
        {
            get { return this._dataChanged; }
            set
            {
                this._dataChanged = value;
                this.buttonSave.Enabled = value;
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            this.Save();
        }

        /// <summary>
        /// The form closes only when nothing is unsaved, the user discarded the edits, or the save
        /// succeeded.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            if (this.SaveToContinue())
            {
                this.DataChanged = false;
                this.Close();
            }
        }

        /// <summary>
        /// Returns whether the caller may go on. It returns true when nothing is unsaved, on No
        /// (edits discarded), or on Yes when Save succeeds. It returns false on Cancel or when the
        /// save fails.
        /// </summary>
        private bool SaveToContinue()
        {
            if (!this.DataChanged) return true;

            DialogResult result = MessageBox.Show(this, "You haven't saved your changes. Do you want to save before continuing?", "Save?", MessageBoxButtons.YesNoCancel);
            if (result != DialogResult.Yes) return result == DialogResult.No;
            return this.Save();
        }

        /// <summary>
        /// Dispatches on the Tag type of the selected node. With no selection there is nothing to
        /// save.
        /// </summary>
        private bool Save()
        {
            if (this._selectedNode == null) return true;
            if (this._selectedNode.Tag is Proxy<Track.Field>) return this.Save<Track.Field>();
            if (this._selectedNode.Tag is Proxy<Work.Field>) return this.Save<Work.Field>();
            if (this._selectedNode.Tag is Proxy<Album.Field>) return this.Save<Album.Field>();

            throw new NotEditableException();
        }

        /// <summary>
        /// Builds a fresh proxy of the same kind that holds only the row key plus the panel's
        /// values and edit flags. It compares each of those fields with the proxy loaded by
        /// SelectNode and passes just the differing ones to Update. An invalid value shows a
        /// message and returns false before anything is written.
        /// </summary>
        private bool Save<T>() where T : struct
        {          
            Proxy<T> loaded = (Proxy<T>)this._selectedNode.Tag;
            T idKey;

            Proxy<T> local;
            if (typeof(Track.Field).IsAssignableFrom(typeof(T)))
            {                
                local = Proxy.ToGeneric<T>(Proxy.FromGeneric<Track.Field>(this._handler.Track.CreateProxy()));
                var filename = (T)Enum.ToObject(typeof(Track.Field), Track.Field.FilePath);
                var localid = (T)Enum.ToObject(typeof(Track.Field), Track.Field.Id);
                var contentid = (T)Enum.ToObject(typeof(Track.Field), Track.Field.RemoteId);
                // A track with no file path is keyed by its remote id; any other track is keyed by
                // its local id.
                idKey = String.IsNullOrEmpty(loaded.ValueString(filename)) ? contentid : localid;                
            }
            else if (typeof(Work.Field).IsAssignableFrom(typeof(T)))
            {                
                local = Proxy.ToGeneric<T>(Proxy.FromGeneric<Work.Field>(this._handler.Work.CreateProxy()));
                idKey = (T)Enum.ToObject(typeof(Work.Field), Work.Field.Id);
            }
            else
            {                
                local = Proxy.ToGeneric<T>(Proxy.FromGeneric<Album.Field>(this._handler.Album.CreateProxy()));
                idKey = (T)Enum.ToObject(typeof(Album.Field), Album.Field.Id);
            }            

            local[idKey] = loaded.ValueLong(idKey);

            IList<T> list = new List<T>();

            TableLayoutPanel panel = this.Table;
            for (int i = 0; i < panel.RowCount; i++)
            {
                // Relies on the layout ConstructPanel built: column 0's Tag holds the field key,
                // column 1 the text and column 2 the checkbox.
                T key = (T)panel.GetControlFromPosition(0, i).Tag;
                string text = panel.GetControlFromPosition(1, i).Text;

                if (!(local.DbEditable.Validate(key, text)))
                {
                    MessageBox.Show(this, "Invalid value for " + local.DbEditable.Label(key));
                    return false;
                }

                local[key] = panel.GetControlFromPosition(1, i).Text;
                list.Add(key);

                // The flag field is found by name, so a field named Title needs an enum member
                // IsEditedTitle, or Enum.Parse throws.
                T editedKey = (T)Enum.Parse(typeof(T), "IsEdited" + key);
                local[editedKey] = ((CheckBox)panel.GetControlFromPosition(2, i)).Checked;
                list.Add(editedKey);
            }

            List<T> changed = new List<T>();            
            
            foreach (T t in list)
            {
                var comparer = new ProxyFieldComparer<T>(t);
                if (comparer.Compare(loaded, local) != 0) changed.Add(t);
            }

            if (changed.Count > 0)
            {
                local.DbEditable.Update(local, idKey, changed.ToArray());
                // Recorded for HasDataChanged, which is not reset when later panels are built.
                this._anyDataChanged = true;
            }

            // The node's Tag still holds the record as loaded, and SelectNode reloads it the next
            // time the node is chosen.
            this.DataChanged = false;
            return true;
        }    

        #region Initialize

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // The picture box does not dispose its image, which holds the cover file open.
            if (disposing && this.pic.Image != null) this.pic.Image.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two split containers, with the tree above the cover image on the left and the
        /// editing panel and buttons on the right, and wires the tree, checkbox and button events.
        /// </summary>
        private void InitializeComponent()
        {
            this.tv = new TreeView();
            this.split = new Controls.SplitContainerEx();
            this.splitContainerEx1 = new Controls.SplitContainerEx();
            this.pic = new PictureBox();
            this.group = new Controls.RoundedPanel();
            this.checkEmpties = new CheckBox();
            this.buttonClose = new Controls.CommandButton();
            this.buttonSave = new Controls.CommandButton();
            this.split.Panel1.SuspendLayout();
            this.split.Panel2.SuspendLayout();
            this.split.SuspendLayout();
            this.splitContainerEx1.Panel1.SuspendLayout();
            this.splitContainerEx1.Panel2.SuspendLayout();
            this.splitContainerEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSave)).BeginInit();
            this.SuspendLayout();

            this.tv.BackColor = System.Drawing.Color.White;
            this.tv.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tv.ForeColor = System.Drawing.Color.Black;
            this.tv.FullRowSelect = true;
            this.tv.HideSelection = false;
            this.tv.HotTracking = true;
            this.tv.Location = new System.Drawing.Point(0, 0);
            this.tv.Name = "tv";
            this.tv.ShowNodeToolTips = true;
            this.tv.Size = new System.Drawing.Size(283, 262);
            this.tv.TabIndex = 0;
            this.tv.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tv_AfterSelect);
            this.tv.BeforeSelect += new TreeViewCancelEventHandler(this.tv_BeforeSelect);

            this.split.BackColor = System.Drawing.Color.Black;
            this.split.Dock = System.Windows.Forms.DockStyle.Fill;
            this.split.ForeColor = System.Drawing.SystemColors.WindowText;
            this.split.Location = new System.Drawing.Point(0, 0);
            this.split.Name = "split";
            // 
            // split.Panel1
            // 
            this.split.Panel1.BackColor = Color.Black;
            this.split.Panel1.Controls.Add(this.splitContainerEx1);
            // 
            // split.Panel2
            // 
            this.split.Panel2.BackColor = System.Drawing.Color.White;
            this.split.Panel2.Controls.Add(this.group);
            this.split.Panel2.Controls.Add(this.checkEmpties);
            this.split.Panel2.Controls.Add(this.buttonClose);
            this.split.Panel2.Controls.Add(this.buttonSave);
            this.split.Size = new System.Drawing.Size(850, 487);
            this.split.SplitImage = global::Bralevan.Player.Properties.Resources.Slide_V;
            this.split.SplitterDistance = 283;
            this.split.SplitterWidth = 9;
            this.split.TabIndex = 1;

            this.splitContainerEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerEx1.FixedPanel = FixedPanel.Panel2;
            this.splitContainerEx1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerEx1.Name = "splitContainerEx1";
            this.splitContainerEx1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerEx1.Panel1
            // 
            this.splitContainerEx1.Panel1.Controls.Add(this.tv);
            // 
            // splitContainerEx1.Panel2
            // 
            this.splitContainerEx1.Panel2.Controls.Add(this.pic);
            this.splitContainerEx1.Size = new System.Drawing.Size(283, 487);
            this.splitContainerEx1.SplitImage = global::Bralevan.Player.Properties.Resources.Slide_H;
            this.splitContainerEx1.SplitterDistance = 262;
            this.splitContainerEx1.SplitterWidth = 9;
            this.splitContainerEx1.TabIndex = 1;

            this.pic.BackColor = System.Drawing.Color.White;
            this.pic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pic.Location = new System.Drawing.Point(0, 0);
            this.pic.Name = "pic";
            this.pic.Size = new System.Drawing.Size(283, 216);
            this.pic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pic.TabIndex = 0;
            this.pic.TabStop = false;            

            this.group.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.group.BackColor = System.Drawing.Color.White;
            this.group.ForeColor = System.Drawing.Color.Black;
            this.group.Location = new System.Drawing.Point(3, 3);
            this.group.Name = "group";
            this.group.Size = new System.Drawing.Size(552, 449);
            this.group.TabIndex = 5;            
           
            this.checkEmpties.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.checkEmpties.AutoSize = true;
            this.checkEmpties.ForeColor = Color.Black;
            this.checkEmpties.Location = new Point(3, 467);
            this.checkEmpties.Name = "checkEmpties";
            this.checkEmpties.Size = new Size(140, 17);
            this.checkEmpties.TabIndex = 2;
            this.checkEmpties.Text = "Show &unimported tracks";
            this.checkEmpties.UseVisualStyleBackColor = true;
            this.checkEmpties.CheckedChanged +=new EventHandler(this.checkEmpties_CheckedChanged);
            
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonClose.Location = new System.Drawing.Point(459, 458);
            this.buttonClose.MaximumSize = new System.Drawing.Size(96, 26);
            this.buttonClose.MinimumSize = new System.Drawing.Size(96, 26);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Shadow = false;
            this.buttonClose.Size = new System.Drawing.Size(96, 26);
            this.buttonClose.TabIndex = 4;
            this.buttonClose.TabStop = false;
            this.buttonClose.Text = "Close";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonSave.Location = new System.Drawing.Point(357, 458);
            this.buttonSave.MaximumSize = new System.Drawing.Size(96, 26);
            this.buttonSave.MinimumSize = new System.Drawing.Size(96, 26);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Shadow = false;
            this.buttonSave.Size = new System.Drawing.Size(96, 26);
            this.buttonSave.TabIndex = 3;
            this.buttonSave.TabStop = false;
            this.buttonSave.Text = "Save";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);

            this.AcceptButton = this.buttonSave;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(850, 487);
            this.Controls.Add(this.split);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "EditAlbumForm";
            this.Text = "Edit album/work/track information";
            this.split.Panel1.ResumeLayout(false);
            this.split.Panel2.ResumeLayout(false);
            this.split.Panel2.PerformLayout();
            this.split.ResumeLayout(false);
            this.splitContainerEx1.Panel1.ResumeLayout(false);
            this.splitContainerEx1.Panel2.ResumeLayout(false);
            this.splitContainerEx1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSave)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Designer fields

        private IContainer components;

        private TreeView tv;
        
        private Controls.SplitContainerEx split;

        /// <summary>
        /// When checked, catalogue-only tracks and works without tracks stay in the tree; when
        /// unchecked they are removed.
        /// </summary>
        private CheckBox checkEmpties;

        private Controls.CommandButton buttonClose;

        private Controls.CommandButton buttonSave;

        /// <summary>
        /// Hosts the editing table. ConstructPanel clears it and adds the table as its only
        /// control.
        /// </summary>
        private Bralevan.Player.Controls.RoundedPanel group;

        private Controls.SplitContainerEx splitContainerEx1;
        
        private PictureBox pic;

        #endregion

        #region Properties

        /// <summary>
        /// True once any save during this form's life has written at least one field.
        /// </summary>
        public bool HasDataChanged
        {
            get { return this._anyDataChanged; }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Album whose tree is shown; the constructor sets it for every kind of item.
        /// </summary>
        private readonly long _localAlbumId;

        /// <summary>
        /// The work and track ids only pick the initial selection. They stay 0 when the form opens
        /// on an album, and the track id also stays 0 when it opens on a work.
        /// </summary>
        private readonly long _localWorkId;

        private readonly long _localTrackId;

        /// <summary>
        /// Node whose record the panel shows. SelectNode replaces its Tag with a reloaded proxy.
        /// </summary>
        private TreeNode _selectedNode;

        private readonly Handler _handler;

        private bool _dataChanged;

        private bool _anyDataChanged;

        private readonly Bralevan.Player.BralevanServiceRef.MusicVault _mv;

        /// <summary>
        /// Remote copy of the selected record, or null when the record has no remote id.
        /// </summary>
        private Proxy _server;

        /// <summary>
        /// Fixed at construction. It hides Save and the checkbox column and makes every field
        /// read-only.
        /// </summary>
        private readonly bool _readOnly;

        #endregion


    }
}
