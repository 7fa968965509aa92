namespace Telvora.Softphone.WinApp
{
    partial class CallDialog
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
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(284, 111);
            this.Name = "CallDialog";
            this.Text = "Call";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CallDialog_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
