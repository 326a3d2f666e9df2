// Stands in for the Windows Runtime PDF API that the airfield mapper's plate backgrounds use
// (Windows.Storage.StorageFile, Windows.Data.Pdf.PdfDocument/PdfPage/PdfPageRenderOptions,
// Windows.Storage.Streams.InMemoryRandomAccessStream and System.IO.WindowsRuntimeStreamExtensions
// .AsStream), which does not exist on Mono. Only the members the callers use are here. Page sizes
// come from poppler's `pdfinfo` and pages are rendered to PNG by poppler's `pdftoppm` (Debian
// package poppler-utils).
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.Storage.Streams;

namespace Windows.Foundation
{
	/// <summary>
	/// A size in device-independent pixels (1/96 inch).
	/// </summary>
	public struct Size
	{
		public Size(double width, double height)
		{
			this.Width = width;
			this.Height = height;
		}

		public double Width;
		public double Height;
	}
}

namespace Windows.Storage
{
	public sealed class StorageFile
	{
		private StorageFile(string path)
		{
			this.Path = path;
		}

		public string Path { get; private set; }

		public static Task<StorageFile> GetFileFromPathAsync(string path)
		{
			if (!File.Exists(path))
				throw new FileNotFoundException("The file does not exist.", path);

			return Task.FromResult(new StorageFile(System.IO.Path.GetFullPath(path)));
		}
	}
}

namespace Windows.Storage.Streams
{
	public interface IRandomAccessStream : IDisposable
	{
	}

	/// <summary>
	/// A stream held in memory, which a page is rendered into.
	/// </summary>
	public sealed class InMemoryRandomAccessStream : IRandomAccessStream
	{
		internal MemoryStream Data = new MemoryStream();

		/// <summary>
		/// Releases the memory; a stream taken through AsStream is closed with it.
		/// </summary>
		public void Dispose()
		{
			this.Data.Dispose();
		}
	}
}

namespace Windows.Data.Pdf
{
	public sealed class PdfPageRenderOptions
	{
		/// <summary>
		/// The width in pixels of the rendered page; 0 keeps the page's own size.
		/// </summary>
		public uint DestinationWidth { get; set; }

		public uint DestinationHeight { get; set; }
	}

	public sealed class PdfDocument
	{
		private readonly string path;

		private PdfDocument(string path, uint pageCount)
		{
			this.path = path;
			this.PageCount = pageCount;
		}

		public uint PageCount { get; private set; }

		public static Task<PdfDocument> LoadFromFileAsync(StorageFile file)
		{
			return Task.Run(delegate
			{
				string info = Poppler.Run("pdfinfo", Poppler.Quote(file.Path));
				Match pages = Regex.Match(info, @"^Pages:\s+(\d+)", RegexOptions.Multiline);
				if (!pages.Success)
					throw new InvalidDataException("The file is not a PDF document: " + file.Path);

				return new PdfDocument(file.Path, uint.Parse(pages.Groups[1].Value, CultureInfo.InvariantCulture));
			});
		}

		public PdfPage GetPage(uint pageIndex)
		{
			if (pageIndex >= this.PageCount)
				throw new ArgumentOutOfRangeException(nameof(pageIndex));

			// pdfinfo gives the page in points (1/72 inch) before its rotation; the size of a page
			// is as it is shown, so a quarter turn swaps the sides.
			uint number = pageIndex + 1;
			string info = Poppler.Run("pdfinfo", string.Format(CultureInfo.InvariantCulture, "-f {0} -l {0} {1}", number, Poppler.Quote(this.path)));
			Match size = Regex.Match(info, @"size:\s+([\d.]+) x ([\d.]+) pts");
			Match rotation = Regex.Match(info, @"rot:\s+(\d+)");
			if (!size.Success)
				throw new InvalidDataException("The size of page " + number + " cannot be read.");

			double width = double.Parse(size.Groups[1].Value, CultureInfo.InvariantCulture) * 96 / 72;
			double height = double.Parse(size.Groups[2].Value, CultureInfo.InvariantCulture) * 96 / 72;
			if (rotation.Success && int.Parse(rotation.Groups[1].Value, CultureInfo.InvariantCulture) % 180 == 90)
			{
				double swap = width;
				width = height;
				height = swap;
			}

			return new PdfPage(this.path, number, new Windows.Foundation.Size(width, height));
		}
	}

	public sealed class PdfPage : IDisposable
	{
		private readonly string path;
		private readonly uint number;

		internal PdfPage(string path, uint number, Windows.Foundation.Size size)
		{
			this.path = path;
			this.number = number;
			this.Size = size;
		}

		public Windows.Foundation.Size Size { get; private set; }

		/// <summary>
		/// Nothing is held open between calls, so there is nothing to release.
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// Renders the page as a PNG into the stream, at the options' size.
		/// </summary>
		public Task RenderToStreamAsync(IRandomAccessStream outputStream, PdfPageRenderOptions options)
		{
			InMemoryRandomAccessStream memory = (InMemoryRandomAccessStream)outputStream;
			uint width = options.DestinationWidth != 0 ? options.DestinationWidth : (uint)Math.Ceiling(this.Size.Width);
			uint height = options.DestinationHeight != 0 ? options.DestinationHeight : (uint)Math.Ceiling(this.Size.Height);

			return Task.Run(delegate
			{
				string prefix = Path.Combine(Path.GetTempPath(), "pdfpage-" + Guid.NewGuid().ToString("N"));
				try
				{
					Poppler.Run("pdftoppm", string.Format(CultureInfo.InvariantCulture, "-f {0} -l {0} -png -singlefile -scale-to-x {1} -scale-to-y {2} {3} {4}",
						this.number, width, height, Poppler.Quote(this.path), Poppler.Quote(prefix)));

					byte[] png = File.ReadAllBytes(prefix + ".png");
					memory.Data.SetLength(0);
					memory.Data.Write(png, 0, png.Length);
					memory.Data.Position = 0;
				}
				finally
				{
					if (File.Exists(prefix + ".png"))
						File.Delete(prefix + ".png");
				}
			});
		}
	}

	internal static class Poppler
	{
		public static string Quote(string argument)
		{
			return "\"" + argument.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
		}

		/// <summary>
		/// Runs one of the poppler tools and returns what it wrote; a failure throws with its
		/// error text.
		/// </summary>
		public static string Run(string tool, string arguments)
		{
			ProcessStartInfo start = new ProcessStartInfo(tool, arguments)
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				CreateNoWindow = true,
			};

			using (Process process = Process.Start(start))
			{
				Task<string> error = process.StandardError.ReadToEndAsync();
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				if (process.ExitCode != 0)
					throw new IOException(tool + " failed: " + error.Result.Trim());

				return output;
			}
		}
	}
}

namespace System.IO
{
	public static class WindowsRuntimeStreamExtensions
	{
		public static Stream AsStream(this IRandomAccessStream windowsRuntimeStream)
		{
			MemoryStream data = ((InMemoryRandomAccessStream)windowsRuntimeStream).Data;
			data.Position = 0;
			return data;
		}
	}
}
