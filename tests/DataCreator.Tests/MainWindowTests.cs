/*
 * UI tests that build the real main form through Program.CreateMainForm over a fresh copy of the
 * sample folder. They drive it by clicking buttons, selecting rows and calling private handlers by
 * reflection, then check the list views, the data and the files written. Each test body goes
 * through Run with PumpedContext installed, so the form's await continuations queue up until Pump
 * runs them between rounds of window messages. A 50 ms timer started by Open answers modal
 * dialogs: message boxes are recorded in messages and closed with messageAnswer, and other modal
 * forms go to editorAnswer.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using DataCreator;
using DataCreator.Editors;
using Garvelix.Aviation;
using Garvelix.Aviation.Loaders;
using Garvelix.Mapping;
using Garvelix.PelroZo;
using Garvelix.PelroZo.IO;
using Xunit;

namespace DataCreator.Tests
{
	// The main window as Program builds it, on a temporary copy of samples/UK/South, under Xvfb.
	// Message boxes and editor dialogs are answered by a timer on the test thread.
	public class MainWindowTests : IDisposable
	{
		/// <summary>
		/// The samples folder is found from this source file's compile-time path.
		/// </summary>
		static readonly string Samples = FindSamples();
		readonly string folder;
		/// <summary>
		/// Texts of the message boxes the timer has answered, in order.
		/// </summary>
		readonly List<string> messages = new List<string>();
		/// <summary>
		/// Result given to every message box; tests change it before an action that asks.
		/// </summary>
		DialogResult messageAnswer = DialogResult.OK;
		/// <summary>
		/// Fills and closes editor dialogs; while null they are left open.
		/// </summary>
		Action<Form> editorAnswer;
		System.Windows.Forms.Timer dialogTimer;
		frmMain form;

		static MainWindowTests()
		{
			// The settings and charts folders follow XDG_CONFIG_HOME; only the first Initialize counts.
			string config = Path.Combine(Path.GetTempPath(), "mainwindow-config-" + Guid.NewGuid().ToString("N"));
			// Set before Initialize so settings and charts land in a throwaway folder.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
			StorageServices.Initialize(null);
		}

		// Mono's WindowsFormsSynchronizationContext posts to the thread that first made one, which
		// need not be this test's thread; this one runs the window's await continuations in Pump.
		sealed class PumpedContext : SynchronizationContext
		{
			/// <summary>
			/// Concurrent because Post may be called from other threads while the test thread
			/// drains it.
			/// </summary>
			readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();

			/// <summary>
			/// Continuations are only queued here; Send is not overridden and runs its callback at
			/// once.
			/// </summary>
			public override void Post(SendOrPostCallback callback, object state)
			{
				queue.Enqueue(() => callback(state));
			}

			/// <summary>
			/// Drains until empty, including work posted by the actions it runs.
			/// </summary>
			public void Run()
			{
				while (queue.TryDequeue(out Action action))
					action();
			}
		}

		/// <summary>
		/// One context per test instance, installed by Run for the test's duration.
		/// </summary>
		readonly PumpedContext context = new PumpedContext();

		public MainWindowTests()
		{
			// Nested under a random folder as UK/South, because the file group is named after the
			// last two folders.
			folder = Path.Combine(Path.GetTempPath(), "mainwindow-" + Guid.NewGuid().ToString("N"), "UK", "South");
			Directory.CreateDirectory(folder);
			foreach (string file in Directory.GetFiles(Path.Combine(Samples, "UK", "South")))
				File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
		}

		public void Dispose()
		{
			// Two levels up from UK/South is the random root, so the whole copy is removed.
			Directory.Delete(Path.GetDirectoryName(Path.GetDirectoryName(folder)), true);
		}

		// On the tests' UI thread, with the window's awaits continued by Pump: Windows Forms would
		// otherwise put in its own context when the window's controls are made.
		void Run(Action test)
		{
			UiThread.Run(() => {
				SynchronizationContext previous = SynchronizationContext.Current;
				// Set before the test builds the form, so the window's awaits resume through this
				// context.
				SynchronizationContext.SetSynchronizationContext(context);
				try {
					test();
				} finally {
					// Disposed in finally so a failed assertion leaves no timer ticking or form
					// open for the next test.
					if (dialogTimer != null)
						dialogTimer.Dispose();
					if (form != null)
						form.Dispose();
					SynchronizationContext.SetSynchronizationContext(previous);
				}
			});
		}

		static string FindSamples([CallerFilePath] string source = "")
		{
			// From tests/DataCreator.Tests/MainWindowTests.cs, three directory levels up is the
			// repository root, which holds samples.
			return Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(source))), "samples");
		}

		static T Get<T>(object target, string field)
		{
			// Reads a private instance field by name; a wrong name gives null from GetField and so
			// a NullReferenceException.
			return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		static void Call(object target, string method, params object[] args)
		{
			// Invokes a private handler directly; exceptions arrive wrapped in
			// TargetInvocationException.
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
		}

		void Pump(Func<bool> until)
		{
			// Conditions are polled for at most 20 seconds before the test fails with "timed out".
			DateTime end = DateTime.UtcNow.AddSeconds(20);
			while (!until())
			{
				Assert.True(DateTime.UtcNow < end, "timed out");
				// Queued continuations first, then window messages, so the dialog timer can tick
				// while waiting.
				context.Run();
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		frmMain Open(params string[] args)
		{
			// args are the command-line arguments, such as a folder or /notam with a file.
			form = Program.CreateMainForm(args);
			// A Windows Forms timer ticks through the message loop, so it also fires inside modal
			// dialog loops and during Pump.
			dialogTimer = new System.Windows.Forms.Timer { Interval = 50 };
			dialogTimer.Tick += AnswerDialogs;
			dialogTimer.Start();
			form.Show();
			Application.DoEvents();
			return form;
		}

		void AnswerDialogs(object sender, EventArgs e)
		{
			// A snapshot, since answering a dialog can close it and change OpenForms.
			foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
			{
				// The main window and other modeless forms are left alone.
				if (!open.Modal)
					continue;
				// Message boxes are recognised by their private msgbox_text field.
				FieldInfo text = open.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
				if (text != null)
				{
					messages.Add((string)text.GetValue(open));
					open.DialogResult = messageAnswer;
				}
				else if (editorAnswer != null)
				{
					editorAnswer(open);
				}
			}
		}

		ListView Files => Get<ListView>(form, "lvwFiles");
		DataListControl List => Get<DataListControl>(form, "dataListControl1");
		ListView Rows => Get<ListView>(List, "listView");

		static string[] Texts(ListView view, int column = 0)
		{
			return view.Items.Cast<ListViewItem>().Select(i => i.SubItems[column].Text).ToArray();
		}

		// Selects the file row of the given type text and waits for its items.
		void Select(string type)
		{
			// Single fails when two rows share the type text, as the two "Reporting Points" rows
			// do.
			ListViewItem row = Files.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == type);
			row.Selected = true;
			// Waits until the items arrive or a message box reports a failed load.
			Pump(() => List.Data != null || messages.Count != 0);
		}

		void PasteAirspace(params string[] names)
		{
			// One Danger airspace block per name, each a circle at 51 -1 with radius 1 and a blank
			// line after it.
			string text = string.Concat(names.Select(n => "Airspace\nType=Danger\nClassification=None\nActive=Always\nApplicability=All\nName=" + n + "\nBottom=Height 0\nTop=Altitude 1000\nCircle=51 -1 1\nEnd\n\n"));
			Clipboard.SetText(text);
			// The private paste handler is called directly with the list control as sender.
			Call(List, "buttonPaste_Click", List, EventArgs.Empty);
		}

		[Fact]
		public void OpeningTheSampleFolderListsItsFiles()
		{
			Run(() => {
				Open(folder);

				Assert.IsType<FilesystemDataProvider>(Program.DataProvider);
				// Sorted by file name, one group named after the last two folders.
				Assert.Equal(new[] { "Airfields", "Airspace", "Routes", "Instrument Reporting Points", "Obstructions",
					"Radio Navigation Aids", "Reporting Points", "Reporting Points" }, Texts(Files, 1));
				// Column 0 shows the file's base name, which is "Wessex" for every sample file.
				Assert.All(Texts(Files), t => Assert.Equal("Wessex", t));
				// FileImageType order: RadioAid 0, Obstruction 1, Airfield 2, VRP 3, IRP 4, Airspace 5, Airways 6.
				Assert.Equal(new[] { 2, 5, 6, 4, 1, 0, 3, 3 }, Files.Items.Cast<ListViewItem>().Select(i => i.ImageIndex).ToArray());
				Assert.Equal(@"UK\South", Assert.Single(Files.Groups.Cast<ListViewGroup>()).Header);
				// One image per file kind, seven in all.
				Assert.Equal(7, Files.LargeImageList.Images.Count);
			});
		}

		[Fact]
		public void SelectingAFileShowsItsItems()
		{
			Run(() => {
				Open(folder);
				Select("Radio Navigation Aids");

				// The three lines of Wessex.radioaids.csv, in file order.
				Assert.Equal(new[] { "Southampton", "Goodwood", "Eastleigh" }, Texts(Rows));
				// Column 2 holds the identifier.
				Assert.Equal(new[] { "SAM", "GWC", "EAS" }, Texts(Rows, 2));
				Assert.Equal(3, ((List<RadioAid>)List.Data).Count);
			});
		}

		[Fact]
		public void ANewItemMarksTheFileChangedAndSaveWritesIt()
		{
			Run(() => {
				Open(folder);
				Select("Radio Navigation Aids");
				// Gives the new radio aid to the editor dialog and closes it with OK.
				editorAnswer = dialog =>
				{
					RadioAid aid = new RadioAid("Midhurst", "MID", new EarthPosition(51.0539, -0.6247)) { Type = RadioAidType.VorDme, Frequency = 114.0 };
					((RadioAidEditor)dialog).Populate(aid);
					dialog.DialogResult = DialogResult.OK;
				};

				// The editor opens modally; the timer fills it in through editorAnswer.
				List.NewItem();

				ListViewItem fileRow = Files.SelectedItems[0];
				// The file row gains " (changed)" until saved.
				Assert.Equal("Wessex (changed)", fileRow.Text);
				Assert.Equal("Midhurst", Rows.Items[3].Text);
				ToolStripButton save = Get<ToolStripButton>(form, "buttonSave");
				Assert.True(save.Enabled);

				save.PerformClick();
				// Saving is asynchronous; the button disables once it completes.
				Pump(() => !save.Enabled);

				Assert.Equal("Wessex", fileRow.Text);
				using (FileStream stream = File.OpenRead(Path.Combine(folder, "Wessex.radioaids.csv")))
				{
					// Reading the file from disk checks what was actually written, not what the
					// window holds.
					RadioAid[] saved = RadioAidLoader.LoadRadioAids(stream, null).Entities.ToArray();
					Assert.Equal(new[] { "Southampton", "Goodwood", "Eastleigh", "Midhurst" }, saved.Select(a => a.Location).ToArray());
					Assert.Equal(114.0, saved[3].Frequency);
				}
			});
		}

		[Fact]
		public void AFileThatCannotBeReadShowsTheNoticeAndStaysUnselected()
		{
			Run(() => {
				// "Broken" sorts before "Wessex", so it is the first file row.
				File.WriteAllText(Path.Combine(folder, "Broken.airspace"), "this is not airspace");
				Open(folder);

				ListViewItem broken = Files.Items[0];
				Assert.Equal("Broken", broken.Text);
				broken.Selected = true;
				Pump(() => messages.Count != 0);
				// Lets the deselection that follows the notice take effect.
				Application.DoEvents();

				Assert.StartsWith("The data could not be loaded.", Assert.Single(messages));
				Assert.False(broken.Selected);
				Assert.Null(List.Data);
				Assert.False(List.Enabled);
			});
		}

		[Fact]
		public void NotamModeDrawsItemEAsTheFirstAirspace()
		{
			Run(() => {
				// /notam with a JSON file opens a depiction instead of a folder.
				Open("/notam", Path.Combine(Samples, "notam.json"));
				Pump(() => List.Data != null);
				Application.DoEvents();

				Assert.IsType<NotamDepictionDataProvider>(Program.DataProvider);
				Assert.Equal("Save and Close", Get<ToolStripButton>(form, "buttonSave").Text);
				// "2nm radius of 5107N00130W sfc-6000ft amsl": 51 + 7/60 N, 1.5 W (positions are held as floats).
				AirspaceEntity airspace = ((List<AirspaceEntity>)List.Data)[0];
				CircleGeometry circle = Assert.IsType<CircleGeometry>(airspace.Geometry);
				Assert.Equal(2, circle.Radius);
				// 51 + 7/60 is about 51.11667 degrees.
				Assert.Equal(51 + 7 / 60.0, circle.Centre.LatitudeInDegrees, 1e-5);
				Assert.Equal(-1.5, circle.Centre.LongitudeInDegrees, 1e-5);
				Assert.True(airspace.VerticalGeometry.Bottom == VerticalPosition.Surface);
				Assert.True(airspace.VerticalGeometry.Top == VerticalPosition.Altitude(6000));
				Assert.Equal("NOTAM", Rows.Items[0].Text);
				Assert.Equal("Depiction (changed)", Files.Items[0].Text);
			});
		}

		[Fact]
		public void ADepictionSaveTheServerDoesNotTakeShowsTheNoticeAndTheWindowStaysOpen()
		{
			string savedBaseAddress = ServerQuery.BaseAddress;
			// Saves go to a local port from FreePort, where the request is expected to fail.
			ServerQuery.BaseAddress = "http://127.0.0.1:" + AdminServerTestBase.FreePort();
			try {
				Run(() => {
					Open("/notam", Path.Combine(Samples, "notam.json"));
					Pump(() => List.Data != null);

					Get<ToolStripButton>(form, "buttonSave").PerformClick();
					Pump(() => messages.Count != 0);
					Application.DoEvents();

					Assert.StartsWith("The data could not be saved.", Assert.Single(messages));
					// The window stays open and the depiction stays marked changed after the
					// failure.
					Assert.False(form.IsDisposed);
					Assert.Equal("Depiction (changed)", Files.Items[0].Text);
				});
			} finally {
				ServerQuery.BaseAddress = savedBaseAddress;
			}
		}

		[Fact]
		public void InsertGoesBeforeTheSelectionOrAtTheEnd()
		{
			Run(() => {
				Open(folder);
				Select("Airspace");
				string[] before = Texts(Rows);
				// Switches paste to insert before the selected row.
				Get<ToolStripButton>(List, "buttonInsertBeforeSelection").PerformClick();

				// Before the selected second row, in paste order.
				Rows.Items[1].Selected = true;
				PasteAirspace("A", "B");
				// With rows x0, x1, x2, pasting A and B before x1 gives x0, A, B, x1, x2.
				string[] expected = new[] { before[0], "A", "B" }.Concat(before.Skip(1)).ToArray();
				Assert.Equal(expected, Texts(Rows));
				Assert.Equal(expected, ((List<AirspaceEntity>)List.Data).Select(a => a.Name).ToArray());

				// With no selection, at the end.
				Rows.SelectedItems.Clear();
				// With nothing selected, the paste goes to the end even in insert-before mode.
				PasteAirspace("C");
				Assert.Equal("C", Rows.Items[Rows.Items.Count - 1].Text);

				// Insert at End ignores the selection.
				Get<ToolStripButton>(List, "buttonInsertAtEnd").PerformClick();
				Rows.Items[0].Selected = true;
				// In insert-at-end mode the selected first row is ignored.
				PasteAirspace("D");
				Assert.Equal(expected.Concat(new[] { "C", "D" }).ToArray(), ((List<AirspaceEntity>)List.Data).Select(a => a.Name).ToArray());
				Assert.True(List.Modified);
			});
		}

		[Fact]
		public void SortingByAColumnAndItsUndo()
		{
			Run(() => {
				Open(folder);
				Select("Radio Navigation Aids");
				ToolStripButton newButton = Get<ToolStripButton>(List, "buttonNew");

				// Identifier column: EAS, GWC, SAM ascending, then reversed by a second click.
				Call(List, "listView_ColumnClick", Rows, new ColumnClickEventArgs(2));
				// Ascending sort marks the header with ▲ and disables New while sorted.
				Assert.Equal(new[] { "EAS", "GWC", "SAM" }, Texts(Rows, 2));
				Assert.Equal("Identifier ▲", Rows.Columns[2].Text);
				Assert.False(newButton.Enabled);
				// A second click on the same column reverses the order and the arrow.
				Call(List, "listView_ColumnClick", Rows, new ColumnClickEventArgs(2));
				Assert.Equal(new[] { "SAM", "GWC", "EAS" }, Texts(Rows, 2));
				Assert.Equal("Identifier ▼", Rows.Columns[2].Text);

				// Undo sort removes the arrow from the header and enables New again.
				Get<ToolStripButton>(List, "buttonUndoSort").PerformClick();
				Assert.Equal(new[] { "SAM", "GWC", "EAS" }, Texts(Rows, 2));
				Assert.Equal(new[] { "Southampton", "Goodwood", "Eastleigh" }, Texts(Rows));
				Assert.Equal("Identifier", Rows.Columns[2].Text);
				Assert.True(newButton.Enabled);
			});
		}

		[Fact]
		public void DeleteKeyRemovesSeveralRowsAfterConfirmation()
		{
			Run(() => {
				Open(folder);
				Select("Radio Navigation Aids");
				Rows.Items[0].Selected = true;
				// Two rows are selected, so both go with one confirmation.
				Rows.Items[2].Selected = true;

				// Answering No keeps them.
				messageAnswer = DialogResult.No;
				// The timer answers the confirmation with No, so nothing is removed.
				Call(List, "listView_KeyDown", Rows, new KeyEventArgs(Keys.Delete));
				Assert.Equal(3, Rows.Items.Count);

				messageAnswer = DialogResult.Yes;
				Call(List, "listView_KeyDown", Rows, new KeyEventArgs(Keys.Delete));
				// One confirmation per Delete press, two in all.
				Assert.Equal(2, messages.Count);
				Assert.Equal(new[] { "Goodwood" }, Texts(Rows));
				Assert.Equal(new[] { "Goodwood" }, ((List<RadioAid>)List.Data).Select(a => a.Location).ToArray());
				Assert.True(List.Modified);
				Assert.Equal("Wessex (changed)", Files.SelectedItems[0].Text);
			});
		}

		[Fact]
		public void ClosingWithUnsavedChangesAsksAndYesSavesBeforeTheWindowCloses()
		{
			Run(() => {
				Open(folder);
				Select("Airspace");
				// Over FileStream's 4096-byte buffer, so the write does not finish at once.
				PasteAirspace(Enumerable.Range(1, 40).Select(i => "Close " + i).ToArray());
				messageAnswer = DialogResult.Yes;

				// Closing with unsaved changes asks first; Yes starts the save.
				form.Close();

				Assert.Equal("There are unsaved changes. Do you want to save them before closing?", Assert.Single(messages));
				// The window waits for the save, then closes.
				Assert.False(form.IsDisposed);
				// The form is only disposed after the save finishes.
				Pump(() => form.IsDisposed);
				// 43 is the 40 pasted items plus the sample file's three.
				using (FileStream stream = File.OpenRead(Path.Combine(folder, "Wessex.airspace")))
					Assert.Equal(43, AirspaceLoader.LoadData(stream).Entities.Count());
			});
		}

		[Fact]
		public void ViewPlateOpensThePlateAddress()
		{
			Run(() => {
				// A stand-in xdg-open on the path notes the address it is given.
				string bin = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(folder)), "bin");
				string opened = Path.Combine(bin, "opened");
				Directory.CreateDirectory(bin);
				// The script writes to a .new file and renames it, so File.Exists only sees a
				// finished file.
				File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > '" + opened + ".new'\nmv '" + opened + ".new' '" + opened + "'\n");
				System.Diagnostics.Process.Start("chmod", "+x '" + Path.Combine(bin, "xdg-open") + "'").WaitForExit();
				string path = Environment.GetEnvironmentVariable("PATH");
				// Prepended so this xdg-open is found before the system's.
				Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
				try {
					Open("/plate", Path.Combine(Samples, "plate.json"));
					Get<ToolStripButton>(form, "buttonViewPlate").PerformClick();
					Pump(() => File.Exists(opened));
				} finally {
					// PATH is restored even if opening or waiting fails.
					Environment.SetEnvironmentVariable("PATH", path);
				}

				// PlateId 4711 of samples/plate.json.
				Assert.Equal("https://admin.chartdata.example/Plates/Download/4711", File.ReadAllText(opened).Trim());
			});
		}

		[Fact]
		public void PastingTextThatIsNotItemDataChangesNothing()
		{
			Run(() => {
				Open(folder);
				Select("Airspace");
				string[] before = Texts(Rows);

				// Text that does not parse as airspace.
				Clipboard.SetText("Hello, this is not airspace");
				Call(List, "buttonPaste_Click", List, EventArgs.Empty);

				// One error notice, with rows, the modified flag and the file row all unchanged.
				Assert.Equal("There was an error interpreting the data on the clipboard.", Assert.Single(messages));
				Assert.Equal(before, Texts(Rows));
				Assert.False(List.Modified);
				Assert.Equal("Wessex", Files.SelectedItems[0].Text);
			});
		}
	}
}
