/*
 * Builds and drives the collection side of the player window: the Home and Collection tabs, the
 * search filters, and the top-left list of works or albums. PlayerForm_Load runs the sample
 * import, fills the filter combos, clicks the configured view's radio button, and only then
 * subscribes to player events. Each list load goes through SetTopLeftContentView, which sets the
 * shared _view, clears the panel and runs a loader delegate that adds DisplayItems tagged with
 * their Proxy. Selecting an item, or the first item after a load, calls SelectTopLeftItem. That
 * fills the bottom-left detail list and the ratings, then hands the proxy on to LoadTopRightView.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Bralevan.Player.Controls;
using Bralevan.Player.Data;
using Bralevan.Player.Data.Define;
using Bralevan.Player.Drive;
using Bralevan.Player.Properties;
using AMG.Lasso;
using View = Bralevan.Player.Data.View;
using Album = Bralevan.Player.Data.Define.Album;
using Track = Bralevan.Player.Data.Define.Track;
using Work = Bralevan.Player.Data.Define.Work;

namespace Bralevan.Player.Forms 
{	
	public partial class PlayerForm : System.Windows.Forms.Form
	{
		public PlayerForm(PlayerBase player, Bralevan.Player.Data.Handler handler, Engine engine)
		{
			// All three dependencies are checked before InitializeComponent, so a null argument
			// fails before any control is created.
			if (player == null) { throw new ArgumentNullException("player"); }
			if (handler == null) { throw new ArgumentNullException("handler"); }
			if (engine == null) { throw new ArgumentNullException("engine"); }

			InitializeComponent();
			
			_player = player;
			_handler = handler;
			_engine = engine;
		}
		
		#region Controller

		#region Search Filtering

		private bool GroupByCategory
		{
			get { return (checkMyCollectionFilterGroupByCategory.Checked); }
		}
		
		/// <summary>
		/// Index 0 of each filter combo is the "All ..." entry, so only a later index sets a
		/// criterion. The category is applied only while grouping by category is checked. For
		/// example, with grouping off and "Baroque" chosen in the period combo, only Period is set.
		/// </summary>
		public FilterCriteria	Criteria
		{
			get
			{
				FilterCriteria	criteria = new FilterCriteria();

				if (GroupByCategory && (comboMyCollectionFilterCategory.SelectedIndex > 0))
				{
					criteria.Category = comboMyCollectionFilterCategory.Text;
				}

				if (comboMyCollectionFilterPeriod.SelectedIndex > 0)
				{
					criteria.Period = comboMyCollectionFilterPeriod.Text;
				}

				return (criteria);
			}
		}
		
		#endregion

		/// <summary>
		/// Switching to Home refreshes the options before showing its panel. It also hides the
		/// filter table and search box, because those act only on the collection lists.
		/// </summary>
		private void SetTab(Tab t)
		{
			switch (t)
			{
				case (Tab.Home):
					RefreshOptions();
					panelHomeContainer.Visible = true;
					panelCollectionContainer.Visible = false;
					picTabHome.Image = Resources.HomeRed;
					picTabCollection.Image = Resources.MyCollectionBlack;
					tableFilter.Visible = false;
					textSearch.Visible = false;
					buttonSearch.Visible = false;
					break;

				case (Tab.Collection):
					panelHomeContainer.Visible = false;
					panelCollectionContainer.Visible = true;
					picTabHome.Image = Resources.HomeBlack;
					picTabCollection.Image = Resources.MyCollectionRed;
					tableFilter.Visible = true;
					textSearch.Visible = true;
					buttonSearch.Visible = true;
					break;
			}
		}

		#endregion

		#region UI Handling

		#region Initial window layout

		private void PlayerForm_Load(object sender, EventArgs e)
		{			
			// Samples are imported before the combos are filled, so the categories and periods of
			// any imported works appear in the filters.
			ProcessSamples();

			UpdateSearchCombos();
			UpdatePlaylists();

			picLogo.ImageLocation = "http://media.example/player/home/files/PlayerAssets/Player_Logo.jpg";
			picBannerAd.ImageLocation = "http://media.example/player/home/files/PlayerAssets/brand_logo.jpg";
			
			// Clicking the radio button runs its own handler, which loads the matching list,
			// rather than setting a view here directly.
			switch (Config.DefaultView)
			{
				case (View.Album):
					this.radioFilterAlbum.PerformClick();
					break;

				case (View.CD):
					this.radioFilterAlbum.PerformClick();
					break;

				case (View.Playing):
					this.radioFilterPlaying.PerformClick();
					break;

				case (View.Playlist):
					this.radioFilterPlaylist.PerformClick();
					break;

				case (View.Work):
					this.radioFilterWork.PerformClick();
					break;
			}

			SetTab(Config.DefaultTab);

			// Player events are hooked only after the initial view and tab are built, so none of
			// their handlers run against a half-built form.
			_player.PlayStateChanged += _player_PlayStateChanged;
			_player.CdMediaChanged += new EventHandler<CdMediaChangedEventArgs>(_player_CdMediaChanged);
			_player.StatusChanged += _player_StatusChanged;
			_player.IndexChanged += _player_IndexChanged;

			if (Config.SendRatings)
			{
				TrackUI.SendRatings(_handler);
			}

			this.trackVolume.Value = _player.Volume;

			// The trackbar takes the player's current volume, and the controls start in the
			// stopped state.
			this.SetState(PlayState.Stop);
		}

		/// <summary>
		/// Looks for the sample archive in the roaming, common and local application-data folders,
		/// in that order, and uses the first match. If the user agrees, the archive's files are
		/// unpacked and imported, then passed through an Identifier. The archive is deleted
		/// whatever the answer, so the question comes up only once.
		/// </summary>
		private void ProcessSamples()
		{
			string sampleFilePath = null;

			foreach (Environment.SpecialFolder specialFolder in new[] { Environment.SpecialFolder.ApplicationData, Environment.SpecialFolder.CommonApplicationData, Environment.SpecialFolder.LocalApplicationData })
			{
				string directoryPath = Environment.GetFolderPath(specialFolder);

				// Directory.GetFiles throws if a special folder does not exist, so a missing one
				// is skipped.
				if (!Directory.Exists(directoryPath)) { continue; }
				string[] files = Directory.GetFiles(directoryPath, "Bralevan.zip", SearchOption.TopDirectoryOnly);

				if (files.Length >= 1)
				{
					sampleFilePath = files[0];
					break;
				}
			}

			if (!String.IsNullOrEmpty(sampleFilePath))
			{
				if (MessageBox.Show(this, "Do you want to import the sample clips? If you click no, then you will not be asked again.", "Sample clips", MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					try
					{
						using (BusyForm pleaseWaitForm = new BusyForm("Samples", "Importing sample tracks..."))
						{
							// Refresh paints the busy form at once, because the import below
							// blocks the UI thread until it finishes.
							pleaseWaitForm.Show(this);
							pleaseWaitForm.Refresh();

							// ImportFiles returns paths keyed by a long. Only the paths, the
							// dictionary's values, are handed to the Identifier.
							Dictionary<long, string> filePathDictionary = ImportFiles(UnzipAndGetPaths(sampleFilePath, false));
							List<string> filePaths = new List<string>(filePathDictionary.Count);
							foreach (string s in filePathDictionary.Values)
							{
								filePaths.Add(s);
							}

							// The Identifier is called as Initialise, Go(false), then DoImport, on
							// the same path list.
							Identifier.Identifier identifier = new Identifier.Identifier(this._handler, this._engine, filePaths, this, true);
							identifier.Initialise();
							identifier.Go(false);
							identifier.DoImport(filePaths);

							RefreshView();
						}
					}
					catch
					{
					}
				}

				// Delete it whether we imported the files or not.
				File.Delete(sampleFilePath);
			}
		}

		#endregion

		#region UI

		/// <summary>
		/// Only the first character of the reported drive is passed to CDDrive.Open. The CD radio
		/// button is enabled only when the drive opens and reports a ready disc. If the CD list is
		/// showing, it is rebuilt to match the new media. The drive object is disposed when the
		/// block ends.
		/// </summary>
		private void _player_CdMediaChanged(object sender, CdMediaChangedEventArgs e)
		{
			using (CDDrive cdDrive = new CDDrive())
			{
				if (cdDrive.Open(e.Drive[0]) && cdDrive.IsCDReady())
				{
					this.radioFilterCd.Enabled = true;
				}
				else
				{
					this.radioFilterCd.Enabled = false;
				}

				if (_view == View.CD)
				{
					RefreshView();
				}
			}
		}

		/// <summary>
		/// _view is set before the loader runs, so code called from the loader, or right after it,
		/// sees the new view. SelectTopLeftItem depends on this when it decides whether to show the
		/// ratings.
		/// </summary>
		private void SetTopLeftContentView(View view, ViewStateDelegate loader)
		{
			try
			{
				_view = view;

				switch (_view)
				{
					case (View.Album):
						this.headedPanelTopLeft.HeaderText = "Albums";
						break;

					case (View.CD):
						this.headedPanelTopLeft.HeaderText = "CD";
						break;

					case (View.Playing):
						this.headedPanelTopLeft.HeaderText = "Now playing";
						break;

					case (View.Playlist):
						this.headedPanelTopLeft.HeaderText = "Playlists";
						break;

					case (View.Work):
						this.headedPanelTopLeft.HeaderText = "Works";
						break;
				}

				// The panel is hidden and its layout suspended while its children are rebuilt. The
				// finally block always restores both, even if the loader delegate throws. The old
				// children are disposed, which also removes them, so their handles go with them.
				panelTopLeft.Visible = false;
				panelTopLeft.SuspendLayout();
				while (panelTopLeft.Controls.Count > 0)
				{
					panelTopLeft.Controls[0].Dispose();
				}

				loader();
			}
			finally
			{
				panelTopLeft.ResumeLayout();
				panelTopLeft.Visible = true;
			}
		}

		#endregion

		#region Works view

		/// <summary>
		/// firstItem is filled inside the loader, and that loader runs synchronously within
		/// SetTopLeftContentView. So by the SelectTopLeftItem call it holds the first work added,
		/// or null if nothing matched.
		/// </summary>
		private void LoadWorkViewData()
		{
			DisplayItem firstItem = null;

			SetTopLeftContentView(View.Work, () =>
			{
				// Genre goes in front of the handler's default sort only when grouping. The search
				// text and the filter criteria go in the same query.
				List<Work.Field> sortordering = new List<Work.Field>();
				if (GroupByCategory) { sortordering.Add(Work.Field.Genre); }
				sortordering.AddRange(_handler.Work.DefaultSort());

				IList<Proxy<Work.Field>> works = _handler.Work.Get(this.textSearch.Text, Criteria, sortordering.ToArray());
				if (works != null)
				{
					string group = string.Empty;

					// Items go straight into panelTopLeft until a group panel is created. With
					// grouping off, every item stays at the top level.
					Panel panel = panelTopLeft;

					foreach (Proxy<Work.Field> work in works)
					{
						string newgroup = work.ValueString(Work.Field.Genre);
						// Works without a genre are grouped under "Various Classical".
						if(string.IsNullOrEmpty(newgroup)) {newgroup = "Various Classical";}


						// Grouping relies on the sort order: Genre is put first in the sort
						// when grouping, so each category arrives as one contiguous run and gets a
						// single collapsible panel. Without that sort, a category would appear as
						// several panels.
						if (GroupByCategory && !@group.Equals(newgroup))
						{
							panel = new CollapsiblePanel<Label>
							{
								Header = { Control = { Text = newgroup } },
								BackColor = Colors.Grey,
								ForeColor = Colors.Black
							};
							panelTopLeft.Controls.Add(panel);

							group = newgroup;
						}

						// A work item is created with false, while album items use true.
						DisplayItem item = new DisplayItem(false);
						if (firstItem == null) { firstItem = item; }

						panel.Controls.Add(item);
						new DragManager(item);
						item.Selectable = true;
						item.Click += workItem_Click;
						item.DoubleClick += AlbumWork_DoubleClick;
						item.Tag = work;
						// The identify link is shown as a re-identify when the work already has a
						// RemoteId.
						item.IsReidentify = work.ValueLong(Work.Field.RemoteId).HasValue;
						item.ClickDelete += work_LinkClickedDelete;
						item.ClickEdit += work_LinkClickedEdit;
						item.ClickIdentify += work_LinkClickedIdentify;

						string workNumberString = work.ValueString(Work.Field.Opus);
						if (string.IsNullOrEmpty(workNumberString))
						{
							workNumberString = work.ValueString(Work.Field.Opus);
						}
						// The opus is cut at its first comma. For example, "Op. 27, No. 2" becomes
						// "Op. 27", giving the title "Op. 27: Sonata". With no opus the title
						// stands alone, and an empty Title falls back to ShortTitle.
						if ((!string.IsNullOrEmpty(workNumberString)) && (workNumberString.Contains(",")))
						{
							workNumberString = workNumberString.Substring(0, workNumberString.IndexOf(","));
						}
						string titleWithNum = work.ValueString(Work.Field.Title);
						if (string.IsNullOrEmpty(titleWithNum))
						{
							titleWithNum = work.ValueString(Work.Field.ShortTitle);
						}

						item.DisplayTitle = (String.IsNullOrEmpty(workNumberString) ? "" : workNumberString + ": ")
							+ titleWithNum;

						StringBuilder s = new StringBuilder();
						// Ensemble, conductor and composer are joined with "; " and empty ones are
						// skipped. Values "", "X", "Y" give "X; Y".
						foreach (string ss in new string[] { work.ValueString(Work.Field.Ensemble), work.ValueString(Work.Field.Conductor), work.ValueString(Work.Field.Composer) })
						{
							if (!string.IsNullOrEmpty(ss))
							{
								if (s.Length > 0) { s.Append("; "); }
								s.Append(ss);
							}
						}
						item.DisplayText = s.ToString();
					}
				}
			});

			// A null firstItem, when the list is empty, clears the detail list and is passed on as
			// null to LoadTopRightView.
			SelectTopLeftItem<Work.Field>(firstItem);
		}

		#region Work edit links

		/// <summary>
		/// Collects the file paths of the work's tracks and opens the import form on them. The view
		/// is rebuilt only if that form returns OK.
		/// </summary>
		private void work_LinkClickedIdentify(object sender, EventArgs e)
		{
			Proxy<Work.Field> work = (Proxy<Work.Field>)((Control)sender).Tag;
			IList<Proxy<Track.Field>> tracks = work.SpecificProxies<Track.Field>();
			IList<string> paths = Proxy<Track.Field>.ExtractProxyField<string>(tracks, Track.Field.FilePath);

			using (ImportForm form = new ImportForm(this._handler, _engine, paths, false))
			{
				if (form.ShowDialog(this.Owner) == DialogResult.OK)
				{
					RefreshView();
				}
			}
		}

		private void work_LinkClickedEdit(object sender, EventArgs e)
		{
			Proxy<Work.Field> work = (Proxy<Work.Field>)((Control)sender).Tag;

			// The editor is opened by the work's Id, and the list is rebuilt only when the editor
			// reports changed data.
			using (EditAlbumForm f = new EditAlbumForm(_handler, EditingItem.Work, work.ValueLong(Work.Field.Id).Value))
			{
				f.ShowDialog(this);
				if (f.HasDataChanged)
				{
					RefreshView();
				}
			}
		}

		private void work_LinkClickedDelete(object sender, EventArgs e)
		{
			Proxy<Work.Field> work = (Proxy<Work.Field>)((Control)sender).Tag;

			if (MessageBox.Show(this, "Are you sure you wish to delete the selected work?", "Bralevan", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				{
					// The delete filter has two entries: the work's Id as the track WorkId, and an
					// ExtendedValue built from Null and Not for the file path. Which rows match is
					// decided by _handler.Track.Delete.
					Dictionary<object, object> fieldValues = new Dictionary<object, object>(2);

					fieldValues.Add(Track.Field.WorkId, work.ValueLong(Work.Field.Id));
					fieldValues.Add(Track.Field.FilePath, new ExtendedValue(ExtendedValueType.Null, ExtendedValueOperation.Not));

					_handler.Track.Delete(fieldValues);
					RefreshView();
				}
			}
		}

		#endregion

		private void workItem_Click(object sender, EventArgs e)
		{
			SelectTopLeftItem<Work.Field>(sender as DisplayItem);
		}

		/// <summary>
		/// When the pointer enters an item's picture, the panel scrolls to bring that item fully
		/// into view.
		/// </summary>
		private void item_PictureMouseEnter(object sender, EventArgs e)
		{
			panelTopLeft.ScrollControlIntoView(sender as Control);
		}

		/// <summary>
		/// The change handlers are unhooked while the combos are refilled. Otherwise setting
		/// SelectedIndex to 0 would fire RefreshView twice during the refill.
		/// </summary>
		private void UpdateSearchCombos()
		{
			comboMyCollectionFilterCategory.SelectedIndexChanged -= comboMyCollectionFilterCategory_SelectedIndexChanged;
			comboMyCollectionFilterPeriod.SelectedIndexChanged -= comboMyCollectionFilterPeriod_SelectedIndexChanged;

			// Categories are the stored genre names, then any other genre strings found on works,
			// without empties or duplicates. "All Categories" is at index 0, which Criteria treats
			// as no filter.
			List<string> categories = Proxy<Genre.Field>.ExtractProxyField<string>(_handler.Genre.Get(), Genre.Field.Name);
			categories.Insert(0, "All Categories");
			foreach (string s in _handler.Work.GetStringField(Work.Field.Genre))
			{
				if ((!string.IsNullOrEmpty(s)) && (!categories.Contains(s)))
				{
					categories.Add(s);
				}
			}

			this.comboMyCollectionFilterCategory.Items.Clear();
			this.comboMyCollectionFilterCategory.Items.AddRange(categories.ToArray());
			this.comboMyCollectionFilterCategory.SelectedIndex = 0;

			IList<string> periods = _handler.Work.GetStringField(Work.Field.Period);
			{
				// Periods start with a fixed list headed by "All Periods". Any other non-empty
				// period stored on works is added after it.
				List<string> all = new List<string>(new[] { "All Periods", "Medieval", "Renaissance", "Baroque", "Classical", "Romantic", "20th Century", "Contemporary", "Unknown" });
				foreach (string s in periods)
				{
					if ((!string.IsNullOrEmpty(s)) && (!all.Contains(s)))
					{
						all.Add(s);
					}
				}

				this.comboMyCollectionFilterPeriod.Items.Clear();
				this.comboMyCollectionFilterPeriod.Items.AddRange(all.ToArray());
				this.comboMyCollectionFilterPeriod.SelectedIndex = 0;

				// The handlers are hooked again only after both combos are back at index 0.
				comboMyCollectionFilterCategory.SelectedIndexChanged += comboMyCollectionFilterCategory_SelectedIndexChanged;
				comboMyCollectionFilterPeriod.SelectedIndexChanged += comboMyCollectionFilterPeriod_SelectedIndexChanged;
			}

		}

		private void comboMyCollectionFilterCategory_SelectedIndexChanged(object sender, EventArgs e)
		{
			RefreshView();
		}

		private void comboMyCollectionFilterPeriod_SelectedIndexChanged(object sender, EventArgs e)
		{
			RefreshView();
		}

		#endregion

		#region Music view

		/// <summary>
		/// Album counterpart of LoadWorkViewData, with the same sorting, grouping and firstItem
		/// handling. Each album also gets a cover image, and a summary made of its works'
		/// contributors.
		/// </summary>
		private void LoadAlbumViewData()
		{
			DisplayItem firstItem = null;

			SetTopLeftContentView(View.Album, () =>
			{
				List<Album.Field> sortordering = new List<Album.Field>();
				if (GroupByCategory) { sortordering.Add(Album.Field.Genre); }
				sortordering.AddRange(_handler.Album.DefaultSort());

				IList<Proxy<Album.Field>> albums = _handler.Album.Get(this.textSearch.Text, Criteria, sortordering.ToArray());

				if (albums != null)
				{
					string group = string.Empty;

					Panel panel = panelTopLeft;

					foreach (Proxy<Album.Field> album in albums)
					{
						string newgroup = album.ValueString(Album.Field.Genre);
						if(string.IsNullOrEmpty(newgroup)) {newgroup = "Various Classical";}

						if (GroupByCategory && !@group.Equals(newgroup))
						{
							panel = new CollapsiblePanel<Label>
							{
								Header = { Control = { Text = newgroup }, BackColor = Colors.Grey, ForeColor = Colors.Black }
							};
							panelTopLeft.Controls.Add(panel);

							group = newgroup;
						}

						DisplayItem item = new DisplayItem(true);
						if (firstItem == null) { firstItem = item; }

						panel.Controls.Add(item);
						new DragManager(item);
						item.Selectable = true;
						item.Click += albumItem_Click;
						item.DoubleClick += AlbumWork_DoubleClick;
						item.MouseEnterPicture += item_PictureMouseEnter;
						item.ClickDelete += album_LinkClickedDelete;
						item.ClickEdit += album_LinkClickedEdit;
						item.ClickIdentify += album_LinkClickedIdentify;
						item.Tag = album;
						item.IsReidentify = album.ValueLong(Album.Field.RemoteId).HasValue;

						string imageUrl = album.ValueString(Album.Field.ImageUrl);
						// A network image is used when enabled and a URL is present, with "XXX" in
						// the URL replaced by "200". Otherwise the image comes from the local file
						// "<RemoteId>Large.jpg", or from the placeholder when there is no RemoteId
						// or no such file.
						if (Config.NetImages && !string.IsNullOrEmpty(imageUrl))
						{
							item.ImageLocation = imageUrl.Replace("XXX", "200");
						}
						else
						{
							long? id = album.ValueLong(Album.Field.RemoteId);
							if (id.HasValue)
							{
								string imagePath =
									Path.Combine(Filenames.AlbumImageFolder, id.Value + "Large.jpg");
								item.Image = File.Exists(imagePath)
									? Image.FromFile(imagePath)
									: Resources.NoImage;
								// The cover, read from its file or a fresh copy of the placeholder, is released
								// with the item.
								Image cover = item.Image;
								item.Disposed += delegate { cover.Dispose(); };
							}
							else
							{
								item.Image = Resources.NoImage;
							}
						}

						item.DisplayTitle = album.ValueString(Album.Field.Title);

						StringBuilder s = new StringBuilder();

						// Each work gives one bullet line of ensemble, conductor and composer
						// joined with "; ". Lines that repeat, or have no text at all, are
						// skipped.
						IList<Proxy<Work.Field>> works = album.SpecificProxies<Work.Field>();

						List<string> currentWorks = new List<string>(works.Count);

						foreach (Proxy<Work.Field> work in works)
						{
							string concat = string.Empty;
							foreach (string ss in new[] { work.ValueString(Work.Field.Ensemble), work.ValueString(Work.Field.Conductor), work.ValueString(Work.Field.Composer) })
							{
								if (!string.IsNullOrEmpty(ss))
								{
									if (concat.Length > 0) { concat = concat + "; "; }
									concat = concat + ss;
								}
							}
							if((!string.IsNullOrEmpty(concat)) && (!currentWorks.Contains("• " + concat)))
							{
								currentWorks.Add("• " + concat);

								if(s.Length > 0) {s.Append(Environment.NewLine);}
								s.Append("• " + concat);
							}
						}

						// More than 10 distinct lines are replaced by a single "• Various
						// Artists". For example, 12 works with different performers give that
						// line, while 3 give three bullets.
						item.DisplayText = currentWorks.Count > 10 ? "• Various Artists" : s.ToString();
					}
				}
			});

			SelectTopLeftItem<Album.Field>(firstItem);
		}

		#region Album edit links

		/// <summary>
		/// Same as work_LinkClickedIdentify, but it uses the tracks of the album.
		/// </summary>
		private void album_LinkClickedIdentify(object sender, EventArgs e)
		{
			Proxy<Album.Field> album = (Proxy<Album.Field>)((Control)sender).Tag;
			IList<Proxy<Track.Field>> tracks = album.SpecificProxies<Track.Field>();
			IList<string> paths = Proxy<Track.Field>.ExtractProxyField<string>(tracks, Track.Field.FilePath);

			using (ImportForm form = new ImportForm(this._handler, _engine, paths, false))
			{
				if (form.ShowDialog(this.Owner) == DialogResult.OK)
				{
					RefreshView();
				}
			}
		}

		private void album_LinkClickedEdit(object sender, EventArgs e)
		{
			Proxy<Album.Field> album = (Proxy<Album.Field>)((Control)sender).Tag;

			// The wait cursor covers only the editor's constructor. It is reset before the modal
			// dialog opens, so the user does not see a busy cursor while editing.
			Cursor = Cursors.WaitCursor;
			using (EditAlbumForm f = new EditAlbumForm(_handler, EditingItem.Album, album.ValueLong(Album.Field.Id).Value))
			{
				Cursor = Cursors.Default;
				f.ShowDialog(this);
				if (f.HasDataChanged)
				{
					RefreshView();
				}
			}
		}

		private void album_LinkClickedDelete(object sender, EventArgs e)
		{
			if (MessageBox.Show(this, "Are you sure you wish to delete the selected album?", "Bralevan", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				Proxy<Album.Field> album = (Proxy<Album.Field>)((Control)sender).Tag;

				{
					// Same filter as the work delete, keyed on the track AlbumId. Here the proxy
					// is read only after the user confirms.
					Dictionary<object, object> fieldValues = new Dictionary<object, object>(2);

					fieldValues.Add(Track.Field.AlbumId, album.ValueLong(Album.Field.Id));
					fieldValues.Add(Track.Field.FilePath, new ExtendedValue(ExtendedValueType.Null, ExtendedValueOperation.Not));

					_handler.Track.Delete(fieldValues);
					RefreshView();
				}
			}
		}

		#endregion

		private void albumItem_Click(object sender, EventArgs e)
		{
			SelectTopLeftItem<Album.Field>(sender as DisplayItem);
		}

		#endregion

		#region Item selection

		/// <summary>
		/// T is the field enum of the proxy stored in the item's Tag. The Tag is cast directly, so
		/// a tag of another proxy type throws.
		/// </summary>
		private void SelectTopLeftItem<T>(Control item) where T : struct
		{
			this.lvBottomLeft.Items.Clear();

			if (item != null)
			{
				Proxy<T> proxy = (Proxy<T>)item.Tag;

				panelRatings.Visible = _view == View.Work;
				// In the Works view, the detail list moves down to sit 2 pixels below the ratings
				// panel. In other views it sits 2 pixels below the header.
				lvBottomLeft.Top = _view == View.Work ? panelRatings.Bottom + 2 : headedPanelBottomLeft.HeaderSize.Height + 2;

				if (_view == View.Work)
				{
					Proxy<Work.Field> generic = Proxy.ToGeneric<Work.Field>(proxy);
					ratingQuality.Work = generic;
					ratingPerformance.Work = generic;

					long? quality = generic.ValueLong(Work.Field.RatingQuality);
					// A missing rating is shown as 0 stars.
					ratingQuality.SelectedStar = (int)(quality.HasValue ? quality.Value : 0);
					long? performance = generic.ValueLong(Work.Field.RatingPerformance);
					ratingPerformance.SelectedStar = (int)(performance.HasValue ? performance.Value : 0);
				}

				if ((proxy != null) && (proxy.IsEditable))
				{
					DbEditable<T> edit = proxy.DbEditable;
					Dictionary<T, T> fields = edit.EditableFields();

					foreach (T field in fields.Keys)
					{
						string valstr = string.Empty;

						// Only Boolean, Integer and Text fields are turned into text. Any other
						// type, and any null value, leaves the string empty.
						switch (edit.Type(field))
						{
							case (DataType.Boolean): { bool? val = proxy.ValueBool(field); if (val.HasValue) { valstr = val.Value.ToString(); } } break;
							case (DataType.Integer): { long? val = proxy.ValueLong(field); if (val.HasValue) { valstr = val.Value.ToString(); } } break;
							case (DataType.Text): { valstr = proxy.ValueString(field); } break;
							default: break;
						}

						// Values that are empty or only whitespace get no row. The rest are
						// trimmed and listed under the field's label.
						if (!string.IsNullOrEmpty(valstr) && !string.IsNullOrEmpty(valstr.Trim()))
						{
							lvBottomLeft.Items.Add(new ListViewItem(new[] { edit.Label(field), valstr.Trim() }));
						}
					}
					foreach (ColumnHeader h in this.lvBottomLeft.Columns)
					{
						// A width of -1 makes each column fit its longest item.
						h.Width = -1;
					}
				}

				// The view on the right gets a one-element list holding this item's proxy.
				LoadTopRightView(new List<Proxy<T>> { item.Tag as Proxy<T> });
			}
			else
			{
				LoadTopRightView<T>(null);
			}
		}

		#endregion

		#endregion
	}
}
