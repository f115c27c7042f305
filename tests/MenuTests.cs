/*
 * Drives the menu window in two ways: through the program's own entry point, and as a form created
 * directly. It checks the window's title and button captions, the script each button starts as
 * recorded in the stub log, and that Exit disposes the form. The timers tick on the test thread's
 * message loop, so they can inspect or click the form while Main or Application.Run is blocked.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        [Fact]
        public void TheProgramOpensTheMenuWindowWithItsSixButtons()
        {
            Ui.Within(60, () =>
            {
                string title = null;
                string[] buttons = null;
                // The entry point blocks in its message loop, so this timer polls every 200 ms
                // until the menu is visible. It then records the title and the sorted captions and
                // closes the menu, which lets Main return.
                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    Form menu = Application.OpenForms.OfType<lba24menu.Form1>().FirstOrDefault();
                    if (menu == null || !menu.Visible)
                        return;
                    timer.Stop();
                    title = menu.Text;
                    buttons = Ui.All(menu).OfType<Button>().Select(b => b.Text).OrderBy(t => t).ToArray();
                    menu.Close();
                };
                timer.Start();
                typeof(lba24menu.Form1).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
                Assert.Equal("LBA 2023-24", title);
                Assert.Equal(new[] { "Create Data Backup", "Data Entry Status", "Exit", "Merge Data", "Start Data Entry", "Validate Data" }, buttons);
            });
        }

        [Fact]
        public void EachButtonStartsItsOwnScript()
        {
            Ui.Within(60, () =>
            {
                var form = new lba24menu.Form1();
                form.Show();
                var scripts = new[]
                {
                    ("Data Entry Status", "menu.bat - Shortcut"),
                    ("Start Data Entry", "ENTRYLBA24.bat - Shortcut"),
                    ("Validate Data", "VALLBA24.bat - Shortcut"),
                    ("Merge Data", "concatenate_cases_in_csdb.bat - Shortcut"),
                    ("Create Data Backup", "BACKUPLB24_DISTNAME_TIMESTAMP.bat - Shortcut"),
                };
                foreach (var (button, script) in scripts)
                {
                    // A new log for each button keeps lines from earlier clicks out of the
                    // comparison. The extra pause after the first line gives a stray second line
                    // time to arrive, so the single-line check would catch it.
                    string log = Ui.NewStubLog();
                    Ui.Click(form, button);
                    Ui.WaitForLines(log, 1);
                    System.Threading.Thread.Sleep(200);
                    Assert.Equal(new[] { script + " " }, File.ReadAllLines(log));
                }
                form.Close();
            });
        }

        [Fact]
        public void ExitEndsTheProgram()
        {
            Ui.Within(60, () =>
            {
                var form = new lba24menu.Form1();
                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) => { timer.Stop(); Ui.Click(form, "Exit"); };
                timer.Start();
                Application.Run(form);
                Assert.True(form.IsDisposed);
            });
        }
    }
}
