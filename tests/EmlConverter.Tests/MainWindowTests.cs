/*
 * Tests the main window's widgets, its folder tree, the output options, the checks made before
 * converting, and how the program ends. xUnit builds a new instance for each test, so each test
 * gets its own window, which Dispose destroys. Private widgets are read by field name through
 * Ui.Get, and file choosers and messages are answered through Ui.Choose and Ui.Message. Rows
 * reduces the tree to "depth name checked" strings so that whole trees can be compared at once.
 */
using System;
using System.IO;
using System.Linq;
using Gtk;
using Action = System.Action;
using Xunit;

namespace EmlConverter.Tests {
	public class MainWindowTests : IDisposable {
		private readonly miveVan.MainWindow window = Ui.MainWindow();

		public void Dispose() {
			window.Destroy();
		}

		private string[] Rows() {
			TreeStore store = (TreeStore)Ui.Get<TreeView>(window, "_folderTreeView").Model;
			System.Collections.Generic.List<string> rows = new System.Collections.Generic.List<string>();
			// Column 2 holds the name and column 0 the check state. Returning false lets Foreach
			// go on to the next row.
			store.Foreach((model, path, iter) => { rows.Add(path.Depth + " " + model.GetValue(iter, 2) + " " + model.GetValue(iter, 0)); return false; });
			// The root row comes first; the folders below it in the file system's order.
			return rows.Take(1).Concat(rows.Skip(1).OrderBy(row => row.Substring(2))).ToArray();
		}

		private string OpenTree() {
			// Ui.Temp adds a new Guid to the name, so every call makes a fresh folder.
			string root = Ui.Temp("source");
			Directory.CreateDirectory(Path.Combine(root, "a", "a1"));
			Directory.CreateDirectory(Path.Combine(root, "b"));
			Ui.Choose(root, () => Ui.Get<Gtk.Action>(window, "_openFolder").Activate());
			return root;
		}

		[Fact]
		public void OpensWithItsWidgetsInTrialMode() {
			Assert.True(window.Visible);
			Assert.Equal(a.b.깘(), window.Title);
			Assert.Equal(6, Ui.Get<Toolbar>(window, "ToolBar").NItems);
			Assert.All(Ui.Get<HBox>(window, "hbox27").Children, image => Assert.NotNull(((Image)image).Pixbuf));
			ComboBox options = Ui.Get<ComboBox>(window, "_comboBoxOptions");
			Assert.Equal(8, options.Model.IterNChildren());
			Assert.Equal("pst", options.ActiveText);
			Assert.True(Ui.Get<Button>(window, "_okButton").Visible);
			Assert.True(Ui.Get<Entry>(window, "txtFilesPath").Visible);
		}

		[Fact]
		public void OpenFolderListsTheTreeCheckedRootFirst() {
			OpenTree();
			Assert.Equal(new[] { "1 " + a.b.꺟() + " True", "2 a True", "3 a1 True", "2 b True" }, Rows());
			// Four rows are listed, root included, and selectedItems holds one entry for each.
			Assert.Equal(4, Ui.Get<System.Collections.Generic.List<깬.FolderEntry>>(window, "selectedItems").Count);
			string other = Ui.Temp("other");
			// Opening a folder that has no subfolders replaces the whole tree with the root row
			// alone.
			Ui.Choose(other, () => Ui.Get<Button>(window, "_openFolderButton").Click());
			Assert.Equal(new[] { "1 " + a.b.꺟() + " True" }, Rows());
		}

		[Fact]
		public void ActivatingARowTogglesItsSubtree() {
			OpenTree();
			TreeView tree = Ui.Get<TreeView>(window, "_folderTreeView");
			TreeIter folderA;
			tree.Model.GetIterFromString(out folderA, "0:0");
			// The order of a and b on disk is not fixed. Whichever folder sits at path 0:0 is the
			// one unchecked: a together with a1, or b alone.
			string[] expected = tree.Model.GetValue(folderA, 2).Equals("a")
				? new[] { "1 " + a.b.꺟() + " True", "2 a False", "3 a1 False", "2 b True" }
				: new[] { "1 " + a.b.꺟() + " True", "2 a True", "3 a1 True", "2 b False" };
			tree.ActivateRow(new TreePath("0:0"), tree.Columns[0]);
			Assert.Equal(expected, Rows());
			// Activating the root row clears every check, and a second activation sets them all
			// again.
			tree.ActivateRow(new TreePath("0"), tree.Columns[0]);
			Assert.All(Rows(), row => Assert.EndsWith("False", row));
			tree.ActivateRow(new TreePath("0"), tree.Columns[0]);
			Assert.All(Rows(), row => Assert.EndsWith("True", row));
		}

		[Fact]
		public void OptionsSwitchTheOutputRowAndTheFolderButtonFillsIt() {
			ComboBox options = Ui.Get<ComboBox>(window, "_comboBoxOptions");
			HBox outputRow = Ui.Get<HBox>(window, "hbox2");
			options.Active = 6;
			Assert.False(outputRow.Sensitive);
			options.Active = 7;
			Assert.False(outputRow.Sensitive);
			options.Active = 5;
			Assert.True(outputRow.Sensitive);
			string output = Ui.Temp("output");
			Ui.Choose(output, () => Ui.Get<Button>(window, "folderPathSelectButton").Click());
			Assert.Equal(output, Ui.Get<Entry>(window, "txtFilesPath").Text);
		}

		[Fact]
		public void ConvertChecksForAFolderThenForAnOutputFolder() {
			Button convert = Ui.Get<Button>(window, "_okButton");
			Assert.Equal(a.b.꺥(), Ui.Message(() => convert.Click()));
			OpenTree();
			// A folder is now open but no output folder has been chosen, so a different message
			// shows.
			Assert.Equal(a.b.꺅(), Ui.Message(() => convert.Click()));
		}

		[Fact]
		public void QuitAndClosingTheWindowEndTheProgram() {
			Action<Action<miveVan.MainWindow>> run = quit => {
				bool quitting = false;
				// Main is run by reflection inside Drive, so the step fires while Main waits in
				// its loop. The step picks any visible main window other than the test's own.
				Ui.Drive(() => typeof(miveVan.MainWindow).Assembly.GetType("깬.Program").GetMethod("Main").Invoke(null, new object[] { new string[0] }), () => {
					miveVan.MainWindow started = Window.ListToplevels().OfType<miveVan.MainWindow>().FirstOrDefault(w => w.Visible && w != window);
					// The step fires every 50 ms; quitting makes sure quit is called only once.
					if (started != null && !quitting) {
						quitting = true;
						quit(started);
						started.Destroy();
					}
				});
				// Reached only after Main has returned, and it shows that its window was actually
				// found and quit.
				Assert.True(quitting);
			};
			run(started => Ui.Get<Gtk.Action>(started, "_quit").Activate());
			// Ui.Close sends a delete event, as closing the window by hand would.
			run(started => Ui.Close(started));
		}
	}
}
