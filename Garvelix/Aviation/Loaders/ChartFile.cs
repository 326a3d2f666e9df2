using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;

namespace Garvelix.Aviation.Loaders
{
	/// <summary>
	/// A chart file: a container of named embedded files (the chart's airspace, waypoints and so
	/// on). The container is a ZIP archive; its file name is "&lt;chart name&gt;.&lt;edition
	/// yyyy-MM-dd&gt;.chart", e.g. "UK South.2025-06-12.chart", so several editions of one chart
	/// can sit in the charts folder side by side.
	/// </summary>
	public class ChartFile
	{
		public const string Extension = ".chart";

		readonly List<ChartFileEmbeddedFile> embeddedFiles;

		ChartFile(string filename, List<ChartFileEmbeddedFile> embeddedFiles)
		{
			this.Filename = filename;
			this.embeddedFiles = embeddedFiles;

			// "UK South.2025-06-12" gives the chart "UK South" of 12 June 2025; a name without a
			// date is a chart of its own with the earliest edition.
			string name = Path.GetFileNameWithoutExtension(filename);
			int dot = name.LastIndexOf('.');
			DateTime edition;
			if (dot > 0 && DateTime.TryParseExact(name.Substring(dot + 1), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out edition))
			{
				this.ChartName = name.Substring(0, dot);
				this.Edition = edition;
			}
			else
			{
				this.ChartName = name;
				this.Edition = DateTime.MinValue;
			}
		}

		public string Filename { get; }

		internal string ChartName { get; }

		internal DateTime Edition { get; }

		/// <summary>Empty for a file found by GetOnlyLatestCharts; FromFile lists them.</summary>
		public IEnumerable<ChartFileEmbeddedFile> EmbeddedFiles => this.embeddedFiles;

		/// <summary>
		/// The chart files in the folder, keeping only the newest edition of each chart (chart
		/// names compared ignoring case). A missing folder has no charts.
		/// </summary>
		public static IEnumerable<ChartFile> GetOnlyLatestCharts(string chartsPath)
		{
			var latest = new Dictionary<string, ChartFile>(StringComparer.OrdinalIgnoreCase);
			if (!Directory.Exists(chartsPath))
				return latest.Values;

			foreach (string file in Directory.GetFiles(chartsPath, "*" + Extension))
			{
				var chart = new ChartFile(file, new List<ChartFileEmbeddedFile>());
				ChartFile known;
				if (!latest.TryGetValue(chart.ChartName, out known) || chart.Edition > known.Edition)
					latest[chart.ChartName] = chart;
			}
			return latest.Values;
		}

		/// <summary>Reads the list of embedded files from an open chart file.</summary>
		public static ChartFile FromFile(string filename, Stream stream)
		{
			var files = new List<ChartFileEmbeddedFile>();
			try
			{
				using (var archive = new ZipArchive(stream, ZipArchiveMode.Read, true))
				{
					foreach (ZipArchiveEntry entry in archive.Entries)
					{
						// Folder entries end in a slash and hold nothing.
						if (!entry.FullName.EndsWith("/", StringComparison.Ordinal))
							files.Add(new ChartFileEmbeddedFile(entry.FullName));
					}
				}
			}
			catch (InvalidDataException e)
			{
				throw new InvalidDataException("Chart file " + filename + " is not a chart container: " + e.Message, e);
			}
			return new ChartFile(filename, files);
		}
	}

	/// <summary>One named file inside a chart file.</summary>
	public class ChartFileEmbeddedFile
	{
		internal ChartFileEmbeddedFile(string filename)
		{
			this.Filename = filename;
		}

		/// <summary>The name inside the chart, e.g. "airspace.binaryairspace".</summary>
		public string Filename { get; }

		/// <summary>
		/// Reads this file out of the open chart file it was listed from; the returned stream
		/// holds a copy, so the chart stream may be used again meanwhile.
		/// </summary>
		public Stream Read(Stream chartStream)
		{
			chartStream.Position = 0;
			using (var archive = new ZipArchive(chartStream, ZipArchiveMode.Read, true))
			{
				ZipArchiveEntry entry = archive.GetEntry(this.Filename);
				if (entry == null)
					throw new FileNotFoundException("The chart holds no file " + this.Filename, this.Filename);

				var copy = new MemoryStream((int)entry.Length);
				using (Stream data = entry.Open())
				{
					data.CopyTo(copy);
				}
				copy.Position = 0;
				return copy;
			}
		}
	}
}
