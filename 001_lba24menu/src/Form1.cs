/*
 * Shows a fixed menu window whose buttons each launch one external file path under C:\LBA24, and
 * whose last button ends the application. InitializeComponent builds and places every control. It
 * assigns each control through its property, and the property setters are what attach the Click
 * handlers. Buttons therefore respond only after InitializeComponent has run in the constructor.
 * Each launch handler starts its target and returns at once, so the menu stays open while the
 * launched program runs. A static list of weak references also records each Form1 instance as it
 * is constructed.
 */
using System.Diagnostics;
using Microsoft.VisualBasic.CompilerServices;

namespace lba24menu
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class Form1 : global::System.Windows.Forms.Form
    {
        /// <summary>
        /// Container for designer components; Dispose checks it for null before disposing it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Order matters here: the Load subscription and the instance registration come before
        /// InitializeComponent, which creates the controls and, through the property setters, wires
        /// their Click handlers.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public Form1() : base()
        {
            base.Load += Form1_Load;
            __ENCAddToList(this);
            InitializeComponent();
        }

        /// <summary>
        /// Shared by all Form1 instances and guarded by a lock on itself; it holds weak references,
        /// so a recorded form can still be garbage-collected.
        /// </summary>
        private static global::System.Collections.Generic.List<global::System.WeakReference> __ENCList = new global::System.Collections.Generic.List<global::System.WeakReference>();
        /// <summary>
        /// Appends a weak reference to value, first compacting the list when it is full so dead
        /// entries do not force growth. Example: Capacity 4 holding live, dead, live, dead moves
        /// the second live entry to slot 1, drops slots 2 and 3, and shrinks Capacity to 2; Add
        /// then grows the list again and the new entry lands at index 2.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private static void __ENCAddToList(object value)
        {
            int __ENCIndex;
            global::System.Collections.Generic.List<global::System.WeakReference> lockList = __ENCList;
            lock (lockList)
            {
                // Compaction runs only when the next Add would have to reallocate; otherwise the
                // new entry is appended directly.
                if (__ENCList.Count == __ENCList.Capacity)
                {
                    int i;
                    __ENCIndex = 0;
                    int loopTo = __ENCList.Count - 1;
                    // Two-index sweep: __ENCIndex marks the next free slot, so live references
                    // slide toward the front and keep their original order.
                    for (i = 0; i <= loopTo; i++)
                    {
                        global::System.WeakReference wr = __ENCList[i];
                        if (wr.IsAlive == true)
                        {
                            if (i != __ENCIndex)
                                __ENCList[__ENCIndex] = __ENCList[i];
                            __ENCIndex = __ENCIndex + 1;
                        }
                    }
                    // Everything from __ENCIndex onward is either dead or an already-moved copy,
                    // so it is removed; if every entry was live, the range is empty and nothing is
                    // removed.
                    __ENCList.RemoveRange(__ENCIndex, __ENCList.Count - __ENCIndex);
                    // Capacity is trimmed to the live count, so the following Add grows the list
                    // from that size; with no live entries it restarts from an empty list.
                    __ENCList.Capacity = __ENCList.Count;
                }
                // Each call adds exactly one entry, whether or not compaction ran.
                __ENCList.Add(new global::System.WeakReference(global::System.Runtime.CompilerServices.RuntimeHelpers.GetObjectValue(value)));
            }
        }

        //Required by the Windows Form Designer
        private global::System.Windows.Forms.Button _dataentry;
        /// <summary>
        /// Backing fields for the controls; the rest of the class goes through the same-named
        /// properties, whose setters keep the Click subscriptions in step with these fields.
        /// </summary>
        private global::System.Windows.Forms.Button _runvalidation;
        private global::System.Windows.Forms.Button _mergedata;
        private global::System.Windows.Forms.Button _databackup;
        private global::System.Windows.Forms.Button _entrystatus;
        private global::System.Windows.Forms.Button _exitfrommenu;
        private global::System.Windows.Forms.Label _Label1;
        private global::System.Windows.Forms.Label _Label2;
        private global::System.Windows.Forms.Label _Label3;
        private global::System.Windows.Forms.Label _Label4;
        private global::System.Windows.Forms.PictureBox _PictureBox1;
        private global::System.Windows.Forms.Label _Label5;

        /// <summary>
        /// Releases components only on explicit disposal; the finally block makes the base Form
        /// cleanup run even if that release throws.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is object)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Creates all controls, sets their look and position, and adds them to Controls between
        /// SuspendLayout and ResumeLayout, so layout is worked out once at the end. The six buttons
        /// share x=408 and are stacked by y: status 111, entry 174, validation 236, merge 299,
        /// backup 364, exit 422. Tab order does not follow that stacking: TabIndex runs 0 entry, 1
        /// validation, 2 merge, 4 backup, 5 status, 6 exit. The picture's image is read from the
        /// form's resources under the key PictureBox1.BackgroundImage.
        /// </summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            var resources = new global::System.ComponentModel.ComponentResourceManager(typeof(Form1));
            dataentry = new global::System.Windows.Forms.Button();
            runvalidation = new global::System.Windows.Forms.Button();
            mergedata = new global::System.Windows.Forms.Button();
            databackup = new global::System.Windows.Forms.Button();
            entrystatus = new global::System.Windows.Forms.Button();
            exitfrommenu = new global::System.Windows.Forms.Button();
            Label1 = new global::System.Windows.Forms.Label();
            Label2 = new global::System.Windows.Forms.Label();
            Label3 = new global::System.Windows.Forms.Label();
            Label4 = new global::System.Windows.Forms.Label();
            PictureBox1 = new global::System.Windows.Forms.PictureBox();
            Label5 = new global::System.Windows.Forms.Label();
            ((global::System.ComponentModel.ISupportInitialize)PictureBox1).BeginInit();
            SuspendLayout();
            // 
            // dataentry
            // 
            dataentry.BackColor = global::System.Drawing.SystemColors.ButtonFace;
            dataentry.Cursor = global::System.Windows.Forms.Cursors.Hand;
            dataentry.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
            dataentry.Font = new global::System.Drawing.Font("Calibri", 14.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            dataentry.Location = new global::System.Drawing.Point(408, 174);
            dataentry.Name = "dataentry";
            dataentry.Size = new global::System.Drawing.Size(204, 44);
            dataentry.TabIndex = 0;
            dataentry.Text = "Start Data Entry";
            dataentry.UseVisualStyleBackColor = false;
            // 
            // runvalidation
            // 
            runvalidation.Cursor = global::System.Windows.Forms.Cursors.Hand;
            runvalidation.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
            runvalidation.Font = new global::System.Drawing.Font("Calibri", 14.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            runvalidation.Location = new global::System.Drawing.Point(408, 236);
            runvalidation.Name = "runvalidation";
            runvalidation.Size = new global::System.Drawing.Size(204, 46);
            runvalidation.TabIndex = 1;
            runvalidation.Text = "Validate Data";
            runvalidation.UseVisualStyleBackColor = true;
            // 
            // mergedata
            // 
            mergedata.Cursor = global::System.Windows.Forms.Cursors.Hand;
            mergedata.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
            mergedata.Font = new global::System.Drawing.Font("Calibri", 14.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            mergedata.Location = new global::System.Drawing.Point(408, 299);
            mergedata.Name = "mergedata";
            mergedata.Size = new global::System.Drawing.Size(204, 47);
            mergedata.TabIndex = 2;
            mergedata.Text = "Merge Data";
            mergedata.UseVisualStyleBackColor = true;
            // 
            // databackup
            // 
            databackup.Cursor = global::System.Windows.Forms.Cursors.Hand;
            databackup.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
            databackup.Font = new global::System.Drawing.Font("Calibri", 14.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            databackup.Location = new global::System.Drawing.Point(408, 364);
            databackup.Name = "databackup";
            databackup.Size = new global::System.Drawing.Size(204, 43);
            databackup.TabIndex = 4;
            databackup.Text = "Create Data Backup";
            databackup.UseVisualStyleBackColor = true;
            // 
            // entrystatus
            // 
            entrystatus.AccessibleRole = global::System.Windows.Forms.AccessibleRole.OutlineButton;
            entrystatus.BackColor = global::System.Drawing.SystemColors.Desktop;
            entrystatus.Cursor = global::System.Windows.Forms.Cursors.Hand;
            entrystatus.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
            entrystatus.Font = new global::System.Drawing.Font("Calibri", 14.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            entrystatus.ForeColor = global::System.Drawing.SystemColors.ControlText;
            entrystatus.Location = new global::System.Drawing.Point(408, 111);
            entrystatus.Name = "entrystatus";
            entrystatus.Size = new global::System.Drawing.Size(204, 44);
            entrystatus.TabIndex = 5;
            entrystatus.Text = "Data Entry Status";
            entrystatus.UseVisualStyleBackColor = false;
            // 
            // exitfrommenu
            // 
            exitfrommenu.Cursor = global::System.Windows.Forms.Cursors.Hand;
            exitfrommenu.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
            exitfrommenu.Font = new global::System.Drawing.Font("Calibri", 14.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            exitfrommenu.Location = new global::System.Drawing.Point(408, 422);
            exitfrommenu.Name = "exitfrommenu";
            exitfrommenu.Size = new global::System.Drawing.Size(204, 43);
            exitfrommenu.TabIndex = 6;
            exitfrommenu.Text = "Exit";
            exitfrommenu.UseVisualStyleBackColor = true;
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.Font = new global::System.Drawing.Font("Calibri", 20.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            Label1.ForeColor = global::System.Drawing.Color.DarkSlateGray;
            Label1.Location = new global::System.Drawing.Point(58, 29);
            Label1.Name = "Label1";
            Label1.Size = new global::System.Drawing.Size(183, 33);
            Label1.TabIndex = 7;
            Label1.Text = "Preparation of ";
            Label1.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label2
            // 
            Label2.AutoSize = true;
            Label2.Font = new global::System.Drawing.Font("Calibri", 20.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            Label2.ForeColor = global::System.Drawing.SystemColors.MenuHighlight;
            Label2.Location = new global::System.Drawing.Point(48, 114);
            Label2.Name = "Label2";
            Label2.Size = new global::System.Drawing.Size(299, 33);
            Label2.TabIndex = 8;
            Label2.Text = "Data Entry and Validation";
            // 
            // Label3
            // 
            Label3.AutoSize = true;
            Label3.Font = new global::System.Drawing.Font("Calibri", 18.0f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            Label3.ForeColor = global::System.Drawing.Color.DarkSlateGray;
            Label3.Location = new global::System.Drawing.Point(471, 33);
            Label3.Name = "Label3";
            Label3.Size = new global::System.Drawing.Size(97, 29);
            Label3.TabIndex = 9;
            Label3.Text = " 2023-24";
            Label3.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label4
            // 
            Label4.AutoSize = true;
            Label4.Font = new global::System.Drawing.Font("Calibri", 20.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            Label4.ForeColor = global::System.Drawing.SystemColors.HotTrack;
            Label4.Location = new global::System.Drawing.Point(138, 165);
            Label4.Name = "Label4";
            Label4.Size = new global::System.Drawing.Size(103, 33);
            Label4.TabIndex = 10;
            Label4.Text = "Module";
            // 
            // PictureBox1
            // 
            PictureBox1.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("PictureBox1.BackgroundImage");
            PictureBox1.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
            PictureBox1.Location = new global::System.Drawing.Point(51, 283);
            PictureBox1.Name = "PictureBox1";
            PictureBox1.Size = new global::System.Drawing.Size(296, 182);
            PictureBox1.TabIndex = 11;
            PictureBox1.TabStop = false;
            // 
            // Label5
            // 
            Label5.AutoSize = true;
            Label5.Font = new global::System.Drawing.Font("Calibri", 20.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            Label5.ForeColor = global::System.Drawing.Color.DarkSlateGray;
            Label5.Location = new global::System.Drawing.Point(234, 29);
            Label5.Name = "Label5";
            Label5.Size = new global::System.Drawing.Size(242, 33);
            Label5.TabIndex = 12;
            Label5.Text = "Local Body Accounts";
            Label5.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Form1
            // 
            AutoScaleDimensions = new global::System.Drawing.SizeF(6.0f, 13.0f);
            AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            BackColor = global::System.Drawing.Color.Gainsboro;
            BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.None;
            ClientSize = new global::System.Drawing.Size(654, 506);
            Controls.Add(Label5);
            Controls.Add(PictureBox1);
            Controls.Add(Label4);
            Controls.Add(Label3);
            Controls.Add(Label2);
            Controls.Add(Label1);
            Controls.Add(exitfrommenu);
            Controls.Add(entrystatus);
            Controls.Add(databackup);
            Controls.Add(mergedata);
            Controls.Add(runvalidation);
            Controls.Add(dataentry);
            DoubleBuffered = true;
            MaximizeBox = false;
            Name = "Form1";
            StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "LBA 2023-24";
            ((global::System.ComponentModel.ISupportInitialize)PictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Each button property pairs a backing field with its Click handler. The setter is
        /// synchronized on the form instance and moves the subscription from the old control to the
        /// new one, so reassigning never leaves a handler on a replaced button and never attaches
        /// it twice.
        /// </summary>
        internal virtual global::System.Windows.Forms.Button dataentry
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _dataentry;
            }
            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                // A new delegate is built on each call, yet removal still works because delegates
                // to the same target and method compare equal.
                global::System.EventHandler handler = dataentry_Click;
                if (_dataentry != null)
                {
                    _dataentry.Click -= handler;
                }

                _dataentry = value;
                // Assigning null leaves the property with no control and no subscription.
                if (_dataentry != null)
                {
                    _dataentry.Click += handler;
                }
            }
        }

        internal virtual global::System.Windows.Forms.Button runvalidation
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _runvalidation;
            }
            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler handler = runvalidation_Click;
                if (_runvalidation != null)
                {
                    _runvalidation.Click -= handler;
                }

                _runvalidation = value;
                if (_runvalidation != null)
                {
                    _runvalidation.Click += handler;
                }
            }
        }

        internal virtual global::System.Windows.Forms.Button mergedata
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _mergedata;
            }
            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler handler = mergedata_Click;
                if (_mergedata != null)
                {
                    _mergedata.Click -= handler;
                }

                _mergedata = value;
                if (_mergedata != null)
                {
                    _mergedata.Click += handler;
                }
            }
        }

        internal virtual global::System.Windows.Forms.Button databackup
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _databackup;
            }
            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler handler = databackup_Click;
                if (_databackup != null)
                {
                    _databackup.Click -= handler;
                }

                _databackup = value;
                if (_databackup != null)
                {
                    _databackup.Click += handler;
                }
            }
        }

        internal virtual global::System.Windows.Forms.Button entrystatus
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _entrystatus;
            }
            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler handler = entrystatus_Click;
                if (_entrystatus != null)
                {
                    _entrystatus.Click -= handler;
                }

                _entrystatus = value;
                if (_entrystatus != null)
                {
                    _entrystatus.Click += handler;
                }
            }
        }

        internal virtual global::System.Windows.Forms.Button exitfrommenu
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _exitfrommenu;
            }
            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler handler = exitfrommenu_Click;
                if (_exitfrommenu != null)
                {
                    _exitfrommenu.Click -= handler;
                }

                _exitfrommenu = value;
                if (_exitfrommenu != null)
                {
                    _exitfrommenu.Click += handler;
                }
            }
        }

        internal virtual global::System.Windows.Forms.Label Label1
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label1;
            }
            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                // Label1 is wired to Label1_Click_1, not Label1_Click, so only the _1 variant runs
                // on a click, and it does nothing.
                global::System.EventHandler handler = Label1_Click_1;
                if (_Label1 != null)
                {
                    _Label1.Click -= handler;
                }

                _Label1 = value;
                if (_Label1 != null)
                {
                    _Label1.Click += handler;
                }
            }
        }

        /// <summary>
        /// Label2, Label4 and PictureBox1 have plain setters, so no Click handler is ever attached
        /// to them.
        /// </summary>
        internal virtual global::System.Windows.Forms.Label Label2
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label2;
            }
            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label2 = value;
            }
        }

        internal virtual global::System.Windows.Forms.Label Label3
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label3;
            }
            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                // Label3 likewise uses the _1 variant of its handler.
                global::System.EventHandler handler = Label3_Click_1;
                if (_Label3 != null)
                {
                    _Label3.Click -= handler;
                }

                _Label3 = value;
                if (_Label3 != null)
                {
                    _Label3.Click += handler;
                }
            }
        }

        internal virtual global::System.Windows.Forms.Label Label4
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label4;
            }
            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label4 = value;
            }
        }

        internal virtual global::System.Windows.Forms.PictureBox PictureBox1
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _PictureBox1;
            }
            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _PictureBox1 = value;
            }
        }

        internal virtual global::System.Windows.Forms.Label Label5
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label5;
            }
            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler handler = Label5_Click;
                if (_Label5 != null)
                {
                    _Label5.Click -= handler;
                }

                _Label5 = value;
                if (_Label5 != null)
                {
                    _Label5.Click += handler;
                }
            }
        }

        private void Label1_Click(object sender, global::System.EventArgs e)
        {
        }

        /// <summary>
        /// Subscribed in the constructor and raised when the form first loads; the body is empty.
        /// </summary>
        private void Form1_Load(object sender, global::System.EventArgs e)
        {
        }

        private void Label1_Click_1(object sender, global::System.EventArgs e)
        {
        }

        private void Label3_Click(object sender, global::System.EventArgs e)
        {
        }

        private void Label3_Click_1(object sender, global::System.EventArgs e)
        {
        }

        private void Label5_Click(object sender, global::System.EventArgs e)
        {
        }

        /// <summary>
        /// Starts the status menu target. Process.Start hands off the path and returns without
        /// waiting, so repeated clicks can start several copies.
        /// </summary>
        private void entrystatus_Click(object sender, global::System.EventArgs e)
        {
            Process.Start(@"C:\LBA24\Pendency\menu.bat - Shortcut");
        }

        /// <summary>
        /// Starts the data entry target, in the same fire-and-forget way as the other launch
        /// buttons.
        /// </summary>
        private void dataentry_Click(object sender, global::System.EventArgs e)
        {
            Process.Start(@"C:\LBA24\ENTRYLBA24.bat - Shortcut");
        }

        /// <summary>
        /// Starts the validation target.
        /// </summary>
        private void runvalidation_Click(object sender, global::System.EventArgs e)
        {
            Process.Start(@"C:\LBA24\VALLBA24.bat - Shortcut");
        }

        /// <summary>
        /// Starts the merge target.
        /// </summary>
        private void mergedata_Click(object sender, global::System.EventArgs e)
        {
            Process.Start(@"C:\LBA24\concatenate_cases_in_csdb.bat - Shortcut");
        }

        /// <summary>
        /// Starts the backup target; the path is passed exactly as written.
        /// </summary>
        private void databackup_Click(object sender, global::System.EventArgs e)
        {
            Process.Start(@"C:\LBA24\BACKUPLB24_DISTNAME_TIMESTAMP.bat - Shortcut");
        }

        private void exitfrommenu_Click(object sender, global::System.EventArgs e)
        {
            // Application.Exit closes the open forms and ends the message loops, which ends this
            // menu. Programs started from the buttons run as separate processes and are not
            // stopped by it.
            global::System.Windows.Forms.Application.Exit();
        }

        private void Button1_Click(object sender, global::System.EventArgs e)
        {
        }
    }
}
