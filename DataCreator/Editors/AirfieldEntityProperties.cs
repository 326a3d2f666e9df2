using System;
using System.Windows.Forms;
using Garvelix.Aviation;

namespace DataCreator.Editors
{
	// -------------------------------------------------------------------------
	/// <summary>
	/// The properties of an airfield detail drawn in the mapper: its surface, its border, its
	/// text and the type of a hold or of a line label. ArrangePanels shows only the fields the
	/// kind of detail has.
	/// </summary>
	partial class AirfieldEntityProperties : Form
	{
		public AirfieldEntityProperties()
		{
			InitializeComponent();

			LevelFields.FillEnum(comboSurface, typeof(AirfieldSurfaceType));
			LevelFields.FillEnum(comboBorder, typeof(AirfieldBorderType));
			LevelFields.FillEnum(comboHoldType, typeof(AirfieldHoldType));
			LevelFields.FillEnum(comboLineLabelType, typeof(AirfieldLineLabelType));
		}

		/// <summary>
		/// Shows the panels asked for, in a fixed order, and fits the window to them. The line-label
		/// panel is the type of a line label. False when no panel is shown, as then there is nothing
		/// to ask.
		/// </summary>
		public bool ArrangePanels(bool surface, bool border, bool text, bool holdType, bool lineLabel)
		{
			panelSurface.Visible = surface;
			panelBorder.Visible = border;
			panelText.Visible = text;
			panelHoldType.Visible = holdType;
			panelLineLabelType.Visible = lineLabel;

			// Visible reads false until the window is shown, so the flags say which panels count.
			int height = panelButtons.Height;
			Panel[] panels = { panelSurface, panelBorder, panelText, panelHoldType, panelLineLabelType };
			bool[] shown = { surface, border, text, holdType, lineLabel };
			for (int index = 0; index < panels.Length; index++)
			{
				if (shown[index])
					height += panels[index].Height;
			}
			ClientSize = new System.Drawing.Size(ClientSize.Width, height);

			return surface || border || text || holdType || lineLabel;
		}

		public AirfieldSurfaceType SurfaceType
		{
			get { return (AirfieldSurfaceType)comboSurface.SelectedItem; }
			set { comboSurface.SelectedItem = value; }
		}

		public AirfieldBorderType BorderType
		{
			get { return (AirfieldBorderType)comboBorder.SelectedItem; }
			set { comboBorder.SelectedItem = value; }
		}

		public string SelectedText
		{
			get { return textText.Text.Trim(); }
			set { textText.Text = value; }
		}

		public AirfieldHoldType HoldType
		{
			get { return (AirfieldHoldType)comboHoldType.SelectedItem; }
			set { comboHoldType.SelectedItem = value; }
		}

		public AirfieldLineLabelType LineLabelType
		{
			get { return (AirfieldLineLabelType)comboLineLabelType.SelectedItem; }
			set { comboLineLabelType.SelectedItem = value; }
		}
	}
}
