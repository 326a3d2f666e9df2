using System;
using System.Windows.Forms;
using Garvelix.PelroZo;

namespace DataCreator
{
	/// <summary>
	/// Opens or saves one checkout file on the server while showing that it is working. The dialog
	/// closes with OK when the transfer is done; a failure is shown in the dialog, which then closes
	/// with Cancel.
	/// </summary>
	public partial class LiveWorkingDialog : Form
	{
		private const string CheckoutAddress = "https://admin.pelrozo.example/api/AeronauticalData/Checkout/";

		private readonly InternetConnectivity connectivity;
		private readonly int checkoutId;
		private readonly byte[] saveData;

		private LiveWorkingDialog(InternetConnectivity connectivity, int checkoutId, string filename, byte[] saveData)
		{
			InitializeComponent();
			this.connectivity = connectivity;
			this.checkoutId = checkoutId;
			this.saveData = saveData;
			labelStatus.Text = (saveData == null ? "Opening " : "Saving ") + filename + "...";
		}

		public static LiveWorkingDialog CreateOpen(InternetConnectivity connectivity, int checkoutId, string filename)
		{
			return new LiveWorkingDialog(connectivity, checkoutId, filename, null);
		}

		public static LiveWorkingDialog CreateSave(InternetConnectivity connectivity, int checkoutId, string filename, byte[] data)
		{
			return new LiveWorkingDialog(connectivity, checkoutId, filename, data);
		}

		/// <summary>
		/// The file as downloaded, once an open has finished with OK.
		/// </summary>
		public byte[] OpenedFileContents { get; private set; }

		protected override async void OnShown(EventArgs e)
		{
			base.OnShown(e);

			bool saving = saveData != null;
			ServerQuery query = new ServerQuery(CheckoutAddress + checkoutId, null)
			{
				UploadBytes = saveData,
			};
			var result = await query.ExecuteAsync(connectivity, false);

			// The user may have cancelled while the transfer ran.
			if (IsDisposed || !Visible)
				return;

			if (result.Success) {
				if (!saving)
					OpenedFileContents = result.DownloadedBytes;
				DialogResult = DialogResult.OK;
				return;
			}

			progressBar.Style = ProgressBarStyle.Blocks;
			progressBar.Value = 0;
			labelStatus.Text = saving ? "The file could not be saved to the server." : "The file could not be opened from the server.";
			buttonCancel.Text = "Close";
		}
	}
}
