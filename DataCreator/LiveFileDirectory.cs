/*
 * Keeps a sorted list of the files checked out on the server. Refresh fetches that list as JSON
 * and links each entry back here so its loads and saves reach Connectivity. It then merges the
 * entries by Authority and Filename, sorts them and raises DirectoryChanged.
 */
using System;
using System.Text.Json;
using System.Net.Http.Headers;

using System.Collections.Generic;
using System.Windows.Forms;
using Garvelix.PelroZo;
using System.Text;

namespace DataCreator
{
	class LiveFileDirectory : DataProviderBase
	{
		private List<LiveFile> files;

		public LiveFileDirectory(InternetConnectivity connectivity)
		{
			Connectivity = connectivity;
			files = new List<LiveFile>();
		}

		public event EventHandler DirectoryChanged;
		protected virtual void OnDirectoryChanged(EventArgs e)
		{
			if (DirectoryChanged != null)
				DirectoryChanged(this, e);
		}

		/// <summary>
		/// Because this is async void, callers cannot await it and learn of completion only through
		/// DirectoryChanged. A failed query leaves the list untouched and raises nothing.
		/// </summary>
		public async void Refresh()
		{
			ServerQuery sq = new ServerQuery("https://admin.pelrozo.example/api/AeronauticalData/ListCheckouts", "application/json");
			var result = await sq.ExecuteAsync(this.Connectivity, false);

			// Stop if we failed for any reason.
			if (!result.Success)
				return;

			List<LiveFile> allFiles = new List<LiveFile>(JsonSerializer.Deserialize<LiveFile[]>(Encoding.UTF8.GetString(result.DownloadedBytes)));

			// Set the parent
			foreach (var file in allFiles)
				file.SetParent(this);

			// Add any new files that aren't in our list.
			foreach (LiveFile file in allFiles)
				if (SearchForFile(files, file.Authority, file.Filename) == null)
					files.Add(file);

			// Remove any old files that are no longer in the server list.
			for (int fileIndex = files.Count - 1; fileIndex >= 0; --fileIndex)
				if (SearchForFile(allFiles, files[fileIndex].Authority, files[fileIndex].Filename) == null)
					files.RemoveAt(fileIndex);

			// Entries that already matched are kept rather than replaced by the fresh copies, so
			// their objects survive a refresh.
			files.Sort(FileSorter);

			OnDirectoryChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Orders entries by authority name, then period, then file name.
		/// </summary>
		private int FileSorter(LiveFile x, LiveFile y)
		{
			int compareResult;

			compareResult = x.AuthorityName.CompareTo(y.AuthorityName);
			if (compareResult != 0)
				return compareResult;

			compareResult = x.Period.CompareTo(y.Period);
			if (compareResult != 0)
				return compareResult;

			return x.Filename.CompareTo(y.Filename);
		}

		public override IEnumerable<DataEntryBase> Files
		{
			get
			{
				return files;
			}
		}

		public InternetConnectivity Connectivity { get; private set; }

		private LiveFile SearchForFile(List<LiveFile> filesList, string authority, string filename)
		{
			foreach (LiveFile file in filesList)
				if (file.Authority == authority && file.Filename == filename)
					return file;

			return null;
		}
	}
}
