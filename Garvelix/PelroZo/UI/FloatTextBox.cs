using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Garvelix.PelroZo.UI
{
	/// <summary>
	/// Text box that holds a float value.
	/// </summary>
	internal class FloatTextBox : InputTextBox
	{
		/// <summary>
		/// Format string passed to ToString; null gives the default format.
		/// </summary>
		private string formatter;

		public FloatTextBox()
		{
		}

		/// <summary>
		/// Gets or sets the float value in the text box.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public float Value
		{
			get
			{
				float result;
				if(TryParseFloat(this.Text, out result))
				{
					return result;
				}
				// NaN means empty or unparseable text; setting NaN clears the box.
				return float.NaN;
			}
			set
			{
				if(float.IsNaN(value))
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
				this.Valid = !float.IsNaN(this.Value);
				return;
			}
			this.Valid = (this.Text.Length == 0 || !float.IsNaN(this.Value));
		}
	}
}
