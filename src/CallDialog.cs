/*
 * Keeps a dialog open against user close attempts. Only Stop, called directly or by Done after a
 * two-second delay, can close it; FormClosing cancels every other close.
 */
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Telvora.Softphone.WinApp
{
    public partial class CallDialog : Form
    {
        private bool flagClose = false;
        public CallDialog()
        {
            InitializeComponent();
        }

        public void Stop()
        {
            flagClose = true;
            this.Close();
        }

        internal async void Done()
        {
            await Task.Delay(2000);
            this.Stop();
        }

        private void CallDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // flagClose is set only by Stop just before Close, so only that path gets past the
            // cancel below.
            if (flagClose) return;
            e.Cancel = true;
        }
    }
}
