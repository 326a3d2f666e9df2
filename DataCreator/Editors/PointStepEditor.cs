using System;
using System.Windows.Forms;
using Garvelix.Mapping;

namespace DataCreator.Editors
{
	/// <summary>
	/// A point given as coordinates.
	/// </summary>
	internal class PointStep
	{
		public PointStep(EarthPosition point)
		{
			this.Point = point;
		}

		public EarthPosition Point { get; private set; }
	}

	// -------------------------------------------------------------------------
	/// <summary>
	/// Asks for a point typed as coordinates, in any form EarthPosition.ParseForgiving reads
	/// (e.g. "N5057.96 W00227.98" or "50.966, -2.466"). OK is refused while they cannot be read.
	/// </summary>
	partial class PointStepEditor : Form
	{
		public PointStepEditor()
		{
			InitializeComponent();
		}

		public PointStep CreateObject()
		{
			EarthPosition position;
			if (!EditorFields.TryReadPosition(textPosition, true, out position))
				return null;

			return new PointStep(position);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (CreateObject() == null)
			{
				EditorFields.ShowUnreadable(this, textPosition, "Position");
				return;
			}

			DialogResult = DialogResult.OK;
		}
	}
}
