/*
 * xUnit tests that drive the production runner's Form1 and its dialogs through the Runner and Ui
 * helpers, reaching private fields and handlers by name. They check how wildcard groups are edited
 * and listed, and how a parameter file expands into per-parameter copies that run and are logged.
 * They also cover refusals of files that mix parameter kinds or have no parameter selected, saved
 * editor and double-click settings, a spec run from the command line, and the unsaved-changes
 * prompt on close. Most tests build a fresh form from a helper and end with Runner.Quit.
 */
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CSProProductionRunner;
using Xunit;

namespace Tests
{
    public class WildcardSettingsTests
    {
        /// <summary>
        /// Clicks "&amp;Add Group" and answers its name prompt with name, then puts the
        /// CRLF-separated parameters into the dialog's text box; Single throws unless the dialog
        /// holds exactly one TextBox.
        /// </summary>
        private static void AddGroup(Form wildcardForm, string name, string parameters)
        {
            Ui.Answering(() => Ui.Click(wildcardForm, "&Add Group"), Runner.Name(name));
            Ui.All(wildcardForm).OfType<TextBox>().Single().Text = parameters;
        }

        /// <summary>
        /// Copies the named combo box's items into an array so Assert.Equal can compare them, in
        /// order, with a literal array.
        /// </summary>
        private static object[] Items(Form1 form, string comboBox)
        {
            return Runner.Get<ComboBox>(form, comboBox).Items.Cast<object>().ToArray();
        }

        /// <summary>Starts the runner with the wildcard group Regions: north, south, east.</summary>
        private static Form1 StartWithRegions()
        {
            Form1 form = Runner.Start();
            // The two ArrayLists are parallel: entry i of wildcardParameters holds the
            // CRLF-separated parameters of group i, so both must be added before the combo box is
            // rebuilt.
            Runner.Get<ArrayList>(form, "wildcardGroups").Add("Regions");
            Runner.Get<ArrayList>(form, "wildcardParameters").Add("north\r\nsouth\r\neast");
            Runner.Call(form, "UpdateWildcardGroups");
            // Index 3 is the first real group, after the three fixed entries "<No Group>", "<All
            // Groups>" and "<All Groups No Duplicates>" asserted in the first test.
            Runner.Get<ComboBox>(form, "comboBoxReplacementParameters").SelectedIndex = 3;
            return form;
        }

        /// <summary>Expands a group holding the file as a run does; returns the copies' texts.</summary>
        private static string[] Copies(Form1 form, string file)
        {
            // The root is built with true and the file leaf with false, the same way the other
            // tests build a group node and a file node.
            TreeNode root = Runner.Node("", true, Runner.Node(file, false));
            Assert.True((bool)Runner.Call(form, "ExpandWildcardPFFs", root));
            // Each child of the file node is one copy whose Text is its path; dropping CR makes
            // the comparison independent of line endings.
            return root.Nodes[0].Nodes.Cast<TreeNode>().Select(tn => File.ReadAllText(tn.Text).Replace("\r", "")).ToArray();
        }

        [Fact]
        public void WildcardGroupsMadeInWildcardFormListTheirParameters()
        {
            Ui.Within(60, () =>
            {
                Form1 form = Runner.Start();
                // Collects the messages shown when a duplicate name is added; the check on entry 1
                // below shows the duplicate error arrives as the second message.
                System.Collections.Generic.List<string> refused = null;
                Ui.Answering(() => Runner.Click(form, "buttonEditParameters_Click"), d =>
                {
                    AddGroup(d, "Regions", "north\r\nsouth");
                    AddGroup(d, "All", "%%Regions%%\r\nwest");
                    // "regions" differs from "Regions" only in case, yet the name is refused, so
                    // the duplicate check ignores case.
                    refused = Ui.Answering(() => Ui.Click(d, "&Add Group"), Runner.Name("regions"), m => m.Close());
                    // The Unknown and Loop groups are accepted here; their missing and recursive
                    // references are reported only when the group is selected.
                    AddGroup(d, "Unknown", "%%Nowhere%%");
                    AddGroup(d, "Loop", "%%Loop%%");
                    Ui.Click(d, "OK");
                });
                Assert.Contains("The wildcard group \"regions\" already exists.", refused[1]);
                // Groups follow the fixed entries in the order they were added, and the refused
                // "regions" is absent.
                Assert.Equal(new object[] { "<No Group>", "<All Groups>", "<All Groups No Duplicates>", "Regions", "All", "Unknown", "Loop" },
                    Items(form, "comboBoxReplacementParameters"));

                ComboBox groups = Runner.Get<ComboBox>(form, "comboBoxReplacementParameters");
                groups.SelectedIndex = 4;
                // Group "All" expands %%Regions%% in place to north and south, then adds west,
                // after the "<All Parameters>" entry.
                Assert.Equal(new object[] { "<All Parameters>", "north", "south", "west" }, Items(form, "comboBoxWildcard"));
                var messages = Ui.Answering(() => groups.SelectedIndex = 5, m => m.Close());
                Assert.Contains("The wildcard group \"Nowhere\" called from group \"Unknown\" does not exist.", messages.Single());
                Assert.Equal(new object[] { "<Invalid Wildcard Group>" }, Items(form, "comboBoxWildcard"));
                messages = Ui.Answering(() => groups.SelectedIndex = 6, m => m.Close());
                Assert.Contains("recursive calls, starting from group \"Loop\" calling group \"Loop\"", messages.Single());
                Assert.Equal(new object[] { "<Invalid Wildcard Group>" }, Items(form, "comboBoxWildcard"));

                // Cancel keeps the groups as they were
                Ui.Answering(() => Runner.Click(form, "buttonEditParameters_Click"), d => { Ui.Click(d, "&Delete"); Ui.Click(d, "Cancel"); });
                // Four groups remain (Regions, All, Unknown, Loop) because Cancel discards the
                // Delete.
                Assert.Equal(4, Runner.Get<ArrayList>(form, "wildcardGroups").Count);
                Runner.Quit(form);
            });
        }

