/*
 * Edits one radio aid in a dialog: the constructor fills the type list, Populate copies an
 * existing aid into the fields, and ReadRadioAid checks frequency, then position, before building
 * a new aid. CreateObject and the OK handler both go through ReadRadioAid; on failure OK passes
 * the failed field to EditorFields.ShowUnreadable and leaves the dialog open.
 */
using System;
using System.Windows.Forms;
using Garvelix.Aviation;
using Garvelix.Mapping;

namespace DataCreator.Editors
{
	// -------------------------------------------------------------------------
	/// <summary>
	/// Edits one radio navigation aid: location, identifier, type, frequency and position.
	/// </summary>
	partial class RadioAidEditor : Form
	{
		public RadioAidEditor()
		{
			InitializeComponent();

			LevelFields.FillEnum(comboType, typeof(RadioAidType));
			comboType.SelectedItem = RadioAidType.Vor;
		}

		public void Populate(RadioAid radioAid)
		{
			textLocation.Text = radioAid.Location;
			textIdentifier.Text = radioAid.Identifier;
			comboType.SelectedItem = radioAid.Type;
			textFrequency.Value = radioAid.Frequency;
			textPosition.Text = EditorFields.FormatPosition(radioAid.Position);
		}

		/// <summary>
		/// A new radio aid built from the fields; null while a field cannot be read.
		/// </summary>
		public RadioAid CreateObject()
		{
			return ReadRadioAid(out Control field, out string fieldName);
		}

		private RadioAid ReadRadioAid(out Control field, out string fieldName)
		{
			field = null;
			fieldName = null;

			// A NaN frequency counts as unreadable. Frequency is checked before position, so when
			// both are bad, the frequency is the one reported.
			if (double.IsNaN(textFrequency.Value))
			{
				field = textFrequency;
				fieldName = "Frequency";
				return null;
			}
			if (!EditorFields.TryReadPosition(textPosition, true, out EarthPosition position))
			{
				field = textPosition;
				fieldName = "Position";
				return null;
			}

			// Location and identifier are only trimmed, never checked, so empty ones are accepted.
			RadioAid radioAid = new RadioAid(textLocation.Text.Trim(), textIdentifier.Text.Trim(), position);
			radioAid.Type = (RadioAidType)comboType.SelectedItem;
			radioAid.Frequency = textFrequency.Value;
			return radioAid;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (ReadRadioAid(out Control field, out string fieldName) == null)
			{
				EditorFields.ShowUnreadable(this, field, fieldName);
				return;
			}
			DialogResult = DialogResult.OK;
		}
	}
}
