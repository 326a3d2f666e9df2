using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Garvelix.PelroZo.UI
{
	/// <summary>
	/// Text box that holds a double value.
	/// </summary>
	internal class DoubleTextBox : InputTextBox
	{
		/// <summary>
		/// Format string passed to ToString; null gives the default format.
		/// </summary>
		private string formatter;

		public DoubleTextBox()
		{
		}

		/// <summary>
		/// Gets or sets the double value in the text box.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Double Value
		{
			get
			{
				Double result;
				if(TryParseDouble(this.Text, out result))
				{
					return result;
				}
				// NaN means empty or unparseable text; setting NaN clears the box.
				return Double.NaN;
			}
			set
			{
				if(Double.IsNaN(value))
				{
					this.Text = String.Empty;
					return;
				}
				this.Text = value.ToString(Formatter);
			}
		}

		/// <summary>
		/// Gets or sets the formatting that will be used when displaying the textbox contents.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Formatter
		{
			get
			{
				return formatter;
			}
			set
			{
				formatter = value;
				// Re-assigning the value re-renders the current text in the new format. If the
				// text is unparseable it is cleared instead.
				Value = Value;
			}
		}

		/// <summary>
		/// Evaluates the validity of the data in the text box.
		/// </summary>
		protected override void EvaluateValidity()
		{
			if(this.Required)
			{
				this.Valid = !Double.IsNaN(this.Value);
				return;
			}
			this.Valid = (this.Text.Length == 0 || !Double.IsNaN(this.Value));
		}
	}
}
