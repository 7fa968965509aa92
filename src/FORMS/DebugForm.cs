/*
 * Shows a log viewer that switches the given logger to Debug level and subscribes to its LogEntry
 * while the form is loaded. Each entry is appended to the rich text box as a timestamped, padded
 * line colored by level. The handler is removed when the form closes.
 */
using Telvora.Softphone.LOGGING;

namespace Telvora.Softphone.WinApp.FORMS {
    public partial class DebugForm : Form {
        private Logger _logger;

        public DebugForm(Logger logger) {
            InitializeComponent();

            _logger = logger;
            // The level is set on the passed logger itself, not on a copy held by this form.
            _logger.Level = Level.Debug;
        }

        private void _logger_LogEntry(object sender, LogEntryEventArgs e) {
            string time = DateTime.Now.ToString("HH:mm:ss:fff");
            // Level names are padded with dashes to 7 characters, so Info becomes "Info---", and
            // sender names are padded to 20 characters.
            string txt = $"{time} {e.Level.ToString().PadRight(7, '-')} {(sender.ToString()?.PadRight(20, '-'))}: {e.Message}";

            // Invoke runs the append on the form's UI thread and blocks the logging caller until
            // it finishes.
            Invoke(new Action(() => {
                var color = e.Level switch {
                    Level.Error => Color.FromArgb(200, 100, 100),
                    Level.Info => Color.FromArgb(100, 100, 200),
                    Level.Warn => Color.FromArgb(100, 100, 100),
                    _ => Color.Orange
                };

                // The selection color set here applies to the text appended next.
                txtResult.SelectionColor = color;
                txtResult.AppendText(txt + Environment.NewLine);
            }));
        }

        public void OnLog() {
        }

        private void DebugForm_FormClosing(object sender, FormClosingEventArgs e) {
            _logger.LogEntry -= _logger_LogEntry;
        }

        private void DebugForm_Load(object sender, EventArgs e) {
            _logger.LogEntry += _logger_LogEntry;
        }
    }
}
