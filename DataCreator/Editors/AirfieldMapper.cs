/*
 * Lets the user map one aerodrome. A list of entities and a list of runways sit beside a map view,
 * and a background image can be loaded from a map tile service or from a georeferenced PDF plate.
 * All drawing goes through an InputLayer overlay, which calls back into the Commit methods that
 * build entities and runways. The two list views hold the working data: UpdateMappedEntities
 * copies the entity rows into the shared environment.MapData, and UpdateRunwaysCache copies the
 * runway rows into the runways array. While a row is being redrawn, lvwEntities.Tag holds its
 * entity so that Escape can put it back. The Changes flag and the state of the input layer both
 * feed UpdateValidity, which enables or disables the controls and the OK button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Garvelix.Mapping;
using Garvelix.PelroZo;
using Garvelix.PelroZo.Drawing;
using Garvelix.PelroZo.Mapping;
using Garvelix.Aviation;
using System.Diagnostics;
using System.Xml;
using Windows.Data.Pdf;

namespace DataCreator.Editors
{
	partial class AirfieldMapper : Form
	{
		/// <summary>
		/// Supplies the plate container, the shared MapData, the mapping options and the geography
		/// loader that this form uses.
		/// </summary>
		private ApplicationEnvironment environment;
        Aerodrome airfield;
        /// <summary>
        /// The region zoomed to on load and requested from the tile service. CommitNewCoverageArea
        /// replaces it with a polygon the user draws.
        /// </summary>
        SphereRegion defaultClippingRegion;

        /// <summary>
        /// Backing field for Changes. In the code shown it is only ever set to true, so once the
        /// user edits anything, OK stays available.
        /// </summary>
        bool changes;
        /// <summary>
        /// The setter calls UpdateValidity only when the value actually changes, so assigning true
        /// again costs nothing.
        /// </summary>
        bool Changes
        {
            get
            {
                return changes;
            }
            set
            {
                if (value != changes)
                {
                    changes = value;
                    UpdateValidity();
                }
            }
        }
        /// <summary>
        /// The exact array last added to environment.MapData. It is kept so that the same instances
        /// can be removed before a new array is added, and again in Dispose.
        /// </summary>
        Entity[] mappedEntities;

        /// <summary>
        /// Built from the RunwayEditor's current fields while that editor is open. CreateRunways
        /// appends it, so the map can draw the runway before it is committed.
        /// </summary>
        Runway previewRunway;
        /// <summary>
        /// The runway whose editor is open. CreateRunways leaves it out, so the preview takes its
        /// place instead of being drawn next to it.
        /// </summary>
        Runway editingRunway;

        /// <summary>
        /// An array copy of the RunwayGridRow runways. UpdateRunwaysCache must rebuild it after
        /// every add, edit or delete in lvwRunways.
        /// </summary>
        Runway[] runways;

        /// <summary>
        /// Set for the length of one tile request, so that a second menu click during the download
        /// is ignored.
        /// </summary>
        bool azureMapsRendering;
		#region Home Made

		/// <summary>
		/// The order of the steps matters. The controls must exist before the grids are filled, and
		/// CreateMap must create inputLayer before UpdateValidity reads inputLayer.Active.
		/// </summary>
		public AirfieldMapper(ApplicationEnvironment environment, Aerodrome airfield, List<Entity> entities, List<Runway> runways, SphereRegion defaultClippingRegion)
		{
			this.environment = environment;
			this.airfield = airfield;

            this.defaultClippingRegion = defaultClippingRegion;

            InitializeComponent();

            // PopulateEntityGrid sorts the caller's list in place, so the list passed in comes
            // back reordered.
            PopulateEntityGrid(entities);
            PopulateRunwayGrid(runways);

            CreateMap();
            UpdateValidity();

            // Runs last because it appends plate items after the designer's fixed background-map
            // and document menu items.
            CreatePlateOptions();
        }

        /// <summary>
        /// Adds one background-menu item for each georeferenced page of each plate found for this
        /// airfield, and one document-menu item for each plate. A null query result adds nothing.
        /// </summary>
        private void CreatePlateOptions()
        {
            AirfieldPlateResults queryResults = environment.PlateContainer.FindPlates(airfield);
            if (queryResults != null)
            {
                foreach (AirfieldPlate plate in queryResults.Results)
                {
                    foreach (GeoReferencingInformation georef in plate.GeoReferencedPages)
                    {
                        ToolStripMenuItem menu = new ToolStripMenuItem(plate.Name + " " + georef.GetDescription(), null, OnPlateClicked);
                        // OnPlateClicked unpacks this pair by position: element 0 is the plate and
                        // element 1 is the page's georeferencing.
                        menu.Tag = new object[] { plate, georef };
                        // The item is disabled when the plate's PDF is not in the local Plates
                        // folder, because GetPlateFile points only there.
                        menu.Enabled = File.Exists(GetPlateFile(plate));

                        btnBackgroundMap.DropDownItems.Add(menu);
                    }

                    ToolStripMenuItem documentMenu = new ToolStripMenuItem(plate.Name, null, OnDocumentClicked);
                    documentMenu.Tag = plate;
                    documentMenu.Enabled = File.Exists(GetPlateFile(plate));
                    buttonDocuments.DropDownItems.Add(documentMenu);
                }
            }
        }

        /// <summary>
        /// Opens the plate's PDF through the shell, so the system's default PDF viewer is used.
        /// </summary>
        private void OnDocumentClicked(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = (ToolStripMenuItem)sender;
            AirfieldPlate plate = (AirfieldPlate)menu.Tag;
            Process.Start(new ProcessStartInfo(GetPlateFile(plate)) { UseShellExecute = true });
        }

        /// <summary>
        /// This is an async void handler, so an exception thrown after the first await goes to the
        /// UI synchronisation context and is not returned to a caller. The steps are: pick a PDF,
        /// find its companion .georef file, size the render with a 1:5000 projection, render the
        /// first georeferenced page, and hand the result to the map controller.
        /// </summary>
        private async void menuLoadGeoreferencedPdf_Click(object sender, EventArgs e)
        {
            string pdfFile;

            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.CheckFileExists = true;
                dlg.Filter = "PDF Files (*.pdf)|*.pdf";

                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;

                pdfFile = dlg.FileName;
            }

            // The companion file sits in the same folder with the same base name. For example,
            // D:\charts\field.pdf becomes D:\charts\field.georef.
            string georefFile = System.IO.Path.Combine(
                System.IO.Path.GetDirectoryName(pdfFile),
                System.IO.Path.GetFileNameWithoutExtension(pdfFile) + ".georef");

            if (!File.Exists(georefFile))
            {
                System.Windows.Forms.MessageBox.Show("The selected file does not have a companion georeferencing information file.");
                return;
            }

            // If the file holds several georeferenced pages, only the first one (georef[0]) is
            // used below.
            var georef = LoadGeoreferencingInformation(georefFile);
            if (georef.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("The companion georeferencing information file could not be read.");
                return;
            }

            // This projection is used only to measure the plate in local units for
            // GetSuitablePlateRenderSizeForProjection. It matches the one built in OnPlateClicked,
            // so both paths render at the same size for the same plate.
            var projection = new MercatorProjection(ScaledRendering.DotsPerInch)
            {
                CentrePoint = airfield.Position,
                Scale = 5000
            };

            var size = GetSuitablePlateRenderSizeForProjection(projection, georef[0]);

            Image image = await CreatePlateImage(pdfFile, georef[0], size);
            // The cast assumes CreatePlateImage returns a Bitmap, which it does.
            mapController.SetResult((Bitmap)image, georef[0]);
            btnBackgroundMap.Text = Path.GetFileNameWithoutExtension(pdfFile);
        }

        /// <summary>
        /// Any exception is caught and discarded. Pages read before the failure stay in the result,
        /// and a failure before any page gives an empty list. The caller treats an empty list as
        /// unreadable.
        /// </summary>
        private List<GeoReferencingInformation> LoadGeoreferencingInformation(string georefFile)
        {
            var result = new List<GeoReferencingInformation>();

            try
            {
                using (Stream pgs = FileSystem.OpenReadStream(georefFile))
                {
                    XmlReader bodyReader = XmlReader.Create(pgs, new XmlReaderSettings() { IgnoreWhitespace = true });
                    // A file without a GeoReferencingContainer element throws here, which the
                    // catch below turns into an empty result.
                    if (!bodyReader.ReadToFollowing("GeoReferencingContainer"))
                        throw new ArgumentException("stream");

                    AirfieldPlateContainer.ReadGeoReferencedPages(bodyReader, result);
                }
            }
            catch { }

            return result;
        }

        /// <summary>
        /// Renders the page stored in the menu item's Tag pair. The item's text then becomes the
        /// background button's caption.
        /// </summary>
        private async void OnPlateClicked(object sender, EventArgs e)
        {
            var item = (ToolStripMenuItem)sender;
            object[] collection = (object[])item.Tag;
            AirfieldPlate plate = (AirfieldPlate)collection[0];
            GeoReferencingInformation georef = (GeoReferencingInformation)collection[1];

            string path = GetPlateFile(plate);

            var projection = new MercatorProjection(ScaledRendering.DotsPerInch)
            {
                CentrePoint = airfield.Position,
                Scale = 5000
            };

            var size = GetSuitablePlateRenderSizeForProjection(projection, georef);

            Image image = await CreatePlateImage(path, georef, size);
            mapController.SetResult((Bitmap)image, georef);
            btnBackgroundMap.Text = item.Text;
        }

        /// <summary>
        /// Projects the plate's unit corners (0,0), (1,0) and (0,1) into local coordinates to
        /// measure its width and height. It then clamps the size to between 10 and 2000 while
        /// keeping the aspect ratio. Example: a width of 4000 and a height of 1000 give a ratio of
        /// 4, and the first clamp turns this into 2000 × 500.
        /// </summary>
        public static System.Drawing.SizeF GetSuitablePlateRenderSizeForProjection(MercatorProjection projection, GeoReferencingInformation georef)
        {
            float width = PolygonUtilities.CalculateDistance(
               projection.WorldToLocalCore(georef.PlateToWorld(0, 0)),
               projection.WorldToLocalCore(georef.PlateToWorld(1, 0)));

            float height = PolygonUtilities.CalculateDistance(
                projection.WorldToLocalCore(georef.PlateToWorld(0, 0)),
                projection.WorldToLocalCore(georef.PlateToWorld(0, 1)));

            SizeF size = new SizeF(width, height);
            // The ratio is taken once from the unclamped size. Every clamp below reuses it and
            // runs in this order: maximum width, maximum height, minimum width, minimum height. A
            // later clamp can override an earlier one.
            float ratio = size.Width / size.Height;

            if (size.Width > 2000)
                size = new SizeF(2000, 2000 / ratio);

            if (size.Height > 2000)
                size = new SizeF(2000 * ratio, 2000);

            if (size.Width < 10)
                size = new SizeF(10, 10 / ratio);

            if (size.Height < 10)
                size = new SizeF(10 * ratio, 10);

            return size;
        }

        /// <summary>
        /// Renders one PDF page large enough that the plate's rectangle covers the requested size.
        /// It then crops that rectangle into a new Bitmap of exactly that size, turning it upright
        /// for rotated plates. PlateX, PlateY, PlateWidth and PlateHeight are fractions of the
        /// page. The caller owns the returned image.
        /// </summary>
        public async static Task<Image> CreatePlateImage(string pdfPath, GeoReferencingInformation georef, SizeF size)
        {
            var file = await Windows.Storage.StorageFile.GetFileFromPathAsync(pdfPath);
            var doc = await Windows.Data.Pdf.PdfDocument.LoadFromFileAsync(file);

            // PageIndex is a zero-based index into the PDF.
            var srcpage = doc.GetPage((uint)georef.PageIndex);

            // The full-page pixel size at which the plate fraction would fill the output. Example:
            // an output of 1000 × 800 with PlateWidth 0.5 and PlateHeight 0.4 gives 2000 × 2000.
            SizeF dest = new SizeF(size.Width / georef.PlateWidth, size.Height / georef.PlateHeight);

            // swap if rotated
            if (georef.Orientation == GeoReferencePlateOrientation.RotatedLeft ||
                georef.Orientation == GeoReferencePlateOrientation.RotatedRight)
                dest = new SizeF(dest.Height, dest.Width);

            // The page's native size is used when it is already large enough, so small plates are
            // not rendered below native resolution.
            SizeF source = new SizeF((float)srcpage.Size.Width, (float)srcpage.Size.Height);
            SizeF srcrender = source;

            // Grows the render size only when the needed size exceeds it, using the destination's
            // aspect ratio. Example: a 612 × 792 page with a needed size of 2000 × 2000 becomes
            // 2000 × 2000.
            float ratio = dest.Width / dest.Height;
            if (dest.Width > srcrender.Width)
                srcrender = new SizeF(dest.Width, dest.Width / ratio);
            if (dest.Height > srcrender.Height)
                srcrender = new SizeF(dest.Height * ratio, dest.Height);

            // The size is rounded up so the rendered bitmap is never a fraction of a pixel smaller
            // than the computed crop area.
            System.Drawing.Size rendersize = new System.Drawing.Size((int)Math.Ceiling(srcrender.Width),
                (int)Math.Ceiling(srcrender.Height));

            var options = new Windows.Data.Pdf.PdfPageRenderOptions();
            options.DestinationWidth = (uint)rendersize.Width;
            options.DestinationHeight = (uint)rendersize.Height;

            Bitmap bs;
            using (var image = new Windows.Storage.Streams.InMemoryRandomAccessStream())
            {
                // Renders into an in-memory stream, which is then decoded into a GDI+ image.
                await srcpage.RenderToStreamAsync(image, options);

                // A bitmap read from a stream needs the stream while it lives, so a copy is kept.
                using (Image rendered = Bitmap.FromStream(image.AsStream()))
                    bs = new Bitmap(rendered);
            }
            srcpage.Dispose();

            // The output size is truncated to whole pixels, which can be up to one pixel smaller
            // than the requested size.
            Bitmap output = new Bitmap((int)(size.Width), (int)(size.Height));

            using (Graphics g = Graphics.FromImage(output))
            {
                // For RotatedLeft, the plate fractions are in the plate's upright frame. Plate X
                // runs down the page, and plate Y, flipped, runs across it, so the source
                // rectangle is assembled as (y, x, h, w).
                if (georef.Orientation == GeoReferencePlateOrientation.RotatedLeft)
                {
                    int x = (int)(georef.PlateX * srcrender.Height);
                    int y = (int)((1 - georef.PlateY - georef.PlateHeight) * srcrender.Width);
                    int w = (int)(georef.PlateWidth * srcrender.Height);
                    int h = (int)(georef.PlateHeight * srcrender.Width);
                    // After a −90° rotation, a point (x, y) lands at (y, −x). The destination
                    // rectangle, spanning x from −size.Height to 0, therefore fills the output
                    // from 0 to size.Width and from 0 to size.Height.
                    g.RotateTransform(-90);
                    g.DrawImage(bs, new System.Drawing.Rectangle(-(int)size.Height, 0, (int)size.Height, (int)size.Width), new System.Drawing.Rectangle(y, x, h, w), GraphicsUnit.Pixel);
                }
                else if (georef.Orientation == GeoReferencePlateOrientation.RotatedRight)
                {
                    // For RotatedRight, plate X is flipped along the page's vertical axis, and
                    // plate Y maps directly to the page's horizontal axis.
                    int x = (int)((1 - georef.PlateX - georef.PlateWidth) * srcrender.Height);
                    int y = (int)(georef.PlateY * srcrender.Width);
                    int w = (int)(georef.PlateWidth * srcrender.Height);
                    int h = (int)(georef.PlateHeight * srcrender.Width);

                    // After a +90° rotation, a point (x, y) lands at (−y, x). The rectangle with y
                    // from −size.Width to 0 therefore falls exactly on the output.
                    g.RotateTransform(90);
                    g.DrawImage(bs, new System.Drawing.Rectangle(0, -(int)size.Width, (int)size.Height, (int)size.Width), new System.Drawing.Rectangle(y, x, h, w), GraphicsUnit.Pixel);
                }
                else
                {
                    // For an upright plate, the fractions scale the rendered page directly.
                    // Example: PlateX 0.1 on a 2000-pixel-wide render starts the crop at x = 200.
                    int x = (int)(georef.PlateX * srcrender.Width);
                    int y = (int)(georef.PlateY * srcrender.Height);
                    int w = (int)(georef.PlateWidth * srcrender.Width);
                    int h = (int)(georef.PlateHeight * srcrender.Height);
                    g.DrawImage(bs, new System.Drawing.Rectangle(0, 0, (int)size.Width, (int)size.Height), new System.Drawing.Rectangle(x, y, w, h), GraphicsUnit.Pixel);
                }
            }
            // Only the intermediate full-page bitmap is released here; the cropped output is
            // returned to the caller.
            bs.Dispose();

            return output;
        }

        /// <summary>
        /// Plates live under SettingsPath\Plates as &lt;ID&gt;.pdf. The ID is formatted with the
        /// invariant culture, so an ID of 42 gives ...\Plates\42.pdf whatever the user's locale.
        /// </summary>
        private string GetPlateFile(AirfieldPlate plate)
        {
            return Path.Combine(Path.Combine(ApplicationEnvironment.SettingsPath, "Plates"),
                 plate.ID.ToString(System.Globalization.CultureInfo.InvariantCulture) + ".pdf");
        }

        public Aerodrome Airfield
		{
			get 
			{
				return airfield;
			}
		}

		/// <summary>
		/// keyData includes the modifier keys, so these comparisons match only bare keys; Shift+C,
		/// for example, does not start a traffic-guidance drawing. Returning true stops the key
		/// from reaching the focused control.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
            if (keyData == Keys.Enter || keyData == Keys.Return)
			{
				// Enter is consumed only while the input layer is collecting points. Otherwise it
				// falls through, and the form's AcceptButton handling can press OK.
				if (inputLayer.Active)
				{
                    inputLayer.ProcessReturnKey();
					return true;
				}
			}

			if (keyData == Keys.Escape && inputLayer.Active)
			{
				inputLayer.Active = false;
				inputLayer.PreviewGeometry = null;

				// The edit paths remove a row before activating input and store its entity in Tag.
				// Escape reinserts the original entity, so cancelling an edit leaves the data
				// unchanged.
				Entity editingEntity = lvwEntities.Tag as Entity;
				if (editingEntity != null)
					InsertEntity(editingEntity);

				return true;
			}

            if (keyData == Keys.C && !inputLayer.Active)
            {
                // The preset string goes to the traffic-guidance properties window as its starting
                // choice. C, D and A differ only in that preset.
                CreateNewEntity2D(AirfieldDetail2DType.TrafficGuidance, new object[] { "c" });
                return true;
            }
            if (keyData == Keys.D && !inputLayer.Active)
            {
                CreateNewEntity2D(AirfieldDetail2DType.TrafficGuidance, new object[] { "d" });
                return true;
            }
            if (keyData == Keys.A && !inputLayer.Active)
            {
                CreateNewEntity2D(AirfieldDetail2DType.TrafficGuidance, new object[] { "a" });
                return true;
            }
            if (keyData == Keys.B && !inputLayer.Active)
            {
                // PerformClick runs the same handler as the menu item, so the shortcut and the
                // menu behave the same.
                menuCreateBuilding.PerformClick();
                return true;
            }
            if (keyData == Keys.S && !inputLayer.Active)
            {
                menuCreateGroundSurface.PerformClick();
                return true;
            }
            if (keyData == Keys.L && !inputLayer.Active)
            {
                menuCreateLineLabel.PerformClick();
                return true;
            }
            if (keyData == Keys.T && !inputLayer.Active)
            {
                menuCreateTaxiway.PerformClick();
                return true;
            }
            if (keyData == Keys.H && !inputLayer.Active)
            {
                menuCreateHold.PerformClick();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
		}

        /// <summary>
        /// Indexes SelectedItems[0], so at least one row must be selected. Only the first selected
        /// row is used. Each point is written on its own line with EarthPosition.ToPlainString.
        /// </summary>
        private void CopyToClipboardAsPositionList()
        {
            MappedEntityGridRow selectedRow = lvwEntities.SelectedItems[0] as MappedEntityGridRow;
            if (selectedRow == null)
                return;

            GeometryEntity geometryEntity = selectedRow.Entity as GeometryEntity;
            PolylineGeometry polylineGeometry = geometryEntity != null ? geometryEntity.Geometry as PolylineGeometry : null;
            if (polylineGeometry == null)
                return;

            string[] lines = new string[polylineGeometry.Points.Length];
            for (int index = 0; index < lines.Length; index++)
                lines[index] = polylineGeometry.Points[index].ToPlainString();

            Clipboard.SetText(string.Join(Environment.NewLine, lines));
        }
		#endregion		

		#region Populate/Grids

        /// <summary>
        /// Adds one row per runway, then rebuilds the runways array so that CreateRunways sees
        /// them.
        /// </summary>
        private void PopulateRunwayGrid(List<Runway> runways)
        {
            foreach (Runway runway in runways)
                lvwRunways.Items.Add(new RunwayGridRow(runway));

            UpdateRunwaysCache();
        }

		/// <summary>
		/// Sorting by MapLayer here sets up the layer order that InsertEntity keeps when it adds
		/// rows. List.Sort is not stable, so rows with equal layers can come out in any order.
		/// </summary>
		private void PopulateEntityGrid(List<Entity> entities)
		{
			entities.Sort(delegate(Entity s1, Entity s2) { return s1.MapLayer.CompareTo(s2.MapLayer); });

			lvwEntities.Items.Clear();
			List<ListViewItem> rows = new List<ListViewItem>();
			foreach (Entity entity in entities)
			{
				rows.Add(new MappedEntityGridRow(entity));
			}

			lvwEntities.Items.AddRange(rows.ToArray());
        }
		#endregion		

		#region CreateMap

		/// <summary>
		/// Builds the map view and hooks up render and mouse events. It then adds the input,
		/// selection and scale overlays, places the view in the right-hand panel, and publishes the
		/// current entities to MapData.
		/// </summary>
		private void CreateMap()
		{
            environment.EnsureMapData();

            mapControl = new MapView();
            mapControl.MapData = environment.MapData;
            // These limits bound how far the user can zoom. The numeric keys in
            // AirfieldMapper_KeyPress set scales inside this range.
            mapControl.MinScale = 750;
            mapControl.MaxScale = 250000;
            mapControl.Dock = DockStyle.Fill;
            mapControl.MouseUp += OnMapControlMouseUp;

            // Every render tells the shared loader which region and scale are visible, so
            // geography is loaded for the current view.
            mapControl.Renderer.BeforeRender += OnBeforeRender;

            mapController = new AirfieldMapperMapController(mapControl, this, environment.MappingOptions);

            inputLayer = new InputLayer();
            // Starting or ending input triggers UpdateValidity, which disables the lists and
            // toolbars during drawing and shows the instructions label.
            inputLayer.ActiveChanged += new EventHandler(OnValidityDependentItemChanged);
            inputLayer.InstructionsChanged += new EventHandler(OnInstructionsChanged);
            mapControl.AddOverlay(inputLayer);
            // The selection overlay reads lvwEntities directly, so the map highlights whatever
            // rows are selected.
            mapControl.AddOverlay(new SelectionLayer(lvwEntities));
            mapControl.AddOverlay(new MapScaleOverlay());
			
            splitContainer1.Panel2.Controls.Add(mapControl);

            // Needs lvwEntities to be filled first, which the constructor does before calling
            // CreateMap.
            UpdateMappedEntities();
        }
        #endregion		

        #region Event Handler Overrides

        /// <summary>
        /// Runs before each render and passes the projection's clipping region and scale to the
        /// environment's geography loader.
        /// </summary>
        private void OnBeforeRender(object sender, BeforeRenderEventArgs e)
        {
            environment.SelectiveGeographyLoader.AdviseMapClippingRegion(e.Projection.ClippingRegion, e.Projection.Scale);
        }

		private void OnInstructionsChanged(object sender, EventArgs e)
		{
            lblInstructions.Text = inputLayer.Instructions;
		}

        /// <summary>
        /// A right-click copies the world position under the cursor to the clipboard, in
        /// EarthPosition.ToPlainString format.
        /// </summary>
        private void OnMapControlMouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				Clipboard.SetText(mapControl.Projection.LocalToWorld(new PointF(e.X, e.Y)).ToPlainString());
			}
		}

		private void OnValidityDependentItemChanged(object sender, EventArgs e)
		{
			UpdateValidity();
		}
		#endregion

		#region UpdateValidity

		/// <summary>
		/// Recomputes the enabled state of every control from three inputs: whether input is
		/// active, the current selections, and Changes. It is called from the Changes setter, from
		/// both lists' selection events and from inputLayer.ActiveChanged.
		/// </summary>
		private void UpdateValidity()
		{
			lblInstructions.Visible = inputLayer.Active;

			#region Entities

			lvwEntities.Enabled = !inputLayer.Active;
			toolbarEntities.Enabled = !inputLayer.Active;
			// Delete works on any number of selected entity rows. Hole requires exactly one
			// selected row whose geometry is a polygon or a polygon with holes.
			buttonDeleteStep.Enabled = lvwEntities.SelectedItems.Count >= 1;

            buttonHole.Enabled = GetSelectedPolygonRow() != null;
			#endregion

            #region Runways

            lvwRunways.Enabled = !inputLayer.Active;
            toolbarRunways.Enabled = !inputLayer.Active;

            // Edit and Redraw act on one runway, so they need exactly one selection. Delete is
            // enabled for one or more.
            buttonEditRunway.Enabled = lvwRunways.SelectedItems.Count == 1;
            buttonDeleteRunway.Enabled = lvwRunways.SelectedItems.Count > 0;

            buttonRedrawRunway.Enabled = lvwRunways.SelectedItems.Count == 1;
            #endregion

			bool enableCommitButtons = !inputLayer.Active;

			// OK needs both an idle input layer and at least one change. Cancel needs only the
			// idle input layer.
			btnOK.Enabled = enableCommitButtons && Changes;
			btnCancel.Enabled = enableCommitButtons;
		}

		/// <summary>
		/// Returns the single selected row when its entity is a GeometryEntity with polygon or
		/// holed-polygon geometry. Otherwise, including when zero or several rows are selected, it
		/// returns null.
		/// </summary>
		private MappedEntityGridRow GetSelectedPolygonRow()
		{
			if (lvwEntities.SelectedItems.Count != 1)
				return null;

			MappedEntityGridRow row = lvwEntities.SelectedItems[0] as MappedEntityGridRow;
			GeometryEntity entity = row != null ? row.Entity as GeometryEntity : null;
			MultiplePointsGeometry geometry = entity != null ? entity.Geometry : null;

			if (geometry is PolygonGeometry || geometry is HolyPolygonGeometry)
				return row;

			return null;
		}
		#endregion
        MapView mapControl;
        AirfieldMapperMapController mapController;
        InputLayer inputLayer;

        /// <summary>
        /// The first argument picks the tileset: 1 is the road map and 0 is satellite imagery. The
        /// second argument is the level of detail, and the menu text becomes the background caption
        /// on success.
        /// </summary>
        private void menuBackgroundMapBingMap16_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = (ToolStripMenuItem)sender;
            StartBackgroundRenderJob(1, 16, menu.Text);
        }

        private void menuBackgroundMapBingMap15_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = (ToolStripMenuItem)sender;
            StartBackgroundRenderJob(1, 15, menu.Text);
        }

        private void menuBackgroundMapBingMap14_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = (ToolStripMenuItem)sender;
            StartBackgroundRenderJob(1, 14, menu.Text);
        }

        private void menuBackgroundMapBingSatellite17_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = (ToolStripMenuItem)sender;
            StartBackgroundRenderJob(0, 17, menu.Text);
        }

        private void menuBackgroundMapBingSatellite16_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = (ToolStripMenuItem)sender;
            StartBackgroundRenderJob(0, 16, menu.Text);
        }

        private void menuBackgroundMapBingSatellite15_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = (ToolStripMenuItem)sender;
            StartBackgroundRenderJob(0, 15, menu.Text);
        }

        /// <summary>
        /// Downloads a georeferenced image of defaultClippingRegion from the tile service while
        /// showing progress. It hands the image, or nulls if none was produced, to the map
        /// controller. It returns at once when a download is already running or when
        /// Program.AzureMaps is null.
        /// </summary>
        private async void StartBackgroundRenderJob(int type, int lod, string text)
        {
            if (azureMapsRendering)
                return;

            if (Program.AzureMaps == null)
                return; 

            azureMapsRendering = true;
            btnBackgroundMap.Enabled = false;
            pbar.Visible = true;

            GeoreferencedImage georefImage = null;
            Exception exception = null;

            try
            {
                switch (type)
                {
                    case 0: 

                        // The tileset ids are the service's satellite-imagery and road-map layers,
                        // selected by the type argument.
                        georefImage = await Program.AzureMaps.GetGeoreferencedSatelliteImageAsync(defaultClippingRegion, lod, "microsoft.imagery", OnBackgroundRenderProgress);
                        break;

                    case 1:

                        georefImage = await Program.AzureMaps.GetGeoreferencedSatelliteImageAsync(defaultClippingRegion, lod, "microsoft.base.road", OnBackgroundRenderProgress);
                        break;

                }
            }
            catch (Exception e)
            {
                // The exception is kept rather than rethrown, so the button, progress bar and
                // guard flag below are reset even when the download fails.
                exception = e;
            }

            // The form may have closed during the await. Touching its controls after that would
            // fail, so everything below is skipped.
            if (this.IsDisposed)
                return;

            azureMapsRendering = false;
            pbar.Visible = false;
            pbar.Value = 0;

            // The null-conditional operators pass null for both arguments when no image was
            // produced.
            mapController.SetResult(georefImage?.Bitmap, georefImage?.Georef);

            btnBackgroundMap.Enabled = true;
            // The button caption changes only on success, so after a failure it still names the
            // previous background.
            if (exception != null)
            {
                System.Windows.Forms.MessageBox.Show(exception.Message);
            }
            else
            {
                btnBackgroundMap.Text = text;
            }
        }

        /// <summary>
        /// Called by the download with a fraction of completion. Invoke runs the update on the
        /// form's UI thread, and the IsDisposed check avoids invoking on a closed form.
        /// </summary>
        private void OnBackgroundRenderProgress(float progress)
        {
            if (this.IsDisposed)
                return;

            this.Invoke(new EventHandler(delegate(object a, EventArgs b) { MarshaledBackgroundRenderProgress(progress); }));
        }

        private void MarshaledBackgroundRenderProgress(float progress)
        {
            // Converts the fraction to a percentage for the progress bar. Example: 0.37 becomes
            // 37.
            pbar.Value = (int)(progress * 100f);
        }

        /// <summary>
        /// Removes this editor's entities from the shared MapData before anything else, whether or
        /// not disposing is true, so they are no longer shown once the form is gone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (mappedEntities != null)
            {
                environment.MapData.RemoveEntitiesWithEvent(mappedEntities);
                mappedEntities = null;
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Zooms to the coverage region and picks imagery for its size. Focusing the map then sends
        /// keyboard input, such as the scale keys, to the map view.
        /// </summary>
        private void AirfieldMapper_Load(object sender, EventArgs e)
        {
            mapControl.ZoomTo(defaultClippingRegion, 0);

            GetBestMapForArea();

            mapControl.Focus();
        }

        /// <summary>
        /// Picks a satellite level from the region's approximate width: wider than 10 gives level
        /// 15, wider than 2 gives level 16, and anything smaller gives level 17. Example: a width
        /// of 5 selects level 16. PerformClick goes through the normal menu handler and its
        /// in-progress guard.
        /// </summary>
        private void GetBestMapForArea()
        {
            double approxSize = defaultClippingRegion.GetApproximateWidth();
            if (approxSize > 10)
            {
                menuBackgroundMapBing15.PerformClick();
                return;
            }

            if (approxSize > 2)
            {
                menuBackgroundMapBing16.PerformClick();
                return;
            }

            menuBackgroundMapBing17.PerformClick();
        }

		#region Create Entities

		private void menuCreatePerimeter_Click(object sender, EventArgs e)
		{
			CreateNewEntity2D(AirfieldDetail2DType.MainPerimeter);
		}

		/// <summary>
		/// Starts placing a single-point entity. Business entities first ask for their properties,
		/// and cancelling that dialog ends the command. Other types carry null as the second
		/// element of the properties array.
		/// </summary>
		private void CreateNewEntity1D(AirfieldSpotEntityType type)
		{
            AirfieldEntityProperties properties = null;

            AirfieldBusinessProperties businessProperties = null;
            if (type == AirfieldSpotEntityType.Business)
            {
                businessProperties = new AirfieldBusinessProperties();
                if (businessProperties.ShowDialog(this) != DialogResult.OK)
                    return;
            }

            object editWindow = properties;
            if (businessProperties != null)
                editWindow = businessProperties;

            // Tag is cleared so that Escape has no entity to restore, because this is a new entity
            // rather than an edit.
            lvwEntities.Tag = null;
            lvwEntities.SelectedItems.Clear();

            // Point placement uses no snapping. The snap button caption changes to match.
            menuSnapNone.PerformClick();
            inputLayer.ActivateNew(GeometryInputMode.SinglePoint,
                new object[] { type, editWindow }, null, null, Commit1DEntity);
        }

        /// <summary>
        /// Returns the properties window for a 2D entity type and sets the geometry input mode it
        /// needs. Traffic guidance gets its own window, fed the current runways and the preset.
        /// Other types share AirfieldEntityProperties, configured by panel flags.
        /// </summary>
        private Form CreateEntityPropertiesWindow(AirfieldDetail2DType type, object preset, out GeometryInputMode inputMode)
        {
            if (type == AirfieldDetail2DType.TrafficGuidance)
            {
                inputMode = GeometryInputMode.Polyline;
                return new AirfieldTrafficGuidanceProperties(CreateRunways(), preset);
            }

            AirfieldEntityProperties properties = new AirfieldEntityProperties();
            bool showSurface = false;
            bool showBorder = false;
            bool showText = false;
            bool showTypes = false;
            bool showFlip = false;

            // The default is a polygon or circle. Line-based types in the switch below change this
            // to Polyline.
            inputMode = GeometryInputMode.PolygonOrCircle;

            switch (type)
            {
                case AirfieldDetail2DType.SurfacedArea: showSurface = true; break;
                case AirfieldDetail2DType.BorderedSurface: showSurface = true; showBorder = true; break;
                case AirfieldDetail2DType.BorderLine: inputMode = GeometryInputMode.Polyline; showBorder = true; break;
                case AirfieldDetail2DType.LineLabel: inputMode = GeometryInputMode.Polyline; showText = true; showFlip = true; break;
                case AirfieldDetail2DType.TaxiwayCentreline: inputMode = GeometryInputMode.Polyline; showText = true; break;
                case AirfieldDetail2DType.Hold: inputMode = GeometryInputMode.Polyline; showText = true; showTypes = true; break;
            }

            // When ArrangePanels returns false, null is returned, and callers then skip showing a
            // dialog for that type.
            if (!properties.ArrangePanels(showSurface, showBorder, showText, showTypes, showFlip))
                return null;

            return properties;
        }

        /// <summary>
        /// Edits a spot entity by placing it again. Its row is removed and the entity is stored in
        /// Tag for Escape, and Commit1DEntity later inserts a newly built entity instead of
        /// changing the old one.
        /// </summary>
        private void EditEntity1D(MappedEntityGridRow row)
        {
            AirfieldSpotEntity entity = (AirfieldSpotEntity)row.Entity;

            AirfieldEntityProperties properties = null;

            AirfieldBusinessProperties businessProperties = null;
            if (entity.Type == AirfieldSpotEntityType.Business)
            {
                businessProperties = new AirfieldBusinessProperties(((AirfieldBusiness)entity));
                if (businessProperties.ShowDialog(this) != DialogResult.OK)
                    return;
            }            

            object editWindow = properties;
            if (businessProperties != null)
                editWindow = businessProperties;

            lvwEntities.Tag = entity;
            // The row must leave the list before UpdateMappedEntities, so the old point disappears
            // from the map while the new one is being placed.
            lvwEntities.Items.Remove(row);
            UpdateMappedEntities();

            menuSnapNone.PerformClick();
            inputLayer.ActivateNew(GeometryInputMode.SinglePoint,
                new object[] { entity.Type, editWindow }, null, null, Commit1DEntity);
        }

        /// <summary>
        /// Fills the properties window from the entity through the interfaces it implements, and
        /// shows the window; cancelling leaves everything unchanged. It then removes the row and
        /// restarts input with the existing points. Commit2DEntity builds the replacement entity.
        /// </summary>
        private void EditEntity2D(MappedEntityGridRow row)
        {
            GeometryInputMode inputMode;

            AirfieldDetail2D entity = (AirfieldDetail2D)row.Entity;
            Form window = CreateEntityPropertiesWindow(entity.Type, null, out inputMode);

            AirfieldEntityProperties properties = window as AirfieldEntityProperties;
            if (properties != null)
            {
                IAirfieldDetailSurface surface = row.Entity as IAirfieldDetailSurface;
                if (surface != null)
                    properties.SurfaceType = surface.Surface;

                IAirfieldDetailBorder border = row.Entity as IAirfieldDetailBorder;
                if (border != null)
                    properties.BorderType = border.Border;

                IAirfieldDetailText text = row.Entity as IAirfieldDetailText;
                if (text != null)
                    properties.SelectedText = text.Text;

                AirfieldHold hold = row.Entity as AirfieldHold;
                if (hold != null)
                    properties.HoldType = hold.HoldType;

                AirfieldLineLabel line = row.Entity as AirfieldLineLabel;
                if (line != null)
                    properties.LineLabelType = line.LabelType;

                if (properties.ShowDialog(this) != DialogResult.OK)
                    return;
            }

            AirfieldTrafficGuidanceProperties tgp = window as AirfieldTrafficGuidanceProperties;
            if (tgp != null)
            {
                AirfieldTrafficGuidance guidance = (AirfieldTrafficGuidance)row.Entity;
                tgp.Runways = guidance.RunwayIdentifier;
                tgp.Identifier = guidance.Notes;
                tgp.GuidanceType = guidance.GuidanceType;
                tgp.TrafficLevels = guidance.TrafficLevels;
                if (tgp.ShowDialog(this) != DialogResult.OK)
                    return;
            }

            lvwEntities.Tag = entity;
            lvwEntities.Items.Remove(row);
            UpdateMappedEntities();

            // Traffic guidance snaps to the bearing of its runway, which is stored in the
            // custom-angle menu's Tag before the click reads it. Every other type snaps to
            // existing vertices.
            if (tgp != null)
            {
                EarthPosition[] positions;
                EarthPosition[] defaultPositions;
                double angle = GetAngleFromRunway(tgp.Runways, out positions, out defaultPositions);
                menuSnapAngleCustom.Tag = angle;
                menuSnapAngleCustom.Enabled = true;
                menuSnapAngleCustom.PerformClick();
            }
            else
            {
                menuSnapVertex.PerformClick();
            }
            
            // Moves the view only when some vertex is outside the visible area.
            MakeEntityVisible(entity.Geometry.GetPointsUnfiltered());

            List<EarthPosition> editPositions = new List<EarthPosition>();
            CircleGeometry cg = entity.Geometry as CircleGeometry;
            if (cg != null)
            {
                editPositions.Add(cg.Centre);
                // A circle is edited as two points: its centre, and a point at the radius distance
                // on bearing 0, due north of the centre.
                editPositions.Add(GreatCircle.CalculatePosition(cg.Centre, 0, cg.Radius));
            }
            else
                editPositions.AddRange(entity.Geometry.GetPointsUnfiltered());

            inputLayer.ActivateEdit(editPositions,
                inputMode, new object[] { entity.Type, window }, Commit2DEntity);
        }

        /// <summary>
        /// Returns early when every position is already inside the client area, including when the
        /// array is empty. Otherwise it fits a projection to all the points, centres on it and
        /// zooms, but never closer than a scale of 1000.
        /// </summary>
        private void MakeEntityVisible(EarthPosition[] positions)
        {
            bool exit = true;
            foreach (EarthPosition position in positions)
                if (!mapControl.Projection.GetClientBoundsInPlatformCoordinates().Contains(
                    mapControl.Projection.WorldToLocalPlatform(position)))
                { exit = false; break; }

            if (exit)
                return;

            SphereRegion region = new SphereRegion(positions[0]);

            foreach (EarthPosition position in positions)
                region.AddRangePoint(position);

            MercatorProjection proj = MercatorProjection.CreateProjectionFor(region, 0,
                mapControl.Bounds.Size, ScaledRendering.DotsPerInch);

            mapControl.Projection.CentrePoint = proj.CentrePoint;
            mapControl.Projection.Scale = Math.Max(proj.Scale, 1000);
        }

		private void CreateNewEntity2D(AirfieldDetail2DType type)
		{
			CreateNewEntity2D(type, null);
		}

        /// <summary>
        /// Shows the type's properties dialog, if there is one, and stops on cancel. It then
        /// chooses a snap mode and activates the input layer with the type and window.
        /// Commit2DEntity later reads both from e.Properties.
        /// </summary>
        private void CreateNewEntity2D(AirfieldDetail2DType type, object preset)
        {
            Form window;

            GeometryInputMode inputMode;
            window = CreateEntityPropertiesWindow(type, preset, out inputMode);

            if (window != null)
            {
                if (window.ShowDialog(this) != DialogResult.OK)
                    return;
            }

            lvwEntities.Tag = null;
            lvwEntities.SelectedItems.Clear();

            EarthPosition[] snapPositions = null;
            EarthPosition[] defaultPositions = null;
            // Buildings snap to 45° angles. Traffic guidance snaps to the bearing of its runway.
            // Every other type snaps to existing vertices.
            if (type == AirfieldDetail2DType.Building)
                menuSnapAngle45.PerformClick();
            else if (type == AirfieldDetail2DType.TrafficGuidance)
            {
                AirfieldTrafficGuidanceProperties tgp = (AirfieldTrafficGuidanceProperties)window;
                double angle = GetAngleFromRunway(tgp.Runways, out snapPositions, out defaultPositions);

                // Runway end positions are offered as snap points only for centreline guidance
                // types. Other guidance types still get the runway's default position and bearing.
                if (!(tgp.GuidanceType == AirfieldTrafficGuidanceType.CentrelineAndCircuit ||
                        tgp.GuidanceType == AirfieldTrafficGuidanceType.CenterLine))
                    snapPositions = null;

                menuSnapAngleCustom.Tag = angle;
                menuSnapAngleCustom.Enabled = true;
                menuSnapAngleCustom.PerformClick();

                // BeginInvoke queues the simple circuit to run after this method returns, that is,
                // after ActivateNew below has started input that CommitSimpleCircuit can add to
                // and finish.
                if (Enum.IsDefined(typeof(PolygonDirection), tgp.SimpleDirection))
                {
                    this.BeginInvoke(new EventHandler((a, b)=> { CommitSimpleCircuit(tgp);}));
                }
            }
            else
                menuSnapVertex.PerformClick();

            inputLayer.ActivateNew(inputMode, new object[] { type, window },
                snapPositions, defaultPositions, Commit2DEntity);
        }

        /// <summary>
        /// Completes a simple circuit in one step. It adds a point 0.1 GreatCircle distance units
        /// to the side of the opposite runway end, 90° left for anticlockwise or 90° right
        /// otherwise, then presses Return. Example: on an end with a bearing of 270, anticlockwise
        /// offsets along bearing 180.
        /// </summary>
        private void CommitSimpleCircuit(AirfieldTrafficGuidanceProperties tgp)
        {
            RunwayEnd end;
            Runway r = AirfieldTrafficGuidance.FindRunway(CreateRunways(), tgp.Runways, out end);
            // With no matching runway, nothing is added, and the input layer stays active for
            // manual drawing.
            if (r == null)
                return;

            EarthPosition next = GreatCircle.CalculatePosition(end.OppositeEnd.EndPosition,
                end.GetTrueBearing() + (tgp.SimpleDirection == PolygonDirection.Anticlockwise ? -90 : 90), 0.1);

            inputLayer.Positions.Add(next);

            inputLayer.ProcessReturnKey();
        }

        /// <summary>
        /// Searches only precise runways. The first one whose base or full identifier matches
        /// returns the base bearing with the far end as the default point. A far-identifier match
        /// returns the far bearing with the base end as the default. Both cases offer both ends as
        /// snap points. With no match, it returns 0 and both arrays are null.
        /// </summary>
        private double GetAngleFromRunway(string runwayIdentifier, out EarthPosition[] snapPositions, out EarthPosition[] defaultPositions)
        {
            snapPositions = null;
            defaultPositions = null;

            foreach (Runway runway in CreateRunways())
            {
                if (!runway.IsPrecise)
                    continue;

                if (runwayIdentifier == runway.BaseIdentifier || runwayIdentifier == runway.Identifier)
                {
                    snapPositions = new EarthPosition[] { runway.BaseEndPosition, runway.FarEndPosition };
                    defaultPositions = new EarthPosition[] { runway.FarEndPosition };

                    return runway.BaseTrueBearing;
                }

                if (runwayIdentifier == runway.FarIdentifier)
                {
                    snapPositions = new EarthPosition[] { runway.BaseEndPosition, runway.FarEndPosition };
                    defaultPositions = new EarthPosition[] { runway.BaseEndPosition };

                    return runway.FarTrueBearing;
                }
            }

            return 0;
        }

        /// <summary>
        /// e.Properties[0] is the row passed by buttonHole_Click.
        /// </summary>
        private void CommitHole(object sender, PositionsEventArgs e)
		{
			MappedEntityGridRow row = (MappedEntityGridRow)e.Properties[0];
			AddHole(row, (PolygonGeometry)e.Geometry);
		}

		/// <summary>
		/// Adds the drawn polygon as another ring. A plain polygon first becomes a holed polygon
		/// with one ring starting at index 0. The hole ring is reversed when clockwise, so every
		/// added hole is anticlockwise. Example: a 5-point outer ring plus a 4-point hole gives 9
		/// points with start indices [0, 5].
		/// </summary>
		private void AddHole(MappedEntityGridRow row, PolygonGeometry hole)
		{
			inputLayer.PreviewGeometry = null;
			AirfieldSurfaceDetail surface = row.Entity as AirfieldSurfaceDetail;
            AirfieldBuilding building = row.Entity as AirfieldBuilding;

			if (surface != null || building != null)
			{
				GeometryEntity entity = (GeometryEntity)row.Entity;
                HolyPolygonGeometry currentGeometry = entity.Geometry as HolyPolygonGeometry;

                if (currentGeometry == null)
                    currentGeometry = new HolyPolygonGeometry((entity.Geometry as PolygonGeometry).Points, new int[] { 0 });

				List<EarthPosition> holePoints = new List<EarthPosition>(hole.Points);
				if (GeometryUtilities.GetPolygonDirection(holePoints.ToArray()) == PolygonDirection.Clockwise)
					holePoints.Reverse();

				List<EarthPosition> points = new List<EarthPosition>(currentGeometry.Points);
				List<int> indices = new List<int>(currentGeometry.StartIndices);

				indices.Add(points.Count);
				points.AddRange(holePoints.ToArray());

                currentGeometry = new HolyPolygonGeometry(points.ToArray(), indices.ToArray());

				// A new entity object replaces the old one. Surfaces keep their surface type, and
				// buildings keep only their geometry.
				if (surface != null)
				{
                    row.Entity = new AirfieldSurfaceDetail(currentGeometry, surface.Surface);
				}
				else if (building != null)
				{
                    row.Entity = new AirfieldBuilding(currentGeometry);
				}

				Changes = true;
				UpdateMappedEntities();
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("The selected item does not support holes.");
			}
		}

		/// <summary>
		/// e.Properties holds the type and window passed to ActivateNew. A business window produces
		/// an AirfieldBusiness; otherwise the type chooses between a windsock and a plain spot
		/// entity.
		/// </summary>
		private void Commit1DEntity(object sender, PositionsEventArgs e)
		{
			AirfieldSpotEntityType type = (AirfieldSpotEntityType)e.Properties[0];

            if (e.Properties[1] is AirfieldBusinessProperties)
            {
                AirfieldBusinessProperties properties = (AirfieldBusinessProperties)e.Properties[1];
                InsertEntity(new AirfieldBusiness(e.Geometry.GetPosition(), properties.BusinessType,
                    AirfieldBusiness.CreateText(properties.BusinessName, properties.Website, properties.Telephone, properties.Email)));
            }
            else
            {
                if (type == AirfieldSpotEntityType.Windsock)
                {
                    InsertEntity(new AirfieldWindsock(e.Geometry.GetPosition()));
                }
                else
                {
                    InsertEntity(new AirfieldSpotEntity(e.Geometry.GetPosition(), type));
                }
            }
		}

		/// <summary>
		/// Builds the entity for the type passed to ActivateNew. properties is non-null only for
		/// types whose window was AirfieldEntityProperties, so only those cases read it. The casts
		/// rely on the input mode chosen in CreateEntityPropertiesWindow, whether polyline or a
		/// polygon or circle.
		/// </summary>
		private void Commit2DEntity(object sender, PositionsEventArgs e)
		{
			AirfieldDetail2DType type = (AirfieldDetail2DType)e.Properties[0];

			AirfieldEntityProperties properties = e.Properties[1] as AirfieldEntityProperties;
            AirfieldTrafficGuidanceProperties tgp = e.Properties[1] as AirfieldTrafficGuidanceProperties;

			switch (type)
			{
                case AirfieldDetail2DType.MainPerimeter:
					InsertEntity(AirfieldDetail2D.CreateMainPerimeter((MultiplePointsGeometry)e.Geometry));
					break;
                case AirfieldDetail2DType.SurfacedArea:
					InsertEntity(new AirfieldSurfaceDetail((MultiplePointsGeometry)e.Geometry, properties.SurfaceType));
                    break;
                case AirfieldDetail2DType.Building:
                    InsertEntity(new AirfieldBuilding((MultiplePointsGeometry)e.Geometry));
                    break;
                case AirfieldDetail2DType.SignalSquare:
                    InsertEntity(AirfieldDetail2D.CreateSignalSquare((MultiplePointsGeometry)e.Geometry));
                    break;
                case AirfieldDetail2DType.BorderedSurface:
                    InsertEntity(new AirfieldBorderedSurface((MultiplePointsGeometry)e.Geometry, properties.SurfaceType, properties.BorderType));
					break;
                case AirfieldDetail2DType.BorderLine:
                    InsertEntity(new AirfieldBorderLine((PolylineGeometry)e.Geometry, properties.BorderType));
					break;
                case AirfieldDetail2DType.LineLabel:
                    InsertEntity(new AirfieldLineLabel((PolylineGeometry)e.Geometry, properties.LineLabelType, properties.SelectedText));
                    // InsertEntity selects the new row, and this clears that selection again for
                    // labels and holds.
                    lvwEntities.SelectedItems.Clear();
					break;
                case AirfieldDetail2DType.Hold:
                    InsertEntity(new AirfieldHold((PolylineGeometry)e.Geometry, properties.HoldType, false, properties.SelectedText));
                    lvwEntities.SelectedItems.Clear();
					break;
                case AirfieldDetail2DType.TaxiwayCentreline:
                    InsertEntity(new AirfieldTaxiwayCentreline((PolylineGeometry)e.Geometry, properties.SelectedText));
                    // The taxiway entity is inserted first. Only a Yes answer goes on to the
                    // buffer dialog for a paved surface.
                    if (AskQuestion("Would you like to create a paved surface for this taxiway?"))
                        CreateSurfaceForPolyline((PolylineGeometry)e.Geometry, AirfieldSurfaceType.SolidAsphalt);
					break;
                case AirfieldDetail2DType.NoiseSensitiveArea:
                    InsertEntity(new AirfieldNoiseSensitiveArea((MultiplePointsGeometry)e.Geometry));
                    break;
                case AirfieldDetail2DType.TrafficGuidance:
                    InsertEntity(new AirfieldTrafficGuidance((PolylineGeometry)e.Geometry, tgp.Runways, tgp.Identifier, tgp.GuidanceType, tgp.TrafficLevels));
                    break;
			}
		}

        private bool AskQuestion(string question)
        {
            return (MessageBox.Show(this, question, "PelroZo", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
        }

		/// <summary>
		/// Opens the buffer dialog near the bottom-right of this form, inset by 10 mm. The dialog's
		/// previews are shown through the input layer and cleared whatever the result. A surface is
		/// inserted only on OK.
		/// </summary>
		private void CreateSurfaceForPolyline(PolylineGeometry polyline, AirfieldSurfaceType surface)
		{
            using (BufferPolylineWindow dialog = new BufferPolylineWindow(polyline, mapControl.Projection, 10, false))
            {
                dialog.Bounds = new Rectangle(
                Bounds.Right - dialog.Bounds.Width - (int)ScaledRendering.MM(10),
                Bounds.Bottom - dialog.Bounds.Height - (int)ScaledRendering.MM(10),
                dialog.Bounds.Width, dialog.Bounds.Height);

                dialog.PreviewGeometry += new EventHandler<PositionsEventArgs>(this.OnPreviewGeometry);
                DialogResult result = dialog.ShowDialog(this);
                inputLayer.PreviewGeometry = null;
                if (DialogResult.OK != result)
                    return;

                string polygonPath;
                InsertEntity(new AirfieldSurfaceDetail(dialog.CreatePolygon(out polygonPath), surface));
            }
        }

        private void OnPreviewGeometry(object sender, PositionsEventArgs e)
        {
            inputLayer.PreviewGeometry = e.Geometry;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFormatProvider CulureInfo { get; set; }
        #region Grid Data Handling

        /// <summary>
        /// Marks the data as changed and inserts the row before the first row with a higher
        /// MapLayer, which keeps the list in layer order and puts the new row after others of the
        /// same layer. Example: for layers [1, 1, 3], a layer 2 entity goes to index 2. The new row
        /// is then published and selected, and its index is returned.
        /// </summary>
        private int InsertEntity(Entity entity)
		{
            Changes = true;
			MappedEntityGridRow newRow = new MappedEntityGridRow(entity);

			for (int index = 0; index < lvwEntities.Items.Count; index++)
			{
				if (((MappedEntityGridRow)(lvwEntities.Items[index])).Entity.MapLayer > entity.MapLayer)
				{
                    lvwEntities.Items.Insert(index, newRow);
					UpdateMappedEntities();
					newRow.Selected = true;
					return index;
				}
			}

            lvwEntities.Items.Add(newRow);
			UpdateMappedEntities();
			newRow.Selected = true;
            return lvwEntities.Items.Count - 1;
        }

        /// <summary>
        /// Runs only while GetSelectedPolygonRow is non-null, because UpdateValidity enables the
        /// button only then. For a holed polygon, only the outer ring is previewed as a guide.
        /// </summary>
        private void buttonHole_Click(object sender, EventArgs e)
        {
            MappedEntityGridRow row = GetSelectedPolygonRow();

            MultiplePointsGeometry geometry = ((GeometryEntity)row.Entity).Geometry;
            HolyPolygonGeometry hp = geometry as HolyPolygonGeometry;
            if (hp != null)
            {
                EarthPosition[] firstPoly = hp.GetPolygons()[0];
                inputLayer.PreviewGeometry = new PolygonGeometry(firstPoly);
            }

            PolygonGeometry pg = geometry as PolygonGeometry;
            if (pg != null)
            {
                inputLayer.PreviewGeometry = pg;
            }

            lvwEntities.Tag = null;
            menuSnapVertex.PerformClick();
            inputLayer.ActivateNew(GeometryInputMode.Polygon, new object[] { row, geometry }, null, null, CommitHole);
        }

        /// <summary>
        /// Swaps the map's entity set. The previous array is removed, and a new one is added with
        /// the background and runways entities first, followed by every row's entity in list order.
        /// It must run after any change to the rows or to a row's Entity, or the map shows old
        /// data.
        /// </summary>
        private void UpdateMappedEntities()
        {
            if (mappedEntities != null)
                environment.MapData.RemoveEntitiesWithEvent(mappedEntities);

            List<Entity> mappedEntitiesList = new List<Entity>();
            mappedEntitiesList.Add(new BackgroundEntity(EarthPosition.PelroZo));
            mappedEntitiesList.Add(new RunwaysEntity(EarthPosition.PelroZo));
            foreach (MappedEntityGridRow row in lvwEntities.Items)
            {
                mappedEntitiesList.Add(row.Entity);
            }

            mappedEntities = mappedEntitiesList.ToArray();
            environment.MapData.AddEntitiesWithEvent(mappedEntities);
        }

        /// <summary>
        /// A snapshot of the entities in list order, which is layer order.
        /// </summary>
        public List<Entity> CreateEntities()
        {
            Entity[] entities = new Entity[lvwEntities.Items.Count];
            for (int index = 0; index < entities.Length; index ++)
                entities[index] = ((MappedEntityGridRow)lvwEntities.Items[index]).Entity;

            return new List<Entity>(entities);
        }

        /// <summary>
        /// The committed runways, minus the one being edited, plus the live preview if there is
        /// one. Map drawing and traffic guidance therefore see edits before they are committed.
        /// </summary>
        public List<Runway> CreateRunways()
        {
            List<Runway> result = new List<Runway>();
            foreach (Runway runway in runways)
            {
                if (runway != editingRunway)
                    result.Add(runway);
            }

            if (previewRunway != null)
                result.Add(previewRunway);

            return result;
        }
        #endregion

        #region Commit & Cancel
        /// <summary>
        /// Asks for confirmation for each main perimeter with 15 or fewer points. Any No answer
        /// returns without setting DialogResult, so the form stays open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            foreach (Entity ent in CreateEntities())
            {
                AirfieldDetail2D det2d = ent as AirfieldDetail2D;
                if (det2d != null)
                {
                    if (det2d.Type == AirfieldDetail2DType.MainPerimeter)
                    {
                        if (det2d.Geometry.GetPointsUnfiltered().Length <= 15)
                        {
                            if (!ShowWarningMessage("Are you sure you wish to commit this map with such a low-detail perimeter?"))
                                return;
                        }
                    }
                }
            }

            this.DialogResult = DialogResult.OK;
        }

        private void ShowErrorMessage(string message)
        {
            MessageBox.Show(this, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private bool ShowWarningMessage(string message)
        {
            return (MessageBox.Show(this, message, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes);
        }
		#endregion

        /// <summary>
        /// Toggles the draft view on the map controller. Clearing the selection removes the map
        /// highlight as well.
        /// </summary>
        private void btnDraft_Click(object sender, EventArgs e)
        {
            btnDraft.Checked = !btnDraft.Checked;
            mapController.Draft = btnDraft.Checked;
            lvwEntities.SelectedItems.Clear();
        }

		private void menuCreateGroundSurface_Click(object sender, EventArgs e)
		{
            CreateNewEntity2D(AirfieldDetail2DType.SurfacedArea);
		}

		private void menuCreateBuilding_Click(object sender, EventArgs e)
		{
			CreateNewEntity2D(AirfieldDetail2DType.Building);
		}

        private void btnRunways_Click(object sender, EventArgs e)
		{
			btnRunways.Checked = !btnRunways.Checked;
			mapController.ShowRunways = btnRunways.Checked;
		}

		private void menuCreateSignalSquare_Click(object sender, EventArgs e)
		{
			CreateNewEntity2D(AirfieldDetail2DType.SignalSquare);
		}

		private void menuCreateGroundSurfaceBorder_Click(object sender, EventArgs e)
		{
			CreateNewEntity2D(AirfieldDetail2DType.BorderedSurface);
		}

		private void sgEntities_SelectionChanged(object sender, EventArgs e)
		{
			UpdateValidity();
		}

		/// <summary>
		/// Walks backwards, so removing a row does not shift the indices still to be checked.
		/// </summary>
		private void buttonDeleteStep_Click(object sender, EventArgs e)
		{
			for (int index = lvwEntities.Items.Count - 1; index >= 0; index--)
			{
				if (lvwEntities.Items[index].Selected)
				{
					lvwEntities.Items.RemoveAt(index);
				}
			}
			UpdateMappedEntities();
			Changes = true;
			UpdateValidity();
		}

		/// <summary>
		/// The button caption shows the active snap mode. Each snap handler sets the mode on the
		/// input layer and the matching caption.
		/// </summary>
		private void menuSnapNone_Click(object sender, EventArgs e)
		{
			inputLayer.SnapMode = SnapMode.None;
			buttonSnap.Text = "None";
		}

		private void menuSnapVertex_Click(object sender, EventArgs e)
		{
			inputLayer.SnapMode = SnapMode.ExistingVertex;
			buttonSnap.Text = "Vertex";
		}

		private void menuSnapAngle10_Click(object sender, EventArgs e)
		{
			inputLayer.SnapMode = SnapMode.Angle10;
			buttonSnap.Text = "Angle 10";
		}

		private void menuCreateBorderLine_Click(object sender, EventArgs e)
		{
			CreateNewEntity2D(AirfieldDetail2DType.BorderLine);
		}

		private void menuCreateLineLabel_Click(object sender, EventArgs e)
		{
			CreateNewEntity2D(AirfieldDetail2DType.LineLabel);
		}

		private void menuPlaceWindsock_Click(object sender, EventArgs e)
		{
			CreateNewEntity1D(AirfieldSpotEntityType.Windsock);
		}

		private void menuPlaceYellowC_Click(object sender, EventArgs e)
		{
			CreateNewEntity1D(AirfieldSpotEntityType.YellowC);
		}

		private void menuPlaceFuelPump_Click(object sender, EventArgs e)
		{
			CreateNewEntity1D(AirfieldSpotEntityType.Fuel);
		}

		/// <summary>
		/// Double-click or Enter on a row edits a 2D entity by redrawing it, or a spot entity by
		/// placing it again. Other entity kinds do nothing.
		/// </summary>
		private void sgEntities_RowActivated(object sender, EventArgs e)
		{
            MappedEntityGridRow row = lvwEntities.SelectedItems[0] as MappedEntityGridRow;
            if (row != null)
            {
                if (row.Entity is AirfieldDetail2D)
                {
                    EditEntity2D(row);
                }
                else if (row.Entity is AirfieldSpotEntity)
                {
                    EditEntity1D(row);
                }
            }
        }

		/// <summary>
		/// Takes the position from a point editor and then the name from a text-only properties
		/// panel. Cancelling either dialog adds nothing.
		/// </summary>
		private void menuPlaceHelicopterLandingArea_Click(object sender, EventArgs e)
		{
			using (PointStepEditor pointStepEditor = new PointStepEditor())
			{
				if (pointStepEditor.ShowDialog(this) != DialogResult.OK)
					return;

				using (AirfieldEntityProperties properties = new AirfieldEntityProperties())
				{
                    properties.ArrangePanels(false, false, true, false, false);

					if (properties.ShowDialog(this) != DialogResult.OK)
						return;

					InsertEntity(AirfieldNamedSpotEntity.CreateHelicopterLandingArea(pointStepEditor.CreateObject().Point, properties.SelectedText));
				}
			}
		}

		private void menuCreateHold_Click(object sender, EventArgs e)
		{
			CreateNewEntity2D(AirfieldDetail2DType.Hold);
		}

		private void menuCreateTaxiway_Click(object sender, EventArgs e)
		{
			CreateNewEntity2D(AirfieldDetail2DType.TaxiwayCentreline);
        }

        /// <summary>
        /// Moves every selected entity by a fixed distance on a true heading of 145. Each row's
        /// Entity is assigned back to itself so that the row's setter runs again, and then the map
        /// is republished.
        /// </summary>
        private void buttonNudge_Click(object sender, EventArgs e)
        {
            double NUDGE_distance = 0.0005399568f;
            double NUDGE_heading = 145;

            foreach (object o in lvwEntities.SelectedItems)
            {
                MappedEntityGridRow row = o as MappedEntityGridRow; 
                if (row != null)
                {
                    ShiftEntity(row.Entity, NUDGE_distance, NUDGE_heading);
                    row.Entity = row.Entity;
                }
            }
            UpdateMappedEntities();
            Changes = true;
        }

        /// <summary>
        /// 2D shapes get new geometry of the same kind, and holed polygons keep their start
        /// indices. Geometry kinds not listed here are left unchanged. Spot entities have their
        /// position replaced directly.
        /// </summary>
        private void ShiftEntity(Entity entity, double distance, double heading)
        {
            AirfieldDetail2D shape = entity as AirfieldDetail2D;
            if (shape != null)
            {
                EarthPosition[] positions = ShiftPositions(shape.Geometry.GetPointsUnfiltered(), distance, heading);

                if (shape.Geometry is PolygonGeometry)
                    shape.SetNewGeometry(new PolygonGeometry(positions));
                else if (shape.Geometry is PolylineGeometry)
                    shape.SetNewGeometry(new PolylineGeometry(positions));
                else if (shape.Geometry is HolyPolygonGeometry)
                    shape.SetNewGeometry(new HolyPolygonGeometry(positions, ((HolyPolygonGeometry)shape.Geometry).StartIndices));
            }

            AirfieldSpotEntity spotEntity = entity as AirfieldSpotEntity;
            if (spotEntity != null)
            {
                spotEntity.Position = ShiftPositions(new EarthPosition[] { spotEntity.Position }, distance, heading)[0];
            }
        }

        /// <summary>
        /// Each position is moved separately along a great circle, so the result has the same
        /// length as the input.
        /// </summary>
        private EarthPosition[] ShiftPositions(EarthPosition[] positions, double distance, double heading)
        {
            EarthPosition[] result = new EarthPosition[positions.Length];

            for (int index = 0; index < positions.Length; index ++)
                result[index] = GreatCircle.CalculatePosition(positions[index], heading, distance);

            return result;
        }

        /// <summary>
        /// Flip Label applies only to a hold, so it is enabled only when exactly one hold row is
        /// selected.
        /// </summary>
        private void buttonTools_DropDownOpening(object sender, EventArgs e)
        {
            menuFlipLabel.Enabled = lvwEntities.SelectedItems.Count == 1 &&
                lvwEntities.SelectedItems[0] is MappedEntityGridRow &&
                ((MappedEntityGridRow)lvwEntities.SelectedItems[0]).Entity is AirfieldHold;
        }

        /// <summary>
        /// Holds are rebuilt rather than changed in place, with every field copied except
        /// FlipLabel, which is inverted.
        /// </summary>
        private void menuFlipLabel_Click(object sender, EventArgs e)
        {
            var row = (MappedEntityGridRow)lvwEntities.SelectedItems[0];
            var hold = (AirfieldHold)row.Entity;
            hold = new AirfieldHold((PolylineGeometry)hold.Geometry, hold.HoldType, !hold.FlipLabel, hold.Text);

            row.Entity = hold;
            UpdateMappedEntities();
        }

        /// <summary>
        /// The angle comes from the menu item's Tag, which callers set before PerformClick. Without
        /// it, the cast would fail.
        /// </summary>
        private void menuSnapAngleCustom_Click(object sender, EventArgs e)
        {
            double angle = (double)menuSnapAngleCustom.Tag;
            this.inputLayer.SnapAngleCustom = angle;
            this.inputLayer.SnapMode = SnapMode.AngleCustom;
            this.buttonSnap.Text = "Angle From " + FormattingOptions.Default.FormatAngle(angle);
        }

        private void menuSnapAngle45_Click(object sender, EventArgs e)
        {
            inputLayer.SnapMode = SnapMode.Angle45;
            buttonSnap.Text = "Angle 45";
        }

        private void menuCreateNoiseSensitiveArea_Click(object sender, EventArgs e)
        {
            CreateNewEntity2D(AirfieldDetail2DType.NoiseSensitiveArea);
        }

        private void menuPlaceBusiness_Click(object sender, EventArgs e)
        {
            CreateNewEntity1D(AirfieldSpotEntityType.Business);
        }
        #endregion

        #region Runways
        private void lvwRunways_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateValidity();
        }

        /// <summary>
        /// Removes only SelectedItems[0]; lvwRunways has MultiSelect off, so that is the whole
        /// selection.
        /// </summary>
        private void buttonDeleteRunway_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "Are you sure you wish to delete the selected runway(s)?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                lvwRunways.Items.Remove(lvwRunways.SelectedItems[0]);
                UpdateRunwaysCache();
                mapControl.InvalidateMap();
                Changes = true;
            }
        }

        /// <summary>
        /// Opens the runway editor near the form's bottom-right corner and follows its previews.
        /// Afterwards it unsubscribes, clears the preview and redraws. It returns the new runway on
        /// OK and null otherwise, and passing null opens an empty editor.
        /// </summary>
        private Runway ShowRunwayEditor(Runway runway)
        {
            RunwayEditor editor = new RunwayEditor(this.environment);
            editor.StartPosition = FormStartPosition.Manual;
            using (editor)
            {
                editor.Bounds = new Rectangle(
                    Bounds.Right - editor.Bounds.Width - (int)ScaledRendering.MM(10),
                    Bounds.Bottom - editor.Bounds.Height - (int)ScaledRendering.MM(10),
                    editor.Bounds.Width, editor.Bounds.Height);

                editor.PreviewChanged += new EventHandler(OnRunwayEditorPreviewChanged);

                if (runway != null)
                    editor.Populate(runway);

                DialogResult result = editor.ShowDialog(this);

                // Removing the handler here stops preview events from changing previewRunway after
                // the editor has closed.
                editor.PreviewChanged -= new EventHandler(OnRunwayEditorPreviewChanged);

                previewRunway = null;
                mapControl.InvalidateMap();

                if (result != DialogResult.OK)
                    return null;

                return editor.CreateObject();
            }
        }

        /// <summary>
        /// editingRunway is set only while the editor is open, so the map shows the preview in
        /// place of the original. A new runway object replaces the row's runway on OK.
        /// </summary>
        private void buttonEditRunway_Click(object sender, EventArgs e)
        {
            RunwayGridRow row = (RunwayGridRow)lvwRunways.SelectedItems[0];
            editingRunway = row.Runway;
            Runway newObject = ShowRunwayEditor(row.Runway);
            editingRunway = null;

            if (newObject != null)
            {
                row.Runway = newObject;
                UpdateRunwaysCache();
                Changes = true;
            }
        }

        /// <summary>
        /// Rebuilds the runways array from the rows in list order.
        /// </summary>
        private void UpdateRunwaysCache()
        {
            runways = new Runway[lvwRunways.Items.Count];
            for (int index = 0; index < runways.Length; index++)
                runways[index] = ((RunwayGridRow)lvwRunways.Items[index]).Runway;
        }

        /// <summary>
        /// Every preview change rebuilds the runway from the editor's current fields and redraws
        /// the map.
        /// </summary>
        private void OnRunwayEditorPreviewChanged(object sender, EventArgs e)
        {
            RunwayEditor editor = (RunwayEditor)sender;
            previewRunway = editor.CreateObject();
            mapControl.InvalidateMap();
        }

        private void lvwRunways_ItemActivate(object sender, EventArgs e)
        {
            if (buttonEditRunway.Enabled)
                buttonEditRunway.PerformClick();
        }

        private void buttonNewRunway_Click(object sender, EventArgs e)
        {
            Runway newObject = ShowRunwayEditor(null);
            if (newObject != null)
            {
                lvwRunways.Items.Add(new RunwayGridRow(newObject));

                UpdateRunwaysCache();
                mapControl.InvalidateMap();
                Changes = true;
            }
        }

        /// <summary>
        /// Runway input collects several points, which CreateRunwayFromDrawing reads by position.
        /// </summary>
        private void buttonDrawRunway_Click(object sender, EventArgs e)
        {
            lvwEntities.Tag = null;
            menuSnapNone.PerformClick();

            inputLayer.ActivateNew(GeometryInputMode.Runway, new object[] { lvwRunways }, null, null, CommitRunwayFromDrawing);
        }

        /// <summary>
        /// Names each displaced-threshold item after its runway end. The far-end item is hidden
        /// when the runway has no far identifier.
        /// </summary>
        private void buttonRedrawRunway_DropDownOpening(object sender, EventArgs e)
        {
            RunwayGridRow row = (RunwayGridRow)lvwRunways.SelectedItems[0];

            buttonRedrawD1.Text = "Displaced Threshold " + row.Runway.BaseIdentifier;
            buttonRedrawD2.Visible = row.Runway.FarIdentifier.Length != 0;
            buttonRedrawD2.Text = "Displaced Threshold " + row.Runway.FarIdentifier;
        }

        /// <summary>
        /// Handles both D1 and D2, and the sender chooses the base or the far end. The end's
        /// threshold is offered as the only snap point, so the drawn line can start from it.
        /// </summary>
        private void buttonRedrawD1_Click(object sender, EventArgs e)
        {
            RunwayGridRow row = (RunwayGridRow)lvwRunways.SelectedItems[0];

            lvwEntities.Tag = null;
            menuSnapNone.PerformClick();

            RunwayEnd end = sender == buttonRedrawD1 ? row.Runway.BaseEnd : row.Runway.FarEnd;
            inputLayer.ActivateNew(GeometryInputMode.RunwayRedraw, new object[] { end }, new EarthPosition[] { end.ThresholdPosition }, null, CommitRunwayDisplacedThreshold);
        }

        private void btnRedrawRunway_Click(object sender, EventArgs e)
        {
            RunwayGridRow row = (RunwayGridRow)lvwRunways.SelectedItems[0];

            lvwEntities.Tag = null;
            menuSnapNone.PerformClick();
            inputLayer.ActivateNew(GeometryInputMode.RunwayRedraw, new object[] { row.Runway }, null, null, CommitRedrawRunway);
        }

        private void CommitRunwayDisplacedThreshold(object sender, PositionsEventArgs e)
        {
            RedrawRunwayDisplacedThreshold((RunwayEnd)e.Properties[0], ((PolylineGeometry)e.Geometry).Points);
        }

        /// <summary>
        /// Requires exactly two points. The great-circle distance is multiplied by 1852 to give
        /// metres. Example: 0.1 becomes 185.2 m.
        /// </summary>
        private void RedrawRunwayDisplacedThreshold(RunwayEnd end, EarthPosition[] points)
        {
            if (points.Length != 2)
                throw new NotSupportedException();

            double length = GreatCircle.CalculateDistance(points[0], points[1]) * 1852.0;
            end.ThresholdDisplacementMetres = (float)length;

            mapControl.InvalidateMap();
            Changes = true;
        }

        private void CommitRedrawRunway(object sender, PositionsEventArgs e)
        {
            RedrawRunway((Runway)e.Properties[0], ((PolylineGeometry)e.Geometry).Points);
        }

        /// <summary>
        /// Requires exactly two points. If the new heading is within 90° of the runway's estimated
        /// base bearing, the first point becomes the base threshold; otherwise the ends are
        /// swapped. Example: an old bearing of 90 and a new heading of 265 are not close, so
        /// positions[1] becomes the base. A NaN estimate aborts without changes.
        /// </summary>
        private void RedrawRunway(Runway runway, EarthPosition[] positions)
        {
            if (positions.Length != 2)
                throw new NotSupportedException();

            double newRunwayTrueHeading = GreatCircle.CalculateHeading(positions[0], positions[1]);

            double oldRunwayTrueHeading = runway.EstimateBaseTrueBearing(airfield.Position);

            if (double.IsNaN(oldRunwayTrueHeading))
                return;

            if (BearingUtilities.AreAnglesClose(newRunwayTrueHeading, oldRunwayTrueHeading, 90))
            {
                runway.BaseThresholdPosition = positions[0];
                runway.FarThresholdPosition = positions[1];
            }
            else
            {
                runway.BaseThresholdPosition = positions[1];
                runway.FarThresholdPosition = positions[0];
            }

            runway.Accuracy = RunwayAccuracy.Estimated;
            mapControl.InvalidateMap();
            Changes = true;
        }

        private void CommitRunwayFromDrawing(object sender, PositionsEventArgs e)
        {
            CreateRunwayFromDrawing(((PolylineGeometry)e.Geometry).Points);
        }

        /// <summary>
        /// positions[0] and positions[1] are the thresholds, and positions[2] sets the width as
        /// twice its cross-track distance. Optional positions[3] and positions[4] each set the
        /// displacement of whichever end is nearer. The surface type is copied from the first
        /// listed runway, or is concrete when there is none. The result is then opened in the
        /// editor for confirmation.
        /// </summary>
        private void CreateRunwayFromDrawing(EarthPosition[] positions)
        {
            double runwayTrueHeading = GreatCircle.CalculateHeading(positions[0], positions[1]);
            // The length is rounded down to whole metres, while the width and displacements below
            // are rounded to the nearest metre.
            double length = Math.Floor(GreatCircle.CalculateDistance(positions[0], positions[1]) * 1852.0);
            double width = Math.Round(Math.Abs(GreatCircle.CalculateCrossTrackError(positions[0], positions[1], positions[2]) * 2.0 * 1852));
            RunwaySurfaceType surfaceType = lvwRunways.Items.Count > 0 ? ((RunwayGridRow)lvwRunways.Items[0]).Runway.SurfaceType : RunwaySurfaceType.Concrete;

            Runway newRunway = new Runway((float)length, (float)width, surfaceType);
            newRunway.Accuracy = RunwayAccuracy.Estimated;
            newRunway.BaseIdentifier = GuessRunwayIdentifier(runwayTrueHeading);
            newRunway.BaseThresholdPosition = positions[0];
            newRunway.FarIdentifier = GuessRunwayIdentifier(runwayTrueHeading + 180);
            newRunway.FarThresholdPosition = positions[1];

            if (positions.Length >= 4)
            {
                RunwayEnd end = GreatCircle.CalculateDistance(positions[0], positions[3]) < GreatCircle.CalculateDistance(positions[1], positions[3]) ? newRunway.BaseEnd : newRunway.FarEnd;
                double displacement = Math.Round(GreatCircle.CalculateDistance(end.ThresholdPosition, positions[3]) * 1852.0);

                end.ThresholdDisplacementMetres = (float)displacement;
            }

            if (positions.Length >= 5)
            {
                RunwayEnd end = GreatCircle.CalculateDistance(positions[0], positions[4]) < GreatCircle.CalculateDistance(positions[1], positions[4]) ? newRunway.BaseEnd : newRunway.FarEnd;
                double displacement = Math.Round(GreatCircle.CalculateDistance(end.ThresholdPosition, positions[4]) * 1852.0);

                end.ThresholdDisplacementMetres = (float)displacement;
            }

            Runway newObject = ShowRunwayEditor(newRunway);
            if (newObject != null)
            {
                lvwRunways.Items.Add(new RunwayGridRow(newObject));

                UpdateRunwaysCache();
                mapControl.InvalidateMap();
                Changes = true;
            }
        }

        /// <summary>
        /// Normalises the bearing, divides it by 10 and rounds, turning 0 into 36. Math.Round
        /// rounds halves to even. Examples: 87 gives "09", 3 gives "36", 265 gives "26", and the
        /// reverse, 85, gives "08".
        /// </summary>
        private string GuessRunwayIdentifier(double trueBearing)
        {
            trueBearing = BearingUtilities.Normalize(trueBearing);
            trueBearing = Math.Round(trueBearing / 10);
            if (trueBearing == 0)
                trueBearing = 36;

            return trueBearing.ToString("00");
        }
        #endregion

        /// <summary>
        /// KeyPreview lets the form see these characters before the map does. Digits 1 to 4 set
        /// fixed scales, and 'd' and 'r' toggle draft mode and runways.
        /// </summary>
        private void AirfieldMapper_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '1') mapControl.Projection.Scale = 2500;
            else if (e.KeyChar == '2') mapControl.Projection.Scale = 5000;
            else if (e.KeyChar == '3') mapControl.Projection.Scale = 10000;
            else if (e.KeyChar == '4') mapControl.Projection.Scale = 25000;
            else if (e.KeyChar == 'd' && btnDraft.Enabled) btnDraft.PerformClick();
            else if (e.KeyChar == 'r' && btnRunways.Enabled) btnRunways.PerformClick();
        }

        /// <summary>
        /// Shows or hides the entities on the map through the controller.
        /// </summary>
        private void buttonEntities_Click(object sender, EventArgs e)
        {
            buttonEntities.Checked = !buttonEntities.Checked;
            mapController.ShowEntities = buttonEntities.Checked;
        }

        private void menuCreateTrafficGuidance_Click(object sender, EventArgs e)
        {
            CreateNewEntity2D(AirfieldDetail2DType.TrafficGuidance);
        }

        /// <summary>
        /// Input is started without properties or snap points. The drawn polygon then becomes the
        /// new coverage area.
        /// </summary>
        private void menuBackgroundRedrawCoverageArea_Click(object sender, EventArgs e)
        {
            this.inputLayer.ActivateNew(GeometryInputMode.Polygon, null, null, null, this.CommitNewCoverageArea);
        }

        /// <summary>
        /// Any multi-point geometry is reduced to its points for the region, and the imagery level
        /// is then chosen again for the new area.
        /// </summary>
        private void CommitNewCoverageArea(object sender, PositionsEventArgs e)
        {
            defaultClippingRegion = new SphereRegion(((MultiplePointsGeometry)e.Geometry).GetPointsUnfiltered());

            GetBestMapForArea();
        }

        /// <summary>
        /// Builds the URL with six-decimal invariant-culture coordinates and opens it through the
        /// shell. Example: latitude 51.5 and longitude −0.12 give ll=51.500000,-0.120000.
        /// </summary>
        private void menuViewInGoogleMaps_Click(object sender, EventArgs e)
        {
            string url = @"http://maps.google.com/?t=k&z=17&ll=";

            url += airfield.Position.LatitudeInDegrees.ToString("f6", CultureInfo.InvariantCulture);
            url += ",";
            url += airfield.Position.LongitudeInDegrees.ToString("f6", CultureInfo.InvariantCulture);

            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }
    }
}
