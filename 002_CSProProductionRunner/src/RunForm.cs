/*
 * Runs the selected tree on a background thread and hands every screen update to the UI thread
 * through BeginInvoke. RunGroup walks each group recursively. Every file first takes a slot from a
 * semaphore sized by concurrentProcesses, and RunFile gives the slot back when the process has
 * exited. The running flag stays true from Shown until RunEnded, and FormClosing refuses to close
 * while it is set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace CSProProductionRunner
{
    /// <summary>
    /// Runs runData.tncs in tree order: the items of a group one after another, or side by side in
    /// a concurrent group, with never more than runData.concurrentProcesses running at once. It
    /// lists each start and end, and can be closed once the run has ended.
    /// </summary>
    public class RunForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListBox progressList;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.Button closeButton;

        private RunData runData;
        private SemaphoreSlim processSlots;
        private int totalFiles, doneFiles;
        private bool running;

        public RunForm(RunData runData)
        {
            InitializeComponent();
            this.runData = runData;
            // Math.Max(1, …) keeps one slot when concurrentProcesses is zero or negative. Without
            // it, the first Wait would block forever.
            processSlots = new SemaphoreSlim(Math.Max(1, runData.concurrentProcesses));
            // Only files are counted, not groups. A group holding two files, next to one more
            // file, gives 3.
            totalFiles = CountFiles(runData.tncs);
            UpdateStatus();
        }

        private void InitializeComponent()
        {
            this.progressList = new System.Windows.Forms.ListBox();
            this.statusLabel = new System.Windows.Forms.Label();
            this.closeButton = new System.Windows.Forms.Button();
            this.progressList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.progressList.HorizontalScrollbar = true;
            this.progressList.Location = new System.Drawing.Point(12, 12);
            this.progressList.Size = new System.Drawing.Size(600, 290);
            this.statusLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.statusLabel.Location = new System.Drawing.Point(12, 315);
            this.statusLabel.Size = new System.Drawing.Size(400, 20);
            this.closeButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.closeButton.Enabled = false;
            this.closeButton.Location = new System.Drawing.Point(537, 312);
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.Text = "Close";
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            this.ClientSize = new System.Drawing.Size(624, 347);
            this.Controls.Add(this.progressList);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.closeButton);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Running";
            this.Shown += new System.EventHandler(this.RunForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RunForm_FormClosing);
        }

        private static int CountFiles(TreeNodeCollection tnc)
        {
            int count = 0;
            foreach (TreeNode tn in tnc)
                count += ((PffTreeEntry)(tn.Tag)).Group ? CountFiles(tn.Nodes) : 1;
            return count;
        }

        private void RunForm_Shown(object sender, EventArgs e)
        {
            // running is set before the thread starts, so the form cannot be closed at any point
            // during the run.
            running = true;
            new Thread(() =>
            {
                // the nodes' parent is the group that was selected to run
                if (runData.tncs.Count > 0)
                    RunGroup(runData.tncs[0].Parent);
                // RunEnded touches controls, so it is posted to the UI thread. BeginInvoke lets
                // the worker thread finish without waiting for it.
                BeginInvoke(new MethodInvoker(RunEnded));
            }) { IsBackground = true }.Start();
        }

        private void RunGroup(TreeNode group)
        {
            // The suffix is checked on each group separately. A plain group nested in a concurrent
            // one runs its own items one after another on its own thread.
            bool concurrent = Module1.IsConcurrentGroup(group);
            List<Thread> threads = new List<Thread>();
            foreach (TreeNode tn in group.Nodes)
            {
                ThreadStart run;
                if (((PffTreeEntry)(tn.Tag)).Group)
                    run = () => RunGroup(tn);
                else
                {
                    // a process slot is taken in tree order and given back when the file ends
                    processSlots.Wait();
                    run = () => RunFile(tn);
                }

                if (concurrent)
                {
                    Thread thread = new Thread(run) { IsBackground = true };
                    threads.Add(thread);
                    thread.Start();
                }
                else
                    run();
            }
            // A concurrent group returns only after all of its children end, so its parent's next
            // item does not start early.
            foreach (Thread thread in threads)
                thread.Join();
        }

        private void RunFile(TreeNode tn)
        {
            PffTreeEntry entry = (PffTreeEntry)(tn.Tag);
            // A wildcard copy is listed as its source file plus the parameter, for example "x.pff
            // (5)", instead of the path of the temporary file.
            string name = entry.TemporaryPFF ? entry.OriginalPFFName + " (" + entry.WildcardParameter + ")" : tn.Text;
            try
            {
                Report("Starting: " + name, false);
                Process process = runData.LaunchPff(tn.Text, true);
                Report((process == null ? "Could not start: " : "Ended: ") + name, true);
            }
            finally
            {
                // finally gives the slot back even when LaunchPff throws, for example on an
                // unreadable PFF, so the threads that are waiting are not stranded.
                processSlots.Release();
            }

            // A temporary copy is deleted only after its process has exited and its slot is free.
            if (entry.TemporaryPFF)
                File.Delete(tn.Text);
        }

        private void Report(string line, bool done)
        {
            // doneFiles is changed only inside this UI-thread delegate, so the worker threads
            // never touch it directly.
            BeginInvoke(new MethodInvoker(() =>
            {
                if (done)
                    doneFiles++;
                progressList.Items.Add(line);
                // Scrolls so that the newest line is visible.
                progressList.TopIndex = progressList.Items.Count - 1;
                UpdateStatus();
            }));
        }

        private void UpdateStatus()
        {
            statusLabel.Text = string.Format("{0} of {1} done", doneFiles, totalFiles);
        }

        private void RunEnded()
        {
            running = false;
            progressList.Items.Add("Finished.");
            closeButton.Enabled = true;
            if (runData.shutdown)
                Process.Start("shutdown.exe", "/s /t 0");
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void RunForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While the run is going on, every attempt to close is cancelled, including the
            // title-bar close button.
            e.Cancel = running;
        }
    }
}
