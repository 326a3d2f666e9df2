/*
 * Shows one runway as a list view row with identifier, size, surface type and notes columns. The
 * row turns red when either threshold position is unknown, so runways with missing positions stand
 * out. Assigning a new runway through the property rebuilds all columns and the colour.
 */
namespace DataCreator.Editors
{
	// -------------------------------------------------------------------------
	/// <summary>
	/// A grid view row containing information about a runway.
	/// </summary>
	internal class RunwayGridRow : System.Windows.Forms.ListViewItem
	{
		#region Fields
		private Garvelix.Aviation.Runway runway;
		#endregion

		#region Construction & Destruction
		// ---------------------------------------------------------------------
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="runway"></param>
		public RunwayGridRow(Garvelix.Aviation.Runway runway)
		{
			this.runway = runway;
			CreateSubitems();
		}
		#endregion

		#region Public Properties
		// ---------------------------------------------------------------------
		/// <summary>
		/// The runway.
		/// </summary>
		public Garvelix.Aviation.Runway Runway
		{
			get { return runway; }
			set
			{
				runway = value;
				CreateSubitems();
			}
		}
		#endregion

		#region Private Functions
		// ---------------------------------------------------------------------
		private void CreateSubitems()
		{
			SubItems.Clear();
			
			Text = runway.Identifier;
			// With a width, the size reads as length x width, for example 800 x 30; without one,
			// only the length appears, such as 800.
			SubItems.Add( runway.HasWidth ? runway.Length.ToString() + " x " + runway.Width.ToString() : runway.Length.ToString() );
			SubItems.Add(runway.SurfaceType.ToString());
			SubItems.Add(runway.Notes);
			
			if ( runway.BaseThresholdPosition == Garvelix.Mapping.EarthPosition.Unknown 
				|| runway.FarThresholdPosition == Garvelix.Mapping.EarthPosition.Unknown )
			{
				ForeColor = System.Drawing.Color.Red;
			}
			else
			{
				// The colour is reset here because a reassigned row that was red would otherwise
				// stay red once both thresholds are known.
				ForeColor = System.Drawing.SystemColors.WindowText;
			}
		}
		#endregion
	}
}
