using System;
using System.ComponentModel;
using System.Windows.Forms;

using Garvelix.Aviation;

namespace Garvelix.PelroZo.UI
{
	/// <summary>
	/// Text box that holds a distance.
	/// </summary>
	internal class DistanceTextBox : InputTextBox
	{
		public DistanceTextBox()
		{
			// Four characters limit what FormatDistance output can fit; a longer formatted value
			// would be cut off.
			this.MaxLength = 4; // Allow for 4 distance digits
		}

		/// <summary>
		/// Gets or sets the distance in the text box.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Double Distance
		{
			get
			{
				return FormattingOptions.Default.ConvertDistanceBack(Text);
			}
			set
			{
				this.Text = FormattingOptions.Default.FormatDistance(value, false);
			}
		}

		/// <summary>
		/// Evaluates the validity of the data in the text box.
		/// </summary>
		protected override void EvaluateValidity()
		{
			if(this.Required)
			{
				// A NaN from ConvertDistanceBack is treated as unparseable text.
				this.Valid = !Double.IsNaN(this.Distance);
				return;
			}
			this.Valid = (this.Text.Length == 0 || !Double.IsNaN(this.Distance));
		}
	}
}
