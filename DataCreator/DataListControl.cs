/*
 * Shows one list of aviation data (airspaces, airways, reporting points, radio aids, obstructions
 * or aerodromes) in a details list view, and lets the user create, edit, delete, cut, copy, paste,
 * sort and import entries. DisplayData stores the list in the shared field data and rebuilds
 * columns and rows from it. The edit, new, delete and paste paths then change that same list and
 * the list view together. Unless a column sort is active, row i in the view stands for element i
 * of the list, so an index returned for a new row is reused to insert into the list. Every change
 * sets Modified, which raises ModifiedChanged, and Environment must be set before DisplayData
 * because DisplayData reads its licence flag.
 */
using System;
using Garvelix.Mapping;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Text;
using Garvelix.PelroZo.AeroData.Scenery;
using DataCreator.Editors;
using Garvelix.Aviation;
using Garvelix.Aviation.Loaders;
using Garvelix.PelroZo.Drawing;


namespace DataCreator
{
	/// <summary>
	/// Code to display a list of objects of some kind. Performs cut/copy/paste and allows editing.
	/// </summary>
	/// <remarks>Should arguably be broken into more classes.</remarks>
	internal class DataListControl : UserControl
	{
		#region Private members

		/// <summary>
		/// Backs Modified; it changes only through the property setter so that ModifiedChanged
		/// fires once per change.
		/// </summary>
		private bool modified = false;

		/// <summary>
		/// Passed unchanged to the editor dialogs that take it; set by DisplayData.
		/// </summary>
		private DataEntryBase dataEntry;

		/// <summary>
		/// The list being edited, held as object; its runtime type (List&lt;Airway&gt;,
		/// List&lt;Aerodrome&gt; and so on) picks columns, row types, editors and loaders in every
		/// method below, and null means nothing is shown.
		/// </summary>
		private object data = null;

		/// <summary>
		/// Supplies the licence check in DisplayData, is passed to most editor dialogs, and is told
		/// to invalidate cached waypoints or frequencies after edits.
		/// </summary>
		private ApplicationEnvironment environment;

		// Sorts list view items by the text of one column.
		private class ListViewColumnSorter : IComparer
		{
			/// <summary>
			/// Index of the sub-item whose text is compared; 0 is the first column.
			/// </summary>
			private int ColumnToSort;
			/// <summary>
			/// Starts as None, in which case Compare treats every pair as equal and the sort
			/// changes nothing.
			/// </summary>
			private SortOrder OrderOfSort;
			/// <summary>
			/// Compares the sub-item texts without regard to case, using the current culture.
			/// </summary>
			private CaseInsensitiveComparer ObjectCompare;

			/// <summary>
			/// Sets column 0 and order None, so a sorter attached to the list view before its first
			/// column click leaves rows as they are.
			/// </summary>
			public ListViewColumnSorter()
			{
				// Initialize the column to '0'
				ColumnToSort = 0;

				// Initialize the sort order to 'none'
				OrderOfSort = SortOrder.None;

				// Initialize the CaseInsensitiveComparer object
				ObjectCompare = new CaseInsensitiveComparer();
			}

			/// <summary>
			/// Compares two rows by the text of SortColumn, so numbers sort as text, for example
			/// "100" before "20". Descending negates the comparer's result and None returns 0 for
			/// every pair.
			/// </summary>
			public int Compare(object x, object y)
			{
				// Result of the case-insensitive text comparison, before the sort direction is
				// applied.
				int CompareResult;
				ListViewItem listviewX, listviewY;

				// Cast the objects to be compared to ListViewItem objects
				listviewX = (ListViewItem)x;
				// Both arguments must be list view items; any other object throws at this cast.
				listviewY = (ListViewItem)y;

				// Throws if either row has fewer sub-items than ColumnToSort + 1.
				CompareResult = ObjectCompare.Compare(listviewX.SubItems[ColumnToSort].Text, listviewY.SubItems[ColumnToSort].Text);

				// Calculate the correct return value based on the object 
				// comparison
				if (OrderOfSort == SortOrder.Ascending)
					return CompareResult;
				else if (OrderOfSort == SortOrder.Descending)
					return (-CompareResult);
				else
					// Return '0' to indicate they are equal
					return 0;
			}

			/// <summary>
			/// Column index that listView_ColumnClick reads to find the current sort column and
			/// writes when a new column is clicked.
			/// </summary>
			public int SortColumn
			{
				set
				{
					ColumnToSort = value;
				}
				get
				{
					return ColumnToSort;
				}
			}

			/// <summary>
			/// Toggled between Ascending and Descending by repeated clicks on the same column.
			/// </summary>
			public SortOrder Order
			{
				set
				{
					OrderOfSort = value;
				}
				get
				{
					return OrderOfSort;
				}
			}
		}

		/// <summary>
		/// Null while rows are in list order; non-null once the user has clicked a column. New and
		/// Paste are enabled, and Undo Sort hidden, only while it is null.
		/// </summary>
		private ListViewColumnSorter sorter;

		#endregion

		#region Constructors and Disposal

		/// <summary>
		/// The control has no data until DisplayData is called.
		/// </summary>
		public DataListControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Static size computed once through ScaledRendering.MM and rounded down by the int cast.
		/// </summary>
		public static int IMAGESIZE = (int)ScaledRendering.MM(5);

		/// <summary>
		/// Empties the rows and columns, forgets the data, disables the control, and refreshes the
		/// toolbar as if the selection had changed to none. Setting Modified to false here raises
		/// ModifiedChanged if the flag was set.
		/// </summary>
		public void Clear()
		{
			listView.Items.Clear();
			listView.Columns.Clear();
			this.Modified = false;
			this.data = null;
			this.Enabled = false;
			// Passing null event arguments is enough because the handler only calls
			// UpdateButtonAvailability.
			this.listView_SelectionChanged(listView, null);
		}

		/// <summary>
		/// Both fields must be set before DisplayDataCore, which chooses columns by the type of
		/// data. Enabled is turned on again only after the rows are in place, since Clear turned it
		/// off.
		/// </summary>
		public void DisplayData(DataEntryBase dataEntry, object data)
		{
			Clear();
			this.dataEntry = dataEntry;
			this.data = data;
			DisplayDataCore();
			Enabled = true;

			// Edit Next only works on aerodromes, so it is shown only for that list type.
			this.buttonEditNext.Visible = (data is List<Aerodrome>);
			this.buttonDebug.Visible = false;
			// Import reads shapefiles into airspace, so it needs both an airspace list and a
			// licence for data creation. A null Environment throws here.
			this.buttonImport.Visible = environment.LicensedForDataCreation && data is List<AirspaceEntity>;
		}

		#region Data display

		/// <summary>
		/// Changing the sorter also attaches it to the list view and refreshes the toolbar, because
		/// New, Paste and Undo Sort depend on whether a sort is active. Assigning the same value
		/// does nothing.
		/// </summary>
		private ListViewColumnSorter Sorter
		{
			get
			{
				return sorter;
			}
			set
			{
				if (value != sorter)
				{
					this.sorter = value;
					this.listView.ListViewItemSorter = value;
					this.UpdateButtonAvailability();
				}
			}
		}

