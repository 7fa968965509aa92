using Telvora.Softphone.LOGGING;
using Telvora.Softphone.SIP;
using Telvora.Softphone.WinApp;
using Telvora.Softphone.WinApp.CONTROLS;
using Telvora.Softphone.WinApp.FORMS;

namespace Telvora.Softphone.Tests
{
    public class PhoneFormTests
    {
        private static (PhoneForm, TelvoraSoftphone) Open(string ext, string file, string lines)
        {
            Helpers.UseFreshSettings();
            var softphone = Helpers.Softphone(ext);
            File.WriteAllText(softphone.LiveConfig.ExtPath(file), lines);
            return (Helpers.Show(new PhoneForm(new MainForm(), softphone)), softphone);
        }

        private static string Sib(Form form, int n)
        {
            var label = form.Controls.Find("labelSpeedSib" + n, true)[0];
            return label.Visible ? label.Text : null;
        }

        [Fact]
        public void SpeedDialLoadsAndDigitFillsTarget()
        {
            var (form, _) = Open("100", "speed.dial", "Alice|100\nBob|101\nbroken line\nCarol|102\n");
            Assert.Equal("1 - Alice", Sib(form, 1));
            Assert.Equal("3 - Carol", Sib(form, 3));
            Assert.Null(Sib(form, 4));
            Assert.False(Helpers.Get<Label>(form, "labelSpeed").Visible);

            Helpers.Call(form, "btnSpeedDial_Click", form.Controls.Find("labelSpeedDigit2", true)[0], EventArgs.Empty);
            Assert.True(Helpers.Get<CheckBox>(form, "btnDialPad").Checked);
            Assert.Equal("101", Helpers.Get<CallAdvancedViewer>(form, "callAdvancedViewer1").TargetUri);
        }

        [Fact]
        public void LoginWithProvisionedSettingsOpensPhoneWindowAndExitStops()
        {
            Helpers.UseFreshSettings();
            var form = Helpers.Show(new MainForm());
            Helpers.PumpUntil(() => Helpers.Get<object>(form, "_provParameters") != null);
            Helpers.Get<TextBox>(form, "txtExt").Text = "100";
            Helpers.Get<TextBox>(form, "txtPassword").Text = "1001";
            Helpers.Get<Button>(form, "btnOk").PerformClick();
            Helpers.PumpUntil(() => Helpers.Get<PhoneForm>(form, "_phoneForm")?.Visible == true);
            Assert.Equal(5060, Helpers.Get<CONFIGS.ServerConfig>(form, "_serverConfig").DefaultSipPort);
            var softphone = Helpers.Get<TelvoraSoftphone>(form, "_softphone");
            Helpers.PumpUntil(() => Helpers.Get<CancellationTokenSource>(softphone, "_refresh") != null);

            form.exitToolStripMenuItem_Click(null, EventArgs.Empty);
            Helpers.PumpUntil(() => form.IsDisposed && Helpers.Get<PhoneForm>(form, "_phoneForm").IsDisposed);
            Assert.True(Helpers.Get<CancellationTokenSource>(softphone, "_refresh").IsCancellationRequested);
        }

        [Fact]
        public void ClosingHidesUntilFlagExistAndDialPadSwitches()
        {
            var (form, _) = Open("101", "other", "");
            Helpers.Get<CheckBox>(form, "btnDialPad").Checked = true;
            Assert.True(Helpers.Get<CallAdvancedViewer>(form, "callAdvancedViewer1").Visible);
            form.Close();
            Assert.False(form.Visible);
            Assert.False(form.IsDisposed);
            form.FlagExist = true;
            form.Close();
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void ZeroOpensDirectorySearchThatFillsTarget()
        {
            var (form, _) = Open("100", "other", "");
            var timer = new System.Windows.Forms.Timer() { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<Form>().FirstOrDefault(f => f.Text == "Directory");
                if (dialog == null) return;

                timer.Stop();
                dialog.Controls.OfType<TextBox>().Single().Text = "car";
                var list = dialog.Controls.OfType<ListBox>().Single();
                list.SelectedIndex = list.Items.Count - 1;
                dialog.DialogResult = list.Items.Count == 1 ? DialogResult.OK : DialogResult.Cancel;
            };
            timer.Start();
            Helpers.Call(form, "btnSpeedDial_Click", form.Controls.Find("labelSpeedDigit0", true)[0], EventArgs.Empty);
            Helpers.PumpUntil(() => Helpers.Get<CallAdvancedViewer>(form, "callAdvancedViewer1").TargetUri == "102");
        }

        [Fact]
        public void NoEntriesShowHints()
        {
            var (form, _) = Open("103", "other", "");
            Assert.True(Helpers.Get<Label>(form, "labelSpeed").Visible);
            Assert.Null(Sib(form, 1));
        }

        [Fact]
        public void PendingUpdateReplacesSpeedDial()
        {
            var (form, softphone) = Open("101", "speed.dial.upd", "Dave|103\n");
            Assert.Equal("1 - Dave", Sib(form, 1));
            Assert.False(File.Exists(softphone.LiveConfig.ExtPath("speed.dial.upd")));
        }

        [Fact]
        public void EditorAddsAndRemovesEntries()
        {
            var (form, softphone) = Open("102", "speed.dial", "Alice|100\n");
            var timer = new System.Windows.Forms.Timer() { Interval = 100 };
            Exception error = null;
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                var editor = Application.OpenForms.OfType<SpeedDialForm>().Single();
                try
                {
                        editor.LabelUrl = "Bob";
                    editor.TargetUrl = "101";
                    Helpers.Call(editor, "btnAdd_Click", null, EventArgs.Empty);
                    Helpers.PumpUntil(() => Helpers.ReadShared(softphone.LiveConfig.ExtPath("speed.dial")).Contains("Bob|101"));
                    editor.SpeedDialGrid.ClearSelection();
                    editor.SpeedDialGrid.Rows[0].Selected = true;
                    Helpers.Call(editor, "btnRemove_Click", null, EventArgs.Empty);
                    Helpers.PumpUntil(() => Helpers.ReadShared(softphone.LiveConfig.ExtPath("speed.dial")) == "Bob|101" + Environment.NewLine);
                }
                catch (Exception ex)
                {
                    error = ex;
                }

                editor.Close();
            };
            timer.Start();
            Helpers.Call(form, "btnSpeedDialEdit_Click", null, EventArgs.Empty);
            Assert.Null(error);

            Assert.Equal("1 - Bob", Sib(form, 1));
            Assert.Null(Sib(form, 2));
        }

        [Fact]
        public void DebugWindowShowsLogEntries()
        {
            var logger = new Logger() { Level = Level.Error };
            var form = Helpers.Show(new DebugForm(logger));
            logger.Log("sip", Level.Debug, "REGISTER sent");
            Assert.Contains("Debug-- sip", Helpers.Get<RichTextBox>(form, "txtResult").Text);
        }
    }
}
