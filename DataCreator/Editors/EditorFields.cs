using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Garvelix.Mapping;
using Garvelix.PelroZo.Validation;

namespace DataCreator.Editors
{
	// -------------------------------------------------------------------------
	/// <summary>
	/// What the item editors share: positions typed into a text box, the refusal of a field that
	/// cannot be read, and the display of validation messages.
	/// </summary>
	internal static class EditorFields
	{
		// ---------------------------------------------------------------------
		/// <summary>
		/// A position as "latitude, longitude" in decimal degrees, the form read back exactly by
		/// EarthPosition.ParseForgiving; empty for an unknown position.
		/// </summary>
		public static string FormatPosition(EarthPosition position)
		{
			if (position == EarthPosition.Unknown)
				return string.Empty;
			return position.LatitudeInDegrees.ToString("R", CultureInfo.InvariantCulture) + ", " + position.LongitudeInDegrees.ToString("R", CultureInfo.InvariantCulture);
		}

		// ---------------------------------------------------------------------
		/// <summary>
		/// Reads a position typed as decimal degrees ("50.95, -1.35") or degrees, minutes and
		/// seconds ("N505700 W0012100"). An empty box gives Unknown unless the field is required.
		/// </summary>
		public static bool TryReadPosition(TextBox box, bool required, out EarthPosition position)
		{
			string text = box.Text.Trim();
			if (text.Length == 0)
			{
				position = EarthPosition.Unknown;
				return !required;
			}
			position = EarthPosition.ParseForgiving(text);
			return position != EarthPosition.Unknown;
		}

		// ---------------------------------------------------------------------
		/// <summary>
		/// Tells the user which field cannot be read and puts the focus on it.
		/// </summary>
		public static void ShowUnreadable(IWin32Window owner, Control field, string fieldName)
		{
			MessageBox.Show(owner, "The field \"" + fieldName + "\" cannot be read. Please correct it.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			field.Focus();
		}

		// ---------------------------------------------------------------------
		/// <summary>
		/// Shows the validation messages, if any. Returns false when there is an error, so the
		/// dialog stays open; warnings alone are shown and accepted.
		/// </summary>
		public static bool ShowValidation(IWin32Window owner, List<SopMessage> messages)
		{
			if (messages.Count == 0)
				return true;

			bool hasErrors = false;
			StringBuilder text = new StringBuilder();
			foreach (SopMessage message in messages)
			{
				if (message.Type == SopMessageType.Error)
					hasErrors = true;
				text.AppendLine(message.Type.ToString() + ": " + message.Message);
				// The resolution says how to put the finding right; a file-level finding has none.
				if (!string.IsNullOrEmpty(message.Resolution))
					text.AppendLine("    " + message.Resolution);
			}

			if (hasErrors)
			{
				text.AppendLine();
				text.Append("Please correct the errors before continuing.");
				MessageBox.Show(owner, text.ToString(), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			MessageBox.Show(owner, text.ToString(), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return true;
		}
	}
}
