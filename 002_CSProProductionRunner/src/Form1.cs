/*
 * Main window of a Windows Forms tool that holds a tree of PFF and batch files in nested groups,
 * some marked to run concurrently, and hands a copy of the selected part to a RunForm for
 * execution. The tree is edited through buttons, a context menu, the Delete key and drag and drop,
 * and these edits set changesMade so that closing the window can ask for confirmation. Spec files
 * are written by saveButton_Click and SaveNodes and read back by LoadNodes, which rebuilds file
 * paths relative to where the spec now lives. Wildcard groups are parallel lists of names and
 * parameter text, chosen through the two combo boxes, and ExpandWildcardPFFs writes temporary PFF
 * copies with the chosen parameters substituted before a run. Button enabled states follow the
 * selection through pffTree_AfterSelect, which several methods also call directly with null
 * arguments.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;	    // DirectoryInfo
using System.Diagnostics; // Process.Start

namespace CSProProductionRunner
{
    /// <summary>
    /// Summary description for Form1.
    /// </summary>
    public partial class Form1 : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button runButton;

        // the Run class
        private RunData runData;

        // the GUI tree
        private System.Windows.Forms.TreeView pffTree;
        private System.Windows.Forms.Button clearButton;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button loadButton;
        private System.Windows.Forms.Button addGroupButton;

        // the setting to execute when double-clicking a file, which
        // is one of the following three setting
        private enum DoubleClickTask { TextEditor, Run, PffEditor }
        /// <summary>
        /// Chooses what pffTree_DoubleClick does for a file node; until settings are loaded it
        /// holds the enum's first value, TextEditor, and double-clicking a group never uses it.
        /// </summary>
        private DoubleClickTask doubleClickAction;

        // location of the text editor used to edit PFF files
        private string pffTextEditor;

        // location of the other CSPro executables
        private string pffEditor; // the CSPro PFF Editor
        /// <summary>
        /// Folder name under Program Files holding the CSPro executables; when null or empty,
        /// SetCSProApplicationFiles picks the highest-sorting CSPro* folder whose path lacks
        /// "mobile".
        /// </summary>
        private string useCSProVersion;
        /// <summary>
        /// Set by SetCSProApplicationFiles from the detected CSPro version; ExpandWildcardPFFs
        /// writes temporary PFFs as UTF-8 with a byte order mark when true and as ASCII otherwise.
        /// </summary>
        private bool writePFFsUTF8;

        private System.Windows.Forms.Button addPFFButton;
        private System.Windows.Forms.Button renameButton;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.CheckBox shutdownBox;
        /// <summary>
        /// Its value is copied into RunData.concurrentProcesses at run time, and its Text is what
        /// the spec file stores; the ValueChanged handler keeps it between 1 and 4.
        /// </summary>
        private System.Windows.Forms.NumericUpDown concurrentProcesses;

        // whether changes were made since last saved spec file
        private bool changesMade;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonEditParameters;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button settingsButton;
        private System.Windows.Forms.Button editPFFButton;
        /// <summary>
        /// Group picker: index 0 is "&lt;No Group&gt;", indices 1 and 2 are "&lt;All Groups&gt;"
        /// and "&lt;All Groups No Duplicates&gt;" when any group exists, and group i sits at index
        /// i + 3.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxReplacementParameters;
        /// <summary>
        /// Parameter picker rebuilt on every group change; with real parameters index 0 is "&lt;All
        /// Parameters&gt;" and the parameters follow, otherwise it holds a single placeholder
        /// entry.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxWildcard;

        // the combo boxes
        private ArrayList wildcardGroups;
        /// <summary>
        /// Parallel to wildcardGroups: entry i is the parameter text of group i, one parameter per
        /// line, where a line holding %%name%% pulls in the parameters of the group with that name.
        /// </summary>
        private ArrayList wildcardParameters;
        private Button pffEditorButton;

        // the spec file last loaded or saved
        private string lastOpenedFilename;

        /// <summary>
        /// InitializeComponent never assigns it, so Dispose checks it for null before disposing.
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// The initialized flag is set only after every setup step, so the finally block disposes
        /// the half-built form only when one of those steps throws.
        /// </summary>
        public Form1()
        {
            bool initialized = false;
            try
            {
                InitializeComponent();

                // Nothing is selected at start, so the selection-dependent buttons stay disabled
                // until pffTree_AfterSelect enables them.
                runButton.Enabled = false;
                renameButton.Enabled = false;
                deleteButton.Enabled = false;

                editPFFButton.Enabled = false;
                pffEditorButton.Enabled = false;

                // Assigning the value raises concurrentProcesses_ValueChanged, which sets
                // changesMade; the flag is reset two lines later so a fresh window does not ask to
                // confirm closing.
                concurrentProcesses.Value = 1;
                writePFFsUTF8 = false;
                changesMade = false;

                // RunData is the shared object that later carries executable paths, the shutdown
                // flag, the process count and the nodes to run into RunForm.
                runData = new RunData();

                wildcardGroups = new ArrayList();
                wildcardParameters = new ArrayList();
                UpdateWildcardGroups(); // the boxes start with "<No Group>" and "<No Parameter>"

                Text = "CSPro Production Runner";

                initialized = true;
            }
            finally
            {
                // dispose the partially created form when the constructor throws
                if (!initialized) base.Dispose(true);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only a managed dispose releases the designer container; base.Dispose sits in finally
            // so the form is released even if that throws.
            if (disposing)
            {
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                base.Dispose(false);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.runButton = new System.Windows.Forms.Button();
            this.pffTree = new System.Windows.Forms.TreeView();
            this.clearButton = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            this.loadButton = new System.Windows.Forms.Button();
            this.addGroupButton = new System.Windows.Forms.Button();
            this.addPFFButton = new System.Windows.Forms.Button();
            this.renameButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.shutdownBox = new System.Windows.Forms.CheckBox();
            this.concurrentProcesses = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonEditParameters = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pffEditorButton = new System.Windows.Forms.Button();
            this.comboBoxWildcard = new System.Windows.Forms.ComboBox();
            this.editPFFButton = new System.Windows.Forms.Button();
            this.comboBoxReplacementParameters = new System.Windows.Forms.ComboBox();
            this.settingsButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.concurrentProcesses)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // runButton
            // 
            this.runButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.runButton.Location = new System.Drawing.Point(806, 63);
            this.runButton.Name = "runButton";
            this.runButton.Size = new System.Drawing.Size(105, 23);
            this.runButton.TabIndex = 2;
            this.runButton.Text = "&Run";
            this.runButton.UseVisualStyleBackColor = true;
            this.runButton.Click += new System.EventHandler(this.runButton_Click);
            // 
            // pffTree
            // 
            this.pffTree.AllowDrop = true;
            this.pffTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pffTree.HideSelection = false;
            this.pffTree.Location = new System.Drawing.Point(12, 63);
            this.pffTree.Name = "pffTree";
            this.pffTree.Size = new System.Drawing.Size(767, 487);
            this.pffTree.TabIndex = 1;
            this.pffTree.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.pffTree_ItemDrag);
            this.pffTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.pffTree_AfterSelect);
            this.pffTree.DragDrop += new System.Windows.Forms.DragEventHandler(this.pffTree_DragDrop);
            this.pffTree.DragEnter += new System.Windows.Forms.DragEventHandler(this.pffTree_DragEnter);
            this.pffTree.DragOver += new System.Windows.Forms.DragEventHandler(this.pffTree_DragOver);
            this.pffTree.DoubleClick += new System.EventHandler(this.pffTree_DoubleClick);
            this.pffTree.KeyUp += new System.Windows.Forms.KeyEventHandler(this.pffTree_KeyUp);
            this.pffTree.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pffTree_MouseClick);
            // 
            // clearButton
            // 
            this.clearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.clearButton.Location = new System.Drawing.Point(806, 291);
            this.clearButton.Name = "clearButton";
            this.clearButton.Size = new System.Drawing.Size(105, 23);
            this.clearButton.TabIndex = 7;
            this.clearButton.Text = "&Clear";
            this.clearButton.UseVisualStyleBackColor = true;
            this.clearButton.Click += new System.EventHandler(this.clearButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.saveButton.Location = new System.Drawing.Point(806, 495);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(105, 23);
            this.saveButton.TabIndex = 12;
            this.saveButton.Text = "&Save Spec";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // loadButton
            // 
            this.loadButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.loadButton.Location = new System.Drawing.Point(806, 526);
            this.loadButton.Name = "loadButton";
            this.loadButton.Size = new System.Drawing.Size(105, 23);
            this.loadButton.TabIndex = 13;
            this.loadButton.Text = "&Load Spec";
            this.loadButton.UseVisualStyleBackColor = true;
            this.loadButton.Click += new System.EventHandler(this.loadButton_Click);
            // 
            // addGroupButton
            // 
            this.addGroupButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.addGroupButton.Location = new System.Drawing.Point(806, 198);
            this.addGroupButton.Name = "addGroupButton";
            this.addGroupButton.Size = new System.Drawing.Size(105, 23);
            this.addGroupButton.TabIndex = 4;
            this.addGroupButton.Text = "Add &Group";
            this.addGroupButton.UseVisualStyleBackColor = true;
            this.addGroupButton.Click += new System.EventHandler(this.addGroupButton_Click);
            // 
            // addPFFButton
            // 
            this.addPFFButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.addPFFButton.Location = new System.Drawing.Point(806, 167);
            this.addPFFButton.Name = "addPFFButton";
            this.addPFFButton.Size = new System.Drawing.Size(105, 23);
            this.addPFFButton.TabIndex = 3;
            this.addPFFButton.Text = "&Add PFF/BAT";
            this.addPFFButton.UseVisualStyleBackColor = true;
            this.addPFFButton.Click += new System.EventHandler(this.addPFFButton_Click);
            // 
            // renameButton
            // 
            this.renameButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.renameButton.Location = new System.Drawing.Point(806, 229);
            this.renameButton.Name = "renameButton";
            this.renameButton.Size = new System.Drawing.Size(105, 23);
            this.renameButton.TabIndex = 5;
            this.renameButton.Text = "Re&name";
            this.renameButton.UseVisualStyleBackColor = true;
            this.renameButton.Click += new System.EventHandler(this.renameButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.deleteButton.Location = new System.Drawing.Point(806, 260);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(105, 23);
            this.deleteButton.TabIndex = 6;
            this.deleteButton.Text = "&Delete";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // shutdownBox
            // 
            this.shutdownBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.shutdownBox.AutoSize = true;
            this.shutdownBox.Location = new System.Drawing.Point(787, 435);
            this.shutdownBox.Name = "shutdownBox";
            this.shutdownBox.Size = new System.Drawing.Size(148, 17);
            this.shutdownBox.TabIndex = 10;
            this.shutdownBox.Text = "Shutdown When Finished";
            this.shutdownBox.UseVisualStyleBackColor = true;
            // 
            // concurrentProcesses
            // 
            this.concurrentProcesses.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.concurrentProcesses.Location = new System.Drawing.Point(785, 408);
            this.concurrentProcesses.Name = "concurrentProcesses";
            this.concurrentProcesses.Size = new System.Drawing.Size(32, 20);
            this.concurrentProcesses.TabIndex = 8;
            this.concurrentProcesses.ValueChanged += new System.EventHandler(this.concurrentProcesses_ValueChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(821, 410);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Concurrent Processes";
            // 
            // buttonEditParameters
            // 
            this.buttonEditParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEditParameters.Location = new System.Drawing.Point(481, 14);
            this.buttonEditParameters.Name = "buttonEditParameters";
            this.buttonEditParameters.Size = new System.Drawing.Size(90, 23);
            this.buttonEditParameters.TabIndex = 2;
            this.buttonEditParameters.Text = "Edit &Parameters";
            this.buttonEditParameters.UseVisualStyleBackColor = true;
            this.buttonEditParameters.Click += new System.EventHandler(this.buttonEditParameters_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.pffEditorButton);
            this.groupBox1.Controls.Add(this.comboBoxWildcard);
            this.groupBox1.Controls.Add(this.editPFFButton);
            this.groupBox1.Controls.Add(this.comboBoxReplacementParameters);
            this.groupBox1.Controls.Add(this.buttonEditParameters);
            this.groupBox1.Location = new System.Drawing.Point(12, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(767, 48);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Wildcard Replacement Parameters";
            // 
            // pffEditorButton
            // 
            this.pffEditorButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pffEditorButton.Location = new System.Drawing.Point(671, 14);
            this.pffEditorButton.Name = "pffEditorButton";
            this.pffEditorButton.Size = new System.Drawing.Size(90, 23);
            this.pffEditorButton.TabIndex = 4;
            this.pffEditorButton.Text = "PF&F Editor";
            this.pffEditorButton.UseVisualStyleBackColor = true;
            this.pffEditorButton.Click += new System.EventHandler(this.pffEditorButton_Click);
            // 
            // comboBoxWildcard
            // 
            this.comboBoxWildcard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxWildcard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWildcard.FormattingEnabled = true;
            this.comboBoxWildcard.Location = new System.Drawing.Point(195, 16);
            this.comboBoxWildcard.Name = "comboBoxWildcard";
            this.comboBoxWildcard.Size = new System.Drawing.Size(278, 21);
            this.comboBoxWildcard.TabIndex = 1;
            // 
            // editPFFButton
            // 
            this.editPFFButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.editPFFButton.Location = new System.Drawing.Point(576, 14);
            this.editPFFButton.Name = "editPFFButton";
            this.editPFFButton.Size = new System.Drawing.Size(90, 23);
            this.editPFFButton.TabIndex = 3;
            this.editPFFButton.Text = "Text &Edit";
            this.editPFFButton.UseVisualStyleBackColor = true;
            this.editPFFButton.Click += new System.EventHandler(this.editPFFButton_Click);
            // 
            // comboBoxReplacementParameters
            // 
            this.comboBoxReplacementParameters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxReplacementParameters.FormattingEnabled = true;
            this.comboBoxReplacementParameters.Location = new System.Drawing.Point(12, 16);
            this.comboBoxReplacementParameters.Name = "comboBoxReplacementParameters";
            this.comboBoxReplacementParameters.Size = new System.Drawing.Size(177, 21);
            this.comboBoxReplacementParameters.TabIndex = 0;
            this.comboBoxReplacementParameters.SelectedIndexChanged += new System.EventHandler(this.comboBoxReplacementParameters_SelectedIndexChanged);
            // 
            // settingsButton
            // 
            this.settingsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.settingsButton.Location = new System.Drawing.Point(806, 464);
            this.settingsButton.Name = "settingsButton";
            this.settingsButton.Size = new System.Drawing.Size(105, 23);
            this.settingsButton.TabIndex = 11;
            this.settingsButton.Text = "Settings";
            this.settingsButton.UseVisualStyleBackColor = true;
            this.settingsButton.Click += new System.EventHandler(this.settingsButton_Click);
            // 
            // Form1
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(942, 566);
            this.Controls.Add(this.settingsButton);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.concurrentProcesses);
            this.Controls.Add(this.shutdownBox);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.renameButton);
            this.Controls.Add(this.addPFFButton);
            this.Controls.Add(this.addGroupButton);
            this.Controls.Add(this.loadButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.clearButton);
            this.Controls.Add(this.pffTree);
            this.Controls.Add(this.runButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(950, 600);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CSPro Production Runner";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.concurrentProcesses)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Assigning a clamped value raises this handler again, which then finds the value in range
        /// and only sets changesMade. Any change, including a clamp, marks the spec as modified.
        /// </summary>
        private void concurrentProcesses_ValueChanged(object sender, System.EventArgs e)
        {
            // limit the concurrent processes from 1--4
            if (concurrentProcesses.Value < 1)
                concurrentProcesses.Value = 1;
            else if (concurrentProcesses.Value > 4)
                concurrentProcesses.Value = 4;

            changesMade = true;
        }


        /// <summary>
        /// Adds each chosen .pff or .bat file as a file node. A selected group receives the files
        /// as children, a selected node inside a group receives them as siblings, and otherwise
        /// they go at the root; for example, with a file selected inside group "Daily", the files
        /// are appended to "Daily".
        /// </summary>
        private void addPFFButton_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Batch Files (*.pff;*.bat)|*.pff;*.bat";
            ofd.Multiselect = true;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                TreeNode tn;

                // if we right clicked on a group - add to that group
                // otherwise add to the currently-selected node
                bool contextClick, sibling;

                // The group test is checked before the sibling test, so a selected nested group
                // still receives the files as its children.
                if (pffTree.SelectedNode != null && ((PffTreeEntry)(pffTree.SelectedNode.Tag)).Group)
                    contextClick = true;
                else
                    contextClick = false;

                if (pffTree.SelectedNode != null && pffTree.SelectedNode.Parent != null) {
                    sibling = true;
                } else {
                    sibling = false;
                 }

                for (int i = 0; i < ofd.FileNames.Length; i++)
                {
                    tn = new TreeNode(ofd.FileNames[i]);
                    tn.Tag = new PffTreeEntry(false);
                    if (contextClick)
                        pffTree.SelectedNode.Nodes.Add(tn);
                    else if (sibling)
                        pffTree.SelectedNode.Parent.Nodes.Add(tn);
                    else
                        pffTree.Nodes.Add(tn);
                }
                // With nothing or a root file selected, the selection is left alone and the
                // buttons are not refreshed.
                if (contextClick) {
                    pffTree.SelectedNode.Expand();
                    pffTree_AfterSelect(null, null); // simulate clicking on it, which enables Run button
                }
                else if (sibling) {
                    pffTree.SelectedNode.Expand();
                    pffTree_AfterSelect(null, null); // simulate clicking on it, which enables Run button
                }

                changesMade = true;
            }
        }

        /// <summary>
        /// Adds an empty named group, placed by the same rule as addPFFButton_Click: inside a
        /// selected group, beside a selected nested node, or at the root. The new group becomes the
        /// selection, which raises AfterSelect; Run stays disabled there because the group holds no
        /// file yet.
        /// </summary>
        private void addGroupButton_Click(object sender, System.EventArgs e)
        {
            TreeNode tn;

            // NameForm starts empty here; renameButton_Click reuses the same form with the current
            // name filled in.
            NameForm nameForm = new NameForm("");
            if (nameForm.ShowDialog() == DialogResult.OK)
            {
                tn = new TreeNode(nameForm.GroupName);
                tn.Tag = new PffTreeEntry(true);

                if (pffTree.SelectedNode != null &&
                    ((PffTreeEntry)(pffTree.SelectedNode.Tag)).Group)
                {
                    pffTree.SelectedNode.Nodes.Add(tn);
                    pffTree.SelectedNode.Expand();
                }
                else if (pffTree.SelectedNode != null &&
                    pffTree.SelectedNode.Parent != null)
                {
                    pffTree.SelectedNode.Parent.Nodes.Add(tn);
                    pffTree.SelectedNode.Parent.Expand();
                }
                else
                    pffTree.Nodes.Add(tn);

                pffTree.SelectedNode = tn;
                changesMade = true;
            }
        }

        /// <summary>
        /// Renames the selected group. The " &lt;concurrent&gt;" suffix is stripped before the name
        /// is offered and appended again afterwards, so only the plain name is edited and the run
        /// mode survives; "Daily &lt;concurrent&gt;" is offered as "Daily" and saved back as, say,
        /// "Nightly &lt;concurrent&gt;".
        /// </summary>
        private void renameButton_Click(object sender, System.EventArgs e)
        {
            // Relies on a selected node; AfterSelect enables the button and the context menu
            // offers Rename only for groups.
            string defaultName = pffTree.SelectedNode.Text;

            bool concurrentGroup;

            concurrentGroup = Module1.IsConcurrentGroup(pffTree.SelectedNode);

            if (concurrentGroup) {
                defaultName = defaultName.Remove(defaultName.IndexOf(" <concurrent>"));

            }

            NameForm nameForm = new NameForm(defaultName);
            if (nameForm.ShowDialog() == DialogResult.OK)
            {
                if (concurrentGroup) {
                    pffTree.SelectedNode.Text = nameForm.GroupName + " <concurrent>";
                }
                else {
                    pffTree.SelectedNode.Text = nameForm.GroupName;
                }
                changesMade = true;
            }
        }

        /// <summary>
        /// Returns true as soon as any node in the collection or below it is a file entry,
        /// searching groups depth-first. An empty collection, or groups holding only empty groups,
        /// gives false, which is how AfterSelect and the context menu decide whether a group can be
        /// run.
        /// </summary>
        private bool existsPff(TreeNodeCollection tnc)
        {
            for (int i = 0; i < tnc.Count; i++)
            {
                bool found = false;

                TreeNode entry = (TreeNode)tnc[i];

                if (((PffTreeEntry)(entry.Tag)).Group)
                    found = existsPff(entry.Nodes);
                else
                    found = true;

                if (found)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Removes the selected node with its whole subtree and selects a neighbour: the next
        /// sibling, otherwise the previous one. When the node had no siblings the selection becomes
        /// empty even if a parent group remains, and Run is disabled.
        /// </summary>
        private void deleteButton_Click(object sender, System.EventArgs e)
        {
            // in the case of deleting the last node, we'll keep selecting the top one
            TreeNode nextSelectedNode = pffTree.SelectedNode.NextNode;
            if (nextSelectedNode == null)
                nextSelectedNode = pffTree.SelectedNode.PrevNode;

            pffTree.SelectedNode.Remove();

            // Buttons are reset first; AfterSelect enables the right ones again only if a
            // neighbour was selected.
            renameButton.Enabled = deleteButton.Enabled = false;
            editPFFButton.Enabled = false;
            pffEditorButton.Enabled = false;
            pffTree.SelectedNode = nextSelectedNode;
            if (nextSelectedNode != null)
                pffTree_AfterSelect(null, null);
            else
                runButton.Enabled = false;

            changesMade = true;
        }

        /// <summary>
        /// Empties the tree and the wildcard groups and parameters together; UpdateWildcardGroups
        /// then leaves only the "&lt;No Group&gt;" and "&lt;No Parameter&gt;" entries.
        /// </summary>
        private void clearButton_Click(object sender, System.EventArgs e)
        {
            pffTree.Nodes.Clear();
            pffTree.SelectedNode = null;
            renameButton.Enabled = deleteButton.Enabled = false;
            runButton.Enabled = false;
            editPFFButton.Enabled = false;
            pffEditorButton.Enabled = false;
            wildcardGroups.Clear();
            wildcardParameters.Clear();

            UpdateWildcardGroups();
            changesMade = true;
        }

        /// <summary>
        /// Sets the buttons from the selected node: Rename only for groups, Delete always, Text
        /// Edit only for files, PFF Editor only for files ending in .pff, and Run for any file or
        /// for a group holding a file somewhere below it. Other methods call it with null
        /// arguments, so it reads pffTree.SelectedNode rather than the event arguments, and that
        /// node must not be null.
        /// </summary>
        private void pffTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            bool group = ((PffTreeEntry)(pffTree.SelectedNode.Tag)).Group;

            renameButton.Enabled = group;
            deleteButton.Enabled = true;

            editPFFButton.Enabled = !group;

            if (!group && isFilenamePff(pffTree.SelectedNode.Text))
                pffEditorButton.Enabled = true;
            else
                pffEditorButton.Enabled = false;

            if (group)
            {
                if (pffTree.SelectedNode.Nodes != null && existsPff(
                    pffTree.SelectedNode.Nodes))
                    runButton.Enabled = true;
                else
                    runButton.Enabled = false;
            }
            else
                runButton.Enabled = true;

            // GC.KeepAlive only keeps the form reachable up to this call; the same call ends many
            // methods below and has no other effect.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Files dropped from outside are accepted as a copy, tree nodes dragged inside the view
        /// get whatever effects the drag source allowed, and anything else is refused.
        /// </summary>
        private void pffTree_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else if (e.Data.GetDataPresent(typeof(TreeNode)))
                e.Effect = e.AllowedEffect;
            else
                e.Effect = DragDropEffects.None;

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Runs repeatedly during a drag; the node under the cursor becomes the selection so the
        /// target is highlighted, and DragDrop later reads the drop position again itself.
        /// </summary>
        private void pffTree_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // if valid drag/drop operation - we need to see what node we're over
            // for allowing the user to drop into that location
            Point pt = new Point(e.X, e.Y);
            pt = pffTree.PointToClient(pt); // converts to client coordinates
            // GetNodeAt gives null over empty space below the last node, which DragDrop treats as
            // a drop at the root.
            TreeNode node = pffTree.GetNodeAt(pt);
            pffTree.SelectedNode = node; // selecting the node highlights it and, via AfterSelect, updates the run button
            if (node == null) // no node, no AfterSelect: nothing is left for the buttons
                renameButton.Enabled = deleteButton.Enabled = runButton.Enabled = editPFFButton.Enabled = pffEditorButton.Enabled = false;

            // Only files and tree nodes can be dropped, as in DragEnter.
            if (!e.Data.GetDataPresent(DataFormats.FileDrop) && !e.Data.GetDataPresent(typeof(TreeNode)))
                e.Effect = DragDropEffects.None;
            else if ((e.KeyState & 8) != 0) // ctrl key is being held down - 8 flag
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.Move;

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Walks up from node2 through its parents and returns true when node1 is one of its
        /// ancestors. For A &gt; B &gt; C, ContainsNode(A, C) finds B is not A, moves up to B,
        /// finds its parent is A and returns true; ContainsNode(C, A) returns false at once because
        /// A has no parent.
        /// </summary>
        private bool ContainsNode(TreeNode node1, TreeNode node2)
        {
            //check the parent node of the second node.
            if (node2.Parent == null)
            {
                GC.KeepAlive(this);
                return false;
            }

            if (node2.Parent.Equals(node1))
            {
                GC.KeepAlive(this);
                return true;
            }

            // check the parent's ancestors
            bool val = ContainsNode(node1, node2.Parent);
            GC.KeepAlive(this);
            return val;
        }

        /// <summary>
        /// Appends one file entry to the collection the caller chose and marks the spec changed;
        /// the caller has already checked the extension.
        /// </summary>
        private void addFilename(TreeNodeCollection tnc, string filename)
        {
            TreeNode tn = new TreeNode(filename);
            tn.Tag = new PffTreeEntry(false);
            tnc.Add(tn);

            changesMade = true;
        }

        /// <summary>
        /// Adds a group named after a spec file and fills it by loading that spec. LoadFile is
        /// called while the new group is selected, which is how the loaded tree lands inside it;
        /// the previous selection is restored afterwards.
        /// </summary>
        private void addPffRunner(TreeNodeCollection tnc, string filename)
        {
            TreeNode tn;

            // loading a runner file is going to change the currently selected node
            // so we save it and restore it afterwards
            TreeNode savedNode = pffTree.SelectedNode;

            // we're going to load the whole script into the location of this node
            int slash = filename.LastIndexOf('\\');
            int period = filename.LastIndexOf(".pffRunner", StringComparison.CurrentCultureIgnoreCase);
            // The group name is the text between the last backslash and the extension:
            // "C:\run\daily.pffRunner" gives slash 6 and period 12, so Substring(7, 5) yields
            // "daily".
            tn = new TreeNode(filename.Substring(slash + 1, period - slash - 1));
            tn.Tag = new PffTreeEntry(true);

            tnc.Add(tn);
            pffTree.SelectedNode = tn;

            LoadFile(filename);

            // restore item
            pffTree.SelectedNode = savedNode;

            changesMade = true;
        }

        /// <summary>
        /// Adds files from a dropped folder, subfolders first, flattening them all into the one
        /// target collection instead of creating a group per folder. Each file goes through
        /// addFilename, or through addPffRunner when its name ends in .pffRunner.
        /// </summary>
        private void addPffsInDirectory(TreeNodeCollection tnc, string path)
        {
            string filename;

            DirectoryInfo di = new DirectoryInfo(path);

            // load subdirectories first
            DirectoryInfo[] dirInfo = di.GetDirectories();
            for (int i = 0; i < dirInfo.Length; i++)
                addPffsInDirectory(tnc, dirInfo[i].FullName); // recursive

            FileInfo[] fileInfo = di.GetFiles("*.pff");
            for (int i = 0; i < fileInfo.Length; i++)
            {
                filename = fileInfo[i].FullName;
                if (filename.EndsWith(".pff", StringComparison.CurrentCultureIgnoreCase))
                {
                    addFilename(tnc, filename);
                }
                else if (filename.EndsWith(".pffRunner", StringComparison.CurrentCultureIgnoreCase))
                {
                    addPffRunner(tnc, filename);
                }
            }
        }

        /// <summary>
        /// Handles both kinds of drop. A dragged tree node is moved, or cloned when the effect is
        /// Copy, to the target; dropped files and folders are added to a collection chosen from the
        /// node under the cursor. The selection is set from the drop point first because both
        /// branches read the target from it.
        /// </summary>
        private void pffTree_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            string filename;

            TreeNodeCollection tnc;

            // move around the file tree
            Point pt = new Point(e.X, e.Y);
            pt = pffTree.PointToClient(pt); // converts to client coordinates
            pffTree.SelectedNode = pffTree.GetNodeAt(pt);

            if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                TreeNode tnFrom =
                    e.Data.GetData(typeof(TreeNode)) as TreeNode;

                TreeNode tnTo = pffTree.SelectedNode;

                // a node can't be dropped onto itself or into one of its own descendants
                if (tnTo == null || (!tnFrom.Equals(tnTo) && !ContainsNode(tnFrom, tnTo)))
                {
                    // check to see if we're doing a copy
                    if (e.Effect == DragDropEffects.Copy)
                        tnFrom = (TreeNode)tnFrom.Clone();
                    else
                        tnFrom.Remove();

                    // Dropping onto a group appends the node as its last child, onto a file
                    // inserts it just before that file in the file's own collection, and onto
                    // empty space appends it at the root. The target index is read after the
                    // dragged node was removed, so it stays correct when both share a collection.
                    if (tnTo != null)
                    {
                        if (((PffTreeEntry)(tnTo.Tag)).Group)
                            tnTo.Nodes.Add(tnFrom);
                        else
                            if (tnTo.Parent != null)
                                tnTo.Parent.Nodes.Insert(tnTo.Index, tnFrom);
                            else
                                pffTree.Nodes.Insert(tnTo.Index, tnFrom);
                    }
                    else
                        pffTree.Nodes.Add(tnFrom);

                    pffTree.SelectedNode = tnFrom;

                    // since we're copying a group, we need to expand each nodes
                    if (e.Effect == DragDropEffects.Copy)
                        ExpandNodes(tnFrom);
                }

                // Set even when the drop was refused because the target was the dragged node or
                // lay inside it.
                changesMade = true;
            }
            else
            {
                Array files = (Array)e.Data.GetData(DataFormats.FileDrop);

                // we need to get the collection of nodes to add our filenames to
                if (pffTree.SelectedNode != null && ((PffTreeEntry)(pffTree.SelectedNode.Tag)).Group)
                    tnc = pffTree.SelectedNode.Nodes;
                else if (pffTree.SelectedNode != null && pffTree.SelectedNode.Parent != null)
                    tnc = pffTree.SelectedNode.Parent.Nodes;
                else
                    tnc = pffTree.Nodes;

                // Folders, .pff, .bat and .pffRunner entries are accepted; any other dropped path
                // is skipped without a message.
                for (int i = 0; i < files.Length; i++)
                {
                    filename = files.GetValue(i).ToString();

                    if (Directory.Exists(filename))
                        addPffsInDirectory(tnc, filename);
                    else if (filename.EndsWith(".pff", StringComparison.CurrentCultureIgnoreCase))
                        addFilename(tnc, filename);
                    else if (filename.EndsWith(".bat", StringComparison.CurrentCultureIgnoreCase))
                        addFilename(tnc, filename);
                    else if (filename.EndsWith(".pffRunner", StringComparison.CurrentCultureIgnoreCase))
                        addPffRunner(tnc, filename);
                }

                // When the files landed at the root, the first root node is selected so the
                // buttons describe a real node; otherwise the target group, or the nested file
                // whose parent received the files, is expanded and the buttons refreshed.
                if ((pffTree.SelectedNode == null || ((PffTreeEntry)(pffTree.SelectedNode.Tag)).Group == false) &&
                    (pffTree.SelectedNode == null || pffTree.SelectedNode.Parent == null))
                {

                    if (pffTree.Nodes.Count != 0)
                    {
                        pffTree.SelectedNode = pffTree.Nodes[0];
                        pffTree_AfterSelect(null, null);
                    }
                }
                else
                {
                    pffTree.SelectedNode.Expand();
                    pffTree_AfterSelect(null, null); // simulate clicking on it, which enables Run button
                }
            }
        }

        /// <summary>
        /// Starts a drag only for the left button, offering both copy and move; DragOver then picks
        /// move unless Ctrl is held.
        /// </summary>
        private void pffTree_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                DoDragDrop(e.Item, DragDropEffects.Copy | DragDropEffects.Move);
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Writes a collection depth-first: a file is one line holding its path, and a group is
        /// "[Group]", an optional "[Expand]" when it is open, its name, its children, then
        /// "[EndGroup]". LoadNodes reads exactly this layout back, so the two must change together.
        /// </summary>
        private void SaveNodes(TextWriter tw, TreeNodeCollection tnc)
        {
            TreeNode tn;

            for (int i = 0; i < tnc.Count; i++)
            {
                tn = (TreeNode)tnc[i];
                bool group = ((PffTreeEntry)(tn.Tag)).Group;

                if (group)
                {
                    tw.WriteLine("[Group]");
                    if (tn.IsExpanded)
                        tw.WriteLine("[Expand]");

                    tw.WriteLine(tn.Text);
                    SaveNodes(tw, tn.Nodes);
                    tw.WriteLine("[EndGroup]");
                }
                else
                {
                    tw.WriteLine(tn.Text);
                }
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Writes the whole spec: header, optional shutdown flag, process count, optional window
        /// title, the spec's folder as reference path, the tree, then one section per wildcard
        /// group. lastOpenedFilename is updated so the next save starts at the same place, and
        /// changesMade is cleared only after the writer is closed.
        /// </summary>
        private void saveButton_Click(object sender, System.EventArgs e)
        {
            TextWriter tw;

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "CSPro Production Runner Files (*.pffRunner)|*.pffRunner";
            // The dialog starts from the last loaded or saved spec, split at its final backslash
            // into folder and file name; a name without a backslash leaves the dialog's defaults.
            if (!string.IsNullOrEmpty(lastOpenedFilename))
            {
                int i = lastOpenedFilename.LastIndexOf("\\");
                if (i >= 0)
                {
                    sfd.InitialDirectory = lastOpenedFilename.Substring(0, i);
                    sfd.FileName = lastOpenedFilename.Substring(i + 1);
                }
            }

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                lastOpenedFilename = sfd.FileName;
                tw = new StreamWriter(sfd.FileName, false, new System.Text.UTF8Encoding(true)); // utf-8 so that special characters are preserved
                tw.WriteLine("[CSPro Production Runner]"); // need to denote the format

                if (shutdownBox.Checked)
                    tw.WriteLine("[Shutdown]");

                tw.WriteLine("[NumberProcesses]");
                tw.WriteLine(concurrentProcesses.Text);

                // The title is stored only when it differs from the one the constructor sets.
                if (!this.Text.Equals("CSPro Production Runner"))
                {
                    tw.WriteLine("[WindowTitle]");
                    tw.WriteLine(this.Text);
                }

                string referencePath;
                // The reference path keeps its trailing backslash, so "C:\specs\run.pffRunner"
                // gives "C:\specs\"; LoadNodes compares stored file paths against it to rebuild
                // them after the spec moves.
                int slashPos = sfd.FileName.LastIndexOf('\\') + 1;
                referencePath = sfd.FileName.Substring(0, slashPos);

                // Always put the reference path.
                tw.WriteLine("[PathReference]");
                tw.WriteLine(referencePath);

                tw.WriteLine("[Tree]");
                if (pffTree.Nodes != null)
                    SaveNodes(tw, pffTree.Nodes);

                // Each section is "[WildcardGroup]", the group name, its parameter text and
                // "[EndGroup]"; parameter text may span several lines, since ValidateWildcardGroup
                // reads it line by line.
                for (int i = 0; i < wildcardGroups.Count; i++)
                {
                    tw.WriteLine("[WildcardGroup]");
                    tw.WriteLine(wildcardGroups[i]);
                    tw.WriteLine(wildcardParameters[i]);
                    tw.WriteLine("[EndGroup]");
                }

                tw.Close();
                changesMade = false;
            }
        }

        /// <summary>
        /// Reads tree lines into tnc until the first "[WildcardGroup]" line or the end, and returns
        /// true only when it stopped at a wildcard section so the caller can read those next. A
        /// stack of collections tracks nesting: "[Group]" pushes the current collection and
        /// descends into the new group, "[EndGroup]" pops. A group line with no name after it, an
        /// "[EndGroup]" with nothing to pop, or groups still open at the end throw
        /// MissingMemberException.
        /// </summary>
        private bool LoadNodes(TextReader tr, TreeNodeCollection tnc, string referencePath, string fileName)
        {
            string filename;
            int referencePathPos, wildcardPos;
            string outFilename;
            // The folder of the spec being loaded, with its trailing backslash; paths that no
            // longer exist as written are rebuilt under it.
            string backUpPath = fileName.Substring(0, fileName.LastIndexOf('\\') + 1); 
            int foundFiles = 0, missingFiles = 0;
            Stack stackTNC = new Stack();
            ArrayList groupsNeedingExpanding = new ArrayList();
            string tnParent;
            int i;
            bool expandNode, next_nodes;
            ArrayList nodesExpanded = new ArrayList();

            filename = tr.ReadLine();
            if (filename != null)
            {
                for (;;)
                {
                    // This check comes first, so the "[WildcardGroup]" line stays in filename for
                    // the return value at the end.
                    if (filename.Equals("[WildcardGroup]"))
                        break;

                    if (filename.Equals("[Group]"))
                    {
                        tnParent = tr.ReadLine();
                        if (tnParent == null)
                            throw new MissingMemberException();

                        expandNode = tnParent.Equals("[Expand]");
                        if (expandNode)
                        {
                            tnParent = tr.ReadLine();
                            if (tnParent == null)
                                throw new MissingMemberException();
                        }

                        TreeNode tn = new TreeNode(tnParent);
                        tn.Tag = new PffTreeEntry(true);
                        tnc.Add(tn);

                        stackTNC.Push(tnc);
                        tnc = tn.Nodes;

                        // Expand states are kept in a list parallel to the groups and applied once
                        // the whole tree is built.
                        nodesExpanded.Add(expandNode);
                        groupsNeedingExpanding.Add(tn);
                    }
                    else if (filename.Equals("[EndGroup]"))
                    {
                        // there was a problem in saving the previous filename if this occurs
                        if (stackTNC.Count == 0)
                            throw new MissingMemberException();

                        tnc = (TreeNodeCollection)stackTNC.Pop();
                    }
                    else
                    {
                        // try to load the filename directly
                        if (File.Exists(filename))
                            outFilename = filename;
                        else
                        {
                            // then load the relative path
                            referencePathPos = 0;
                            // Finds the length of the common prefix of the stored reference path
                            // and the file path, stopping at the shorter one. With reference
                            // "C:\Old\Specs\" and file "C:\Old\Data\a.pff" the prefix is
                            // "C:\Old\", so referencePathPos becomes 7.
                            int commonLength = Math.Min(referencePath.Length, filename.Length);
                            if (commonLength > 0)
                            {
                                while (referencePath[referencePathPos] == filename[referencePathPos])
                                    if (++referencePathPos >= commonLength)
                                        break;
                            }

                            string transformedPath = "";
                            string partialPath = referencePath.Substring(referencePathPos);
                            // Each backslash left in the reference path after the prefix is one
                            // folder to climb: "Specs\" gives one "..\", so transformedPath
                            // becomes "..\Data\a.pff".
                            if (partialPath.Length > 0)
                            {
                                // each back slash represents an additional up-a-level character
                                for (int j = 0; j < partialPath.Length; j++)
                                    if (partialPath[j] == '\\')
                                        transformedPath += "..\\";
                            }
                            transformedPath += filename.Substring(referencePathPos);

                            // The climb is applied from the spec's current folder: a spec now in
                            // "D:\New\Specs\" gives "D:\New\Specs\..\Data\a.pff".
                            outFilename = backUpPath + transformedPath;

                            // while there exists an '\..\' in the path and there is preceeding folder, then eliminate it so that '\nodirectory\..\'
                            // can easily be changed into the desired folder

                            wildcardPos = outFilename.IndexOf("\\..");
                            // Each "\.." is folded into the folder before it by cutting from the
                            // previous backslash to just after the two dots, so the example
                            // becomes "D:\New\Data\a.pff". With no backslash before it, only the
                            // "\.." itself is removed.
                            while (wildcardPos >= 0)
                            {
                                string slash = "\\";
                                int cd = outFilename.Substring(0, wildcardPos).LastIndexOf(slash);
                                if (cd < 0)
                                    cd = wildcardPos;

                                outFilename = outFilename.Substring(0, cd) + outFilename.Substring(wildcardPos + 3);

                                wildcardPos = outFilename.IndexOf("\\..");
                            }


                            // Only files found through this rebuilt path are counted as found; a
                            // path that existed as written is used uncounted, and one still
                            // missing is left out of the tree.
                            if (File.Exists(outFilename))
                                ++foundFiles;
                            else
                            {
                                ++missingFiles;
                                outFilename = null;
                            }
                        }

                        // OutFilename is null when the filename could not be found
                        // Null filenames are skipped here:
                        if (outFilename != null)
                        {
                            TreeNode tn = new TreeNode(outFilename);
                            tn.Tag = new PffTreeEntry(false);
                            tnc.Add(tn);
                        }
                    }

                    filename = tr.ReadLine();
                    if (filename == null)
                        break;
                }
            }

            if (stackTNC.Count > 0)
                throw new MissingMemberException();

            // Applied in reading order, so a parent group is expanded before its child groups.
            for (i = 0; i < groupsNeedingExpanding.Count; i++)
            {
                TreeNode group = (TreeNode)groupsNeedingExpanding[i];
                if ((bool)nodesExpanded[i])
                    group.Expand();
            }

            // One message sums up the load, e.g. "2 file(s) found using relative paths. 1 file(s)
            // not found."; when nothing is missing no message is shown, even if paths were
            // rebuilt.
            if (missingFiles != 0)
            {
                string msg = "";

                if (foundFiles != 0)
                    msg += string.Format("{0} file(s) found using relative paths. ", foundFiles);

                msg += string.Format("{0} file(s) not found.", missingFiles);

                MessageBox.Show(msg);
            }

            if (filename != null && filename.Equals("[WildcardGroup]"))
                next_nodes = true;
            else
                next_nodes = false;

            GC.KeepAlive(this);
            return next_nodes;
        }

        /// <summary>
        /// Lets the user pick a spec and passes it to LoadFile; cancelling does nothing.
        /// </summary>
        private void loadButton_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "CSPro Production Runner Files (*.pffRunner)|*.pffRunner";
            if (ofd.ShowDialog() == DialogResult.OK) {
                LoadFile(ofd.FileName);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Double-clicking a file runs the action chosen in the settings, with Text Edit for any
        /// value other than Run or PffEditor; groups are left to the tree's own expand and
        /// collapse.
        /// </summary>
        private void pffTree_DoubleClick(object sender, EventArgs e)
        {
            if (pffTree.SelectedNode == null)
                return;

            // check to see if it's a pff filename - double clicking groups expands them
            bool group = ((PffTreeEntry)(pffTree.SelectedNode.Tag)).Group;

            if (!group)
            {
                if (doubleClickAction == DoubleClickTask.Run)
                    runButton_Click(null, null);
                else if (doubleClickAction == DoubleClickTask.PffEditor)
                    pffEditorButton_Click(null, null);
                else
                    editPFFButton_Click(null, null);
            }
        }

        /// <summary>
        /// Toggles the " &lt;concurrent&gt;" suffix on the selected group, cutting everything from
        /// its first occurrence, so the run mode lives in the node text and is saved with the group
        /// name.
        /// </summary>
        private void flipConcurrentStatus(object sender, EventArgs e)
        {
            if (Module1.IsConcurrentGroup(pffTree.SelectedNode)) {
                pffTree.SelectedNode.Text = pffTree.SelectedNode.Text.Remove(pffTree.SelectedNode.Text.IndexOf(" <concurrent>"));
            }
            else {
                pffTree.SelectedNode.Text = pffTree.SelectedNode.Text + " <concurrent>";
            }
            changesMade = true;
        }

        /// <summary>
        /// Any click selects the node under the pointer, so the menu handlers act on the clicked
        /// node. A right click on a node builds a menu by the button rules: Run for a file or a
        /// group holding a file, the concurrency toggle, Add Group and Rename for groups, PFF
        /// Editor for .pff files, Text Edit for any file, and Delete for every node.
        /// </summary>
        private void pffTree_MouseClick(object sender, MouseEventArgs e)
        {
            Point pt = e.Location;
            pffTree.SelectedNode = pffTree.GetNodeAt(pt);
            // A click on no node leaves nothing selected, so nothing is left for the buttons.
            if (pffTree.SelectedNode == null)
                renameButton.Enabled = deleteButton.Enabled = runButton.Enabled = editPFFButton.Enabled = pffEditorButton.Enabled = false;

            // see if it's a group we're selecting
            if (e.Button == MouseButtons.Right && pffTree.SelectedNode != null)
            {
                bool group = ((PffTreeEntry)(pffTree.SelectedNode.Tag)).Group;

                // The menu items call the button handlers directly; those handlers ignore their
                // sender and work on pffTree.SelectedNode.
                ContextMenu cm = new ContextMenu();

                if (!group || (pffTree.SelectedNode.Nodes != null &&
                                existsPff(pffTree.SelectedNode.Nodes)))
                    cm.MenuItems.Add("Run", new EventHandler(this.runButton_Click));

                if (group) {
                    if (Module1.IsConcurrentGroup(pffTree.SelectedNode))
                        cm.MenuItems.Add("Change to Running Sequentially", new EventHandler(this.flipConcurrentStatus));
                    else
                        cm.MenuItems.Add("Change to Running Concurrently", new EventHandler(this.flipConcurrentStatus));
                    cm.MenuItems.Add("Add Group", new EventHandler(this.addGroupButton_Click));
                    cm.MenuItems.Add("Rename", new EventHandler(this.renameButton_Click));
                }
                else {
                    if (isFilenamePff(pffTree.SelectedNode.Text))
                        cm.MenuItems.Add("PFF Editor", new EventHandler(this.pffEditorButton_Click));
                    cm.MenuItems.Add("Text Edit", new EventHandler(this.editPFFButton_Click));
                }
                cm.MenuItems.Add("Delete", new EventHandler(this.deleteButton_Click));

                cm.Show(pffTree, e.Location);
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Loads stored settings, then reads the command line: the first argument is a spec to
        /// load, and a third argument of "/run", in any letter case, selects the first root node
        /// and starts a run without further input, choosing "&lt;All Groups&gt;" first when that
        /// entry exists.
        /// </summary>
        private void Form1_Load(object sender, System.EventArgs e)
        {
            LoadRegistrySettings();

            // see if a file is being passed in the command line
            Array ar = Environment.GetCommandLineArgs();
            // GetCommandLineArgs puts the program path at index 0, so index 1 is the first real
            // argument.
            if (ar.Length >= 2)
                LoadFile((string)ar.GetValue(1));

            // if the argument after the filename is "/run", then run it "silently"
            if (ar.Length >= 3) 
            {
                string consoleCommandString = "/run";
                if (string.Equals((string)ar.GetValue(2), consoleCommandString, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (pffTree.Nodes.Count > 0)
                    {
                        pffTree.SelectedNode = pffTree.Nodes[0];

                        string all_groups = "<All Groups>";
                        int allGroupsIndex = comboBoxReplacementParameters.Items.IndexOf(all_groups);
                        if (allGroupsIndex >= 0)
                            comboBoxReplacementParameters.SelectedIndex = allGroupsIndex;

                        runButton_Click(null, null);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the selected node on a copy of its subtree, so wildcard expansion can rewrite nodes
        /// without touching the visible tree. A single file is wrapped in an unnamed group so that
        /// ExpandWildcardPFFs and RunForm always work on a group's children.
        /// </summary>
        private void runButton_Click(object sender, System.EventArgs e)
        {
            // copy the tree so that we can make changes
            TreeNode tn = new TreeNode(pffTree.SelectedNode.Text);
            tn.Tag = new PffTreeEntry(((PffTreeEntry)(pffTree.SelectedNode.Tag)).Group);
            CopyNodeChildren(pffTree.SelectedNode, tn);

            if (!((PffTreeEntry)(pffTree.SelectedNode.Tag)).Group)
            {
                TreeNode tnGroup = new TreeNode("");
                tnGroup.Tag = new PffTreeEntry(true);
                tnGroup.Nodes.Add(tn);
                tn = tnGroup;
            }

            // A false result means a message was already shown, and nothing is run.
            if (ExpandWildcardPFFs(tn))
            {
                // A lone file that needed no expansion leaves exactly one node under the wrapper
                // and is launched directly; expansion gives the file node children, so the count
                // exceeds 1 and RunForm is used.
                if (!((PffTreeEntry)(pffTree.SelectedNode.Tag)).Group)
                {
                    if (tn.GetNodeCount(true) == 1) // when running just a single pff file, use "silent mode"
                    {
                        runData.LaunchPff(tn.Nodes[0].Text, false);
                        GC.KeepAlive(this);
                        return;
                    }
                }

                // Run options are copied into the shared RunData just before RunForm is shown
                // modally.
                runData.shutdown = shutdownBox.Checked;
                int processes = (int)concurrentProcesses.Value;
                runData.concurrentProcesses = processes;
                runData.tncs = tn.Nodes;
                RunForm runForm = new RunForm(runData);
                runForm.ShowDialog();

                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Copies the text and group flag of every descendant recursively, building fresh entries
        /// from the group flag alone. toNode.Nodes[i] lines up with fromNode.Nodes[i] only because
        /// toNode starts without children.
        /// </summary>
        private void CopyNodeChildren(TreeNode fromNode, TreeNode toNode)
        {
            for (int i = 0; i < fromNode.Nodes.Count; i++)
            {
                TreeNode tn = new TreeNode(fromNode.Nodes[i].Text);
                tn.Tag = new PffTreeEntry(((PffTreeEntry)(fromNode.Nodes[i].Tag)).Group);
                toNode.Nodes.Add(tn);
                CopyNodeChildren(fromNode.Nodes[i], toNode.Nodes[i]);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Shows the current settings; on OK they are read back through LoadRegistrySettings rather
        /// than taken from the form.
        /// </summary>
        private void settingsButton_Click(object sender, EventArgs e)
        {
            SettingsForm settingsForm = new SettingsForm((int)this.doubleClickAction, pffTextEditor, useCSProVersion);
            if (settingsForm.ShowDialog() == DialogResult.OK)
            {
                LoadRegistrySettings();
            }
        }

        /// <summary>
        /// Opens the selected file in the configured text editor, quoting the path so spaces
        /// survive; an editor path that does not exist gives a message instead.
        /// </summary>
        private void editPFFButton_Click(object sender, EventArgs e)
        {
            if (!File.Exists(pffTextEditor))
            {
                MessageBox.Show("The PFF editor could not be opened. Change the editor in the settings.");
            }
            else
            {
                Process.Start(pffTextEditor, "\"" + pffTree.SelectedNode.Text + "\"");
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Case-insensitive check of the last four characters: "a.PFF" passes, "run.bat" and
        /// "x.pffRunner" fail, and names shorter than four characters fail before Substring could
        /// throw.
        /// </summary>
        private bool isFilenamePff(string filename)
        {
            if (filename.Length < 4)
                return false;
            if (0 != string.Compare(filename.Substring(filename.Length - 4), ".pff", true))
                return false;
            return true;
        }

        /// <summary>
        /// Non-.pff files, such as batch files reached through the PffEditor double-click setting,
        /// fall back to the text editor; .pff files open in the editor path set by
        /// SetCSProApplicationFiles.
        /// </summary>
        private void pffEditorButton_Click(object sender, EventArgs e)
        {
            if (!isFilenamePff(pffTree.SelectedNode.Text))
                editPFFButton_Click(sender, e);
            else {
                if (!File.Exists(pffEditor))
                    MessageBox.Show("The PFF Editor could not be found.");
                else
                    Process.Start(pffEditor, "\"" + pffTree.SelectedNode.Text + "\"");
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Builds the full path of one executable and returns it even when the file is absent,
        /// appending only its name to the comma-separated list so that one message can report every
        /// missing executable.
        /// </summary>
        private string GetApplicationPath(ref string missing_files, string path, string base_filename) {
            string filename = Path.Combine(path, base_filename);

            if (!File.Exists(filename)) {
                missing_files += (missing_files.Length == 0 ? "" : ", ") + Path.GetFileName(filename);
            }
            GC.KeepAlive(this);
            return filename;
        }

        /// <summary>
        /// Locates the CSPro installation, stores each executable's path in runData, and returns
        /// false after a message when CSPro is absent or any executable is missing. On success it
        /// also sets writePFFsUTF8 from the version in the folder name and sets pffEditor.
        /// </summary>
        bool SetCSProApplicationFiles()
        {
            // PFEFP starts as the Program Files folder and ends as the chosen CSPro folder.
            string PFEFP = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);

            // if the user doesn't specify a version to use, find the latest non-mobile version that is installed
            if (string.IsNullOrEmpty(useCSProVersion))
            {
                DirectoryInfo[] csproDirs = new DirectoryInfo(PFEFP).GetDirectories("CSPro*");
                if (0 == csproDirs.Length) {
                    MessageBox.Show("CSPro must be installed for this application to run");
                    return false;
                }

                // Cleared so the first folder without "mobile" becomes the starting candidate.
                PFEFP = null;
                // Keeps the folder whose full path sorts last by string comparison, so "CSPro 8.0"
                // wins over "CSPro 7.7".
                for (int i = 0; i < csproDirs.Length; ++i) {
                    DirectoryInfo csproDir = (DirectoryInfo)csproDirs.GetValue(i);
                    if (csproDir.FullName.ToLower().IndexOf("mobile") < 0)
                    {
                        if (null == PFEFP || PFEFP.CompareTo(csproDir.FullName) < 0)
                            PFEFP = csproDir.FullName;
                    }
                }
            }
            else
                PFEFP = PFEFP + @"\" + useCSProVersion;

            string missing_files = string.Empty;
            runData.csbatch = GetApplicationPath(ref missing_files, PFEFP, "CSBatch.exe");
            runData.csconcat = GetApplicationPath(ref missing_files, PFEFP, "CSConcat.exe");
            runData.csdiff = GetApplicationPath(ref missing_files, PFEFP, "CSDiff.exe");
            runData.csindex = GetApplicationPath(ref missing_files, PFEFP, "CSIndex.exe");
            runData.csrefmt = GetApplicationPath(ref missing_files, PFEFP, "CSReFmt.exe");
            runData.cssort = GetApplicationPath(ref missing_files, PFEFP, "CSSort.exe");
            runData.cstab = GetApplicationPath(ref missing_files, PFEFP, "CSTab.exe");
            runData.csexport = GetApplicationPath(ref missing_files, PFEFP, "CSExport.exe");
            runData.csdeploy = GetApplicationPath(ref missing_files, PFEFP, "CSDeploy.exe");
            runData.csentry = GetApplicationPath(ref missing_files, PFEFP, "CSEntry.exe");
            runData.excel2cspro = GetApplicationPath(ref missing_files, PFEFP, "Excel2CSPro.exe");
            runData.csfreq = GetApplicationPath(ref missing_files, PFEFP, "CSFreq.exe");
            runData.cspack = GetApplicationPath(ref missing_files, PFEFP, "CSPack.exe");
            runData.paradataconcatenate = GetApplicationPath(ref missing_files, PFEFP, "ParadataConcat.exe");
            runData.dataviewer = GetApplicationPath(ref missing_files, PFEFP, "DataViewer.exe");
            
            // Every executable is checked before this test, so the message lists all missing names
            // at once, e.g. "CSDiff.exe, CSPack.exe".
            if (missing_files != string.Empty) {
                MessageBox.Show("At least one CSPro application files is missing: " + missing_files);
                return false;
            }

            // determine CSPro version for detecting UTF-8 output capabilities
            // assumes path "something...\CSPro [Version Number]\path to executable"
            int startNumberVersion = runData.csbatch.LastIndexOf("CSPro ") + "CSPro ".Length;
            string csproVersionString =  runData.csbatch.Substring(startNumberVersion);
            double csproVersion;
            // A folder name that does not parse as a number leaves UTF-8 output off.
            if (double.TryParse(csproVersionString.Substring(0, csproVersionString.IndexOf('\\')), out csproVersion))
            {
                // generate UTF-8 files for CSPro 5.0 and later
                writePFFsUTF8 = (csproVersion >= 5.0);
            }
            else
                writePFFsUTF8 = false;

            pffEditor = PFEFP + @"\PFF Editor.exe";
            GC.KeepAlive(this);
            return true;
        }
    
        /// <summary>
        /// Asks for confirmation only when changesMade is set; answering No cancels the close.
        /// </summary>
        private void Form1_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (changesMade && MessageBox.Show("Changes were made to the application. Would you really like to exit?", "Quit?", MessageBoxButtons.YesNo) == DialogResult.No)
                e.Cancel = true;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// On OK both lists are replaced by the form's results, which must stay parallel, and the
        /// pickers are rebuilt, keeping the selected group when its name still exists.
        /// </summary>
        private void buttonEditParameters_Click(object sender, EventArgs e)
        {
            WildcardForm wForm = new WildcardForm(wildcardGroups, wildcardParameters);
            if (wForm.ShowDialog() == DialogResult.OK)
            {
                wildcardGroups = wForm.GetWildcardGroups();
                wildcardParameters = wForm.GetWildcardParameters();
                changesMade = true;
                UpdateWildcardGroups();
            }
        }

        /// <summary>
        /// Refills the group picker and keeps the previously selected group, matched by name
        /// ignoring case, at its new index i + 3; with groups North and South and "south" selected
        /// before, index 4 is chosen. If the name is gone, or an all-groups entry was selected,
        /// index 0 is used. Assigning SelectedIndex raises SelectedIndexChanged, which rebuilds the
        /// parameter picker.
        /// </summary>
        private void UpdateWildcardGroups()
        {
            // The three fixed entries that come before the first group when any group exists.
            int INDEX_3_EXTRA = 3;
            string lastSelectedCenter;

            if (comboBoxReplacementParameters.SelectedIndex >= 0)
                lastSelectedCenter = comboBoxReplacementParameters.SelectedItem.ToString();
            else
                lastSelectedCenter = null;

            comboBoxReplacementParameters.Items.Clear();
            comboBoxReplacementParameters.Items.Add("<No Group>");
            int foundDefault = 0, i = 0;
            if (wildcardGroups.Count > 0)
            {
                for (i = 0; i < wildcardGroups.Count; i++)
                {
                    if (i == 0)
                    {
                        comboBoxReplacementParameters.Items.Add("<All Groups>");
                        comboBoxReplacementParameters.Items.Add("<All Groups No Duplicates>");
                    }

                    comboBoxReplacementParameters.Items.Add(wildcardGroups[i]);
                    if (0 == string.Compare((string)wildcardGroups[i], lastSelectedCenter, true))
                        foundDefault = i + INDEX_3_EXTRA;
                }
            }

            comboBoxReplacementParameters.SelectedIndex = foundDefault;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Rebuilds the parameter picker for the chosen group: a single group lists its own
        /// parameters, and either all-groups entry lists every group's parameters in group order,
        /// with "&lt;All Parameters&gt;" first. The recursion counters are reset here because
        /// ValidateWildcardGroup shares them across its nested calls.
        /// </summary>
        private void comboBoxReplacementParameters_SelectedIndexChanged(object sender, EventArgs e)
        {
            string lastSelectedSide;
            if (comboBoxWildcard.SelectedIndex >= 0)
                lastSelectedSide = comboBoxWildcard.SelectedItem.ToString();
            else
                lastSelectedSide = null;

            // ValidateWildcardGroup reselects this parameter when it reappears, so the user's
            // choice survives a group change.
            lastSelectedWildcard = lastSelectedSide;
            comboBoxWildcard.Items.Clear();
            int startWildcardIndex, endWildcardIndex;
            if (comboBoxReplacementParameters.SelectedIndex > 0)
            {
                comboBoxWildcard.Items.Add("<All Parameters>");
                wildcardGroupIteratorCount = 0;
                wildcardRecursionOverflow = false;
                // Indices 1 and 2 are the all-groups entries; from 3 on, the index minus 3 is the
                // group number.
                if (comboBoxReplacementParameters.SelectedIndex < 3)
                {
                    // clicking on either the "<All Groups>" or "<All Groups No Duplicates>" groups
                    startWildcardIndex = 0;
                    endWildcardIndex = wildcardGroups.Count - 1;
                }
                else
                {
                    startWildcardIndex = comboBoxReplacementParameters.SelectedIndex - 3;
                    endWildcardIndex = startWildcardIndex;
                }

                // each group adds its parameters to the combobox, expanding any wildcards it refers to
                for (int j = startWildcardIndex; j <= endWildcardIndex; j++) {
                    // On the first invalid group the list collapses to a single error entry, which
                    // ExpandWildcardPFFs treats the same as having no parameter.
                    if (!ValidateWildcardGroup(j)) {
                        comboBoxWildcard.Items.Clear();
                        comboBoxWildcard.Items.Add("<Invalid Wildcard Group>");
                        break;
                    }
                }

                // Groups without parameter lines leave only "<All Parameters>", which is removed
                // so the placeholder below replaces it.
                if (comboBoxWildcard.Items.Count==1 && comboBoxWildcard.Items[0].Equals("<All Parameters>"))
                    comboBoxWildcard.Items.Clear();

                // Each item is compared with all earlier ones, working from the end, and a later
                // copy is removed, so the first occurrence keeps its position: North, South, North
                // becomes North, South.
                if (comboBoxReplacementParameters.SelectedIndex == 2)
                {
                    for (int ii = comboBoxWildcard.Items.Count - 1; ii >= 0; ii--)
                    {
                        for (int jj = ii - 1; jj >= 0; jj--)
                        {
                            if (comboBoxWildcard.Items[jj].ToString().Equals(comboBoxWildcard.Items[ii].ToString()))
                            {
                                comboBoxWildcard.Items.RemoveAt(ii);
                                break;
                            }
                        }
                    }
                }
            }

            if (comboBoxWildcard.Items.Count==0)
                comboBoxWildcard.Items.Add("<No Parameter>");

            // Selects the first entry unless a remembered parameter was reselected during the
            // rebuild.
            if (comboBoxWildcard.SelectedIndex < 0)
                comboBoxWildcard.SelectedIndex = 0;

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Depth of nested group references during one rebuild of the parameter picker.
        /// </summary>
        private int wildcardGroupIteratorCount;
        /// <summary>
        /// Set when the depth passes 50 so that the outermost caller reports the recursion once.
        /// </summary>
        private bool wildcardRecursionOverflow;
        /// <summary>
        /// Text of the parameter selected before the rebuild, or null when none was.
        /// </summary>
        private string lastSelectedWildcard;

        /// <summary>
        /// Adds one group's parameters to the picker, one per line, and returns false on an error.
        /// A line with a pair of "%%" markers is replaced by the parameters of the group named
        /// between them, matched case-sensitively, through a recursive call, and the referencing
        /// line itself is not added; a line "%%Regions%%" adds every parameter of group "Regions".
        /// A reference to a missing group shows a message and fails.
        /// </summary>
        private bool ValidateWildcardGroup(int wildCardGroupNum)
        {
            StringReader sr = new StringReader((string)wildcardParameters[wildCardGroupNum]);
            string theLine = sr.ReadLine();
            int startWildcardPos, endWildcardPos;
            if (theLine != null) 
            {

                while (true)
                {
                    startWildcardPos = theLine.IndexOf("%%");
                    if (startWildcardPos >= 0)
                    {
                        // The closing search starts one character after the opening marker, so a
                        // line with a single "%%" is kept as an ordinary parameter.
                        endWildcardPos = theLine.IndexOf("%%", startWildcardPos + 1);
                        if (endWildcardPos >= 0)
                        {
                            // wildcard pattern found
                            string recursiveWildcardTitle = theLine.Substring(startWildcardPos + "%%".Length, endWildcardPos - startWildcardPos - "%%".Length);

                            // does the wildcard group already exist?
                            int j = -1;
                            for (int k = 0; k < wildcardGroups.Count; k++)
                            {
                                if (recursiveWildcardTitle.Equals((string)wildcardGroups[k]))
                                    j = k;

                                if (j >= 0)
                                    break;
                            }

                            if (j < 0)
                            {
                                MessageBox.Show("The wildcard group \"" + recursiveWildcardTitle + "\" called from group \"" + wildcardGroups[wildCardGroupNum] + "\" does not exist.");
                                GC.KeepAlive(this);
                                return false;
                            }

                            // Nesting beyond 50 references, as with a group that refers to itself,
                            // is treated as endless recursion.
                            if (++wildcardGroupIteratorCount > 50)
                            {
                                wildcardRecursionOverflow = true;
                                GC.KeepAlive(this);
                                return false;
                            }

                            if (!ValidateWildcardGroup(j))
                            {
                                // The innermost failing frame returns without decrementing, so
                                // while unwinding the count reaches 1 only in the outermost frame,
                                // which shows the message once with the starting group and the
                                // group it called. A missing-group failure unwinds to 0 and adds
                                // no second message.
                                if (--wildcardGroupIteratorCount == 1 && wildcardRecursionOverflow)
                                    MessageBox.Show("The wildcard group ends in recursive calls, starting from group \"" + wildcardGroups[wildCardGroupNum] + "\" calling group \"" + wildcardGroups[j] + "\".");

                                GC.KeepAlive(this);
                                return false;
                            }
                            // Balances the increment above when the nested group was valid.
                            --wildcardGroupIteratorCount;

                            // continue with the next line of data - only reached after no errors are found
                            theLine = sr.ReadLine();
                            if (theLine == null)
                                break;
                            continue;
                        }
                    }

                    // a line without wildcard expansion required
                    comboBoxWildcard.Items.Add(theLine);
                    // Reselects the remembered parameter at its first occurrence only, since the
                    // selection must still be unset.
                    if (lastSelectedWildcard != null && 
                        lastSelectedWildcard.Equals(theLine) &&
                        comboBoxWildcard.SelectedIndex < 0)
                        comboBoxWildcard.SelectedIndex = comboBoxWildcard.Items.Count - 1;

                    theLine = sr.ReadLine();
                    if (theLine == null)
                        break;
                }
            }

            GC.KeepAlive(this);
            return true;
        }

        /// <summary>
        /// Walks the run copy of the tree and turns each file that contains %%parameter%% or
        /// %%parameterRepeat%% into a group of temporary copies with the token replaced. Each file
        /// is checked to exist first, and any problem shows a message and returns false, which
        /// stops the run. Files without either token are left as they are.
        /// </summary>
        private bool ExpandWildcardPFFs(TreeNode tn)
        {
            string filenameFrom, filenameTo, filenameToCreate;
            int wildcardPos, wildcardEndPos;
            for (int i = 0; i < tn.Nodes.Count; i++)
            {
                if (((PffTreeEntry)(tn.Nodes[i].Tag)).Group)
                {
                    if (!ExpandWildcardPFFs(tn.Nodes[i]))
                        return false;
                    continue;
                }

                if (!File.Exists(tn.Nodes[i].Text))
                {
                    MessageBox.Show("The file \"" + tn.Nodes[i].Text + "\" is missing. Cannot proceed.");
                    return false;
                }

                // The whole file is scanned before writing; both tokens are matched ignoring case,
                // and "%%parameterRepeat%%" does not contain "%%parameter%%", so each flag
                // reflects only its own token.
                bool wildTextFound = false, wildMultipleTextFound = false;
                TextReader tr;
                tr = new StreamReader(tn.Nodes[i].Text);
                filenameFrom = tr.ReadLine();
                if (filenameFrom != null)
                    do
                    {
                        if (filenameFrom.IndexOf("%%parameter%%", StringComparison.CurrentCultureIgnoreCase) >= 0)
                            wildTextFound = true;
                        if (filenameFrom.IndexOf("%%parameterRepeat%%", StringComparison.CurrentCultureIgnoreCase) >= 0)
                            wildMultipleTextFound = true;

                        filenameFrom = tr.ReadLine();
                    }
                    while (filenameFrom != null);
                tr.Close();


                if (wildTextFound || wildMultipleTextFound)
                {
                    if (wildTextFound && wildMultipleTextFound)
                    {
                        MessageBox.Show("The file \"" + tn.Nodes[i].Text + "\" uses both wildcard parameters and wildcard repeating parameters. A file can only use one kind of parameter.");
                        return false;
                    }

                    if (comboBoxWildcard.Items.Count == 1) // this could happen if no param is specified, as the item is "<No Parameter>". And since wildTextFound || wildMultipleTextFound, then it can only happen in this instance
                    {
                        MessageBox.Show("The file \"" + tn.Nodes[i].Text + "\" uses wildcard " + (wildTextFound ? "" : "repeating ") + "parameters but you have not selected any.");
                        return false;
                    }

                    // The expanded node takes its parent's text and becomes a group; the original
                    // path lives on in each child's OriginalPFFName.
                    filenameToCreate = tn.Nodes[i].Text;
                    tn.Nodes[i].Text = tn.Text;

                    ((PffTreeEntry)(tn.Nodes[i].Tag)).Group = true;
                    int k, maxK;
                    int nGroupFiles;

                    // Index 0 is "<All Parameters>", so choosing it covers indices 1 to Count - 1
                    // and any other choice covers just that index; with items All, North, South
                    // and index 0, k is 1 and maxK is 2.
                    if (comboBoxWildcard.SelectedIndex == 0) // all params selected?
                    {
                        k = 1;
                        maxK = comboBoxWildcard.Items.Count - 1;
                    }
                    else
                        k = maxK = comboBoxWildcard.SelectedIndex;

                    for (nGroupFiles = k; nGroupFiles <= maxK; nGroupFiles++)
                    {
                        // Each copy sits beside the original and is named "_" plus a random file
                        // name plus the original's last four characters, so "C:\run\job.pff" gets
                        // a copy like "C:\run\_k3f2x9ab.qwe.pff".
                        filenameTo = filenameToCreate.Substring(0, filenameToCreate.LastIndexOf('\\') + 1) + "_" + Path.GetRandomFileName() + filenameToCreate.Substring(filenameToCreate.Length - 4);

                        TreeNode tnNew = new TreeNode(filenameTo);
                        PffTreeEntry pte = new PffTreeEntry(false);
                        pte.TemporaryPFF = true;
                        pte.OriginalPFFName = filenameToCreate;
                        pte.WildcardParameter = comboBoxWildcard.Items[nGroupFiles].ToString();
                        // A repeat file is written once for the whole range, so its entry is
                        // labelled "<Multiple Parameters>" when the range holds more than one
                        // parameter.
                        if (wildMultipleTextFound && k != maxK)
                            pte.WildcardParameter = "<Multiple Parameters>";
                        tnNew.Tag = pte;
                        tn.Nodes[i].Nodes.Add(tnNew);

                        tr = new StreamReader(filenameToCreate);
                        TextWriter tw;

                        if (writePFFsUTF8)
                            tw = new StreamWriter(filenameTo, false, new System.Text.UTF8Encoding(true));
                        else
                            tw = new StreamWriter(filenameTo, false, new System.Text.ASCIIEncoding());

                        filenameFrom = tr.ReadLine();
                        if (filenameFrom != null)
                        {
                            do
                            {
                                // Single mode replaces every occurrence on the line with this
                                // copy's parameter; with North and South selected, two copies are
                                // written, one with North and one with South.
                                if (wildTextFound)
                                {
                                    wildcardPos = filenameFrom.IndexOf("%%parameter%%", StringComparison.CurrentCultureIgnoreCase);
                                    if (wildcardPos >= 0)
                                        do
                                        {
                                            filenameFrom = filenameFrom.Substring(0, wildcardPos) +
                                                pte.WildcardParameter + 
                                                filenameFrom.Substring(wildcardPos + "%%parameter%%".Length);

                                            wildcardPos = filenameFrom.IndexOf("%%parameter%%", StringComparison.CurrentCultureIgnoreCase);
                                        }
                                        while (wildcardPos >= 0);

                                    tw.WriteLine(filenameFrom);
                                }
                                else
                                {
                                    // write the line once for each selected parameter
                                    string originalFilenameFrom = filenameFrom;
                                    // Writes a token line once per parameter in the range:
                                    // "area=%%parameterRepeat%%" with North and South becomes
                                    // "area=North" then "area=South". A line without the token is
                                    // written once, because the loop breaks after its first pass.
                                    for (int m = k; m <= maxK; m++)
                                    {
                                        // start from a fresh copy
                                        filenameFrom = originalFilenameFrom;

                                        // used to break out of the loop after no line changes were performed
                                        bool repeatParamChanged = false;

                                        wildcardEndPos = filenameFrom.IndexOf("%%parameterRepeat%%", StringComparison.CurrentCultureIgnoreCase);
                                        if (wildcardEndPos >= 0)
                                            do 
                                            {
                                                repeatParamChanged = true;
                                                filenameFrom = filenameFrom.Substring(0, wildcardEndPos) +
                                                    comboBoxWildcard.Items[m].ToString() +
                                                    filenameFrom.Substring(wildcardEndPos + "%%parameterRepeat%%".Length);

                                                wildcardEndPos = filenameFrom.IndexOf("%%parameterRepeat%%", StringComparison.CurrentCultureIgnoreCase);
                                            }
                                            while (wildcardEndPos >= 0);

                                        tw.WriteLine(filenameFrom);

                                        if (!repeatParamChanged) // didn't need to write it out multiple times if no parameterRepeat was found
                                            break;
                                    }
                                }

                                filenameFrom = tr.ReadLine();
                            }
                            while (filenameFrom != null);
                        }

                        tr.Close();
                        tw.Close();

                        // Repeat mode needs only one copy, so the loop over parameters stops after
                        // the first file.
                        if (wildMultipleTextFound)
                            break;
                    }

                }
            }
            GC.KeepAlive(this);
            return true;
        }

        /// <summary>
        /// Delete removes the selected node only while the Delete button is enabled, which requires
        /// a selection.
        /// </summary>
        private void pffTree_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && deleteButton.Enabled)
            {
                deleteButton_Click(null, null);
                e.Handled = true;
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Expands every descendant before the node itself; DragDrop uses it so a copied subtree
        /// appears fully open.
        /// </summary>
        private void ExpandNodes(TreeNode node)
        {
            for (int i = 0; i < node.Nodes.Count; i++)
                ExpandNodes(node.Nodes[i]);
            node.Expand();
            GC.KeepAlive(this);
        }
    }
}
