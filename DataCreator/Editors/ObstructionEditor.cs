using System;
using System.Windows.Forms;
using Garvelix.Aviation;
using Garvelix.Mapping;

namespace DataCreator.Editors
{
	// -------------------------------------------------------------------------
	/// <summary>
	/// Edits one obstruction: position, type, altitude and height in feet and lighting. It is not
	/// connected to the next obstruction: DataLoader refuses a file that holds a linked one.
	/// </summary>
	partial class ObstructionEditor : Form
	{
		public ObstructionEditor()
		{
			InitializeComponent();

			LevelFields.FillEnum(comboType, typeof(ObstructionType));
			LevelFields.FillEnum(comboLit, typeof(ObstructionLit));
			comboType.SelectedItem = ObstructionType.Unspecified;
			comboLit.SelectedItem = ObstructionLit.Unlit;
		}

		public void Populate(Obstruction obstruction)
		{
			textPosition.Text = EditorFields.FormatPosition(obstruction.Position);
			comboType.SelectedItem = obstruction.Type;
			textAltitude.Value = obstruction.AltitudeFeet;
			textHeight.Value = obstruction.HeightFeet;
			comboLit.SelectedItem = obstruction.Lit;
		}

		/// <summary>
		/// A new obstruction built from the fields; null while a field cannot be read.
		/// </summary>
		public Obstruction CreateObject()
		{
			return ReadObstruction(out Control field, out string fieldName);
		}

		private Obstruction ReadObstruction(out Control field, out string fieldName)
		{
			field = null;
			fieldName = null;

			if (!EditorFields.TryReadPosition(textPosition, true, out EarthPosition position))
			{
				field = textPosition;
				fieldName = "Position";
				return null;
			}
			// Int32TextBox gives Int32.MinValue for text it cannot read.
			if (textAltitude.Value == int.MinValue)
			{
				field = textAltitude;
				fieldName = "Altitude";
				return null;
			}
			if (textHeight.Value == int.MinValue)
			{
				field = textHeight;
				fieldName = "Height";
				return null;
			}

			return new Obstruction(position, (ObstructionType)comboType.SelectedItem, textAltitude.Value, textHeight.Value, false, (ObstructionLit)comboLit.SelectedItem);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (ReadObstruction(out Control field, out string fieldName) == null)
			{
				EditorFields.ShowUnreadable(this, field, fieldName);
				return;
			}
			DialogResult = DialogResult.OK;
		}
	}
}