		/// <summary>
		/// Rebuilds the whole view from data in list order. Clearing the sorter first puts rows
		/// back in the order of the list, which the index-based inserts elsewhere depend on.
		/// </summary>
		private void DisplayDataCore()
		{
			Sorter = null;
			listView.BeginUpdate();
			listView.Items.Clear();
			listView.Columns.Clear();
			// Only one of these type tests can match a given list; an unmatched type leaves the
			// view with no columns or rows.
			if (data is List<RadioAid>)
			{
				this.DisplayData((List<RadioAid>)data);
			}
			if (data is List<Obstruction>)
			{
				this.DisplayData((List<Obstruction>)data);
			}
			if (data is List<Aerodrome>)
			{
				this.DisplayData((List<Aerodrome>)data);
			}
			if (data is List<VisualReportingPoint>)
			{
				this.DisplayData((List<VisualReportingPoint>)data);
			}
			if (data is List<AirspaceEntity>)
			{
				this.DisplayData((List<AirspaceEntity>)data);
			}
			if (data is List<Airway>)
			{
				this.DisplayData((List<Airway>)data);
			}

			// Sizes columns after the overload has added them, so each type's widths act as
			// relative weights.
			SpringColumns();

			// BeginUpdate and EndUpdate bracket the rebuild so the view repaints once.
			listView.EndUpdate();
		}

		/// <summary>
		/// Scales every column so their widths fill the view's width minus a vertical scroll bar
		/// and a 4-pixel margin, keeping each column's share. Each step divides by the widths still
		/// to be scaled and the space still free, so rounding error passes on and the last column
		/// takes exactly what is left. With widths 200, 200, 100, 100, 100 (700) and 643 pixels
		/// free, the steps give 184, 184, 92, 92 and 91, which sum to 643.
		/// </summary>
		private void SpringColumns()
		{
			int totalWidth = 0;
			foreach (ColumnHeader column in listView.Columns)
			{
				totalWidth += column.Width;
			}

			// With no columns this value is never used, because the loop does not run.
			int remainingWidth = this.listView.Bounds.Width - SystemInformation.VerticalScrollBarWidth - 4;
			for (int i = 0; i < listView.Columns.Count; i++)
			{
				// The float cast keeps the ratio from truncating to 0 in integer division.
				int newSize = (int)Math.Round(((float)listView.Columns[i].Width / totalWidth * remainingWidth));
				totalWidth -= listView.Columns[i].Width;
				listView.Columns[i].Width = newSize;
				remainingWidth -= newSize;
			}
		}

		/// <summary>
		/// Refreshes each row before the batch is added so the list view gets text and images that
		/// are already filled in.
		/// </summary>
		private void PopulateGrid(List<DataListGridRow> items)
		{
			// Ensure any images are loaded before items are in place
			foreach (DataListGridRow item in items)
			{
				item.Refresh();
			}
			// Adds all rows in one call rather than one at a time.
			listView.Items.AddRange(items.ToArray());
		}

		/// <summary>
		/// Like the other DisplayData overloads, it adds columns only when the view has none, so
		/// calling it again appends rows under the existing headers. Each element gets one row
		/// object that keeps a reference to it.
		/// </summary>
		public void DisplayData(List<Airway> airways)
		{
			// The widths below are starting weights; SpringColumns scales them to the view width.
			if (listView.Columns.Count == 0)
			{
				var columnHeader0 = new ColumnHeader();
				columnHeader0.Text = "Name and Type";
				columnHeader0.Width = 200;
				listView.Columns.Add(columnHeader0);
				var columnHeader1 = new ColumnHeader();
				columnHeader1.Text = "Creator Note";
				columnHeader1.Width = 200;
				listView.Columns.Add(columnHeader1);
				var columnHeader2 = new ColumnHeader();
				columnHeader2.Text = "Limits";
				columnHeader2.Width = 100;
				listView.Columns.Add(columnHeader2);
				var columnHeader3 = new ColumnHeader();
				columnHeader3.Text = "Sections";
				columnHeader3.Width = 100;
				listView.Columns.Add(columnHeader3);
				var columnHeader4 = new ColumnHeader();
				columnHeader4.Text = "Points";
				columnHeader4.Width = 100;
				listView.Columns.Add(columnHeader4);
			}

			List<DataListGridRow> items = new List<DataListGridRow>();
			foreach (Airway airway in airways)
			{
				items.Add(new AirwayGridRow(airway));
			}

			PopulateGrid(items);
		}

		/// <summary>
		/// Airspace rows have nine columns; their widths act only as relative weights once
		/// SpringColumns runs.
		/// </summary>
		public void DisplayData(List<AirspaceEntity> airspaces)
		{
			if (listView.Columns.Count == 0)
			{
				var columnHeader0 = new ColumnHeader();
				columnHeader0.Text = "Name";
				columnHeader0.Width = 150;
				listView.Columns.Add(columnHeader0);
				var columnHeader1 = new ColumnHeader();
				columnHeader1.Text = "Type";
				columnHeader1.Width = 100;
				listView.Columns.Add(columnHeader1);
				var columnHeader2 = new ColumnHeader();
				columnHeader2.Text = "Base";
				columnHeader2.Width = 60;
				listView.Columns.Add(columnHeader2);
				var columnHeader3 = new ColumnHeader();
				columnHeader3.Text = "Tops";
				columnHeader3.Width = 60;
				listView.Columns.Add(columnHeader3);
				var columnHeader4 = new ColumnHeader();
				columnHeader4.Text = "Class";
				columnHeader4.Width = 40;
				listView.Columns.Add(columnHeader4);
				var columnHeader5 = new ColumnHeader();
				columnHeader5.Text = "Identifier";
				columnHeader5.Width = 65;
				listView.Columns.Add(columnHeader5);
				var columnHeader6 = new ColumnHeader();
				columnHeader6.Text = "Note";
				columnHeader6.Width = 55;
				listView.Columns.Add(columnHeader6);
				var columnHeader7 = new ColumnHeader();
				columnHeader7.Text = "Radio";
				columnHeader7.Width = 100;
				listView.Columns.Add(columnHeader7);
				var columnHeader8 = new ColumnHeader();
				columnHeader8.Text = "Activity";
				columnHeader8.Width = 100;
				listView.Columns.Add(columnHeader8);
			}

			List<DataListGridRow> items = new List<DataListGridRow>();
			foreach (AirspaceEntity airspace in airspaces)
			{
				items.Add(new AirspaceGridRow(airspace));
			}

			PopulateGrid(items);
		}

		/// <summary>
		/// Adds one row per element in list order, so row i shows vrps[i].
		/// </summary>
		public void DisplayData(List<VisualReportingPoint> vrps)
		{
			if (listView.Columns.Count == 0)
			{
				var columnHeader0 = new ColumnHeader();
				columnHeader0.Text = "Name";
				columnHeader0.Width = 200;
				listView.Columns.Add(columnHeader0);
				var columnHeader1 = new ColumnHeader();
				columnHeader1.Text = "Identifier";
				columnHeader1.Width = 100;
				listView.Columns.Add(columnHeader1);
				var columnHeader2 = new ColumnHeader();
				columnHeader2.Text = "Type";
				columnHeader2.Width = 175;
				listView.Columns.Add(columnHeader2);
				var columnHeader3 = new ColumnHeader();
				columnHeader3.Text = "Flags";
				columnHeader3.Width = 125;
				listView.Columns.Add(columnHeader3);
				var columnHeader4 = new ColumnHeader();
				columnHeader4.Text = "Airfield";
				columnHeader4.Width = 75;
				listView.Columns.Add(columnHeader4);
			}

			List<DataListGridRow> items = new List<DataListGridRow>();
			foreach (VisualReportingPoint vrp in vrps)
			{
				items.Add(new VrpGridRow(vrp));
			}

			PopulateGrid(items);
		}

