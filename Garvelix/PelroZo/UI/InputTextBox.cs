using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Garvelix.PelroZo.Drawing;

namespace Garvelix.PelroZo.UI
{
	/// <summary>
	/// Base class for all input text boxes.
	/// </summary>
	internal class InputTextBox : TextBox
	{
		private bool required;
		private bool valid = true;

		public event EventHandler ProcessValue;

		public InputTextBox()
		{
			// Evaluate the validity of the data in the text box
			this.EvaluateValidity();
		}

		/// <summary>
		/// The parse helpers use the current culture, so the decimal separator the user must type
		/// depends on their locale.
		/// </summary>
		protected static bool TryParseDouble(string input, out double result)
		{
			return Double.TryParse(input, out result);
		}
		protected static bool TryParseFloat(string input, out float result)
		{
			return float.TryParse(input, out result);
		}

		public static bool TryParseInt(string text, out int result)
		{
			return int.TryParse(text, out result);
		}



		/// <summary>
		/// Hide this to avoid unnecessary serialized state.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
			}
		}

		/// <summary>
		/// Hide this to avoid unnecessary serialized state.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
			}
		}

		/// <summary>
		/// Sets whether this textbox contains required content.
		/// </summary>
		[DefaultValue(false)]
		public bool Required
		{
			get
			{
				return this.required;
			}
			set
			{
				if(value != this.required)
				{
					this.required = value;
					this.EvaluateValidity();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the data in the text box is valid.
		/// </summary>
		protected bool Valid
		{
			get
			{
				return valid;
			}
			set
			{
				if(valid != value)
				{
					valid = value;
					// The background is only changed when validity actually flips, so a BackColor
					// set elsewhere stays until the next change.
					if(!this.Valid)
					{
						this.BackColor = ColorUtility.InterpolateColors(SystemColors.Window, Color.Red, 0.1f);
					}
					else
					{
						this.BackColor = SystemColors.Window;
					}
				}
			}
		}

		/// <summary>
		/// Evaluates the validity of the data in the text box.
		/// Derived classes override this.
		/// </summary>
		protected virtual void EvaluateValidity()
		{
		}

		/// <summary>
		/// Called when the content of the text box is updated.
		/// </summary>
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);

			// Evaluate the validity of the data in the text box
			this.EvaluateValidity();
		}

		#region Events

		/// <summary>
		/// Raises the ProcessValue event.
		/// </summary>
		protected virtual void OnProcessValue(EventArgs e)
		{
			if(this.ProcessValue != null)
				this.ProcessValue(this, e);
		}

		/// <summary>
		/// Raises the OnKeyDown event.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			// Are we processing 'return'
			if(e.KeyCode == Keys.Enter)
			{
				// Marking Enter as handled here, with the carriage return handled in OnKeyPress,
				// is what raises ProcessValue.
				e.Handled = true;
			}

		}

		/// <summary>
		/// Raises the OnKeyPress event.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);

			// Are we processing 'return'?
			if(e.KeyChar == '\r')
			{
				e.Handled = true;
				this.OnProcessValue(e);
			}
		}

		/// <summary>
		/// Raises the GotFocus event.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
		}

		/// <summary>
		/// Raises the LostFocus event and processes the value.
		/// </summary>
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			// ProcessValue fires on every focus loss, even when the text has not changed.
			this.OnProcessValue(e);
		}


		#endregion
	}
}
