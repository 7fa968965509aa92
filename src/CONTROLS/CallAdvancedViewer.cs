/*
 * A dial pad control: twelve keys in a 3-by-4 grid each append their caption to one target text
 * box, which TargetUri reads and writes.
 */
using System.Windows.Forms;

namespace Telvora.Softphone.WinApp.CONTROLS {
    /// <summary>
    /// The dial pad: the target field and a keypad that types into it.
    /// </summary>
    public class CallAdvancedViewer : UserControl {
        private readonly TextBox _txtTarget = new TextBox() { Location = new Point(3, 3), Width = 219, Font = new Font(FontFamily.GenericSansSerif, 13.0f) };

        public string TargetUri { get => _txtTarget.Text; set => _txtTarget.Text = value; }

        public CallAdvancedViewer() {
            Controls.Add(_txtTarget);
            var keys = "123456789*0#";
            for (int i = 0; i < keys.Length; i++) {
                // The column is i % 3 and the row is i / 3, so the "5" key at i = 4 sits at x = 3
                // + 73 = 76 and y = 40 + 30 = 70.
                var key = new KPButton() { Text = keys[i].ToString(), Location = new Point(3 + i % 3 * 73, 40 + i / 3 * 30), Size = new Size(73, 30) };
                key.Click += key_Click;
                Controls.Add(key);
            }
        }

        private void key_Click(object sender, EventArgs e) {
            // AppendText always adds at the end of the text, not at the caret.
            _txtTarget.AppendText(((Control)sender).Text);
        }
    }
}