        [Fact]
        public void AParameterFileRunsAsOneTemporaryCopyForEachChosenParameter()
        {
            Ui.Within(60, () =>
            {
                string dir = Runner.NewFolder(), log = Ui.NewStubLog();
                // Windows paths: the copies go beside the file, after its last backslash
                string pff = Runner.Pff(dir, "p.pff", "Batch", "Region=%%parameter%%").Replace('/', '\\');
                Form1 form = StartWithRegions();
                // Yields one copy per Regions parameter in list order, each with %%parameter%%
                // replaced by that parameter.
                Assert.Equal(new[] { "north", "south", "east" }.Select(r => File.ReadAllText(pff).Replace("\r", "").Replace("%%parameter%%", r)), Copies(form, pff));

                Runner.Tree(form).Nodes.Add(Runner.Node(pff, false));
                Runner.Tree(form).SelectedNode = Runner.Tree(form).Nodes[0];
                // The run's returned text ends with the last parameter, east, in parentheses after
                // the file path.
                Assert.Contains("Ended: " + pff + " (east)", Runner.Run(form));
                // Three copies each log a start and an end line: 3 × 2 = 6.
                Assert.Equal(6, File.ReadAllLines(log).Length);
                // Each copy sits beside the original with a name starting "_", and three distinct
                // start lines show three different copies ran.
                Assert.Equal(3, File.ReadAllLines(log).Where(l => l.StartsWith("start CSBatch.exe " + dir.Replace('/', '\\') + "\\_")).Distinct().Count());
                Assert.Equal(4, Directory.GetFiles(dir).Length); // p.pff and the three copies of Copies

                // Index 2 is south (0 is "<All Parameters>", 1 north), so only one copy is
                // expected.
                Runner.Get<ComboBox>(form, "comboBoxWildcard").SelectedIndex = 2;
                Assert.Equal(new[] { File.ReadAllText(pff).Replace("\r", "").Replace("%%parameter%%", "south") }, Copies(form, pff));
                Runner.Quit(form);
            });
        }

        [Fact]
        public void ARepeatFileRepeatsEachRepeatLineOncePerParameterInOneCopy()
        {
            Ui.Within(60, () =>
            {
                string dir = Runner.NewFolder();
                string pff = Runner.Pff(dir, "r.pff", "Batch", "Keep", "Region=%%parameterRepeat%%").Replace('/', '\\');
                Form1 form = StartWithRegions();
                // A repeat file yields one copy: "Keep" stays once, and the repeat line appears
                // once per parameter in its place.
                Assert.EndsWith("Keep\nRegion=north\nRegion=south\nRegion=east\n", Copies(form, pff).Single());
                Runner.Quit(form);
            });
        }

        [Fact]
        public void FilesThatMixParameterKindsOrLackParametersRunNothing()
        {
            Ui.Within(60, () =>
            {
                string dir = Runner.NewFolder(), log = Ui.NewStubLog();
                // both.pff mixes a plain and a repeating parameter; needs.pff uses a plain
                // parameter.
                string both = Runner.Pff(dir, "both.pff", "Batch", "A=%%parameter%%", "B=%%parameterRepeat%%");
                string needs = Runner.Pff(dir, "needs.pff", "Batch", "A=%%parameter%%");
                Form1 form = StartWithRegions();
                Runner.Tree(form).Nodes.Add(Runner.Node(both, false));
                Runner.Tree(form).SelectedNode = Runner.Tree(form).Nodes[0];
                string message = null;
                // A refused run returns null; the handler keeps the dialog text and closes the
                // dialog.
                Assert.Null(Runner.Run(form, m => { message = Ui.TextOf(m); m.Close(); }));
                Assert.Contains("uses both wildcard parameters and wildcard repeating parameters", message);

                // Index 0 is "<No Group>", which leaves needs.pff with no parameters to use.
                Runner.Get<ComboBox>(form, "comboBoxReplacementParameters").SelectedIndex = 0;
                Runner.Tree(form).Nodes[0].Text = needs;
                Assert.Null(Runner.Run(form, m => { message = Ui.TextOf(m); m.Close(); }));
                Assert.Contains("uses wildcard parameters but you have not selected any", message);
                // The pause gives any stray process time to write before the test checks that the
                // stub log was never created.
                System.Threading.Thread.Sleep(500);
                Assert.False(File.Exists(log));
                Runner.Quit(form);
            });
        }

