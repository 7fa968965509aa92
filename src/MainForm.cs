/*
 * Runs the login window and owns the softphone session. The constructor starts a background loop
 * that sends UDP requests until provisioning parameters arrive. OK then merges stored config with
 * any provisioned values, makes sure a server address exists, and builds LiveConfig from the
 * extension and password. Start checks connectivity, creates TelvoraSoftphone, verifies the
 * password, creates PhoneForm and starts the softphone in the background; this form then hides
 * behind the phone form. Server settings restarts the session through Stop then Start. Closing
 * this form stops everything and exits the application, and a named mutex allows only one running
 * instance.
 */
using Telvora.Provisioning;
using Telvora.Softphone.CONFIGS;
using Telvora.Softphone.DAL;
using Telvora.Softphone.LOGGING;
using Telvora.Softphone.SIP;
using Telvora.Softphone.WinApp;
using Telvora.Softphone.WinApp.Properties;

using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;

namespace Telvora.Softphone.WinApp
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Null until Start succeeds, so the tray handlers and ShowPhoneForm do nothing before
        /// login.
        /// </summary>
        private PhoneForm _phoneForm;
        private TelvoraSoftphone _softphone;
        private ServerConfig _serverConfig;
        private ClientConfig _clientConfig;
        private ApiConfig _apiConfig;
        private LiveConfig _liveConfig;
        /// <summary>
        /// Written by the UDP receive callback on a background thread and read by AssureConfig;
        /// when set, it replaces the stored server and API settings.
        /// </summary>
        private PhoneProvisioningParameters _provParameters;
        private Logger _logger;
        private Region _region;
        /// <summary>
        /// Held from Load until FormClosed; its existence under the name below is what marks a
        /// running instance.
        /// </summary>
        private System.Threading.Mutex _mutex;
        /// <summary>
        /// Blocks a second OK click while an earlier asynchronous start is still running.
        /// </summary>
        private bool _flagStarting = false;
        public MainForm()
        {
            InitializeComponent();

            // Runs the handler once so btnOk starts disabled while the extension box is empty.
            txtExt_TextChanged(txtExt, EventArgs.Empty);

            _region = Utilities.GetRegion(Resources.phone_back_frame);


            Dns.GetHostEntry(Dns.GetHostName());

            // Fire-and-forget; a provisioning reply that arrives before OK is clicked is used by
            // AssureConfig, a later one is not.
            _ = Task.Run(StartProvisioning);
        }

        /// <summary>
        /// Sends "ZC" once a second until a reply is accepted, and never stops if none is. A reply
        /// is split on '|'; only one whose first field is "ZS" and whose second field is non-empty
        /// counts, and that field is parsed as JSON, e.g. "ZS|{...}" sets _provParameters.
        /// </summary>
        async Task StartProvisioning()
        {
            var provReceived = false;
            var udper = new Udper(null);
            
            udper.Received += (msg,remoteIp) =>
            {
                var lines = msg.Split('|');
                if (lines[0] != "ZS") return;
                if (lines.Length < 2) return;
                if (string.IsNullOrEmpty(lines[1])) return;
                _provParameters = PhoneProvisioningParameters.FromJson(lines[1]);
                provReceived = true;
            };

            while (!provReceived)
            {
                udper.Send("ZC", null);
                await Task.Delay(1000);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        public async void serverSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Before any login there is no session to restart, so the dialog just edits
                // freshly loaded stored settings.
                if (_liveConfig == null) { new ServerConfigForm(await ServerConfig.Get()).ShowDialog(this); return; }
                // The dialog edits _serverConfig in place. Cancel leaves the running session
                // untouched; OK tears it down and starts again with the edited values.
                if (new ServerConfigForm(_serverConfig).ShowDialog(this) == DialogResult.Cancel) return;

                await Stop();

                if (!await Start())
                {
                    // On a failed restart the login form is shown again so the user can retry.
                    this.Show();
                    return;
                }

                this.Hide();
                _phoneForm.Show(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Server Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        public void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void notifyIcon1_Click(object sender, EventArgs e)
        {
            ShowPhoneForm();
        }

        public void ShowPhoneForm()
        {
            try
            {
                if (_phoneForm == null) return;

                _phoneForm.Visible = true;
                _phoneForm.WindowState = FormWindowState.Normal;
                _phoneForm.BringToFront();
                _phoneForm.Focus();
            }catch { }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Kept hidden during the single-instance check so a second instance shows only its
                // error box before exiting.
                this.Visible = false;
                CheckForAlreadyRunning();
                this.Visible = true;
            }
            catch { }
        }

        private void lnkConfig_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            serverSettingsToolStripMenuItem_Click(sender, e);
        }
        

        private async Task<(ServerConfig serverConfig, ClientConfig clientConfig, ApiConfig apiConfig)> AssureConfig()
        {

            var clientConfig = await ClientConfig.Get();
            try{ await clientConfig.Save(); }catch { }

            var serverConfig = await ServerConfig.Get();
            var activeServerConfig = _provParameters != null ? new ServerConfig() { DefaultSipPort = _provParameters.Port, ChannelType = _provParameters.Transport, TelvoraServer = _provParameters.Address, RegisterationExpiry = _provParameters.RegistrtionExpir, StunServer= _provParameters.STUNServer } : serverConfig;
            try { if (string.IsNullOrEmpty(serverConfig.TelvoraServer) || serverConfig.TelvoraServer == "127.0.0.1") await activeServerConfig.Save(); } catch { }

            var apiConfig = _provParameters == null ? await ApiConfig.Get() : new ApiConfig() { ApiKey = _provParameters.ApiKey ,ApiKeyName = _provParameters.ApiKeyName, CheckConnectivityUrl = _provParameters.CheckConnectivityUrl, CheckExtStateUrl = _provParameters.CheckExtStateUrl, CheckExtUrl = _provParameters.CheckExtUrl, GetFreeEpUrl = _provParameters.GetFreeEpUrl, GetNumberingPlanUrl = _provParameters.GetNumberingPlanUrl };
            try { await apiConfig.Save(); } catch {}


            return (activeServerConfig, clientConfig, apiConfig);

        }

        /// <summary>
        /// ServerConfigForm writes into the same object, so the loop re-reads the address after
        /// each dialog. It returns false on Cancel and true once the address is non-empty.
        /// </summary>
        private bool AssureTelvoraServer(ServerConfig config)
        {
            while (string.IsNullOrEmpty(config.TelvoraServer))
            {
                var dlg = new ServerConfigForm(config);
                if (dlg.ShowDialog(this) == DialogResult.Cancel) return false;
            }

            return true;
        }

        /// <summary>
        /// Returns a helper only after CheckConnectivity reports true. A false result with no
        /// exception loops straight back and tries again. An exception opens the settings dialog
        /// until a non-empty address is entered, or returns null on Cancel.
        /// </summary>
        private async Task<HttpClientHelper> CheckServerConnectivity(ApiConfig apiConfig, ServerConfig serverConfig)
        {
            while (true)
            {
                try
                {
                    var httpClient = new HttpClientHelper(apiConfig, serverConfig.TelvoraServer);
                    if (await httpClient.CheckConnectivity()) return httpClient;
                }
                catch(Exception)
                {
                    do
                    {
                        if (new ServerConfigForm(serverConfig).ShowDialog(this) == DialogResult.Cancel) return null;
                    }
                    while (string.IsNullOrEmpty(serverConfig.TelvoraServer));
                }
            }
        }
        private async void btnOk_Click(object sender, EventArgs e)
        {
            if (_flagStarting) return;
            _flagStarting = true;

            try
            {
                var (serverConfig, clientConfig, apiConfig) = await AssureConfig();
                _serverConfig = serverConfig;
                _clientConfig = clientConfig;
                _apiConfig = apiConfig;
                // Enum.Parse throws on an unrecognised LoggLevel name; the catch below shows that
                // as an error box.
                _logger = new Logger() {Level = (Level)Enum.Parse(typeof(Level), _clientConfig.LoggLevel) };
                _logger.LogEntry += _logger_LogEntry;

                // Returning here still runs the finally block, which re-enables OK and clears the
                // guard.
                if (!AssureTelvoraServer(_serverConfig)) return;

                _liveConfig = new LiveConfig() { ExtId = this.txtExt.Text, ExtPassword = this.txtPassword.Text };

                if (!await Start()) return;
                
                this.Hide();
                _phoneForm.Show(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.btnOk.Enabled = true;
                _flagStarting = false;
            }
        }

        private void _logger_LogEntry(object sender, LogEntryEventArgs e)
        {
        }

        /// <summary>
        /// Order matters: connectivity first, then the softphone is built and the password checked,
        /// and only then is PhoneForm created. It returns true as soon as the background start is
        /// queued, before the softphone has finished starting.
        /// </summary>
        private async Task<bool> Start()
        {
            var httpClient = await this.CheckServerConnectivity(_apiConfig, _serverConfig);
            if (httpClient == null)
            {
                MessageBox.Show(this, "Can't connect to server! " + _serverConfig.TelvoraServer, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            _softphone = new TelvoraSoftphone(_liveConfig, _serverConfig, _clientConfig, httpClient, _logger);

            if (!await _softphone.HttpClientHelper.CheckExtPassword(_liveConfig.ExtId, _liveConfig.ExtPassword)) { MessageBox.Show(this, "Incorrect Ext / Password!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error); return false; }

            _phoneForm = new PhoneForm(this, _softphone);

            // A false result from _softphone.Start restarts the whole application. An exception
            // stops the softphone and retries, so the loop ends only when Start returns.
            _ = Task.Run(async () =>
              {
                  bool done = false;
                  while (!done)
                  {
                      try
                      {
                          if (!await _softphone.Start())
                          {
                              done = true;
                              Application.Restart();
                          }

                          done = true;
                      }
                      catch
                      {
                          await _softphone.Stop(false);
                      }
                  }
              });


            try 
            {
                // Only written to the console; a null directory prints an empty count, and any
                // failure is ignored.
                var directory = await httpClient.GetExtDirectory(_liveConfig.ExtId);
                await Console.Out.WriteLineAsync("ext-dir: " + directory?.Count());
            }
            catch { }

            
            return true;
        }

        /// <summary>
        /// Closes the phone form before stopping the softphone. Neither field is cleared, so later
        /// handlers may still reach the closed form, which ShowPhoneForm's empty catch absorbs.
        /// </summary>
        private async Task Stop()
        {
            if (_phoneForm != null)
            {
                this._phoneForm.FlagExit = true;
                this._phoneForm.Close();
            }
            
            if(_softphone != null)
            await _softphone.Stop(false);
        }
        private void txtExt_TextChanged(object sender, EventArgs e)
        {
            this.btnOk.Enabled = !string.IsNullOrEmpty(this.txtExt.Text);
        }

        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (_phoneForm == null) return;

            this._phoneForm.Visible = true;
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Hidden while the message loop runs: Mono's finalizer can't take the icon off the tray.
            this.notifyIcon1.Visible = false;
            // Disposing the handle here lets a later launch create the named mutex anew.
            if(_mutex != null)
            {
                _mutex.Dispose();
                _mutex = null;
            }
                        
            System.Threading.Thread.Sleep(100);
        }

        private void CheckForAlreadyRunning()
        {
            // initiallyOwned is true, and createdNew is false when the name already exists,
            // meaning another instance is running; that instance keeps running and this one exits.
            _mutex = new System.Threading.Mutex(true, "SelnoNix", out var createdNew);

            if (createdNew) return;

            MessageBox.Show("Telvora Softphone is already running!.", "SelnoNix", MessageBoxButtons.OK, MessageBoxIcon.Error);
            Application.Exit();
        }

        /// <summary>
        /// Any close that does not come from Application.Exit stops the session and then ends the
        /// whole application. That includes Cancel, the Exit menu item and the Escape key through
        /// CancelButton.
        /// </summary>
        private async void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Application.Exit below raises FormClosing again under Mono.
            if (e.CloseReason == CloseReason.ApplicationExitCall) return;

            try
            {
                await Stop();
                Application.Exit();
            }
            catch(Exception ex)
            {
                MessageBox.Show(this, ex.Message, "MainForm_Closing", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
