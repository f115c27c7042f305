/*
 * Fills three controls from the current settings and, on OK, writes them to the HKCU key that
 * Form1.LoadRegistrySettings reads. The version list is "<Most Recent Version>", then the saved
 * version, then every "CSPro*" folder under Program Files. Choosing index 0 saves an empty string,
 * and LoadRegistrySettings reads that back as the most recent version.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CSProProductionRunner
{
    /// <summary>
    /// Edits what double-clicking a file does, the text editor and the CSPro version to use, and
    /// saves them where Form1.LoadRegistrySettings reads them.
    /// </summary>
    public class SettingsForm : System.Windows.Forms.Form
    {
        private const string MostRecentVersion = "<Most Recent Version>";

        private System.Windows.Forms.ComboBox doubleClickBox;
        private System.Windows.Forms.TextBox textEditorBox;
        private System.Windows.Forms.ComboBox versionBox;
        private System.Windows.Forms.Label doubleClickLabel;
        private System.Windows.Forms.Label textEditorLabel;
        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;

        /// <summary>
        /// doubleClickAction follows Form1's DoubleClickTask: text editor, run, PFF editor.
        /// </summary>
        public SettingsForm(int doubleClickAction, string pffTextEditor, string useCSProVersion)
        {
            InitializeComponent();
            // The stored number is used directly as the list position: 0 is the text editor, 1 is
            // run, 2 is the PFF Editor.
            doubleClickBox.SelectedIndex = doubleClickAction;
            textEditorBox.Text = pffTextEditor;

            versionBox.Items.Add(MostRecentVersion);
            // The saved version is added even when its folder no longer exists, so that it can
            // still be shown as the selection at index 1.
            if (!string.IsNullOrEmpty(useCSProVersion))
                versionBox.Items.Add(useCSProVersion);
            string programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            if (Directory.Exists(programFiles))
            {
                // Contains uses exact string equality. This skips only a folder whose name matches
                // the saved version exactly.
                foreach (DirectoryInfo csproDir in new DirectoryInfo(programFiles).GetDirectories("CSPro*"))
                    if (!versionBox.Items.Contains(csproDir.Name))
                        versionBox.Items.Add(csproDir.Name);
            }
            // Index 1 is the saved version added above. An empty setting selects "<Most Recent
            // Version>".
            versionBox.SelectedIndex = string.IsNullOrEmpty(useCSProVersion) ? 0 : 1;
        }

        private void InitializeComponent()
        {
            this.doubleClickLabel = new System.Windows.Forms.Label();
            this.doubleClickBox = new System.Windows.Forms.ComboBox();
            this.textEditorLabel = new System.Windows.Forms.Label();
            this.textEditorBox = new System.Windows.Forms.TextBox();
            this.versionLabel = new System.Windows.Forms.Label();
            this.versionBox = new System.Windows.Forms.ComboBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.doubleClickLabel.Location = new System.Drawing.Point(12, 15);
            this.doubleClickLabel.Size = new System.Drawing.Size(120, 20);
            this.doubleClickLabel.Text = "Double-clicking a file";
            this.doubleClickBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.doubleClickBox.Items.AddRange(new object[] { "Opens it in the text editor", "Runs it", "Opens it in the PFF Editor" });
            this.doubleClickBox.Location = new System.Drawing.Point(140, 12);
            this.doubleClickBox.Size = new System.Drawing.Size(300, 21);
            this.textEditorLabel.Location = new System.Drawing.Point(12, 45);
            this.textEditorLabel.Size = new System.Drawing.Size(120, 20);
            this.textEditorLabel.Text = "Text editor";
            this.textEditorBox.Location = new System.Drawing.Point(140, 42);
            this.textEditorBox.Size = new System.Drawing.Size(300, 20);
            this.versionLabel.Location = new System.Drawing.Point(12, 75);
            this.versionLabel.Size = new System.Drawing.Size(120, 20);
            this.versionLabel.Text = "CSPro version";
            this.versionBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.versionBox.Location = new System.Drawing.Point(140, 72);
            this.versionBox.Size = new System.Drawing.Size(300, 21);
            this.okButton.Location = new System.Drawing.Point(284, 105);
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(365, 105);
            this.cancelButton.Text = "Cancel";
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(452, 140);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.doubleClickLabel, this.doubleClickBox,
                this.textEditorLabel, this.textEditorBox, this.versionLabel, this.versionBox, this.okButton, this.cancelButton });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Form1.SettingsKey))
            {
                // An int is stored as a DWORD, which Form1's (int) cast reads back.
                key.SetValue("DoubleClickAction", doubleClickBox.SelectedIndex);
                key.SetValue("TextEditor", textEditorBox.Text);
                // Saving an empty string for index 0 lets the version folder be chosen again on
                // each load, instead of fixing one name.
                key.SetValue("CSProVersion", versionBox.SelectedIndex == 0 ? "" : (string)versionBox.SelectedItem);
            }
            DialogResult = DialogResult.OK;
        }
    }
}
