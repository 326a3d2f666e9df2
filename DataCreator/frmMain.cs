/*
 * Lists data files from a provider in a grouped tile view and shows the selected file's content in
 * the editor control on the right. A row's raw bytes are loaded and parsed through DataLoader the
 * first time it is selected, and an edit in the editor marks that file's entry as modified, which
 * enables Save. Save serialises every modified entry of the base provider and of the live
 * directory, once that exists. The Live button switches the list between the base provider and the
 * live directory through currentDataProvider, while the plate button and Save-and-Close behaviour
 * follow the base provider's type. A user close with unsaved changes asks first and can hold the
 * close until a save succeeds.
 */
using Garvelix.Aviation;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace DataCreator;

internal partial class frmMain : Form {

	/// <summary>
	/// Set in the constructor from this form's font at 1.1 times its size; being static, each new
	/// form replaces it.
	/// </summary>
	internal static Font boldFont;

	private readonly ApplicationEnvironment environment;
	/// <summary>
	/// The provider given at construction; Save, the Live licence check and the plate and depiction
	/// modes all go by this one, whichever list is shown.
	/// </summary>
	private readonly DataProviderBase dataProvider;

	/// <summary>
	/// The provider whose files the list shows; it is the live directory while Live is checked and
	/// the base provider otherwise.
	/// </summary>
	private DataProviderBase currentDataProvider;

	/// <summary>
	/// Created on the first Live check and kept afterwards, so Save still covers its entries after
	/// switching back.
	/// </summary>
	private LiveFileDirectory? liveFileDirectory;

	public frmMain(ApplicationEnvironment environment, DataProviderBase dataProvider) {
		this.environment = environment;
		this.dataProvider = dataProvider;
		this.currentDataProvider = dataProvider;
		InitializeComponent();

		// The order of adding fixes each image's index in the list.
		var imagery = new ImageProvider();
		ImageList imageList = new() { ImageSize = new Size(32, 32) };
		imageList.Images.Add(imagery.RadioAid);
		imageList.Images.Add(imagery.Obstruction);
		imageList.Images.Add(imagery.Airfield);
		imageList.Images.Add(imagery.VisualReportingPoint);
		imageList.Images.Add(imagery.InstrumentReportingPoint);
		imageList.Images.Add(imagery.Airspace);
		imageList.Images.Add(imagery.Airways);
		lvwFiles.LargeImageList = imageList;

		// Make a handy bold font
		boldFont = new Font(Font.FontFamily, Font.Size * 1.1f, FontStyle.Bold);

		// Set the tile size
		lvwFiles.TileSize = new Size(lvwFiles.ClientRectangle.Width - SystemInformation.VerticalScrollBarWidth, (int)Math.Round(Font.Height * 2.5));

		// Only the New File button depends on the provider, shown when it supports adding files.
		SetDataProvider(dataProvider);
	}

	private void SetDataProvider(DataProviderBase dataProvider) {
		buttonNewFile.Visible = dataProvider.SupportsAddFile;
	}

	private void frmMain_Load(object sender, EventArgs e) {
		try {
			// A failed icon extraction is ignored and the form keeps its default icon.
			this.Icon = Icon.ExtractAssociatedIcon(Process.GetCurrentProcess().MainModule.FileName);
		} catch (Exception) {
		}

		// Are we licensed for data creation?
		buttonLive.Enabled = (environment.LicensedForDataCreation && dataProvider is FilesystemDataProvider);
		// Live is shown only when usable: a data-creation licence plus a filesystem provider.
		buttonLive.Visible = buttonLive.Enabled;

		buttonViewPlate.Visible = (dataProvider is PlateDepictionDataProvider);

		// The environment is handed over before the editor is cleared and the list is filled.
		dataListControl1.Environment = environment;
		dataListControl1.Clear();
		PopulateFileGrid();

		// Initiate the first data load
		environment.DataManager.PerformInitialChartLoad();

		if (dataProvider is NotamDepictionDataProvider || dataProvider is PlateDepictionDataProvider) {
			// Deferred until Load has finished, so the list is filled and the form shown before
			// the first entry is selected.
			BeginInvoke(new EventHandler((_, _) => ShowCreateAirspaceUserInterface()));
		}
	}

	private void ShowCreateAirspaceUserInterface() {
		// Turn the save button into Save and Close
		buttonSave.Text = "Save and Close";

		// With no files the button text has still changed, but nothing is selected.
		if (lvwFiles.Items.Count == 0) return;

		// Select the only entry
		lvwFiles.Items[0].Selected = true;

		// Creates an initial item for the user to edit
		var data = (List<AirspaceEntity>)dataListControl1.Data;

		// An empty list gets a fresh item to edit; existing content is flagged as modified so Save
		// and Close writes it even without edits.
		if (data.Count == 0) {
			dataListControl1.NewItem();
		} else {
			dataListControl1.Modified = true;
		}
	}

