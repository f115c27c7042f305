using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs a test body on its own thread with a time-out, and answers the modal windows that the
    /// code under test opens (under Mono a message box is a form in Application.OpenForms).
    /// </summary>
    internal static class Ui
    {
        public static void Within(int seconds, Action body)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try { body(); }
                catch (Exception e) { failure = e; }
                // a failed test's windows would otherwise be left for the next tests to meet
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired).ToList())
                    form.Dispose();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            Assert.True(thread.Join(seconds * 1000), "the test ran past its time-out");
            if (failure != null)
                throw new Exception(failure.GetType().Name + ": " + failure.Message, failure);
        }

        /// <summary>
        /// Runs action; each modal window it opens is handed to the next answer, in turn. An
        /// answer that is missing closes the window and fails the test. Returns the windows' texts.
        /// </summary>
        public static List<string> Answering(Action action, params Action<Form>[] answers)
        {
            int level = ++depth;
            var before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var seen = new List<string>();
            var handled = new HashSet<Form>();
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                if (level != depth)
                    return; // an answer's own Answering handles its windows
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (before.Contains(form) || handled.Contains(form) || !form.Visible || !form.Modal)
                        continue;
                    handled.Add(form);
                    seen.Add(TextOf(form));
                    // answered after this tick, so that a window which the answer opens is seen too
                    Action<Form> answer = seen.Count <= answers.Length ? answers[seen.Count - 1] : (f => f.Close());
                    form.BeginInvoke(new MethodInvoker(() => answer(form)));
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); depth--; }
            Assert.True(seen.Count <= answers.Length, "unexpected window: " + string.Join(" | ", seen));
            return seen;
        }

        private static int depth;

        /// <summary>The title and, for a message box, its message.</summary>
        public static string TextOf(Form form)
        {
            var field = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            return form.Text + (field == null ? "" : ": " + field.GetValue(form));
        }

        public static void Click(Form form, string buttonText)
        {
            All(form).OfType<Button>().First(b => b.Text == buttonText).PerformClick();
        }

        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }

        /// <summary>Points the stand-ins' log at a new file and returns its path.</summary>
        public static string NewStubLog()
        {
            string log = Path.Combine(Path.GetTempPath(), "stubs-" + Guid.NewGuid().ToString("N") + ".log");
            Environment.SetEnvironmentVariable("STUBS_LOG", log);
            return log;
        }

        /// <summary>Waits until the log has at least count lines and returns them.</summary>
        public static string[] WaitForLines(string log, int count, int seconds = 10)
        {
            string[] lines = new string[0];
            for (int i = 0; i < seconds * 20 && lines.Length < count; i++)
            {
                Thread.Sleep(50);
                lines = File.Exists(log) ? File.ReadAllLines(log) : new string[0];
            }
            return lines;
        }
    }
}
