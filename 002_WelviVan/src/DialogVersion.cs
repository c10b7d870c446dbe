using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace WelviVan
{
    /// <summary>
    /// バージョン情報ダイアログ
    /// </summary>
    public class DialogVersion : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label label2;
        private Label label4;
        private Label label6;
        private Label label8;
        private Button button1;
        private Label label9;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DialogVersion()
        {
            InitializeComponent();
        }
        /// <summary>
        /// フォームロード
        /// </summary>
        private void DialogVersion_Load(object sender, EventArgs e)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            this.label2.Text = "Version " + asm.GetName().Version?.ToString();
            this.label4.Text = GetVersion("C1.Win.4.8.dll");
            this.label6.Text = GetVersion("EntityFramework.dll");
            this.label8.Text = GetVersion("GMap.NET.Core.dll");
            asm = Assembly.GetEntryAssembly();
            AssemblyCopyrightAttribute cr = (AssemblyCopyrightAttribute)asm.GetCustomAttribute(typeof(AssemblyCopyrightAttribute));
            this.label9.Text = cr.Copyright;
        }

        private string GetVersion(string path)
        {
            string str = String.Empty;
            // The DLLs are looked up beside the executing assembly, not in the current working
            // directory.
            string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Any failure, such as a missing file or a file that is not a .NET assembly, is
            // swallowed and leaves the empty string, so the label shows nothing.
            try
            {
                // LoadFile loads the assembly into the process only to read its name and version.
                Version ver = Assembly.LoadFile(
                 Path.Combine(dir, path))
                 .GetName().Version;

                str = "Version " + ver.ToString();
            }
            catch
            {
            }
            return str;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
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
            this.label2 = new Label();
            this.label4 = new Label();
            this.label6 = new Label();
            this.label8 = new Label();
            this.button1 = new Button();
            this.label9 = new Label();
            Label label1 = new Label();
            Label label3 = new Label();
            Label label5 = new Label();
            Label label7 = new Label();
            this.SuspendLayout();
            // label1
            label1.AutoSize = true;
            label1.Location = new Point(12, 13);
            label1.Name = "label1";
            label1.Size = new Size(95, 20);
            label1.TabIndex = 0;
            label1.Text = "アプリケーション";
            label1.UseMnemonic = false;
            // label3
            label3.AutoSize = true;
            label3.Location = new Point(12, 43);
            label3.Name = "label3";
            label3.Size = new Size(73, 20);
            label3.TabIndex = 2;
            label3.Text = "コントロール";
            label3.UseMnemonic = false;
            // label5
            label5.AutoSize = true;
            label5.Location = new Point(12, 77);
            label5.Name = "label5";
            label5.Size = new Size(35, 20);
            label5.TabIndex = 4;
            label5.Text = "GPS";
            label5.UseMnemonic = false;
            // label7
            label7.AutoSize = true;
            label7.Location = new Point(12, 110);
            label7.Name = "label7";
            label7.Size = new Size(93, 20);
            label7.TabIndex = 6;
            label7.Text = "Google MAP";
            label7.UseMnemonic = false;
            // label2
            this.label2.Location = new Point(147, 6);
            this.label2.Name = "label2";
            this.label2.Size = new Size(200, 32);
            this.label2.TabIndex = 1;
            this.label2.Text = "label2";
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            this.label2.UseMnemonic = false;
            // label4
            this.label4.Location = new Point(147, 37);
            this.label4.Name = "label4";
            this.label4.Size = new Size(200, 32);
            this.label4.TabIndex = 3;
            this.label4.Text = "label4";
            this.label4.TextAlign = ContentAlignment.MiddleLeft;
            this.label4.UseMnemonic = false;
            // label6
            this.label6.Location = new Point(147, 71);
            this.label6.Name = "label6";
            this.label6.Size = new Size(200, 32);
            this.label6.TabIndex = 5;
            this.label6.Text = "label6";
            this.label6.TextAlign = ContentAlignment.MiddleLeft;
            this.label6.UseMnemonic = false;
            // label8
            this.label8.Location = new Point(147, 104);
            this.label8.Name = "label8";
            this.label8.Size = new Size(200, 32);
            this.label8.TabIndex = 7;
            this.label8.Text = "label8";
            this.label8.TextAlign = ContentAlignment.MiddleLeft;
            this.label8.UseMnemonic = false;
            // button1
            this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.button1.Location = new Point(144, 208);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 32);
            this.button1.TabIndex = 8;
            this.button1.Text = "OK (&O)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // label9
            this.label9.Font = new Font("Yu Gothic UI Semibold", 10.8F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.label9.ForeColor = Color.RoyalBlue;
            this.label9.Location = new Point(12, 156);
            this.label9.Name = "label9";
            this.label9.Size = new Size(335, 40);
            this.label9.TabIndex = 9;
            this.label9.Text = "label9";
            this.label9.TextAlign = ContentAlignment.MiddleCenter;
            // DialogVersion
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new SizeF(120F, 120F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(362, 253);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label8);
            this.Controls.Add(label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(label1);
            this.Font = new Font("Yu Gothic UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ImeMode = ImeMode.Disable;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogVersion";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "バージョン情報";
            this.Load += new EventHandler(this.DialogVersion_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