        [Fact]
        public void SettingsSavedInSettingsFormRuleDoubleClickAndTheEditors()
        {
            Ui.Within(60, () =>
            {
                string dir = Runner.NewFolder(), log = Ui.NewStubLog();
                string pff = Runner.Pff(dir, "a.pff", "Batch"), editor = Path.Combine(dir, "editor");
                // The stub editor is a shell script that appends "editor" and its arguments to
                // $STUBS_LOG; chmod makes it executable.
                File.WriteAllText(editor, "#!/bin/sh\necho \"editor $*\" >> \"$STUBS_LOG\"\n");
                Process.Start("chmod", "+x " + editor).WaitForExit();
                Form1 form = Runner.Start();
                Ui.Answering(() => Runner.Click(form, "settingsButton_Click"), d =>
                {
                    Ui.All(d).OfType<ComboBox>().First().SelectedIndex = 1; // runs it
                    Ui.All(d).OfType<TextBox>().Single().Text = editor;
                    Ui.Click(d, "OK");
                });
                Runner.Quit(form);

                // A new form is shown after Quit, so the double-click action and editor path
                // asserted below must come from the saved settings.
                form = Runner.Show();
                TreeView tree = Runner.Tree(form);
                tree.Nodes.Add(Runner.Node(pff, false));
                tree.SelectedNode = tree.Nodes[0];
                Runner.Call(form, "pffTree_DoubleClick", tree, System.EventArgs.Empty);
                Runner.Click(form, "editPFFButton_Click");
                Runner.Click(form, "pffEditorButton_Click");
                // The lines are sorted because the processes may finish in any order: editor from
                // editPFFButton, CSBatch from the double-click and PFF Editor from
                // pffEditorButton.
                Assert.Equal(new[] { "editor " + pff, "end CSBatch.exe " + pff, "end PFF Editor.exe " + pff, "start CSBatch.exe " + pff, "start PFF Editor.exe " + pff },
                    Ui.WaitForLines(log, 5).OrderBy(l => l));

                // Pointing pffTextEditor at a path that does not exist makes editPFFButton show
                // its failure message.
                Runner.Set(form, "pffTextEditor", Path.Combine(dir, "missing"));
                var messages = Ui.Answering(() => Runner.Click(form, "editPFFButton_Click"), m => m.Close());
                Assert.Contains("The PFF editor could not be opened.", messages.Single());
                Runner.Quit(form);
            });
        }

        [Fact]
        public void ASpecWithRunOnTheCommandLineRunsItsFirstNodeWithAllGroups()
        {
            Ui.Within(60, () =>
            {
                Runner.Settings();
                string dir = Runner.NewFolder(), log = Ui.NewStubLog(), spec = Path.Combine(dir, "spec.pffRunner");
                string pff = Runner.Pff(dir, "p.pff", "Batch", "Region=%%parameter%%").Replace('/', '\\');
                // The spec holds group G with the parameter file and wildcard group Regions with
                // north and south; /run should run both copies.
                File.WriteAllText(spec, "[CSPro Production Runner]\n[NumberProcesses]\n1\n[PathReference]\n\\\n[Tree]\n[Group]\nG\n" + pff +
                    "\n[EndGroup]\n[WildcardGroup]\nRegions\nnorth\nsouth\n[EndGroup]\n");
                Runner.Launch("\"" + spec + "\" /run", () =>
                {
                    string[] lines = Ui.WaitForLines(log, 4, 30);
                    // Two parameters give two copies, each logging start and end, so four lines
                    // with two distinct end lines are expected.
                    Assert.Equal(2, lines.Where(l => l.StartsWith("end CSBatch.exe " + dir.Replace('/', '\\') + "\\_")).Distinct().Count());
                });
            });
        }

        [Fact]
        public void ClosingWithUnsavedChangesAsksFirst()
        {
            Ui.Within(60, () =>
            {
                Form1 form = Runner.Start();
                Runner.Tree(form).Nodes.Add(Runner.Node("G", true));
                // Setting changesMade is what makes Close ask before exiting.
                Runner.Set(form, "changesMade", true);
                // Answering No cancels the close and leaves the form alive; Yes below lets it
                // close and dispose.
                var asked = Ui.Answering(form.Close, m => Ui.Click(m, "No"));
                Assert.Contains("Would you really like to exit?", asked.Single());
                Assert.False(form.IsDisposed);
                Ui.Answering(form.Close, m => Ui.Click(m, "Yes"));
                Assert.True(form.IsDisposed);
            });
        }
    }
}
