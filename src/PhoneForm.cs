/*
 * Manages the phone form's speed dial, which holds up to nine entries stored per extension in the
 * "speed.dial" file as one "name|target" line each. LoadSpeedDial fills labels labelSpeedSib1 to
 * labelSpeedSib9 and two dictionaries: _speedItems maps a digit to a target, and uniqueSpeedItems
 * maps a target to a name. Add and remove operations rebuild speedDialForm.Items from
 * uniqueSpeedItems and rewrite the file in the same format. A pending "speed.dial.upd" file
 * replaces the current one when DownloadSpeedItems runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telvora.Softphone.SIP;
using System.Windows.Forms;
using System.IO;
using System.Web;

namespace Telvora.Softphone.WinApp
{
    public partial class PhoneForm
    {
        /// <summary>
        /// Must be assigned before AddSpeedItem, RemoveSpeedItems or SaveSpeedItemsToFile run,
        /// because they all dereference it.
        /// </summary>
        SpeedDialForm speedDialForm;
        #region Speed Dial
        /// <summary>
        /// Does nothing unless an update file exists; otherwise it swaps it in for the current file
        /// and reloads the labels.
        /// </summary>
        private void DownloadSpeedItems()
        {
            var spdFileUpd = _softphone.LiveConfig.ExtPath("speed.dial.upd");
            if (!File.Exists(spdFileUpd)) return;

            var spdFile = _softphone.LiveConfig.ExtPath("speed.dial");
            if (File.Exists(spdFile)) File.Delete(spdFile);
            File.Move(spdFileUpd, spdFile);

            this.LoadSpeedDial();
        }

        private void btnSpeedDial_Click(object sender, EventArgs e)
        {
            // The label text is the key: "0" opens the directory search, and a digit with an entry
            // switches to the dial pad and loads that target into the call viewer.
            if (!(sender is Label label)) return;

            if (label.Text.Trim() == "0")
            {
                OpenSearchDirectory();

                return;
            }

            if (!_speedItems.ContainsKey(label.Text.Trim())) return;

            this.btnDialPad.Checked = true;
            this.callAdvancedViewer1.TargetUri = _speedItems[label.Text.Trim()];
        }

        private void LoadSpeedDial()
        {
            _speedItems = new Dictionary<string, string>();
            uniqueSpeedItems = new Dictionary<string, string>();
            // Find(...)[0] expects all nine labels to exist. Hiding them all first keeps entries
            // from a previous load from staying visible.
            for (var n = 1; n <= 9; n++) this.Controls.Find("labelSpeedSib" + n, true)[0].Visible = false;
            this.labelSpeed.Visible = this.labelSpeedExt.Visible = this.labelSpeedNumber.Visible = false;

            try
            {
                var spdFile = _softphone.LiveConfig.ExtPath("speed.dial");
                if (File.Exists(spdFile))
                using (StreamReader sr = new StreamReader(spdFile))
                {
                    // i starts at the character code of '0', and ++i runs before each use, so
                    // valid lines get keys '1', '2' and so on. For example, "Alice | 201" becomes
                    // key "1", label "1 - Alice" and _speedItems["1"] = "201". A tenth valid line
                    // yields ':' and no label matches, so Find(...)[0] throws and the catch ends
                    // loading there.
                    int i = Convert.ToInt32('0');

                    while (sr.Peek() >= 0)
                    {
                        var text = sr.ReadLine();
                        var parts = text.Split('|');
                        // A line without exactly one '|' is skipped and uses up no key.
                        if (parts.Length != 2) continue;

                        parts[0] = parts[0].Trim();
                        parts[1] = parts[1].Trim();

                        var key = Convert.ToChar(++i).ToString();
                        _speedItems.Add(key, parts[1]);
                        var spd = (Label)this.Controls.Find("labelSpeedSib" + key, true)[0];
                        spd.Text = key + " - " + parts[0];
                        spd.Visible = true;
                        // For duplicate targets, the later line's name wins here, while each line
                        // still gets its own key.
                        uniqueSpeedItems[parts[1]] = parts[0];
                    }
                }
            }
            catch { }

            // The hint labels appear only when no entry was loaded.
            if (_speedItems.Count != 0) return;

            this.labelSpeed.Visible = this.labelSpeedExt.Visible = this.labelSpeedNumber.Visible = true;
        }

        private async Task SaveSpeedItemsToFile()
        {
            var spdFile = this._softphone.LiveConfig.ExtPath("speed.dial");
            await Task.Run(() => File.WriteAllLines(spdFile, speedDialForm.Items.Select(obj => $"{obj.Name}|{obj.TargetUri}")));
        }

        /// <summary>
        /// For a non-string argument, the name comes from LabelUrl. For an absolute URI string, the
        /// name is the URL-decoded last path segment, e.g. ".../My%20List" gives "My List", which
        /// is also written back to LabelUrl. Any other string leaves the name null. An "http"
        /// target is downloaded before the duplicate check, so a duplicate still downloads but adds
        /// nothing.
        /// </summary>
        private async void AddSpeedItem(object obj)
        {
            string name = null;
            if (!(obj is string url))
                name = speedDialForm.LabelUrl;
            else
            {
                Uri uriResult;
                if (Uri.TryCreate(url, UriKind.Absolute, out uriResult))
                {
                    name = HttpUtility.UrlDecode(uriResult.Segments.Last());
                    this.speedDialForm.LabelUrl = name;
                }
            }

            // Nine is the most entries the labels can show.
            if (speedDialForm.Items.Length == 9) return;

            var targetUrl = speedDialForm.TargetUrl;
            if (targetUrl.StartsWith("http"))
            {
                await this._softphone.HttpClientHelper.DownloadFile(targetUrl, this._softphone.LiveConfig.ExtFile("speed.dial." + name));
            }

            if (uniqueSpeedItems.ContainsKey(targetUrl)) return;
            uniqueSpeedItems.Add(targetUrl, name);

            speedDialForm.Items = uniqueSpeedItems.Select(item => new SpeedDialForm.SpeedDialFormItem() { Name = item.Value, TargetUri = item.Key }).ToArray();
            speedDialForm.ShowDataGrid(true);

            await SaveSpeedItemsToFile();
        }

        /// <summary>
        /// Derives each row's file name the same way AddSpeedItem did and deletes the file. Because
        /// the removal follows the delete inside the same try, a row whose file cannot be deleted
        /// stays in the list.
        /// </summary>
        private async void RemoveSpeedItems(object _)
        {
            foreach (DataGridViewRow row in speedDialForm.SpeedDialGrid.SelectedRows)
            {
                try
                {
                    var targetUrl = (string)row.Cells[1].Value;
                    if (targetUrl.StartsWith("http"))
                    {
                        Uri uriResult;
                        Uri.TryCreate(targetUrl, UriKind.Absolute, out uriResult);
                        var name = HttpUtility.UrlDecode(uriResult.Segments.Last());
                        File.Delete(this._softphone.LiveConfig.ExtFile("speed.dial." + name));
                    }

                    uniqueSpeedItems.Remove(targetUrl);
                }
                catch { }
            }

            speedDialForm.Items = uniqueSpeedItems.Select(obj => new SpeedDialForm.SpeedDialFormItem() { Name = obj.Value, TargetUri = obj.Key }).ToArray();
            speedDialForm.ShowDataGrid(true);
            await SaveSpeedItemsToFile();
        }

        #endregion
    }
}
