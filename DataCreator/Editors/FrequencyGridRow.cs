/*
 * Shows one radio station as a list view row, with its designation in the first column and its
 * callsign and formatted frequency as subitems. The row keeps the station it was built from and
 * rebuilds its columns whenever that station is replaced through the property.
 */
using System.Windows.Forms;


namespace DataCreator.Editors
{
	// -------------------------------------------------------------------------
	/// <summary>
	/// A grid view row containing information about a radio station.
	/// </summary>
	internal class FrequencyGridRow : ListViewItem
	{
		#region Fields

		private Garvelix.Aviation.RadioStation frequency;

		#endregion

		#region Construction & Destruction

		// ---------------------------------------------------------------------
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="frequency"></param>
		public FrequencyGridRow(Garvelix.Aviation.RadioStation frequency)
		{
			this.frequency = frequency;

			CreateSubitems();
		}

		#endregion

		#region Public Properties

		// ---------------------------------------------------------------------
		/// <summary>
		/// The radio station.
		/// </summary>
		public Garvelix.Aviation.RadioStation Frequency
		{
			get { return frequency; }
			set
			{
				frequency = value;
				CreateSubitems();
			}
		}

		#endregion

		#region Private Functions

		// ---------------------------------------------------------------------
		private void CreateSubitems()
		{
			// Clearing first means that assigning a new station replaces the old columns instead
			// of adding more after them.
			SubItems.Clear();

			Text = frequency.Designation;
			SubItems.Add(frequency.Callsign);
			SubItems.Add(Garvelix.Aviation.RadioService.FormatFrequency(frequency.FrequencyMhz, false));
		}

		#endregion
	}
}
