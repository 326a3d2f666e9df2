/*
 * Turns a dialog's runway fields into a new Runway and back. Populate copies a runway into the
 * boxes, and ReadRunway checks them in a fixed order and builds the runway, or returns the first
 * field it cannot read. The preview path, CreateObject and the OK button all go through that one
 * reader. The populating flag is the only state they share: it mutes OnFieldChanged while Populate
 * fills the boxes, and Populate then calls it once itself.
 */
using System;
using System.Windows.Forms;
using Garvelix.Aviation;
using Garvelix.Mapping;

namespace DataCreator.Editors
{
	// -------------------------------------------------------------------------
	/// <summary>
	/// Edits one runway: its identifiers, size, surface, accuracy, notes and both thresholds.
	/// PreviewChanged is raised whenever the fields change and can all be read, so that an owner
	/// (the airfield mapper) can draw the runway as it is being edited.
	/// </summary>
	partial class RunwayEditor : Form
	{
		private ApplicationEnvironment environment;
		/// <summary>
		/// True only inside Populate, between its first and last assignments. While it is set,
		/// OnFieldChanged returns at once, so boxes filled one at a time give no preview of a
		/// half-copied runway.
		/// </summary>
		private bool populating;

		public event EventHandler PreviewChanged;

		public RunwayEditor(ApplicationEnvironment environment)
		{
			this.environment = environment;

			InitializeComponent();

			LevelFields.FillEnum(comboSurface, typeof(RunwaySurfaceType));
			LevelFields.FillEnum(comboAccuracy, typeof(RunwayAccuracy));
			// Defaults for a new runway; Populate overwrites both.
			comboSurface.SelectedItem = RunwaySurfaceType.Concrete;
			comboAccuracy.SelectedItem = RunwayAccuracy.Unspecified;
		}

		public void Populate(Runway runway)
		{
			populating = true;

			textBaseIdentifier.Text = runway.BaseIdentifier;
			textFarIdentifier.Text = runway.FarIdentifier;
			textLength.Value = runway.Length;
			// An unknown width (0) is shown as an empty box.
			textWidth.Value = runway.HasWidth ? runway.Width : float.NaN;
			comboSurface.SelectedItem = runway.SurfaceType;
			comboAccuracy.SelectedItem = runway.Accuracy;
			textNotes.Text = runway.Notes;
			textBaseThreshold.Text = EditorFields.FormatPosition(runway.BaseThresholdPosition);
			textBaseDisplacement.Value = runway.BaseEnd.ThresholdDisplacementMetres;
			textFarThreshold.Text = EditorFields.FormatPosition(runway.FarThresholdPosition);
			textFarDisplacement.Value = runway.FarEnd.ThresholdDisplacementMetres;

			// Cleared before the final call, which would otherwise do nothing; that one call
			// stands in for all the changes made above.
			populating = false;
			OnFieldChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// A new runway built from the fields; null while a field cannot be read.
		/// </summary>
		public Runway CreateObject()
		{
			return ReadRunway(out Control field, out string fieldName);
		}

		/// <summary>
		/// Stops at the first field that fails and returns null with that control and a display
		/// name in the out values; both are null on success. The far identifier is never checked
		/// and may be blank. For example, a width of -3 with a valid length fails as Width before
		/// either threshold is read.
		/// </summary>
		private Runway ReadRunway(out Control field, out string fieldName)
		{
			field = null;
			fieldName = null;

			if (textBaseIdentifier.Text.Trim().Length == 0)
			{
				field = textBaseIdentifier;
				fieldName = "Base identifier";
				return null;
			}
			if (float.IsNaN(textLength.Value) || textLength.Value <= 0)
			{
				field = textLength;
				fieldName = "Length";
				return null;
			}
			// An empty width box gives 0, the unknown width that Populate shows as an empty box.
			float width = 0;
			if (textWidth.Text.Trim().Length != 0)
			{
				width = textWidth.Value;
				if (float.IsNaN(width) || width < 0)
				{
					field = textWidth;
					fieldName = "Width";
					return null;
				}
			}
			if (!EditorFields.TryReadPosition(textBaseThreshold, false, out EarthPosition baseThreshold))
			{
				field = textBaseThreshold;
				fieldName = "Base threshold";
				return null;
			}
			if (!TryReadDisplacement(textBaseDisplacement, out float baseDisplacement))
			{
				field = textBaseDisplacement;
				fieldName = "Base displacement";
				return null;
			}
			if (!EditorFields.TryReadPosition(textFarThreshold, false, out EarthPosition farThreshold))
			{
				field = textFarThreshold;
				fieldName = "Far threshold";
				return null;
			}
			if (!TryReadDisplacement(textFarDisplacement, out float farDisplacement))
			{
				field = textFarDisplacement;
				fieldName = "Far displacement";
				return null;
			}

			Runway runway = new Runway(textLength.Value, width, (RunwaySurfaceType)comboSurface.SelectedItem);
			runway.Accuracy = (RunwayAccuracy)comboAccuracy.SelectedItem;
			runway.Notes = textNotes.Text;
			runway.BaseIdentifier = textBaseIdentifier.Text.Trim();
			runway.FarIdentifier = textFarIdentifier.Text.Trim();
			runway.BaseThresholdPosition = baseThreshold;
			runway.BaseEnd.ThresholdDisplacementMetres = baseDisplacement;
			runway.FarThresholdPosition = farThreshold;
			runway.FarEnd.ThresholdDisplacementMetres = farDisplacement;
			return runway;
		}

		/// <summary>
		/// An empty displacement box means the threshold is not displaced.
		/// </summary>
		private static bool TryReadDisplacement(Garvelix.PelroZo.UI.FloatTextBox box, out float displacement)
		{
			// Example: an empty box gives 0 and true, 12.5 gives 12.5 and true, and -1 gives
			// false.
			displacement = 0;
			if (box.Text.Trim().Length == 0)
				return true;
			displacement = box.Value;
			return !float.IsNaN(displacement) && displacement >= 0;
		}

		private void OnFieldChanged(object sender, EventArgs e)
		{
			if (populating)
				return;
			// Unreadable fields raise nothing, so no preview is sent until the fields can form a
			// runway.
			if (ReadRunway(out Control field, out string fieldName) != null)
				PreviewChanged?.Invoke(this, EventArgs.Empty);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// OK accepts the same fields the preview does, and ShowUnreadable is given the first
			// field that failed.
			if (ReadRunway(out Control field, out string fieldName) == null)
			{
				EditorFields.ShowUnreadable(this, field, fieldName);
				return;
			}
			DialogResult = DialogResult.OK;
		}
	}
}
