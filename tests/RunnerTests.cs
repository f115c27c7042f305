/*
 * Covers the runner's editing side through its private handlers, reached by reflection. It tests
 * tool checks at start-up, group naming and the concurrent mark, delete and clear, saving and
 * loading a spec, path rebasing for a moved spec, malformed specs, a spec given on the command
 * line, and drag and drop. Ui.Answering answers the modal dialogs a handler opens, in order, using
 * the actions passed to it. Runner.Quit clears changesMade before closing, so no exit question
 * appears. Describe renders the tree as text for comparison.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CSProProductionRunner;
using Xunit;

namespace Tests
{
    public class RunnerSpecTests
    {
        /// <summary>
        /// A group prints as its text, then a plus when expanded, then its children in brackets; a
        /// file prints as its text alone. An expanded G &lt;concurrent&gt; holding a and a
        /// collapsed S with b reads G &lt;concurrent&gt;+[a,S[b]].
        /// </summary>
        private static string Describe(TreeNodeCollection tnc)
        {
            return string.Join(",", tnc.Cast<TreeNode>().Select(tn => ((PffTreeEntry)tn.Tag).Group
                ? tn.Text + (tn.IsExpanded ? "+" : "") + "[" + Describe(tn.Nodes) + "]" : tn.Text));
        }

        [Fact]
        public void StartFindsTheToolsAndShowsTheEmptyWildcardBoxes()
        {
            Ui.Within(60, () =>
            {
                Form1 form = Runner.Start();
                RunData runData = Runner.Get<RunData>(form, "runData");
                Assert.True(File.Exists(runData.csbatch));
                Assert.EndsWith("CSBatch.exe", runData.csbatch);
                // pffEditor must name an existing file once the form has loaded.
                Assert.True(File.Exists(Runner.Get<string>(form, "pffEditor")));
                // Both wildcard boxes hold only their placeholder entry while no groups or
                // parameters exist.
                Assert.Equal(new object[] { "<No Group>" }, Runner.Get<ComboBox>(form, "comboBoxReplacementParameters").Items.Cast<object>());
                Assert.Equal(new object[] { "<No Parameter>" }, Runner.Get<ComboBox>(form, "comboBoxWildcard").Items.Cast<object>());
                Assert.True(form.Visible);
                Runner.Quit(form);
            });
        }

        [Fact]
        public void WithoutTheToolsItShowsItsMessageAndEnds()
        {
            Ui.Within(60, () =>
            {
                // An empty new folder is given as the tool path, so no tool executable can be
                // found there.
                Runner.Settings(Runner.NewFolder().Substring(1) + "\\");
                string message = null;
                // The first dialog's text is kept for the check below, and the form is expected to
                // have disposed itself afterwards.
                Form1 form = Runner.Show(d => { message = Ui.TextOf(d); d.Close(); });
                Application.DoEvents();
                Assert.Contains("At least one CSPro application files is missing: CSBatch.exe", message);
                Assert.True(form.IsDisposed);
            });
        }

        [Fact]
        public void GroupsAreNamedThroughNameFormAndKeepTheirConcurrentMark()
        {
            Ui.Within(60, () =>
            {
                Form1 form = Runner.Start();
                TreeView tree = Runner.Tree(form);
                Form nameForm = null;
                // The first answer leaves the name empty, which raises a second dialog asking for
                // a name. That dialog is closed, and the NameForm, still open, is then filled with
                // Daily.
                var seen = Ui.Answering(() => Runner.Click(form, "addGroupButton_Click"),
                    d => { nameForm = d; Runner.Name("")(d); },
                    d => { d.Close(); Runner.Name("Daily")(nameForm); });
                Assert.Contains("Enter a name.", seen[1]);
                Assert.Equal("Daily", tree.SelectedNode.Text);

                // Each call toggles the <concurrent> suffix. Renaming in between keeps the suffix,
                // and the second toggle removes it.
                Runner.Call(form, "flipConcurrentStatus", null, EventArgs.Empty);
                Assert.Equal("Daily <concurrent>", tree.SelectedNode.Text);
                Ui.Answering(() => Runner.Click(form, "renameButton_Click"), Runner.Name("Nightly"));
                Assert.Equal("Nightly <concurrent>", tree.SelectedNode.Text);
                Runner.Call(form, "flipConcurrentStatus", null, EventArgs.Empty);
                Assert.Equal("Nightly", tree.SelectedNode.Text);
                Runner.Quit(form);
            });
        }

        [Fact]
        public void DeleteSelectsTheNextOrElseThePreviousNodeAndClearEmptiesTheTree()
        {
            Ui.Within(60, () =>
            {
                Form1 form = Runner.Start();
                TreeView tree = Runner.Tree(form);
                tree.Nodes.AddRange(new[] { Runner.Node("a.pff", false), Runner.Node("b.pff", false), Runner.Node("c.pff", false) });
                tree.SelectedNode = tree.Nodes[1];
                Runner.Click(form, "deleteButton_Click");
                // Deleting the middle of three nodes selects the one after it. Deleting that last
                // node then falls back to the one before, and the Delete key behaves like the
                // button.
                Assert.Equal("c.pff", tree.SelectedNode.Text);
                Runner.Call(form, "pffTree_KeyUp", tree, new KeyEventArgs(Keys.Delete));
                Assert.Equal("a.pff", tree.SelectedNode.Text);
                Assert.Equal("a.pff", Describe(tree.Nodes));
                // A left click near the bottom of the tree lands below every node, which clears
                // the selection and disables Delete and Run.
                Runner.Call(form, "pffTree_MouseClick", tree, new MouseEventArgs(MouseButtons.Left, 1, 5, tree.Height - 5, 0));
                Assert.Null(tree.SelectedNode);
                Assert.False(Runner.Get<Button>(form, "deleteButton").Enabled || Runner.Get<Button>(form, "runButton").Enabled);
                tree.Nodes.Add(Runner.Node("G", true, Runner.Node("x.pff", false)));
                tree.SelectedNode = tree.Nodes[1].Nodes[0];
                // A file inside a group can be deleted, which leaves the group empty but still in
                // place.
                Runner.Click(form, "deleteButton_Click");
                Assert.Empty(tree.Nodes[1].Nodes);

                // The wildcard lists are filled so the test can see that clearing empties them as
                // well as the tree.
                Runner.Get<ArrayList>(form, "wildcardGroups").Add("Regions");
                Runner.Get<ArrayList>(form, "wildcardParameters").Add("north");
                Runner.Click(form, "clearButton_Click");
                Assert.Empty(tree.Nodes);
                Assert.Empty(Runner.Get<ArrayList>(form, "wildcardGroups"));
                Runner.Quit(form);
            });
        }

        [Fact]
        public void SaveThenLoadGivesTheSameSpec()
        {
            Ui.Within(60, () =>
            {
                string dir = Runner.NewFolder();
                string a = Runner.Pff(dir, "a.pff", "Batch"), b = Runner.Pff(dir, "b.pff", "Entry"), c = Path.Combine(dir, "c.bat");
                File.WriteAllText(c, "echo c");
                Form1 form = Runner.Start();
                TreeView tree = Runner.Tree(form);
                tree.Nodes.Add(Runner.Node("G <concurrent>", true, Runner.Node(a, false), Runner.Node("S", true, Runner.Node(b, false))));
                tree.Nodes.Add(Runner.Node(c, false));
                tree.Nodes[0].Expand();
                form.Text = "Nightly run";
                Runner.Get<NumericUpDown>(form, "concurrentProcesses").Value = 3;
                Runner.Get<CheckBox>(form, "shutdownBox").Checked = true;
                Runner.Get<ArrayList>(form, "wildcardGroups").AddRange(new[] { "Regions", "All" });
                Runner.Get<ArrayList>(form, "wildcardParameters").AddRange(new[] { "north" + Environment.NewLine + "south", "%%Regions%%" });
                string spec = Path.Combine(dir, "spec.pffRunner");
                Runner.Set(form, "changesMade", true);
                // Cancelling the save dialog leaves changesMade set; the second save goes through
                // to spec.
                Ui.Answering(() => Runner.Click(form, "saveButton_Click"), d => Ui.Click(d, "Cancel"));
                Assert.True(Runner.Get<bool>(form, "changesMade"));
                Ui.Answering(() => Runner.Click(form, "saveButton_Click"), Runner.FileDialog(spec, "Save"));
                string saved = Describe(tree.Nodes);
                Runner.Quit(form);

                form = Runner.Show();
                Ui.Answering(() => Runner.Click(form, "loadButton_Click"), Runner.FileDialog(spec, "Open"));
                Assert.Equal(saved, Describe(Runner.Tree(form).Nodes));
                // Expansion state survives the round trip: G keeps its plus mark and S stays
                // collapsed.
                Assert.Equal("G <concurrent>+[" + a + ",S[" + b + "]]," + c, saved);
                Assert.Equal("Nightly run", form.Text);
                Assert.Equal(3, Runner.Get<NumericUpDown>(form, "concurrentProcesses").Value);
                Assert.True(Runner.Get<CheckBox>(form, "shutdownBox").Checked);
                Assert.Equal(new object[] { "Regions", "All" }, Runner.Get<ArrayList>(form, "wildcardGroups").ToArray());
                Assert.Equal(new object[] { "north" + Environment.NewLine + "south", "%%Regions%%" }, Runner.Get<ArrayList>(form, "wildcardParameters").ToArray());
                // Loading records the loaded path and resets changesMade.
                Assert.Equal(spec, Runner.Get<string>(form, "lastOpenedFilename"));
                Assert.False(Runner.Get<bool>(form, "changesMade"));
                Runner.Quit(form);
            });
        }

        [Fact]
        public void AMovedSpecFindsItsFilesThroughItsPathReference()
        {
            Ui.Within(60, () =>
            {
                // win is the folder in backslash form, which is the form the spec's paths use.
                string dir = Runner.NewFolder(), win = dir.Replace('/', '\\');
                Directory.CreateDirectory(Path.Combine(dir, "new", "b"));
                Runner.Pff(Directory.CreateDirectory(Path.Combine(dir, "new", "c")).FullName, "x.pff", "Batch");
                // The spec says it lived in old\b, with its file at old\c\x.pff, but only
                // new\c\x.pff exists. Loaded from new\b, the file is expected at new\c\x.pff, in
                // the same position relative to the spec as before.
                File.WriteAllText(Path.Combine(dir, "new", "b", "spec.pffRunner"), string.Join("\r\n",
                    "[CSPro Production Runner]", "[NumberProcesses]", "1", "[PathReference]", win + @"\old\b\", "[Tree]", win + @"\old\c\x.pff"));
                Form1 form = Runner.Start();
                Runner.Call(form, "LoadFile", win + @"\new\b\spec.pffRunner");
                Assert.Equal(win + @"\new\c\x.pff", Describe(Runner.Tree(form).Nodes));
                Runner.Quit(form);
            });
        }

        [Fact]
        public void AMalformedSpecGivesTheMessage()
        {
            Ui.Within(60, () =>
            {
                string dir = Runner.NewFolder();
                Form1 form = Runner.Start();
                Runner.Set(form, "changesMade", true);
                // There are three bad texts: a wrong header, a spec without a PathReference, and
                // one whose tree opens a group and then ends. Each must give the load-failure
                // message and leave lastOpenedFilename null.
                foreach (string text in new[] { "[Other Program]", "[CSPro Production Runner]\n[NumberProcesses]\n1\n[Tree]", "[CSPro Production Runner]\n[NumberProcesses]\n1\n[PathReference]\n\\\n[Tree]\n[Group]\nG" })
                {
                    string spec = Path.Combine(dir, "bad.pffRunner");
                    File.WriteAllText(spec, text);
                    var seen = Ui.Answering(() => Runner.Call(form, "LoadFile", spec), d => d.Close());
                    Assert.Contains("could not be loaded as a CSPro Production Runner file", seen.Single());
                    Assert.Null(Runner.Get<string>(form, "lastOpenedFilename"));
                }
                // changesMade was set before the loop, so closing the form asks for confirmation,
                // which is answered Yes.
                var asked = Ui.Answering(form.Close, m => Ui.Click(m, "Yes"));
                Assert.Contains("Would you really like to exit?", asked.Single());
            });
        }

        [Fact]
        public void ASpecOnTheCommandLineIsLoaded()
        {
            Ui.Within(60, () =>
            {
                Runner.Settings();
                string dir = Runner.NewFolder(), spec = Path.Combine(dir, "spec.pffRunner");
                // The title includes the folder's unique name, so this window can be told apart
                // from any other.
                File.WriteAllText(spec, "[CSPro Production Runner]\n[NumberProcesses]\n1\n[WindowTitle]\nLoaded " + Path.GetFileName(dir) + "\n[PathReference]\n\\\n[Tree]\n");
                Runner.Launch("\"" + spec + "\"", () =>
                {
                    string windows = "";
                    // The program runs as a separate process, so only its window title can be seen
                    // from here. The loop lists the root window tree every 200 ms, up to 100
                    // times, until the loaded title appears.
                    for (int i = 0; i < 100 && !windows.Contains("Loaded " + Path.GetFileName(dir)); i++)
                    {
                        System.Threading.Thread.Sleep(200);
                        var xwininfo = Process.Start(new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true });
                        windows = xwininfo.StandardOutput.ReadToEnd();
                    }
                    Assert.Contains("Loaded " + Path.GetFileName(dir), windows);
                });
            });
        }

        [Fact]
        public void DroppedFoldersSpecsAndNodesGoWhereTheyAreDropped()
        {
            Ui.Within(60, () =>
            {
                string dir = Runner.NewFolder();
                string y = Runner.Pff(dir, "y.pff", "Batch");
                string x = Runner.Pff(Directory.CreateDirectory(Path.Combine(dir, "sub")).FullName, "x.pff", "Batch");
                string specs = Runner.NewFolder();
                File.WriteAllText(Path.Combine(specs, "daily.pffRunner"), "[CSPro Production Runner]\n[NumberProcesses]\n1\n[PathReference]\n\\\n[Tree]\n" + y + "\n");
                Form1 form = Runner.Start();
                TreeView tree = Runner.Tree(form);
                // A point near the bottom of the tree lies below every node, so a drop there goes
                // to the end of the top level.
                var below = tree.PointToScreen(new System.Drawing.Point(5, tree.Height - 5));
                Action<IDataObject> drop = data => Runner.Call(form, "pffTree_DragDrop", tree,
                    new DragEventArgs(data, 0, below.X, below.Y, DragDropEffects.All, DragDropEffects.Move));

                tree.Nodes.Add(Runner.Node(y, false));
                tree.SelectedNode = tree.Nodes[0];
                // Dragging a node over empty space is expected to leave Delete disabled.
                Runner.Call(form, "pffTree_DragOver", tree, new DragEventArgs(new DataObject(tree.Nodes[0]), 0, below.X, below.Y, DragDropEffects.All, DragDropEffects.Move));
                Assert.False(Runner.Get<Button>(form, "deleteButton").Enabled);
                tree.Nodes.Clear();
                // A dropped folder brings in the .pff files beneath it, subfolders included, here
                // x and then y.
                drop(new DataObject(DataFormats.FileDrop, new[] { dir }));
                Assert.Equal(x + "," + y, Describe(tree.Nodes));
                // A dropped spec becomes a group named after the file, holding that spec's tree.
                drop(new DataObject(DataFormats.FileDrop, new[] { specs.Replace('/', '\\') + @"\daily.pffRunner" }));
                Assert.Equal(x + "," + y + ",daily[" + y + "]", Describe(tree.Nodes).Replace("+", ""));

                TreeNode group = tree.Nodes[2];
                var onGroup = tree.PointToScreen(new System.Drawing.Point(group.Bounds.X + 2, group.Bounds.Y + 2));
                // Dropping the first node onto the group moves it to the end of the group's
                // children and removes it from the top level.
                Runner.Call(form, "pffTree_DragDrop", tree, new DragEventArgs(new DataObject(tree.Nodes[0]), 0, onGroup.X, onGroup.Y, DragDropEffects.All, DragDropEffects.Move));
                Assert.Equal(y + ",daily[" + y + "," + x + "]", Describe(tree.Nodes).Replace("+", ""));
                Runner.Quit(form);
            });
        }
    }
}
