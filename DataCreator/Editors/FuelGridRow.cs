/*
 * Shows one airfield fuel entry as a list view row, with the fuel type's text in the first column
 * and its comments in the second. The row holds the fuel it was built from, and assigning a new
 * one through the property rebuilds both columns.
 */
using System;

namespace DataCreator.Editors
{
	// -------------------------------------------------------------------------
	/// <summary>
	/// A grid view row containing aviation fuel information.
	/// </summary>
	internal class FuelGridRow : System.Windows.Forms.ListViewItem
	{
		#region Fields
		private Garvelix.Aviation.AirfieldFuel fuel;
		#endregion

		#region Construction & Destruction
		// ---------------------------------------------------------------------
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="fuel"></param>
		public FuelGridRow(Garvelix.Aviation.AirfieldFuel fuel) 
		{
			this.fuel = fuel;
			CreateSubitems();
		}
		#endregion

		#region Public Properties
		// ---------------------------------------------------------------------
		/// <summary>
		/// The fuel.
		/// </summary>
		public Garvelix.Aviation.AirfieldFuel Fuel
		{
			get { return fuel; }
			set
			{
				fuel = value;
				CreateSubitems();
			}
		}
		#endregion

		#region Private Functions
		// ---------------------------------------------------------------------
		private void CreateSubitems()
		{
			// Rebuilding from scratch keeps the row at two columns however often the fuel is
			// replaced.
			SubItems.Clear();

			Text = fuel.Type.ToString();
			SubItems.Add(fuel.Comments);
		}
		#endregion
	}
}
