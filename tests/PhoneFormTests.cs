/*
 * Drives the phone window and the login flow end to end: speed dial loading, digits that fill the
 * call target, the directory search, the speed dial editor, hiding on close, provisioning with the
 * server dialog, and the debug log window. Most tests build a softphone for one extension, write
 * one of its files, then open PhoneForm and reach private controls through Helpers and
 * Controls.Find. Modal dialogs are answered by a WinForms timer that polls Application.OpenForms.
 */
using Telvora.Softphone.LOGGING;
using Telvora.Softphone.SIP;
using Telvora.Softphone.WinApp;
using Telvora.Softphone.WinApp.CONTROLS;
using Telvora.Softphone.WinApp.FORMS;

namespace Telvora.Softphone.Tests
{
    public class PhoneFormTests
    {
        /// <summary>
        /// Settings are reset and the extension file is written before PhoneForm is built, so the
        /// form finds the content when it loads; the softphone is returned for checks on its files.
        /// </summary>
        private static (PhoneForm, TelvoraSoftphone) Open(string ext, string file, string lines)
        {
            Helpers.UseFreshSettings();
            var softphone = Helpers.Softphone(ext);
            File.WriteAllText(softphone.LiveConfig.ExtPath(file), lines);
            return (Helpers.Show(new PhoneForm(new MainForm(), softphone)), softphone);
        }

        /// <summary>
        /// Searches the whole control tree for labelSpeedSib plus n and yields null when that slot
        /// is hidden.
        /// </summary>
        private static string Sib(Form form, int n)
        {
            var label = form.Controls.Find("labelSpeedSib" + n, true)[0];
            return label.Visible ? label.Text : null;
        }

        [Fact]
        public void SpeedDialLoadsAndDigitFillsTarget()
        {
            // The line without a bar is skipped, so Carol takes slot 3 and slot 4 stays hidden;
            // with entries present the labelSpeed hint is hidden.
            var (form, _) = Open("100", "speed.dial", "Alice|100\nBob|101\nbroken line\nCarol|102\n");
            Assert.Equal("1 - Alice", Sib(form, 1));
            Assert.Equal("3 - Carol", Sib(form, 3));
            Assert.Null(Sib(form, 4));
            Assert.False(Helpers.Get<Label>(form, "labelSpeed").Visible);

            // Digit 5 has no entry and leaves the dial pad off; digit 2 is Bob, so the dial pad
            // opens with target 101.
            Helpers.Call(form, "btnSpeedDial_Click", form.Controls.Find("labelSpeedDigit5", true)[0], EventArgs.Empty);
            Assert.False(Helpers.Get<CheckBox>(form, "btnDialPad").Checked);
            Helpers.Call(form, "btnSpeedDial_Click", form.Controls.Find("labelSpeedDigit2", true)[0], EventArgs.Empty);
            Assert.True(Helpers.Get<CheckBox>(form, "btnDialPad").Checked);
            Assert.Equal("101", Helpers.Get<CallAdvancedViewer>(form, "callAdvancedViewer1").TargetUri);
        }