	private void PopulateFileGrid() {
		// Each AddFileGridRow call subscribes again, so old rows are unsubscribed before clearing
		// to stop stale or doubled handlers.
		foreach (var item in lvwFiles.Items) {
			if (item is FileEntryGridRow row) {
				row.FileEntry.ModifiedChanged -= OnFileEntryModifiedChanged;
			}
		}

		lvwFiles.Items.Clear();
		lvwFiles.Groups.Clear();

		// Groups come first, in the order their keys are first seen, so every row's group exists
		// when the row is added.
		var categoryKeys = new HashSet<string>();
		foreach (var file in currentDataProvider.Files) {
			if (categoryKeys.Add(file.CategoryKey)) {
				// New category group
				lvwFiles.Groups.Add(file.CategoryKey, file.CategoryName);
			}
		}

		foreach (var file in currentDataProvider.Files) {
			AddFileGridRow(file).Group = lvwFiles.Groups[file.CategoryKey];
		}

		// Clearing the items drops the selection, so the handler runs by hand to clear the editor.
		lvwFiles_SelectionChanged(lvwFiles, EventArgs.Empty);
	}

	private static string GetAuthorityPeriodKey(string authorityName, DateTime period) {
		// Authority name, an underscore, then the date as eight digits, year first, in invariant
		// culture.
		return authorityName + "_" + period.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
	}

	private FileEntryGridRow AddFileGridRow(DataEntryBase file) {
		file.ModifiedChanged += OnFileEntryModifiedChanged;
		FileEntryGridRow row = new(file);
		lvwFiles.Items.Add(row);
		return row;
	}

	private void OnFileEntryModifiedChanged(object? sender, EventArgs e) {
		// Only turns Save on; Save itself turns it off once every entry is written.
		if (((DataEntryBase)sender).Modified) {
			buttonSave.Enabled = true;
		}
	}

