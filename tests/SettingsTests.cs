/*
 * Checks stored settings, the server settings dialog and the logger's level filter.
 */
using Telvora.Softphone.CONFIGS;
using Telvora.Softphone.LOGGING;
using Telvora.Softphone.WinApp;

namespace Telvora.Softphone.Tests
{
    public class SettingsTests
    {
        [Fact]
        public async Task SettingsRoundTripThroughSaveAndGet()
        {
            Helpers.UseFreshSettings();
            // Fresh settings give SIP port 5060 over UDP.
            var config = await ServerConfig.Get();
            Assert.Equal(5060, config.DefaultSipPort);
            Assert.Equal("UDP", config.ChannelType);

            config.TelvoraServer = "127.0.0.1";
            config.ChannelType = "TCP";
            await config.Save();
            // Reading back after Save returns the changed values, while the client config's log
            // level stays Info.
            config = await ServerConfig.Get();
            Assert.Equal("127.0.0.1", config.TelvoraServer);
            Assert.Equal("TCP", config.ChannelType);
            Assert.Equal("Info", (await ClientConfig.Get()).LoggLevel);
        }

        [Fact]
        public void ServerSettingsOkChangesGivenConfigAndFile()
        {
            Helpers.UseFreshSettings();
            var config = new ServerConfig();
            // The dialog edits the given ServerConfig object and also writes the settings file.
            var form = Helpers.Show(new ServerConfigForm(config));
            Assert.Equal("5060", Helpers.Get<TextBox>(form, "txtSipPort").Text);
            Helpers.Get<TextBox>(form, "txtServer").Text = "127.0.0.1";
            Helpers.Get<ComboBox>(form, "cmbChannelProtocol").SelectedItem = "TCP";
            Helpers.Get<Button>(form, "btnOk").PerformClick();
            Helpers.PumpUntil(() => form.DialogResult == DialogResult.OK);

            Assert.Equal("127.0.0.1", config.TelvoraServer);
            Assert.Equal(5060, config.DefaultSipPort);
            // Server is checked on the object and channel type on the reread file, so both must
            // change.
            Assert.Equal("TCP", Task.Run(ServerConfig.Get).Result.ChannelType);
        }

        [Fact]
        public void LoggerDropsEntriesBelowLevel()
        {
            var logger = new Logger() { Level = Level.Warn };
            var entries = new List<string>();
            // Each entry is recorded as sender, level and message, so the expected list shows both
            // the filtering and the fields.
            logger.LogEntry += (sender, e) => entries.Add($"{sender}:{e.Level}:{e.Message}");
            logger.Log("sip", Level.Info, "dropped");
            // With level Warn, Info is dropped and Error kept.
            logger.Log("sip", Level.Error, "kept");
            Assert.Equal(new[] { "sip:Error:kept" }, entries);
        }
    }
}
