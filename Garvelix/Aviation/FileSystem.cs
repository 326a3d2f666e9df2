using System.IO;

namespace Garvelix.Aviation
{
	/// <summary>
	/// The file operations the libraries use, in one place: reading a file shared with other
	/// readers, and folders.
	/// </summary>
	public static class FileSystem
	{
		/// <summary>Opens an existing file for reading; other processes may read it at the same time.</summary>
		public static Stream OpenReadStream(string path)
		{
			return new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
		}

		public static bool DirectoryExists(string path)
		{
			return Directory.Exists(path);
		}

		/// <summary>Creates the folder and any missing parent folders.</summary>
		public static void CreateDirectory(string path)
		{
			Directory.CreateDirectory(path);
		}
	}
}