		/// <summary>
		/// Aerodrome rows are the type that Edit Next looks for.
		/// </summary>
		public void DisplayData(List<Aerodrome> airfields)
		{
			if (listView.Columns.Count == 0)
			{
				var columnHeader0 = new ColumnHeader();
				columnHeader0.Text = "Name";
				columnHeader0.Width = 175;
				listView.Columns.Add(columnHeader0);
				var columnHeader1 = new ColumnHeader();
				columnHeader1.Text = "ICAO";
				columnHeader1.Width = 65;
				listView.Columns.Add(columnHeader1);
				var columnHeader2 = new ColumnHeader();
				columnHeader2.Text = "Traffic Type";
				columnHeader2.Width = 95;
				listView.Columns.Add(columnHeader2);
				var columnHeader3 = new ColumnHeader();
				columnHeader3.Text = "Runways";
				columnHeader3.Width = 80;
				listView.Columns.Add(columnHeader3);
				var columnHeader4 = new ColumnHeader();
				columnHeader4.Text = "Circuits";
				columnHeader4.Width = 80;
				listView.Columns.Add(columnHeader4);
				var columnHeader5 = new ColumnHeader();
				columnHeader5.Text = "Mapping";
				columnHeader5.Width = 80;
				listView.Columns.Add(columnHeader5);
				var columnHeader6 = new ColumnHeader();
				columnHeader6.Text = "Last Updated";
				columnHeader6.Width = 100;
				listView.Columns.Add(columnHeader6);
			}

			List<DataListGridRow> items = new List<DataListGridRow>();
			foreach (Aerodrome airfield in airfields)
			{
				items.Add(new AirfieldGridRow(airfield));
			}

			PopulateGrid(items);
		}

		/// <summary>
		/// Obstructions can be created, edited and deleted here, but CopySelectionToClipboard and
		/// buttonPaste_Click have no branch for them.
		/// </summary>
		public void DisplayData(List<Obstruction> obstructions)
		{
			if (listView.Columns.Count == 0)
			{
				var columnHeader0 = new ColumnHeader();
				columnHeader0.Text = "Position";
				columnHeader0.Width = 150;
				listView.Columns.Add(columnHeader0);
				var columnHeader1 = new ColumnHeader();
				columnHeader1.Text = "Type";
				columnHeader1.Width = 150;
				listView.Columns.Add(columnHeader1);
				var columnHeader2 = new ColumnHeader();
				columnHeader2.Text = "Altitude";
				columnHeader2.Width = 75;
				listView.Columns.Add(columnHeader2);
				var columnHeader3 = new ColumnHeader();
				columnHeader3.Text = "Height";
				columnHeader3.Width = 75;
				listView.Columns.Add(columnHeader3);
			}

			List<DataListGridRow> items = new List<DataListGridRow>();
			foreach (Obstruction obstruction in obstructions)
			{
				items.Add(new ObstructionGridRow(obstruction));
			}

			PopulateGrid(items);
		}

		/// <summary>
		/// Radio aids can be created, edited and deleted here, but CopySelectionToClipboard and
		/// buttonPaste_Click have no branch for them.
		/// </summary>
		public void DisplayData(List<RadioAid> radioAids)
		{
			if (listView.Columns.Count == 0)
			{
				var columnHeader0 = new ColumnHeader();
				columnHeader0.Text = "Location";
				columnHeader0.Width = 150;
				listView.Columns.Add(columnHeader0);
				var columnHeader1 = new ColumnHeader();
				columnHeader1.Text = "Type";
				columnHeader1.Width = 100;
				listView.Columns.Add(columnHeader1);
				var columnHeader2 = new ColumnHeader();
				columnHeader2.Text = "Identifier";
				columnHeader2.Width = 120;
				listView.Columns.Add(columnHeader2);
				var columnHeader3 = new ColumnHeader();
				columnHeader3.Text = "Frequency";
				columnHeader3.Width = 100;
				listView.Columns.Add(columnHeader3);
			}

			List<DataListGridRow> items = new List<DataListGridRow>();
			foreach (RadioAid radioAid in radioAids)
			{
				items.Add(new RadioAidGridRow(radioAid));
			}

			PopulateGrid(items);
		}

		#endregion

		/// <summary>
		/// The same list instance passed to DisplayData, with every edit made in this control
		/// applied to it in place.
		/// </summary>
		public object Data
		{
			get { return data; }
		}

