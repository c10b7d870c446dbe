/*
 * Exports DataList to a delimited text file on a BackgroundWorker while this dialog shows progress
 * and offers cancellation. The caller sets DataList, PathOut, Code, Separator and Flag, then shows
 * the form modally. Shown sizes the progress bar and starts the worker. DoWork writes one line per
 * item and reports each file name back to the UI thread through ProgressChanged. The Result value
 * it sets becomes the form's DialogResult on completion, which closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace WelviVan
{
    public class DialogTextOutTask : Form
    {
        public List<Data> DataList;

        private IContainer components = null;
        private Button button1;
        private ProgressBar progressBar1;
        private Label label1;
        private BackgroundWorker backgroundWorker1;

        public DialogTextOutTask()
        {
            this.InitializeComponent();
        }

        public string PathOut = string.Empty;

        public Encoding Code = Encoding.Unicode;

        public string Separator = "\t";

        /// <summary>
        /// Flag[0] prepends a 1-based row number, Flag[1] adds DT in "G" format, and Flag[2]
        /// appends the full PATH as the last column.
        /// </summary>
        public bool[] Flag = new bool[]{false, false, false };

        private void DialogTextOutTask_Load(object sender, EventArgs e)
        {
            this.label1.Text = string.Empty;
        }

        private void DialogTextOutTask_Shown(object sender, EventArgs e)
        {
            // Maximum equals the item count because the counter reported per item runs from 1 to
            // Count, so the bar fills on the last item.
            this.progressBar1.Maximum = this.DataList.Count;
            this.backgroundWorker1.RunWorkerAsync();
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bgw = (BackgroundWorker)sender;
            StreamWriter sw = null;
            int cnt = 1;
            bool f = false;
            // OK is the default; it becomes Cancel on a cancellation request or on any exception.
            e.Result = DialogResult.OK;
            try
            {
                // f records whether any column comes before the file name, so the file name gets a
                // leading separator. With Flag {true,true,false} and a tab separator, a line reads
                // "1\t<date>\tname\tlat\tlon".
                if (Flag[0] || Flag[1])
                {
                    f = true;
                }
                // The append argument is false, so an existing file at PathOut is overwritten.
                sw = new StreamWriter(this.PathOut, false, this.Code);
                foreach (Data d in this.DataList)
                {
                    if ( bgw.CancellationPending )
                    {
                        e.Result = DialogResult.Cancel;
                        break;
                    }
                    // Raises the System.ComponentModel.BackgroundWorker.
                    // ProgressChanged event.
                    bgw.ReportProgress(cnt++, Path.GetFileName(d.PATH));
                    
                    if (Flag[0])
                    {
                        // ReportProgress already incremented cnt, so cnt - 1 is this item's
                        // 1-based number: the first item reports 1, cnt becomes 2, and "1" is
                        // written.
                        sw.Write((cnt - 1).ToString());
                    }
                    if (Flag[1])
                    {
                        if (Flag[0])
                        {
                            sw.Write(this.Separator + d.DT.ToString("G"));
                        }
                        else
                        {
                            sw.Write(d.DT.ToString("G"));
                        }
                    }
                    if (f)
                    {
                        sw.Write(this.Separator + Path.GetFileName(d.PATH));
                    }
                    else
                    {
                        sw.Write(Path.GetFileName(d.PATH));
                    }
                    sw.Write(this.Separator + d.LATITUDE.ToString());
                    sw.Write(this.Separator + d.LONGITUDE.ToString());
                    if ( Flag[2])
                    {
                        sw.Write(this.Separator + d.PATH);
                    }
                    sw.Write(Environment.NewLine);
                }
            }
            catch
            {
                // Any failure, including failure to open PathOut, ends as Cancel; lines already
                // written stay in the file because the writer is closed in finally.
                e.Result = DialogResult.Cancel;
            }
            finally
            {
                if (sw != null) { sw.Close(); }
            }
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.label1.Text = (String)e.UserState;
            this.progressBar1.Value = e.ProgressPercentage;
            if (String.IsNullOrEmpty(this.label1.Text))
            {
                this.button1.Enabled = false;
            }
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Assigning DialogResult closes the modal dialog and hands the worker's OK or Cancel
            // to the caller.
            this.DialogResult = (DialogResult)e.Result;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The worker checks the request only before each item, so the current line is finished
            // before the loop stops.
            this.backgroundWorker1.CancelAsync();
            ((Button)sender).Enabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.button1 = new Button();
            this.progressBar1 = new ProgressBar();
            this.label1 = new Label();
            this.backgroundWorker1 = new BackgroundWorker();
            this.SuspendLayout();
            // button1
            this.button1.Location = new Point(198, 80);
            this.button1.Name = "button1";
            this.button1.Size = new Size(100, 32);
            this.button1.TabIndex = 5;
            this.button1.Text = "中止 (C)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // progressBar1
            this.progressBar1.ForeColor = Color.GreenYellow;
            this.progressBar1.Location = new Point(8, 41);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(478, 23);
            this.progressBar1.Style = ProgressBarStyle.Continuous;
            this.progressBar1.TabIndex = 4;
            // label1
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.Location = new Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new Size(478, 30);
            this.label1.TabIndex = 3;
            this.label1.Text = "label1";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // backgroundWorker1
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // DialogTextOutTask
            this.AutoScaleDimensions = new SizeF(120F, 120F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(494, 120);
            this.ControlBox = false;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.label1);
            this.Font = new Font("Yu Gothic UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "DialogTextOutTask";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.DialogTextOutTask_Load);
            this.Shown += new EventHandler(this.DialogTextOutTask_Shown);
            this.ResumeLayout(false);
        }
    }
}
