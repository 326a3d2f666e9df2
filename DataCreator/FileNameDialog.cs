using System;
using System.IO;
using System.Windows.Forms;
using DataCreator.Editors;

namespace DataCreator
{
	// -------------------------------------------------------------------------
	/// <summary>
	/// Asks for the name of a new file, without its suffix.
	/// </summary>
	partial class FileNameDialog : Form
	{
		public FileNameDialog()
		{
			InitializeComponent();
		}

		public string Filename
		{
			get { return textFilename.Text.Trim(); }
			set { textFilename.Text = value; }
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// The name becomes a file in the data folder, so it must be a plain file name.
			if (Filename.Length == 0 || Filename.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
			{
				EditorFields.ShowUnreadable(this, textFilename, "File name");
				return;
			}
			DialogResult = DialogResult.OK;
		}
	}
}