		/// <summary>
		/// Hidden from designer serialization so the form designer does not write a saved value for
		/// it.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Modified
		{
			get
			{
				return modified;
			}
			set
			{
				// Raises ModifiedChanged only on a real change, so setting true repeatedly after
				// each edit fires the event once.
				if (value != modified)
				{
					modified = value;
					OnModifiedChanged(EventArgs.Empty);
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ApplicationEnvironment Environment
		{
			get
			{
				return environment;
			}
			set
			{
				environment = value;
			}
		}

		public event EventHandler ModifiedChanged;

		/// <summary>
		/// Raises the event only when it has subscribers.
		/// </summary>
		private void OnModifiedChanged(EventArgs e)
		{
			if (ModifiedChanged != null)
				ModifiedChanged(this, e);
		}

		#endregion

		#region Event handlers

		/// <summary>
		/// Columns are cleared as well, so the headers are rebuilt without the ▲/▼ marker.
		/// DisplayDataCore drops the sorter and reloads rows in list order.
		/// </summary>
		private void buttonUndoSort_Click(object sender, EventArgs e)
		{
			listView.Columns.Clear();
			DisplayDataCore();
		}

		/// <summary>
		/// The first click on a column creates a sorter, and later clicks either reverse the
		/// direction on the same column or start ascending on a new one. The old marker is stripped
		/// before the sort column changes so that the right header loses its two characters.
		/// </summary>
		private void listView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// If we're already sorted by something, remove the indication
			// that we're sorting by it
			if (sorter != null)
				this.RemoveSortIndicator(listView.Columns[sorter.SortColumn]);

			// Assigning through the property also attaches the sorter to the list view and hides
			// New and Paste.
			if (Sorter == null)
			{
				Sorter = new ListViewColumnSorter();
			}

			// A new sorter starts on column 0 with order None, so a first click on column 0 takes
			// this branch and turns None into Ascending.
			if (e.Column == sorter.SortColumn)
			{
				sorter.Order = (sorter.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending);
			}
			else
			{
				sorter.SortColumn = e.Column;
				sorter.Order = (SortOrder.Ascending);
			}

			// The marker is added after the order is final so that it shows the direction actually
			// used.
			AddSortIndicator(listView.Columns[sorter.SortColumn], sorter.Order);

			// Sorts now, after the header text has changed.
			listView.Sort();
		}

		/// <summary>
		/// Removes the last two characters, which is the space and arrow that AddSortIndicator
		/// appends; a header without a marker would lose real text.
		/// </summary>
		private void RemoveSortIndicator(ColumnHeader columnHeader)
		{
			columnHeader.Text = columnHeader.Text.Substring(0, columnHeader.Text.Length - 2);
		}

		/// <summary>
		/// Appends a space and ▲ for ascending or ▼ for descending, exactly the two characters that
		/// RemoveSortIndicator strips.
		/// </summary>
		private void AddSortIndicator(ColumnHeader columnHeader, SortOrder order)
		{
			columnHeader.Text = columnHeader.Text + " " + (order == SortOrder.Ascending ? '▲' : '▼');
		}

		private void listView_SelectionChanged(object sender, EventArgs e)
		{
			UpdateButtonAvailability();
		}

		/// <summary>
		/// Edit needs exactly one selected row, Delete, Cut and Copy need at least one, and New and
		/// Paste need no active sort. The sort condition exists because their returned row index is
		/// reused as a list index, which holds only while rows are in list order.
		/// </summary>
		private void UpdateButtonAvailability()
		{
			this.buttonNew.Enabled = (sorter == null);
			this.buttonEdit.Enabled = listView.SelectedItems.Count == 1;
			this.buttonDelete.Enabled = listView.SelectedItems.Count > 0;
			this.buttonCut.Enabled = listView.SelectedItems.Count > 0;
			this.buttonCopy.Enabled = listView.SelectedItems.Count > 0;
			this.buttonPaste.Enabled = Sorter == null;

			this.buttonUndoSort.Visible = Sorter != null;
		}

		/// <summary>
		/// Double-click or Enter on a row opens the editor only when Edit is enabled, that is with
		/// exactly one row selected.
		/// </summary>
		private void listView_RowActivated(object sender, EventArgs e)
		{
			if (this.buttonEdit.Enabled)
				this.buttonEdit.PerformClick();
		}

		/// <summary>
		/// Opens the editor that matches the row's type with the row's object, and on OK replaces
		/// that object with a new one from the dialog, both in data and in the row. The object is
		/// found by IndexOf, so data must still contain the row's original object. Cancel returns
		/// before Modified is set, leaving data unchanged.
		/// </summary>
		private void EditItem(DataListGridRow gridRow)
		{
			if (gridRow is AirspaceGridRow airspaceRow)
			{
				List<AirspaceEntity> editingAirspace = (List<AirspaceEntity>)data;
				// The airspace editor also gets the whole list being edited.
				using (AirspaceEditor dialog = new AirspaceEditor(this.environment, editingAirspace, dataEntry))
				{
					dialog.Populate(airspaceRow.Airspace);
					if (dialog.ShowDialog(this) != DialogResult.OK)
						return;
					AirspaceEntity entity = dialog.CreateObject();
					// Replaces the old object in place so its position in the list stays the same.
					editingAirspace[editingAirspace.IndexOf(airspaceRow.Airspace)] = entity;
					airspaceRow.Airspace = entity;
				}
			}
			if (gridRow is AirwayGridRow airwayRow)
			{
				// Some routes are refused by RouteEditor.CanEdit; a warning is shown and nothing
				// changes.
				if (!RouteEditor.CanEdit(airwayRow.Airway))
				{
					MessageBox.Show(this, "The selected route cannot be edited.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				using (RouteEditor dialog = new RouteEditor(this.environment, dataEntry))
				{
					dialog.Populate(airwayRow.Airway);
					if (dialog.ShowDialog(this) != DialogResult.OK)
						return;
					Airway airway = dialog.CreateObject();
					((List<Airway>)data)[((List<Airway>)data).IndexOf(airwayRow.Airway)] = airway;
					airwayRow.Airway = airway;
				}
			}
			if (gridRow is VrpGridRow vrpRow)
			{
				using (VrpEditor dialog = new VrpEditor(this.environment, dataEntry))
				{
					dialog.Populate(vrpRow.Vrp);
					if (dialog.ShowDialog(this) != DialogResult.OK)
						return;
					VisualReportingPoint vrp = dialog.CreateObject();
					((List<VisualReportingPoint>)data)[((List<VisualReportingPoint>)data).IndexOf(vrpRow.Vrp)] = vrp;
					vrpRow.Vrp = vrp;
					// Reporting points change the environment's waypoints, so its cached waypoints
					// are invalidated after the replacement.
					environment.InvalidateWaypoints();
				}
			}
			if (gridRow is RadioAidGridRow radioAidRow)
			{
				using (RadioAidEditor dialog = new RadioAidEditor())
				{
					dialog.Populate(radioAidRow.RadioAid);
					if (dialog.ShowDialog(this) != DialogResult.OK)
						return;
					RadioAid radioAid = dialog.CreateObject();
					((List<RadioAid>)data)[((List<RadioAid>)data).IndexOf(radioAidRow.RadioAid)] = radioAid;
					radioAidRow.RadioAid = radioAid;
					// Radio aids are waypoints too, so the same invalidation follows their edits.
					environment.InvalidateWaypoints();
				}
			}
			if (gridRow is ObstructionGridRow obstructionRow)
			{
				using (ObstructionEditor dialog = new ObstructionEditor())
				{
					dialog.Populate(obstructionRow.Obstruction);
					if (dialog.ShowDialog(this) != DialogResult.OK)
						return;
					Obstruction obstruction = dialog.CreateObject();
					((List<Obstruction>)data)[((List<Obstruction>)data).IndexOf(obstructionRow.Obstruction)] = obstruction;
					obstructionRow.Obstruction = obstruction;
				}
			}
			if (gridRow is AirfieldGridRow airfieldRow)
			{
				using (AirfieldEditor dialog = new AirfieldEditor(this.environment, dataEntry))
				{
					dialog.Populate(airfieldRow.Airfield);
					if (dialog.ShowDialog(this) != DialogResult.OK)
						return;
					Aerodrome airfield = dialog.CreateObject();
					((List<Aerodrome>)data)[((List<Aerodrome>)data).IndexOf(airfieldRow.Airfield)] = airfield;
					airfieldRow.Airfield = airfield;
					// Aerodrome edits invalidate the environment's cached frequencies instead.
					environment.InvalidateFrequencies();
				}
			}
			// Reached after a successful edit, or when no branch matched the row type, in which
			// case the row is simply refreshed.
			this.Modified = true;
			// Redraws the row from its newly assigned object.
			gridRow.Refresh();
		}

		private void buttonEdit_Click(object sender, EventArgs e)
		{
			// Edit is enabled only with exactly one selection, so index 0 is the row to edit.
			this.EditItem((DataListGridRow)listView.SelectedItems[0]);
		}

		/// <summary>
		/// Shows a blank editor for the current list type and, on OK, inserts the new object at the
		/// index where AddOrInsertRow placed its row, keeping rows and list aligned. Cancel returns
		/// at once; addedRow stays -1 for a list type with no branch, so Modified is set only when
		/// something was added.
		/// </summary>
		public void NewItem()
		{
			int addedRow = -1;

			if (data is List<AirspaceEntity> editingAirspace)
			{
				using (AirspaceEditor dialog = new AirspaceEditor(this.environment, editingAirspace, dataEntry))
				{
					// The following seems to be necessary to get the editor to present last used options.
					dialog.PopulateNew();
					if (dialog.ShowDialog(this) != DialogResult.OK)
						return;
					// This should pass just the owned object, but the temptation to edit further fields just created should be avoided.
					// It would be wrong to keep the object ID, as it could well be a different object entirely if edited.
					AirspaceEntity entity = dialog.CreateObject();
					// The row is placed first because its index decides where the object goes in
					// the list.
					addedRow = this.AddOrInsertRow(new AirspaceGridRow(entity));
					editingAirspace.Insert(addedRow, entity);
				}
			}
			if (data is List<Airway> editingAirways)
			{
				using (RouteEditor dialog = new RouteEditor(this.environment, dataEntry))
				{
					// Unlike the airspace branch, this editor opens without a Populate call.
					if (dialog.ShowDialog(this) != DialogResult.OK)
						return;
					Airway airway = dialog.CreateObject();
					addedRow = this.AddOrInsertRow(new AirwayGridRow(airway));
					editingAirways.Insert(addedRow, airway);
				}
			}
			if (data is List<VisualReportingPoint> vrps)
			{
				using (VrpEditor dialog = new VrpEditor(this.environment, dataEntry))
				{
					if (dialog.ShowDialog(this) != DialogResult.OK)
						return;
					VisualReportingPoint vrp = dialog.CreateObject();
					addedRow = this.AddOrInsertRow(new VrpGridRow(vrp));
					vrps.Insert(addedRow, vrp);
					environment.InvalidateWaypoints();
				}
			}
			if (data is List<RadioAid> radioAids)
			{
				using (RadioAidEditor dialog = new RadioAidEditor())
				{
					if (dialog.ShowDialog(this) != DialogResult.OK)
						return;
					RadioAid radioAid = dialog.CreateObject();
					addedRow = this.AddOrInsertRow(new RadioAidGridRow(radioAid));
					radioAids.Insert(addedRow, radioAid);
					environment.InvalidateWaypoints();
				}
			}
			if (data is List<Obstruction> obstructions)
			{
				using (ObstructionEditor dialog = new ObstructionEditor())
				{
					if (dialog.ShowDialog(this) != DialogResult.OK)
						return;
					Obstruction obstruction = dialog.CreateObject();
					addedRow = this.AddOrInsertRow(new ObstructionGridRow(obstruction));
					obstructions.Insert(addedRow, obstruction);
				}
			}
			if (data is List<Aerodrome> airfields)
			{
				using (AirfieldEditor dialog = new AirfieldEditor(this.environment, dataEntry))
				{
					if (dialog.ShowDialog(this) != DialogResult.OK)
						return;
					Aerodrome airfield = dialog.CreateObject();
					addedRow = this.AddOrInsertRow(new AirfieldGridRow(airfield));
					airfields.Insert(addedRow, airfield);
					environment.InvalidateFrequencies();
				}
			}
			// Any branch that reaches here has set addedRow to the inserted index, which is 0 or
			// more.
			if (addedRow != -1)
				this.Modified = true;
		}

		/// <summary>
		/// Holding Ctrl as a dialog closes opens another New dialog, so several items can be
		/// entered in a row. The key state is read after each dialog closes.
		/// </summary>
		private void buttonNew_Click(object sender, EventArgs e)
		{
			do
			{
				this.NewItem();
			}
			while (Control.ModifierKeys == Keys.Control);
		}

		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults")]
		private void DeleteSelection()
		{
			if (data is List<AirspaceEntity> editingAirspace)
			{
				foreach (AirspaceGridRow airspaceRow in listView.SelectedItems)
				{
					editingAirspace.Remove(airspaceRow.Airspace);
				}
			}
			if (data is List<Airway> editingAirway)
			{
				foreach (AirwayGridRow airwayRow in listView.SelectedItems)
				{
					editingAirway.Remove(airwayRow.Airway);
				}
			}
			if (data is List<VisualReportingPoint> vrps)
			{
				foreach (VrpGridRow vrpRow in listView.SelectedItems)
				{
					vrps.Remove(vrpRow.Vrp);
				}
			}
			if (data is List<RadioAid> radioAids)
			{
				foreach (RadioAidGridRow radioAidRow in listView.SelectedItems)
				{
					radioAids.Remove(radioAidRow.RadioAid);
				}
			}
			if (data is List<Obstruction> obstructions)
			{
				foreach (ObstructionGridRow obstructionRow in listView.SelectedItems)
				{
					obstructions.Remove(obstructionRow.Obstruction);
				}
			}
			if (data is List<Aerodrome> airfields)
			{
				foreach (AirfieldGridRow airfieldRow in listView.SelectedItems)
				{
					airfields.Remove(airfieldRow.Airfield);
				}
			}

			// Work around the fact that a change of selection count calls the handler for selection changes.
			// This changes selection and seems to break things, you can only delete when the button is enabled, so this works.
			ListViewItem[] tempItems = new ListViewItem[listView.SelectedItems.Count];
			listView.SelectedItems.CopyTo(tempItems, 0);
			listView.BeginUpdate();
			foreach (ListViewItem item in tempItems)
			{
				listView.Items.Remove(item);
			}
			listView.EndUpdate();

			// Set even when the selection was empty; callers reach here only with at least one row
			// selected.
			this.Modified = true;
		}

		private void buttonDelete_Click(object sender, EventArgs e)
		{
			// Delete runs only after the user answers Yes, whether started from the button or from
			// the Delete key.
			if (MessageBox.Show(this, "Are you sure you wish to delete the selected item(s)?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				this.DeleteSelection();
		}

		private void buttonCopy_Click(object sender, EventArgs e)
		{
			this.CopySelectionToClipboard();
		}

		/// <summary>
		/// Writes the selected objects to the clipboard as UTF-8 text in the format of their
		/// loader, chosen by the type of the first object. Needs at least one selected row, since
		/// objects[0] is read, and all rows of one type, since Array.Copy into a typed array throws
		/// otherwise. Returns false for types with no loader (radio aids, obstructions), which
		/// stops Cut from deleting.
		/// </summary>
		private bool CopySelectionToClipboard()
		{
			object[] objects = new object[listView.SelectedItems.Count];
			for (int i = 0; i < listView.SelectedItems.Count; i++)
			{
				DataListGridRow row = (DataListGridRow)listView.SelectedItems[i];
				objects[i] = row.DataItem;
			}
			MemoryStream stream = new MemoryStream();

			if (objects[0] is AirspaceEntity)
			{
				AirspaceEntity[] copy = new AirspaceEntity[objects.Length];
				Array.Copy(objects, copy, objects.Length);
				// Airspace is saved through a writer, which is flushed so its buffered text
				// reaches the stream before ToArray below.
				StreamWriter writer = new StreamWriter(stream, System.Text.Encoding.UTF8);
				AirspaceLoader.SaveAirspace(writer, copy);
				writer.Flush();
			}
			else if (objects[0] is Aerodrome)
			{
				Aerodrome[] copy = new Aerodrome[objects.Length];
				Array.Copy(objects, copy, objects.Length);
				AerodromeLoader.SaveAirfieldsToXml(stream, copy);
			}
			else if (objects[0] is Airway)
			{
				Airway[] copy = new Airway[objects.Length];
				Array.Copy(objects, copy, objects.Length);
				AirwayLoader.SaveAirways(stream, copy);
			}
			else if (objects[0] is VisualReportingPoint)
			{
				VisualReportingPoint[] copy = new VisualReportingPoint[objects.Length];
				Array.Copy(objects, copy, objects.Length);
				VisualReportingPointLoader.SaveReportingPointsToCsv(stream, copy);
			}
			else
			{
				MessageBox.Show(this, "The selected objects do not support being copied to the clipboard.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			// The bytes are decoded back to a string because the clipboard receives plain text.
			Clipboard.SetText(Encoding.UTF8.GetString(stream.ToArray()));
			return true;
		}

		/// <summary>
		/// Parses the clipboard text with the loader for the current list type and adds each object
		/// through AddOrInsertRow, inserting it into data at the row's index. A parse error shows a
		/// message; rows added before the error stay in place.
		/// </summary>
		private void buttonPaste_Click(object sender, EventArgs e)
		{
			// Paste at end, or at selection, or at end (depending on type and so on...)
			string text = Clipboard.GetText();
			// The text is encoded back to UTF-8 bytes because the loaders read streams.
			using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(text)))
			{
				// Compared in the finally block, so Modified is set whenever at least one row was
				// added, even if parsing then failed.
				int countBefore = listView.Items.Count;
				try
				{
					if (data is List<AirspaceEntity>)
					{
						foreach (AirspaceEntity entity in AirspaceLoader.LoadData(stream).Entities)
						{
							int index = this.AddOrInsertRow(new AirspaceGridRow(entity));
							((List<AirspaceEntity>)data).Insert(index, entity);
						}
					}
					else if (data is List<Aerodrome>)
					{
						foreach (Aerodrome aerodrome in AerodromeLoader.LoadAirfieldsFromXml(stream).Entities)
						{
							int index = this.AddOrInsertRow(new AirfieldGridRow(aerodrome));
							((List<Aerodrome>)data).Insert(index, aerodrome);
						}
					}
					else if (data is List<Airway>)
					{
						foreach (Airway airway in AirwayLoader.LoadAirways(stream).Entities)
						{
							int index = this.AddOrInsertRow(new AirwayGridRow(airway));
							((List<Airway>)data).Insert(index, airway);
						}
					}
					else if (data is List<VisualReportingPoint>)
					{
						foreach (VisualReportingPoint vrp in VisualReportingPointLoader.LoadReportingPointsFromCsv(stream).Entities)
						{
							int index = this.AddOrInsertRow(new VrpGridRow(vrp));
							((List<VisualReportingPoint>)data).Insert(index, vrp);
						}
					}
					else
					{
						MessageBox.Show(this, "The selected data type does not support pasting from the clipboard.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
				catch
				{
					MessageBox.Show(this, "There was an error interpreting the data on the clipboard.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				finally
				{
					if (listView.Items.Count != countBefore)
						this.Modified = true;
				}
			}
		}

		/// <summary>
		/// Refreshes the row and then appends it or inserts it before the first selected row,
		/// depending on the two insert buttons. Returns the row's index, which callers use as the
		/// insert position in data. With Insert Before Selection checked and no selection it
		/// appends, so returning 5 for a view of 5 rows means the list gets the object at its end
		/// too.
		/// </summary>
		private int AddOrInsertRow(DataListGridRow gridRow)
		{
			gridRow.Refresh();
			// Appending needs only the Insert at End toggle or a Sorting property other than None;
			// the column sorter in this class does not change that property.
			if (listView.Sorting != SortOrder.None || this.buttonInsertAtEnd.Checked)
			{
				// If we are sorted, it doesn't matter
				listView.Items.Add(gridRow);
				// Try to keep consistency by displaying where the item went
				listView.EnsureVisible(listView.Items.IndexOf(gridRow));
				// Return the index of the added row
				return listView.Items.Count - 1;
			}
			else
			{
				int addingIndex;
				if (listView.SelectedIndices.Count != 0)
				{
					// Insert before selection
					addingIndex = listView.SelectedIndices[0];
				}
				else
				{
					// Nothing selected, so add at the end
					addingIndex = listView.Items.Count;
				}
				// Inserting at the selected index pushes the selected row and those below it down
				// by one.
				listView.Items.Insert(addingIndex, gridRow);
				// Try to keep consistency by displaying where the item went
				listView.EnsureVisible(addingIndex);
				return addingIndex;
			}
		}

		/// <summary>
		/// Deletes only when the copy succeeded, so types that cannot be copied are never removed
		/// by Cut.
		/// </summary>
		private void buttonCut_Click(object sender, EventArgs e)
		{
			if (this.CopySelectionToClipboard())
				this.DeleteSelection();
		}

		/// <summary>
		/// The Delete key goes through the button's click so the confirmation prompt is shown too.
		/// </summary>
		private void listView_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete && this.listView.SelectedItems.Count != 0)
			{
				this.buttonDelete.PerformClick();
			}
		}

		public void FocusGrid()
		{
			listView.Focus();
		}

		/// <summary>
		/// The two insert buttons act as a pair: checking one unchecks the other.
		/// </summary>
		private void buttonInsertAtEnd_Click(object sender, EventArgs e)
		{
			this.buttonInsertAtEnd.Checked = true;
			this.buttonInsertBeforeSelection.Checked = false;
		}

		private void buttonInsertBeforeSelection_Click(object sender, EventArgs e)
		{
			this.buttonInsertBeforeSelection.Checked = true;
			this.buttonInsertAtEnd.Checked = false;
		}

		/// <summary>
		/// Finds the aerodromes that AirfieldGridRow.AirfieldNeedsAttention flags, picks the one
		/// with the oldest LastUpdated, selects its row and opens the editor. Does nothing if none
		/// is flagged. The casts assume an aerodrome list, the only type for which this button is
		/// shown.
		/// </summary>
		private void buttonEditNext_Click(object sender, EventArgs e)
		{
			List<Aerodrome> airfields = new List<Aerodrome>();
			foreach (Aerodrome airfield in (List<Aerodrome>)data)
			{
				if (AirfieldGridRow.AirfieldNeedsAttention(airfield))
					airfields.Add(airfield);
			}

			if (airfields.Count == 0)
				return;

			// Sorts ascending, so index 0 holds the earliest LastUpdated value.
			airfields.Sort(delegate(Aerodrome s1, Aerodrome s2)
				{
					return s1.LastUpdated.CompareTo(s2.LastUpdated);
				});

			Aerodrome airfieldToEdit = airfields[0];
			// Matches by reference, since rows keep the objects that data holds.
			foreach (AirfieldGridRow airfieldRow in listView.Items)
			{
				if (airfieldRow.Airfield == airfieldToEdit)
				{
					// Selecting exactly one row makes Edit enabled, so PerformClick opens the
					// editor for this row.
					this.listView.SelectedIndices.Clear();
					this.listView.SelectedIndices.Add(this.listView.Items.IndexOf(airfieldRow));

					this.buttonEdit.PerformClick();
				}
			}
		}

		/// <summary>
		/// Acts only when the list is airspace, matching the condition under which DisplayData
		/// shows Import.
		/// </summary>
		private void buttonImport_Click(object sender, EventArgs e)
		{
			if (data is List<AirspaceEntity> editingAirspace)
				this.ImportAirspace(editingAirspace);
		}

		/// <summary>
		/// Reads a shapefile chosen by the user and adds one segregated airspace, from the surface
		/// to unlimited, for each polygon geometry converted from each shape. Every geometry of a
		/// shape shares that shape's name and identifier. Each entity is placed through
		/// AddOrInsertRow and inserted into the list at the returned index.
		/// </summary>
		private void ImportAirspace(List<AirspaceEntity> editingAirspace)
		{
			// Only .shp files are offered; Cancel returns before anything is read.
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = "ESRI Shapefiles (*.shp)|*.shp";
			if (dialog.ShowDialog(this) != DialogResult.OK)
				return;

			// Helps tuning precision of the polygons loaded
			SceneryPrecisionParameters precisionParameters = new SceneryPrecisionParameters(0.2, 0, null, 0.1, 0.1);

			// Each shape's attribute fields supply the name and identifier; its geometries are
			// converted using the precision parameters above.
			foreach (ShapeFileShape shape in ShapeFileImporter.ParseShapeFile(dialog.FileName))
			{
				string name = this.GetNameFromShapefileFields(shape.Fields);
				string identifier = this.GetIdentifierFromShapefileFields(shape.Fields);
				VerticalGeometry verticalGeometry = new VerticalGeometry(VerticalPosition.Surface, VerticalPosition.Unlimited);

				foreach (AreaGeometry geometry in ShapeFileConversion.ConvertShapefilePolygonGeometries(shape.Geometries, precisionParameters))
				{
					AirspaceEntity entity = new AirspaceEntity(AirspaceType.Segregated, AirspaceClassification.Unspecified, AirspaceActive.Unspecified, AirspaceApplicability.Unspecified, name, identifier, string.Empty, string.Empty, string.Empty, string.Empty, geometry, verticalGeometry);
					int index = this.AddOrInsertRow(new AirspaceGridRow(entity));
					editingAirspace.Insert(index, entity);
					this.Modified = true;
				}
			}
		}

		/// <summary>
		/// Takes the "Name" field and falls back to "Unnamed" when the field is missing.
		/// </summary>
		private string GetNameFromShapefileFields(Dictionary<string, string> fields)
		{
			// Do not ignore case, always likely to be specific enough
			return this.GetValueFromShapefileFields(fields, "Unnamed", "Name");
		}

		/// <summary>
		/// Tries "Ident", then "Identifier", then "Id", and falls back to an empty string.
		/// </summary>
		private string GetIdentifierFromShapefileFields(Dictionary<string, string> fields)
		{
			// Do not ignore case, always likely to be specific enough
			// If new field names are added, ensure we always ignore existing case-specific options - e.g. "Id" should not match "FID", unless we mean to!
			return this.GetValueFromShapefileFields(fields, string.Empty, "Ident", "Identifier", "Id");
		}

		/// <summary>
		/// For each name in order it tries the name as given, then in lower case, then in upper
		/// case, so an earlier name beats a later one. With fields {"ID", "FID"} and the names
		/// Ident, Identifier, Id, only "ID" matches, on the third name's upper-case try. Keys are
		/// looked up with the dictionary's own comparer; the fallback is returned when nothing
		/// matches.
		/// </summary>
		private string GetValueFromShapefileFields(Dictionary<string, string> fields, string fallback, params string[] fieldNames)
		{
			foreach (string fieldName in fieldNames)
			{
				if (fields.TryGetValue(fieldName, out string field))
					return field;

				if (fields.TryGetValue(fieldName.ToLowerInvariant(), out field))
					return field;

				if (fields.TryGetValue(fieldName.ToUpperInvariant(), out field))
					return field;
			}
			return fallback;
		}

		/// <summary>
		/// Builds one circular airspace around every aerodrome in the list, from the surface to
		/// 2000, and puts the saved result on the clipboard as UTF-8 text. It casts data to an
		/// aerodrome list, and DisplayData keeps this button hidden.
		/// </summary>
		private void buttonDebug_Click(object sender, EventArgs e)
		{
			// Debug button created a bunch of huge pretend circles around airfields
			List<Aerodrome> editingAerodromes = (List<Aerodrome>)data;
			List<AirspaceEntity> entities = new List<AirspaceEntity>();

			foreach (Aerodrome editingAerodrome in editingAerodromes)
			{
				CircleGeometry circle = new CircleGeometry(editingAerodrome.Position, 1.5);
				AirspaceEntity entity = new AirspaceEntity(AirspaceType.Segregated, AirspaceClassification.Unspecified, AirspaceActive.Unspecified, AirspaceApplicability.Unspecified, "Unnamed", string.Empty, "HTZ", string.Empty, string.Empty, string.Empty, circle, new VerticalGeometry(VerticalPosition.Surface, VerticalPosition.Altitude(2000)));
				entities.Add(entity);
			}

			using (MemoryStream stream = new MemoryStream())
			{
				AirspaceLoader.SaveAirspace(stream, entities);
				Clipboard.SetText(System.Text.Encoding.UTF8.GetString(stream.ToArray()));
			}
		}

		#endregion

		#region Component Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer's component container only during an explicit Dispose, not
			// during finalization.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataListControl));
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.buttonNew = new System.Windows.Forms.ToolStripButton();
			this.buttonEdit = new System.Windows.Forms.ToolStripButton();
			this.buttonDelete = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.buttonCut = new System.Windows.Forms.ToolStripButton();
			this.buttonCopy = new System.Windows.Forms.ToolStripButton();
			this.buttonPaste = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.buttonInsertAtEnd = new System.Windows.Forms.ToolStripButton();
			this.buttonInsertBeforeSelection = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.buttonUndoSort = new System.Windows.Forms.ToolStripButton();
			this.buttonEditNext = new System.Windows.Forms.ToolStripButton();
			this.buttonDebug = new System.Windows.Forms.ToolStripButton();
			this.buttonImport = new System.Windows.Forms.ToolStripButton();
			this.listView = new System.Windows.Forms.ListView();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.buttonNew,
			this.buttonEdit,
			this.buttonDelete,
			this.toolStripSeparator1,
			this.buttonCut,
			this.buttonCopy,
			this.buttonPaste,
			this.toolStripSeparator2,
			this.buttonInsertAtEnd,
			this.buttonInsertBeforeSelection,
			this.toolStripSeparator3,
			this.buttonUndoSort,
			this.buttonEditNext,
			this.buttonDebug,
			this.buttonImport});
			this.toolStrip1.Location = new Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new Size(664, 25);
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// buttonNew
			// 
			this.buttonNew.Image = (Image)resources.GetObject("buttonNew.Image");
			this.buttonNew.ImageTransparentColor = Color.Magenta;
			this.buttonNew.Name = "buttonNew";
			this.buttonNew.Size = new Size(51, 22);
			this.buttonNew.Text = "New";
			this.buttonNew.Click += new EventHandler(this.buttonNew_Click);
			// 
			// buttonEdit
			// 
			this.buttonEdit.Image = (Image)resources.GetObject("buttonEdit.Image");
			this.buttonEdit.ImageTransparentColor = Color.Magenta;
			this.buttonEdit.Name = "buttonEdit";
			this.buttonEdit.Size = new Size(47, 22);
			this.buttonEdit.Text = "Edit";
			this.buttonEdit.Click += new EventHandler(this.buttonEdit_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.Image = (Image)resources.GetObject("buttonDelete.Image");
			this.buttonDelete.ImageTransparentColor = Color.Magenta;
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new Size(60, 22);
			this.buttonDelete.Text = "Delete";
			this.buttonDelete.Click += new EventHandler(this.buttonDelete_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new Size(6, 25);
			// 
			// buttonCut
			// 
			this.buttonCut.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.buttonCut.Image = (Image)resources.GetObject("buttonCut.Image");
			this.buttonCut.ImageTransparentColor = Color.Magenta;
			this.buttonCut.Name = "buttonCut";
			this.buttonCut.Size = new Size(23, 22);
			this.buttonCut.Click += new EventHandler(this.buttonCut_Click);
			// 
			// buttonCopy
			// 
			this.buttonCopy.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.buttonCopy.Image = (Image)resources.GetObject("buttonCopy.Image");
			this.buttonCopy.ImageTransparentColor = Color.Magenta;
			this.buttonCopy.Name = "buttonCopy";
			this.buttonCopy.Size = new Size(23, 22);
			this.buttonCopy.Click += new EventHandler(this.buttonCopy_Click);
			// 
			// buttonPaste
			// 
			this.buttonPaste.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.buttonPaste.Image = (Image)resources.GetObject("buttonPaste.Image");
			this.buttonPaste.ImageTransparentColor = Color.Magenta;
			this.buttonPaste.Name = "buttonPaste";
			this.buttonPaste.Size = new Size(23, 22);
			this.buttonPaste.Click += new EventHandler(this.buttonPaste_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new Size(6, 25);
			// 
			// buttonInsertAtEnd
			// 
			this.buttonInsertAtEnd.Checked = true;
			this.buttonInsertAtEnd.CheckState = CheckState.Checked;
			this.buttonInsertAtEnd.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.buttonInsertAtEnd.Image = (Image)resources.GetObject("buttonInsertAtEnd.Image");
			this.buttonInsertAtEnd.ImageTransparentColor = Color.Magenta;
			this.buttonInsertAtEnd.Name = "buttonInsertAtEnd";
			this.buttonInsertAtEnd.Size = new Size(23, 22);
			this.buttonInsertAtEnd.Text = "Insert at End";
			this.buttonInsertAtEnd.Click += new EventHandler(this.buttonInsertAtEnd_Click);
			// 
			// buttonInsertBeforeSelection
			// 
			this.buttonInsertBeforeSelection.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.buttonInsertBeforeSelection.Image = (Image)resources.GetObject("buttonInsertBeforeSelection.Image");
			this.buttonInsertBeforeSelection.ImageTransparentColor = Color.Magenta;
			this.buttonInsertBeforeSelection.Name = "buttonInsertBeforeSelection";
			this.buttonInsertBeforeSelection.Size = new Size(23, 22);
			this.buttonInsertBeforeSelection.Text = "Insert Before Selection";
			this.buttonInsertBeforeSelection.Click += new EventHandler(this.buttonInsertBeforeSelection_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new Size(6, 25);
			// 
			// buttonUndoSort
			// 
			this.buttonUndoSort.Name = "buttonUndoSort";
			this.buttonUndoSort.Size = new Size(64, 22);
			this.buttonUndoSort.Text = "Undo Sort";
			this.buttonUndoSort.Visible = false;
			this.buttonUndoSort.Click += new EventHandler(this.buttonUndoSort_Click);
			// 
			// buttonEditNext
			// 
			this.buttonEditNext.Name = "buttonEditNext";
			this.buttonEditNext.Size = new Size(58, 22);
			this.buttonEditNext.Text = "Edit Next";
			this.buttonEditNext.Click += new EventHandler(this.buttonEditNext_Click);
			// 
			// buttonDebug
			// 
			this.buttonDebug.Name = "buttonDebug";
			this.buttonDebug.Size = new Size(46, 22);
			this.buttonDebug.Text = "Debug";
			this.buttonDebug.Visible = false;
			this.buttonDebug.Click += new EventHandler(this.buttonDebug_Click);
			// 
			// buttonImport
			// 
			this.buttonImport.Name = "buttonImport";
			this.buttonImport.Size = new Size(46, 22);
			this.buttonImport.Text = "Import";
			this.buttonImport.Visible = false;
			this.buttonImport.Click += new EventHandler(this.buttonImport_Click);
			// 
			// listView
			// 
			this.listView.Dock = DockStyle.Fill;
			this.listView.FullRowSelect = true;
			this.listView.Location = new Point(0, 25);
			this.listView.Margin = new Padding(4, 3, 4, 3);
			this.listView.Name = "listView";
			this.listView.Size = new Size(664, 487);
			this.listView.TabIndex = 1;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = View.Details;
			this.listView.ColumnClick += new ColumnClickEventHandler(this.listView_ColumnClick);
			this.listView.ItemActivate += new EventHandler(this.listView_RowActivated);
			this.listView.SelectedIndexChanged += new EventHandler(this.listView_SelectionChanged);
			this.listView.KeyDown += new KeyEventHandler(this.listView_KeyDown);
			// 
			// DataListControl
			// 
			this.AutoScaleDimensions = new SizeF(7F, 15F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.listView);
			this.Controls.Add(this.toolStrip1);
			this.Margin = new Padding(4, 3, 4, 3);
			this.Name = "DataListControl";
			this.Size = new System.Drawing.Size(664, 512);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// The toolbar that holds every button declared below, built in InitializeComponent.
		/// </summary>
		private ToolStrip toolStrip1;
		/// <summary>
		/// Details view with full-row selection; its column, activate, selection and key events are
		/// wired in InitializeComponent.
		/// </summary>
		private ListView listView;
		private ToolStripButton buttonNew;
		private ToolStripButton buttonEdit;
		private ToolStripButton buttonDelete;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton buttonCut;
		private ToolStripButton buttonCopy;
		private ToolStripButton buttonPaste;
		private ToolStripSeparator toolStripSeparator2;
		/// <summary>
		/// Checked at start, so new and pasted rows go at the end unless the user picks Insert
		/// Before Selection.
		/// </summary>
		private ToolStripButton buttonInsertAtEnd;
		private ToolStripButton buttonInsertBeforeSelection;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripButton buttonEditNext;
		/// <summary>
		/// Hidden until a column sort is active; see UpdateButtonAvailability.
		/// </summary>
		private ToolStripButton buttonUndoSort;
		private ToolStripButton buttonDebug;
		private ToolStripButton buttonImport;
		#endregion
	}
}