	private void ShowWarningMessage(string text) {
		MessageBox.Show(this, text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
	}

	private async void lvwFiles_SelectionChanged(object? sender, EventArgs e) {
		// Null when no single row is selected, which leads to clearing the editor.
		FileEntryGridRow? gridRow = lvwFiles.SelectedItems.Count == 1 ? lvwFiles.SelectedItems[0] as FileEntryGridRow : null;
		if (gridRow != null) {
			if (gridRow.FileEntry.Data == null) {
				// It's not been loaded yet - load it
				Cursor.Current = Cursors.WaitCursor;
				try {
					byte[] data = await gridRow.FileEntry.LoadRawData(this);
					// The format is recognised from the file path for a FileEntry and from the
					// title otherwise.
					string recognitionFilename = gridRow.FileEntry is FileEntry fileEntry ? fileEntry.File : gridRow.FileEntry.Title;
					gridRow.FileEntry.Data = DataLoader.LoadData(gridRow.FileEntry.EntityType, data, recognitionFilename);

				} catch (Exception ex) {
                    ShowWarningMessage(string.Format(Properties.Resources.NoticeDataLoadFailed, ex.Message));
                    // Deselecting runs this handler again with nothing selected, which clears the
                    // editor.
                    gridRow.Selected = false;
					return;
				} finally {
					Cursor.Current = Cursors.Default;
				}
			}

			dataListControl1.DisplayData(gridRow.FileEntry, gridRow.FileEntry.Data);
			// Focus is deferred until the selection change has finished.
			BeginInvoke(new EventHandler((_, _) => dataListControl1.FocusGrid()));
		} else {
			dataListControl1.Clear();
		}
	}

	/// <summary>
	/// Triggered when the content of the displayed grid has been modified.
	/// </summary>
	private void dataListControl1_ModifiedChanged(object? sender, EventArgs e) {
		// Only a change to modified is passed on; the control turning its flag off leaves the
		// entry flagged.
		if (!dataListControl1.Modified || lvwFiles.SelectedItems.Count != 1) return;
		((FileEntryGridRow)lvwFiles.SelectedItems[0]).FileEntry.Modified = true;
	}

	private async void buttonSave_Click(object? sender, EventArgs e) {
		// Save any pending changes
		bool ok = await Save();
		// On failure the form stays open so the user can retry.
		if (!ok) return;

		if (dataProvider is NotamDepictionDataProvider || dataProvider is PlateDepictionDataProvider) {
			Close();
		}
	}

	private async Task<bool> Save() {
		// Save any pending changes
		Cursor.Current = Cursors.WaitCursor;
		try {
			// The loop stops at the first failure; entries saved before it stay unmodified while
			// Save stays enabled. The entries of both the folder and the live directory are saved,
			// whichever of them the list shows.
			foreach (var entry in dataProvider.Files.Concat(liveFileDirectory?.Files ?? Enumerable.Empty<DataEntryBase>())) {
				if (entry.Modified) {
					try {
						string recognitionFilename = entry is FileEntry fileEntry ? fileEntry.File : entry.Title;
						var data = DataLoader.SaveData(entry.Data!, recognitionFilename);
						// A false result from SaveRawData ends the save without a message of its
						// own.
						if (!await entry.SaveRawData(data, this)) return false;

						entry.Modified = false;
						// A reference comparison: the editor flag is cleared only when it shows
						// this entry's data.
						if (dataListControl1.Data == entry.Data) {
							dataListControl1.Modified = false;
						}
					} catch (Exception ex) {
						ShowWarningMessage(string.Format(Properties.Resources.NoticeDataSaveFailed, ex.Message));
						return false;
					}
				}
			}
		} finally {
			Cursor.Current = Cursors.Default;
		}

		// Reached only when every modified entry saved.
		buttonSave.Enabled = false;
		return true;
	}

	private void menuNewAirfields_Click(object? sender, EventArgs e) {
		AddNewFileCore(".airfields.xml");
	}

	private void AddNewFileCore(string extension) {
		using (FileNameDialog fileNameDialog = new()) {
			fileNameDialog.Filename = "default";
			if (fileNameDialog.ShowDialog(this) != DialogResult.OK) return;

			// For example, "default" from the dialog with ".airfields.xml" becomes
			// "default.airfields.xml".
			string filename = fileNameDialog.Filename + extension;
			// It'll be saved when the actual save all button is tapped
			var file = currentDataProvider.AddFile(filename);
			// A null result from the provider adds no row.
			if (file == null) return;
			var row = AddFileGridRow(file);
			row.Group = lvwFiles.Groups[file.CategoryKey];
			row.Selected = true;
		}
	}

	private async void frmMain_FormClosing(object? sender, FormClosingEventArgs e) {
		// Only user closes with unsaved changes (Save enabled) prompt.
		if (e.CloseReason == CloseReason.UserClosing && buttonSave.Enabled) {
			DialogResult result = MessageBox.Show(this, Properties.Resources.NoticeSaveRequired, Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (result == DialogResult.Cancel) {
				e.Cancel = true;
				return;
			}

			// Holds whether the user chose to save until the save result replaces it.
			bool saveFailed = (result == DialogResult.Yes);
			if (saveFailed) {
				// This handler returns to the close at its first await, so the close is held here
				// and made again once the save has succeeded.
				e.Cancel = true;
				saveFailed = !await Save();
				if (!saveFailed) BeginInvoke(new Action(Close));
			}

			if (saveFailed) {
				e.Cancel = true;
			}
		}
	}

	private void menuNewObstructions_Click(object? sender, EventArgs e) {
		AddNewFileCore(".obstructions.csv");
	}

	private void menuNewRadioNavigationAids_Click(object? sender, EventArgs e) {
		AddNewFileCore(".radioaids.csv");
	}

	private void menuFileExit_Click(object? sender, EventArgs e) {
		Close();
	}

	private void menuNewVrps_Click(object? sender, EventArgs e) {
		AddNewFileCore(".vrps.csv");
	}

	private void menuNewAirspace_Click(object? sender, EventArgs e) {
		AddNewFileCore(".airspace");
	}

	private void menuNewRoutes_Click(object? sender, EventArgs e) {
		AddNewFileCore(".airways");
	}

	private void buttonViewPlate_Click(object? sender, EventArgs e) {
		// The button is shown only for a plate depiction provider, so this cast matches the form's
		// mode.
		QueuedPlateDepictionModel depiction = ((PlateDepictionDataProvider)dataProvider).DepictingPlate;
		string downloadUrl = $"https://admin.chartdata.example/Plates/Download/{depiction.PlateId.ToString(CultureInfo.InvariantCulture)}";

		// Mono's shell execute no longer hands an address to the desktop's opener (mono/mono#19836),
		// so on Linux the address goes to xdg-open itself.
		if (Environment.OSVersion.Platform == PlatformID.Unix) {
			Process.Start("xdg-open", downloadUrl);
			return;
		}

		Process.Start(new ProcessStartInfo {
			FileName = downloadUrl,
			UseShellExecute = true
		});
	}

	private void buttonLive_Click(object? sender, EventArgs e) {
		// The check state is toggled here; New File and Refresh swap visibility with it.
		buttonLive.Checked = !buttonLive.Checked;
		buttonNewFile.Visible = !buttonLive.Checked;
		buttonRefresh.Visible = buttonLive.Checked;

		if (buttonLive.Checked) {
			if (liveFileDirectory == null) {
				// Subscribed once, on creation; every directory change rebuilds the list.
				liveFileDirectory = new LiveFileDirectory(environment.Connectivity);
				liveFileDirectory.DirectoryChanged += OnLiveFileDirectoryChanged;
			}
			currentDataProvider = liveFileDirectory;
			// The list is filled right after this call and again whenever DirectoryChanged fires.
			liveFileDirectory.Refresh();
		} else {
			currentDataProvider = dataProvider;
		}
		PopulateFileGrid();
	}

	private void OnLiveFileDirectoryChanged(object? sender, EventArgs e) {
		PopulateFileGrid();
	}

	private void buttonRefresh_Click(object? sender, EventArgs e) {
		// Refresh is visible only while Live is checked, and checking Live creates the directory.
		liveFileDirectory!.Refresh();
	}

	private void lvwFiles_KeyPress(object? sender, KeyPressEventArgs e) {
	}

}
