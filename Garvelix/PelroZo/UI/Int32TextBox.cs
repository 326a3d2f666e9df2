using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Garvelix.PelroZo.UI
{
	/// <summary>
	/// Int32.MinValue stands for empty or unparseable text, so that number itself can never be
	/// entered or shown.
	/// </summary>
	internal class Int32TextBox : InputTextBox
	{
		public Int32TextBox()
		{
		}

		/// <summary>
		/// Gets or sets the integer value in the text box.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Int32 Value
		{
			get
			{
				Int32 result;
				if(TryParseInt(this.Text, out result))
				{
					return result;
				}
				return Int32.MinValue;
			}
			set
			{
				if(value == Int32.MinValue)
				{
					this.Text = String.Empty;
					return;
				}
				this.Text = value.ToString();
			}
		}

		/// <summary>
		/// Evaluates the validity of the data in the text box.
		/// </summary>
		protected override void EvaluateValidity()
		{
			if(this.Required)
			{
				this.Valid = (this.Value != Int32.MinValue);
				return;
			}
			// When not required, empty text is valid but any other unparseable text is not.
			this.Valid = (this.Text.Length == 0 || this.Value != Int32.MinValue);
		}
	}
}
