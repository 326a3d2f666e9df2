using System;
using System.Windows.Forms;
using Garvelix.Aviation;

namespace DataCreator.Editors
{
	// -------------------------------------------------------------------------
	/// <summary>
	/// The details of a business placed on the airfield: its type, name, website, telephone and
	/// email. The mapper stores them in the business's text through AirfieldBusiness.CreateText.
	/// </summary>
	partial class AirfieldBusinessProperties : Form
	{
		public AirfieldBusinessProperties()
		{
			InitializeComponent();

			LevelFields.FillEnum(comboType, typeof(AirfieldBusinessType));
		}

		/// <summary>
		/// Shows the details of an existing business, read back from the lines of its text.
		/// </summary>
		public AirfieldBusinessProperties(AirfieldBusiness business) : this()
		{
			comboType.SelectedItem = business.BusinessType;

			string[] lines = business.Text.Split('\n');
			TextBox[] fields = new TextBox[] { textName, textWebsite, textTelephone, textEmail };
			for (int index = 0; index < fields.Length && index < lines.Length; index++)
				fields[index].Text = lines[index];
		}

		public AirfieldBusinessType BusinessType
		{
			get { return (AirfieldBusinessType)comboType.SelectedItem; }
		}

		public string BusinessName
		{
			get { return textName.Text.Trim(); }
		}

		public string Website
		{
			get { return textWebsite.Text.Trim(); }
		}

		public string Telephone
		{
			get { return textTelephone.Text.Trim(); }
		}

		public string Email
		{
			get { return textEmail.Text.Trim(); }
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// The name is the business's label on the map.
			if (BusinessName.Length == 0)
			{
				EditorFields.ShowUnreadable(this, textName, "Name");
				return;
			}

			DialogResult = DialogResult.OK;
		}
	}
}
