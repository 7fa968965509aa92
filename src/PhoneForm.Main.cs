/*
 * Main phone window logic. It switches between the speed-dial panel and the dial pad, opens the
 * speed-dial editor and a searchable extension directory, and forwards the settings and exit
 * buttons to the MainForm it was given. Closing the window only hides it unless FlagExit was set
 * first, so the form and its state survive repeated close clicks. The directory search fetches the
 * list through the softphone's HttpClientHelper for the current extension and puts the chosen
 * number into the dial pad.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telvora.Softphone.SIP;
using Telvora.Softphone.WinApp.FORMS;

namespace Telvora.Softphone.WinApp
{
    public partial class PhoneForm : Form
    {
        private readonly MainForm _mainForm;
        private readonly TelvoraSoftphone _softphone;
        private Dictionary<string, string> _speedItems = new Dictionary<string, string>();
        /// <summary>
        /// The editor receives each entry with the key as its target and the value as its name.
        /// </summary>
        private Dictionary<string, string> uniqueSpeedItems = new Dictionary<string, string>();

        public PhoneForm(MainForm mainForm, TelvoraSoftphone softphone)
        {
            InitializeComponent();

            this._mainForm = mainForm;
            this._softphone = softphone;
        }

        /// <summary>
        /// Set before Close to close the window; without it closing only hides it.
        /// </summary>
        public bool FlagExit { get; set; }

        private void PhoneForm_Load(object sender, EventArgs e)
        {
            // On load, the speed dial is loaded before DownloadSpeedItems runs.
            this.LoadSpeedDial();
            this.DownloadSpeedItems();
        }

        private void PhoneForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.FlagExit) return;

            // Cancelling the close keeps the form alive so it can be shown again.
            e.Cancel = true;
            this.Hide();
        }

        private void btnDialPad_CheckedChanged(object sender, EventArgs e)
        {
            // Both views share the same location and size, so exactly one of them is visible at a
            // time.
            this.callAdvancedViewer1.Visible = this.btnDialPad.Checked;
            this.panelSpeedDial.Visible = !this.btnDialPad.Checked;
        }

        private void btnSpeedDialEdit_Click(object sender, EventArgs e)
        {
            speedDialForm = new SpeedDialForm(this.AddSpeedItem, this.RemoveSpeedItems) { Items = uniqueSpeedItems.Select(item => new SpeedDialForm.SpeedDialFormItem() { Name = item.Value, TargetUri = item.Key }).ToArray() };
            speedDialForm.ShowDataGrid(true);
            speedDialForm.ShowDialog(this);
            // ShowDialog blocks until the editor closes, so the panel reloads only after editing
            // is finished.
            this.LoadSpeedDial();
        }

        /// <summary>
        /// async void: an exception from the directory request is not returned to any caller.
        /// </summary>
        private async void OpenSearchDirectory()
        {
            var directory = await this._softphone.HttpClientHelper.GetExtDirectory(this._softphone.LiveConfig.ExtId);
            var txtSearch = new TextBox() { Dock = DockStyle.Top };
            var lstDirectory = new ListBox() { Dock = DockStyle.Fill };
            var dialog = new Form() { Text = "Directory", ClientSize = new System.Drawing.Size(240, 280), StartPosition = FormStartPosition.CenterParent };
            dialog.Controls.AddRange(new Control[] { lstDirectory, txtSearch });
            // Rebuilds the list from the full directory on each change, keeping the "number -
            // name" lines that contain the search text in any case; for example "ali" keeps "101 -
            // Alice".
            void txtSearch_TextChanged(object s, EventArgs ev)
            {
                lstDirectory.Items.Clear();
                lstDirectory.Items.AddRange(directory.Select(item => item.Key + " - " + item.Value).Where(item => item.IndexOf(txtSearch.Text, StringComparison.OrdinalIgnoreCase) >= 0).ToArray());
            }

            txtSearch.TextChanged += txtSearch_TextChanged;
            // Called once directly so the list starts out unfiltered.
            txtSearch_TextChanged(txtSearch, EventArgs.Empty);
            // A double-click with nothing selected sets None, which keeps the modal dialog open;
            // OK closes it.
            lstDirectory.DoubleClick += (s, ev) => dialog.DialogResult = lstDirectory.SelectedItem == null ? DialogResult.None : DialogResult.OK;

            if (dialog.ShowDialog(this) != DialogResult.OK) return;

            // Checking the button raises CheckedChanged, which shows the dial pad.
            this.btnDialPad.Checked = true;
            // Keeps the text before the first space, so "101 - Alice" gives "101".
            this.callAdvancedViewer1.TargetUri = lstDirectory.SelectedItem.ToString().Split(' ')[0];
        }

        private void btnDebug_Click(object sender, EventArgs e)
        {
            new DebugForm(this._softphone.Logger).Show();
        }

        private void btnServerSettings_Click(object sender, EventArgs e)
        {
            this._mainForm.serverSettingsToolStripMenuItem_Click(sender, e);
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this._mainForm.exitToolStripMenuItem_Click(sender, e);
        }
    }
}
