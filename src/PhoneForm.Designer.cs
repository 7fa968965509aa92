namespace Telvora.Softphone.WinApp
{
    partial class PhoneForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.btnDialPad = new System.Windows.Forms.CheckBox();
            this.btnSpeedDialEdit = new System.Windows.Forms.Button();
            this.btnDebug = new System.Windows.Forms.Button();
            this.btnServerSettings = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.panelSpeedDial = new System.Windows.Forms.Panel();
            this.labelSpeed = new System.Windows.Forms.Label();
            this.labelSpeedExt = new System.Windows.Forms.Label();
            this.labelSpeedNumber = new System.Windows.Forms.Label();
            this.callAdvancedViewer1 = new Telvora.Softphone.WinApp.CONTROLS.CallAdvancedViewer();
            this.panelSpeedDial.SuspendLayout();
            this.SuspendLayout();
            this.btnDialPad.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnDialPad.Location = new System.Drawing.Point(5, 5);
            this.btnDialPad.Size = new System.Drawing.Size(72, 26);
            this.btnDialPad.Text = "Dial Pad";
            this.btnDialPad.CheckedChanged += new System.EventHandler(this.btnDialPad_CheckedChanged);
            this.btnSpeedDialEdit.Location = new System.Drawing.Point(80, 5);
            this.btnSpeedDialEdit.Size = new System.Drawing.Size(72, 26);
            this.btnSpeedDialEdit.Text = "Speed Dial";
            this.btnSpeedDialEdit.Click += new System.EventHandler(this.btnSpeedDialEdit_Click);
            this.btnDebug.Location = new System.Drawing.Point(155, 5);
            this.btnDebug.Size = new System.Drawing.Size(72, 26);
            this.btnDebug.Text = "Debug";
            this.btnDebug.Click += new System.EventHandler(this.btnDebug_Click);
            this.btnServerSettings.Location = new System.Drawing.Point(5, 34);
            this.btnServerSettings.Size = new System.Drawing.Size(147, 26);
            this.btnServerSettings.Text = "Server Settings";
            this.btnServerSettings.Click += new System.EventHandler(this.btnServerSettings_Click);
            this.btnExit.Location = new System.Drawing.Point(155, 34);
            this.btnExit.Size = new System.Drawing.Size(72, 26);
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            for (int i = 1; i <= 10; i++)
            {
                var digit = new System.Windows.Forms.Label() { Name = "labelSpeedDigit" + i % 10, Text = (i % 10).ToString(), Location = new System.Drawing.Point(5, 28 * i - 23), Size = new System.Drawing.Size(24, 24), BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle, TextAlign = System.Drawing.ContentAlignment.MiddleCenter, Cursor = System.Windows.Forms.Cursors.Hand };
                digit.Click += new System.EventHandler(this.btnSpeedDial_Click);
                this.panelSpeedDial.Controls.Add(digit);
                if (i < 10) this.panelSpeedDial.Controls.Add(new System.Windows.Forms.Label() { Name = "labelSpeedSib" + i, Location = new System.Drawing.Point(35, 28 * i - 19), AutoSize = true, Visible = false });
            }
            this.labelSpeed.AutoSize = true;
            this.labelSpeed.Location = new System.Drawing.Point(35, 9);
            this.labelSpeed.Text = "No speed dial entries.";
            this.labelSpeedExt.AutoSize = true;
            this.labelSpeedExt.Location = new System.Drawing.Point(35, 37);
            this.labelSpeedExt.Text = "Add them with Speed Dial.";
            this.labelSpeedNumber.AutoSize = true;
            this.labelSpeedNumber.Location = new System.Drawing.Point(35, 261);
            this.labelSpeedNumber.Text = "0 searches the directory.";
            this.panelSpeedDial.Controls.AddRange(new System.Windows.Forms.Control[] { this.labelSpeed, this.labelSpeedExt, this.labelSpeedNumber });
            this.panelSpeedDial.Location = new System.Drawing.Point(0, 64);
            this.panelSpeedDial.Size = new System.Drawing.Size(232, 290);
            this.callAdvancedViewer1.Location = new System.Drawing.Point(0, 64);
            this.callAdvancedViewer1.Size = new System.Drawing.Size(232, 290);
            this.callAdvancedViewer1.Visible = false;
            this.ClientSize = new System.Drawing.Size(232, 354);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.btnDialPad, this.btnSpeedDialEdit, this.btnDebug, this.btnServerSettings, this.btnExit, this.panelSpeedDial, this.callAdvancedViewer1 });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "PhoneForm";
            this.Text = "Telvora Softphone";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PhoneForm_FormClosing);
            this.Load += new System.EventHandler(this.PhoneForm_Load);
            this.panelSpeedDial.ResumeLayout(false);
            this.panelSpeedDial.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.CheckBox btnDialPad;
        private System.Windows.Forms.Button btnSpeedDialEdit;
        private System.Windows.Forms.Button btnDebug;
        private System.Windows.Forms.Button btnServerSettings;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Panel panelSpeedDial;
        private System.Windows.Forms.Label labelSpeed;
        private System.Windows.Forms.Label labelSpeedExt;
        private System.Windows.Forms.Label labelSpeedNumber;
        private Telvora.Softphone.WinApp.CONTROLS.CallAdvancedViewer callAdvancedViewer1;
    }
}
