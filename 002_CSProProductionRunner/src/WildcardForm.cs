/*
 * Edits copies of Form1's wildcard group names and parameter texts, so that Cancel discards every
 * change. After OK the caller takes the copies through the two getters. The two lists and
 * groupList.Items stay aligned by index, because add, rename and delete each change all three at
 * the same position. The parameter box writes its text back into the selected slot on every
 * keystroke.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace CSProProductionRunner
{
    /// <summary>
    /// Edits copies of the wildcard groups and their parameters: one parameter a line, where a
    /// line holding "%%Other Group%%" stands for that group's parameters.
    /// </summary>
    public class WildcardForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListBox groupList;
        private System.Windows.Forms.TextBox parametersBox;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.Button renameButton;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;

        private ArrayList wildcardGroups;
        private ArrayList wildcardParameters;

        public WildcardForm(ArrayList wildcardGroups, ArrayList wildcardParameters)
        {
            InitializeComponent();
            // New ArrayLists are made here, so edits never reach the caller's lists until the
            // caller takes them.
            this.wildcardGroups = new ArrayList(wildcardGroups);
            this.wildcardParameters = new ArrayList(wildcardParameters);
            groupList.Items.AddRange(this.wildcardGroups.ToArray());
            if (groupList.Items.Count > 0)
                groupList.SelectedIndex = 0;
            // With no groups, setting SelectedIndex raises no event. Calling the handler directly
            // still disables the box and the Rename and Delete buttons.
            groupList_SelectedIndexChanged(null, null);
        }

        public ArrayList GetWildcardGroups()
        {
            // Returns the working copy itself, including changes made after OK was pressed.
            return wildcardGroups;
        }

        public ArrayList GetWildcardParameters()
        {
            return wildcardParameters;
        }

        private void InitializeComponent()
        {
            this.groupList = new System.Windows.Forms.ListBox();
            this.parametersBox = new System.Windows.Forms.TextBox();
            this.addButton = new System.Windows.Forms.Button();
            this.renameButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.groupList.Location = new System.Drawing.Point(12, 12);
            this.groupList.Size = new System.Drawing.Size(200, 290);
            this.groupList.SelectedIndexChanged += new System.EventHandler(this.groupList_SelectedIndexChanged);
            this.parametersBox.AcceptsReturn = true;
            this.parametersBox.Location = new System.Drawing.Point(224, 12);
            this.parametersBox.Multiline = true;
            this.parametersBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.parametersBox.Size = new System.Drawing.Size(300, 290);
            this.parametersBox.TextChanged += new System.EventHandler(this.parametersBox_TextChanged);
            this.addButton.Location = new System.Drawing.Point(12, 312);
            this.addButton.Text = "&Add Group";
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            this.renameButton.Location = new System.Drawing.Point(93, 312);
            this.renameButton.Text = "Re&name";
            this.renameButton.Click += new System.EventHandler(this.renameButton_Click);
            this.deleteButton.Location = new System.Drawing.Point(174, 312);
            this.deleteButton.Text = "&Delete";
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(368, 312);
            this.okButton.Text = "OK";
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(449, 312);
            this.cancelButton.Text = "Cancel";
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(536, 347);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.groupList, this.parametersBox,
                this.addButton, this.renameButton, this.deleteButton, this.okButton, this.cancelButton });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wildcard Replacement Parameters";
        }

        private void groupList_SelectedIndexChanged(object sender, EventArgs e)
        {
            int group = groupList.SelectedIndex;
            // With nothing selected, Rename and Delete are disabled, so their handlers never
            // receive -1.
            parametersBox.Enabled = renameButton.Enabled = deleteButton.Enabled = group >= 0;
            // Setting Text raises TextChanged, which writes the same string back to the same
            // index, so nothing changes.
            parametersBox.Text = group >= 0 ? (string)wildcardParameters[group] : "";
        }

        private void parametersBox_TextChanged(object sender, EventArgs e)
        {
            if (groupList.SelectedIndex >= 0)
                wildcardParameters[groupList.SelectedIndex] = parametersBox.Text;
        }

        /// <summary>
        /// Asks for a name that no group but the one being renamed has; returns null when
        /// cancelled or refused.
        /// </summary>
        private string AskName(string name, int renamedGroup)
        {
            NameForm nameForm = new NameForm(name);
            if (nameForm.ShowDialog() != DialogResult.OK)
                return null;
            for (int i = 0; i < wildcardGroups.Count; i++)
            {
                // The comparison ignores case, so "Region" and "REGION" clash. The group being
                // renamed is skipped, which allows a change of case only. Add passes -1, so every
                // group is checked.
                if (i != renamedGroup && 0 == string.Compare((string)wildcardGroups[i], nameForm.GroupName, true))
                {
                    MessageBox.Show("The wildcard group \"" + nameForm.GroupName + "\" already exists.");
                    return null;
                }
            }
            return nameForm.GroupName;
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            string name = AskName("", -1);
            if (name != null)
            {
                wildcardGroups.Add(name);
                wildcardParameters.Add("");
                groupList.Items.Add(name);
                // Selecting the new group loads its empty parameters into the box through the
                // SelectedIndexChanged handler.
                groupList.SelectedIndex = groupList.Items.Count - 1;
            }
        }

        private void renameButton_Click(object sender, EventArgs e)
        {
            int group = groupList.SelectedIndex;
            string name = AskName((string)wildcardGroups[group], group);
            if (name != null)
                groupList.Items[group] = wildcardGroups[group] = name;
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            int group = groupList.SelectedIndex;
            wildcardGroups.RemoveAt(group);
            wildcardParameters.RemoveAt(group);
            groupList.Items.RemoveAt(group);
            // This selects the same position, or the new last one. Deleting index 2 of 3 selects
            // index 1, and deleting the only group gives -1.
            groupList.SelectedIndex = Math.Min(group, groupList.Items.Count - 1);
            // Called directly because the selection may not change in a way that raises the event,
            // and the box must still show the right text or be disabled.
            groupList_SelectedIndexChanged(null, null);
        }
    }
}
