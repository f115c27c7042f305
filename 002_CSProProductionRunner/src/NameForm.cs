/*
 * A modal dialog in which Enter triggers OK and Escape triggers Cancel. OK closes the dialog only
 * after it sets DialogResult, so callers such as WildcardForm.AskName receive OK only when
 * GroupName is not blank.
 */
using System;
using System.Windows.Forms;

namespace CSProProductionRunner
{
    /// <summary>
    /// Asks for the name of a group; OK with an empty name is refused.
    /// </summary>
    public class NameForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TextBox nameBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;

        public NameForm(string name)
        {
            InitializeComponent();
            nameBox.Text = name;
        }

        public string GroupName
        {
            // Trimming means a name of only spaces counts as empty, and the returned name has no
            // spaces at either end.
            get { return nameBox.Text.Trim(); }
        }

        private void InitializeComponent()
        {
            this.nameBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.nameBox.Location = new System.Drawing.Point(12, 12);
            this.nameBox.Size = new System.Drawing.Size(268, 20);
            this.okButton.Location = new System.Drawing.Point(124, 42);
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(205, 42);
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Cancel";
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(292, 77);
            this.Controls.Add(this.nameBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Name";
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (GroupName.Length == 0)
            {
                MessageBox.Show("Enter a name.");
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
