using System;
using System.Windows.Forms;
using Telvora.Softphone.CONFIGS;

namespace Telvora.Softphone.WinApp
{
    public partial class ServerConfigForm : Form
    {
        public ServerConfigForm(ServerConfig serverConfig)
        {
            InitializeComponent();

            this.DoubleBuffered = true;

            this.txtServer.Text = serverConfig.TelvoraServer;
            this.txtSipPort.Text = serverConfig.DefaultSipPort.ToString();
            this.txtSnifferAddr.Text = serverConfig.SnifferAddr;
            this.cmbServerPotocol.SelectedItem = serverConfig.ServerProtocol;

            this.cmbChannelProtocol.SelectedItem = serverConfig.ChannelType ?? "UDP";

            this.txtExpires.Text = serverConfig.RegisterationExpiry;

            this.txtStunServer.Text = serverConfig.StunServer;
            
            this.chkUseStun.Checked = serverConfig.StunFlag == 1;
        }

        private void ServerConfig_Load(object sender, EventArgs e)
        {

        }

        private async void btnOk_Click(object sender, EventArgs e)
        {
            this.btnOk.Enabled = false;

            var serverConfig = new ServerConfig()
            {
                TelvoraServer = this.txtServer.Text,
                DefaultSipPort  = byte.Parse(this.txtSipPort.Text),
                SnifferAddr = this.txtSnifferAddr.Text,
                ChannelType = this.cmbChannelProtocol.SelectedItem.ToString(),
                ServerProtocol = this.cmbServerPotocol.SelectedItem.ToString(),
                RegisterationExpiry = this.txtExpires.Text,
                StunServer = this.txtStunServer.Text,
                StunFlag = (byte)(this.chkUseStun.Checked ? 1 : 0)
            };

            try
            {
                await serverConfig.Save();
                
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
