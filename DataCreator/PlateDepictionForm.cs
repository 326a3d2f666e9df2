using System;
using System.Windows.Forms;

namespace DataCreator
{
	/// <summary>
	/// Confirms the upload of a plate depiction: shows a status text and asks for the dates between
	/// which the depiction is in effect.
	/// </summary>
	public partial class PlateDepictionForm : Form
	{
		// The pickers drop the kind of the dates they are given; it is given back on reading.
		private DateTimeKind startKind;
		private DateTimeKind endKind;

		public PlateDepictionForm()
		{
			InitializeComponent();
		}

		public string Status
		{
			get { return labelStatus.Text; }
			set { labelStatus.Text = value; }
		}

		public DateTime EffectiveStartDate
		{
			get { return DateTime.SpecifyKind(pickerEffectiveStart.Value, startKind); }
			set
			{
				startKind = value.Kind;
				pickerEffectiveStart.Value = value;
			}
		}

		public DateTime EffectiveEndDate
		{
			get { return DateTime.SpecifyKind(pickerEffectiveEnd.Value, endKind); }
			set
			{
				endKind = value.Kind;
				pickerEffectiveEnd.Value = value;
			}
		}
	}
}
