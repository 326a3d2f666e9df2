using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Garvelix.Aviation;
using Garvelix.Aviation.Managers;
using Garvelix.Mapping;
using Garvelix.PelroZo.Validation;

namespace DataCreator.Editors
{
	// -------------------------------------------------------------------------
	/// <summary>
	/// Edits one reporting point: name, identifier, position, type, flags and the airfield it
	/// belongs to, picked from the environment's aerodromes or typed. OK validates the point.
	/// </summary>
	partial class VrpEditor : Form
	{
		/// <summary>An aerodrome in the associated airfield list, shown by name and identifier.</summary>
		private class AerodromeChoice
		{
			public AerodromeChoice(Aerodrome aerodrome, string identifier)
			{
				Aerodrome = aerodrome;
				Identifier = identifier;
			}

			public Aerodrome Aerodrome { get; private set; }

			public string Identifier { get; private set; }

			public override string ToString()
			{
				return Aerodrome.FriendlyNameAndIdentifier;
			}
		}

		private readonly ApplicationEnvironment environment;
		private readonly DataEntryBase dataEntry;
		/// <summary>Flag bits of the populated point that no box in the list stands for; kept as they were.</summary>
		private WaypointFlags otherFlags;

		public VrpEditor(ApplicationEnvironment environment, DataEntryBase dataEntry)
		{
			this.environment = environment;
			this.dataEntry = dataEntry;

			InitializeComponent();

			LevelFields.FillEnum(comboType, typeof(ReportingPointType));
			foreach (WaypointFlags flag in Enum.GetValues(typeof(WaypointFlags)))
			{
				if (flag != WaypointFlags.None)
					listFlags.Items.Add(flag);
			}

			environment.EnsureFrequencies();
			foreach (Aerodrome aerodrome in environment.Aerodromes)
			{
				string identifier = aerodrome.IcaoEntity != null ? aerodrome.IcaoEntity.Identifier : aerodrome.LocalIdentifier;
				if (identifier.Length != 0)
					comboAssociated.Items.Add(new AerodromeChoice(aerodrome, identifier));
			}
		}

		public void Populate(VisualReportingPoint vrp)
		{
			textName.Text = vrp.Name;
			textIdentifier.Text = vrp.Identifier;
			textPosition.Text = EditorFields.FormatPosition(vrp.Position);
			comboType.SelectedItem = vrp.Type;
			otherFlags = vrp.Flags;
			for (int i = 0; i < listFlags.Items.Count; i++)
			{
				WaypointFlags flag = (WaypointFlags)listFlags.Items[i];
				listFlags.SetItemChecked(i, (vrp.Flags & flag) == flag);
				otherFlags &= ~flag;
			}
			comboAssociated.Text = vrp.AssociatedEntityRaw;
		}

		/// <summary>
		/// A new reporting point built from the fields; null while a field cannot be read.
		/// </summary>
		public VisualReportingPoint CreateObject()
		{
			return ReadVrp(out Control field, out string fieldName);
		}

		private VisualReportingPoint ReadVrp(out Control field, out string fieldName)
		{
			field = null;
			fieldName = null;

			if (!EditorFields.TryReadPosition(textPosition, true, out EarthPosition position))
			{
				field = textPosition;
				fieldName = "Position";
				return null;
			}

			WaypointFlags flags = otherFlags;
			foreach (WaypointFlags flag in listFlags.CheckedItems)
				flags |= flag;

			// A picked aerodrome stands for its identifier; typed text is kept as typed.
			string associated = comboAssociated.Text.Trim();
			if (comboAssociated.SelectedItem is AerodromeChoice choice && choice.ToString() == comboAssociated.Text)
				associated = choice.Identifier;

			return new VisualReportingPoint(textName.Text.Trim(), textIdentifier.Text.Trim(), position, (ReportingPointType)comboType.SelectedItem, flags, associated);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			VisualReportingPoint vrp = ReadVrp(out Control field, out string fieldName);
			if (vrp == null)
			{
				EditorFields.ShowUnreadable(this, field, fieldName);
				return;
			}

			// The associated airfields are looked up among the environment's aerodromes, when
			// there are any to look in.
			AerodromeManager airfields = null;
			if (environment.Aerodromes.Count != 0)
			{
				airfields = new AerodromeManager(null);
				airfields.AddPackage(new EntityPackage<Aerodrome>(environment.Aerodromes), false);
			}

			List<SopMessage> messages = new List<SopMessage>();
			VrpValidation.ValidateReportingPoint(vrp, airfields, ValidationEnvironment.AmendmentsTool, dataEntry.Title, messages);
			if (!EditorFields.ShowValidation(this, messages))
				return;
			DialogResult = DialogResult.OK;
		}
	}
}
