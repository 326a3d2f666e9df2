using System;
using System.Globalization;
using System.Text.Json.Serialization;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;
using Garvelix.PelroZo;

namespace DataCreator
{
	class LiveFile : DataEntryBase
	{
		private LiveFileDirectory parent;
		/// <summary>
		/// Gets or sets the Authority part of the file, which is the authority identifier (the country code).
		/// </summary>
		[JsonPropertyName("countryCode")]
		public string Authority { get; set; }

		/// <summary>
		/// Gets or sets the Authority name part of the file, which is the authority name (the country name).
		/// </summary>
		[JsonPropertyName("countryName")]
		public string AuthorityName { get; set; }

		/// <summary>
		/// Gets or sets the identifier of the checkout on the server.
		/// </summary>
		[JsonPropertyName("id")]
		public int CheckoutId { get; set; }

		/// <summary>
		/// Gets or sets the filename of the file.
		/// </summary>
		[JsonPropertyName("filename")]
		public string Filename { get; set; }

		/// <summary>
		/// Gets or sets the period date of the file.
		/// </summary>
		[JsonPropertyName("period")]
		public DateTime Period { get; set; }

		public override string CategoryKey
		{
			get
			{
				// The date uses the invariant culture, so the key stays the same whatever the
				// user's locale; for example "France_20240321".
				return AuthorityName + "_" + Period.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
			}
		}

		public override string CategoryName
		{
			get
			{
				// This is for display and uses the current culture, unlike CategoryKey.
				return AuthorityName + " (" + Period.ToString("yyyy-MM-dd") + ")";
			}
		}

		/// <summary>
		/// Returns a null Task, rather than a Task holding null, when the dialog is not confirmed
		/// with OK.
		/// </summary>
		public override Task<byte[]> LoadRawData(IWin32Window parentUi)
		{
			// This needs SetParent to have been called first, because the connectivity comes from
			// the parent directory.
			using (LiveWorkingDialog dlg = LiveWorkingDialog.CreateOpen(parent.Connectivity, CheckoutId, Filename))
			{
				if (dlg.ShowDialog(parentUi) != DialogResult.OK)
					return null;
				return Task.FromResult<byte[]>(dlg.OpenedFileContents);
			}
		}

		/// <summary>
		/// The save runs entirely inside the modal dialog, so the returned task is always already
		/// complete.
		/// </summary>
		public override Task<bool> SaveRawData(byte[] data, IWin32Window parentUi)
		{
			using (LiveWorkingDialog dlg = LiveWorkingDialog.CreateSave(parent.Connectivity, CheckoutId, Filename, data))
			{
				if (dlg.ShowDialog(parentUi) != DialogResult.OK)
					return Task.FromResult(false);
			}
			return Task.FromResult(true);
		}

		internal void SetParent(LiveFileDirectory parent)
		{
			this.parent = parent;
			// Other properties are filled in from the filename, so Filename must be deserialized
			// before this runs.
			SetPropertiesFromFile(Filename);
		}
	}
}
