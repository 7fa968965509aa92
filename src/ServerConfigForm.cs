/*
 * Edits a ServerConfig object in place. The constructor copies its fields into the controls, and
 * OK copies them back, saves, and closes with DialogResult.OK. Callers keep using the same object
 * they passed in, so they see the edits without reloading.
 */
using System;
using System.Windows.Forms;
using Telvora.Softphone.CONFIGS;

namespace Telvora.Softphone.WinApp
{
    public partial class ServerConfigForm : Form
    {
        private readonly ServerConfig _serverConfig;

        public ServerConfigForm(ServerConfig serverConfig)
        {
            InitializeComponent();

            this._serverConfig = serverConfig;

            this.DoubleBuffered = true;

            this.txtServer.Text = serverConfig.TelvoraServer;
            this.txtSipPort.Text = serverConfig.DefaultSipPort.ToString();
            this.txtSnifferAddr.Text = serverConfig.SnifferAddr;
            this.cmbServerProtocol.SelectedItem = serverConfig.ServerProtocol;

            // An unset channel type shows as "UDP", which OK then writes back.
            this.cmbChannelProtocol.SelectedItem = serverConfig.ChannelType ?? "UDP";

            this.txtExpires.Text = serverConfig.RegisterationExpiry;

            this.txtStunServer.Text = serverConfig.StunServer;
            
            // StunFlag is stored as a byte, with 1 meaning checked and anything else unchecked.
            this.chkUseStun.Checked = serverConfig.StunFlag == 1;
        }

        private void ServerConfigForm_Load(object sender, EventArgs e)
        {

        }

        private async void btnOk_Click(object sender, EventArgs e)
        {
            // Disabled while the asynchronous save runs so a second click cannot start another;
            // the finally block re-enables it.
            this.btnOk.Enabled = false;

            // The fields are written to the shared object before saving, so edits stay in memory
            // even when Save fails and the dialog stays open.
            var serverConfig = this._serverConfig;
            serverConfig.TelvoraServer = this.txtServer.Text;
            serverConfig.DefaultSipPort  = int.Parse(this.txtSipPort.Text);
            serverConfig.SnifferAddr = this.txtSnifferAddr.Text;
            serverConfig.ChannelType = this.cmbChannelProtocol.SelectedItem.ToString();
            serverConfig.ServerProtocol = this.cmbServerProtocol.SelectedItem.ToString();
            serverConfig.RegisterationExpiry = this.txtExpires.Text;
            serverConfig.StunServer = this.txtStunServer.Text;
            serverConfig.StunFlag = (byte)(this.chkUseStun.Checked ? 1 : 0);

            try
            {
                await serverConfig.Save();
                
                // ShowDialog callers read this result; only a successful save returns OK.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch(Exception ex)
            {
                MessageBox.Show(this,ex.Message, "Save Settings",MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
            finally
            {
                this.btnOk.Enabled = true;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
