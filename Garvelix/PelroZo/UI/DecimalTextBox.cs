using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Garvelix.PelroZo.UI
{
	/// <summary>
	/// Text box that holds a decimal value.
	/// </summary>
	internal class DecimalTextBox : InputTextBox
	{
		/// <summary>
		/// Format string passed to ToString; null gives the default format.
		/// </summary>
		private string formatter;

		public DecimalTextBox()
		{
		}

		/// <summary>
		/// Gets or sets the decimal value in the text box.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Decimal Value
		{
			get
			{
				Decimal result;
				if(Decimal.TryParse(this.Text, out result))
				{
					return result;
				}
				// Decimal.MinValue stands for empty or unparseable text, so that value itself can
				// never be shown.
				return Decimal.MinValue;
			}
			set
			{
				if(value == Decimal.MinValue)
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
				this.Valid = (this.Value != Decimal.MinValue);
				return;
			}
			this.Valid = (this.Text.Length == 0 || this.Value != Decimal.MinValue);
		}
	}
}
