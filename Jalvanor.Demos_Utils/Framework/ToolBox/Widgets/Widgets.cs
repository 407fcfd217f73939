/*
 * Provides two modal export dialogs and two small controls. BinaryExport and CSVExport work the
 * same way. The static Show builds the form and runs it modally. The form's Load handler asks for
 * a target path whose default name ends in a timestamp, then hands the shared Data object to a
 * BackgroundWorker. DoWork writes the file off the UI thread and reports progress every 101
 * blocks, and RunWorkerCompleted turns the outcome into the DialogResult that Show returns. The
 * Abort button only requests cancellation, which the worker checks once per block. NumericUpDownEx
 * ignores the mouse wheel unless enabled, and RoundRectPanel paints a rounded border inset from
 * its edges.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using Jalvanor.Demos_Utils.Framework.ToolBox;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Jalvanor.Demos_Utils.Framework.ToolBox.Widgets
{
    #region BinaryExport

    /// <summary>
    /// Modal progress dialog that writes one binary file through an IBinaryAdapter and, unless
    /// cancelled, a companion CSV file from the given ICSVAdapter list.
    /// </summary>
    public class BinaryExport : Form
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Taken once in the Load handler and appended to the default file name, so every export
        /// offers a fresh name.
        /// </summary>
        string m_TimeStamp = string.Empty;
        private Button btnAbort;
        private ProgressBar pgProgress;
        private Label lblExportInProgress;
        private Panel pnlFooter;
        private Panel pnlProgress;
        /// <summary>
        /// Set by the parameterized constructor before the form is shown, and passed unchanged to
        /// the worker as its argument. The UI thread writes FileName before the worker starts.
        /// </summary>
        private Data m_Data;
        private BackgroundWorker m_bgwExport;

        /// <summary>
        /// Carries everything the worker needs. FileName starts empty and is filled in by the Load
        /// handler after the user picks a path.
        /// </summary>
        public class Data
        {
            public string FileName = string.Empty;
            public string DefaultName = string.Empty;
            public IBinaryAdapter BinaryValues;
            public ICSVAdapter[] CSVParameter;

            public Data(string DefaultName, IBinaryAdapter BinaryValues, ICSVAdapter[] CSVParameter)
            {
                this.DefaultName = DefaultName;
                this.BinaryValues = BinaryValues;
                this.CSVParameter = CSVParameter;
            }
        }

        /// <summary>
        /// The worker is only created outside design mode, so a designer-hosted instance has none
        /// and must not reach Load or the Abort handler.
        /// </summary>
        private BinaryExport()
        {
            InitializeComponent();
            m_Data = null;
            if (!DesignMode)
            {
                m_bgwExport = new BackgroundWorker();
                m_bgwExport.WorkerReportsProgress = true;
                m_bgwExport.WorkerSupportsCancellation = true;
                m_bgwExport.DoWork += new DoWorkEventHandler(m_bgwExport_DoWork);
                m_bgwExport.ProgressChanged += new ProgressChangedEventHandler(m_bgwExport_ProgressChanged);
                m_bgwExport.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_bgwExport_RunWorkerCompleted);
            }
        }

        /// <summary>
        /// Chains to the parameterless constructor first so the controls and worker exist before
        /// the title and data are set.
        /// </summary>
        private BinaryExport(string Title, string DefaultName, IBinaryAdapter BinaryValues, params ICSVAdapter[] CSVParameter)
            : this()
        {
            Text = Title;
            m_Data = new Data(DefaultName, BinaryValues, CSVParameter);
        }

        /// <summary>
        /// Blocks until the worker finishes and RunWorkerCompleted closes the form. A modal form is
        /// not disposed on close, hence the explicit Dispose. The Abort initializer is always
        /// overwritten by ShowDialog's result.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string Title, string DefaultName, IBinaryAdapter BinaryValues, params ICSVAdapter[] CSVParameter)
        {
            DialogResult Result = DialogResult.Abort;

            BinaryExport Dlg = new BinaryExport(Title, DefaultName, BinaryValues, CSVParameter);

            Result = Dlg.ShowDialog(owner);
            Dlg.Dispose();

            return (Result);
        }

        #region BinaryExport_EventHandling

        /// <summary>
        /// Runs on the UI thread before the form is first displayed. The file dialog therefore
        /// appears on top of an empty progress dialog, and the export starts immediately after it.
        /// </summary>
        private void WaveExport_Load(object sender, EventArgs e)
        {
            m_TimeStamp = Base.TimeStamp();

            // Covers a form built by the parameterless constructor alone, which leaves m_Data
            // null.
            if (m_Data == null)
            {
                MessageBox.Show(this, "No data to save!", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
                return;
            }

            IBinaryAdapter ba = m_Data.BinaryValues;

            // The adapter supplies the file filter. If the chosen name comes back null or empty,
            // DoWork reports "No file name selected." instead of writing anything.
            m_Data.FileName = Base.GetFileToSave("Save data to file", m_Data.DefaultName + "_" + m_TimeStamp, ba.FileExtensionFilter);

            m_bgwExport.RunWorkerAsync(m_Data);
        }

        /// <summary>
        /// Disables the button so cancellation is requested once. The worker notices the request at
        /// its next block.
        /// </summary>
        private void btnAbort_Click(object sender, EventArgs e)
        {
            if (m_bgwExport.WorkerSupportsCancellation)
            {
                btnAbort.Enabled = false;
                // Cancel the asynchronous operation.
                m_bgwExport.CancelAsync();
            }
        }

        /// <summary>
        /// Runs on the worker thread and must not touch controls. A non-empty e.Result string
        /// signals a user-facing problem, while exceptions (for example from FileStream) surface as
        /// e.Error in RunWorkerCompleted.
        /// </summary>
        private void m_bgwExport_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = string.Empty;

            BackgroundWorker thisWorker = sender as BackgroundWorker;
            Data DataToExport = e.Argument as Data;
            string Delimiter = ";";
            string Line = string.Empty;

            // Checks the file name before the data, so a missing name wins even when there is also
            // nothing to export.
            if (DataToExport == null || string.IsNullOrEmpty(DataToExport.FileName))
            {
                e.Result = "No file name selected.";
                return;
            }

            if ((DataToExport.BinaryValues == null) || (DataToExport.BinaryValues.NumberOfDataBlocks == 0))
            {
                e.Result = "No data to save!";
                return;
            }

            int PacketsToExport = DataToExport.BinaryValues.NumberOfDataBlocks;

            int Packet = 0;
            int TotalCounter = 0;
            double Percent = 0.0;

            if (PacketsToExport > 0)
            {
                // Share of the bar per block. For example, 1000 blocks give 0.1, so the first
                // report after 101 blocks sends Convert.ToInt32(10.1) = 10.
                Percent = 100.0 / Convert.ToDouble(PacketsToExport);
            }
            IBinaryAdapter bf = DataToExport.BinaryValues;

            // FileMode.Create overwrites an existing file of the same name.
            using (FileStream fs = new FileStream(DataToExport.FileName, FileMode.Create))
            {
                using (BinaryWriter w = new BinaryWriter(fs))
                {
                    // Rewinds the adapter so a repeated export starts at the first block again.
                    bf.ResetDataBlockIndex();

                    // Write Header
                    bf.WriteHeader(w);

                    // The adapter writes one block per call and returns false when none remain. A
                    // cancel check follows a successful write, so the block just written stays in
                    // the file.
                    while (bf.WriteNextDataBlock(w))
                    {
                        if (thisWorker.CancellationPending)
                        {
                            e.Cancel = true;
                            break;
                        }
                        TotalCounter++;
                        Packet++;
                        // Packet counts 1..101 and then resets to 0, so progress is reported and
                        // the writer flushed every 101 blocks rather than on every block.
                        if (Packet > 100)
                        {
                            Packet = 0;
                            w.Flush();
                            thisWorker.ReportProgress(Convert.ToInt32(Percent * TotalCounter));
                        }
                    }
                    w.Flush();
                }
            }

            // A cancelled binary export skips the CSV file entirely. e.Cancel was already set, so
            // the completed handler sees Cancelled.
            if (!thisWorker.CancellationPending)
            { 
                // Also write CSV-file
                string fileName = Path.ChangeExtension(DataToExport.FileName, "csv");     
                ICSVAdapter[] values = DataToExport.CSVParameter;

                if ((values != null) && (values.Length != 0))
                    {
                        using (FileStream fs = new FileStream(fileName, FileMode.Create))
                        {
                            using (TextWriter tw = new StreamWriter(fs))
                            {
                                for (int i = 0; i < values.Length; i++)
                                {
                                    ICSVAdapter csv = values[i];
                                    csv.ResetDataBlockIndex();
                                    // Delimiter and Line are passed by ref and shared across all
                                    // adapters. A delimiter changed by one adapter is what the
                                    // next one receives.
                                    if (csv.GetHeader(ref Delimiter, ref Line))
                                    {
                                        tw.WriteLine(Line);
                                    }
                                    while (csv.GetNextDataBlock(ref Delimiter, ref Line))
                                    {
                                        if (thisWorker.CancellationPending)
                                        {
                                            e.Cancel = true;
                                            break;
                                        }
                                        tw.WriteLine(Line);
                                    }
                                }
                                tw.Flush();
                            }
                        }
                    }
            }
            e.Result = string.Empty;
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it, here the UI thread, so
        /// setting the bar directly is allowed.
        /// </summary>
        private void m_bgwExport_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            pgProgress.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Every path sets DialogResult before Close, which is what Show returns. Cancel and error
        /// both map to Abort; an error shows no message.
        /// </summary>
        private void m_bgwExport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled == true)
            {
                DialogResult = DialogResult.Abort;
            }
            else if (e.Error != null)
            {
                DialogResult = DialogResult.Abort;
            }
            else
            {
                string Result = e.Result as string;
                // Empty means DoWork ran to its end. Any other string is one of its early-exit
                // messages and is shown to the user.
                if (string.IsNullOrEmpty(Result))
                {
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    MessageBox.Show(this, Result, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    DialogResult = DialogResult.Abort;
                }
            }
            Close();
        }

  
        #endregion

        #region Windows Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so this branch only runs if the
            // designer adds components later.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        private void InitializeComponent()
        {
            this.btnAbort = new System.Windows.Forms.Button();
            this.pgProgress = new System.Windows.Forms.ProgressBar();
            this.lblExportInProgress = new System.Windows.Forms.Label();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.pnlProgress = new System.Windows.Forms.Panel();
            this.pnlFooter.SuspendLayout();
            this.pnlProgress.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAbort
            // 
            this.btnAbort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAbort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAbort.Location = new System.Drawing.Point(374, 10);
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.Size = new System.Drawing.Size(100, 25);
            this.btnAbort.TabIndex = 2;
            this.btnAbort.Text = "Abort";
            this.btnAbort.UseVisualStyleBackColor = true;
            this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
            // 
            // pgProgress
            // 
            this.pgProgress.Dock = System.Windows.Forms.DockStyle.Top;
            this.pgProgress.Location = new System.Drawing.Point(0, 30);
            this.pgProgress.Name = "pgProgress";
            this.pgProgress.Size = new System.Drawing.Size(474, 30);
            this.pgProgress.TabIndex = 3;
            // 
            // lblExportInProgress
            // 
            this.lblExportInProgress.AutoSize = true;
            this.lblExportInProgress.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblExportInProgress.Location = new System.Drawing.Point(10, 10);
            this.lblExportInProgress.Name = "lblExportInProgress";
            this.lblExportInProgress.Size = new System.Drawing.Size(100, 13);
            this.lblExportInProgress.TabIndex = 4;
            this.lblExportInProgress.Text = "Export in progress...";
            // 
            // pnlFooter
            // 
            this.pnlFooter.Controls.Add(this.btnAbort);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFooter.Location = new System.Drawing.Point(10, 122);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(474, 35);
            this.pnlFooter.TabIndex = 5;
            // 
            // pnlProgress
            // 
            this.pnlProgress.Controls.Add(this.pgProgress);
            this.pnlProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlProgress.Location = new System.Drawing.Point(10, 23);
            this.pnlProgress.Name = "pnlProgress";
            this.pnlProgress.Padding = new System.Windows.Forms.Padding(0, 30, 0, 5);
            this.pnlProgress.Size = new System.Drawing.Size(474, 99);
            this.pnlProgress.TabIndex = 6;
            // 
            // BinaryExport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAbort;
            this.ClientSize = new System.Drawing.Size(494, 167);
            this.ControlBox = false;
            this.Controls.Add(this.pnlProgress);
            this.Controls.Add(this.pnlFooter);
            this.Controls.Add(this.lblExportInProgress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BinaryExport";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Binary-Export";
            this.Load += new System.EventHandler(this.WaveExport_Load);
            this.pnlFooter.ResumeLayout(false);
            this.pnlProgress.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }

    #endregion
    #region CSVExport

    /// <summary>
    /// Modal progress dialog that writes the lines of one or more ICSVAdapter objects, one after
    /// another, into a single CSV file.
    /// </summary>
    public class CSVExport : Form
    {
        private System.ComponentModel.IContainer components;

        string m_TimeStamp = string.Empty;
        private Button btnAbort;
        private ProgressBar pgProgress;
        public class Data
        {
            public ICSVAdapter[] values;
            public string FileName = string.Empty;
            public string DefaultName = string.Empty;

            public Data(string DefaultName, ICSVAdapter[] values)
            {
                this.DefaultName = DefaultName;
                this.values = values;
            }
        }

        /// <summary>
        /// Filled by the parameterized constructor and handed to the worker. FileName is set by the
        /// Load handler before the worker starts.
        /// </summary>
        private Data m_Data;
        private BackgroundWorker m_bgwExport;
        private Label lblExportInProgress;
        private Panel pnlFooter;
        private Panel panel1;

        private CSVExport()
        {
            InitializeComponent();

            m_Data = null;

            if (!DesignMode)
            {
                m_bgwExport = new BackgroundWorker();
                m_bgwExport.WorkerReportsProgress = true;
                m_bgwExport.WorkerSupportsCancellation = true;
                m_bgwExport.DoWork += new DoWorkEventHandler(m_bgwExport_DoWork);
                m_bgwExport.ProgressChanged += new ProgressChangedEventHandler(m_bgwExport_ProgressChanged);
                m_bgwExport.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_bgwExport_RunWorkerCompleted);
            }
        }

        /// <summary>
        /// Chains to the parameterless constructor so controls and the worker exist before the data
        /// is stored. Unlike BinaryExport, the title stays the designer's "CSV-Export".
        /// </summary>
        private CSVExport(string DefaultName, params ICSVAdapter[] values)
            : this()
        {
            m_Data = new Data(DefaultName, values);
        }

        /// <summary>
        /// Same lifetime as BinaryExport.Show: blocks until the completed handler closes the form,
        /// then disposes it.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string DefaultName, params ICSVAdapter[] values)
        {
            DialogResult Result = DialogResult.Abort;

            CSVExport Dlg = new CSVExport(DefaultName, values);

            Result = Dlg.ShowDialog(owner);
            Dlg.Dispose();

            return (Result);
        }

        #region CSVExport_EventHandling

        /// <summary>
        /// There is no null check on m_Data here, so the form must be built through the
        /// parameterized constructor, as Show does.
        /// </summary>
        private void CSVExport_Load(object sender, EventArgs e)
        {
            m_TimeStamp = Base.TimeStamp();
            m_Data.FileName = Base.GetFileToSave("Save data to file", m_Data.DefaultName + "_" + m_TimeStamp, "CSV-files (*.csv)|*.csv");
            m_bgwExport.RunWorkerAsync(m_Data);
        }

        /// <summary>
        /// Only requests cancellation. The worker stops at its next data line and leaves what was
        /// written in the file.
        /// </summary>
        private void btnAbort_Click(object sender, EventArgs e)
        {
            if (m_bgwExport.WorkerSupportsCancellation)
            {
                btnAbort.Enabled = false;
                // Cancel the asynchronous operation.
                m_bgwExport.CancelAsync();
            }
        }

        /// <summary>
        /// Worker-thread method with the same result convention as BinaryExport: an empty string
        /// means success and text means a message for the user.
        /// </summary>
        private void m_bgwExport_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = string.Empty;

            BackgroundWorker thisWorker = sender as BackgroundWorker;

            Data DataToExport = e.Argument as Data;
            string Delimiter = ";";
            string Line = string.Empty;


            if (DataToExport == null || string.IsNullOrEmpty(DataToExport.FileName))
            {
                e.Result = "No file name selected.";
                return;
            }

            if (DataToExport == null || DataToExport.values == null || DataToExport.values.Length == 0)
            {
                e.Result = "No data to save!";
                return;
            }

            // The progress total is the sum over all adapters. For example, adapters with 300 and
            // 700 blocks give 1000, so each line is worth 0.1 percent.
            int PacketsToExport = 0;
            for (int i  = 0; i < DataToExport.values.Length; i++)
            {
                PacketsToExport += DataToExport.values[i].NumberOfDataBlocks;
            }

            int Packet = 0;
            int TotalCounter = 0;
            double Percent = 0.0;

            if (PacketsToExport > 0)
            {
                Percent = 100.0 / Convert.ToDouble(PacketsToExport);
            }


            // One file receives every adapter's header and lines in array order. FileMode.Create
            // truncates an existing file.
            using (FileStream fs = new FileStream(DataToExport.FileName, FileMode.Create))
            {
                using (TextWriter tw = new StreamWriter(fs))
                {
                    for (int i = 0; i < DataToExport.values.Length; i++)
                    {
                        ICSVAdapter csv = DataToExport.values[i];
                        csv.ResetDataBlockIndex();
                        // Header lines are written but not counted, so only data lines move the
                        // progress bar.
                        if (csv.GetHeader(ref Delimiter, ref Line))
                        {
                            tw.WriteLine(Line);
                        }
                        // The adapter fills Line one row at a time and returns false at the end.
                        // Delimiter carries over between adapters because the same variable is
                        // passed to each.
                        while (csv.GetNextDataBlock(ref Delimiter, ref Line))
                        {
                            if (thisWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                break;
                            }
                            tw.WriteLine(Line);
                            TotalCounter++;
                            Packet++;
                            // Reports and flushes every 101 data lines, counted across adapters
                            // because Packet and TotalCounter are not reset per adapter.
                            if (Packet > 100)
                            {
                                Packet = 0;
                                tw.Flush();
                                thisWorker.ReportProgress(Convert.ToInt32(Percent * TotalCounter));
                            }
                        }
                    }
                    tw.Flush();
                }
            }
            e.Result = string.Empty;
        }

        /// <summary>
        /// Raised on the UI thread that started the worker, so the control can be set here.
        /// </summary>
        private void m_bgwExport_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            pgProgress.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Maps the worker outcome to the value returned by Show: OK only for a clean finish with
        /// an empty result, Abort otherwise, with a message only for early-exit texts.
        /// </summary>
        private void m_bgwExport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled == true)
            {
                DialogResult = DialogResult.Abort;
            }
            else if (e.Error != null)
            {
                DialogResult = DialogResult.Abort;
            }
            else
            {
                string Result = e.Result as string;
                if (string.IsNullOrEmpty(Result))
                {
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    MessageBox.Show(this, Result, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    DialogResult = DialogResult.Abort;
                }
            }
            Close();
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        private void InitializeComponent()
        {
            this.btnAbort = new System.Windows.Forms.Button();
            this.pgProgress = new System.Windows.Forms.ProgressBar();
            this.lblExportInProgress = new System.Windows.Forms.Label();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlFooter.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAbort
            // 
            this.btnAbort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAbort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAbort.Location = new System.Drawing.Point(399, 12);
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.Size = new System.Drawing.Size(75, 23);
            this.btnAbort.TabIndex = 2;
            this.btnAbort.Text = "Abort";
            this.btnAbort.UseVisualStyleBackColor = true;
            this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
            // 
            // pgProgress
            // 
            this.pgProgress.Dock = System.Windows.Forms.DockStyle.Top;
            this.pgProgress.Location = new System.Drawing.Point(0, 30);
            this.pgProgress.Name = "pgProgress";
            this.pgProgress.Size = new System.Drawing.Size(474, 30);
            this.pgProgress.TabIndex = 3;
            // 
            // lblExportInProgress
            // 
            this.lblExportInProgress.AutoSize = true;
            this.lblExportInProgress.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblExportInProgress.Location = new System.Drawing.Point(10, 10);
            this.lblExportInProgress.Name = "lblExportInProgress";
            this.lblExportInProgress.Size = new System.Drawing.Size(100, 13);
            this.lblExportInProgress.TabIndex = 4;
            this.lblExportInProgress.Text = "Export in progress...";
            // 
            // pnlFooter
            // 
            this.pnlFooter.Controls.Add(this.btnAbort);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFooter.Location = new System.Drawing.Point(10, 122);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(474, 35);
            this.pnlFooter.TabIndex = 5;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pgProgress);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(10, 23);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(0, 30, 0, 5);
            this.panel1.Size = new System.Drawing.Size(474, 99);
            this.panel1.TabIndex = 6;
            // 
            // CSVExport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAbort;
            this.ClientSize = new System.Drawing.Size(494, 167);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlFooter);
            this.Controls.Add(this.lblExportInProgress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CSVExport";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CSV-Export";
            this.Load += new System.EventHandler(this.CSVExport_Load);
            this.pnlFooter.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }

    #endregion

    #region NumericUpDownEx
    /// <summary>
    /// NumericUpDown whose value cannot be changed by scrolling unless MouseWheelEnabled is set.
    /// </summary>
    public class NumericUpDownEx : NumericUpDown
    {
        //-------------------------------------------------------------------------------------------------------------
        public NumericUpDownEx()
        {
        }

        //-------------------------------------------------------------------------------------------------------------
        bool m_MouseWheelEnabled;
        /// <summary>
        /// Defaults to false, so scrolling over the control does nothing until this is turned on.
        /// </summary>
        public bool MouseWheelEnabled
        {
            get { return m_MouseWheelEnabled; }
            set { m_MouseWheelEnabled = value; }
        }
        //-------------------------------------------------------------------------------------------------------------
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Skipping the base call suppresses both the value change and the MouseWheel event.
            if (m_MouseWheelEnabled)
            {
                base.OnMouseWheel(e);
            }
        }
    }
    #endregion
    #region RoundRectPanel
    /// <summary>
    /// Panel that draws a rounded border rectangle inset by BorderIndent on each side, with radius
    /// and pen configurable.
    /// </summary>
    public class RoundRectPanel : Panel
    {
        //-------------------------------------------------------------------------------------------------------------
        public RoundRectPanel()
            : base()
        {
        }

        //-------------------------------------------------------------------------------------------------------------
        public Color BorderColor
        {
            // Color and width live on the shared pen, so changing them takes effect on the next
            // paint, which Invalidate requests.
            get { return m_BorderPen.Color; }
            set
            {
                m_BorderPen.Color = value;
                Invalidate();
            }
        }

        //-------------------------------------------------------------------------------------------------------------
        public float BorderWidth
        {
            get { return m_BorderPen.Width; }
            set
            {
                m_BorderPen.Width = value;
                Invalidate();
            }
        }

        //-------------------------------------------------------------------------------------------------------------
        int m_BorderIndent = 3;
        /// <summary>
        /// The border rectangle is only recomputed in OnSizeChanged, so a new indent shows after
        /// the next resize; Invalidate alone repaints the old rectangle.
        /// </summary>
        public int BorderIndent
        {
            get { return m_BorderIndent; }
            set
            {
                m_BorderIndent = value;
                Invalidate();
            }
        }

        //-------------------------------------------------------------------------------------------------------------
        int m_BorderRadius = 50;
        /// <summary>
        /// Passed to DrawingExt.DrawRoundedRectangle on each paint, so a new value shows on the
        /// repaint Invalidate triggers.
        /// </summary>
        public int BorderRadius
        {
            get { return m_BorderRadius; }
            set
            {
                m_BorderRadius = value;
                Invalidate();
            }
        }


        Pen m_BorderPen = new Pen(Color.Black, 1.5f);
        /// <summary>
        /// Holds client coordinates of the border. It stays at its default all-zero value until the
        /// first size change, which OnPaint uses to skip drawing.
        /// </summary>
        Rectangle m_BorderRect;

        //-------------------------------------------------------------------------------------------------------------
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Only the size of Bounds matters because X and Y are replaced next. A 200x100 panel
            // with indent 3 gives the rectangle (3, 3, 194, 94).
            m_BorderRect = Bounds;
            m_BorderRect.X = m_BorderIndent;
            m_BorderRect.Y = m_BorderIndent;
            m_BorderRect.Width = Width - 2 * m_BorderIndent;
            m_BorderRect.Height = Height - 2 * m_BorderIndent;
            this.Invalidate();

        }

        //-------------------------------------------------------------------------------------------------------------
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Rectangle.IsEmpty holds only when all four values are zero, which happens before any
            // size change; then only the plain panel is painted.
            if (m_BorderRect.IsEmpty)
            {
                return;
            }

            DrawingExt.DrawRoundedRectangle(e.Graphics, m_BorderRect, m_BorderRadius, m_BorderPen);
        }
    }
    #endregion
}