        [Fact]
        public void LoginWithProvisionedSettingsOpensPhoneWindowAndExitStops()
        {
            Helpers.UseFreshSettings();
            // An API key is stored before MainForm is built, and the test then waits until
            // _provParameters has been filled.
            Task.Run(new CONFIGS.ApiConfig() { ApiKey = "stub-key" }.Save).Wait();
            var form = Helpers.Show(new MainForm());
            Helpers.PumpUntil(() => Helpers.Get<object>(form, "_provParameters") != null);
            Helpers.Get<TextBox>(form, "txtExt").Text = "100";
            Helpers.Get<TextBox>(form, "txtPassword").Text = "1001";

            // Until provisioning answers, Ok asks for the server: a second Ok waits for the first,
            // and the config link edits the stored settings.
            var provParameters = typeof(MainForm).GetField("_provParameters", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            var answered = provParameters.GetValue(form);
            // Clearing the field makes Ok act as if no answer had come; the saved value is put
            // back further down.
            provParameters.SetValue(form, null);
            var dialogs = new List<Form>();
            var timer = new System.Windows.Forms.Timer() { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Each modal form is handled once: all but the second are cancelled, and the
                // second gets Helpers.Server and Ok.
                var dialog = Application.OpenForms.OfType<Form>().LastOrDefault(f => f.Modal);
                if (dialog == null || dialogs.Contains(dialog)) return;

                dialogs.Add(dialog);
                if (dialogs.Count != 2)
                {
                    dialog.DialogResult = DialogResult.Cancel;
                    return;
                }

                Helpers.Get<TextBox>(dialog, "txtServer").Text = Helpers.Server;
                Helpers.Get<Button>(dialog, "btnOk").PerformClick();
                Helpers.PumpUntil(() => dialog.DialogResult == DialogResult.OK);
            };
            timer.Start();
            Helpers.Get<Button>(form, "btnOk").PerformClick();
            // The second click comes while the first dialog is open and must not open another, so
            // after two seconds only one dialog has been seen.
            Helpers.Get<Button>(form, "btnOk").PerformClick();
            var end = DateTime.Now.AddSeconds(2);
            Helpers.PumpUntil(() => DateTime.Now > end);
            Assert.Single(dialogs);
            // The config link opens the second dialog, a ServerConfigForm, whose Ok must store the
            // server in the saved settings.
            Helpers.Call(form, "lnkConfig_LinkClicked", null, null);
            end = DateTime.Now.AddSeconds(3);
            Helpers.PumpUntil(() => DateTime.Now > end);
            timer.Stop();
            Assert.Equal(2, dialogs.Count);
            Assert.IsType<ServerConfigForm>(dialogs[1]);
            Assert.Equal(Helpers.Server, Task.Run(CONFIGS.ServerConfig.Get).Result.TelvoraServer);

            provParameters.SetValue(form, answered);
            Helpers.Get<Button>(form, "btnOk").PerformClick();
            Helpers.PumpUntil(() => Helpers.Get<PhoneForm>(form, "_phoneForm")?.Visible == true);
            // With the answer restored, Ok opens the phone window and the server config shows 5060
            // as its SIP port.
            Assert.Equal(5060, Helpers.Get<CONFIGS.ServerConfig>(form, "_serverConfig").DefaultSipPort);
            var softphone = Helpers.Get<TelvoraSoftphone>(form, "_softphone");
            // Waits until the softphone has created _refresh, so the exit below has a refresh to
            // cancel.
            Helpers.PumpUntil(() => Helpers.Get<CancellationTokenSource>(softphone, "_refresh") != null);

            form.exitToolStripMenuItem_Click(null, EventArgs.Empty);
            Helpers.PumpUntil(() => form.IsDisposed && Helpers.Get<PhoneForm>(form, "_phoneForm").IsDisposed);
            Assert.True(Helpers.Get<CancellationTokenSource>(softphone, "_refresh").IsCancellationRequested);
        }

        [Fact]
        public void ClosingHidesUntilFlagExitAndDialPadSwitches()
        {
            var (form, _) = Open("101", "other", "");
            Helpers.Get<CheckBox>(form, "btnDialPad").Checked = true;
            Assert.True(Helpers.Get<CallAdvancedViewer>(form, "callAdvancedViewer1").Visible);
            // Without FlagExit, Close only hides the window; once it is set, Close disposes it.
            form.Close();
            Assert.False(form.Visible);
            Assert.False(form.IsDisposed);
            form.FlagExit = true;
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
                // Types the filter, picks the last listed entry and accepts only if exactly one is
                // left; otherwise it cancels and the target never becomes 102.
                dialog.Controls.OfType<TextBox>().Single().Text = "car";
                var list = dialog.Controls.OfType<ListBox>().Single();
                list.SelectedIndex = list.Items.Count - 1;
                dialog.DialogResult = list.Items.Count == 1 ? DialogResult.OK : DialogResult.Cancel;
            };
            timer.Start();
            // Digit 0 opens the Directory dialog, which the timer above answers.
            Helpers.Call(form, "btnSpeedDial_Click", form.Controls.Find("labelSpeedDigit0", true)[0], EventArgs.Empty);
            Helpers.PumpUntil(() => Helpers.Get<CallAdvancedViewer>(form, "callAdvancedViewer1").TargetUri == "102");
        }

