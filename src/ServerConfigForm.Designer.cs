namespace Telvora.Softphone.WinApp
{
    partial class ServerConfigForm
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
            this.lblServer = new System.Windows.Forms.Label();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.lblSipPort = new System.Windows.Forms.Label();
            this.txtSipPort = new System.Windows.Forms.TextBox();
            this.lblSnifferAddr = new System.Windows.Forms.Label();
            this.txtSnifferAddr = new System.Windows.Forms.TextBox();
            this.lblServerProtocol = new System.Windows.Forms.Label();
            this.cmbServerProtocol = new System.Windows.Forms.ComboBox();
            this.lblChannelProtocol = new System.Windows.Forms.Label();
            this.cmbChannelProtocol = new System.Windows.Forms.ComboBox();
            this.lblExpires = new System.Windows.Forms.Label();
            this.txtExpires = new System.Windows.Forms.TextBox();
            this.lblStunServer = new System.Windows.Forms.Label();
            this.txtStunServer = new System.Windows.Forms.TextBox();
            this.chkUseStun = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(12, 15);
            this.lblServer.Text = "Server";
            this.txtServer.Location = new System.Drawing.Point(120, 12);
            this.txtServer.Size = new System.Drawing.Size(170, 23);
            this.txtServer.TabIndex = 0;
            this.lblSipPort.AutoSize = true;
            this.lblSipPort.Location = new System.Drawing.Point(12, 44);
            this.lblSipPort.Text = "SIP Port";
            this.txtSipPort.Location = new System.Drawing.Point(120, 41);
            this.txtSipPort.Size = new System.Drawing.Size(170, 23);
            this.txtSipPort.TabIndex = 1;
            this.lblSnifferAddr.AutoSize = true;
            this.lblSnifferAddr.Location = new System.Drawing.Point(12, 73);
            this.lblSnifferAddr.Text = "Sniffer Address";
            this.txtSnifferAddr.Location = new System.Drawing.Point(120, 70);
            this.txtSnifferAddr.Size = new System.Drawing.Size(170, 23);
            this.txtSnifferAddr.TabIndex = 2;
            this.lblServerProtocol.AutoSize = true;
            this.lblServerProtocol.Location = new System.Drawing.Point(12, 102);
            this.lblServerProtocol.Text = "Server Protocol";
            this.cmbServerProtocol.Location = new System.Drawing.Point(120, 99);
            this.cmbServerProtocol.Size = new System.Drawing.Size(170, 23);
            this.cmbServerProtocol.TabIndex = 3;
            this.cmbServerProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbServerProtocol.Items.AddRange(new object[] { "http", "https" });
            this.lblChannelProtocol.AutoSize = true;
            this.lblChannelProtocol.Location = new System.Drawing.Point(12, 131);
            this.lblChannelProtocol.Text = "Channel Protocol";
            this.cmbChannelProtocol.Location = new System.Drawing.Point(120, 128);
            this.cmbChannelProtocol.Size = new System.Drawing.Size(170, 23);
            this.cmbChannelProtocol.TabIndex = 4;
            this.cmbChannelProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbChannelProtocol.Items.AddRange(new object[] { "UDP", "TCP" });
            this.lblExpires.AutoSize = true;
            this.lblExpires.Location = new System.Drawing.Point(12, 160);
            this.lblExpires.Text = "Expiry";
            this.txtExpires.Location = new System.Drawing.Point(120, 157);
            this.txtExpires.Size = new System.Drawing.Size(170, 23);
            this.txtExpires.TabIndex = 5;
            this.lblStunServer.AutoSize = true;
            this.lblStunServer.Location = new System.Drawing.Point(12, 189);
            this.lblStunServer.Text = "STUN Server";
            this.txtStunServer.Location = new System.Drawing.Point(120, 186);
            this.txtStunServer.Size = new System.Drawing.Size(170, 23);
            this.txtStunServer.TabIndex = 6;
            this.chkUseStun.AutoSize = true;
            this.chkUseStun.Location = new System.Drawing.Point(120, 215);
            this.chkUseStun.TabIndex = 7;
            this.chkUseStun.Text = "Use STUN";
            this.btnOk.Location = new System.Drawing.Point(134, 244);
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new System.Drawing.Point(215, 244);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(302, 279);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblServer, this.txtServer, this.lblSipPort, this.txtSipPort, this.lblSnifferAddr, this.txtSnifferAddr, this.lblServerProtocol, this.cmbServerProtocol, this.lblChannelProtocol, this.cmbChannelProtocol, this.lblExpires, this.txtExpires, this.lblStunServer, this.txtStunServer, this.chkUseStun, this.btnOk, this.btnCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ServerConfigForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Server Settings";
            this.Load += new System.EventHandler(this.ServerConfigForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.TextBox txtServer;
        private System.Windows.Forms.Label lblSipPort;
        private System.Windows.Forms.TextBox txtSipPort;
        private System.Windows.Forms.Label lblSnifferAddr;
        private System.Windows.Forms.TextBox txtSnifferAddr;
        private System.Windows.Forms.Label lblServerProtocol;
        private System.Windows.Forms.ComboBox cmbServerProtocol;
        private System.Windows.Forms.Label lblChannelProtocol;
        private System.Windows.Forms.ComboBox cmbChannelProtocol;
        private System.Windows.Forms.Label lblExpires;
        private System.Windows.Forms.TextBox txtExpires;
        private System.Windows.Forms.Label lblStunServer;
        private System.Windows.Forms.TextBox txtStunServer;
        private System.Windows.Forms.CheckBox chkUseStun;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
