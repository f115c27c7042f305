using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CSProProductionRunner;
using Microsoft.Win32;

namespace Tests
{
    /// <summary>
    /// Starts the runner's Form1 as Program does, with its settings pointing at the stand-in
    /// CSPro applications, and reaches its private members.
    /// </summary>
    internal static class Runner
    {
        public static readonly string Root = FindRoot();
        public static readonly string Tools = Path.Combine(Root, "stubs", "CSPro 7.7");

        private static string FindRoot()
        {
            string dir = Path.GetDirectoryName(typeof(Runner).Assembly.Location);
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        /// <summary>Writes the settings as SettingsForm does; the version as the README explains.</summary>
        public static void Settings(string version = null, int doubleClickAction = 0, string textEditor = "")
        {
            Registry.CurrentUser.DeleteSubKeyTree(Form1.SettingsKey, false);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Form1.SettingsKey))
            {
                key.SetValue("CSProVersion", version ?? Tools.Substring(1) + "\\");
                key.SetValue("DoubleClickAction", doubleClickAction);
                key.SetValue("TextEditor", textEditor);
            }
        }

        public static Form1 Start()
        {
            Settings();
            return Show();
        }

        /// <summary>
        /// Shows a Form1 with the settings as they are. Form1_Load takes the test runner's own
        /// first argument for a spec file: the message that it can't be loaded is closed last.
        /// </summary>
        public static Form1 Show(params Action<Form>[] answers)
        {
            var form = new Form1();
            Ui.Answering(() => { form.Show(); Application.DoEvents(); }, answers.Concat(new Action<Form>[] { d => d.Close() }).ToArray());
            return form;
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        /// <summary>Calls a button's Click handler as a click does.</summary>
        public static void Click(Form1 form, string handler)
        {
            Call(form, handler, null, EventArgs.Empty);
        }

        /// <summary>A tree node as Form1 makes it: a group or a file.</summary>
        public static TreeNode Node(string text, bool group, params TreeNode[] children)
        {
            var tn = new TreeNode(text) { Tag = new PffTreeEntry(group) };
            tn.Nodes.AddRange(children);
            return tn;
        }

        public static TreeView Tree(Form1 form)
        {
            return Get<TreeView>(form, "pffTree");
        }

        /// <summary>Answers a NameForm with the name and OK.</summary>
        public static Action<Form> Name(string name)
        {
            return dialog =>
            {
                Ui.All(dialog).OfType<TextBox>().First().Text = name;
                Ui.Click(dialog, "OK");
            };
        }

        /// <summary>Answers a file dialog with the path and its Save or Open button.</summary>
        public static Action<Form> FileDialog(string path, string button)
        {
            return dialog =>
            {
                Ui.All(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                Ui.Click(dialog, button);
            };
        }

        /// <summary>
        /// Runs the selected node; a RunForm is closed once its run has ended. Returns the
        /// RunForm's list and its count of files done, or null when no RunForm opened.
        /// </summary>
        public static List<string> Run(Form1 form, params Action<Form>[] answers)
        {
            List<string> report = null;
            Action<Form> whenEnded = dialog =>
            {
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    Button close = Ui.All(dialog).OfType<Button>().First(b => b.Text == "Close");
                    if (!close.Enabled)
                        return;
                    timer.Dispose();
                    report = Ui.All(dialog).OfType<ListBox>().Single().Items.Cast<string>().ToList();
                    report.Add(Ui.All(dialog).OfType<Label>().Single().Text);
                    close.PerformClick();
                };
                timer.Start();
            };
            Ui.Answering(() => Click(form, "runButton_Click"), answers.Concat(new[] { whenEnded }).ToArray());
            return report;
        }

        /// <summary>Starts the program itself with the command line, checks it, and ends it.</summary>
        public static void Launch(string arguments, Action check)
        {
            var program = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("mono",
                "\"" + typeof(Form1).Assembly.Location + "\" " + arguments) { UseShellExecute = false });
            try { check(); }
            finally { program.Kill(); }
        }

        /// <summary>Closes the form without asking about changes.</summary>
        public static void Quit(Form1 form)
        {
            Set(form, "changesMade", false);
            form.Close();
        }

        /// <summary>A new folder for a test's files.</summary>
        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "runner-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Writes a PFF whose [Run Information] names the application type.</summary>
        public static string Pff(string dir, string name, string appType, params string[] lines)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, "[Run Information]\r\nVersion=CSPro 7.7\r\nAppType=" + appType + "\r\n\r\n[Files]\r\n" + string.Join("\r\n", lines) + "\r\n");
            return path;
        }
    }
}
