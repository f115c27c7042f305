/*
 * Runs trees of PFF and batch files through the runner's Run handler and checks the stub log for
 * which tools started, in what order and how many at once. It also checks the run dialog's report
 * and the optional shutdown. StartWith prepares the form with a tree, a process limit and a
 * shutdown flag. Runner.Run clicks Run and returns the dialog's lines once its Close button is
 * enabled. Each test points STUBS_LOG at a new file first, so the log holds only that run's lines.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CSProProductionRunner;
using Xunit;

namespace Tests
{
    public class RunTests
    {
        /// <summary>Starts the runner with the tree and selects its first node.</summary>
        private static Form1 StartWith(TreeNode node, int processes = 1, bool shutdown = false)
        {
            Form1 form = Runner.Start();
            Runner.Tree(form).Nodes.Add(node);
            Runner.Get<NumericUpDown>(form, "concurrentProcesses").Value = processes;
            Runner.Get<CheckBox>(form, "shutdownBox").Checked = shutdown;
            // The node is selected last because Run acts on the selected node.
            Runner.Tree(form).SelectedNode = node;
            return form;
        }

        /// <summary>The most tool stand-ins that ran at once, from their start and end lines.</summary>
        private static int MostAtOnce(string[] log)
        {
            // Walks the log in order: a start line adds one, an end line takes one away, and any
            // other line leaves the count as it is. For example, start, start, end, start, end,
            // end peaks at 2.
            int running = 0, most = 0;
            foreach (string line in log)
            {
                running += line.StartsWith("start ") ? 1 : line.StartsWith("end ") ? -1 : 0;
                most = System.Math.Max(most, running);
            }
            return most;
        }

        [Fact]
        public void ASingleFileRunsThroughTheToolThatItsTypeNames()
        {
            Ui.Within(60, () =>
            {
                string dir = Runner.NewFolder(), log = Ui.NewStubLog();
                // c.pff names an application type with no matching tool, so it is expected to add
                // nothing to the log.
                string pff = Runner.Pff(dir, "a.pff", "Tabulation"), bat = Path.Combine(dir, "b.bat"), unknown = Runner.Pff(dir, "c.pff", "Nothing");
                File.WriteAllText(bat, "echo b");
                foreach (string file in new[] { pff, bat, unknown })
                {
                    Form1 form = StartWith(Runner.Node(file, false));
                    Assert.Null(Runner.Run(form));
                    Runner.Quit(form);
                }
                // Sorting makes the check independent of the order of writes. The .bat file is
                // logged once, as a cmd.exe /c line, while the PFF gives a start line and an end
                // line.
                Assert.Equal(new[] { "cmd.exe /c " + bat, "end CSTab.exe " + pff, "start CSTab.exe " + pff }, Ui.WaitForLines(log, 3).OrderBy(l => l));
                // The pause and the recount catch a fourth line written late, such as one caused
                // by the unknown type.
                System.Threading.Thread.Sleep(500);
                Assert.Equal(3, File.ReadAllLines(log).Length);
            });
        }

        [Fact]
        public void ASequentialGroupStartsEachFileAfterThePreviousOneEnded()
        {
            Ui.Within(60, () =>
            {
                string dir = Runner.NewFolder(), log = Ui.NewStubLog();
                string[] files = { Runner.Pff(dir, "1.pff", "Batch"), Runner.Pff(dir, "2.pff", "Sort"), Runner.Pff(dir, "3.pff", "Export") };
                // The limit of 4 would allow parallel runs, yet a group without the concurrent
                // mark must still run its files one after another.
                Form1 form = StartWith(Runner.Node("G", true, files.Select(f => Runner.Node(f, false)).ToArray()), 4);
                Runner.Run(form);
                // Only the text up to .exe is compared, which drops the PFF path that follows it.
                Assert.Equal(new[] { "start CSBatch.exe", "end CSBatch.exe", "start CSSort.exe", "end CSSort.exe", "start CSExport.exe", "end CSExport.exe" },
                    File.ReadAllLines(log).Select(l => l.Substring(0, l.IndexOf(".exe") + 4)));
                Runner.Quit(form);
            });
        }

        [Fact]
        public void AConcurrentGroupRunsItsFilesSideBySideWithinTheProcessLimit()
        {
            Ui.Within(60, () =>
            {
                string dir = Runner.NewFolder(), log = Ui.NewStubLog();
                Form1 form = StartWith(Runner.Node("G <concurrent>", true,
                    Enumerable.Range(1, 3).Select(i => Runner.Node(Runner.Pff(dir, i + ".pff", "Batch"), false)).ToArray()), 2);
                Runner.Run(form);
                Assert.Equal(6, File.ReadAllLines(log).Length);
                // With three files and a limit of two, the peak must equal the limit, not three.
                Assert.Equal(2, MostAtOnce(File.ReadAllLines(log)));
                Runner.Quit(form);
            });
        }

        [Fact]
        public void NestedGroupsKeepTheirOrderAndTheDialogReportsEveryFile()
        {
            Ui.Within(60, () =>
            {
                string dir = Runner.NewFolder(), log = Ui.NewStubLog();
                string a = Runner.Pff(dir, "a.pff", "Batch"), b = Runner.Pff(dir, "b.pff", "Sort"), c = Runner.Pff(dir, "c.pff", "Nothing"), d = Runner.Pff(dir, "d.pff", "Pack");
                // S is concurrent, but its nested group T holds only c, whose type starts nothing.
                // The report still lists c as Could not start, and the count line still reads 4 of
                // 4.
                Form1 form = StartWith(Runner.Node("G", true, Runner.Node(a, false), Runner.Node("S <concurrent>", true, Runner.Node(b, false), Runner.Node("T", true, Runner.Node(c, false))), Runner.Node(d, false)));
                List<string> report = Runner.Run(form);
                Assert.Equal(new[] { "start CSBatch.exe " + a, "end CSBatch.exe " + a, "start CSSort.exe " + b, "end CSSort.exe " + b, "start CSPack.exe " + d, "end CSPack.exe " + d },
                    File.ReadAllLines(log));
                Assert.Equal(new[] { "Starting: " + a, "Ended: " + a, "Starting: " + b, "Ended: " + b, "Starting: " + c, "Could not start: " + c,
                    "Starting: " + d, "Ended: " + d, "Finished.", "4 of 4 done" }, report);
                Runner.Quit(form);
            });
        }

        [Fact]
        public void TheSystemIsShutDownOnceAfterTheLastFileOnlyWhenAsked()
        {
            Ui.Within(60, () =>
            {
                string dir = Runner.NewFolder();
                foreach (bool shutdown in new[] { true, false })
                {
                    string log = Ui.NewStubLog();
                    Form1 form = StartWith(Runner.Node("G", true, Runner.Node(Runner.Pff(dir, "a.pff", "Batch"), false), Runner.Node(Runner.Pff(dir, "b.pff", "Batch"), false)), 2, shutdown);
                    Runner.Run(form);
                    System.Threading.Thread.Sleep(500);
                    string[] lines = File.ReadAllLines(log);
                    Assert.Equal(shutdown ? 5 : 4, lines.Length);
                    // With shutdown on, the shutdown command is logged once, after the last end
                    // line. With it off, the last end line is the final line.
                    Assert.Equal(shutdown ? "shutdown.exe /s /t 0" : "end CSBatch.exe " + Path.Combine(dir, "b.pff"), lines.Last());
                    Runner.Quit(form);
                }
            });
        }
    }
}