        [Fact]
        public void NoEntriesShowHints()
        {
            var (form, _) = Open("103", "other", "");
            // With no speed dial file the hint label shows and slot 1 is hidden.
            Assert.True(Helpers.Get<Label>(form, "labelSpeed").Visible);
            Assert.Null(Sib(form, 1));
        }

        [Fact]
        public void PendingUpdateReplacesSpeedDial()
        {
            // An update file is applied on load and then deleted.
            var (form, softphone) = Open("101", "speed.dial.upd", "Dave|103\n");
            Assert.Equal("1 - Dave", Sib(form, 1));
            Assert.False(File.Exists(softphone.LiveConfig.ExtPath("speed.dial.upd")));
        }

        [Fact]
        public void EditorAddsAndRemovesEntries()
        {
            var (form, softphone) = Open("102", "speed.dial", "Alice|100\n");
            // Path the speed.txt download lands in, which must exist after adding and be gone
            // after removing.
            var downloaded = softphone.LiveConfig.ExtFile("speed.dial.speed.txt");
            var timer = new System.Windows.Forms.Timer() { Interval = 100 };
            Exception error = null;
            timer.Tick += (s, e) =>
            {
                // Stopped at once so the steps run a single time inside the editor's modal loop;
                // failures are kept in error so the editor still closes.
                timer.Stop();
                var editor = Application.OpenForms.OfType<SpeedDialForm>().Single();
                try
                {
                        editor.LabelUrl = "Bob";
                    editor.TargetUrl = "101";
                    Helpers.Call(editor, "btnAdd_Click", null, EventArgs.Empty);
                    Helpers.PumpUntil(() => Helpers.ReadShared(softphone.LiveConfig.ExtPath("speed.dial")).Contains("Bob|101"));
                    editor.LabelUrl = "speed.txt";
                    editor.TargetUrl = "http://" + Helpers.Server + "/files/speed.txt";
                    Helpers.Call(editor, "btnAdd_Click", null, EventArgs.Empty);
                    Helpers.PumpUntil(() => File.Exists(downloaded) && Helpers.ReadShared(softphone.LiveConfig.ExtPath("speed.dial")).Contains("speed.txt|"));
                    editor.SpeedDialGrid.ClearSelection();
                    // Rows 0 and 2 are Alice and speed.txt, so removing both leaves only Bob in
                    // the file.
                    editor.SpeedDialGrid.Rows[0].Selected = true;
                    editor.SpeedDialGrid.Rows[2].Selected = true;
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
            // btnSpeedDialEdit_Click returns only after the editor closes, so the outcome of the
            // tick can be checked here.
            Assert.Null(error);
            Assert.False(File.Exists(downloaded));

            Assert.Equal("1 - Bob", Sib(form, 1));
            Assert.Null(Sib(form, 2));
        }

        [Fact]
        public void DebugWindowShowsLogEntries()
        {
            var logger = new Logger() { Level = Level.Error };
            var form = Helpers.Show(new DebugForm(logger));
            logger.Log("sip", Level.Debug, "REGISTER sent");
            // The logger's level is Error, yet the Debug entry must still reach the window,
            // written as Debug-- sip.
            Assert.Contains("Debug-- sip", Helpers.Get<RichTextBox>(form, "txtResult").Text);
        }
    }
}
