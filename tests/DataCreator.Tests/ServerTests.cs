using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;
using Garvelix.PelroZo;
using Xunit;

namespace DataCreator.Tests
{
	// Starts the admin server stand-in on a free port of 127.0.0.1, over a folder of its own, and
	// points ServerQuery at it. ServerQuery.BaseAddress is shared by the whole program, so every
	// test that sets it belongs to the "AdminServer" collection and none run at the same time.
	public abstract class AdminServerTestBase : IDisposable
	{
		protected readonly string folder = Path.Combine(Path.GetTempPath(), "servertests-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Captured at construction so Dispose can put back the address that was set before this
		/// test.
		/// </summary>
		private readonly string savedBaseAddress = ServerQuery.BaseAddress;
		private readonly Process server;

		protected AdminServerTestBase()
		{
			Directory.CreateDirectory(Path.Combine(folder, "checkouts"));
			int port = FreePort();
			server = Process.Start(new ProcessStartInfo("python3",
				string.Format("\"{0}\" {1} \"{2}\" \"{3}\"", ScriptPath(), port, Path.Combine(folder, "checkouts"), Path.Combine(folder, "uploads"))) {
				UseShellExecute = false,
				RedirectStandardOutput = true,
			});
			// The stand-in prints its address once it listens.
			Assert.StartsWith("Listening", server.StandardOutput.ReadLine());
			ServerQuery.BaseAddress = "http://127.0.0.1:" + port;
		}

		/// <summary>
		/// The server process is ended before the folder is deleted, and the shared BaseAddress is
		/// restored.
		/// </summary>
		public void Dispose()
		{
			if (!server.HasExited)
				server.Kill();
			server.WaitForExit();
			server.Dispose();
			ServerQuery.BaseAddress = savedBaseAddress;
			Directory.Delete(folder, true);
		}

		/// <summary>
		/// CallerFilePath supplies this source file's path at compile time, so the script is found
		/// relative to the source tree rather than the build output folder.
		/// </summary>
		private static string ScriptPath([CallerFilePath] string source = "")
		{
			return Path.Combine(Path.GetDirectoryName(source), "..", "..", "stubs", "admin_server.py");
		}

		/// <summary>
		/// Binding to port 0 makes the operating system pick a free port. Stopping the listener
		/// releases it, so nothing listens there until something else binds it.
		/// </summary>
		internal static int FreePort()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}
	}

	[Collection("AdminServer")]
	public class ServerTests : AdminServerTestBase
	{
		private const string CheckoutName = "FR_France_20240321_france.airspace";

		public ServerTests()
		{
			// Each test starts with a checkout whose content is "original", which the dialog test
			// reads and then overwrites.
			File.WriteAllText(Path.Combine(folder, "checkouts", CheckoutName), "original");
		}

		// A dialog that never finishes is closed (Cancel) after ten seconds, so the test fails rather than hangs.
		private static DialogResult ShowWithLimit(Form dialog)
		{
			using (var limit = new System.Windows.Forms.Timer { Interval = 10000 }) {
				limit.Tick += (sender, e) => dialog.Close();
				dialog.Shown += (sender, e) => limit.Start();
				return dialog.ShowDialog();
			}
		}

		private static Task<ServerQueryResult> ListCheckouts()
		{
			return new ServerQuery("https://admin.pelrozo.example/api/AeronauticalData/ListCheckouts", "application/json")
				.ExecuteAsync(new InternetConnectivity(), false);
		}

		[Fact]
		public async Task UploadLandsInTheServersFolder()
		{
			byte[] body = Encoding.UTF8.GetBytes("{\"DataType\":0}");
			var result = await new ServerQuery("https://admin.chartdata.example/api/PlateDepiction/Depict/42", null) {
				UploadBytes = body,
				ContentType = "application/json",
			}.ExecuteAsync(new InternetConnectivity(), true);

			Assert.True(result.Success);
			Assert.Equal(body, File.ReadAllBytes(Path.Combine(folder, "uploads", "plate-42.json")));
		}

		[Fact]
		public async Task ServerDownOrErrorStatusIsNoSuccess()
		{
			var missing = await new ServerQuery("https://admin.pelrozo.example/api/NoSuchRoute", null)
				.ExecuteAsync(new InternetConnectivity(), false);
			Assert.False(missing.Success);

			// A freshly freed port has no listener, so the connection fails and no bytes are
			// downloaded.
			ServerQuery.BaseAddress = "http://127.0.0.1:" + FreePort();
			var down = await ListCheckouts();
			Assert.False(down.Success);
			Assert.Null(down.DownloadedBytes);
		}

		[Fact]
		public void LiveWorkingDialogOpensAndSavesACheckout()
		{
			UiThread.Run(() => {
				var connectivity = new InternetConnectivity();
				int id = JsonDocument.Parse(ListCheckouts().Result.DownloadedBytes).RootElement[0].GetProperty("id").GetInt32();

				using (var open = LiveWorkingDialog.CreateOpen(connectivity, id, "france.airspace")) {
					Assert.Equal(DialogResult.OK, ShowWithLimit(open));
					Assert.Equal("original", Encoding.UTF8.GetString(open.OpenedFileContents));
				}
				using (var save = LiveWorkingDialog.CreateSave(connectivity, id, "france.airspace", Encoding.UTF8.GetBytes("edited"))) {
					Assert.Equal(DialogResult.OK, ShowWithLimit(save));
				}
				Assert.Equal("edited", File.ReadAllText(Path.Combine(folder, "checkouts", CheckoutName)));
			});
		}
	}
}
